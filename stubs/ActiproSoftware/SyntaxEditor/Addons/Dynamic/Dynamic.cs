// Stand-in for Actipro SyntaxEditor 4's dynamic (XML-defined) languages: they hold what they are given; this stand-in lexes them as one token.
using System.Collections.Generic;

namespace ActiproSoftware.SyntaxEditor.Addons.Dynamic
{
    public class DynamicSyntaxLanguage : SyntaxLanguage
    {
        public DynamicSyntaxLanguage(string key) : base(key)
        {
            LexicalStates.Add(new DynamicLexicalState(0, "DefaultState"));
            DefaultLexicalState = LexicalStates["DefaultState"];
        }
    }

    public class DynamicLexicalState : DefaultLexicalState
    {
        public DynamicLexicalState(int id, string key) : base(id, key) { }
    }

    /// <summary>A span of a lexical state between a start and an end pattern group.</summary>
    public class DynamicLexicalScope
    {
        public LexicalPatternGroup StartLexicalPatternGroup { get; set; }

        public LexicalPatternGroup EndLexicalPatternGroup { get; set; }
    }
}
