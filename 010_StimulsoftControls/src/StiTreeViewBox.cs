using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Controls;

/// <summary>
/// An edit box whose button drops down a tree. The owner fills the tree in the TreeNodesFill event;
/// picking a node (double click or Enter) raises ValueChanged, whose text the box takes.
/// </summary>
[ToolboxItem(false)]
public class StiTreeViewBox : StiEditBoxBase
{
    #region Delegates
    public delegate void TreeNodesFillEventHandler(object sender, StiTreeNodesFillEventArgs e);

    public delegate void ValueChangedEventHandler(object sender, StiValueChangedEventArgs e);
    #endregion

    #region Fields
    private StiPopupForm popupForm;
    private StiTreeView treeView;
    #endregion

    #region Events
    [Category("Stimulsoft")]
    public event TreeNodesFillEventHandler TreeNodesFill;

    [Category("Stimulsoft")]
    public event ValueChangedEventHandler ValueChanged;

    [Category("Stimulsoft")]
    public event EventHandler DropUp;
    #endregion

    #region Properties
    /// <summary>
    /// Gets or sets the width of the drop-down tree, unscaled; 0 takes the width of the box.
    /// </summary>
    [DefaultValue(0)]
    [Category("Stimulsoft")]
    public int DropDownWidth { get; set; }

    /// <summary>
    /// Gets or sets the greatest height of the drop-down tree, unscaled.
    /// </summary>
    [DefaultValue(300)]
    [Category("Stimulsoft")]
    public int MaxDropDownHeight { get; set; } = 300;

    [DefaultValue(true)]
    [Category("Stimulsoft")]
    public bool Flat
    {
        get => this.flat;
        set
        {
            if (this.flat != value)
            {
                this.flat = value;
                this.Invalidate();
            }
        }
    }
    private bool flat = true;

    /// <summary>
    /// Gets or sets whether the box keeps the height of the boxes (StiUX.DefaultBoxHeight)
    /// whatever height it is given.
    /// </summary>
    [DefaultValue(true)]
    [Category("Stimulsoft")]
    public bool FixedHeight { get; set; } = true;

    /// <summary>
    /// Gets or sets whether only nodes with a tag can be picked.
    /// </summary>
    [DefaultValue(false)]
    [Category("Stimulsoft")]
    public bool SelectOnlyTagNotNull { get; set; }
    #endregion

    #region Methods
    protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
    {
        if (this.FixedHeight)
            height = StiUX.DefaultBoxHeight;

        base.SetBoundsCore(x, y, width, height, specified);
    }

    protected override void OnButtonClick(EventArgs e)
    {
        base.OnButtonClick(e);
        ShowDropDown();
    }

    public void ShowDropDown()
    {
        if (this.popupForm != null && this.popupForm.Visible) return;

        this.treeView = new StiTreeView
        {
            Dock = DockStyle.Fill,
            BorderStyle = BorderStyle.None,
            HideSelection = false
        };
        this.treeView.NodeMouseDoubleClick += (sender, args) => PickNode(args.Node);
        this.treeView.KeyDown += TreeView_KeyDown;

        this.popupForm = new StiPopupForm(this)
        {
            Padding = new Padding(1)
        };
        this.popupForm.Controls.Add(this.treeView);
        this.popupForm.ClosePopup += PopupForm_ClosePopup;

        FillTreeNodes();

        var bounds = RectangleToScreen(ClientRectangle);
        var width = Math.Max(this.Width, this.DropDownWidth > 0 ? StiScaleUI.I(this.DropDownWidth) : 0);
        this.popupForm.SetLocation(bounds.Left, bounds.Top + this.Height + StiScaleUI.I1, width, StiScaleUI.I(this.MaxDropDownHeight));
        this.popupForm.ShowPopupForm();
        this.treeView.Focus();
    }

    /// <summary>
    /// Fills the open tree again from the TreeNodesFill event.
    /// </summary>
    public void RefreshTreeNodesFill()
    {
        if (this.treeView == null) return;

        this.treeView.Nodes.Clear();
        FillTreeNodes();
    }

    private void FillTreeNodes()
    {
        this.treeView.BeginUpdate();
        this.TreeNodesFill?.Invoke(this, new StiTreeNodesFillEventArgs(this.treeView.Nodes, this.treeView));
        this.treeView.EndUpdate();
    }

    private void PickNode(TreeNode node)
    {
        if (node == null || (this.SelectOnlyTagNotNull && node.Tag == null)) return;

        this.treeView.SelectedNode = node;
        var args = new StiValueChangedEventArgs(node.Text, this.treeView);
        this.ValueChanged?.Invoke(this, args);
        this.Text = args.Text;

        this.popupForm.ClosePopupForm();
    }

    private void TreeView_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Enter)
            PickNode(this.treeView.SelectedNode);
    }

    private void PopupForm_ClosePopup(object sender, EventArgs e)
    {
        // The close notification can arrive after the popup has already been destroyed.
        if (this.popupForm == null) return;

        this.DropUp?.Invoke(this, EventArgs.Empty);

        var prevPopupForm = this.popupForm;
        this.popupForm = null;
        this.treeView = null;
        prevPopupForm.ClosePopup -= PopupForm_ClosePopup;
        prevPopupForm.Dispose();
    }
    #endregion
}
