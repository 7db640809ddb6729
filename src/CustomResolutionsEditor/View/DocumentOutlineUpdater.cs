/*
 * Refills a TreeView from a compilation unit's child nodes and carries collapse state across
 * refills. The tree's Tag holds the Guid of the document that last filled it. Only when that
 * matches does Process first record the collapsed nodes, keyed by FullPath, in a set held by this
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;

namespace CustomResolutionsEditor.View
{
    /// <summary>Fills a tree with a compilation unit's nodes. When the same document is shown again, collapsed nodes stay collapsed and the others are expanded.</summary>
    public class DocumentOutlineUpdater
    {
        private readonly Guid documentGuid;
        private readonly TreeView treeView;
        private readonly HashSet<string> collapsed = new HashSet<string>();

        public DocumentOutlineUpdater(Guid documentGuid, TreeView treeView)
        {
            this.documentGuid = documentGuid;
            this.treeView = treeView;
        }

        public void Process(ICompilationUnit compilationUnit)
        {
            if (Equals(treeView.Tag, documentGuid))
                Remember(treeView.Nodes);
            treeView.Tag = documentGuid;
            treeView.BeginUpdate();
            treeView.Nodes.Clear();
            Add(treeView.Nodes, compilationUnit.ChildNodes);
            treeView.EndUpdate();
        }

        private void Remember(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Nodes.Count > 0 && !node.IsExpanded)
                    collapsed.Add(node.FullPath);
                Remember(node.Nodes);
            }
        }

        private void Add(TreeNodeCollection nodes, IAstNodeList children)
        {
            foreach (IAstNode child in children)
            {
                var node = new TreeNode(child.DisplayText) { ImageIndex = child.ImageIndex, SelectedImageIndex = child.ImageIndex, Tag = child };
                nodes.Add(node);
                Add(node.Nodes, child.ChildNodes);
                // Expansion comes after the node is added and its children are built, because
                // FullPath needs the node to be in the tree. Keys are display texts joined by
                // PathSeparator, e.g. namespace A\class B, so siblings with the same text share
                // one key.
                if (node.Nodes.Count > 0 && !collapsed.Contains(node.FullPath))
                    node.Expand();
            }
        }
    }
}
