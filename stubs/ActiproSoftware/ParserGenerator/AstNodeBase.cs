// Stand-in for Actipro SyntaxEditor 4 ParserGenerator: the base of AST nodes, children kept by context ID.
using System;

namespace ActiproSoftware.SyntaxEditor.ParserGenerator
{
    public abstract class AstNodeBase : IAstNode
    {
        private int startOffset = -1;
        private int endOffset = -1;

        protected AstNodeBase()
        {
            ChildNodes = new AstNodeList(this);
        }

        protected AstNodeBase(TextRange textRange) : this()
        {
            TextRange = textRange;
        }

        public IAstNode ParentNode => Parent;

        internal AstNodeBase Parent { get; set; }

        public AstNodeList ChildNodes { get; }

        IAstNodeList IAstNode.ChildNodes => ChildNodes;

        public int ChildNodeCount => ChildNodes.Count;

        /// <summary>The context ID under which the parent keeps this node.</summary>
        public byte ContextID { get; internal set; }

        public TextRange TextRange
        {
            get { return new TextRange(startOffset, endOffset); }
            set { startOffset = value.StartOffset; endOffset = value.EndOffset; }
        }

        public int EndOffset { get { return endOffset; } set { endOffset = value; } }

        public bool HasStartOffset => startOffset >= 0;

        public virtual string DisplayText => GetType().Name;

        public virtual int ImageIndex => -1;

        public virtual int NavigationOffset => startOffset;

        public bool Contains(int offset) => HasStartOffset && TextRange.Contains(offset);

        /// <summary>The first child kept under <paramref name="contextID"/>, or null.</summary>
        public AstNodeBase GetChildNode(byte contextID)
        {
            foreach (AstNodeBase child in ChildNodes)
                if (child.ContextID == contextID)
                    return child;
            return null;
        }

        /// <summary>The deepest descendant whose range contains <paramref name="offset"/>, or null.</summary>
        public AstNodeBase FindNodeRecursive(int offset)
        {
            foreach (AstNodeBase child in ChildNodes)
                if (child.Contains(offset))
                    return child.FindNodeRecursive(offset) ?? child;
            return null;
        }

        /// <summary>The nearest ancestor (not this node) that is a <paramref name="type"/>, or null.</summary>
        public AstNodeBase FindAncestor(Type type)
        {
            for (AstNodeBase node = Parent; node != null; node = node.Parent)
                if (type.IsInstanceOfType(node))
                    return node;
            return null;
        }
    }
}
