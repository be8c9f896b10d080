/*
 * Provides a panel for editing one style condition, with rows for placement, nested level,
 * component type, location and component name, each switched on by a check box. The three flag
 * values live in private fields behind properties. Each property setter also rebuilds the
 * comma-separated summary text and tooltip of the matching drop-down tree box. Each tree box fills
 * its tree through a TreeNodesFill handler, which checks nodes from the current property value,
 * adds set-all and remove-all buttons, and hooks an AfterCheck handler that writes the checked
 * nodes back into the property. The constructor must run InitializeComponent before any property
 * is set, because the setters write to the controls it creates.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win;
using Stimulsoft.Report;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Report.Images;

namespace Stimulsoft.Report.Design
{
    
    /// <summary>
    /// Keeps the condition state in three private flag fields. The controls created in
    /// InitializeComponent are mostly public fields, so a caller can read the row check boxes,
    /// operation combo boxes and name text box directly.
    /// </summary>
    public class StiStyleConditionZoneControl : StiZoneControl
    {
        # region Fields
        #region Fields
        /// <summary>
        /// Set while code changes node check marks in the placement tree, so
        /// PlacementTreeView_AfterCheck returns at once instead of rebuilding Placement from a
        /// half-updated tree. It is cleared right after each such batch of changes.
        /// </summary>
        private bool lockCheckPlacement;
        /// <summary>
        /// Backing flags for Placement. Only the Placement setter writes this field, so the tree
        /// box text is rebuilt on every change.
        /// </summary>
        private StiStyleComponentPlacement placement;
        /// <summary>
        /// Starts as Text, but the constructor always assigns ComponentType, so the tree box text
        /// is built from the caller's value.
        /// </summary>
        private StiStyleComponentType componentType = StiStyleComponentType.Text;
        /// <summary>
        /// Backing flags for Location. They combine cells of the three-by-three grid with whole
        /// horizontal and vertical band flags.
        /// </summary>
        private StiStyleLocation location;
        #endregion
        # endregion

        # region Properties
        /// <summary>
        /// Hidden from designer serialization, so the forms designer does not write this value into
        /// generated code; the value comes from the constructor and from the tree instead.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiStyleComponentPlacement Placement
        {
            get
            {
                return placement;
            }
            #region Set
            set
            {
                placement = value;
                // Builds the summary by appending ", " plus the localized name for each set flag,
                // in the fixed order below. The text order therefore never depends on the order in
                // which flags were set. For ReportTitle | Data the result is ", <title>, <data>"
                // before the leading separator is cut.
                string text = string.Empty;

                // A masked value greater than zero means the bit is set. Every flag test below
                // uses the same pattern.
                if ((placement & StiStyleComponentPlacement.ReportTitle) > 0)
                    text += ", " + StiLocalization.Get("Components", "StiReportTitleBand");

                if ((placement & StiStyleComponentPlacement.ReportSummary) > 0)
                    text += ", " + StiLocalization.Get("Components", "StiReportSummaryBand");

                if ((placement & StiStyleComponentPlacement.PageHeader) > 0)
                    text += ", " + StiLocalization.Get("Components", "StiPageHeaderBand");

                if ((placement & StiStyleComponentPlacement.PageFooter) > 0)
                    text += ", " + StiLocalization.Get("Components", "StiPageFooterBand");

                if ((placement & StiStyleComponentPlacement.GroupHeader) > 0)
                    text += ", " + StiLocalization.Get("Components", "StiGroupHeaderBand");

                if ((placement & StiStyleComponentPlacement.GroupFooter) > 0)
                    text += ", " + StiLocalization.Get("Components", "StiGroupFooterBand");

                if ((placement & StiStyleComponentPlacement.Header) > 0)
                    text += ", " + StiLocalization.Get("Components", "StiHeaderBand");

                if ((placement & StiStyleComponentPlacement.Footer) > 0)
                    text += ", " + StiLocalization.Get("Components", "StiFooterBand");

                if ((placement & StiStyleComponentPlacement.ColumnHeader) > 0)
                    text += ", " + StiLocalization.Get("Components", "StiColumnHeaderBand");

                if ((placement & StiStyleComponentPlacement.ColumnFooter) > 0)
                    text += ", " + StiLocalization.Get("Components", "StiColumnFooterBand");

                if ((placement & StiStyleComponentPlacement.Data) > 0)
                    text += ", " + StiLocalization.Get("Components", "StiDataBand");

                // OddStyle and EvenStyle are named with property texts rather than band names,
                // matching their sub-nodes under Data in the tree.
                if ((placement & StiStyleComponentPlacement.OddStyle) > 0)
                    text += ", " + StiLocalization.Get("PropertyMain", "OddStyle");

                if ((placement & StiStyleComponentPlacement.EvenStyle) > 0)
                    text += ", " + StiLocalization.Get("PropertyMain", "EvenStyle");

                if ((placement & StiStyleComponentPlacement.Table) > 0)
                    text += ", " + StiLocalization.Get("Components", "StiTable");

                if ((placement & StiStyleComponentPlacement.HierarchicalBand) > 0)
                    text += ", " + StiLocalization.Get("Components", "StiHierarchicalBand");

                if ((placement & StiStyleComponentPlacement.Child) > 0)
                    text += ", " + StiLocalization.Get("Components", "StiChildBand");

                if ((placement & StiStyleComponentPlacement.Empty) > 0)
                    text += ", " + StiLocalization.Get("Components", "StiEmptyBand");

                if ((placement & StiStyleComponentPlacement.Overlay) > 0)
                    text += ", " + StiLocalization.Get("Components", "StiOverlayBand");

                if ((placement & StiStyleComponentPlacement.Panel) > 0)
                    text += ", " + StiLocalization.Get("Components", "StiPanel");

                if ((placement & StiStyleComponentPlacement.Page) > 0)
                    text += ", " + StiLocalization.Get("Components", "StiPage");

                // Removes only the first separator. With no flags set, the text stays empty and
                // the tree box shows nothing.
                if (text.StartsWith(", "))
                    text = text.Substring(2, text.Length - 2);

                // Shown in the closed tree box. The tooltip lists the same names one per line: "A,
                // B" becomes "A" and "B" on two lines.
                this.treeBoxPlacement.Text = text;
                this.toolTip1.SetToolTip(this.treeBoxPlacement, text.Replace(", ", "\n"));
            }
            #endregion
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int PlacementNestedLevel
        {
            get
            {
                // The editor holds a decimal; the cast drops any fraction, and the increment of 1
                // keeps entered values whole.
                return (int)this.textBoxNestedLevel.Value;
            }
            #region Set
            set
            {
                // InitializeComponent gives the editor a range of 0 through 1000000 and a starting
                // value of 1.
                this.textBoxNestedLevel.Value = value;
            }
            #endregion
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiStyleComponentType ComponentType
        {
            get
            {
                return componentType;
            }
            #region Set
            set
            {
                // Same scheme as Placement, applied to the four type flags. For example, Text |
                // Image gives "<text>, <image>" after the leading separator is removed.
                componentType = value;
                string text = string.Empty;
                if ((componentType & StiStyleComponentType.Text) > 0)
                    text += ", " + StiLocalization.Get("PropertyEnum", "StiStyleComponentTypeText");

                if ((componentType & StiStyleComponentType.Primitive) > 0)
                    text += ", " + StiLocalization.Get("PropertyEnum", "StiStyleComponentTypePrimitive");

                if ((componentType & StiStyleComponentType.Image) > 0)
                    text += ", " + StiLocalization.Get("PropertyEnum", "StiStyleComponentTypeImage");

                if ((componentType & StiStyleComponentType.CheckBox) > 0)
                    text += ", " + StiLocalization.Get("PropertyEnum", "StiStyleComponentTypeCheckBox");

                if (text.StartsWith(", "))
                    text = text.Substring(2, text.Length - 2);

                this.treeBoxComponentType.Text = text;
                this.toolTip1.SetToolTip(this.treeBoxComponentType, text.Replace(", ", "\n"));
            }
            #endregion
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiStyleLocation Location
        {
            get
            {
                return location;
            }
            #region Set
            set
            {
                // Lists the nine grid cells first, then the three horizontal and three vertical
                // flags. For example, TopLeft | Bottom gives "<top left>, <bottom>".
                location = value;
                string text = string.Empty;

                if ((location & StiStyleLocation.TopLeft) > 0)
                    text += ", " + StiLocalization.Get("PropertyEnum", "ContentAlignmentTopLeft");

                if ((location & StiStyleLocation.TopCenter) > 0)
                    text += ", " + StiLocalization.Get("PropertyEnum", "ContentAlignmentTopCenter");

                if ((location & StiStyleLocation.TopRight) > 0)
                    text += ", " + StiLocalization.Get("PropertyEnum", "ContentAlignmentTopRight");

                if ((location & StiStyleLocation.MiddleLeft) > 0)
                    text += ", " + StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleLeft");

                if ((location & StiStyleLocation.MiddleCenter) > 0)
                    text += ", " + StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleCenter");

                if ((location & StiStyleLocation.MiddleRight) > 0)
                    text += ", " + StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleRight");

                if ((location & StiStyleLocation.BottomLeft) > 0)
                    text += ", " + StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomLeft");

                if ((location & StiStyleLocation.BottomCenter) > 0)
                    text += ", " + StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomCenter");

                if ((location & StiStyleLocation.BottomRight) > 0)
                    text += ", " + StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomRight");


                // The horizontal and vertical band flags reuse alignment and toolbar localization
                // keys rather than grid-cell keys.
                if ((location & StiStyleLocation.Left) > 0)
                    text += ", " + StiLocalization.Get("PropertyEnum", "HorizontalAlignmentLeft");

                if ((location & StiStyleLocation.CenterHorizontal) > 0)
                    text += ", " + StiLocalization.Get("Toolbars", "CenterHorizontally");

                if ((location & StiStyleLocation.Right) > 0)
                    text += ", " + StiLocalization.Get("PropertyEnum", "HorizontalAlignmentRight");



                if ((location & StiStyleLocation.Top) > 0)
                    text += ", " + StiLocalization.Get("PropertyEnum", "StiVertAlignmentTop");

                if ((location & StiStyleLocation.CenterVertical) > 0)
                    text += ", " + StiLocalization.Get("Toolbars", "CenterVertically");

                if ((location & StiStyleLocation.Bottom) > 0)
                    text += ", " + StiLocalization.Get("PropertyEnum", "StiVertAlignmentBottom");


                if (text.StartsWith(", "))
                    text = text.Substring(2, text.Length - 2);

                this.treeBoxLocation.Text = text;
                this.toolTip1.SetToolTip(this.treeBoxLocation, text.Replace(", ", "\n"));
            }
            #endregion
        }
        # endregion

        #region Methods
        private void Localize()
        {
            // The control caption comes from the conditions form title.
            this.Text = StiLocalization.Get("FormConditions", "title");
            // All three joining labels show the same localized word between one condition row and
            // the next.
            this.labelPlacement.Text = StiLocalization.Get("FormBand", "And");
            this.labelComponentType.Text = StiLocalization.Get("FormBand", "And");
            this.labelLocation.Text = StiLocalization.Get("FormBand", "And");
            this.checkBoxPlacement.Text = StiLocalization.Get("PropertyEnum", "StiStyleConditionTypePlacement");
            this.checkBoxComponentType.Text = StiLocalization.Get("PropertyEnum", "StiStyleConditionTypeComponentType");
            this.checkBoxLocation.Text = StiLocalization.Get("PropertyEnum", "StiStyleConditionTypeLocation");
            this.checkBoxName.Text = StiLocalization.Get("PropertyEnum", "StiStyleConditionTypeComponentName");
            this.checkBoxPlacementNestedLevel.Text = StiLocalization.Get("PropertyMain", "NestedLevel");
        }


        /// <summary>
        /// Wired to all four row check boxes in InitializeComponent. It therefore recomputes the
        /// enabled state of every row, not only the row whose box changed.
        /// </summary>
        private void CheckBoxPlacement_CheckedChanged(object sender, EventArgs e)
        {
            // The chained assignment gives all six controls the placement check state. This
            // includes the nested-level check box, which cannot be used while placement is off.
            this.textBoxNestedLevel.Enabled = this.comboBoxOperationPlacementNestedLevel.Enabled = this.checkBoxPlacementNestedLevel.Enabled = this.labelPlacement.Enabled = this.comboBoxOperationPlacement.Enabled = this.treeBoxPlacement.Enabled = checkBoxPlacement.Checked;
            // Overrides the previous line for the nested-level editor and its operation box: both
            // need the placement and the nested-level check boxes ticked. With placement on and
            // nested level off, the two stay disabled.
            this.textBoxNestedLevel.Enabled = this.comboBoxOperationPlacementNestedLevel.Enabled = this.checkBoxPlacementNestedLevel.Checked && this.checkBoxPlacement.Checked;
            // The component type row follows its own check box only.
            this.labelComponentType.Enabled = this.comboBoxOperationComponentType.Enabled = this.treeBoxComponentType.Enabled = checkBoxComponentType.Checked;
            // The location row follows its own check box only.
            this.labelLocation.Enabled = this.comboBoxOperationLocation.Enabled = this.treeBoxLocation.Enabled = checkBoxLocation.Checked;
            // The name text box and its operation box follow the name check box.
            this.textBoxName.Enabled = this.comboBoxOperationName.Enabled = this.checkBoxName.Checked;     
        }
        #endregion

        #region Event handlers
        /// <summary>
        /// Runs when the placement tree box raises TreeNodesFill. It sets up the supplied TreeView,
        /// adds two buttons to the tree view's parent, and adds one node per band flag, each
        /// checked from Placement.
        /// </summary>
        private void TreeBoxPlacement_TreeNodesFill(object sender, Stimulsoft.Controls.StiTreeNodesFillEventArgs e)
        {
            // Images are loaded only while the list is empty, so later fills reuse them. The order
            // of the Add calls fixes the image indexes that the nodes below rely on.
            if (this.imageListPlacement.Images.Count == 0)
            {
                this.imageListPlacement.ColorDepth = ColorDepth.Depth32Bit;
                this.imageListPlacement.ImageSize = new Size(StiScaleUI.I16, StiScaleUI.I16);
                this.imageListPlacement.Images.Add(StiReportImages.Components.ReportTitleBand());
                this.imageListPlacement.Images.Add(StiReportImages.Components.ReportSummaryBand());
                this.imageListPlacement.Images.Add(StiReportImages.Components.PageHeaderBand());
                this.imageListPlacement.Images.Add(StiReportImages.Components.PageFooterBand());
                this.imageListPlacement.Images.Add(StiReportImages.Components.GroupHeaderBand());
                this.imageListPlacement.Images.Add(StiReportImages.Components.GroupFooterBand());
                this.imageListPlacement.Images.Add(StiReportImages.Components.HeaderBand());
                this.imageListPlacement.Images.Add(StiReportImages.Components.FooterBand());
                this.imageListPlacement.Images.Add(StiReportImages.Components.ColumnHeaderBand());
                this.imageListPlacement.Images.Add(StiReportImages.Components.ColumnFooterBand());
                this.imageListPlacement.Images.Add(StiReportImages.Components.DataBand());
                this.imageListPlacement.Images.Add(StiReportImages.Components.Table());
                this.imageListPlacement.Images.Add(StiReportImages.Components.HierarchicalBand());
                this.imageListPlacement.Images.Add(StiReportImages.Components.ChildBand());
                this.imageListPlacement.Images.Add(StiReportImages.Components.EmptyBand());
                this.imageListPlacement.Images.Add(StiReportImages.Components.OverlayBand());
                this.imageListPlacement.Images.Add(StiReportImages.Components.Panel());
                this.imageListPlacement.Images.Add(StiReportImages.Components.Page());
                // This nineteenth image, index 18, is the one used by the odd and even style
                // sub-nodes.
                this.imageListPlacement.Images.Add(StiReportImages.Components.Component());
            }

            e.TreeView.ShowRootLines = false;
            e.TreeView.ImageList = this.imageListPlacement;
            e.TreeView.CheckBoxes = true;
            e.TreeView.Dock = DockStyle.Top;
            // User check changes flow back into Placement through this handler.
            e.TreeView.AfterCheck += this.PlacementTreeView_AfterCheck;
            // Leaves a strip at the bottom of the parent for the two buttons placed under the
            // tree.
            e.TreeView.Height = e.TreeView.Parent.Height - StiScaleUI.I(32);

            StiButton btnCheckAll = new StiButton();
            btnCheckAll.Text = StiLocalization.Get("Buttons", "SetAll");
            btnCheckAll.Size = StiScaleUI.I(new Size(100, 24));
            // The set-all button ends just left of the horizontal middle of the tree box, and the
            // remove-all button starts just right of it, both below the tree.
            btnCheckAll.Location = new Point(this.treeBoxPlacement.Width / 2 - btnCheckAll.Width - StiScaleUI.I2, e.TreeView.Height + StiScaleUI.I4);
            // The click handler reads its tree view back from Tag.
            btnCheckAll.Tag = e.TreeView;
            e.TreeView.Parent.Controls.Add(btnCheckAll);
            btnCheckAll.Click += (sender2, e2) =>
            {
                // Locked so the per-node check changes below do not each rebuild Placement through
                // AfterCheck. The value is set once, at the end.
                this.lockCheckPlacement = true;
                var button = sender2 as StiButton;
                var treeView = button.Tag as TreeView;
                foreach (TreeNode node in treeView.Nodes)
                {
                    // Every top-level band is checked and every sub-node is cleared, because odd
                    // and even styles are kept apart from band selections.
                    node.Checked = true;
                    foreach (TreeNode node2 in node.Nodes)
                        node2.Checked = false;
                }

                // Matches the tree just built: all flags except OddStyle and EvenStyle.
                this.Placement = StiStyleComponentPlacement.All & ~(StiStyleComponentPlacement.OddStyle | StiStyleComponentPlacement.EvenStyle);
                this.lockCheckPlacement = false;
            };

            StiButton btnUnCheckAll = new StiButton();
            btnUnCheckAll.Text = StiLocalization.Get("Buttons", "RemoveAll");
            btnUnCheckAll.Size = StiScaleUI.I(new Size(100, 24));
            btnUnCheckAll.Location = new Point(this.treeBoxPlacement.Width / 2 + StiScaleUI.I2, e.TreeView.Height + StiScaleUI.I4);
            btnUnCheckAll.Tag = e.TreeView;
            e.TreeView.Parent.Controls.Add(btnUnCheckAll);
            btnUnCheckAll.Click += (sender3, e3) =>
            {
                this.lockCheckPlacement = true;
                var button = sender3 as StiButton;
                var treeView = button.Tag as TreeView;
                foreach (TreeNode node in treeView.Nodes)
                {
                    node.Checked = false;
                    foreach (TreeNode node2 in node.Nodes)
                        node2.Checked = false;
                }

                // With the lock still held, Placement is set directly to None to match the cleared
                // tree.
                this.Placement = StiStyleComponentPlacement.None;
                this.lockCheckPlacement = false;
            };

            // Each node's Tag holds its flag for the AfterCheck handler. Its image index must
            // match the Add order above; for example, ReportTitleBand is index 0 and DataBand is
            // index 10.
            TreeNode node = new TreeNode(StiLocalization.Get("Components", "StiReportTitleBand"), 0, 0);
            node.Tag = StiStyleComponentPlacement.ReportTitle;
            // Check marks come from the current value, so reopening the tree shows what is already
            // selected.
            node.Checked = (this.Placement & StiStyleComponentPlacement.ReportTitle) > 0;
            e.Nodes.Add(node);

            node = new TreeNode(StiLocalization.Get("Components", "StiReportSummaryBand"), 1, 1);
            node.Tag = StiStyleComponentPlacement.ReportSummary;
            node.Checked = (this.Placement & StiStyleComponentPlacement.ReportSummary) > 0;
            e.Nodes.Add(node);

            node = new TreeNode(StiLocalization.Get("Components", "StiPageHeaderBand"), 2, 2);
            node.Tag = StiStyleComponentPlacement.PageHeader;
            node.Checked = (this.Placement & StiStyleComponentPlacement.PageHeader) > 0;
            e.Nodes.Add(node);

            node = new TreeNode(StiLocalization.Get("Components", "StiPageFooterBand"), 3, 3);
            node.Tag = StiStyleComponentPlacement.PageFooter;
            node.Checked = (this.Placement & StiStyleComponentPlacement.PageFooter) > 0;
            e.Nodes.Add(node);

            node = new TreeNode(StiLocalization.Get("Components", "StiGroupHeaderBand"), 4, 4);
            node.Tag = StiStyleComponentPlacement.GroupHeader;
            node.Checked = (this.Placement & StiStyleComponentPlacement.GroupHeader) > 0;
            e.Nodes.Add(node);

            node = new TreeNode(StiLocalization.Get("Components", "StiGroupFooterBand"), 5, 5);
            node.Tag = StiStyleComponentPlacement.GroupFooter;
            node.Checked = (this.Placement & StiStyleComponentPlacement.GroupFooter) > 0;
            e.Nodes.Add(node);

            node = new TreeNode(StiLocalization.Get("Components", "StiHeaderBand"), 6, 6);
            node.Tag = StiStyleComponentPlacement.Header;
            node.Checked = (this.Placement & StiStyleComponentPlacement.Header) > 0;
            e.Nodes.Add(node);

            node = new TreeNode(StiLocalization.Get("Components", "StiFooterBand"), 7, 7);
            node.Tag = StiStyleComponentPlacement.Footer;
            node.Checked = (this.Placement & StiStyleComponentPlacement.Footer) > 0;
            e.Nodes.Add(node);

            node = new TreeNode(StiLocalization.Get("Components", "StiColumnHeaderBand"), 8, 8);
            node.Tag = StiStyleComponentPlacement.ColumnHeader;
            node.Checked = (this.Placement & StiStyleComponentPlacement.ColumnHeader) > 0;
            e.Nodes.Add(node);

            node = new TreeNode(StiLocalization.Get("Components", "StiColumnFooterBand"), 9, 9);
            node.Tag = StiStyleComponentPlacement.ColumnFooter;
            node.Checked = (this.Placement & StiStyleComponentPlacement.ColumnFooter) > 0;
            e.Nodes.Add(node);

            node = new TreeNode(StiLocalization.Get("Components", "StiDataBand"), 10, 10);
            node.Tag = StiStyleComponentPlacement.Data;
            node.Checked = (this.Placement & StiStyleComponentPlacement.Data) > 0;
            e.Nodes.Add(node);

            // OddStyle and EvenStyle are children of the Data node, not top-level nodes. Loops
            // over TreeView.Nodes alone do not reach them; they need an inner loop over each
            // node's Nodes.
            var subNode = new TreeNode(StiLocalization.Get("PropertyMain", "OddStyle"), 18, 18);
            subNode.Tag = StiStyleComponentPlacement.OddStyle;
            subNode.Checked = (this.Placement & StiStyleComponentPlacement.OddStyle) > 0;
            node.Nodes.Add(subNode);

            var subNode2 = new TreeNode(StiLocalization.Get("PropertyMain", "EvenStyle"), 18, 18);
            subNode2.Tag = StiStyleComponentPlacement.EvenStyle;
            subNode2.Checked = (this.Placement & StiStyleComponentPlacement.EvenStyle) > 0;
            node.Nodes.Add(subNode2);

            node = new TreeNode(StiLocalization.Get("Components", "StiTable"), 11, 11);
            node.Tag = StiStyleComponentPlacement.Table;
            node.Checked = (this.Placement & StiStyleComponentPlacement.Table) > 0;
            e.Nodes.Add(node);

            node = new TreeNode(StiLocalization.Get("Components", "StiHierarchicalBand"), 12, 12);
            node.Tag = StiStyleComponentPlacement.HierarchicalBand;
            node.Checked = (this.Placement & StiStyleComponentPlacement.HierarchicalBand) > 0;
            e.Nodes.Add(node);

            node = new TreeNode(StiLocalization.Get("Components", "StiChildBand"), 13, 13);
            node.Tag = StiStyleComponentPlacement.Child;
            node.Checked = (this.Placement & StiStyleComponentPlacement.Child) > 0;
            e.Nodes.Add(node);

            node = new TreeNode(StiLocalization.Get("Components", "StiEmptyBand"), 14, 14);
            node.Tag = StiStyleComponentPlacement.Empty;
            node.Checked = (this.Placement & StiStyleComponentPlacement.Empty) > 0;
            e.Nodes.Add(node);

            node = new TreeNode(StiLocalization.Get("Components", "StiOverlayBand"), 15, 15);
            node.Tag = StiStyleComponentPlacement.Overlay;
            node.Checked = (this.Placement & StiStyleComponentPlacement.Overlay) > 0;
            e.Nodes.Add(node);
            
            node = new TreeNode(StiLocalization.Get("Components", "StiPanel"), 16, 16);
            node.Tag = StiStyleComponentPlacement.Panel;
            node.Checked = (this.Placement & StiStyleComponentPlacement.Panel) > 0;
            e.Nodes.Add(node);

            node = new TreeNode(StiLocalization.Get("Components", "StiPage"), 17, 17);
            node.Tag = StiStyleComponentPlacement.Page;
            node.Checked = (this.Placement & StiStyleComponentPlacement.Page) > 0;
            e.Nodes.Add(node);

            // Expanded so the odd and even sub-nodes under Data are visible at once.
            e.TreeView.ExpandAll();
        }

        /// <summary>
        /// Keeps Placement in one of two shapes: a single OddStyle or EvenStyle flag, or any set of
        /// top-level band flags with neither of those two.
        /// </summary>
        private void PlacementTreeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Returns when the change comes from code holding the lock. This also stops the
            // programmatic unchecks below from re-entering this handler.
            if (this.lockCheckPlacement) return;

            // Checking EvenStyle clears every top-level band node under the lock and makes
            // EvenStyle the whole value.
            if ((StiStyleComponentPlacement)e.Node.Tag == StiStyleComponentPlacement.EvenStyle && e.Node.Checked)
            {
                this.lockCheckPlacement = true;
                foreach (TreeNode node in e.Node.TreeView.Nodes) node.Checked = false;
                this.lockCheckPlacement = false;
                this.Placement = StiStyleComponentPlacement.EvenStyle;
                return;
            }

            // Checking OddStyle is handled the same way: the top-level bands are cleared and
            // OddStyle alone becomes the value.
            if ((StiStyleComponentPlacement)e.Node.Tag == StiStyleComponentPlacement.OddStyle && e.Node.Checked)
            {
                this.lockCheckPlacement = true;
                foreach (TreeNode node in e.Node.TreeView.Nodes) node.Checked = false;
                this.lockCheckPlacement = false;
                this.Placement = StiStyleComponentPlacement.OddStyle;
                return;
            }

            // Every other change rebuilds the value from scratch: reset to None, then OR in each
            // checked top-level node. Checking Data and Table gives Data | Table.
            this.Placement = StiStyleComponentPlacement.None;
            var treeView = sender as TreeView;
            foreach (TreeNode node1 in treeView.Nodes)
            {
                // Each OR goes through the setter, so the tree box text is refreshed on every step
                // and ends matching the full value.
                if (node1.Checked) this.Placement |= (StiStyleComponentPlacement)node1.Tag;

                // Clears any checked odd or even sub-node, so checking a band removes an earlier
                // odd/even choice. Unchecking Odd or Even also lands here and leaves only the
                // checked bands.
                foreach (TreeNode node2 in node1.Nodes)
                {
                    if (node2.Checked)
                    {
                        // Locked so this uncheck does not re-run the handler in the middle of the
                        // loop.
                        this.lockCheckPlacement = true;
                        node2.Checked = false;
                        this.lockCheckPlacement = false;
                    }
                }
            }            
        }

        /// <summary>
        /// Same setup as the placement fill, for the four component type flags. It adds no
        /// sub-nodes and uses no lock.
        /// </summary>
        private void TreeBoxComponentType_TreeNodesFill(object sender, Stimulsoft.Controls.StiTreeNodesFillEventArgs e)
        {
            // Loaded once. The Add order gives the image indexes 0 to 3 used by the nodes below.
            if (this.imageListComponentType.Images.Count == 0)
            {
                this.imageListComponentType.ColorDepth = ColorDepth.Depth32Bit;
                this.imageListComponentType.ImageSize = new Size(StiScaleUI.I16, StiScaleUI.I16);
                this.imageListComponentType.Images.Add(StiReportImages.Components.Text());
                this.imageListComponentType.Images.Add(StiReportImages.Components.VerticalLinePrimitive());
                this.imageListComponentType.Images.Add(StiReportImages.Components.Image());
                this.imageListComponentType.Images.Add(StiReportImages.Components.CheckBox());
            }

            e.TreeView.ShowRootLines = false;
            e.TreeView.ImageList = this.imageListComponentType;
            e.TreeView.CheckBoxes = true;
            e.TreeView.AfterCheck += this.ComponentTypeTreeView_AfterCheck;
            e.TreeView.Dock = DockStyle.Top;
            e.TreeView.Height = e.TreeView.Parent.Height - StiScaleUI.I(32);

            StiButton btnCheckAll = new StiButton();
            btnCheckAll.Text = StiLocalization.Get("Buttons", "SetAll");
            btnCheckAll.Size = StiScaleUI.I(new Size(100, 24));
            btnCheckAll.Location = new Point(this.treeBoxComponentType.Width / 2 - btnCheckAll.Width - StiScaleUI.I2, e.TreeView.Height + StiScaleUI.I4);
            btnCheckAll.Tag = e.TreeView;
            e.TreeView.Parent.Controls.Add(btnCheckAll);
            // No lock here: each node whose check state actually changes raises
            // ComponentTypeTreeView_AfterCheck, which rebuilds ComponentType from all nodes. After
            // the loop the value is the OR of all four flags.
            btnCheckAll.Click += (sender2, e2) =>
            {
                var button = sender2 as Button;
                var treeView = button.Tag as TreeView;
                foreach (TreeNode node in treeView.Nodes)
                {
                    node.Checked = true;
                    // Component type nodes have no children, so this inner loop finds nothing to
                    // change.
                    foreach (TreeNode node2 in node.Nodes)
                        node2.Checked = true;
                }
            };

            StiButton btnUnCheckAll = new StiButton();
            btnUnCheckAll.Text = StiLocalization.Get("Buttons", "RemoveAll");
            btnUnCheckAll.Size = StiScaleUI.I(new Size(100, 24));
            btnUnCheckAll.Location = new Point(this.treeBoxComponentType.Width / 2 + StiScaleUI.I2, e.TreeView.Height + StiScaleUI.I4);
            btnUnCheckAll.Tag = e.TreeView;
            e.TreeView.Parent.Controls.Add(btnUnCheckAll);
            btnUnCheckAll.Click += (sender3, e3) =>
            {
                var button = sender3 as Button;
                var treeView = button.Tag as TreeView;
                foreach (TreeNode node in treeView.Nodes)
                {
                    node.Checked = false;
                    foreach (TreeNode node2 in node.Nodes)
                        node2.Checked = false;
                }
            };

            // Image indexes 0 to 3 follow the Add order above: text, vertical line primitive,
            // image, check box.
            TreeNode node = new TreeNode(StiLocalization.Get("PropertyEnum", "StiStyleComponentTypeText"), 0, 0);
            node.Tag = StiStyleComponentType.Text;
            node.Checked = (this.ComponentType & StiStyleComponentType.Text) > 0;
            e.Nodes.Add(node);

            node = new TreeNode(StiLocalization.Get("PropertyEnum", "StiStyleComponentTypePrimitive"), 1, 1);
            node.Tag = StiStyleComponentType.Primitive;
            node.Checked = (this.ComponentType & StiStyleComponentType.Primitive) > 0;
            e.Nodes.Add(node);

            node = new TreeNode(StiLocalization.Get("PropertyEnum", "StiStyleComponentTypeImage"), 2, 2);
            node.Tag = StiStyleComponentType.Image;
            node.Checked = (this.ComponentType & StiStyleComponentType.Image) > 0;
            e.Nodes.Add(node);

            node = new TreeNode(StiLocalization.Get("PropertyEnum", "StiStyleComponentTypeCheckBox"), 3, 3);
            node.Tag = StiStyleComponentType.CheckBox;
            node.Checked = (this.ComponentType & StiStyleComponentType.CheckBox) > 0;
            e.Nodes.Add(node);
        }

        /// <summary>
        /// Rebuilds ComponentType as the OR of all checked nodes. When nothing is checked it
        /// becomes no type, and the drop-down text is empty.
        /// </summary>
        private void ComponentTypeTreeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Starting from zero makes each call recompute the full value, so it does not matter
            // which node raised the event.
            this.ComponentType = (StiStyleComponentType)0;
            var treeView = sender as TreeView;
            foreach (TreeNode node1 in treeView.Nodes)
            {
                if (node1.Checked) this.ComponentType |= (StiStyleComponentType)node1.Tag;
            }            
        }

        /// <summary>
        /// Fills the location tree with fifteen flat nodes: nine grid cells, then three horizontal
        /// and three vertical bands.
        /// </summary>
        private void TreeBoxLocation_TreeNodesFill(object sender, Stimulsoft.Controls.StiTreeNodesFillEventArgs e)
        {
            // Unlike the other two fill handlers, this one sets no image size or colour depth.
            // DoScaling sets those on the list it creates.
            if (this.imageListLocation.Images.Count == 0)
            {
                this.imageListLocation.Images.Add(StiReportDesignImages.Condition.TopLeft());
                this.imageListLocation.Images.Add(StiReportDesignImages.Condition.TopCenter());
                this.imageListLocation.Images.Add(StiReportDesignImages.Condition.TopRight());
                this.imageListLocation.Images.Add(StiReportDesignImages.Condition.MiddleLeft());
                this.imageListLocation.Images.Add(StiReportDesignImages.Condition.MiddleCenter());
                this.imageListLocation.Images.Add(StiReportDesignImages.Condition.MiddleRight());
                this.imageListLocation.Images.Add(StiReportDesignImages.Condition.BottomLeft());
                this.imageListLocation.Images.Add(StiReportDesignImages.Condition.BottomCenter());
                this.imageListLocation.Images.Add(StiReportDesignImages.Condition.BottomRight());

                this.imageListLocation.Images.Add(StiReportDesignImages.Condition.Left());
                this.imageListLocation.Images.Add(StiReportDesignImages.Condition.CenterHorizontal());
                this.imageListLocation.Images.Add(StiReportDesignImages.Condition.Right());

                this.imageListLocation.Images.Add(StiReportDesignImages.Condition.Top());
                this.imageListLocation.Images.Add(StiReportDesignImages.Condition.CenterVertical());
                this.imageListLocation.Images.Add(StiReportDesignImages.Condition.Bottom());
            }

            e.TreeView.ShowRootLines = false;
            e.TreeView.ImageList = this.imageListLocation;
            e.TreeView.CheckBoxes = true;
            e.TreeView.AfterCheck += this.LocationTreeView_AfterCheck;
            e.TreeView.Dock = DockStyle.Top;
            e.TreeView.Height = e.TreeView.Parent.Height - StiScaleUI.I(32);

            StiButton btnCheckAll = new StiButton();
            btnCheckAll.Text = StiLocalization.Get("Buttons", "SetAll");
            btnCheckAll.Size = StiScaleUI.I(new Size(100, 24));
            btnCheckAll.Location = new Point(this.treeBoxLocation.Width / 2 - btnCheckAll.Width - StiScaleUI.I2, e.TreeView.Height + StiScaleUI.I4);
            btnCheckAll.Tag = e.TreeView;
            e.TreeView.Parent.Controls.Add(btnCheckAll);
            // Like the component type buttons, this relies on LocationTreeView_AfterCheck firing
            // for each changed node to rebuild Location.
            btnCheckAll.Click += (sender2, e2) =>
            {
                var button = sender2 as Button;
                var treeView = button.Tag as TreeView;
                foreach (TreeNode node in treeView.Nodes)
                {
                    node.Checked = true;
                }
            };

            StiButton btnUnCheckAll = new StiButton();
            btnUnCheckAll.Text = StiLocalization.Get("Buttons", "RemoveAll");
            btnUnCheckAll.Size = StiScaleUI.I(new Size(100, 24));
            btnUnCheckAll.Location = new Point(this.treeBoxLocation.Width / 2 + StiScaleUI.I2, e.TreeView.Height + StiScaleUI.I4);
            btnUnCheckAll.Tag = e.TreeView;
            e.TreeView.Parent.Controls.Add(btnUnCheckAll);
            btnUnCheckAll.Click += (sender3, e3) =>
            {
                var button = sender3 as Button;
                var treeView = button.Tag as TreeView;
                foreach (TreeNode node in treeView.Nodes)
                {
                    node.Checked = false;
                }
            };


            // Node image indexes 0 to 14 follow the Add order of the location images above.
            TreeNode node = new TreeNode(StiLocalization.Get("PropertyEnum", "ContentAlignmentTopLeft"), 0, 0);
            node.Tag = StiStyleLocation.TopLeft;
            node.Checked = (this.Location & StiStyleLocation.TopLeft) > 0;
            e.Nodes.Add(node);

            node = new TreeNode(StiLocalization.Get("PropertyEnum", "ContentAlignmentTopCenter"), 1, 1);
            node.Tag = StiStyleLocation.TopCenter;
            node.Checked = (this.Location & StiStyleLocation.TopCenter) > 0;
            e.Nodes.Add(node);

            node = new TreeNode(StiLocalization.Get("PropertyEnum", "ContentAlignmentTopRight"), 2, 2);
            node.Tag = StiStyleLocation.TopRight;
            node.Checked = (this.Location & StiStyleLocation.TopRight) > 0;
            e.Nodes.Add(node);

            node = new TreeNode(StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleLeft"), 3, 3);
            node.Tag = StiStyleLocation.MiddleLeft;
            node.Checked = (this.Location & StiStyleLocation.MiddleLeft) > 0;
            e.Nodes.Add(node);

            node = new TreeNode(StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleCenter"), 4, 4);
            node.Tag = StiStyleLocation.MiddleCenter;
            node.Checked = (this.Location & StiStyleLocation.MiddleCenter) > 0;
            e.Nodes.Add(node);

            node = new TreeNode(StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleRight"), 5, 5);
            node.Tag = StiStyleLocation.MiddleRight;
            node.Checked = (this.Location & StiStyleLocation.MiddleRight) > 0;
            e.Nodes.Add(node);

            node = new TreeNode(StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomLeft"), 6, 6);
            node.Tag = StiStyleLocation.BottomLeft;
            node.Checked = (this.Location & StiStyleLocation.BottomLeft) > 0;
            e.Nodes.Add(node);

            node = new TreeNode(StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomCenter"), 7, 7);
            node.Tag = StiStyleLocation.BottomCenter;
            node.Checked = (this.Location & StiStyleLocation.BottomCenter) > 0;
            e.Nodes.Add(node);

            node = new TreeNode(StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomRight"), 8, 8);
            node.Tag = StiStyleLocation.BottomRight;
            node.Checked = (this.Location & StiStyleLocation.BottomRight) > 0;
            e.Nodes.Add(node);

            node = new TreeNode(StiLocalization.Get("PropertyEnum", "HorizontalAlignmentLeft"), 9, 9);
            node.Tag = StiStyleLocation.Left;
            node.Checked = (this.Location & StiStyleLocation.Left) > 0;
            e.Nodes.Add(node);

            node = new TreeNode(StiLocalization.Get("Toolbars", "CenterHorizontally"), 10, 10);
            node.Tag = StiStyleLocation.CenterHorizontal;
            node.Checked = (this.Location & StiStyleLocation.CenterHorizontal) > 0;
            e.Nodes.Add(node);

            node = new TreeNode(StiLocalization.Get("PropertyEnum", "HorizontalAlignmentRight"), 11, 11);
            node.Tag = StiStyleLocation.Right;
            node.Checked = (this.Location & StiStyleLocation.Right) > 0;
            e.Nodes.Add(node);

            node = new TreeNode(StiLocalization.Get("PropertyEnum", "StiVertAlignmentTop"), 12, 12);
            node.Tag = StiStyleLocation.Top;
            node.Checked = (this.Location & StiStyleLocation.Top) > 0;
            e.Nodes.Add(node);

            node = new TreeNode(StiLocalization.Get("Toolbars", "CenterVertically"), 13, 13);
            node.Tag = StiStyleLocation.CenterVertical;
            node.Checked = (this.Location & StiStyleLocation.CenterVertical) > 0;
            e.Nodes.Add(node);

            node = new TreeNode(StiLocalization.Get("PropertyEnum", "StiVertAlignmentBottom"), 14, 14);
            node.Tag = StiStyleLocation.Bottom;
            node.Checked = (this.Location & StiStyleLocation.Bottom) > 0;
            e.Nodes.Add(node);
        }

        /// <summary>
        /// Rebuilds Location as the OR of the checked nodes. With none checked, the value is None
        /// and the tree box text is empty.
        /// </summary>
        private void LocationTreeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            this.Location = StiStyleLocation.None;
            var treeView = sender as TreeView;
            foreach (TreeNode node1 in treeView.Nodes)
            {
                if (node1.Checked) this.Location |= (StiStyleLocation)node1.Tag;
            }            
        }

        /// <summary>
        /// Toggles only the nested-level editor and its operation box. The nested-level check box
        /// itself is disabled by CheckBoxPlacement_CheckedChanged whenever placement is turned off.
        /// </summary>
        private void CheckBoxPlacementNestedLevel_CheckedChanged(object sender, System.EventArgs e)
        {
            this.textBoxNestedLevel.Enabled = this.comboBoxOperationPlacementNestedLevel.Enabled = this.checkBoxPlacementNestedLevel.Checked;
        } 
        #endregion

        #region methods
        /// <summary>
        /// Called once from the constructor, after the property setters. It replaces the location
        /// image list with a scaled one and gives each condition row one common height.
        /// </summary>
        private void DoScaling()
        {
            var newImageList = new ImageList();
            newImageList.ImageSize = new Size(StiScaleUI.I16, StiScaleUI.I16);
            newImageList.ColorDepth = ColorDepth.Depth32Bit;
            // Copies whatever images the old list holds, each resized. Images added later by
            // TreeBoxLocation_TreeNodesFill go straight into the new list and take the size set
            // here.
            foreach (Image image in this.imageListLocation.Images)
            {
                newImageList.Images.Add(StiImageResizer.GetImage(image));
            }
            // The field now refers to the new list, so the location fill handler loads images into
            // it and assigns it to the tree.
            this.imageListLocation = newImageList;

            // In each row, the label, tree box and check box take the height of that row's
            // operation combo box; the chained assignment copies that one value into every
            // control.
            this.treeBoxPlacement.FixedHeight = false;
            this.labelPlacement.Height = 
            this.treeBoxPlacement.Height = 
            this.checkBoxPlacement.Height = 
            this.comboBoxOperationPlacement.Height;
            // The nested-level row takes the placement combo box height.
            this.textBoxNestedLevel.FixedHeight = false;
            this.textBoxNestedLevel.Height = 
            this.checkBoxPlacementNestedLevel.Height = 
            this.comboBoxOperationPlacement.Height;

            this.treeBoxComponentType.FixedHeight = false;
            this.labelComponentType.Height = 
            this.treeBoxComponentType.Height = 
            this.checkBoxComponentType.Height = 
            this.comboBoxOperationComponentType.Height;
            this.treeBoxLocation.FixedHeight = false;
            this.labelLocation.Height = 
            this.treeBoxLocation.Height = 
            this.checkBoxLocation.Height = 
            this.comboBoxOperationLocation.Height;
            // In the name row only the check box is resized; the name text box keeps its designer
            // height.
            this.checkBoxName.Height = 
            this.comboBoxOperationName.Height;
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Order matters here: InitializeComponent creates the controls the property setters write
        /// to, the setters fill the tree box texts, and DoScaling and Localize run last.
        /// </summary>
        public StiStyleConditionZoneControl(StiStyleComponentPlacement placement, int placementNestedLevel, bool allowComponentType, StiStyleComponentType componentType, StiStyleLocation location)
        {
            this.InitializeComponent();

            // Under the forms designer, construction stops here and the controls keep their
            // designer defaults.
            if (DesignMode) return;

            this.Placement = placement;
            this.PlacementNestedLevel = placementNestedLevel;
            this.ComponentType = componentType;
            this.Location = location;
                        
            // When component type is not allowed, its check box, operation box and tree box start
            // disabled. CheckBoxPlacement_CheckedChanged sets the operation and tree boxes from
            // the check box state whenever any row check box changes.
            this.checkBoxComponentType.Enabled = allowComponentType;
            this.comboBoxOperationComponentType.Enabled = allowComponentType;
            this.treeBoxComponentType.Enabled = allowComponentType;                        

            this.DoScaling();
            this.Localize();
        }
        #endregion

        #region IDisposable Members
        /// <summary>
        /// Disposes the components container, which owns the image lists and the tooltip created
        /// with it in InitializeComponent.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null) this.components.Dispose();
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Container passed to the image lists and tooltip in InitializeComponent, so Dispose
        /// releases them together.
        /// </summary>
        private System.ComponentModel.IContainer components;
        public Stimulsoft.Controls.StiComboBox comboBoxOperationPlacement;
        public Stimulsoft.Controls.StiTextBox textBoxName;
        public Stimulsoft.Controls.StiComboBox comboBoxOperationComponentType;
        public Stimulsoft.Controls.StiComboBox comboBoxOperationLocation;
        public Stimulsoft.Controls.StiComboBox comboBoxOperationName;
        public Stimulsoft.Controls.StiCheckBox checkBoxPlacement;
        public Stimulsoft.Controls.StiCheckBox checkBoxComponentType;
        public Stimulsoft.Controls.StiCheckBox checkBoxLocation;
        public Stimulsoft.Controls.StiCheckBox checkBoxName;
        private Stimulsoft.Controls.Win.StiHitTestVisibleLabel labelPlacement;
        private Stimulsoft.Controls.Win.StiHitTestVisibleLabel labelComponentType;
        private Stimulsoft.Controls.Win.StiHitTestVisibleLabel labelLocation;
        /// <summary>
        /// Drop-down tree for placement. Its text comes from the Placement setter and its nodes
        /// from TreeBoxPlacement_TreeNodesFill.
        /// </summary>
        public Stimulsoft.Controls.StiTreeViewBox treeBoxPlacement;
        private System.Windows.Forms.ImageList imageListPlacement;
        /// <summary>
        /// Shared by all three tree boxes to show their selections one per line.
        /// </summary>
        private System.Windows.Forms.ToolTip toolTip1;
        public Stimulsoft.Controls.StiTreeViewBox treeBoxComponentType;
        private System.Windows.Forms.ImageList imageListComponentType;
        private System.Windows.Forms.ImageList imageListLocation;
        public Stimulsoft.Controls.StiTreeViewBox treeBoxLocation;
        /// <summary>
        /// Nested-level editor read and written through PlacementNestedLevel.
        /// </summary>
        public Stimulsoft.Controls.StiNumericUpDown textBoxNestedLevel;
        public Stimulsoft.Controls.StiComboBox comboBoxOperationPlacementNestedLevel;
        public Stimulsoft.Controls.StiCheckBox checkBoxPlacementNestedLevel;

        /// <summary>
        /// Designer layout. Rows sit at y 12 (placement), 46 (nested level), 79 (component type),
        /// 112 (location) and 146 (name). The check boxes are at x 12, the operation combo boxes at
        /// 198, the value boxes at 325 and the joining labels at 530. All four row check boxes
        /// share CheckBoxPlacement_CheckedChanged.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.comboBoxOperationPlacement = new Stimulsoft.Controls.StiComboBox();
            this.textBoxName = new Stimulsoft.Controls.StiTextBox();
            this.comboBoxOperationComponentType = new Stimulsoft.Controls.StiComboBox();
            this.comboBoxOperationLocation = new Stimulsoft.Controls.StiComboBox();
            this.comboBoxOperationName = new Stimulsoft.Controls.StiComboBox();
            this.checkBoxPlacement = new Stimulsoft.Controls.StiCheckBox();
            this.checkBoxComponentType = new Stimulsoft.Controls.StiCheckBox();
            this.checkBoxLocation = new Stimulsoft.Controls.StiCheckBox();
            this.checkBoxName = new Stimulsoft.Controls.StiCheckBox();
            this.labelPlacement = new Stimulsoft.Controls.Win.StiHitTestVisibleLabel();
            this.labelComponentType = new Stimulsoft.Controls.Win.StiHitTestVisibleLabel();
            this.labelLocation = new Stimulsoft.Controls.Win.StiHitTestVisibleLabel();
            this.imageListPlacement = new System.Windows.Forms.ImageList(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.imageListComponentType = new System.Windows.Forms.ImageList(this.components);
            this.imageListLocation = new System.Windows.Forms.ImageList(this.components);
            this.treeBoxLocation = new Stimulsoft.Controls.StiTreeViewBox();
            this.treeBoxComponentType = new Stimulsoft.Controls.StiTreeViewBox();
            this.treeBoxPlacement = new Stimulsoft.Controls.StiTreeViewBox();
            this.textBoxNestedLevel = new Stimulsoft.Controls.StiNumericUpDown();
            this.checkBoxPlacementNestedLevel = new Stimulsoft.Controls.StiCheckBox();
            this.comboBoxOperationPlacementNestedLevel = new Stimulsoft.Controls.StiComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxNestedLevel)).BeginInit();
            this.SuspendLayout();

            this.comboBoxOperationPlacement.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOperationPlacement.FormattingEnabled = true;
            this.comboBoxOperationPlacement.Location = new System.Drawing.Point(198, 12);
            this.comboBoxOperationPlacement.Name = "comboBoxOperationPlacement";
            this.comboBoxOperationPlacement.Size = new System.Drawing.Size(121, 24);
            this.comboBoxOperationPlacement.TabIndex = 1;

            this.textBoxName.Location = new System.Drawing.Point(325, 146);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(121, 24);
            this.textBoxName.TabIndex = 17;

            this.comboBoxOperationComponentType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOperationComponentType.FormattingEnabled = true;
            this.comboBoxOperationComponentType.Location = new System.Drawing.Point(198, 79);
            this.comboBoxOperationComponentType.Name = "comboBoxOperationComponentType";
            this.comboBoxOperationComponentType.Size = new System.Drawing.Size(121, 24);
            this.comboBoxOperationComponentType.TabIndex = 8;

            this.comboBoxOperationLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOperationLocation.FormattingEnabled = true;
            this.comboBoxOperationLocation.Location = new System.Drawing.Point(198, 112);
            this.comboBoxOperationLocation.Name = "comboBoxOperationLocation";
            this.comboBoxOperationLocation.Size = new System.Drawing.Size(121, 24);
            this.comboBoxOperationLocation.TabIndex = 12;

            this.comboBoxOperationName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOperationName.FormattingEnabled = true;
            this.comboBoxOperationName.Location = new System.Drawing.Point(198, 146);
            this.comboBoxOperationName.Name = "comboBoxOperationName";
            this.comboBoxOperationName.Size = new System.Drawing.Size(121, 24);
            this.comboBoxOperationName.TabIndex = 16;

            this.checkBoxPlacement.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxPlacement.ForeFill = Stimulsoft.Controls.StiFill.Transparent;
            this.checkBoxPlacement.Location = new System.Drawing.Point(12, 12);
            this.checkBoxPlacement.Name = "checkBoxPlacement";
            this.checkBoxPlacement.Size = new System.Drawing.Size(180, 24);
            this.checkBoxPlacement.TabIndex = 0;
            this.checkBoxPlacement.Text = "Placement";
            this.checkBoxPlacement.CheckedChanged += new System.EventHandler(this.CheckBoxPlacement_CheckedChanged);

            this.checkBoxComponentType.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxComponentType.ForeFill = Stimulsoft.Controls.StiFill.Transparent;
            this.checkBoxComponentType.Location = new System.Drawing.Point(12, 79);
            this.checkBoxComponentType.Name = "checkBoxComponentType";
            this.checkBoxComponentType.Size = new System.Drawing.Size(180, 24);
            this.checkBoxComponentType.TabIndex = 7;
            this.checkBoxComponentType.Text = "Component Type";
            this.checkBoxComponentType.CheckedChanged += new System.EventHandler(this.CheckBoxPlacement_CheckedChanged);

            this.checkBoxLocation.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxLocation.ForeFill = Stimulsoft.Controls.StiFill.Transparent;
            this.checkBoxLocation.Location = new System.Drawing.Point(12, 112);
            this.checkBoxLocation.Name = "checkBoxLocation";
            this.checkBoxLocation.Size = new System.Drawing.Size(180, 24);
            this.checkBoxLocation.TabIndex = 11;
            this.checkBoxLocation.Text = "Location";
            this.checkBoxLocation.CheckedChanged += new System.EventHandler(this.CheckBoxPlacement_CheckedChanged);

            this.checkBoxName.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxName.ForeFill = Stimulsoft.Controls.StiFill.Transparent;
            this.checkBoxName.Location = new System.Drawing.Point(12, 146);
            this.checkBoxName.Name = "checkBoxName";
            this.checkBoxName.Size = new System.Drawing.Size(180, 24);
            this.checkBoxName.TabIndex = 15;
            this.checkBoxName.Text = "Name";
            this.checkBoxName.CheckedChanged += new System.EventHandler(this.CheckBoxPlacement_CheckedChanged);

            this.labelPlacement.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelPlacement.Location = new System.Drawing.Point(530, 10);
            this.labelPlacement.Name = "labelPlacement";
            this.labelPlacement.Size = new System.Drawing.Size(34, 21);
            this.labelPlacement.TabIndex = 3;
            this.labelPlacement.Text = "and";
            this.labelPlacement.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.labelComponentType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelComponentType.Location = new System.Drawing.Point(530, 77);
            this.labelComponentType.Name = "labelComponentType";
            this.labelComponentType.Size = new System.Drawing.Size(34, 21);
            this.labelComponentType.TabIndex = 10;
            this.labelComponentType.Text = "and";
            this.labelComponentType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.labelLocation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelLocation.Location = new System.Drawing.Point(530, 110);
            this.labelLocation.Name = "labelLocation";
            this.labelLocation.Size = new System.Drawing.Size(34, 21);
            this.labelLocation.TabIndex = 14;
            this.labelLocation.Text = "and";
            this.labelLocation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.imageListPlacement.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageListPlacement.ImageSize = new System.Drawing.Size(16, 16);
            this.imageListPlacement.TransparentColor = System.Drawing.Color.Magenta;

            this.imageListComponentType.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageListComponentType.ImageSize = new System.Drawing.Size(16, 16);
            this.imageListComponentType.TransparentColor = System.Drawing.Color.Magenta;

            this.treeBoxLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeBoxLocation.Location = new System.Drawing.Point(325, 112);
            this.treeBoxLocation.MaxDropDownHeight = 335;
            this.treeBoxLocation.Name = "treeBoxLocation";
            this.treeBoxLocation.Size = new System.Drawing.Size(200, 24);
            this.treeBoxLocation.TabIndex = 13;
            this.treeBoxLocation.TreeNodesFill += new Stimulsoft.Controls.StiTreeViewBox.TreeNodesFillEventHandler(this.TreeBoxLocation_TreeNodesFill);

            this.treeBoxComponentType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeBoxComponentType.Location = new System.Drawing.Point(325, 79);
            this.treeBoxComponentType.MaxDropDownHeight = 130;
            this.treeBoxComponentType.Name = "treeBoxComponentType";
            this.treeBoxComponentType.Size = new System.Drawing.Size(200, 24);
            this.treeBoxComponentType.TabIndex = 9;
            this.treeBoxComponentType.TreeNodesFill += new Stimulsoft.Controls.StiTreeViewBox.TreeNodesFillEventHandler(this.TreeBoxComponentType_TreeNodesFill);

            this.treeBoxPlacement.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeBoxPlacement.Location = new System.Drawing.Point(325, 12);
            this.treeBoxPlacement.MaxDropDownHeight = 435;
            this.treeBoxPlacement.Name = "treeBoxPlacement";
            this.treeBoxPlacement.Size = new System.Drawing.Size(200, 24);
            this.treeBoxPlacement.TabIndex = 2;
            this.treeBoxPlacement.TreeNodesFill += new Stimulsoft.Controls.StiTreeViewBox.TreeNodesFillEventHandler(this.TreeBoxPlacement_TreeNodesFill);

            this.textBoxNestedLevel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxNestedLevel.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.textBoxNestedLevel.Location = new System.Drawing.Point(452, 46);
            this.textBoxNestedLevel.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.textBoxNestedLevel.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.textBoxNestedLevel.Name = "textBoxNestedLevel";
            this.textBoxNestedLevel.Size = new System.Drawing.Size(72, 24);
            this.textBoxNestedLevel.TabIndex = 6;
            this.textBoxNestedLevel.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});

            this.checkBoxPlacementNestedLevel.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxPlacementNestedLevel.ForeFill = Stimulsoft.Controls.StiFill.Transparent;
            this.checkBoxPlacementNestedLevel.Location = new System.Drawing.Point(12, 46);
            this.checkBoxPlacementNestedLevel.Name = "checkBoxPlacementNestedLevel";
            this.checkBoxPlacementNestedLevel.Size = new System.Drawing.Size(307, 24);
            this.checkBoxPlacementNestedLevel.TabIndex = 4;
            this.checkBoxPlacementNestedLevel.Text = "Nested Level";
            this.checkBoxPlacementNestedLevel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxPlacementNestedLevel.CheckedChanged += new System.EventHandler(this.CheckBoxPlacementNestedLevel_CheckedChanged);

            this.comboBoxOperationPlacementNestedLevel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxOperationPlacementNestedLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOperationPlacementNestedLevel.FormattingEnabled = true;
            this.comboBoxOperationPlacementNestedLevel.Location = new System.Drawing.Point(325, 46);
            this.comboBoxOperationPlacementNestedLevel.Name = "comboBoxOperationPlacementNestedLevel";
            this.comboBoxOperationPlacementNestedLevel.Size = new System.Drawing.Size(121, 24);
            this.comboBoxOperationPlacementNestedLevel.TabIndex = 5;

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.comboBoxOperationPlacementNestedLevel);
            this.Controls.Add(this.checkBoxPlacementNestedLevel);
            this.Controls.Add(this.textBoxNestedLevel);
            this.Controls.Add(this.treeBoxLocation);
            this.Controls.Add(this.treeBoxComponentType);
            this.Controls.Add(this.treeBoxPlacement);
            this.Controls.Add(this.labelLocation);
            this.Controls.Add(this.labelComponentType);
            this.Controls.Add(this.labelPlacement);
            this.Controls.Add(this.checkBoxName);
            this.Controls.Add(this.checkBoxLocation);
            this.Controls.Add(this.checkBoxComponentType);
            this.Controls.Add(this.checkBoxPlacement);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.comboBoxOperationName);
            this.Controls.Add(this.comboBoxOperationLocation);
            this.Controls.Add(this.comboBoxOperationComponentType);
            this.Controls.Add(this.comboBoxOperationPlacement);
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "StiStyleConditionZoneControl";
            this.ShowClose = true;
            this.Size = new System.Drawing.Size(572, 183);
            ((System.ComponentModel.ISupportInitialize)(this.textBoxNestedLevel)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
