/*
 * A WinForms control that edits a list of report results, each made of a data column, an aggregate
 * function and a name, with one StiTotalsZoneControl per result inside zcResults. SetResults
 * builds the rows from a flat string array, and GetResults reads them back into the same triple
 * layout while making each name unique against a table the caller passes in. A bracketed localized
 * "No" entry stands for an empty column or function in both directions. The column dropdown is
 * filled from DataSource through StiDataBuilder, so DataSource should be set before a dropdown is
 * opened.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Controls;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Dictionary.Design
{
	[ToolboxItem(false)]
	public class StiColumnsResults : UserControl
	{
		#region Fields
		private IContainer components;
        /// <summary>
        /// Builds the data source tree shown in each column dropdown and fills child nodes when a
        /// node is expanded.
        /// </summary>
        private StiDataBuilder dataBuilder = new StiDataBuilder();
		#endregion

		#region Properties
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public StiDataSource DataSource { get; set; }

        /// <summary>
        /// Placeholder shown in the column and function boxes; GetResults turns it into an empty
        /// string, and AddLevel turns an empty or null value back into it.
        /// </summary>
        private string No => $"[{StiLocalization.Get("Report", "No")}]";
		#endregion

		#region Methods
		private void Localize()
		{
            this.tbAddLevel.Text = StiLocalization.Get("FormBand", "AddResult");
		}

        private void MeasureButtonSize()
        {
            Size size = TextRenderer.MeasureText(this.tbAddLevel.Text, this.tbAddLevel.Font);
            // The button width is the measured caption plus a scaled margin, so longer
            // translations still fit.
            this.tbAddLevel.Width = size.Width + StiScaleUI.I20;
        }

        /// <summary>
        /// Returns triples of column, function and name, and adds every name it returns to the
        /// names table. A name already in the table gets a counter suffix: "Total" becomes
        /// "Total2", then "Total3". "Count" is first tried as "Count1", and if that is taken it
        /// becomes "Count2".
        /// </summary>
        public string[] GetResults(Hashtable names)
        {
            List<string> list = new List<string>();
            // Walks from the highest index down, so the output is in the reverse order of the
            // Controls collection.
            for (int index = this.zcResults.Controls.Count - 1; index >= 0; index--)
            {
                StiTotalsZoneControl control = this.zcResults.Controls[index] as StiTotalsZoneControl;

                string column = control.comboBoxColumn.Text;
                string function = control.comboBoxFunction.Text;
                string name = control.textBoxName.Text;

                int count = 2;
                if (name == "Count") name += "1";

                while (names[name] != null)
                {
                    name = control.textBoxName.Text + count++;
                }
                // Recording the name here makes later rows, and any later caller sharing the
                // table, treat it as taken.
                names[name] = name;
                list.Add(column == this.No ? string.Empty : column);
                list.Add(function == this.No ? string.Empty : function);
                list.Add(name);
            }
            return list.ToArray();
        }

		/// <summary>
		/// Expects a length that is a multiple of three, laid out as column, function and name, the
		/// same layout GetResults produces.
		/// </summary>
		public void SetResults(string[] totals)
		{
            for (int index = 0; index < totals.Length;)
			{
                // The arguments are evaluated left to right, so index moves through the three
                // items of one triple in order.
                AddLevel(totals[index++], totals[index++], totals[index++]);
			}
		}

        /// <summary>
        /// Follows the path segments down the tree, matching each child by its validated name and
        /// expanding nodes along the way. It returns the deepest node that matched; if the first
        /// segment has no match, it returns the starting node.
        /// </summary>
        private TreeNode SelectNode(TreeNode node, string[] strs, int index)
        {
            if (index >= strs.Length)
                return node;

            TreeNode selNode = null;
            foreach (TreeNode childNode in node.Nodes)
            {
                if (StiNameValidator.CorrectName(childNode.Text, this.DataSource?.Dictionary?.Report, false) == strs[index])
                {
                    selNode = childNode;
                    break;
                }
            }
            if (selNode == null)
                return node;

            if (!node.IsExpanded)
                node.Expand();

            return SelectNode(selNode, strs, ++index);
        }

        private void AddLevel()
        {
            AddLevel(this.No, this.No, string.Empty);
        }

        private void AddLevel(string column, string function, string name)
        {
            // Empty values are shown as the placeholder, so a row read back unchanged yields empty
            // strings again.
            if (string.IsNullOrEmpty(function)) function = this.No;
            if (string.IsNullOrEmpty(column)) column = this.No;

            StiTotalsZoneControl control = new StiTotalsZoneControl();
            control.comboBoxColumn.Text = column;
            control.comboBoxFunction.Items.Add(No);
            control.comboBoxFunction.Items.Add("Sum");
            control.comboBoxFunction.Items.Add("SumDistinct");
            control.comboBoxFunction.Items.Add("Count");
            control.comboBoxFunction.Items.Add("CountDistinct");
            control.comboBoxFunction.Items.Add("Min");
            control.comboBoxFunction.Items.Add("Max");
            control.comboBoxFunction.Items.Add("MinDate");
            control.comboBoxFunction.Items.Add("MaxDate");
            control.comboBoxFunction.Items.Add("MinTime");
            control.comboBoxFunction.Items.Add("MaxTime");
            control.comboBoxFunction.Items.Add("MinStr");
            control.comboBoxFunction.Items.Add("MaxStr");
            control.comboBoxFunction.Items.Add("Median");
            control.comboBoxFunction.Items.Add("Mode");
            control.comboBoxFunction.Items.Add("Avg");
            control.comboBoxFunction.Items.Add("First");
            control.comboBoxFunction.Items.Add("Last");
            // The function text is set after the items are added, so a stored function name can
            // match an existing entry.
            control.comboBoxFunction.Text = function;
            control.textBoxName.Text = name;
            control.comboBoxColumn.ValueChanged += this.CbColumn_ValueChanged;
            control.comboBoxColumn.TreeNodesFill += this.CbColumn_TreeNodesFill;
            this.zcResults.Controls.Add(control);
        }

        private void TreeNode_Expand(object sender, TreeViewCancelEventArgs e)
        {
            var node = e.Node as TreeNodeEx;
            // Only TreeNodeEx nodes that carry a Tag are expanded lazily by the builder.
            if (node == null || e.Node.Tag == null)
                return;

            this.dataBuilder.ExpandedNode(node, true);
        }

		private void TbAddLevel_Click(object sender, EventArgs e)
		{
			this.AddLevel();
		}

        /// <summary>
        /// The placeholder node always comes first. The data source tree is added second, and only
        /// when it has children, which is why SelectNode starts from e.Nodes[1].
        /// </summary>
        private void CbColumn_TreeNodesFill(object sender, StiTreeNodesFillEventArgs e)
        {
            TreeNode noNode = new TreeNode(this.No);
            noNode.ImageKey = noNode.SelectedImageKey = "Close";
            e.TreeView.ImageList = StiDataImages.Images;
            e.TreeView.BeforeExpand += this.TreeNode_Expand;
            e.Nodes.Add(noNode);

            TreeNodeEx node = new TreeNodeEx();
            this.dataBuilder.BuildDataSource(this.DataSource, ref node, true, false);

            if (node != null && node.Nodes.Count > 0)
            {
                e.Nodes.Add(node);
                var box = sender as StiTreeViewBox;
                if (box.Text == this.No)
                {
                    e.TreeView.SelectedNode = e.Nodes[0];
                }
                else
                {
                    // The box text is a dot path below the data source, as written by
                    // CbColumn_ValueChanged.
                    string[] strs = box.Text.Split('.');
                    e.TreeView.SelectedNode = this.SelectNode(e.Nodes[1], strs, 0);
                }
            }
        }

        private void CbColumn_ValueChanged(object sender, StiValueChangedEventArgs e)
        {
            // Any selection other than a data column is reset to the placeholder. For a column,
            // the first path segment is removed, so "Orders.Customer.Name" becomes
            // "Customer.Name".
            if (e.Text != this.No)
            {
                var node = e.TreeView.SelectedNode;
                if (node != null)
                {
                    if (!(node.Tag is StiDataColumn))
                    {
                        e.Text = this.No;
                    }
                    else
                    {
                        string str = StiDataBuilder.GetColumnPathFromNode(node);
                        int indx = str.IndexOf(".", StringComparison.InvariantCulture);
                        e.Text = str.Substring(indx + 1);
                    }
                }
                else
                {
                    e.Text = this.No;
                }
            }
        }
		#endregion

		#region override
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Component Designer generated code
		private void InitializeComponent()
		{
            this.zcResults = new StiZoneContainerControl();
            this.tbTool = new StiGroupPanel();
            this.tbAddLevel = new StiButton();
            this.panelBoxSorts = new StiPanelBox();
            this.stiGroupPanel1 = new StiGroupPanel();
            this.stiGroupPanel2 = new StiGroupPanel();
            this.panelFilterOn = new StiGroupPanel();
            this.tbTool.SuspendLayout();
            this.panelBoxSorts.SuspendLayout();
            this.SuspendLayout();
            // 
            // zcResults
            // 
            this.zcResults.AllowDrop = true;
            this.zcResults.AutoScroll = true;
            this.zcResults.Dock = DockStyle.Fill;
            this.zcResults.Location = new Point(6, 6);
            this.zcResults.Margin = new Padding(1);
            this.zcResults.Name = "zcResults";
            this.zcResults.Padding = new Padding(1);
            this.zcResults.ShowBorder = false;
            this.zcResults.Size = new Size(478, 275);
            this.zcResults.TabIndex = 1;
            // 
            // tbTool
            // 
            this.tbTool.Controls.Add(this.tbAddLevel);
            this.tbTool.Dock = DockStyle.Top;
            this.tbTool.LinePosition = StiLinePosition.Right;
            this.tbTool.Location = new Point(0, 0);
            this.tbTool.Margin = new Padding(2);
            this.tbTool.Name = "tbTool";
            this.tbTool.Padding = new Padding(3);
            this.tbTool.Size = new Size(512, 50);
            this.tbTool.TabIndex = 0;
            // 
            // tbAddLevel
            // 
            this.tbAddLevel.AutoWidth = true;
            this.tbAddLevel.FixedHeight = true;
            this.tbAddLevel.HotFocus = false;
            this.tbAddLevel.Location = new Point(12, 11);
            this.tbAddLevel.MinAutoWidth = 100;
            this.tbAddLevel.Name = "tbAddLevel";
            this.tbAddLevel.Size = new Size(100, 26);
            this.tbAddLevel.TabIndex = 0;
            this.tbAddLevel.Text = "Add";
            this.tbAddLevel.UseVisualStyleBackColor = true;
            this.tbAddLevel.Click += this.TbAddLevel_Click;
            // 
            // panelBoxSorts
            // 
            this.panelBoxSorts.Controls.Add(this.zcResults);
            this.panelBoxSorts.Dock = DockStyle.Fill;
            this.panelBoxSorts.Location = new Point(12, 50);
            this.panelBoxSorts.Margin = new Padding(2);
            this.panelBoxSorts.Name = "panelBoxSorts";
            this.panelBoxSorts.Padding = new Padding(6);
            this.panelBoxSorts.Size = new Size(490, 287);
            this.panelBoxSorts.TabIndex = 60;
            // 
            // stiGroupPanel1
            // 
            this.stiGroupPanel1.Dock = DockStyle.Left;
            this.stiGroupPanel1.LinePosition = StiLinePosition.Right;
            this.stiGroupPanel1.Location = new Point(0, 50);
            this.stiGroupPanel1.Margin = new Padding(2);
            this.stiGroupPanel1.Name = "stiGroupPanel1";
            this.stiGroupPanel1.Size = new Size(12, 299);
            this.stiGroupPanel1.TabIndex = 61;
            // 
            // stiGroupPanel2
            // 
            this.stiGroupPanel2.Dock = DockStyle.Right;
            this.stiGroupPanel2.LinePosition = StiLinePosition.Right;
            this.stiGroupPanel2.Location = new Point(502, 50);
            this.stiGroupPanel2.Margin = new Padding(2);
            this.stiGroupPanel2.Name = "stiGroupPanel2";
            this.stiGroupPanel2.Size = new Size(10, 299);
            this.stiGroupPanel2.TabIndex = 62;
            // 
            // panelFilterOn
            // 
            this.panelFilterOn.Dock = DockStyle.Bottom;
            this.panelFilterOn.LinePosition = StiLinePosition.Right;
            this.panelFilterOn.Location = new Point(12, 337);
            this.panelFilterOn.Margin = new Padding(2);
            this.panelFilterOn.Name = "panelFilterOn";
            this.panelFilterOn.Size = new Size(490, 12);
            this.panelFilterOn.TabIndex = 63;
            // 
            // StiColumnsResults
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panelBoxSorts);
            this.Controls.Add(this.panelFilterOn);
            this.Controls.Add(this.stiGroupPanel2);
            this.Controls.Add(this.stiGroupPanel1);
            this.Controls.Add(this.tbTool);
            this.Margin = new Padding(2);
            this.Name = "StiColumnsResults";
            this.Size = new Size(512, 349);
            this.tbTool.ResumeLayout(false);
            this.panelBoxSorts.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		public StiGroupPanel tbTool;
		private StiZoneContainerControl zcResults;
		private StiButton tbAddLevel;
		private StiPanelBox panelBoxSorts;
		private StiGroupPanel stiGroupPanel1;
		private StiGroupPanel stiGroupPanel2;
        private StiGroupPanel panelFilterOn;
        #endregion

        public StiColumnsResults()
        {
            this.InitializeComponent();

            // Localization and the empty-state image are skipped at design time.
            if (this.DesignMode) return;

            this.Localize();
            this.MeasureButtonSize();

            // The image and text are shown while no result rows exist.
            this.zcResults.EmptyImage = StiReportDesignImages.Tasks.DataSummary(StiImageSize.Size32x32, false);
            this.zcResults.EmptyText = Loc.GetMain("NoElements");
        }
    }
}
