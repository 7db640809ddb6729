// Stand-in for Actipro SyntaxEditor 4: tokens of a lexed document and streams that walk them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace ActiproSoftware.SyntaxEditor
{
    [Flags]
    public enum LexicalParseFlags
    {
        None = 0,
        HierAncestor = 1,
        HierDescendant = 2
    }

    public interface IToken
    {
        int ID { get; }

        /// <summary>The token's name (the language's GetTokenString of its ID).</summary>
        string Key { get; }

        int StartOffset { get; }

        int EndOffset { get; }

        int Length { get; }

        TextRange TextRange { get; }

        SyntaxLanguage Language { get; }

        ILexicalState LexicalState { get; }

        int LexicalStateID { get; }

        /// <summary>How many ( and { are open around the token.</summary>
        int NestingDepth { get; }

        bool IsDocumentEnd { get; }

        bool HasFlag(LexicalParseFlags flag);
    }

    public class MergableToken : IToken
    {
        private readonly LexicalParseFlags flags;
        private readonly ITokenLexicalParseData data;

        public MergableToken(int startOffset, int length, LexicalParseFlags lexicalParseFlags, IToken parentToken, ITokenLexicalParseData lexicalParseData)
        {
            StartOffset = startOffset;
            Length = length;
            flags = lexicalParseFlags;
            data = lexicalParseData;
        }

        public int ID => data != null ? data.ID : 0;

        public string Key => Language?.GetTokenString(ID);

        public int StartOffset { get; }

        public int Length { get; }

        public int EndOffset => StartOffset + Length;

        public TextRange TextRange => new TextRange(StartOffset, EndOffset);

        public SyntaxLanguage Language { get; internal set; }

        public ILexicalState LexicalState => data?.LexicalState;

        public int LexicalStateID => LexicalState != null ? LexicalState.ID : 0;

        public int NestingDepth { get; internal set; }

        public bool IsDocumentEnd { get; internal set; }

        public bool HasFlag(LexicalParseFlags flag) => (flags & flag) == flag;

        public override string ToString() => Key + TextRange;
    }

    /// <summary>The tokens of a document in order, ending with the document-end token.</summary>
    public class TokenCollection : IEnumerable<IToken>
    {
        private readonly IList<IToken> items;

        internal TokenCollection(IList<IToken> tokens)
        {
            items = tokens;
        }

        public int Count => items.Count;

        public IToken this[int index] => items[index];

        /// <summary>The index of the token holding the offset (the document-end token past the text).</summary>
        public int IndexOf(int offset)
        {
            int low = 0, high = items.Count - 1;
            while (low < high)
            {
                int middle = (low + high + 1) / 2;
                if (items[middle].StartOffset <= offset)
                    low = middle;
                else
                    high = middle - 1;
            }
            return low;
        }

        public IToken GetTokenAtOffset(int offset) => items.Count == 0 ? null : items[IndexOf(offset)];

        public IEnumerator<IToken> GetEnumerator() => items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }

    /// <summary>Walks a document's text by offset, token by token.</summary>
    public class TextStream
    {
        private readonly Document document;
        private int offset;

        internal TextStream(Document document, int offset)
        {
            this.document = document;
            Offset = offset;
        }

        private TokenCollection Tokens => document.Tokens;

        public int Offset
        {
            get { return offset; }
            set { offset = Math.Max(0, Math.Min(value, (document.Text ?? string.Empty).Length)); }
        }

        /// <summary>The token at the offset.</summary>
        public IToken Token => Tokens.GetTokenAtOffset(offset);

        public string TokenText => document.GetTokenText(Token);

        public bool IsAtTokenStart => offset == Token.StartOffset;

        public void GoToCurrentTokenStart() => offset = Token.StartOffset;

        /// <summary>Moves to the start of the token before the current one; false at the first token.</summary>
        public bool GoToPreviousToken()
        {
            int index = Tokens.IndexOf(offset);
            if (index == 0)
                return false;
            offset = Tokens[index - 1].StartOffset;
            return true;
        }

        /// <summary>Answers the token before the offset and moves to its start.</summary>
        public IToken ReadTokenReverse()
        {
            IToken token = Tokens.GetTokenAtOffset(Math.Max(0, offset - 1));
            offset = token.StartOffset;
            return token;
        }

        /// <summary>From an opening ( or {, moves to the start of its closing token; false (offset kept) when there is none.</summary>
        public bool GoToNextMatchingToken(IToken token) => GoToMatchingToken(token, "(", ")", 1) || GoToMatchingToken(token, "{", "}", 1);

        /// <summary>From a closing ) or }, moves to the start of its opening token; false (offset kept) when there is none.</summary>
        public bool GoToPreviousMatchingToken(IToken token) => GoToMatchingToken(token, ")", "(", -1) || GoToMatchingToken(token, "}", "{", -1);

        private bool GoToMatchingToken(IToken token, string from, string to, int step)
        {
            if (token == null || document.GetTokenText(token) != from)
                return false;
            int depth = 0;
            for (int i = Tokens.IndexOf(token.StartOffset); i >= 0 && i < Tokens.Count; i += step)
            {
                string text = document.GetTokenText(Tokens[i]);
                if (text == from)
                    depth++;
                else if (text == to && --depth == 0)
                {
                    offset = Tokens[i].StartOffset;
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>Walks a document's tokens by index.</summary>
    public class TokenStream
    {
        private readonly Document document;

        internal TokenStream(Document document, int index)
        {
            this.document = document;
            Position = index;
        }

        /// <summary>The index of the next token to read.</summary>
        public int Position { get; set; }

        /// <summary>Answers the token before Position and steps back to it.</summary>
        public IToken ReadReverse() => Position > 0 ? document.Tokens[--Position] : null;
    }
}
