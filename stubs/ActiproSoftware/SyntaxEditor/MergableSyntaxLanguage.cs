// Stand-in for Actipro SyntaxEditor 4: a language that lexes through a mergable lexical parser and parses semantically.
using System.Collections.Generic;
using System.IO;

namespace ActiproSoftware.SyntaxEditor
{
    /// <summary>Reads one token at a time.</summary>
    public interface IMergableLexicalParser
    {
        /// <summary>Reads the token at offset: answers its ID and length (length 0: no token matches there).</summary>
        int GetNextTokenID(string text, int offset, out int length);
    }

    public interface ITokenLexicalParseData
    {
        ILexicalState LexicalState { get; }

        int ID { get; }
    }

    public struct LexicalStateAndIDTokenLexicalParseData : ITokenLexicalParseData
    {
        public LexicalStateAndIDTokenLexicalParseData(ILexicalState lexicalState, byte id) : this(lexicalState, (int)id) { }

        /// <summary>For IDs past a byte (the C# language's Roslyn kinds).</summary>
        internal LexicalStateAndIDTokenLexicalParseData(ILexicalState lexicalState, int id)
        {
            LexicalState = lexicalState;
            ID = id;
        }

        public ILexicalState LexicalState { get; }

        public int ID { get; }
    }

    public abstract class MergableSyntaxLanguage : SyntaxLanguage
    {
        protected MergableSyntaxLanguage(string key) : base(key)
        {
            ResetAutomaticOutliningBehavior();
            ResetErrorDisplayEnabled();
            ResetLineCommentDelimiter();
        }

        public AutomaticOutliningBehavior AutomaticOutliningBehavior { get; set; }

        /// <summary>Whether syntax errors are marked in the editor.</summary>
        public bool ErrorDisplayEnabled { get; set; }

        public string LineCommentDelimiter { get; set; }

        public virtual void ResetAutomaticOutliningBehavior() => AutomaticOutliningBehavior = AutomaticOutliningBehavior.None;

        public virtual bool ShouldSerializeAutomaticOutliningBehavior() => AutomaticOutliningBehavior != AutomaticOutliningBehavior.None;

        public virtual void ResetErrorDisplayEnabled() => ErrorDisplayEnabled = false;

        public virtual bool ShouldSerializeErrorDisplayEnabled() => ErrorDisplayEnabled;

        public virtual void ResetLineCommentDelimiter() => LineCommentDelimiter = null;

        public virtual bool ShouldSerializeLineCommentDelimiter() => LineCommentDelimiter != null;

        protected virtual IMergableLexicalParser MergableLexicalParser => null;

        public virtual IToken CreateDocumentEndToken(int startOffset, ILexicalState lexicalState) =>
            new MergableToken(startOffset, 0, LexicalParseFlags.None, null, new LexicalStateAndIDTokenLexicalParseData(lexicalState, 1));

        public virtual IToken CreateInvalidToken(int startOffset, int length, ILexicalState lexicalState) =>
            new MergableToken(startOffset, length, LexicalParseFlags.None, null, new LexicalStateAndIDTokenLexicalParseData(lexicalState, 0));

        public virtual IToken CreateToken(int startOffset, int length, LexicalParseFlags lexicalParseFlags, IToken parentToken, ITokenLexicalParseData lexicalParseData) =>
            new MergableToken(startOffset, length, lexicalParseFlags, parentToken, lexicalParseData);

        /// <summary>Parses the manager's text on the parser service's thread; answers the parse data.</summary>
        protected virtual object PerformSemanticParse(MergableLexicalParserManager manager) => null;

        internal object RunSemanticParse(MergableLexicalParserManager manager) => PerformSemanticParse(manager);

        internal override TokenCollection Lex(Document document)
        {
            string text = document.Text ?? string.Empty;
            return Complete(text, LexText(text));
        }

        /// <summary>Every token of the text in order, ending with the document-end token.</summary>
        internal virtual List<IToken> LexText(string text)
        {
            var tokens = new List<IToken>();
            IMergableLexicalParser parser = MergableLexicalParser;
            int offset = 0;
            while (parser != null && offset < text.Length)
            {
                int length;
                int id = parser.GetNextTokenID(text, offset, out length);
                length = System.Math.Min(length, text.Length - offset);
                tokens.Add(length > 0
                    ? CreateToken(offset, length, LexicalParseFlags.None, null, new LexicalStateAndIDTokenLexicalParseData(DefaultLexicalState, (byte)id))
                    : CreateInvalidToken(offset, length = 1, DefaultLexicalState));
                offset += length;
            }
            if (offset < text.Length)
                tokens.Add(CreateInvalidToken(offset, text.Length - offset, DefaultLexicalState));
            tokens.Add(CreateDocumentEndToken(text.Length, DefaultLexicalState));
            return tokens;
        }
    }

    /// <summary>Hands a text and its tokens to a language's semantic parser.</summary>
    public class MergableLexicalParserManager
    {
        private readonly MergableSyntaxLanguage language;
        private IList<IToken> tokens;

        internal MergableLexicalParserManager(MergableSyntaxLanguage language, string text)
        {
            this.language = language;
            Text = text;
        }

        internal string Text { get; }

        /// <summary>Every token of the text in order, ending with the document-end token.</summary>
        internal IList<IToken> Tokens
        {
            get
            {
                if (tokens == null)
                {
                    List<IToken> list = language.LexText(Text);
                    language.Complete(Text, list);
                    tokens = list;
                }
                return tokens;
            }
        }

        /// <summary>Runs the language's semantic parse over the reader's text; answers its parse data.</summary>
        public static object PerformSemanticParse(MergableSyntaxLanguage language, TextReader reader, string filename) =>
            language.RunSemanticParse(new MergableLexicalParserManager(language, reader.ReadToEnd()));
    }
}
