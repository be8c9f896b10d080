/*
 * A WinForms user control that edits a list of result rows, each holding a column, an aggregate
 * function and a name, shown as StiResultsZoneControl rows in a zone container under a toolbar.
 * SetResults loads rows from a flat string array read in triples, and GetResults writes them back
 * in the same triple layout. The column dropdown is a tree that is rebuilt from DataSource each
 * time it fills. The localized "[No]" placeholder stands for an empty column or function in both
 * directions.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
using Stimulsoft.Report.Controls;

namespace Stimulsoft.Report.Dictionary.Design
{
	[ToolboxItem(false)]
	internal class StiColumnsResults : UserControl
	{
		/// <summary>
		/// Backing field for DataSource, read only when a column dropdown builds its tree.
		/// </summary>
		private StiDataSource dataSource;
		private System.ComponentModel.IContainer components;
		public Stimulsoft.Controls.StiToolBar tbTool;
		private Stimulsoft.Controls.StiToolButton tbRemoveResult;
		private Stimulsoft.Controls.StiToolButton tbAddResult;
		private Stimulsoft.Report.Controls.StiZoneContainerControl zcResults;
		private Stimulsoft.Controls.StiToolButton tbMoveDown;
		private Stimulsoft.Controls.StiToolButton tbMoveUp;
		private Stimulsoft.Controls.StiToolButton stiToolButton1;
		private System.Windows.Forms.ImageList ilButtons;

		public StiDataSource DataSource
		{
			get
			{
				return this.dataSource;
			}
			set
			{
				this.dataSource = value;
			}
		}

		public StiColumnsResults()
		{
			InitializeComponent();
			if (!this.DesignMode) 
			{
				Localize();
			}
		}


		#region Methods

		private void Localize()
		{
			this.tbAddResult.Text = StiLocalization.Get("FormBand", "AddResult");
			this.tbRemoveResult.Text = StiLocalization.Get("FormBand", "RemoveResult");
		}
		#endregion

		#region Events

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StiColumnsResults));
			this.ilButtons = new System.Windows.Forms.ImageList(this.components);
			this.zcResults = new Stimulsoft.Report.Controls.StiZoneContainerControl();
			this.tbTool = new Stimulsoft.Controls.StiToolBar();
			this.tbMoveDown = new Stimulsoft.Controls.StiToolButton();
			this.tbMoveUp = new Stimulsoft.Controls.StiToolButton();
			this.stiToolButton1 = new Stimulsoft.Controls.StiToolButton();
			this.tbRemoveResult = new Stimulsoft.Controls.StiToolButton();
			this.tbAddResult = new Stimulsoft.Controls.StiToolButton();
			this.tbTool.SuspendLayout();
			this.SuspendLayout();
			// 
			// ilButtons
			// 
			this.ilButtons.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			this.ilButtons.ImageSize = new System.Drawing.Size(16, 16);
			this.ilButtons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilButtons.ImageStream")));
			this.ilButtons.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// zcResults
			// 
			this.zcResults.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.zcResults.AutoScroll = true;
			this.zcResults.DockPadding.All = 2;
			this.zcResults.Location = new System.Drawing.Point(0, 32);
			this.zcResults.Name = "zcResults";
			this.zcResults.Size = new System.Drawing.Size(512, 304);
			this.zcResults.TabIndex = 0;
			// 
			// tbTool
			// 
			this.tbTool.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.tbMoveDown,
																				 this.tbMoveUp,
																				 this.stiToolButton1,
																				 this.tbRemoveResult,
																				 this.tbAddResult});
			this.tbTool.Dock = System.Windows.Forms.DockStyle.Top;
			this.tbTool.DockPadding.Bottom = 3;
			this.tbTool.DockPadding.Left = 12;
			this.tbTool.DockPadding.Right = 3;
			this.tbTool.DockPadding.Top = 3;
			this.tbTool.Name = "tbTool";
			this.tbTool.Size = new System.Drawing.Size(512, 28);
			this.tbTool.TabIndex = 57;
			this.tbTool.Text = "stiToolBar1";
			// 
			// tbMoveDown
			// 
			this.tbMoveDown.Dock = System.Windows.Forms.DockStyle.Left;
			this.tbMoveDown.Draw3DButton = false;
			this.tbMoveDown.DropDownMenu = null;
			this.tbMoveDown.HotDragDrop = false;
			this.tbMoveDown.Image = ((System.Drawing.Bitmap)(resources.GetObject("tbMoveDown.Image")));
			this.tbMoveDown.ImageIndex = 3;
			this.tbMoveDown.ImageList = this.ilButtons;
			this.tbMoveDown.Location = new System.Drawing.Point(234, 3);
			this.tbMoveDown.Name = "tbMoveDown";
			this.tbMoveDown.Size = new System.Drawing.Size(22, 22);
			this.tbMoveDown.TabIndex = 7;
			this.tbMoveDown.Click += new System.EventHandler(this.tbMoveDown_Click);
			// 
			// tbMoveUp
			// 
			this.tbMoveUp.Dock = System.Windows.Forms.DockStyle.Left;
			this.tbMoveUp.Draw3DButton = false;
			this.tbMoveUp.DropDownMenu = null;
			this.tbMoveUp.HotDragDrop = false;
			this.tbMoveUp.Image = ((System.Drawing.Bitmap)(resources.GetObject("tbMoveUp.Image")));
			this.tbMoveUp.ImageIndex = 2;
			this.tbMoveUp.ImageList = this.ilButtons;
			this.tbMoveUp.Location = new System.Drawing.Point(212, 3);
			this.tbMoveUp.Name = "tbMoveUp";
			this.tbMoveUp.Size = new System.Drawing.Size(22, 22);
			this.tbMoveUp.TabIndex = 5;
			this.tbMoveUp.Click += new System.EventHandler(this.tbMoveUp_Click);
			// 
			// stiToolButton1
			// 
			this.stiToolButton1.Dock = System.Windows.Forms.DockStyle.Left;
			this.stiToolButton1.Draw3DButton = false;
			this.stiToolButton1.DropDownMenu = null;
			this.stiToolButton1.HotDragDrop = false;
			this.stiToolButton1.Location = new System.Drawing.Point(204, 3);
			this.stiToolButton1.Name = "stiToolButton1";
			this.stiToolButton1.Size = new System.Drawing.Size(8, 22);
			this.stiToolButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.stiToolButton1.TabIndex = 6;
			// 
			// tbRemoveResult
			// 
			this.tbRemoveResult.AutoSize = true;
			this.tbRemoveResult.Dock = System.Windows.Forms.DockStyle.Left;
			this.tbRemoveResult.Draw3DButton = false;
			this.tbRemoveResult.DropDownMenu = null;
			this.tbRemoveResult.HotDragDrop = false;
			this.tbRemoveResult.Image = ((System.Drawing.Bitmap)(resources.GetObject("tbRemoveResult.Image")));
			this.tbRemoveResult.ImageIndex = 1;
			this.tbRemoveResult.ImageList = this.ilButtons;
			this.tbRemoveResult.Location = new System.Drawing.Point(97, 3);
			this.tbRemoveResult.Name = "tbRemoveResult";
			this.tbRemoveResult.Size = new System.Drawing.Size(107, 22);
			this.tbRemoveResult.TabIndex = 1;
			this.tbRemoveResult.Text = "Remove Result";
			this.tbRemoveResult.Click += new System.EventHandler(this.tbRemoveLevel_Click);
			// 
			// tbAddResult
			// 
			this.tbAddResult.AutoSize = true;
			this.tbAddResult.Dock = System.Windows.Forms.DockStyle.Left;
			this.tbAddResult.Draw3DButton = false;
			this.tbAddResult.DropDownMenu = null;
			this.tbAddResult.HotDragDrop = false;
			this.tbAddResult.Image = ((System.Drawing.Bitmap)(resources.GetObject("tbAddResult.Image")));
			this.tbAddResult.ImageIndex = 0;
			this.tbAddResult.ImageList = this.ilButtons;
			this.tbAddResult.Location = new System.Drawing.Point(12, 3);
			this.tbAddResult.Name = "tbAddResult";
			this.tbAddResult.Size = new System.Drawing.Size(85, 22);
			this.tbAddResult.TabIndex = 0;
			this.tbAddResult.Text = "Add Result";
			this.tbAddResult.Click += new System.EventHandler(this.tbAddLevel_Click);
			// 
			// StiColumnsResults
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.zcResults,
																		  this.tbTool});
			this.Name = "StiColumnsResults";
			this.Size = new System.Drawing.Size(512, 336);
			this.tbTool.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion

		#region Methods

		/// <summary>
		/// Placeholder text for "no column" or "no function"; GetResults turns it back into an
		/// empty string.
		/// </summary>
		private string No
		{
			get
			{
				return "[" + StiLocalization.Get("Report", "No") + "]";
			}
		}

		/// <summary>
		/// Walks the rows from last to first and appends column, function and name for each. The
		/// caller's names table is both read and updated, so names stay unique across calls that
		/// share it.
		/// </summary>
		public string[] GetResults(Hashtable names)
		{
			ArrayList list = new ArrayList();
			for (int index = this.zcResults.Controls.Count - 1; index >= 0; index--)
			{
				StiResultsZoneControl control = this.zcResults.Controls[index] as StiResultsZoneControl;
				string column = control.comboBoxColumn.Text;
				string func = control.comboBoxFunction.Text;
				string name = control.textBoxName.Text;
				// "Count" always becomes "Count1". A name that is already taken gets 2, 3 and so
				// on appended to the typed text. For example, if "Count1" is also taken, the
				// result is "Count2".
				int n = 2;
				if (name == "Count")	name += "1";
				while (names[name] != null)	name = control.textBoxName.Text + (n++).ToString();

				names[name] = name;
				list.Add(column == this.No ? string.Empty : column);
				list.Add(func == this.No ? string.Empty : func);
				list.Add(name);
			}
			return (string[])list.ToArray(typeof(string));
		}

		/// <summary>
		/// Expects the array length to be a multiple of three, laid out as column, function, name
		/// per row.
		/// </summary>
		public void SetResults(string[] totals)
		{
			int index = 0;
			while (index < totals.Length)
			{
				// The post-increments run left to right, so the arguments arrive in column,
				// function, name order.
				this.AddLevel(totals[index++], totals[index++], totals[index++]);
			}
		}

		/// <summary>
		/// Descends one level per path segment, comparing each segment with the corrected child
		/// text. It stops at the first segment with no match and returns the deepest node matched
		/// so far.
		/// </summary>
		private TreeNode SelectNode(TreeNode node, string[] strs, int index)
		{
			if (index >= strs.Length) return node;
			TreeNode child = null;
			foreach (TreeNode child1 in node.Nodes)
			{
				if (StiNameValidator.CorrectName(child1.Text) == strs[index])
				{
					child = child1;
					break;
				}
			}
			if (child == null) return node;
			return SelectNode(child, strs, ++index);
		}
        
		private void AddLevel()
		{
			this.AddLevel(this.No, this.No, string.Empty);
		}

		/// <summary>
		/// Null or empty column and function values are shown as the placeholder, so an empty row
		/// reads "[No]" in both boxes.
		/// </summary>
		private void AddLevel(string column, string function, string name)
		{
			if (function == null || function.Length == 0) function = this.No;
			if (column == null || column.Length == 0) column = this.No;

			StiResultsZoneControl control = new StiResultsZoneControl();
			control.comboBoxColumn.Text = column;			
			control.comboBoxFunction.Items.Add(this.No);
			control.comboBoxFunction.Items.Add("Sum");
			control.comboBoxFunction.Items.Add("Count");
			control.comboBoxFunction.Items.Add("CountDistinct");
			control.comboBoxFunction.Items.Add("Min");
			control.comboBoxFunction.Items.Add("Max");
			control.comboBoxFunction.Items.Add("MinDate");
			control.comboBoxFunction.Items.Add("MaxDate");
			control.comboBoxFunction.Items.Add("Avg");
			control.comboBoxFunction.Items.Add("First");
			control.comboBoxFunction.Items.Add("Last");
			control.comboBoxFunction.Text = function;
			control.textBoxName.Text = name;

			control.comboBoxColumn.ValueChanged += new Stimulsoft.Controls.StiTreeViewBox.ValueChangedEventHandler(this.cbColumn_ValueChanged);
			control.comboBoxColumn.TreeNodesFill += new Stimulsoft.Controls.StiTreeViewBox.TreeNodesFillEventHandler(this.cbColumn_TreeNodesFill);
			this.zcResults.Controls.Add(control);
		}

		private void tbAddLevel_Click(object sender, EventArgs e)
		{
			this.AddLevel();
		}

		private void tbRemoveLevel_Click(object sender, EventArgs e)
		{
			this.zcResults.RemoveFocused();
		}

		/// <summary>
		/// The placeholder node is always added first and the data source root second. Selection
		/// therefore relies on e.Nodes[0] being "[No]" and e.Nodes[1] being the root. The root is
		/// added only when it has children.
		/// </summary>
		private void cbColumn_TreeNodesFill(object sender, StiTreeNodesFillEventArgs e)
		{
			TreeNode node = new TreeNode(this.No);
			node.ImageIndex = 0;
			node.SelectedImageIndex = 0;

			e.TreeView.ImageList = StiDataBuilder.Images;
			e.Nodes.Add(node);

			StiDataBuilder builder = new StiDataBuilder();
			TreeNode root = new TreeNode();
			builder.BuildDataSource(this.DataSource, ref root, false);

			if (root != null && root.Nodes.Count > 0)
			{
				e.Nodes.Add(root);
				StiTreeViewBox cb = sender as StiTreeViewBox;
				if (cb.Text == this.No)
				{
					e.TreeView.SelectedNode = e.Nodes[0];
				}
				else
				{
					string[] strs = cb.Text.Split('.');
					e.TreeView.SelectedNode = this.SelectNode(e.Nodes[1], strs, 0);
				}
			}
		}

		/// <summary>
		/// Only a data column node yields a value. The text is its path with everything up to and
		/// including the first dot removed; a path with no dot is kept whole. Any other node, or no
		/// selection, reverts the text to the placeholder.
		/// </summary>
		private void cbColumn_ValueChanged(object sender, StiValueChangedEventArgs e)
		{
			if (e.Text != this.No)
			{				
				TreeNode node = e.TreeView.SelectedNode;
				if (node != null)
				{
					if (node.Tag is StiDataColumn)
					{
						string path = StiDataBuilder.GetColumnPathFromNode(node);
						int index = path.IndexOf(".");
						e.Text = path.Substring(index + 1);
					}
					else e.Text = this.No;
				}
				else e.Text = this.No;
			}
		}
		
		/// <summary>
		/// Reordering affects the order in which GetResults emits the rows.
		/// </summary>
		private void tbMoveUp_Click(object sender, EventArgs e)
		{
			this.zcResults.MoveUpFocused();
		}

		private void tbMoveDown_Click(object sender, EventArgs e)
		{
			this.zcResults.MoveDownFocused();
		}
		#endregion
	}
}
