// Stand-in for Actipro SyntaxEditor 4: the outlining model (the plain view keeps it but does not hide collapsed text).
using System.Collections.Generic;

namespace ActiproSoftware.SyntaxEditor
{
    public enum OutliningMode
    {
        Manual,
        Automatic
    }

    public class DocumentOutlining
    {
        internal DocumentOutlining(Document document)
        {
            RootNode = new OutliningNode(document, null, 0, 0);
        }

        public OutliningMode Mode { get; set; }

        /// <summary>The node that spans the document; its children are the outlining regions.</summary>
        public OutliningNode RootNode { get; }

        public void Clear() => RootNode.ClearChildren();

        /// <summary>Removes a node; without <paramref name="includeChildren"/> its children move up to its parent.</summary>
        public void Remove(OutliningNode node, bool includeChildren)
        {
            OutliningNode parent = node.Parent;
            if (parent == null)
                return;
            int index = parent.Children.IndexOf(node);
            parent.Children.RemoveAt(index);
            if (!includeChildren)
            {
                foreach (OutliningNode child in node.Children)
                {
                    child.Parent = parent;
                    parent.Children.Insert(index++, child);
                }
            }
        }
    }

    public class OutliningNode
    {
        private readonly Document document;
        private readonly int startOffset;
        private readonly int endOffset;

        internal OutliningNode(Document document, OutliningNode parent, int startOffset, int endOffset)
        {
            this.document = document;
            Parent = parent;
            this.startOffset = startOffset;
            this.endOffset = endOffset;
        }

        internal OutliningNode Parent { get; set; }

        internal List<OutliningNode> Children { get; } = new List<OutliningNode>();

        public int StartOffset => Parent == null ? 0 : startOffset;

        public int EndOffset => Parent == null ? document.Text.Length : endOffset;

        public bool Expanded { get; set; } = true;

        public int Count => Children.Count;

        public OutliningNode this[int index] => Children[index];

        /// <summary>
        /// Only flips the flag. This stub's margin draws no expand or collapse box for a node,
        /// whereas SyntaxEditor's outlining margin shows one for each region.
        /// </summary>
        public void ToggleExpansion() => Expanded = !Expanded;

        /// <summary>The innermost descendant that holds the offset, or null.</summary>
        public OutliningNode FindNodeRecursive(int offset)
        {
            foreach (OutliningNode child in Children)
            {
                if (child.startOffset <= offset && offset < child.endOffset)
                    return child.FindNodeRecursive(offset) ?? child;
            }
            return null;
        }

        public void CollapseDescendants() => SetDescendantsExpanded(false);

        public void ExpandDescendants() => SetDescendantsExpanded(true);

        private void SetDescendantsExpanded(bool expanded)
        {
            foreach (OutliningNode child in Children)
            {
                child.Expanded = expanded;
                child.SetDescendantsExpanded(expanded);
            }
        }

        internal OutliningNode AddChild(int startOffset, int endOffset)
        {
            var node = new OutliningNode(document, this, startOffset, endOffset);
            Children.Add(node);
            return node;
        }

        internal void ClearChildren() => Children.Clear();
    }
}
