// Stand-in for Actipro SyntaxEditor 4 ParserGenerator: the bases of a hand-written recursive-descent parser.
using System;
using System.Collections;
using System.Collections.Generic;

namespace ActiproSoftware.SyntaxEditor.ParserGenerator
{
    /// <summary>Hands a semantic parser the significant tokens that a <see cref="MergableLexicalParserManager"/> lexed, one at a time.</summary>
    public abstract class RecursiveDescentLexicalParser
    {
        private readonly MergableLexicalParserManager manager;
        private readonly List<IToken> tokens = new List<IToken>();
        private int index;

        protected RecursiveDescentLexicalParser(MergableLexicalParserManager manager)
        {
            this.manager = manager;
        }

        public string Text => manager.Text;

        /// <summary>The current token; the document-end token once every other is read.</summary>
        public IToken LookAheadToken => tokens[Math.Min(index, tokens.Count - 1)];

        /// <summary>Reads the manager's tokens, keeping the significant ones and the document end.</summary>
        public void InitializeTokens()
        {
            tokens.Clear();
            index = 0;
            foreach (IToken token in manager.Tokens)
                if (token.IsDocumentEnd || IsSignificant(token))
                    tokens.Add(token);
        }

        /// <summary>Moves to the next significant token; stays on the document end.</summary>
        public void Advance()
        {
            if (index < tokens.Count - 1)
                index++;
        }

        public string GetTokenText(IToken token) => Text.Substring(token.StartOffset, token.Length);

        /// <summary>False for whitespace, comments and the like, which the semantic parser never sees.</summary>
        protected abstract bool IsSignificant(IToken token);
    }

    /// <summary>Base of a hand-written semantic parser: reads tokens from a <see cref="RecursiveDescentLexicalParser"/> and records syntax errors.</summary>
    public abstract class RecursiveDescentSemanticParser
    {
        private IToken previousToken;

        protected RecursiveDescentSemanticParser(RecursiveDescentLexicalParser lexicalParser)
        {
            LexicalParser = lexicalParser;
        }

        public RecursiveDescentLexicalParser LexicalParser { get; }

        /// <summary>The <see cref="SyntaxError"/>s found, in text order.</summary>
        public IList SyntaxErrors { get; } = new ArrayList();

        protected IToken Token => LexicalParser.LookAheadToken;

        protected string TokenText => LexicalParser.GetTokenText(Token);

        /// <summary>The end offset of the last token consumed (0 before the first).</summary>
        protected int PreviousEndOffset => previousToken == null ? 0 : previousToken.EndOffset;

        protected bool IsAtEnd => Token.IsDocumentEnd;

        protected bool TokenIs(int tokenID) => !IsAtEnd && Token.ID == tokenID;

        /// <summary>Consumes the current token and answers it.</summary>
        protected IToken Advance()
        {
            IToken token = Token;
            if (!IsAtEnd)
                previousToken = token;
            LexicalParser.Advance();
            return token;
        }

        /// <summary>Consumes the current token if it is of <paramref name="tokenID"/>.</summary>
        protected bool AdvanceIf(int tokenID)
        {
            if (!TokenIs(tokenID))
                return false;
            Advance();
            return true;
        }

        /// <summary>Consumes a token of <paramref name="tokenID"/>, or records <paramref name="message"/> at the current token.</summary>
        protected bool Expect(int tokenID, string message)
        {
            if (AdvanceIf(tokenID))
                return true;
            ReportSyntaxError(Token.TextRange, message);
            return false;
        }

        /// <summary>Records a syntax error, unless one already starts at the same offset.</summary>
        protected void ReportSyntaxError(TextRange textRange, string message)
        {
            if (SyntaxErrors.Count > 0 && ((SyntaxError)SyntaxErrors[SyntaxErrors.Count - 1]).TextRange.StartOffset == textRange.StartOffset)
                return;
            SyntaxErrors.Add(new SyntaxError(textRange, message));
        }
    }
}
