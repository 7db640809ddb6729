// Stand-in for Actipro SyntaxEditor 4: span indicators (drawn as a background colour and a margin glyph) and bookmark line indicators (held on the line they were added to, not drawn).
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace ActiproSoftware.SyntaxEditor
{
    /// <summary>Marks a range of text.</summary>
    public abstract class SpanIndicator
    {
        public TextRange TextRange { get; internal set; }

        public SpanIndicatorLayer Layer { get; internal set; }

        internal abstract Color BackColor { get; }

        internal abstract void DrawGlyph(Graphics g, Rectangle bounds);
    }

    public class BreakpointSpanIndicator : SpanIndicator
    {
        internal override Color BackColor => Color.FromArgb(80, Color.Red);

        internal override void DrawGlyph(Graphics g, Rectangle bounds) => g.FillEllipse(Brushes.Firebrick, bounds);
    }

    public class CurrentStatementSpanIndicator : SpanIndicator
    {
        internal override Color BackColor => Color.FromArgb(110, Color.Yellow);

        internal override void DrawGlyph(Graphics g, Rectangle bounds)
        {
            var arrow = new[] { new Point(bounds.Left, bounds.Top), new Point(bounds.Right, bounds.Top + bounds.Height / 2), new Point(bounds.Left, bounds.Bottom) };
            g.FillPolygon(Brushes.Gold, arrow);
            g.DrawPolygon(Pens.DarkGoldenrod, arrow);
        }
    }

    /// <summary>A layer of span indicators that do not overlap; layers with a higher priority are drawn over lower ones.</summary>
    public class SpanIndicatorLayer : IEnumerable<SpanIndicator>
    {
        private readonly List<SpanIndicator> indicators = new List<SpanIndicator>();

        public SpanIndicatorLayer(string key, int displayPriority)
        {
            Key = key;
            DisplayPriority = displayPriority;
        }

        public string Key { get; }

        public int DisplayPriority { get; }

        internal Document Document { get; set; }

        public bool OverlapsWith(TextRange textRange) =>
            indicators.Any(i => i.TextRange.FirstOffset < textRange.LastOffset && textRange.FirstOffset < i.TextRange.LastOffset);

        /// <summary>
        /// The stub adds the indicator without an overlap check, unlike the library, which throws
        /// when the new range overlaps an indicator already in the layer; to get the same result,
        /// test OverlapsWith first.
        /// </summary>
        public void Add(SpanIndicator indicator, TextRange textRange)
        {
            indicator.TextRange = new TextRange(textRange.FirstOffset, textRange.LastOffset);
            indicator.Layer = this;
            indicators.Add(indicator);
            Document?.OnIndicatorChanged(true);
        }

        internal void Remove(SpanIndicator indicator)
        {
            if (indicators.Remove(indicator))
                Document?.OnIndicatorChanged(false);
        }

        public IEnumerator<SpanIndicator> GetEnumerator() => indicators.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class SpanIndicatorLayerCollection : IEnumerable<SpanIndicatorLayer>
    {
        private readonly Document document;
        private readonly List<SpanIndicatorLayer> layers = new List<SpanIndicatorLayer>();

        internal SpanIndicatorLayerCollection(Document document)
        {
            this.document = document;
        }

        /// <summary>The layer with the key, or null.</summary>
        public SpanIndicatorLayer this[string key] => layers.Find(l => l.Key == key);

        public void Add(SpanIndicatorLayer layer)
        {
            layer.Document = document;
            layers.Add(layer);
            layers.Sort((a, b) => a.DisplayPriority.CompareTo(b.DisplayPriority));
        }

        public IEnumerator<SpanIndicatorLayer> GetEnumerator() => layers.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>The span indicators that touch one line.</summary>
    public class SpanIndicatorCollection : IEnumerable<SpanIndicator>
    {
        private readonly List<SpanIndicator> indicators;

        internal SpanIndicatorCollection(Document document, int startOffset, int endOffset)
        {
            indicators = document.SpanIndicatorLayers.SelectMany(l => l)
                .Where(i => i.TextRange.FirstOffset <= endOffset && i.TextRange.LastOffset >= startOffset).ToList();
        }

        /// <summary>Removes these indicators from their layers.</summary>
        public void Clear()
        {
            foreach (SpanIndicator indicator in indicators)
                indicator.Layer.Remove(indicator);
            indicators.Clear();
        }

        public IEnumerator<SpanIndicator> GetEnumerator() => indicators.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class BookmarkLineIndicator
    {
        public const string DefaultName = "Bookmark";

        public string Name => DefaultName;

        /// <summary>False: the bookmark is kept but skipped by the next/previous bookmark commands.</summary>
        public bool CanNavigateTo { get; set; } = true;

        internal int LineIndex { get; set; }
    }

    /// <summary>The line indicators of a document, or of one of its lines.</summary>
    public class LineIndicatorCollection : IEnumerable<BookmarkLineIndicator>
    {
        private readonly Document document;
        private readonly int lineIndex;

        internal LineIndicatorCollection(Document document, int lineIndex)
        {
            this.document = document;
            this.lineIndex = lineIndex;
        }

        private List<BookmarkLineIndicator> Items => lineIndex < 0 ? document.LineIndicatorList : document.LineIndicatorList.FindAll(i => i.LineIndex == lineIndex);

        public BookmarkLineIndicator this[int index] => Items[index];

        public int IndexOf(string name) => Items.FindIndex(i => i.Name == name);

        public bool Contains(string name) => IndexOf(name) >= 0;

        public void Add(BookmarkLineIndicator indicator, int lineIndex)
        {
            indicator.LineIndex = lineIndex;
            document.LineIndicatorList.Add(indicator);
        }

        /// <summary>Removes the indicators with the name.</summary>
        public void Clear(string name) => Items.Where(i => i.Name == name).ToList().ForEach(i => document.LineIndicatorList.Remove(i));

        public IEnumerator<BookmarkLineIndicator> GetEnumerator() => Items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
