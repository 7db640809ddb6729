// Stand-in for Actipro SyntaxEditor 4: automatic outlining from the collapsible nodes of a parse tree.
using ActiproSoftware.SyntaxEditor.ParserGenerator;

namespace ActiproSoftware.SyntaxEditor
{
    public class CollapsibleNodeOutliningParser
    {
        /// <summary>Rebuilds the document's outlining nodes, one per collapsible node of <paramref name="rootNode"/>, nested as the nodes are
        /// (a region with no end runs to the end of its node); answers the range whose outlining changed.</summary>
        public TextRange UpdateOutlining(Document document, TextRange parseTextRange, IAstNode rootNode)
        {
            int length = document.Text.Length;
            OutliningNode root = document.Outlining.RootNode;
            root.ClearChildren();
            if (rootNode != null)
                AddNodes(root, rootNode, length);
            return new TextRange(0, length);
        }

        private static void AddNodes(OutliningNode parent, IAstNode node, int length)
        {
            ICollapsibleNode collapsible = node as ICollapsibleNode;
            if (collapsible != null && collapsible.IsCollapsible && collapsible.StartOffset < length)
            {
                int endOffset = collapsible.EndOffset >= 0 ? collapsible.EndOffset : node.EndOffset >= 0 ? node.EndOffset : length;
                endOffset = System.Math.Min(endOffset, length);
                parent = parent.AddChild(collapsible.StartOffset, endOffset);
            }
            foreach (IAstNode child in node.ChildNodes)
                AddNodes(parent, child, length);
        }
    }
}
