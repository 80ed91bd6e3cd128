// Stands in for RadTreeView of Telerik UI for WinForms: a Windows Forms TreeView whose nodes carry their own images
// (drawn through an ImageList rebuilt on Refresh, so an image drawn on in place shows), with Telerik's events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    public enum TreeLineStyle { Solid, Dot, Dash }
    public delegate void TreeNodeCheckedEventHandler(object sender, TreeNodeCheckedEventArgs e);
    public delegate void TreeViewContextMenuOpeningEventHandler(object sender, TreeViewContextMenuOpeningEventArgs e);

    public class RadTreeViewEventArgs : EventArgs
    {
        public RadTreeViewEventArgs(RadTreeNode node) { Node = node; }
        public RadTreeNode Node { get; }
    }

    public class TreeNodeCheckedEventArgs : RadTreeViewEventArgs
    {
        public TreeNodeCheckedEventArgs(RadTreeNode node) : base(node) { }
    }

    public class TreeViewContextMenuOpeningEventArgs : CancelEventArgs
    {
        public TreeViewContextMenuOpeningEventArgs(RadTreeNode node) { Node = node; }
        public RadTreeNode Node { get; }
    }

    public class RadTreeNode : TreeNode
    {
        Image image;
        public RadTreeNode() { }
        public RadTreeNode(string text) : base(text) { }
        public RadTreeNode(string text, Image image) : base(text) { this.image = image; }
        public Image Image { get => image; set { image = value; (TreeView as RadTreeView)?.UpdateImages(); } }
        public bool Selected { get => IsSelected; set { if (value && TreeView != null) TreeView.SelectedNode = this; } }
        public new RadTreeNodeCollection Nodes => new RadTreeNodeCollection(base.Nodes);
    }

    public class RadTreeNodeCollection : IEnumerable<RadTreeNode>
    {
        readonly TreeNodeCollection nodes;
        internal RadTreeNodeCollection(TreeNodeCollection nodes) { this.nodes = nodes; }
        public int Count => nodes.Count;
        public RadTreeNode this[int index] => (RadTreeNode)nodes[index];
        public RadTreeNode this[string name] => (RadTreeNode)nodes[name];
        public RadTreeNode Add(string text) { var n = new RadTreeNode(text); Add(n); return n; }
        public void Add(RadTreeNode node) { nodes.Add(node); (node.TreeView as RadTreeView)?.UpdateImages(); }
        public void Remove(RadTreeNode node) => nodes.Remove(node);
        // Mono's TreeView selects (and raises) a neighbour of the selected node it removes; Telerik's clears the selection.
        public void Clear()
        {
            for (TreeNode n = nodes.Count > 0 ? nodes[0].TreeView?.SelectedNode : null; n != null; n = n.Parent)
                if (nodes.Contains(n)) { n.TreeView.SelectedNode = null; break; }
            nodes.Clear();
        }
        public IEnumerator<RadTreeNode> GetEnumerator() => nodes.Cast<RadTreeNode>().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>A TreeView of RadTreeNodes. A mouse press selects the node under it (so Click, DoubleClick and the
    /// context menu see it); a right press raises ContextMenuOpening, which shows ContextMenuStrip unless cancelled.</summary>
    public class RadTreeView : TreeView, ISupportInitialize
    {
        public delegate void RadTreeViewEventHandler(object sender, RadTreeViewEventArgs e);
        readonly ImageList images = new ImageList { ColorDepth = ColorDepth.Depth32Bit };
        ContextMenuStrip menu;

        public RadTreeView() { ImageList = images; }
        public event RadTreeViewEventHandler SelectedNodeChanged;
        public event TreeNodeCheckedEventHandler NodeCheckedChanged;
        public event TreeViewContextMenuOpeningEventHandler ContextMenuOpening;
        /// <summary>
        /// ThemeName, AllowDefaultContextMenu, SpacingBetweenNodes and LineStyle are only stored in
        /// this stub, while in Telerik's RadTreeView they apply a named theme, allow the built-in
        /// context menu, add space between nodes and set the style of the connecting lines.
        /// </summary>
        public string ThemeName { get; set; }
        public RootRadElement RootElement { get; } = new RootRadElement();
        public bool AllowDefaultContextMenu { get; set; }
        public int SpacingBetweenNodes { get; set; }
        public TreeLineStyle LineStyle { get; set; }
        public new RadTreeNodeCollection Nodes => new RadTreeNodeCollection(base.Nodes);
        public new RadTreeNode SelectedNode { get => (RadTreeNode)base.SelectedNode; set => base.SelectedNode = value; }
        public override ContextMenuStrip ContextMenuStrip { get => menu; set => menu = value; }
        public void BringIntoView(RadTreeNode node) => node?.EnsureVisible();
        public void BeginInit() { }
        public void EndInit() { }

        static IEnumerable<RadTreeNode> All(TreeNodeCollection nodes) => nodes.OfType<RadTreeNode>().SelectMany(n => new[] { n }.Concat(All(((TreeNode)n).Nodes)));

        // The ImageList holds a copy of each node's image: rebuilt on every change and Refresh.
        internal void UpdateImages()
        {
            var nodes = All(base.Nodes).ToList();
            var first = nodes.Select(n => n.Image).FirstOrDefault(i => i != null);
            images.Images.Clear();
            if (first == null) return;
            images.ImageSize = new Size(Math.Min(256, first.Width), Math.Min(256, first.Height));
            images.Images.Add(new Bitmap(1, 1));
            foreach (var n in nodes)
            {
                if (n.Image != null) images.Images.Add(n.Image);
                n.ImageIndex = n.SelectedImageIndex = n.Image != null ? images.Images.Count - 1 : 0;
            }
        }

        public override void Refresh() { UpdateImages(); base.Refresh(); }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            SelectedNodeChanged?.Invoke(this, new RadTreeViewEventArgs(e.Node as RadTreeNode));
        }

        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            base.OnAfterCheck(e);
            NodeCheckedChanged?.Invoke(this, new TreeNodeCheckedEventArgs(e.Node as RadTreeNode));
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            var node = GetNodeAt(e.Location) as RadTreeNode;
            // A press on the check box of a node checks it without selecting it.
            if (node != null && e.X >= node.Bounds.Left - (images.Images.Count > 0 ? images.ImageSize.Width + 3 : 0)) base.SelectedNode = node;
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Right) return;
            var args = new TreeViewContextMenuOpeningEventArgs(SelectedNode);
            ContextMenuOpening?.Invoke(this, args);
            if (!args.Cancel) menu?.Show(this, e.Location);
        }
    }
}
