// Stand-in for Actipro SyntaxEditor 4 ParserGenerator: what an AST node tells automatic outlining.
namespace ActiproSoftware.SyntaxEditor.ParserGenerator
{
    /// <summary>A node that spans a region outlining can collapse; an end offset of -1 means the region runs to the document end.</summary>
    public interface ICollapsibleNode
    {
        int StartOffset { get; }

        int EndOffset { get; }

        bool IsCollapsible { get; }
    }

    public interface IOutliningNodeParseData
    {
        bool IndicatorVisible { get; }

        bool IsLanguageTransition { get; }
    }
}
