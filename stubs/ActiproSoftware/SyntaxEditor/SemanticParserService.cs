// Stand-in for Actipro SyntaxEditor 4: the semantic parser service, which parses documents on one worker thread.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;

namespace ActiproSoftware.SyntaxEditor
{
    public enum SemanticParseFlags
    {
        None,
        Reparse
    }

    /// <summary>Does the parse of a request on the service's thread and sets its SemanticParseData.</summary>
    public interface ISemanticParserServiceProcessor
    {
        void Process(SemanticParserServiceRequest request);
    }

    public class SemanticParserServiceRequest
    {
        private static long lastSequence;
        private readonly string text;

        public SemanticParserServiceRequest(int priority, Document document, TextRange parseTextRange, SemanticParseFlags flags, ISemanticParserServiceProcessor processor, object context)
        {
            Document = document;
            ParseTextRange = parseTextRange;
            Processor = processor;
            text = document.Text ?? string.Empty;
            Filename = document.Filename;
            ParseHashKey = GetParseHashKey(document, context);
            Sequence = Interlocked.Increment(ref lastSequence);
        }

        internal Document Document { get; }

        internal TextRange ParseTextRange { get; }

        public string Filename { get; }

        /// <summary>Requests with the same key replace each other while waiting.</summary>
        internal string ParseHashKey { get; }

        /// <summary>A new reader over the document's text as it was when the request was made.</summary>
        public TextReader TextBufferReader => new StringReader(text);

        /// <summary>Set by the processor; becomes the document's SemanticParseData.</summary>
        public ISemanticParseData SemanticParseData { get; set; }

        internal ISemanticParserServiceProcessor Processor { get; }

        internal long Sequence { get; }

        internal SynchronizationContext Context { get; set; }

        internal Thread Thread { get; set; }

        public static string GetParseHashKey(Document document, object context) =>
            RuntimeHelpers.GetHashCode(document) + "/" + (context == null ? 0 : RuntimeHelpers.GetHashCode(context));
    }

    /// <summary>Parses requests on a worker thread; each result is handed to its document on the thread that asked (through its SynchronizationContext). Until Start, Parse works at once on the caller's thread.</summary>
    public static class SemanticParserService
    {
        private static readonly object gate = new object();
        private static readonly List<SemanticParserServiceRequest> queue = new List<SemanticParserServiceRequest>();
        private static readonly Dictionary<string, SemanticParserServiceRequest> completed = new Dictionary<string, SemanticParserServiceRequest>();
        private static readonly Dictionary<string, long> applied = new Dictionary<string, long>();
        private static SemanticParserServiceRequest current;
        private static Thread worker;

        public static void Start()
        {
            lock (gate)
            {
                if (worker != null)
                    return;
                worker = new Thread(Run) { IsBackground = true, Name = "Semantic parser service" };
                worker.Start();
            }
        }

        /// <summary>Stops the worker; waiting requests are dropped.</summary>
        public static void Stop()
        {
            Thread thread;
            lock (gate)
            {
                thread = worker;
                worker = null;
                queue.Clear();
                completed.Clear();
                Monitor.PulseAll(gate);
            }
            if (thread != null && thread != Thread.CurrentThread)
                thread.Join(5000);
        }

        /// <summary>Queues the request; a waiting request with the same key is replaced by it.</summary>
        public static void Parse(SemanticParserServiceRequest request)
        {
            request.Context = SynchronizationContext.Current;
            request.Thread = Thread.CurrentThread;
            lock (gate)
            {
                if (worker != null)
                {
                    int index = queue.FindIndex(r => r.ParseHashKey == request.ParseHashKey);
                    if (index >= 0)
                        queue[index] = request;
                    else
                        queue.Add(request);
                    Monitor.PulseAll(gate);
                    return;
                }
            }
            if (Process(request))
                Apply(request);
        }

        /// <summary>True while a request with the key waits or is being parsed.</summary>
        public static bool HasPendingRequest(string key)
        {
            lock (gate)
                return IsPending(key);
        }

        /// <summary>Blocks until no request with the key waits or is parsed (10 s at most); on the thread that asked, its result is then handed over at once.</summary>
        public static void WaitForParse(string key)
        {
            SemanticParserServiceRequest done;
            lock (gate)
            {
                if (Thread.CurrentThread == worker)
                    return;
                DateTime end = DateTime.UtcNow.AddSeconds(10);
                while (worker != null && IsPending(key))
                {
                    TimeSpan left = end - DateTime.UtcNow;
                    if (left <= TimeSpan.Zero || !Monitor.Wait(gate, left))
                        break;
                }
                completed.TryGetValue(key, out done);
            }
            if (done != null && done.Thread == Thread.CurrentThread)
                Apply(done);
        }

        private static bool IsPending(string key) => (current != null && current.ParseHashKey == key) || queue.Exists(r => r.ParseHashKey == key);

        private static void Run()
        {
            while (true)
            {
                SemanticParserServiceRequest request;
                lock (gate)
                {
                    while (worker == Thread.CurrentThread && queue.Count == 0)
                        Monitor.Wait(gate);
                    if (worker != Thread.CurrentThread)
                        return;
                    request = current = queue[0];
                    queue.RemoveAt(0);
                }
                bool ok = Process(request);
                lock (gate)
                {
                    current = null;
                    if (ok && worker == Thread.CurrentThread)
                        completed[request.ParseHashKey] = request;
                    else
                        ok = false;
                    Monitor.PulseAll(gate);
                }
                if (!ok)
                    continue;
                try
                {
                    if (request.Context != null)
                        request.Context.Post(state => Apply(request), null);
                    else
                        Apply(request);
                }
                catch (Exception e)
                {
                    Trace.WriteLine("Semantic parse result not handed over: " + e.Message);
                }
            }
        }

        private static bool Process(SemanticParserServiceRequest request)
        {
            try
            {
                request.Processor.Process(request);
                return true;
            }
            catch (Exception e)
            {
                Trace.WriteLine("Semantic parse failed: " + e);
                return false;
            }
        }

        /// <summary>Gives the result to the document unless a newer one was given already.</summary>
        private static void Apply(SemanticParserServiceRequest request)
        {
            string key = request.ParseHashKey;
            lock (gate)
            {
                long last;
                if (applied.TryGetValue(key, out last) && last >= request.Sequence)
                    return;
                applied[key] = request.Sequence;
                SemanticParserServiceRequest done;
                if (completed.TryGetValue(key, out done) && done == request)
                    completed.Remove(key);
            }
            Document document = request.Document;
            document.SemanticParseData = request.SemanticParseData;
            document.Language?.PerformAutomaticOutlining(document, request.ParseTextRange);
            document.OnSemanticParseDataChanged();
        }
    }
}
