/*
 * Filters a WinForms TreeView in place by a case-insensitive text match and an optional CardFiles
 * type, and can put every removed node back later. Removed nodes are not discarded: each parent's
 * removed children are kept in hidNodes, and rootNode is a private key for the removed top-level
 * nodes. Each filter pass checks both the attached nodes and the ones still held from earlier
 * passes, so the filter can be narrowed or widened repeatedly. A node that matches keeps its whole
 * subtree, and a node that does not match stays only if something below it matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using System.Diagnostics.CodeAnalysis;

namespace Torlafen.CommonComp
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    [Obsolete]
    public class FilterTreeView
    {
        /// <summary>
        /// Null is tolerated here; FilterNodes() and RestoreAll() then return without doing
        /// anything.
        /// </summary>
        TreeView tree;
        /// <summary>
        /// Maps a parent node, or rootNode for the top level, to the children currently detached
        /// from it.
        /// </summary>
        Dictionary<TreeNode, List<TreeNode>> hidNodes;
        TreeNode rootNode;

        private TreeNodeCollection nodes { get { return tree.Nodes; } }

        /// <summary>
        /// When null, only the text is compared; when set, a node must also carry a TreeObjectItem
        /// tag of this type.
        /// </summary>
        public CardFiles? Type ;
        public string Filter;

        public FilterTreeView(TreeView tree)
        {
            this.tree = tree;
            hidNodes = new Dictionary<TreeNode, List<TreeNode>>();
            rootNode = new TreeNode("root");
            Filter = string.Empty;
            Type = null;
        }

        public void FilterNodes(string filter, CardFiles? type)
        {
            this.Type = type;
            this.Filter = filter;
            FilterNodes();
        }

        /// <summary>
        /// Re-filters using the current Filter and Type; the new visible set is gathered into lists
        /// first and the collection is replaced only afterwards, so it is not changed while it is
        /// being enumerated.
        /// </summary>
        public void FilterNodes()
        {
            if (tree == null) return;

            List<TreeNode> visibleNodes = new List<TreeNode>();
            List<TreeNode> hideNodes = new List<TreeNode>();

            foreach (TreeNode node in nodes)
                if (FilterNodes(node))
                    visibleNodes.Add(node);
                else
                    hideNodes.Add(node);

            List<TreeNode> hidden;
            // Top-level nodes hidden by an earlier pass get another chance and are added after the
            // currently shown ones.
            if (hidNodes.TryGetValue(rootNode, out hidden) && hidden != null)
                foreach (TreeNode node in hidden)
                    if (FilterNodes(node))
                        visibleNodes.Add(node);
                    else
                        hideNodes.Add(node);

            nodes.Clear();
            nodes.AddRange(visibleNodes.ToArray());

            if (hidNodes.ContainsKey(rootNode))
                hidNodes[rootNode] = hideNodes;
            else
                hidNodes.Add(rootNode, hideNodes);
        }

        /// <summary>
        /// Reattaches all hidden children of n, appending them after the shown ones, and empties
        /// its list; the recursion then covers the reattached nodes too, so the whole subtree comes
        /// back.
        /// </summary>
        public void RestoreDescendant(TreeNode n)
        {
            List<TreeNode> hidden;
            if (hidNodes.TryGetValue(n, out hidden) && hidden != null)
            {
                n.Nodes.AddRange(hidden.ToArray());
                hidden.Clear();
            }

            foreach (TreeNode node in n.Nodes)
                RestoreDescendant(node);
        }

        /// <summary>
        /// Hidden top-level nodes are added after the shown ones and the list under rootNode is
        /// emptied, then every subtree in the tree is reattached.
        /// </summary>
        public void RestoreAll()
        {
            if (tree == null) return;

            List<TreeNode> hidden;
            if (hidNodes.TryGetValue(rootNode, out hidden) && hidden != null)
            {
                nodes.AddRange(hidden.ToArray());
                hidden.Clear();
            }

            foreach (TreeNode node in nodes)
                RestoreDescendant(node);
        }

        /// <summary>
        /// Decides whether n stays visible, and prunes its children as a side effect.
        /// </summary>
        private bool FilterNodes(TreeNode n)
        {
            // A null Filter becomes empty; IndexOf with an empty string returns 0, so every text
            // matches and only the type test can exclude a node.
            if (string.IsNullOrEmpty(Filter))
                Filter = string.Empty;

            if (Type.HasValue)
            {
                // For example, with Filter "ab", the text "Cab" gives IndexOf 1, so the node
                // matches and its full subtree is restored.
                if (n.Tag as TreeObjectItem != null && (n.Tag as TreeObjectItem).Type == Type.Value && n.Text.IndexOf(Filter, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    RestoreDescendant(n);
                    return true;
                }
            }
            else
            {
                if (n.Text.IndexOf(Filter, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    RestoreDescendant(n);
                    return true;
                }
            }

            List<TreeNode> visibleNodes = new List<TreeNode>();
            List<TreeNode> hideNodes = new List<TreeNode>();

            foreach (TreeNode node in n.Nodes)
                if (FilterNodes(node))
                    visibleNodes.Add(node);
                else
                    hideNodes.Add(node);

            List<TreeNode> hidden;
            if (hidNodes.TryGetValue(n, out hidden) && hidden != null)
                foreach (TreeNode node in hidden)
                    if (FilterNodes(node))
                        visibleNodes.Add(node);
                    else
                        hideNodes.Add(node);

            // When nothing below matches, n's children and its hidden list are left unchanged and
            // false is returned; the caller then detaches n itself.
            if (visibleNodes.Count > 0)
            {
                n.Nodes.Clear();
                n.Nodes.AddRange(visibleNodes.ToArray());
                if (hidNodes.ContainsKey(n))
                    hidNodes[n] = hideNodes;
                else
                    hidNodes.Add(n, hideNodes);

                return true;
            }

            return false;
        }
    }
}
