/*
 * Edits an ordered list of grouping levels for a data source, one zone control per level, each
 * with a column tree combo and a sort-order combo. SetResults turns each incoming string into a
 * zone through AddLevel, splitting off a DESC or NONE prefix into the order combo. GetResults
 * reverses this and encodes each zone back into a string. The column tree is built on demand, each
 * time a combo fills its nodes, from DataSource through the shared dataBuilder. DataSource is read
 * when a level is added and again whenever a tree is filled or searched, so later changes to it
 * affect only those later steps.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Dictionary.Design
{
    [ToolboxItem(false)]
    public partial class StiColumnsGroup : UserControl
    {
        #region Properties
        /// <summary>
        /// Localized placeholder meaning no column is chosen. Several methods compare combo text
        /// against it, so it is rebuilt from the current localization on every read.
        /// </summary>
        private string No => "[" + StiLocalization.Get("Report", "No") + "]";

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiDataSource DataSource { get; set; }
        #endregion

        #region Fields
        /// <summary>
        /// One builder serves every zone, both to build the column tree and to expand its nodes
        /// lazily.
        /// </summary>
        private StiDataBuilder dataBuilder = new StiDataBuilder();
        #endregion

        #region Constructors
        public StiColumnsGroup()
        {
            InitializeComponent();

            // Inside the forms designer the constructor stops after layout and skips localization,
            // button sizing and the empty-zone image and text.
            if (DesignMode)
                return;

            Localize();
            // This has to run after Localize, because the width is measured from the localized
            // caption plus a scaled margin.
            MeasureButtonSize();

            this.zsGroups.EmptyImage = StiReportDesignImages.Tasks.DataGroups(StiImageSize.Double, false);
            this.zsGroups.EmptyText = Loc.GetMain("NoElements");
        }
        #endregion

        #region Methods
        private void Localize()
        {
            this.tbAddLevel.Text = StiLocalization.Get("FormBand", "AddGroup");
        }

        private void MeasureButtonSize()
        {
            var textSize = TextRenderer.MeasureText(this.tbAddLevel.Text, this.tbAddLevel.Font);
            this.tbAddLevel.Width = textSize.Width + StiScaleUI.I20;
        }

        public string[] GetResults()
        {
            var groups = new List<string>();
            // Zones are read from the last control in the collection to the first, so the result
            // is in reverse collection order.
            for (int index = zsGroups.Controls.Count - 1; index >= 0; index--)
            {
                var zone = zsGroups.Controls[index] as StiGroupZoneControl;

                var txt = zone.comboBoxColumn.Text;
                if (txt == No)
                    groups.Add(string.Empty);
                else
                {
                    // For example, column "Price" becomes "DESCPrice" when Descending is chosen,
                    // "NONEPrice" when None is chosen, and stays "Price" when Ascending is chosen.
                    // A zone left on the placeholder gives an empty string.
                    if (zone.cbOrder.Text == StiLocalization.Get("PropertyEnum", "StiSortDirectionDesc"))
                        txt = "DESC" + txt;

                    else if (zone.cbOrder.Text == StiLocalization.Get("PropertyEnum", "StiSortDirectionNone"))
                        txt = "NONE" + txt;

                    groups.Add(txt);
                }
            }

            return groups.ToArray();
        }

        /// <summary>
        /// Each string is appended as a new zone after any zones already present. Null or empty
        /// entries become placeholder levels.
        /// </summary>
        public void SetResults(string[] groups)
        {
            for (int index = 0; index < groups.Length; index++)
            {
                AddLevel(groups[index]);
            }
        }

        /// <summary>
        /// Follows the dotted path one segment per tree level, comparing each node's corrected
        /// name. It returns the deepest node that matched, or the start node when the first segment
        /// matches nothing. The recursion stops at the first miss or once every segment has matched,
        /// so it never reads past the last segment.
        /// </summary>
        private TreeNode SelectNode(TreeNode node, string[] strs, int index)
        {
            if (index >= strs.Length)
                return node;

            TreeNode newNode = null;
            foreach (TreeNode nodex in node.Nodes)
            {
                // Tree labels are run through CorrectName before comparing, so the path segments
                // are expected in corrected form. The report passed in is null when DataSource or
                // its dictionary is null.
                if (StiNameValidator.CorrectName(nodex.Text, this.DataSource?.Dictionary?.Report, false) == strs[index])
                {
                    newNode = nodex;
                    break;
                }
            }

            if (newNode != null)
                return SelectNode(newNode, strs, ++index);

            return node;
        }

        private void AddLevel()
        {
            AddLevel(No);
        }

        private void AddLevel(string column)
        {
            if (string.IsNullOrEmpty(column))
                column = No;

            var zone = new StiGroupZoneControl();

            // The order items are added as Asc, Desc, None, so indices 0, 1 and 2 below refer to
            // them in that order.
            zone.cbOrder.Items.Add(StiLocalization.Get("PropertyEnum", "StiSortDirectionAsc"));
            zone.cbOrder.Items.Add(StiLocalization.Get("PropertyEnum", "StiSortDirectionDesc"));
            zone.cbOrder.Items.Add(StiLocalization.Get("PropertyEnum", "StiSortDirectionNone"));
            zone.cbOrder.SelectedIndex = 0;

            // A leading "DESC" or "NONE" marks a descending or unsorted level, but a real column
            // name may itself start with it. The prefix is stripped only when there is no data
            // source, the full name is not a column, or the name without the prefix is a column.
            if (column.StartsWith("DESC", StringComparison.InvariantCulture))
            {
                //checking that DESC exists in DataSource
                var isString = this.DataSource == null || this.DataSource.Columns[column] == null || this.DataSource.Columns[column.Substring(4)] != null;
                // For example, with no column named "DESCPrice" in the source, "DESCPrice" selects
                // Descending with column "Price". If the source has a column "DESCRIPTION" and no
                // column "RIPTION", that text stays whole and keeps Ascending.
                if (isString)
                {
                    zone.cbOrder.SelectedIndex = 1;
                    column = column.Substring(4);
                }
            }
            else if (column.StartsWith("NONE", StringComparison.InvariantCulture) && (this.DataSource == null || this.DataSource.Columns[column] == null || this.DataSource.Columns[column.Substring(4)] != null))
            {
                zone.cbOrder.SelectedIndex = 2;
                column = column.Substring(4);
            }
            zone.comboBoxColumn.Text = column;

            // The handlers are attached to each zone, so every combo fills and validates its own
            // tree.
            zone.comboBoxColumn.ValueChanged += new StiTreeViewBox.ValueChangedEventHandler(cbColumn_ValueChanged);
            zone.comboBoxColumn.TreeNodesFill += new StiTreeViewBox.TreeNodesFillEventHandler(cbColumn_TreeNodesFill);
            this.zsGroups.Controls.Add(zone);
        }

        private void TreeNode_Expand(object sender, TreeViewCancelEventArgs e)
        {
            // Only extended nodes that carry a tag are expanded through the builder. Other nodes
            // expand normally.
            if (e.Node is TreeNodeEx node && e.Node.Tag != null)
                dataBuilder.ExpandedNode(node, true);
        }
        #endregion

        #region Handlers
        private void tbAddLevel_Click(object sender, EventArgs e)
        {
            AddLevel();
        }

        private void cbColumn_TreeNodesFill(object sender, StiTreeNodesFillEventArgs e)
        {
            // The placeholder node always takes index 0. The data source branch is added at index
            // 1 only when it has child nodes, and the code below depends on that position.
            var node = new TreeNode(No);
            node.ImageKey = node.SelectedImageKey = "Close";
            e.TreeView.ImageList = StiDataImages.Images;
            e.TreeView.BeforeExpand += new TreeViewCancelEventHandler(this.TreeNode_Expand);
            e.Nodes.Add(node);

            var branch = new TreeNodeEx();
            this.dataBuilder.BuildDataSource(this.DataSource, ref branch, false, false);

            if (branch != null && branch.Nodes.Count > 0)
            {
                e.Nodes.Add(branch);

                var box = sender as StiTreeViewBox;
                if (box.Text == No)
                {
                    e.TreeView.SelectedNode = e.Nodes[0];
                }
                else
                {
                    // The stored text is a dotted path such as "B.C". It is matched segment by
                    // segment starting under the data source branch.
                    var strs = box.Text.Split('.');
                    e.TreeView.SelectedNode = SelectNode(e.Nodes[1], strs, 0);
                }
            }
        }

        private void cbColumn_ValueChanged(object sender, StiValueChangedEventArgs e)
        {
            if (e.Text != No)
            {
                var node = e.TreeView.SelectedNode;

                if (node != null)
                {
                    // A selected node whose tag is not a data column, or no selection at all,
                    // resets the text to the placeholder.
                    if (!(node.Tag is StiDataColumn))
                    {
                        e.Text = No;
                    }
                    else
                    {
                        string name = StiDataBuilder.GetColumnPathFromNode(node);
                        // The segment before the first dot is dropped, so a path "A.B.C" becomes
                        // "B.C". A path with no dot gives -1 here and is kept whole.
                        int ind = name.IndexOf(".", StringComparison.InvariantCulture);
                        e.Text = name.Substring(ind + 1);
                    }
                }
                else
                {
                    e.Text = No;
                }
            }
        }

        #endregion

        /// <summary>
        /// Disposes the designer component container when it exists, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
