/*
 * Edits one StiText in the report designer through four tabs: a free expression, a data column
 * picked from the dictionary tree, a system variable, or a summary (aggregate) call. The
 * constructor runs Build, which fills every tab's lists and parses the current text to choose the
 * opening tab and prefill its controls. GetSummaryText does the reverse of that parsing and
 * rebuilds a summary call from the controls. On OK, btOk_Click writes the text and its
 * StiSystemTextType back into the same StiText, chosen by whichever tab is selected. Closing the
 * form saves its layout, the dictionary splitter width and the editor's expression nodes.
 */
using System;
using System.IO.IsolatedStorage;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Resources;

using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Controls;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Design;
using Stimulsoft.Base;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Design.Editors
{
	/// <summary>
	/// The form changes the StiText passed to its constructor directly; the caller reads the result
	/// from that object and from DialogResult.
	/// </summary>
	public class StiSystemTextEditorForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// These values must match the order in which pages are added to TabControl in
		/// InitializeComponent (expression, data column, system variables, summary), because
		/// SelectedIndex is compared against them.
		/// </summary>
		private const int TabIndexExpression = 0;
        private const int TabIndexDataColumn = 1;
		private const int TabIndexSystemVariables = 2;
		private const int TabIndexTotals = 3;

		private System.ComponentModel.IContainer components;

        /// <summary>
        /// Kept for the event handlers, which need the dictionary, the designer's alias table and
        /// the system variable list after construction.
        /// </summary>
        private StiReport report = null;

        private Stimulsoft.Controls.StiTabulatorPage pageSystemVariables;
        private Stimulsoft.Controls.StiTabulator TabControl;
        private Stimulsoft.Controls.StiTabulatorPage pageExpression;
        private ListBox listBoxSystemVariables;
        private Stimulsoft.Controls.StiTabulatorPage pageSummary;
        private Stimulsoft.Controls.StiGroupBox groupBoxSummaryRunning;
        private RadioButton radioButtonPage;
        private RadioButton radioButtonReport;
        private RadioButton radioButtonColumn;
        private Label labelDataColumn;
        private ComboBox comboBoxDataBand;
        private Stimulsoft.Controls.StiTreeViewBox treeViewBoxDataColumn;
        private ComboBox comboBoxSummaryFunction;
        private Label labelDataBand;
        private Label labelSummaryFunction;
        private CheckBox checkBoxCondition;
        private StiCodeEditor codeEditorExpression;
        private Button buttonOk;
        private Button buttonCancel;
        private ImageList imageListTool;
        public Stimulsoft.Controls.StiButtonEdit buttonEditCondition;
        private Stimulsoft.Controls.StiTabulatorPage pageDataColumn;
        private TreeView treeViewDataColumn;
        /// <summary>
        /// Only btOk_Click changes this text; Cancel leaves it untouched.
        /// </summary>
        private StiText systemText;

		/// <summary>
		/// The form as the text's designer opens it; this form shows the same on the first run (the text just
		/// placed) as on a later edit.
		/// </summary>
		public StiSystemTextEditorForm(StiReport report, StiText systemText, bool firstRun)
			: this(report, systemText)
		{
		}

		/// <summary>
		/// Order matters: controls must exist before the code editor is bound to the report, and
		/// Build must run before the empty-text and default-function checks, because it clears and
		/// sets those controls.
		/// </summary>
		public StiSystemTextEditorForm(StiReport report, StiText systemText)
		{
            //
            // Необходимо для поддержки конструктора форм Windows
            //
            InitializeComponent();
            this.AutoScaleMode = AutoScaleMode.None;

            codeEditorExpression.Init(report, StiCodeEditorMode.EditorExpression);
            this.report = report;
            this.systemText = systemText;
            if(!DesignMode)Localize();
            Build(report, systemText);
            // Empty text always opens the expression tab, even when Build chose another one, for
            // example a Totals-typed text with no value.
            if(systemText.Text.Value == null || systemText.Text.Value.Length == 0)TabControl.SelectedIndex = StiSystemTextEditorForm.TabIndexExpression;
            // Build clears the function box and sets it only when it recognises a summary call, so
            // a new or unmatched text defaults the summary tab to Sum.
            if(comboBoxSummaryFunction.Text.Length == 0)comboBoxSummaryFunction.Text = "Sum";

            StiSettings.Load();
            StiFormSettings.Load(this);
            
            // The stored splitter width is read with the current width as the fallback;
            // StiSystemTextEditorForm_Closed writes it back under the same section and key.
            if (codeEditorExpression.DictionaryControl != null)
                codeEditorExpression.DictionaryControl.Width = StiSettings.GetInt("StiSystemTextEditorForm", "Spl1", codeEditorExpression.DictionaryControl.Width);

            if (!this.DesignMode) this.Icon = StiAppIcons.GetDesignerIcon();
        }

        #region Localize

        /// <summary>
        /// Called only outside design mode, after InitializeComponent, so these strings replace the
        /// designer's placeholder texts.
        /// </summary>
        private void Localize()
        {
            this.buttonOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.buttonCancel.Text = StiLocalization.Get("Buttons", "Cancel");
            this.Text = StiLocalization.Get("FormTitles", "TextEditorForm");

            this.pageDataColumn.Text = StiLocalization.Get("PropertyMain", "DataColumn");
            this.labelSummaryFunction.Text = StiLocalization.Get("FormSystemTextEditor", "LabelSummaryFunction");
            this.labelDataBand.Text = StiLocalization.Get("FormSystemTextEditor", "LabelDataBand");
            this.groupBoxSummaryRunning.Text = StiLocalization.Get("FormSystemTextEditor", "SummaryRunning");
            this.radioButtonReport.Text = StiLocalization.Get("FormSystemTextEditor", "SummaryRunningByReport");
            this.radioButtonPage.Text = StiLocalization.Get("FormSystemTextEditor", "SummaryRunningByPage");
            this.radioButtonColumn.Text = StiLocalization.Get("FormSystemTextEditor", "SummaryRunningByColumn");
            this.checkBoxCondition.Text = StiLocalization.Get("FormSystemTextEditor", "Condition");
            this.labelDataColumn.Text = StiLocalization.Get("FormSystemTextEditor", "LabelDataColumn");
            this.pageSystemVariables.Text = StiLocalization.Get("FormSystemTextEditor", "pageSystemVariable");
            this.pageSummary.Text = StiLocalization.Get("FormSystemTextEditor", "pageSummary");
            this.pageExpression.Text = StiLocalization.Get("FormSystemTextEditor", "pageExpression");
        }

        #endregion

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if (disposing)
            {
                // The tree's image list is the static StiDataBuilder.Images, so it is detached
                // before the form's own components are disposed.
                treeViewDataColumn.ImageList = null;
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

		#region Windows Forms Designer generated code
		/// <summary>
		/// Обязательный метод для поддержки конструктора - не изменяйте
		/// содержимое данного метода при помощи редактора кода.
		/// </summary>
		private void InitializeComponent() 
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StiSystemTextEditorForm));
            this.pageSystemVariables = new Stimulsoft.Controls.StiTabulatorPage();
            this.listBoxSystemVariables = new System.Windows.Forms.ListBox();
            this.pageSummary = new Stimulsoft.Controls.StiTabulatorPage();
            this.buttonEditCondition = new Stimulsoft.Controls.StiButtonEdit();
            this.comboBoxDataBand = new System.Windows.Forms.ComboBox();
            this.treeViewBoxDataColumn = new Stimulsoft.Controls.StiTreeViewBox();
            this.comboBoxSummaryFunction = new System.Windows.Forms.ComboBox();
            this.groupBoxSummaryRunning = new Stimulsoft.Controls.StiGroupBox();
            this.radioButtonPage = new System.Windows.Forms.RadioButton();
            this.radioButtonReport = new System.Windows.Forms.RadioButton();
            this.radioButtonColumn = new System.Windows.Forms.RadioButton();
            this.labelDataColumn = new System.Windows.Forms.Label();
            this.labelDataBand = new System.Windows.Forms.Label();
            this.labelSummaryFunction = new System.Windows.Forms.Label();
            this.checkBoxCondition = new System.Windows.Forms.CheckBox();
            this.pageExpression = new Stimulsoft.Controls.StiTabulatorPage();
            this.codeEditorExpression = new Stimulsoft.Report.Design.Editors.StiCodeEditor();
            this.TabControl = new Stimulsoft.Controls.StiTabulator();
            this.pageDataColumn = new Stimulsoft.Controls.StiTabulatorPage();
            this.treeViewDataColumn = new System.Windows.Forms.TreeView();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.imageListTool = new System.Windows.Forms.ImageList(this.components);
            this.pageSystemVariables.SuspendLayout();
            this.pageSummary.SuspendLayout();
            this.groupBoxSummaryRunning.SuspendLayout();
            this.pageExpression.SuspendLayout();
            this.TabControl.SuspendLayout();
            this.pageDataColumn.SuspendLayout();
            this.SuspendLayout();
            // 
            // pageSystemVariables
            // 
            this.pageSystemVariables.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                               this.listBoxSystemVariables});
            this.pageSystemVariables.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageSystemVariables.Location = new System.Drawing.Point(98, 0);
            this.pageSystemVariables.Name = "pageSystemVariables";
            this.pageSystemVariables.Size = new System.Drawing.Size(636, 374);
            this.pageSystemVariables.TabIndex = 0;
            this.pageSystemVariables.Text = "SystemVariable";
            this.pageSystemVariables.TitleContextMenu = null;
            this.pageSystemVariables.Visible = false;
            // 
            // listBoxSystemVariables
            // 
            this.listBoxSystemVariables.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            this.listBoxSystemVariables.IntegralHeight = false;
            this.listBoxSystemVariables.Location = new System.Drawing.Point(5, 5);
            this.listBoxSystemVariables.Name = "listBoxSystemVariables";
            this.listBoxSystemVariables.Size = new System.Drawing.Size(626, 364);
            this.listBoxSystemVariables.TabIndex = 0;
            this.listBoxSystemVariables.DoubleClick += new System.EventHandler(this.btOk_Click);
            // 
            // pageSummary
            // 
            this.pageSummary.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                       this.buttonEditCondition,
                                                                                       this.comboBoxDataBand,
                                                                                       this.treeViewBoxDataColumn,
                                                                                       this.comboBoxSummaryFunction,
                                                                                       this.groupBoxSummaryRunning,
                                                                                       this.labelDataColumn,
                                                                                       this.labelDataBand,
                                                                                       this.labelSummaryFunction,
                                                                                       this.checkBoxCondition});
            this.pageSummary.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageSummary.Location = new System.Drawing.Point(98, 0);
            this.pageSummary.Name = "pageSummary";
            this.pageSummary.Size = new System.Drawing.Size(636, 374);
            this.pageSummary.TabIndex = 1;
            this.pageSummary.Text = "Summary";
            this.pageSummary.TitleContextMenu = null;
            this.pageSummary.Visible = false;
            // 
            // buttonEditCondition
            // 
            this.buttonEditCondition.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            this.buttonEditCondition.BackColor = System.Drawing.SystemColors.Window;
            this.buttonEditCondition.ButtonIcon = ((System.Drawing.Icon)(resources.GetObject("buttonEditCondition.ButtonIcon")));
            this.buttonEditCondition.ButtonWidth = 20;
            this.buttonEditCondition.Flat = false;
            this.buttonEditCondition.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonEditCondition.Location = new System.Drawing.Point(8, 200);
            this.buttonEditCondition.Name = "buttonEditCondition";
            this.buttonEditCondition.Size = new System.Drawing.Size(622, 20);
            this.buttonEditCondition.TabIndex = 9;
            this.buttonEditCondition.ButtonClick += new System.EventHandler(this.tbExpression_ButtonClick);
            // 
            // comboBoxDataBand
            // 
            this.comboBoxDataBand.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            this.comboBoxDataBand.BackColor = System.Drawing.SystemColors.Window;
            this.comboBoxDataBand.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDataBand.Location = new System.Drawing.Point(168, 32);
            this.comboBoxDataBand.Name = "comboBoxDataBand";
            this.comboBoxDataBand.Size = new System.Drawing.Size(240, 21);
            this.comboBoxDataBand.TabIndex = 1;
            // 
            // treeViewBoxDataColumn
            // 
            this.treeViewBoxDataColumn.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            this.treeViewBoxDataColumn.BackColor = System.Drawing.SystemColors.Window;
            this.treeViewBoxDataColumn.DropDownWidth = 400;
            this.treeViewBoxDataColumn.Flat = false;
            this.treeViewBoxDataColumn.Location = new System.Drawing.Point(168, 56);
            this.treeViewBoxDataColumn.MaxDropDownHeight = 300;
            this.treeViewBoxDataColumn.Name = "treeViewBoxDataColumn";
            this.treeViewBoxDataColumn.Size = new System.Drawing.Size(240, 21);
            this.treeViewBoxDataColumn.TabIndex = 2;
            this.treeViewBoxDataColumn.ValueChanged += new Stimulsoft.Controls.StiTreeViewBox.ValueChangedEventHandler(this.treeViewBoxDataColumn_ValueChanged);
            this.treeViewBoxDataColumn.TreeNodesFill += new Stimulsoft.Controls.StiTreeViewBox.TreeNodesFillEventHandler(this.cb1_TreeNodesFill);
            // 
            // comboBoxSummaryFunction
            // 
            this.comboBoxSummaryFunction.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            this.comboBoxSummaryFunction.BackColor = System.Drawing.SystemColors.Window;
            this.comboBoxSummaryFunction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSummaryFunction.Location = new System.Drawing.Point(168, 8);
            this.comboBoxSummaryFunction.MaxDropDownItems = 20;
            this.comboBoxSummaryFunction.Name = "comboBoxSummaryFunction";
            this.comboBoxSummaryFunction.Size = new System.Drawing.Size(240, 21);
            this.comboBoxSummaryFunction.TabIndex = 0;
            // 
            // groupBoxSummaryRunning
            // 
            this.groupBoxSummaryRunning.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            this.groupBoxSummaryRunning.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                                 this.radioButtonPage,
                                                                                                 this.radioButtonReport,
                                                                                                 this.radioButtonColumn});
            this.groupBoxSummaryRunning.Location = new System.Drawing.Point(8, 80);
            this.groupBoxSummaryRunning.Name = "groupBoxSummaryRunning";
            this.groupBoxSummaryRunning.ResHeight = 0;
            this.groupBoxSummaryRunning.Size = new System.Drawing.Size(622, 96);
            this.groupBoxSummaryRunning.TabIndex = 3;
            this.groupBoxSummaryRunning.TabStop = false;
            this.groupBoxSummaryRunning.Text = "SummaryRunning";
            // 
            // radioButtonPage
            // 
            this.radioButtonPage.BackColor = System.Drawing.SystemColors.Control;
            this.radioButtonPage.ForeColor = System.Drawing.SystemColors.ControlText;
            this.radioButtonPage.Location = new System.Drawing.Point(8, 64);
            this.radioButtonPage.Name = "radioButtonPage";
            this.radioButtonPage.Size = new System.Drawing.Size(120, 24);
            this.radioButtonPage.TabIndex = 2;
            this.radioButtonPage.Text = "Page";
            // 
            // radioButtonReport
            // 
            this.radioButtonReport.BackColor = System.Drawing.SystemColors.Control;
            this.radioButtonReport.Checked = true;
            this.radioButtonReport.ForeColor = System.Drawing.SystemColors.ControlText;
            this.radioButtonReport.Location = new System.Drawing.Point(8, 16);
            this.radioButtonReport.Name = "radioButtonReport";
            this.radioButtonReport.Size = new System.Drawing.Size(120, 24);
            this.radioButtonReport.TabIndex = 0;
            this.radioButtonReport.TabStop = true;
            this.radioButtonReport.Text = "Report";
            // 
            // radioButtonColumn
            // 
            this.radioButtonColumn.BackColor = System.Drawing.SystemColors.Control;
            this.radioButtonColumn.ForeColor = System.Drawing.SystemColors.ControlText;
            this.radioButtonColumn.Location = new System.Drawing.Point(8, 40);
            this.radioButtonColumn.Name = "radioButtonColumn";
            this.radioButtonColumn.Size = new System.Drawing.Size(120, 24);
            this.radioButtonColumn.TabIndex = 1;
            this.radioButtonColumn.Text = "Column";
            // 
            // labelDataColumn
            // 
            this.labelDataColumn.Location = new System.Drawing.Point(8, 56);
            this.labelDataColumn.Name = "labelDataColumn";
            this.labelDataColumn.Size = new System.Drawing.Size(152, 21);
            this.labelDataColumn.TabIndex = 2;
            this.labelDataColumn.Text = "Data Column";
            this.labelDataColumn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelDataBand
            // 
            this.labelDataBand.Location = new System.Drawing.Point(8, 32);
            this.labelDataBand.Name = "labelDataBand";
            this.labelDataBand.Size = new System.Drawing.Size(152, 21);
            this.labelDataBand.TabIndex = 2;
            this.labelDataBand.Text = "DataBand";
            this.labelDataBand.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelSummaryFunction
            // 
            this.labelSummaryFunction.Location = new System.Drawing.Point(8, 8);
            this.labelSummaryFunction.Name = "labelSummaryFunction";
            this.labelSummaryFunction.Size = new System.Drawing.Size(152, 21);
            this.labelSummaryFunction.TabIndex = 0;
            this.labelSummaryFunction.Text = "SummaryFunction";
            this.labelSummaryFunction.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // checkBoxCondition
            // 
            this.checkBoxCondition.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            this.checkBoxCondition.Location = new System.Drawing.Point(8, 184);
            this.checkBoxCondition.Name = "checkBoxCondition";
            this.checkBoxCondition.Size = new System.Drawing.Size(622, 16);
            this.checkBoxCondition.TabIndex = 4;
            this.checkBoxCondition.Text = "Condition";
            this.checkBoxCondition.CheckedChanged += new System.EventHandler(this.cbCondition_CheckedChanged);
            // 
            // pageExpression
            // 
            this.pageExpression.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                          this.codeEditorExpression});
            this.pageExpression.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageExpression.Location = new System.Drawing.Point(98, 0);
            this.pageExpression.Name = "pageExpression";
            this.pageExpression.Size = new System.Drawing.Size(636, 374);
            this.pageExpression.TabIndex = 2;
            this.pageExpression.Text = "Expression";
            this.pageExpression.TitleContextMenu = null;
            this.pageExpression.Visible = false;
            // 
            // codeEditorExpression
            // 
            this.codeEditorExpression.AllowOutlining = false;
            this.codeEditorExpression.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right);
            this.codeEditorExpression.DockPadding.All = 1;
            this.codeEditorExpression.Location = new System.Drawing.Point(4, 4);
            this.codeEditorExpression.Name = "codeEditorExpression";
            this.codeEditorExpression.ReplaceMode = false;
            this.codeEditorExpression.ShowLineNumbersInEditor = false;
            this.codeEditorExpression.Size = new System.Drawing.Size(628, 366);
            this.codeEditorExpression.TabIndex = 0;
            // 
            // TabControl
            // 
            this.TabControl.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right);
            this.TabControl.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                     this.pageExpression,
                                                                                     this.pageDataColumn,
                                                                                     this.pageSystemVariables,
                                                                                     this.pageSummary});
            this.TabControl.Location = new System.Drawing.Point(4, 4);
            this.TabControl.Name = "TabControl";
            this.TabControl.Size = new System.Drawing.Size(734, 374);
            this.TabControl.TabIndex = 0;
            this.TabControl.TabTitlePosition = Stimulsoft.Controls.StiTabTitlePosition.Left;
            this.TabControl.TitleBackColor = System.Drawing.SystemColors.Control;
            this.TabControl.TitleHeight = 22;
            // 
            // pageDataColumn
            // 
            this.pageDataColumn.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                         this.treeViewDataColumn});
            this.pageDataColumn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageDataColumn.Location = new System.Drawing.Point(98, 0);
            this.pageDataColumn.Name = "pageDataColumn";
            this.pageDataColumn.Size = new System.Drawing.Size(636, 374);
            this.pageDataColumn.TabIndex = 3;
            this.pageDataColumn.Text = "Data Column";
            this.pageDataColumn.TitleContextMenu = null;
            this.pageDataColumn.Visible = false;
            // 
            // treeViewDataColumn
            // 
            this.treeViewDataColumn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewDataColumn.HideSelection = false;
            this.treeViewDataColumn.ImageIndex = -1;
            this.treeViewDataColumn.Location = new System.Drawing.Point(4, 4);
            this.treeViewDataColumn.Name = "treeViewDataColumn";
            this.treeViewDataColumn.SelectedImageIndex = -1;
            this.treeViewDataColumn.Size = new System.Drawing.Size(628, 366);
            this.treeViewDataColumn.TabIndex = 1;
            this.treeViewDataColumn.DoubleClick += new System.EventHandler(this.btOk_Click);
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.buttonOk.Location = new System.Drawing.Point(576, 386);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 24);
            this.buttonOk.TabIndex = 1;
            this.buttonOk.Text = "Ok";
            this.buttonOk.Click += new System.EventHandler(this.btOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(656, 386);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 24);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            // 
            // imageListTool
            // 
            this.imageListTool.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.imageListTool.ImageSize = new System.Drawing.Size(16, 16);
            this.imageListTool.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListTool.ImageStream")));
            this.imageListTool.TransparentColor = System.Drawing.Color.Magenta;
            // 
            // StiSystemTextEditorForm
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(742, 417);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.TabControl,
                                                                          this.buttonOk,
                                                                          this.buttonCancel});
            this.MinimumSize = new System.Drawing.Size(512, 308);
            this.Name = "StiSystemTextEditorForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "StiSystemTextBoxForm";
            this.Closed += new System.EventHandler(this.StiSystemTextEditorForm_Closed);
            this.pageSystemVariables.ResumeLayout(false);
            this.pageSummary.ResumeLayout(false);
            this.groupBoxSummaryRunning.ResumeLayout(false);
            this.pageExpression.ResumeLayout(false);
            this.TabControl.ResumeLayout(false);
            this.pageDataColumn.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        /// <summary>
        /// Fills the data-column tree and tries to select the node named by the current text.
        /// Spaces and braces are removed first, so "{Products.Price}" becomes "Products.Price" and
        /// is split into ["Products", "Price"]. Returns true only when that path ends on a leaf
        /// node.
        /// </summary>
        private bool BuildDataColumn(StiText systemText)
        {
            string val = systemText.Text.Value;
            if (val == null) val = string.Empty;
            string rem = val.Replace(" ", "");
            rem = rem.Replace("{", "");
            rem = rem.Replace("}", "");

            // This root node goes in first so it is always Nodes[0]; it is the fallback selection
            // and the "no column" choice that btOk_Click recognises by its text.
            TreeNode root = new TreeNode(StiLocalization.Get("Report", "No"));
            root.ImageIndex = 0;
            root.SelectedImageIndex = 0;
            treeViewDataColumn.Nodes.Add(root);
            
            StiDataBuilder db = new StiDataBuilder();
            db.Build(treeViewDataColumn.Nodes, systemText.Report.Dictionary, true, false, false, true);

            bool isItemSelected = false;
            if (rem != null && rem.Length > 0)
            {
                string[] strs = rem.Split('.');
                
                // Text with no dot still gives one segment, so a summary call such as
                // "{Sum(DataBand1)}" only matches if a top-level leaf carries that exact name.
                isItemSelected = SelectNode(strs, 0, treeViewDataColumn.Nodes, treeViewDataColumn);
            }

            // If item not selected - select root
            if (treeViewDataColumn.SelectedNode == null) treeViewDataColumn.SelectedNode = treeViewDataColumn.Nodes[0];

            // The image list is assigned after the nodes are built and selected; both root image
            // indexes are 0.
            treeViewDataColumn.ImageList = StiDataBuilder.Images;
            return isItemSelected;


        }

        /// <summary>
        /// Fills every tab, then opens the first tab that matches the text, checked in this order:
        /// totals, system variable, data column, expression. Each match returns at once; the
        /// data-column tree is filled before any parsing, so it is always available.
        /// </summary>
        private void Build(StiReport report, StiText systemText)
        {
            string text = systemText.Text.Value;
            if (text == null) text = string.Empty;
            StiSystemTextType textType = systemText.Type;

            // The expression editor is prefilled with the packed text here, so it holds the
            // current value whichever tab opens.
            codeEditorExpression.Text = StiExpressionPacker.PackExpression(text, report.Designer, true);
            bool isDataColumn = this.BuildDataColumn(systemText);

            // Bands
            comboBoxDataBand.Items.Clear();
            comboBoxDataBand.Text = "";
            // The leading empty item lets the user choose no band, which GetSummaryText turns into
            // a call without a band argument.
            comboBoxDataBand.Items.Add(string.Empty);
            StiComponentsCollection comps = report.GetCurrentPage().GetComponents();
            foreach (StiComponent comp in comps)
            {
                if (comp is StiDataBand || comp is StiGroupHeaderBand)
                {
                    // Empty bands are excluded even when they pass the data band or group header
                    // test.
                    if (!(comp is StiEmptyBand))
                        comboBoxDataBand.Items.Add(comp.Name);
                }
            }
            
            // System variables
            listBoxSystemVariables.Text = "";
            listBoxSystemVariables.Items.Clear();
            
            #region List box 系统变量
            // The names are kept in an array because the system-variable matching below reuses
            // them.
            string[] names = StiSystemVariablesHelper.GetSystemVariables(this.report).ToArray();
            foreach (string name in names)listBoxSystemVariables.Items.Add(name);
            #endregion

            // The condition box starts disabled; it is enabled again by a three-argument parse, or
            // by cbCondition_CheckedChanged when the condition check box is ticked further down.
            buttonEditCondition.Enabled = false;
            comboBoxSummaryFunction.Text = "";
            comboBoxSummaryFunction.Items.Clear();
            StiServiceContainer services = StiConfig.Services.GetServices(typeof(StiAggregateFunctionService));
            foreach (StiAggregateFunctionService service in services)
            {
                comboBoxSummaryFunction.Items.Add(service.ServiceName);
            }
            
            //从文本解析
            #region 解析表达式
            if (textType == StiSystemTextType.None || textType == StiSystemTextType.Totals)
            {
                // The arguments run from the first '(' to the first ')' and are split on every
                // comma. For "{colSumIf(DataBand1,Products.Price,x>0)}" this gives ["DataBand1",
                // "Products.Price", "x>0"]. With no ')' present, endIndex is -1 and the difference
                // is never positive, so the block is skipped.
                int lastIndex = text.IndexOf('(');
                int endIndex = text.IndexOf(')');

                if (endIndex - lastIndex > 0)
                {
                    string total = text.Substring(lastIndex + 1, endIndex - lastIndex - 1);
                    string[] strs = total.Split(',');

                    // The function name lies between the first '{' and the next '('. In the
                    // example above it is "colSumIf".
                    int indexName = text.IndexOf("{");
                    if (indexName != -1)
                    {
                        int tempIndex = text.IndexOf("(", indexName);
                        if (tempIndex - indexName - 1 > 0)
                        {
                            string nameTemp = text.Substring(indexName + 1, tempIndex - indexName - 1);

                            foreach (StiAggregateFunctionService service in services)
                            {
                                bool equ = false;
                                // A service matches its plain name or that name with a "c" or
                                // "col" prefix, each with or without an "If" suffix. That gives
                                // six accepted forms per service, and the services are tried in
                                // container order.
                                if (service.ServiceName + "If" == nameTemp) equ = true;
                                if ("c" + service.ServiceName + "If" == nameTemp) equ = true;
                                if ("col" + service.ServiceName + "If" == nameTemp) equ = true;
                                if (service.ServiceName == nameTemp) equ = true;
                                if ("c" + service.ServiceName == nameTemp) equ = true;
                                if ("col" + service.ServiceName == nameTemp) equ = true;

                                if (equ)
                                {
                                    comboBoxSummaryFunction.Text = service.ServiceName;
                                    TabControl.SelectedIndex = TabIndexTotals;

                                    // Each flag is found by searching the whole text. "colSumIf"
                                    // sets Column and the condition flag, while "cSum" sets Page.
                                    // When neither prefix is found, the Report button stays
                                    // checked as set in InitializeComponent. Setting the check box
                                    // here also fires cbCondition_CheckedChanged.
                                    radioButtonColumn.Checked = text.IndexOf("col" + service.ServiceName) != -1;
                                    radioButtonPage.Checked = text.IndexOf("c" + service.ServiceName) != -1;
                                    checkBoxCondition.Checked = text.IndexOf(service.ServiceName + "If") != -1;

                                    // When RecureParam is set, the arguments are read as column,
                                    // as band and column, or as band, column and condition.
                                    // Otherwise they are read as band, or as band and condition.
                                    // Any other argument count leaves the fields empty, but the
                                    // tab still opens.
                                    if (service.RecureParam)
                                    {
                                        if (strs.Length == 1)
                                        {
                                            treeViewBoxDataColumn.Text = strs[0];
                                        }
                                        else if (strs.Length == 2)
                                        {
                                            comboBoxDataBand.Text = strs[0];
                                            treeViewBoxDataColumn.Text = strs[1];
                                        }
                                        else if (strs.Length == 3)
                                        {
                                            comboBoxDataBand.Text = strs[0];
                                            treeViewBoxDataColumn.Text = strs[1];
                                            // Only this three-argument condition is packed for
                                            // display; the two-argument condition on the other
                                            // path is shown as it stands.
                                            buttonEditCondition.Text = StiExpressionPacker.PackExpression(strs[2], report.Designer, false);
                                            buttonEditCondition.Enabled = true;
                                        }
                                    }
                                    else
                                    {
                                        if (strs.Length == 1)
                                        {
                                            comboBoxDataBand.Text = strs[0];
                                        }
                                        else if (strs.Length == 2)
                                        {
                                            comboBoxDataBand.Text = strs[0];
                                            buttonEditCondition.Text = strs[1];
                                        }
                                    }

                                    // The first matching service ends the whole build; the
                                    // data-column tree has already been filled above.
                                    return;
                                }
                            }
                            
                        }
                    }
                }
                

                // A Totals-typed text whose name matched no service still opens the summary tab,
                // with the controls cleared.
                if(textType == StiSystemTextType.Totals)
                {
                    TabControl.SelectedIndex = TabIndexTotals;
                    return;
                }
            }
            #endregion

            //这里直接处理系统变量类型.
            #region 系统变量
            if (textType == StiSystemTextType.None || textType == StiSystemTextType.SystemVariables)
            {
                foreach (string name in names)
                {
                    // The match must be exact, with braces and without spaces: the variable X
                    // matches only the text "{X}".
                    if ("{"+name+"}" == text)
                    {
                        TabControl.SelectedIndex = TabIndexSystemVariables;
                        listBoxSystemVariables.SelectedItem = name;
                        return;
                    }
                }

               

                // A SystemVariables-typed text that matched no name still opens that tab, with
                // nothing selected.
                if (textType == StiSystemTextType.SystemVariables)
                {
                    TabControl.SelectedIndex = TabIndexSystemVariables;
                    return;
                }
            }
            #endregion

            #region 数据列
            // This is reached only when the summary and system-variable checks did not return, and
            // the tree search in BuildDataColumn found a leaf.
            if (isDataColumn)
            {
                TabControl.SelectedIndex = TabIndexDataColumn;
                return;
            }
            #endregion

            TabControl.SelectedIndex = StiSystemTextEditorForm.TabIndexExpression;
            codeEditorExpression.Text = StiExpressionPacker.PackExpression(text, report.Designer, true);
        }

        /// <summary>
        /// Rebuilds the call that Build parses. For example, Sum with Page, condition, band
        /// "DataBand1", column "Products.Price" and condition "x&gt;0" gives
        /// "{cSumIf(DataBand1,Products.Price,x&gt;0)}". An empty function box returns an empty
        /// string.
        /// </summary>
        private string GetSummaryText()
        {
            string text = string.Empty;
            if (comboBoxSummaryFunction.Text != "")
            {
                string textOfFunction = comboBoxSummaryFunction.Text;

                // Report adds no prefix; Page adds "c" and Column adds "col", and Page wins if
                // both were checked.
                if (radioButtonPage.Checked) textOfFunction = "c" + textOfFunction;
                else
                    if (radioButtonColumn.Checked) textOfFunction = "col" + textOfFunction;

                if (checkBoxCondition.Checked) textOfFunction += "If";

                if (comboBoxDataBand.Text.Length > 0)
                {
                    textOfFunction += "(" + comboBoxDataBand.Text;
                    if (treeViewBoxDataColumn.Text.Length > 0)
                    {
                        textOfFunction += "," + treeViewBoxDataColumn.Text;
                    }
                    if (checkBoxCondition.Checked) textOfFunction += "," + buttonEditCondition.Text;
                    textOfFunction += ")";
                }
                else
                {
                    // Without a band the call keeps its parentheses: no column and no condition
                    // give "{Sum()}", and a condition alone gives "{SumIf(x>0)}".
                    textOfFunction += "(";
                    if (treeViewBoxDataColumn.Text.Length > 0)
                    {
                        textOfFunction += treeViewBoxDataColumn.Text;
                        if (checkBoxCondition.Checked) textOfFunction += "," + buttonEditCondition.Text;
                    }
                    else
                        if (checkBoxCondition.Checked) textOfFunction += buttonEditCondition.Text; 
                    textOfFunction += ")";
                }

                text = "{" + textOfFunction + "}";
            }

            return text;
        }

        /// <summary>
        /// Walks one path segment per tree level, comparing only data-column and data-source nodes
        /// by their column path. It returns the deepest node that matched, or null when the first
        /// segment matches nothing.
        /// </summary>
        private TreeNode SelectNode(TreeNodeCollection nodes, string[] strs, int index)
        {
            if (index >= strs.Length) return null;

            TreeNode nodeSelected = null;
            foreach (TreeNode node in nodes)
            {
                if (node.Tag is StiDataColumn || node.Tag is StiDataSource)
                {
                    if (StiDataBuilder.GetColumnPathFromNode(node) == strs[index])
                    {
                        nodeSelected = node;
                        break;
                    }
                }
            }

            if (nodeSelected == null) return null;

            TreeNode nd = SelectNode(nodeSelected.Nodes, strs, ++index);
            if (nd != null) return nd;

            return nodeSelected;
        }

        /// <summary>
        /// Matches each segment against node text, or against the relation name for relation nodes,
        /// after StiNameValidator.CorrectName. Only the first match at each level is followed, with
        /// no backtracking. It fails when the path ends on a node that has children, or when a leaf
        /// is reached while segments remain.
        /// </summary>
        private bool SelectNode(string[] strs, int index, TreeNodeCollection nodes, TreeView view)
        {
            if (strs.Length <= index) return false;

            bool finded = false;
            string str = strs[index];

            foreach (TreeNode node in nodes)
            {
                string text = node.Text;
                if (node.Tag is StiDataRelation) text = ((StiDataRelation)node.Tag).Name;
                text = StiNameValidator.CorrectName(text);

                if (text == str)
                {
                    if (node.Nodes.Count == 0)
                    {
                        if (strs.Length - 1 != index) return false;

                        view.SelectedNode = node;
                        return true;
                    }
                    return SelectNode(strs, index + 1, node.Nodes, view);
                }
            }

            return finded;

        }

        #region Treeview datacolumn events

        /// <summary>
        /// The summary tab's drop-down tree is filled on request by the StiTreeViewBox. Its
        /// localized root at Nodes[0] stands for no column.
        /// </summary>
        private void cb1_TreeNodesFill(object sender, StiTreeNodesFillEventArgs e)
        {
            StiDataBuilder db = new StiDataBuilder();

            TreeNode root = new TreeNode(StiLocalization.Get("MainMenu", "menuViewQuickInfoNone"));
            root.ImageIndex = 0;
            root.SelectedImageIndex = 0;
            e.Nodes.Add(root);
            db.Build(e.Nodes, report.Dictionary, false, true);
            e.TreeView.ImageList = StiDataBuilder.Images;
        }

        private void treeViewBoxDataColumn_ValueChanged(object sender, StiValueChangedEventArgs e)
        {
            TreeNode node = e.TreeView.SelectedNode;
            
            // Picking the root clears the column text, a column node supplies its path, and any
            // other node leaves e.Text as it was.
            if(node != null && node == e.TreeView.Nodes[0])
            {
                e.Text = string.Empty;
                return;
            }

            if(node != null && node.Tag is StiDataColumn)
            {
                e.Text = StiDataBuilder.GetColumnPathFromNode(node);
            }
        }

        #endregion

        #region Button OK Click
        /// <summary>
        /// The Ok button and double-clicks in the system variable list and the data-column tree all
        /// end here. DialogResult is set to OK before the text is written.
        /// </summary>
        private void btOk_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.OK;
            
            if (TabControl.SelectedIndex == TabIndexTotals)
            {   
                // The summary string is unpacked with the same false flag that Build uses to pack
                // a three-argument condition.
                systemText.Text = StiExpressionPacker.UnPackExpression(GetSummaryText(), systemText.Report.Designer, false);
                systemText.Type = StiSystemTextType.Totals;
            }
            else if (TabControl.SelectedIndex == TabIndexDataColumn)
            {
                string columnName = string.Empty;

                if (treeViewDataColumn.SelectedNode != null)
                {
                    //Root
                    if (treeViewDataColumn.SelectedNode.Text == StiLocalization.Get("Report", "No"))
                    {
                        columnName = string.Empty;
                    }

                    // A selected data-source node is neither the root nor a column, so it also
                    // leaves columnName empty and clears the text.
                    if (treeViewDataColumn.SelectedNode.Tag is StiDataColumn)
                    {
                        columnName = StiDataBuilder.GetColumnPathFromNode(treeViewDataColumn.SelectedNode, false);
                    }
                }
                if (columnName.Length == 0)
                {
                    systemText.Text = string.Empty;
                }
                else
                {
                    systemText.Text = "{" + columnName + "}";
                }
                systemText.Type = StiSystemTextType.DataColumn;
            }
            else if (TabControl.SelectedIndex == TabIndexSystemVariables)
            {
                // With no list item selected, no name matches, so the text stays as it was and
                // only its Type changes.
                string[] names = StiSystemVariablesHelper.GetSystemVariables(this.report).ToArray();
                foreach (string name in names)
                {
                    if(name.Equals(listBoxSystemVariables.SelectedItem))
                    {
                        systemText.Text.Value = "{" + name + "}";
                        break;
                    }
                }

                systemText.Type = StiSystemTextType.SystemVariables;
            }
            else if (TabControl.SelectedIndex == TabIndexExpression)
            {
                systemText.Text.Value = 
                    StiExpressionPacker.UnPackExpression(codeEditorExpression.Text, systemText.Report.Designer, true);
                systemText.Type = StiSystemTextType.Expression;
            }

            // The designer's alias cache is cleared after every accepted edit, whichever tab was
            // used.
            report.Designer.TextAliasesHash.Clear();
            this.Close();
        }
        #endregion 

        #region CheckBox Condition Click
        /// <summary>
        /// Keeps the condition box editable only while a condition is requested; GetSummaryText
        /// appends its text only when the box is checked.
        /// </summary>
        private void cbCondition_CheckedChanged(object sender, System.EventArgs e)
        {
            buttonEditCondition.Enabled = checkBoxCondition.Checked;
        }
        #endregion

        /// <summary>
        /// Runs on both OK and Cancel. It saves the form placement and the dictionary splitter
        /// width, then stores the expression editor's dictionary nodes and reloads them into the
        /// designer.
        /// </summary>
        private void StiSystemTextEditorForm_Closed(object sender, System.EventArgs e)
        {
            StiSettings.Load();
            StiFormSettings.Save(this);
            
            StiSettings.Set("StiSystemTextEditorForm", "Spl1", codeEditorExpression.DictionaryControl.Width);
            StiSettings.Save();

            this.codeEditorExpression.NodesMemoryForEditor.SaveExpNodes(this.codeEditorExpression.DictionaryControl.tvData);
            this.codeEditorExpression.DesignerLoadNodes();
        }

        /// <summary>
        /// Opens the condition in the code-mode text editor on a copy, and writes the edited copy
        /// back only when that editor returns OK.
        /// </summary>
        private void tbExpression_ButtonClick(object sender, System.EventArgs e)
        {
            StiButtonEdit txt = sender as StiButtonEdit;
            string b = txt.Text;
            DialogResult result = StiTextEditor.EditText(this.report, ref b, StiCodeEditorMode.EditorCode);
            if (result == DialogResult.OK)
            {
                txt.Text = b;
            }
        }

    }
}
