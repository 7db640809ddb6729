// Stand-in for Actipro SyntaxEditor 4: the base of every language, its lexical states and the language list.
using System;
using System.Collections;
using System.Collections.Generic;

namespace ActiproSoftware.SyntaxEditor
{
    public abstract class SyntaxLanguage
    {
        private bool isUpdating;

        protected SyntaxLanguage(string key)
        {
            Key = key;
            HighlightingStyles = new HighlightingStyleCollection(this);
        }

        public string Key { get; }

        public string ExampleText { get; set; }

        public HighlightingStyleCollection HighlightingStyles { get; }

        public LexicalStateCollection LexicalStates { get; } = new LexicalStateCollection();

        /// <summary>The state a lexer starts in.</summary>
        public ILexicalState DefaultLexicalState { get; set; }

        /// <summary>While true, style changes are batched; setting it back to false tells the editors to repaint.</summary>
        public bool IsUpdating
        {
            get { return isUpdating; }
            set
            {
                bool ended = isUpdating && !value;
                isUpdating = value;
                if (ended)
                    Updated?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>Raised when IsUpdating goes back to false (the documents using the language repaint on it).</summary>
        internal event EventHandler Updated;

        /// <summary>The language and the languages it hosts.</summary>
        public static SyntaxLanguageCollection GetLanguageCollection(SyntaxLanguage language)
        {
            var collection = new SyntaxLanguageCollection();
            if (language != null)
                collection.Add(language);
            return collection;
        }

        #region IntelliPrompt (none unless a language overrides it)

        public virtual bool IntelliPromptCodeSnippetsSupported => false;

        public virtual bool IntelliPromptMemberListSupported => false;

        public virtual bool IntelliPromptParameterInfoSupported => false;

        public virtual bool IntelliPromptQuickInfoSupported => false;

        public virtual bool ShowIntelliPromptInsertSnippetPopup(SyntaxEditor syntaxEditor, string title, CodeSnippetTypes types) => false;

        public virtual bool IntelliPromptCompleteWord(SyntaxEditor syntaxEditor) => false;

        public virtual bool ShowIntelliPromptMemberList(SyntaxEditor syntaxEditor) => false;

        public virtual bool ShowIntelliPromptParameterInfo(SyntaxEditor syntaxEditor) => false;

        public virtual bool ShowIntelliPromptQuickInfo(SyntaxEditor syntaxEditor) => false;

        protected virtual void OnSyntaxEditorIntelliPromptMemberListItemDescriptionRequested(SyntaxEditor syntaxEditor, EventArgs e) { }

        protected virtual void OnSyntaxEditorIntelliPromptParameterInfoParameterIndexChanged(SyntaxEditor syntaxEditor, EventArgs e) { }

        protected virtual void OnSyntaxEditorKeyTyped(SyntaxEditor syntaxEditor, KeyTypedEventArgs e) { }

        protected virtual void OnSyntaxEditorViewMouseHover(SyntaxEditor syntaxEditor, EditorViewMouseEventArgs e) { }

        internal void RaiseKeyTyped(SyntaxEditor syntaxEditor, KeyTypedEventArgs e) => OnSyntaxEditorKeyTyped(syntaxEditor, e);

        internal void RaiseViewMouseHover(SyntaxEditor syntaxEditor, EditorViewMouseEventArgs e) => OnSyntaxEditorViewMouseHover(syntaxEditor, e);

        internal void RaiseMemberListItemDescriptionRequested(SyntaxEditor syntaxEditor, EventArgs e) => OnSyntaxEditorIntelliPromptMemberListItemDescriptionRequested(syntaxEditor, e);

        internal void RaiseParameterIndexChanged(SyntaxEditor syntaxEditor, EventArgs e) => OnSyntaxEditorIntelliPromptParameterInfoParameterIndexChanged(syntaxEditor, e);

        #endregion

        #region Lexing and parsing

        /// <summary>Lexes the whole document; this base makes one token of the text and the document-end token.</summary>
        internal virtual TokenCollection Lex(Document document)
        {
            string text = document.Text ?? string.Empty;
            var data = new LexicalStateAndIDTokenLexicalParseData(DefaultLexicalState, 0);
            var tokens = new List<IToken>();
            if (text.Length > 0)
                tokens.Add(new MergableToken(0, text.Length, LexicalParseFlags.None, null, data));
            tokens.Add(new MergableToken(text.Length, 0, LexicalParseFlags.None, null, data));
            return Complete(text, tokens);
        }

        /// <summary>Sets each token's language and bracket nesting depth, marks the last token as the document end.</summary>
        internal TokenCollection Complete(string text, List<IToken> tokens)
        {
            int depth = 0;
            for (int i = 0; i < tokens.Count; i++)
            {
                var token = tokens[i] as MergableToken;
                if (token == null)
                    continue;
                token.Language = this;
                token.IsDocumentEnd = i == tokens.Count - 1;
                string tokenText = token.Length == 1 ? text.Substring(token.StartOffset, 1) : null;
                if (tokenText == ")" || tokenText == "}")
                    depth = Math.Max(0, depth - 1);
                token.NestingDepth = depth;
                if (tokenText == "(" || tokenText == "{")
                    depth++;
            }
            return new TokenCollection(tokens);
        }

        public virtual void PerformSemanticParse(Document document, TextRange parseTextRange, SemanticParseFlags flags) { }

        /// <summary>Updates the document's outlining after a parse; answers the range changed (Deleted: none).</summary>
        public virtual TextRange PerformAutomaticOutlining(Document document, TextRange parseTextRange) => TextRange.Deleted;

        /// <summary>The style a token is drawn with; null draws it in the editor's colours.</summary>
        public virtual HighlightingStyle GetHighlightingStyle(IToken token) => token.LexicalState?.DefaultHighlightingStyle;

        /// <summary>The name of a token ID (a token's Key).</summary>
        public virtual string GetTokenString(int tokenID) => null;

        #endregion

        public override string ToString() => Key;
    }

    public class SyntaxLanguageCollection : IEnumerable<SyntaxLanguage>
    {
        private readonly List<SyntaxLanguage> items = new List<SyntaxLanguage>();

        public int Count => items.Count;

        public SyntaxLanguage this[int index] => items[index];

        internal void Add(SyntaxLanguage language) => items.Add(language);

        public IEnumerator<SyntaxLanguage> GetEnumerator() => items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }

    public interface ILexicalState
    {
        int ID { get; }

        string Key { get; }

        HighlightingStyle DefaultHighlightingStyle { get; set; }

        string DefaultTokenKey { get; set; }

        /// <summary>The state (often of a child language) this state hands over to.</summary>
        ILexicalState LexicalStateTransitionLexicalState { get; set; }

        IList LexicalScopes { get; }

        IList<ILexicalState> ChildLexicalStates { get; }
    }

    public class DefaultLexicalState : ILexicalState
    {
        public DefaultLexicalState(int id, string key)
        {
            ID = id;
            Key = key;
        }

        public int ID { get; }

        public string Key { get; }

        public HighlightingStyle DefaultHighlightingStyle { get; set; }

        public string DefaultTokenKey { get; set; }

        public ILexicalState LexicalStateTransitionLexicalState { get; set; }

        public IList LexicalScopes { get; } = new ArrayList();

        public IList<ILexicalState> ChildLexicalStates { get; } = new List<ILexicalState>();

        public override string ToString() => Key;
    }

    public class LexicalStateCollection : IEnumerable<ILexicalState>
    {
        private readonly List<ILexicalState> items = new List<ILexicalState>();

        /// <summary>The state with the key, or null.</summary>
        public ILexicalState this[string key] => items.Find(s => s.Key == key);

        public void Add(ILexicalState state) => items.Add(state);

        public IEnumerator<ILexicalState> GetEnumerator() => items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }

    public enum AutomaticOutliningBehavior
    {
        None,
        SemanticParseDataChange
    }

    public enum LexicalPatternType
    {
        Explicit,
        Regex
    }

    /// <summary>A group of patterns that makes tokens of one key and style (kept for the callers: the plain dynamic languages do not lex with it).</summary>
    public class LexicalPatternGroup
    {
        public LexicalPatternGroup(LexicalPatternType type, string tokenKey, HighlightingStyle style, string pattern)
        {
        }
    }
}
