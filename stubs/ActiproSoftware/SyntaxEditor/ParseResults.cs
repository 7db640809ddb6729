// Stand-in for Actipro SyntaxEditor 4: what a semantic parse hands back.
using System.Collections;

namespace ActiproSoftware.SyntaxEditor
{
    /// <summary>A node of a parse tree.</summary>
    public interface IAstNode
    {
        IAstNodeList ChildNodes { get; }

        int EndOffset { get; }

        string DisplayText { get; }

        int ImageIndex { get; }

        int NavigationOffset { get; }
    }

    public interface IAstNodeList : IEnumerable
    {
        int Count { get; }

        IAstNode this[int index] { get; }
    }

    /// <summary>The root of a parse tree, with the syntax errors found.</summary>
    public interface ICompilationUnit : IAstNode
    {
        /// <summary>A list of <see cref="SyntaxError"/>.</summary>
        IList SyntaxErrors { get; }
    }

    /// <summary>What a semantic parse leaves on the document.</summary>
    public interface ISemanticParseData
    {
    }

    public class SyntaxError
    {
        public SyntaxError(TextRange textRange, string message)
        {
            TextRange = textRange;
            Message = message;
        }

        public TextRange TextRange { get; }

        public string Message { get; }
    }
}
