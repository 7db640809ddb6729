// Stand-in for Actipro SyntaxEditor 4 ParserGenerator: the child list of an AST node and a view of one context ID.
using System.Collections;
using System.Collections.Generic;

namespace ActiproSoftware.SyntaxEditor.ParserGenerator
{
    public class AstNodeList : IAstNodeList
    {
        private readonly AstNodeBase owner;
        private readonly List<AstNodeBase> nodes = new List<AstNodeBase>();

        internal AstNodeList(AstNodeBase owner)
        {
            this.owner = owner;
        }

        public int Count => nodes.Count;

        IAstNode IAstNodeList.this[int index] => nodes[index];

        /// <summary>Appends <paramref name="node"/> under <paramref name="contextID"/>.</summary>
        public void Add(AstNodeBase node, byte contextID)
        {
            Attach(node, contextID);
            nodes.Add(node);
        }

        /// <summary>Puts <paramref name="node"/> in place of the child kept under <paramref name="contextID"/> (appended if none; null removes it).</summary>
        public void Replace(AstNodeBase node, byte contextID)
        {
            int index = nodes.FindIndex(n => n.ContextID == contextID);
            if (index >= 0)
            {
                nodes[index].Parent = null;
                nodes.RemoveAt(index);
            }
            if (node == null)
                return;
            Attach(node, contextID);
            nodes.Insert(index >= 0 ? index : nodes.Count, node);
        }

        public IEnumerator GetEnumerator() => nodes.GetEnumerator();

        private void Attach(AstNodeBase node, byte contextID)
        {
            node.Parent?.ChildNodes.nodes.Remove(node);
            node.Parent = owner;
            node.ContextID = contextID;
        }
    }

    /// <summary>A live view of the children an AST node keeps under one context ID.</summary>
    public class AstNodeListWrapper : IAstNodeList
    {
        private readonly AstNodeBase owner;
        private readonly byte contextID;

        public AstNodeListWrapper(AstNodeBase owner, byte contextID)
        {
            this.owner = owner;
            this.contextID = contextID;
        }

        public int Count => Nodes().Count;

        public IAstNode this[int index] => Nodes()[index];

        public IEnumerator GetEnumerator() => Nodes().GetEnumerator();

        private List<AstNodeBase> Nodes()
        {
            List<AstNodeBase> list = new List<AstNodeBase>();
            foreach (AstNodeBase node in owner.ChildNodes)
                if (node.ContextID == contextID)
                    list.Add(node);
            return list;
        }
    }
}
