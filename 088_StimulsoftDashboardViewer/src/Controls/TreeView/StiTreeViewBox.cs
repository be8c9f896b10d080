using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Dashboard.Components.TreeViewBox;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Components.TreeView;
using Stimulsoft.Report.Components.TextFormats;

namespace Stimulsoft.Dashboard.Viewer.Controls.TreeView
{
    /// <summary>
    /// A drop-down box for the tree view box element: the face shows the selected (or checked)
    /// node texts, a click drops down a StiTreeView holding the nodes.
    /// </summary>
    [ToolboxItem(false)]
    public class StiTreeViewBox : Control
    {
        #region Fields
        private readonly StiTreeView treeView;

        private readonly ToolStripDropDown dropDown;
        #endregion

        #region Properties
        public StiTreeViewBoxElement Element { get; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiControlColorCollection Colors
        {
            get => treeView.Colors;
            set
            {
                treeView.Colors = value;
                BackColor = value.BackColor;
                ForeColor = value.ForeColor;
                Invalidate();
            }
        }

        public bool AllowCloseDropDownOnDoubleClick { get; set; }

        public bool AllowShowCheckedZones { get; set; }

        public bool IsTransparent { get; set; }

        public StiKeyTreeViewMeter KeyMeter { get; set; }

        public StiFormatService TextFormat { get; set; }

        public bool CheckBoxes
        {
            get => treeView.CheckBoxes;
            set => treeView.CheckBoxes = value;
        }

        public Color DropDownBackColor
        {
            get => treeView.BackColor;
            set => treeView.BackColor = value;
        }

        public TreeNodeCollection Nodes => treeView.Nodes;

        public StiTreeNode SelectedNode
        {
            get => treeView.SelectedNode as StiTreeNode;
            set => treeView.SelectedNode = value;
        }
        #endregion

        #region Events
        public event TreeViewEventHandler AfterSelect;

        public event TreeViewEventHandler AfterCheck;
        #endregion

        #region Methods
        public void BeginUpdate() => treeView.BeginUpdate();

        public void EndUpdate()
        {
            treeView.EndUpdate();
            Invalidate();
        }

        /// <summary>
        /// Returns the nodes of the given collection (the whole tree when null) and all their
        /// descendants.
        /// </summary>
        public List<StiTreeNode> GetAllNodes(TreeNodeCollection nodes)
        {
            var result = new List<StiTreeNode>();
            foreach (TreeNode node in nodes ?? Nodes)
            {
                if (node is StiTreeNode treeNode)
                    result.Add(treeNode);

                result.AddRange(GetAllNodes(node.Nodes));
            }
            return result;
        }

        private string GetFaceText()
        {
            if (!CheckBoxes)
                return SelectedNode?.Text ?? string.Empty;

            var separator = System.Threading.Thread.CurrentThread.CurrentUICulture.TextInfo.ListSeparator + " ";
            var texts = new List<string>();
            foreach (var node in GetAllNodes(null))
            {
                if (node.Tag != null && node.State == StiCheckState.Checked)
                    texts.Add(node.Text);
            }
            return string.Join(separator, texts);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var rect = ClientRectangle;
            TextRenderer.DrawText(e.Graphics, GetFaceText(), Font, new Rectangle(rect.X + 4, rect.Y, rect.Width - rect.Height - 4, rect.Height), ForeColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
            TextRenderer.DrawText(e.Graphics, "\u25BE", Font, new Rectangle(rect.Right - rect.Height, rect.Y, rect.Height, rect.Height), ForeColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            treeView.Size = new Size(Math.Max(Width, 100), 300);
            // The host does not size itself (AutoSize off): it takes the tree's size, else it keeps its first one.
            dropDown.Items[0].Size = treeView.Size;
            dropDown.Show(this, 0, Height);
        }
        #endregion

        #region Handlers
        private void TreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            Invalidate();
            AfterSelect?.Invoke(this, e);
        }

        private void TreeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            Invalidate();
            AfterCheck?.Invoke(this, e);
        }

        private void TreeView_DoubleClick(object sender, EventArgs e)
        {
            if (AllowCloseDropDownOnDoubleClick)
                dropDown.Close();
        }
        #endregion

        public StiTreeViewBox(StiTreeViewBoxElement element)
        {
            Element = element;
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            Height = 24;

            // The tree has its drop-down height before the host takes it: a host of another height would keep the
            // tree centred on that height (under Mono, above the drop-down's top).
            treeView = new StiTreeView { Height = 300 };
            treeView.AfterSelect += TreeView_AfterSelect;
            treeView.AfterCheck += TreeView_AfterCheck;
            treeView.DoubleClick += TreeView_DoubleClick;

            dropDown = new ToolStripDropDown { Padding = Padding.Empty };
            dropDown.Items.Add(new ToolStripControlHost(treeView) { Padding = Padding.Empty, Margin = Padding.Empty, AutoSize = false });
            dropDown.Closed += (sender, e) => Stimulsoft.Controls.Win.DotNetBar.MenuPanel.ReleaseKeyboard(dropDown);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                treeView.AfterSelect -= TreeView_AfterSelect;
                treeView.AfterCheck -= TreeView_AfterCheck;
                treeView.DoubleClick -= TreeView_DoubleClick;
                Stimulsoft.Controls.Win.DotNetBar.MenuPanel.ReleaseKeyboard(dropDown);
                dropDown.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
