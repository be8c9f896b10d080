/*
 * Edits a report group's condition and sort direction and, when the group is a StiGroupHeaderBand,
 * its summary expression, summary type and summary sort direction. The constructor fills a tree of
 * data columns from the report dictionary and tries to select the column that the current
 * condition names. It opens on the column page if that succeeds or the condition is empty, and on
 * the expression page otherwise. On OK the condition is written back either as the selected column
 * path in braces or as the unpacked editor text. After closing, form settings, the dictionary
 * splitter width and the expression tree nodes are saved.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Design.Editors
{
	/// <summary>
	/// Summary description for StiConditionEditorForm.
	/// </summary>
	public class StiConditionEditorForm : System.Windows.Forms.Form
	{
		#region Fields
		/// <summary>
		/// The group being edited; the constructors and handlers cast it to StiComponent to reach
		/// its Report, so it must be one.
		/// </summary>
		private IStiGroup group;
		private System.Windows.Forms.ImageList ilTool;
		private System.Windows.Forms.Button btOk;
		private System.Windows.Forms.Button btCancel;
		private System.Windows.Forms.ImageList ilDataSet;
		private Stimulsoft.Controls.StiTabulatorPage pageExpression;
		private Stimulsoft.Controls.StiTabulatorPage pageDataColumn;
		private System.Windows.Forms.TreeView treeViewDataColumn;
		private Stimulsoft.Controls.StiTabulator TabControl;
		private StiCodeEditor CodeEditor;
		private Stimulsoft.Editor.SyntaxEdit syntaxEdit1;
		private System.Windows.Forms.ComboBox comboBoxSortDirection;
		private System.Windows.Forms.Label labelSortDirection;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		#endregion Fields

		#region Methods
		public StiConditionEditorForm(IStiGroup group)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			
			this.group = group;

			if (!this.DesignMode)
			{
				Localize();
			}

			StiSettings.Load();
			StiFormSettings.Load(this);

			// Restores the width saved by StiConditionEditorForm_Closed under the same
			// "StiGroupEditorForm"/"Spl" key.
			if (CodeEditor.DictionaryControl != null)
				CodeEditor.DictionaryControl.Width = StiSettings.GetInt("StiGroupEditorForm", "Spl", CodeEditor.DictionaryControl.Width);

			CodeEditor.Init(((StiComponent)group).Report, StiCodeEditorMode.EditorExpression);

			// Reading Handle creates the tree view's window now, before BuildDataColumn fills it
			// and selects a node.
			IntPtr treeViewHandle = treeViewDataColumn.Handle;

			// BuildDataColumn is on the left of the OR, so the tree is always built. For example,
			// "{Customers.Name}" matching a leaf opens the column page, while "{Customers.Name} +
			// 1" splits into "Customers" and "Name+1", fails to match, and opens the expression
			// page. Both branches load the editor, so the expression page always shows the current
			// condition.
			if (this.BuildDataColumn() || this.group.Condition.Value.Length == 0)
			{
				TabControl.SelectedTab = pageDataColumn;
				CodeEditor.Text = StiExpressionPacker.PackExpression(this.group.Condition.Value, ((StiComponent)group).Report.Designer, false);
			}
			else
			{
				TabControl.SelectedTab = pageExpression;
				CodeEditor.Text = StiExpressionPacker.PackExpression(this.group.Condition.Value, ((StiComponent)group).Report.Designer, false);
			}

			// The combo is set by text, so this only works if Localize has added items with these
			// same localized strings.
			if (group.SortDirection == StiGroupSortDirection.None)
				comboBoxSortDirection.Text = StiLocalization.Get("PropertyEnum", "StiGroupSortDirectionNone");
			if (group.SortDirection == StiGroupSortDirection.Ascending)
				comboBoxSortDirection.Text = StiLocalization.Get("PropertyEnum", "StiGroupSortDirectionAscending");
			if (group.SortDirection == StiGroupSortDirection.Descending)
				comboBoxSortDirection.Text = StiLocalization.Get("PropertyEnum", "StiGroupSortDirectionDescending");

			if (!this.DesignMode)
				this.Icon = StiAppIcons.GetDesignerIcon();
		}

		/// <summary>
		/// The page the form opens on: the group's condition or its summary (the summary's expression, type and sort direction).
		/// </summary>
		public enum StartPage
		{
			Expression,
			Summary
		}

		private StiGroupHeaderBand summaryBand;
		private TextBox textBoxSummary;
		private ComboBox comboBoxSummaryType;
		private ComboBox comboBoxSummarySort;

		/// <summary>
		/// Runs the first constructor, then adds a summary page only for a StiGroupHeaderBand. A
		/// null or Expression startPage keeps the tab chosen by the first constructor.
		/// </summary>
		public StiConditionEditorForm(IStiGroup group, StartPage? startPage) : this(group)
		{
			summaryBand = group as StiGroupHeaderBand;
			if (summaryBand == null) return;

			var pageSummary = new StiTabulatorPage { Text = StiLocalization.Get("PropertyMain", "Summary"), Dock = DockStyle.Fill };
			textBoxSummary = new TextBox { Text = summaryBand.SummaryExpression.Value, Bounds = new Rectangle(8, 8, 400, 21) };
			comboBoxSummaryType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Bounds = new Rectangle(8, 40, 192, 21), DataSource = Enum.GetValues(typeof(StiGroupSummaryType)) };
			comboBoxSummarySort = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Bounds = new Rectangle(8, 72, 192, 21), DataSource = Enum.GetValues(typeof(StiGroupSortDirection)) };
			pageSummary.Controls.AddRange(new Control[] { textBoxSummary, comboBoxSummaryType, comboBoxSummarySort });
			TabControl.Controls.Add(pageSummary);
			// Gives both combos the form's BindingContext so their enum DataSource lists are bound
			// before SelectedItem is set below.
			comboBoxSummaryType.BindingContext = comboBoxSummarySort.BindingContext = this.BindingContext;
			comboBoxSummaryType.SelectedItem = summaryBand.SummaryType;
			comboBoxSummarySort.SelectedItem = summaryBand.SummarySortDirection;

			if (startPage == StartPage.Summary) TabControl.SelectedTab = pageSummary;
		}

		/// <summary>
		/// Called first by btOk_Click. It returns at once when no summary page was built, so the
		/// summary controls are only read when they exist.
		/// </summary>
		private void SaveSummary()
		{
			if (summaryBand == null) return;
			summaryBand.SummaryExpression.Value = textBoxSummary.Text;
			summaryBand.SummaryType = (StiGroupSummaryType)comboBoxSummaryType.SelectedItem;
			summaryBand.SummarySortDirection = (StiGroupSortDirection)comboBoxSummarySort.SelectedItem;
		}

		private void Localize()
		{
			this.btOk.Text = StiLocalization.Get("Buttons", "Ok");
			this.btCancel.Text = StiLocalization.Get("Buttons", "Cancel");
			this.Text = StiLocalization.Get("FormTitles", "GroupConditionForm");

			this.pageDataColumn.Text = StiLocalization.Get("PropertyMain", "DataColumn");
			this.pageExpression.Text = StiLocalization.Get("PropertyMain", "Expression");

			// Items are matched by text in the constructor and in btOk_Click, not by index.
			comboBoxSortDirection.Items.Add(StiLocalization.Get("PropertyEnum", "StiGroupSortDirectionNone"));
			comboBoxSortDirection.Items.Add(StiLocalization.Get("PropertyEnum", "StiGroupSortDirectionAscending"));
			comboBoxSortDirection.Items.Add(StiLocalization.Get("PropertyEnum", "StiGroupSortDirectionDescending"));

			labelSortDirection.Text = StiLocalization.Get("PropertyMain", "SortDirection");
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Detaches StiDataBuilder.Images, which BuildDataColumn only assigns to the tree and
			// which is not part of components, before the container is disposed.
			if (disposing)
			{
				if (this.treeViewDataColumn != null)
					this.treeViewDataColumn.ImageList = null;

				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion Methods

		#region Code generated by the Windows Form Designer
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StiConditionEditorForm));
			this.ilTool = new System.Windows.Forms.ImageList(this.components);
			this.btOk = new System.Windows.Forms.Button();
			this.btCancel = new System.Windows.Forms.Button();
			this.ilDataSet = new System.Windows.Forms.ImageList(this.components);
			this.pageExpression = new Stimulsoft.Controls.StiTabulatorPage();
			this.CodeEditor = new Stimulsoft.Report.Design.Editors.StiCodeEditor();
			this.syntaxEdit1 = new Stimulsoft.Editor.SyntaxEdit(this.components);
			this.pageDataColumn = new Stimulsoft.Controls.StiTabulatorPage();
			this.treeViewDataColumn = new System.Windows.Forms.TreeView();
			this.TabControl = new Stimulsoft.Controls.StiTabulator();
			this.comboBoxSortDirection = new System.Windows.Forms.ComboBox();
			this.labelSortDirection = new System.Windows.Forms.Label();
			this.pageExpression.SuspendLayout();
			this.CodeEditor.SuspendLayout();
			this.pageDataColumn.SuspendLayout();
			this.TabControl.SuspendLayout();
			this.SuspendLayout();
			// ilTool
			this.ilTool.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			this.ilTool.ImageSize = new System.Drawing.Size(16, 16);
			this.ilTool.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilTool.ImageStream")));
			this.ilTool.TransparentColor = System.Drawing.Color.Magenta;
			// btOk
			this.btOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btOk.Location = new System.Drawing.Point(456, 328);
			this.btOk.Name = "btOk";
			this.btOk.Size = new System.Drawing.Size(75, 24);
			this.btOk.TabIndex = 2;
			this.btOk.Text = "Ok";
			this.btOk.Click += new System.EventHandler(this.btOk_Click);
			// btCancel
			this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btCancel.Location = new System.Drawing.Point(536, 328);
			this.btCancel.Name = "btCancel";
			this.btCancel.Size = new System.Drawing.Size(75, 24);
			this.btCancel.TabIndex = 3;
			this.btCancel.Text = "Cancel";
			this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
			// ilDataSet
			this.ilDataSet.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			this.ilDataSet.ImageSize = new System.Drawing.Size(16, 16);
			this.ilDataSet.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilDataSet.ImageStream")));
			this.ilDataSet.TransparentColor = System.Drawing.Color.Magenta;
			// pageExpression
			this.pageExpression.Controls.AddRange(new System.Windows.Forms.Control[] { this.CodeEditor });
			this.pageExpression.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pageExpression.Location = new System.Drawing.Point(84, 0);
			this.pageExpression.Name = "pageExpression";
			this.pageExpression.Size = new System.Drawing.Size(535, 288);
			this.pageExpression.TabIndex = 0;
			this.pageExpression.Text = "Expression";
			this.pageExpression.TitleContextMenu = null;
			this.pageExpression.Visible = false;
			// CodeEditor
			this.CodeEditor.AllowOutlining = false;
			this.CodeEditor.Controls.AddRange(new System.Windows.Forms.Control[] { this.syntaxEdit1 });
			this.CodeEditor.Dock = System.Windows.Forms.DockStyle.Fill;
			this.CodeEditor.DockPadding.All = 1;
			this.CodeEditor.ForeColor = System.Drawing.SystemColors.ControlText;
			this.CodeEditor.Location = new System.Drawing.Point(4, 4);
			this.CodeEditor.Name = "CodeEditor";
			this.CodeEditor.ReplaceMode = false;
			this.CodeEditor.ShowLineNumbersInEditor = false;
			this.CodeEditor.Size = new System.Drawing.Size(527, 280);
			this.CodeEditor.TabIndex = 4;
			// syntaxEdit1
			this.syntaxEdit1.BackColor = System.Drawing.SystemColors.Window;
			this.syntaxEdit1.BorderStyle = Stimulsoft.Editor.EditBorderStyle.None;
			this.syntaxEdit1.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.syntaxEdit1.DisabledBackColor = System.Drawing.SystemColors.Control;
			this.syntaxEdit1.DisabledForeColor = System.Drawing.SystemColors.GrayText;
			this.syntaxEdit1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.syntaxEdit1.Font = new System.Drawing.Font("Courier New", 10F);
			this.syntaxEdit1.Gutter.Visible = false;
			this.syntaxEdit1.Location = new System.Drawing.Point(1, 1);
			this.syntaxEdit1.Name = "syntaxEdit1";
			this.syntaxEdit1.Size = new System.Drawing.Size(525, 278);
			this.syntaxEdit1.TabIndex = 0;
			this.syntaxEdit1.Text = "";
			// pageDataColumn
			this.pageDataColumn.Controls.AddRange(new System.Windows.Forms.Control[] { this.treeViewDataColumn });
			this.pageDataColumn.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pageDataColumn.Location = new System.Drawing.Point(84, 0);
			this.pageDataColumn.Name = "pageDataColumn";
			this.pageDataColumn.Size = new System.Drawing.Size(535, 288);
			this.pageDataColumn.TabIndex = 3;
			this.pageDataColumn.Text = "Data Column";
			this.pageDataColumn.TitleContextMenu = null;
			this.pageDataColumn.Visible = false;
			// treeViewDataColumn
			this.treeViewDataColumn.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeViewDataColumn.HideSelection = false;
			this.treeViewDataColumn.ImageIndex = -1;
			this.treeViewDataColumn.Location = new System.Drawing.Point(4, 4);
			this.treeViewDataColumn.Name = "treeViewDataColumn";
			this.treeViewDataColumn.SelectedImageIndex = -1;
			this.treeViewDataColumn.Size = new System.Drawing.Size(527, 280);
			this.treeViewDataColumn.TabIndex = 0;
			this.treeViewDataColumn.DoubleClick += new System.EventHandler(this.btOk_Click);
			// TabControl
			this.TabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.TabControl.Controls.AddRange(new System.Windows.Forms.Control[] { this.pageExpression, this.pageDataColumn });
			this.TabControl.Location = new System.Drawing.Point(4, 32);
			this.TabControl.Name = "TabControl";
			this.TabControl.Size = new System.Drawing.Size(619, 288);
			this.TabControl.TabIndex = 0;
			this.TabControl.TabTitlePosition = Stimulsoft.Controls.StiTabTitlePosition.Left;
			this.TabControl.TitleBackColor = System.Drawing.SystemColors.Control;
			this.TabControl.TitleHeight = 22;
			// comboBoxSortDirection
			this.comboBoxSortDirection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.comboBoxSortDirection.BackColor = System.Drawing.SystemColors.Window;
			this.comboBoxSortDirection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxSortDirection.Location = new System.Drawing.Point(424, 8);
			this.comboBoxSortDirection.Name = "comboBoxSortDirection";
			this.comboBoxSortDirection.Size = new System.Drawing.Size(192, 21);
			this.comboBoxSortDirection.TabIndex = 1;
			// labelSortDirection
			this.labelSortDirection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.labelSortDirection.Location = new System.Drawing.Point(232, 8);
			this.labelSortDirection.Name = "labelSortDirection";
			this.labelSortDirection.Size = new System.Drawing.Size(184, 21);
			this.labelSortDirection.TabIndex = 61;
			this.labelSortDirection.Text = "Sort Direction";
			this.labelSortDirection.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// StiConditionEditorForm
			this.AcceptButton = this.btOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btCancel;
			this.ClientSize = new System.Drawing.Size(627, 358);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.labelSortDirection, this.comboBoxSortDirection, this.TabControl, this.btCancel, this.btOk });
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(200, 200);
			this.Name = "StiConditionEditorForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Condition editor";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.StiConditionEditorForm_Closing);
			this.Closed += new System.EventHandler(this.StiConditionEditorForm_Closed);
			this.pageExpression.ResumeLayout(false);
			this.CodeEditor.ResumeLayout(false);
			this.pageDataColumn.ResumeLayout(false);
			this.TabControl.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion Code generated by the Windows Form Designer

		#region Events
		/// <summary>
		/// The sort direction is matched by localized text; if the text matches none of the three
		/// strings, the direction is left unchanged. The summary is saved even when the rest of the
		/// method takes the expression path.
		/// </summary>
		private void btOk_Click(object sender, System.EventArgs e)
		{
			SaveSummary();
			if (comboBoxSortDirection.Text == StiLocalization.Get("PropertyEnum", "StiGroupSortDirectionAscending"))
				group.SortDirection = StiGroupSortDirection.Ascending;

			if (comboBoxSortDirection.Text == StiLocalization.Get("PropertyEnum", "StiGroupSortDirectionDescending"))
				group.SortDirection = StiGroupSortDirection.Descending;

			if (comboBoxSortDirection.Text == StiLocalization.Get("PropertyEnum", "StiGroupSortDirectionNone"))
				group.SortDirection = StiGroupSortDirection.None;

			if (TabControl.SelectedTab == pageDataColumn)
			{
				string path = string.Empty;
				if (treeViewDataColumn.SelectedNode != null)
				{
					// Assigns the value path already holds; only a node tagged StiDataColumn
					// produces a non-empty path.
					if (treeViewDataColumn.SelectedNode.Text == StiLocalization.Get("Report", "No")) path = string.Empty;
					if (treeViewDataColumn.SelectedNode.Tag is StiDataColumn)
						path = StiDataBuilder.GetColumnPathFromNode(treeViewDataColumn.SelectedNode, false);
				}
				if (path.Length == 0)
				{
					group.Condition.Value = string.Empty;
				}
				else
				{
					// For example, the path Customers.Name becomes the condition
					// "{Customers.Name}".
					group.Condition.Value = "{" + path + "}";
				}
			}
			else
			{
				// Every tab other than the column page, including the summary page, takes the
				// condition from the code editor.
				group.Condition.Value = StiExpressionPacker.UnPackExpression(CodeEditor.Text, ((StiComponent)group).Report.Designer, false);
			}
			// DialogResult is set before Close; the Closing handler can still cancel the close if
			// the code editor has focus.
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.Close();
		}

		private void btCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// Spaces and braces are stripped first, so "{Orders.Customer Name}" becomes
		/// "Orders.CustomerName" and is split on dots for SelectNode. The "No" node is added before
		/// the dictionary nodes. The method returns true only when SelectNode reaches a matching
		/// leaf.
		/// </summary>
		private bool BuildDataColumn()
		{
			string curColumn = this.group.Condition.Value.Replace(" ", "");
			curColumn = curColumn.Replace("{", "");
			curColumn = curColumn.Replace("}", "");

			System.Windows.Forms.TreeNode noNode = new System.Windows.Forms.TreeNode(StiLocalization.Get("Report", "No"));
			noNode.ImageIndex = 0;
			noNode.SelectedImageIndex = 0;
			this.treeViewDataColumn.Nodes.Add(noNode);

			StiDataBuilder dataBuilder = new StiDataBuilder();
			dataBuilder.Build(this.treeViewDataColumn.Nodes, ((StiComponent)this.group).Report.Dictionary, true, false);

			bool isNode = false;
			if (curColumn != null && curColumn.Length > 0)
			{
				string[] strs = curColumn.Split('.');
				isNode = SelectNode(strs, 0, this.treeViewDataColumn.Nodes, this.treeViewDataColumn);
			}
			if (this.treeViewDataColumn.SelectedNode == null)
			{
				// Falls back to the first node, which is the "No" entry when the builder appends
				// after it.
				this.treeViewDataColumn.SelectedNode = this.treeViewDataColumn.Nodes[0];
			}

			this.treeViewDataColumn.ImageList = StiDataBuilder.Images;
			return isNode;
		}

		/// <summary>
		/// Compares strs[index] with each node's text, using the relation name for relation nodes.
		/// A bracketed suffix is removed together with the character before it: in "Name [Customer
		/// Name]", start is 4 and end is 19, so 16 characters go and "Name" remains. A match on a
		/// leaf succeeds only on the last segment, and a match on a branch recurses only if more
		/// segments follow. Any other outcome returns false at the first node with the matching
		/// name, without trying later siblings.
		/// </summary>
		private bool SelectNode(string[] strs, int index, System.Windows.Forms.TreeNodeCollection nodes, System.Windows.Forms.TreeView view)
		{
			string name = strs[index];
			foreach (System.Windows.Forms.TreeNode node in nodes)
			{
				string nodeText = node.Text;
				if (node.Tag is StiDataRelation)
				{
					nodeText = ((StiDataRelation)node.Tag).Name;
				}
				int start = nodeText.IndexOf("[") - 1;
				int end = nodeText.IndexOf("]");
				if (start != -1 && end != -1 && start < end)
				{
					nodeText = nodeText.Remove(start, end - start + 1);
				}

				nodeText = StiNameValidator.CorrectName(nodeText);
				if (nodeText == name)
				{
					if (node.Nodes.Count == 0)
					{
						if (strs.Length - 1 != index) return false;
						view.SelectedNode = node;
						return true;
					}
					if (strs.Length - 1 == index) return false;
					return SelectNode(strs, index + 1, node.Nodes, view);
				}
			}
			return false;
		}

		/// <summary>
		/// Reloads settings and then writes back the form layout, the splitter width read in the
		/// constructor and the expression tree nodes before saving.
		/// </summary>
		private void StiConditionEditorForm_Closed(object sender, System.EventArgs e)
		{
			StiSettings.Load();
			StiFormSettings.Save(this);
			StiSettings.Set("StiGroupEditorForm", "Spl", CodeEditor.DictionaryControl.Width);
			CodeEditor.NodesMemoryForEditor.SaveExpNodes(CodeEditor.DictionaryControl.tvData);
			CodeEditor.DesignerLoadNodes();
			StiSettings.Save();
		}

		/// <summary>
		/// Asks only while the code editor has focus; answering No cancels the close, including one
		/// started by OK or Cancel.
		/// </summary>
		private void StiConditionEditorForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (CodeEditor.Editor.Focused)
				e.Cancel = MessageBox.Show("You want to close editor?", this.Text, MessageBoxButtons.YesNo) == DialogResult.No;
		}
		#endregion
	}
}
