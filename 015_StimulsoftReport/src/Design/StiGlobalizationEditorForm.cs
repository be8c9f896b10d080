/*
 * Edits a report's globalization strings in three panes: a list of cultures, a list of the
 * selected culture's items, and a code editor holding the selected item's text. The constructor
 * has the report fill each culture's items, builds both lists and restores saved pane widths.
 * Picking a culture rebuilds the item list through BuildWords, and picking an item loads its text
 * into the editor. Text flows back into the item on every editor change and again when the editor
 * loses focus. On close the form writes the auto-localize choice into the report, calls
 * RemoveUnlocalizedItemsFromReport on its strings and saves the layout; the static IsActive flag
 * is true from construction until then.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Globalization;
using System.Collections;
using Stimulsoft.Base;
using Stimulsoft.Controls;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Design.Editors;
using Stimulsoft.Base.Localization;

#endregion

namespace Stimulsoft.Report.Design
{
	/// <summary>
	/// Summary description for StiGlobalizationEditorForm.
	/// </summary>
	public class StiGlobalizationEditorForm : System.Windows.Forms.Form
	{
		#region Fields
		#region Document
		private StiReport report;
		private System.Collections.Hashtable cultures;
		#endregion
		private System.Windows.Forms.ImageList ilButtons;
		public Stimulsoft.Controls.StiToolBar tbTool;
		private Stimulsoft.Controls.StiComboBox comboBoxAutoLocalizeReportOnRun;
		private System.Windows.Forms.Label labelAutoLocalizeReportOnRun;
        private System.Windows.Forms.Splitter splitter2;
        private Stimulsoft.Report.Design.Editors.StiCodeEditor codeEditorExpression;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.ListBox listBoxComponents;
        private System.Windows.Forms.ListBox listBoxCultures;
        private Stimulsoft.Controls.StiToolButton toolButtonRemoveCulture;
        private System.Windows.Forms.ToolTip toolTip1;
		private System.ComponentModel.IContainer components;
		private Stimulsoft.Controls.StiToolButton tbClose;
		private Stimulsoft.Controls.StiToolButton tbAddCulture;
		private Stimulsoft.Controls.StiToolButton stiToolButton2;


		/// <summary>
		/// The container whose items listBoxComponents shows; row i of that list is
		/// lastContainer.Items[i], which the selection and Leave handlers rely on.
		/// </summary>
		private StiGlobalizationContainer lastContainer = null;
		/// <summary>
		/// The item the editor writes into; null while no item is selected, so typing then changes
		/// nothing.
		/// </summary>
		private StiGlobalizationItem lastItem = null;

		/// <summary>
		/// Shown over the editor while the report has no culture; its link adds one.
		/// </summary>
		private StiNoCultureControl noCultureControl;

		/// <summary>
		/// Set while code changes the culture selection itself, so lbCultures_SelectedIndexChanged
		/// does not run BuildWords again in the middle of that change.
		/// </summary>
		private bool locked = false;
		#endregion

		#region Methods
		/// <summary>
		/// Also fills the auto-localize combo: Yes at index 0, No at index 1, the order the
		/// constructor and the Closed handler map to true and false.
		/// </summary>
		private void Localize()
		{
			this.Text = StiLocalization.Get("FormGlobalizationEditor", "title");
			tbAddCulture.Text = StiLocalization.Get("FormGlobalizationEditor", "AddCulture");
			toolButtonRemoveCulture.Text = StiLocalization.Get("FormGlobalizationEditor", "RemoveCulture");
			labelAutoLocalizeReportOnRun.Text = StiLocalization.Get("FormGlobalizationEditor", "AutoLocalizeReportOnRun");
			tbClose.Text = StiLocalization.Get("Buttons", "Close");

			comboBoxAutoLocalizeReportOnRun.Items.Add(StiLocalization.Get("PropertyEnum", "DialogResultYes"));
			comboBoxAutoLocalizeReportOnRun.Items.Add(StiLocalization.Get("PropertyEnum", "DialogResultNo"));
		}
		#endregion

		#region Events
		/// <summary>
		/// Tells whether an editor of the globalization is open, so the designer brings it to the front instead of opening another.
		/// </summary>
		public static bool IsActive { get; private set; }

		public StiGlobalizationEditorForm(StiReport report)
		{
			this.InitializeComponent();
			IsActive = true;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;

            this.report = report;

            if (!this.DesignMode)
            {
                this.Localize();
            }

			// Index 0 (Yes) stands for true and 1 (No) for false; the combo items exist only
			// because Localize ran above.
			this.comboBoxAutoLocalizeReportOnRun.SelectedIndex = report.AutoLocalizeReportOnRun ? 0 : 1;

			// The cultures the add culture form offers (the designer's list, else the specific
			// cultures) keyed by name; Build looks up each container's CultureName here to show its
			// display name.
			CultureInfo[] allCultures = StiOptions.Designer.InvokeGetCulturesListForGlobalizationEditor() ?? CultureInfo.GetCultures(CultureTypes.SpecificCultures);
			this.cultures = new Hashtable();
			foreach (CultureInfo culture in allCultures)
                cultures[culture.Name] = culture;


			StiSettings.Load();
			StiFormSettings.Load(this);

            this.codeEditorExpression.Init(report, StiCodeEditorMode.EditorExpression);
            this.codeEditorExpression.Editor.TextChanged += new EventHandler(EditorTextChanged);

			#region Globalization
            // Runs before Build, because Build and BuildWords read each container's Items.
            report.GlobalizationStrings.FillItemsFromReport();
            Build();
			#endregion

            StiSettings.Load();
            // -1 means no width was saved; "Spl" is applied only when a dictionary pane exists,
            // matching how the Closed handler stores it.
            int s = StiSettings.GetInt("StiGlobalizationEditorForm", "Spl", -1);        // Load splitter width 
            if (s != -1 && codeEditorExpression.DictionaryControl != null)
                codeEditorExpression.DictionaryControl.Width = s;

            s = StiSettings.GetInt("StiGlobalizationEditorForm", "Spl1", -1);           // Load splitter width 
            if (s != -1)
                listBoxCultures.Width = s;

            s = StiSettings.GetInt("StiGlobalizationEditorForm", "Spl2", -1);           // Load splitter width 
            if (s != -1)
                listBoxComponents.Width = s;

            if (!this.DesignMode)
            {
                this.Icon = StiAppIcons.GetDesignerIcon();
            }
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Docking is laid out from the end of the AddRange array backwards: the toolbar takes the
		/// top, then cultures, splitter1, components and splitter2 dock left, and the code editor
		/// fills what is left.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StiGlobalizationEditorForm));
			this.tbTool = new Stimulsoft.Controls.StiToolBar();
			this.labelAutoLocalizeReportOnRun = new System.Windows.Forms.Label();
			this.comboBoxAutoLocalizeReportOnRun = new Stimulsoft.Controls.StiComboBox();
			this.tbClose = new Stimulsoft.Controls.StiToolButton();
			this.stiToolButton2 = new Stimulsoft.Controls.StiToolButton();
			this.toolButtonRemoveCulture = new Stimulsoft.Controls.StiToolButton();
			this.ilButtons = new System.Windows.Forms.ImageList(this.components);
			this.tbAddCulture = new Stimulsoft.Controls.StiToolButton();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.listBoxCultures = new System.Windows.Forms.ListBox();
			this.listBoxComponents = new System.Windows.Forms.ListBox();
			this.codeEditorExpression = new Stimulsoft.Report.Design.Editors.StiCodeEditor();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.tbTool.SuspendLayout();
			this.SuspendLayout();
			// 
			// tbTool
			// 
			this.tbTool.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.labelAutoLocalizeReportOnRun,
																				 this.comboBoxAutoLocalizeReportOnRun,
																				 this.tbClose,
																				 this.stiToolButton2,
																				 this.toolButtonRemoveCulture,
																				 this.tbAddCulture});
			this.tbTool.Dock = System.Windows.Forms.DockStyle.Top;
			this.tbTool.DockPadding.Left = 12;
			this.tbTool.DockPadding.Right = 3;
			this.tbTool.DockPadding.Top = 3;
			this.tbTool.DockPadding.Bottom = 3;
			this.tbTool.Name = "tbTool";
			this.tbTool.Size = new System.Drawing.Size(704, 28);
			this.tbTool.TabIndex = 4;
			this.tbTool.Text = "stiToolBar1";
			// 
			// labelAutoLocalizeReportOnRun
			// 
			this.labelAutoLocalizeReportOnRun.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.labelAutoLocalizeReportOnRun.BackColor = System.Drawing.Color.Transparent;
			this.labelAutoLocalizeReportOnRun.Location = new System.Drawing.Point(368, 8);
			this.labelAutoLocalizeReportOnRun.Name = "labelAutoLocalizeReportOnRun";
			this.labelAutoLocalizeReportOnRun.Size = new System.Drawing.Size(256, 13);
			this.labelAutoLocalizeReportOnRun.TabIndex = 48;
			this.labelAutoLocalizeReportOnRun.Text = "Auto Localize Report on Run";
			this.labelAutoLocalizeReportOnRun.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// comboBoxAutoLocalizeReportOnRun
			// 
			this.comboBoxAutoLocalizeReportOnRun.Dock = System.Windows.Forms.DockStyle.Right;
			this.comboBoxAutoLocalizeReportOnRun.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxAutoLocalizeReportOnRun.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.comboBoxAutoLocalizeReportOnRun.Location = new System.Drawing.Point(629, 3);
			this.comboBoxAutoLocalizeReportOnRun.Name = "comboBoxAutoLocalizeReportOnRun";
			this.comboBoxAutoLocalizeReportOnRun.Size = new System.Drawing.Size(72, 21);
			this.comboBoxAutoLocalizeReportOnRun.TabIndex = 47;
			this.comboBoxAutoLocalizeReportOnRun.TabStop = false;
			// 
			// tbClose
			// 
			this.tbClose.AutoSize = true;
			this.tbClose.Dock = System.Windows.Forms.DockStyle.Left;
			this.tbClose.Draw3DButton = false;
			this.tbClose.DropDownMenu = null;
			this.tbClose.HotDragDrop = false;
			this.tbClose.Location = new System.Drawing.Point(220, 3);
			this.tbClose.Name = "tbClose";
			this.tbClose.Size = new System.Drawing.Size(42, 22);
			this.tbClose.TabIndex = 3;
			this.tbClose.Text = "Close";
			this.tbClose.Click += new System.EventHandler(this.tbClose_Click);
			// 
			// stiToolButton2
			// 
			this.stiToolButton2.Dock = System.Windows.Forms.DockStyle.Left;
			this.stiToolButton2.Draw3DButton = false;
			this.stiToolButton2.DropDownMenu = null;
			this.stiToolButton2.HotDragDrop = false;
			this.stiToolButton2.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
			this.stiToolButton2.Location = new System.Drawing.Point(212, 3);
			this.stiToolButton2.Name = "stiToolButton2";
			this.stiToolButton2.Size = new System.Drawing.Size(8, 22);
			this.stiToolButton2.TabIndex = 2;
			// 
			// toolButtonRemoveCulture
			// 
			this.toolButtonRemoveCulture.AutoSize = true;
			this.toolButtonRemoveCulture.Dock = System.Windows.Forms.DockStyle.Left;
			this.toolButtonRemoveCulture.Draw3DButton = false;
			this.toolButtonRemoveCulture.DropDownMenu = null;
			this.toolButtonRemoveCulture.HotDragDrop = false;
			this.toolButtonRemoveCulture.Image = ((System.Drawing.Bitmap)(resources.GetObject("toolButtonRemoveCulture.Image")));
			this.toolButtonRemoveCulture.ImageIndex = 1;
			this.toolButtonRemoveCulture.ImageList = this.ilButtons;
			this.toolButtonRemoveCulture.Location = new System.Drawing.Point(101, 3);
			this.toolButtonRemoveCulture.Name = "toolButtonRemoveCulture";
			this.toolButtonRemoveCulture.Size = new System.Drawing.Size(111, 22);
			this.toolButtonRemoveCulture.TabIndex = 1;
			this.toolButtonRemoveCulture.Text = "Remove Culture";
			this.toolButtonRemoveCulture.Click += new System.EventHandler(this.toolButtonRemoveCulture_Click);
			// 
			// ilButtons
			// 
			this.ilButtons.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			this.ilButtons.ImageSize = new System.Drawing.Size(16, 16);
			this.ilButtons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilButtons.ImageStream")));
			this.ilButtons.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// tbAddCulture
			// 
			this.tbAddCulture.AutoSize = true;
			this.tbAddCulture.Dock = System.Windows.Forms.DockStyle.Left;
			this.tbAddCulture.Draw3DButton = false;
			this.tbAddCulture.DropDownMenu = null;
			this.tbAddCulture.HotDragDrop = false;
			this.tbAddCulture.Image = ((System.Drawing.Bitmap)(resources.GetObject("tbAddCulture.Image")));
			this.tbAddCulture.ImageIndex = 0;
			this.tbAddCulture.ImageList = this.ilButtons;
			this.tbAddCulture.Location = new System.Drawing.Point(12, 3);
			this.tbAddCulture.Name = "tbAddCulture";
			this.tbAddCulture.Size = new System.Drawing.Size(89, 22);
			this.tbAddCulture.TabIndex = 0;
			this.tbAddCulture.Text = "Add Culture";
			this.tbAddCulture.Click += new System.EventHandler(this.tbAddCulture_Click);
			// 
			// listBoxCultures
			// 
			this.listBoxCultures.Dock = System.Windows.Forms.DockStyle.Left;
			this.listBoxCultures.IntegralHeight = false;
			this.listBoxCultures.Location = new System.Drawing.Point(0, 28);
			this.listBoxCultures.Name = "listBoxCultures";
			this.listBoxCultures.Size = new System.Drawing.Size(84, 377);
			this.listBoxCultures.TabIndex = 1;
			this.listBoxCultures.SelectedIndexChanged += new System.EventHandler(this.lbCultures_SelectedIndexChanged);
			// 
			// listBoxComponents
			// 
			this.listBoxComponents.Dock = System.Windows.Forms.DockStyle.Left;
			this.listBoxComponents.IntegralHeight = false;
			this.listBoxComponents.Location = new System.Drawing.Point(88, 28);
			this.listBoxComponents.Name = "listBoxComponents";
			this.listBoxComponents.Size = new System.Drawing.Size(128, 377);
			this.listBoxComponents.TabIndex = 2;
			this.listBoxComponents.SelectedIndexChanged += new System.EventHandler(this.listBoxComponents_SelectedIndexChanged);
			// 
			// codeEditorExpression
			// 
			this.codeEditorExpression.AllowOutlining = false;
			this.codeEditorExpression.Dock = System.Windows.Forms.DockStyle.Fill;
			this.codeEditorExpression.DockPadding.All = 1;
			this.codeEditorExpression.Location = new System.Drawing.Point(220, 28);
			this.codeEditorExpression.Name = "codeEditorExpression";
			this.codeEditorExpression.ReplaceMode = false;
			this.codeEditorExpression.ShowLineNumbersInEditor = false;
			this.codeEditorExpression.Size = new System.Drawing.Size(484, 377);
			this.codeEditorExpression.TabIndex = 3;
			this.codeEditorExpression.Leave += new System.EventHandler(this.codeEditorExpression_Leave);
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(84, 28);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(4, 377);
			this.splitter1.TabIndex = 5;
			this.splitter1.TabStop = false;
			// 
			// splitter2
			// 
			this.splitter2.Location = new System.Drawing.Point(216, 28);
			this.splitter2.Name = "splitter2";
			this.splitter2.Size = new System.Drawing.Size(4, 377);
			this.splitter2.TabIndex = 6;
			this.splitter2.TabStop = false;
			// 
			// StiGlobalizationEditorForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(704, 405);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.codeEditorExpression,
																		  this.splitter2,
																		  this.listBoxComponents,
																		  this.splitter1,
																		  this.listBoxCultures,
																		  this.tbTool});
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(520, 0);
			this.Name = "StiGlobalizationEditorForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Strings";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.StiGlobalizationEditorForm_KeyDown);
			this.Closed += new System.EventHandler(this.StiGlobalizationEditorForm_Closed);
			this.tbTool.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Methods
		/// <summary>
		/// Lists the cultures in the order of report.GlobalizationStrings, so a row index is also a
		/// container index; BuildWords and the remove handler depend on this.
		/// </summary>
		private void Build()
		{
			this.listBoxCultures.Items.Clear();
			
			CultureInfo info;
			foreach (StiGlobalizationContainer container in report.GlobalizationStrings)
			{
				// A culture not in the list (a report of another list) is shown by its name.
				info = cultures[container.CultureName] as CultureInfo;
				// A culture found in the table shows its display name followed by its name in
				// brackets, such as "[de-DE]" for de-DE.
				this.listBoxCultures.Items.Add(info != null ? string.Format("{0} [{1}]", info.DisplayName, container.CultureName) : container.CultureName);
			}

			// Clearing the list leaves nothing selected, so a rebuild selects the first culture;
			// callers that want another row set it afterwards.
			if (this.listBoxCultures.Items.Count > 0 && this.listBoxCultures.SelectedIndex == -1)
				this.listBoxCultures.SelectedIndex = 0;

			BuildWords();
			UpdateNoCultureState();
		}

		private void UpdateNoCultureState()
		{
			// Made on the first call and kept; later calls show it while the culture list is empty.
			if (noCultureControl == null)
			{
				noCultureControl = new StiNoCultureControl(this)
				{
					Dock = System.Windows.Forms.DockStyle.Fill,
					Visible = false
				};
				this.Controls.Add(noCultureControl);
				// Brought to the front so it covers the docked panes rather than sitting behind
				// them.
				noCultureControl.BringToFront();
			}

			noCultureControl.Visible = this.listBoxCultures.Items.Count == 0;
		}

		/// <summary>
		/// Lets the no-culture overlay run the same add-culture flow as the toolbar button; the
		/// handler ignores its arguments, so null is passed.
		/// </summary>
		internal void ProcessAddCultureClick()
		{
			this.tbAddCulture_Click(null, null);
		}

		private void BuildWords()
		{
			// Read before Clear, which drops the selection. Example: row 5 was selected and the
			// new culture has 3 items, so the index is clamped to 2; with no items it becomes -1.
			int index = this.listBoxComponents.SelectedIndex;

			this.listBoxComponents.Items.Clear();

			if (this.listBoxCultures.Items.Count > 0)
			{
				if (this.listBoxCultures.SelectedIndex == -1)
					this.listBoxCultures.SelectedIndex = 0;

				// Uses the culture row as the container index, which holds because Build lists
				// containers in collection order.
				this.lastContainer = report.GlobalizationStrings[this.listBoxCultures.SelectedIndex];
                // Sorting Items in place before listing them keeps row i and Items[i] as the same
                // item.
                this.lastContainer.Items.Sort();
				foreach (StiGlobalizationItem item in lastContainer.Items)
				{
					this.listBoxComponents.Items.Add(item);
				}				
			}


			if (this.listBoxComponents.Items.Count > 0 && index == -1)
				index = 0;

			if (this.listBoxComponents.Items.Count <= index)
				index = this.listBoxComponents.Items.Count - 1;

			this.listBoxComponents.SelectedIndex = index;
		}
		#endregion

		#region Events
		/// <summary>
		/// Copies each change straight into the item, so switching items or cultures loses no typed
		/// text.
		/// </summary>
		private void EditorTextChanged(object sender, EventArgs e)
		{
			if (this.lastItem != null)
                this.lastItem.Text = this.codeEditorExpression.Editor.Text;
		}

		private void tbClose_Click(object sender, System.EventArgs e)
		{
            this.Close();
		}

		private void StiGlobalizationEditorForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
			{
			}
		}

		private void StiGlobalizationEditorForm_Closed(object sender, System.EventArgs e)
		{
			IsActive = false;
			// Stored before the strings are pruned and the layout is saved, using the index
			// mapping set up in Localize.
			report.AutoLocalizeReportOnRun = this.comboBoxAutoLocalizeReportOnRun.SelectedIndex == 0;
			report.GlobalizationStrings.RemoveUnlocalizedItemsFromReport();

            StiSettings.Load();
            StiFormSettings.Save(this);
            
            if(codeEditorExpression.DictionaryControl!=null)
            {
                StiSettings.Set("StiGlobalizationEditorForm", "Spl", codeEditorExpression.DictionaryControl.Width);
                this.codeEditorExpression.NodesMemoryForEditor.SaveExpNodes(codeEditorExpression.DictionaryControl.tvData);
                codeEditorExpression.DesignerLoadNodes();
            }
            // Saved under the keys the constructor reads back; StiSettings.Save below writes all
            // of these values together.
            StiSettings.Set("StiGlobalizationEditorForm", "Spl1", this.listBoxCultures.Width);
            StiSettings.Set("StiGlobalizationEditorForm", "Spl2", this.listBoxComponents.Width);

			StiSettings.Save();
		}

		private void lbCultures_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// BuildWords can set listBoxCultures.SelectedIndex, which raises this event again; the
			// flag keeps that nested call from rebuilding twice.
			if (!this.locked)
			{
				this.locked = true;
				this.BuildWords();
				this.toolButtonRemoveCulture.Enabled = this.listBoxCultures.SelectedIndex != -1;
				this.locked = false;
			}
		}

		private void tbAddCulture_Click(object sender, EventArgs e)
		{
			using (StiAddCultureForm form = new StiAddCultureForm(report))
			{
				if (form.ShowDialog() == DialogResult.OK)
				{
					StiGlobalizationContainer container = new StiGlobalizationContainer(form.SelectedCultureName);
					container.FillItemsFromReport(report);
					report.GlobalizationStrings.Add(container);
					this.Build();
					// The new container was added at the end, so after Build selects row 0 the
					// last row is selected instead to show it.
					this.listBoxCultures.SelectedIndex = this.listBoxCultures.Items.Count - 1;
				}
			}

		}

		private void toolButtonRemoveCulture_Click(object sender, System.EventArgs e)
		{
			// Example: with three cultures, removing row 2 selects row 1; removing row 0 keeps row
			// 0; removing the only culture gives 0 >= 0, so the index becomes -1.
			if (this.listBoxCultures.SelectedIndex != -1)
			{
				// Locked for the whole change, so Build and the explicit selection below do not
				// run the culture handler; BuildWords and the button state are then updated
				// directly.
				this.locked = true;

				int selectedIndex = listBoxCultures.SelectedIndex;
				report.GlobalizationStrings.RemoveAt(selectedIndex);
				// Removed at the same index from the report and the list, so the two stay aligned
				// until Build rebuilds the list.
				this.listBoxCultures.Items.RemoveAt(selectedIndex);

				if (selectedIndex > 0)
				{
					selectedIndex--;
				}

				if (selectedIndex >= this.listBoxCultures.Items.Count)
				{
					selectedIndex = this.listBoxCultures.Items.Count - 1;
				}

				this.Build();
				this.listBoxCultures.SelectedIndex = selectedIndex;
				this.BuildWords();
				this.toolButtonRemoveCulture.Enabled = this.listBoxCultures.SelectedIndex != -1;
				this.locked = false;
			}
		}

		private void listBoxComponents_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            if (this.lastContainer == null || this.listBoxComponents.SelectedIndex == -1)
            {
                this.lastItem = null;
                return;
            }
            // lastItem is set before the editor text changes, so if loading the text raises
            // TextChanged, the text is written back into this item and not into the one selected
            // before.
            this.lastItem = this.lastContainer.Items[this.listBoxComponents.SelectedIndex];
            this.codeEditorExpression.Text = this.lastItem.Text;
		}

		private void codeEditorExpression_Leave(object sender, System.EventArgs e)
		{
			// Writes the text again through the current row rather than through lastItem, so it
			// goes into whichever item is selected when focus leaves the editor.
			if (this.lastContainer != null && this.listBoxComponents.SelectedIndex != -1)
				this.lastContainer.Items[this.listBoxComponents.SelectedIndex].Text = this.codeEditorExpression.Text;
		}
		#endregion
		#endregion
	}
}
