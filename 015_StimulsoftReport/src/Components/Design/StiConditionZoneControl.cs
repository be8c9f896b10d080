/*
 * A WinForms zone control for editing one conditional-formatting zone. The bold, italic and
 * underline buttons, the two color buttons, the font dialog and the style box all write into a
 * sample label. The label's Font, ForeColor and BackColor, exposed as the Selected properties, are
 * the only shared state. Style picks and dialog results go through AssignFont so the pushed state
 * of the style buttons follows the new font. Rows added to or removed from panelConditions trigger
 * UpdateStates, which shows the And/Or choice and each row's remove button only when more than one
 * row exists.
 */
#region Using

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Controls;

#endregion

namespace Stimulsoft.Report.Components.Design
{
	public class StiConditionZoneControl : StiZoneControl
	{
		#region Fields
		/// <summary>
		/// Kept from the constructor; its Designer is handed to the style box.
		/// </summary>
		private StiReport report;

		
		private Panel panel1;
		private Label lbAaBbCc;
		private StiToolButton stiToolButton3;
		private StiToolButton stiToolButton5;
		private System.Windows.Forms.ImageList ilButtons;
		public StiToolButton tbFontStyleBold;
		public StiToolButton tbFontStyleItalic;
		public StiColorButton tbBackColor;
		public StiToolButton tbFontStyleUnderline;
		public StiColorButton tbTextColor;
		public CheckBox cbEnabled;
		private StiToolButton stiToolButton1;
		public StiToolButton tbFont;
		private System.Windows.Forms.FontDialog fontDialog1;
		private System.Windows.Forms.ToolTip toolTip1;
		private StiStyleBox styleBoxSelect;
		private StiToolButton stiToolButton2;
		public Panel panelConditions;
		private StiGroupLine gbPreview;
		public StiToolButton toolButtonAddLevel;
		public System.Windows.Forms.RadioButton radioButtonOr;
		public System.Windows.Forms.RadioButton radioButtonAnd;
		private System.ComponentModel.IContainer components;

		#endregion

		/// <summary>
		/// InitializeComponent must run first because every later step touches the child controls
		/// it creates.
		/// </summary>
		public StiConditionZoneControl(StiReport report)
		{
			InitializeComponent();

            this.report = report;
            // In the designer the English defaults set in InitializeComponent stay in place.
            if (!DesignMode)
                Localize();
            
            // These settings override the designer values for the style box (ShowNone, ShowStyle
            // and ShowPredefinedStyles are all flipped).
            this.styleBoxSelect.Designer = report.Designer;
            this.styleBoxSelect.ShowNone = false;
            this.styleBoxSelect.ShowStyle = false;
            this.styleBoxSelect.ShowPredefinedStyles = true;

            this.panelConditions.ControlAdded += new ControlEventHandler(this.OnControlsChanged);
            this.panelConditions.ControlRemoved += new ControlEventHandler(this.OnControlsChanged);
            // ControlAdded fires only for later changes, so the initial visibility is computed
            // once here.
            this.UpdateStates();
        }
		
		/// <summary>
		/// The sample label is the only storage, so the getter returns whatever font was last
		/// assigned by any handler.
		/// </summary>
		public Font SelectedFont
		{
			get
			{
				return this.lbAaBbCc.Font;
			}
			set
			{
				this.lbAaBbCc.Font = value;
			}
		}

		public Color SelectedTextColor
		{
			get 
			{
				return this.lbAaBbCc.ForeColor;
			}
			set
			{
                this.lbAaBbCc.ForeColor = value;
		    }
		}

		public Color SelectedBackColor
		{
			get 
			{
				return this.lbAaBbCc.BackColor;
			}
			set
			{
                this.lbAaBbCc.BackColor = value; 
            }
		}

		/// <summary>
		/// Icon-only buttons get localized tooltips instead of text.
		/// </summary>
		private void Localize()
		{
			this.Text = StiLocalization.Get("FormConditions", "title");
			
			this.cbEnabled.Text =			StiLocalization.Get("FormConditions", "ComponentIsEnabled");
			this.tbFont.Text = 				StiLocalization.Get("FormConditions", "ChangeFont");
			this.styleBoxSelect.Text = 		StiLocalization.Get("FormConditions", "SelectStyle");
			this.radioButtonAnd.Text = StiLocalization.Get("Report", "FilterAnd");
            this.radioButtonOr.Text = StiLocalization.Get("Report", "FilterOr");
			this.toolButtonAddLevel.Text = StiLocalization.Get("FormConditions", "AddLevel");

            this.toolTip1.SetToolTip(this.tbFontStyleBold,		StiLocalization.Get("Toolbars","FontStyleBold"));
			this.toolTip1.SetToolTip(this.tbFontStyleItalic,	StiLocalization.Get("Toolbars","FontStyleItalic"));
			this.toolTip1.SetToolTip(this.tbFontStyleUnderline, StiLocalization.Get("Toolbars","FontStyleUnderline"));
			this.toolTip1.SetToolTip(this.tbTextColor,			StiLocalization.Get("PropertyMain","TextColor"));
			this.toolTip1.SetToolTip(this.tbBackColor,			StiLocalization.Get("PropertyMain","BackColor"));

		}

        #region Methods
        #region Methods.WIN
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container holds the ImageList and ToolTip; child controls are released by
            // base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StiConditionZoneControl));
            this.cbEnabled = new System.Windows.Forms.CheckBox();
            this.stiToolButton3 = new Stimulsoft.Controls.StiToolButton();
            this.tbFontStyleBold = new Stimulsoft.Controls.StiToolButton();
            this.ilButtons = new System.Windows.Forms.ImageList(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.lbAaBbCc = new System.Windows.Forms.Label();
            this.tbFontStyleItalic = new Stimulsoft.Controls.StiToolButton();
            this.tbBackColor = new Stimulsoft.Controls.StiColorButton();
            this.tbFontStyleUnderline = new Stimulsoft.Controls.StiToolButton();
            this.stiToolButton5 = new Stimulsoft.Controls.StiToolButton();
            this.tbTextColor = new Stimulsoft.Controls.StiColorButton();
            this.stiToolButton1 = new Stimulsoft.Controls.StiToolButton();
            this.tbFont = new Stimulsoft.Controls.StiToolButton();
            this.fontDialog1 = new System.Windows.Forms.FontDialog();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.styleBoxSelect = new Stimulsoft.Report.Design.Controls.StiStyleBox();
            this.stiToolButton2 = new Stimulsoft.Controls.StiToolButton();
            this.panelConditions = new System.Windows.Forms.Panel();
            this.toolButtonAddLevel = new Stimulsoft.Controls.StiToolButton();
            this.gbPreview = new Stimulsoft.Controls.StiGroupLine();
            this.radioButtonOr = new System.Windows.Forms.RadioButton();
            this.radioButtonAnd = new System.Windows.Forms.RadioButton();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbEnabled
            // 
            this.cbEnabled.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbEnabled.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbEnabled.Location = new System.Drawing.Point(144, 56);
            this.cbEnabled.Name = "cbEnabled";
            this.cbEnabled.Size = new System.Drawing.Size(240, 16);
            this.cbEnabled.TabIndex = 12;
            this.cbEnabled.Text = "Component is Enabled";
            // 
            // stiToolButton3
            // 
            this.stiToolButton3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.stiToolButton3.Draw3DButton = false;
            this.stiToolButton3.DropDownMenu = null;
            this.stiToolButton3.HotDragDrop = false;
            this.stiToolButton3.ImageIndex = 11;
            this.stiToolButton3.Location = new System.Drawing.Point(216, 32);
            this.stiToolButton3.Name = "stiToolButton3";
            this.stiToolButton3.Size = new System.Drawing.Size(8, 22);
            this.stiToolButton3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            this.stiToolButton3.TabIndex = 6;
            // 
            // tbFontStyleBold
            // 
            this.tbFontStyleBold.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.tbFontStyleBold.Draw3DButton = false;
            this.tbFontStyleBold.DropDownMenu = null;
            this.tbFontStyleBold.HotDragDrop = false;
            this.tbFontStyleBold.Image = ((System.Drawing.Image)(resources.GetObject("tbFontStyleBold.Image")));
            this.tbFontStyleBold.ImageIndex = 0;
            this.tbFontStyleBold.ImageList = this.ilButtons;
            this.tbFontStyleBold.Location = new System.Drawing.Point(144, 32);
            this.tbFontStyleBold.Name = "tbFontStyleBold";
            this.tbFontStyleBold.Size = new System.Drawing.Size(22, 22);
            this.tbFontStyleBold.Style = System.Windows.Forms.ToolBarButtonStyle.PushButton;
            this.tbFontStyleBold.TabIndex = 5;
            this.tbFontStyleBold.Click += new System.EventHandler(this.tbFontStyleBold_Click);
            // 
            // ilButtons
            // 
            this.ilButtons.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.ilButtons.ImageSize = new System.Drawing.Size(16, 16);
            this.ilButtons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilButtons.ImageStream")));
            this.ilButtons.TransparentColor = System.Drawing.Color.Magenta;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.panel1.BackColor = Color.White;
            this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                 this.lbAaBbCc});
            this.panel1.DockPadding.All = 1;
            this.panel1.Location = new System.Drawing.Point(8, 32);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(128, 40);
            this.panel1.TabIndex = 1;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // lbAaBbCc
            // 
            this.lbAaBbCc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbAaBbCc.Location = new System.Drawing.Point(1, 1);
            this.lbAaBbCc.Name = "lbAaBbCc";
            this.lbAaBbCc.Size = new System.Drawing.Size(126, 38);
            this.lbAaBbCc.TabIndex = 0;
            this.lbAaBbCc.Text = "AaBbCcYyZz";
            this.lbAaBbCc.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tbFontStyleItalic
            // 
            this.tbFontStyleItalic.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.tbFontStyleItalic.Draw3DButton = false;
            this.tbFontStyleItalic.DropDownMenu = null;
            this.tbFontStyleItalic.HotDragDrop = false;
            this.tbFontStyleItalic.Image = ((System.Drawing.Image)(resources.GetObject("tbFontStyleItalic.Image")));
            this.tbFontStyleItalic.ImageIndex = 1;
            this.tbFontStyleItalic.ImageList = this.ilButtons;
            this.tbFontStyleItalic.Location = new System.Drawing.Point(168, 32);
            this.tbFontStyleItalic.Name = "tbFontStyleItalic";
            this.tbFontStyleItalic.Size = new System.Drawing.Size(22, 22);
            this.tbFontStyleItalic.Style = System.Windows.Forms.ToolBarButtonStyle.PushButton;
            this.tbFontStyleItalic.TabIndex = 6;
            this.tbFontStyleItalic.Click += new System.EventHandler(this.tbFontStyleItalic_Click);
            // 
            // tbBackColor
            // 
            this.tbBackColor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.tbBackColor.Draw3DButton = false;
            this.tbBackColor.DropDownMenu = null;
            this.tbBackColor.ForeColor = System.Drawing.Color.Transparent;
            this.tbBackColor.HotDragDrop = false;
            this.tbBackColor.Image = ((System.Drawing.Image)(resources.GetObject("tbBackColor.Image")));
            this.tbBackColor.ImageIndex = 3;
            this.tbBackColor.ImageList = this.ilButtons;
            this.tbBackColor.Location = new System.Drawing.Point(224, 32);
            this.tbBackColor.Name = "tbBackColor";
            this.tbBackColor.SelectedColor = System.Drawing.Color.Transparent;
            this.tbBackColor.Size = new System.Drawing.Size(32, 22);
            this.tbBackColor.Style = System.Windows.Forms.ToolBarButtonStyle.PushButton;
            this.tbBackColor.TabIndex = 8;
            this.tbBackColor.SelectedIndexChanged += new System.EventHandler(this.tbBackColor_SelectedIndexChanged);
            // 
            // tbFontStyleUnderline
            // 
            this.tbFontStyleUnderline.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.tbFontStyleUnderline.Draw3DButton = false;
            this.tbFontStyleUnderline.DropDownMenu = null;
            this.tbFontStyleUnderline.HotDragDrop = false;
            this.tbFontStyleUnderline.Image = ((System.Drawing.Image)(resources.GetObject("tbFontStyleUnderline.Image")));
            this.tbFontStyleUnderline.ImageIndex = 2;
            this.tbFontStyleUnderline.ImageList = this.ilButtons;
            this.tbFontStyleUnderline.Location = new System.Drawing.Point(192, 32);
            this.tbFontStyleUnderline.Name = "tbFontStyleUnderline";
            this.tbFontStyleUnderline.Size = new System.Drawing.Size(22, 22);
            this.tbFontStyleUnderline.Style = System.Windows.Forms.ToolBarButtonStyle.PushButton;
            this.tbFontStyleUnderline.TabIndex = 7;
            this.tbFontStyleUnderline.Click += new System.EventHandler(this.tbFontStyleUnderline_Click);
            // 
            // stiToolButton5
            // 
            this.stiToolButton5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.stiToolButton5.Draw3DButton = false;
            this.stiToolButton5.DropDownMenu = null;
            this.stiToolButton5.HotDragDrop = false;
            this.stiToolButton5.ImageIndex = 11;
            this.stiToolButton5.Location = new System.Drawing.Point(256, 32);
            this.stiToolButton5.Name = "stiToolButton5";
            this.stiToolButton5.Size = new System.Drawing.Size(8, 22);
            this.stiToolButton5.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            this.stiToolButton5.TabIndex = 6;
            // 
            // tbTextColor
            // 
            this.tbTextColor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.tbTextColor.Draw3DButton = false;
            this.tbTextColor.DropDownMenu = null;
            this.tbTextColor.ForeColor = System.Drawing.Color.Red;
            this.tbTextColor.HotDragDrop = false;
            this.tbTextColor.Image = ((System.Drawing.Image)(resources.GetObject("tbTextColor.Image")));
            this.tbTextColor.ImageIndex = 4;
            this.tbTextColor.ImageList = this.ilButtons;
            this.tbTextColor.Location = new System.Drawing.Point(264, 32);
            this.tbTextColor.Name = "tbTextColor";
            this.tbTextColor.SelectedColor = System.Drawing.Color.Transparent;
            this.tbTextColor.Size = new System.Drawing.Size(32, 22);
            this.tbTextColor.Style = System.Windows.Forms.ToolBarButtonStyle.PushButton;
            this.tbTextColor.TabIndex = 9;
            this.tbTextColor.SelectedIndexChanged += new System.EventHandler(this.tbTextColor_SelectedIndexChanged);
            // 
            // stiToolButton1
            // 
            this.stiToolButton1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.stiToolButton1.Draw3DButton = false;
            this.stiToolButton1.DropDownMenu = null;
            this.stiToolButton1.HotDragDrop = false;
            this.stiToolButton1.ImageIndex = 11;
            this.stiToolButton1.Location = new System.Drawing.Point(296, 32);
            this.stiToolButton1.Name = "stiToolButton1";
            this.stiToolButton1.Size = new System.Drawing.Size(8, 22);
            this.stiToolButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            this.stiToolButton1.TabIndex = 33;
            // 
            // tbFont
            // 
            this.tbFont.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.tbFont.Draw3DButton = false;
            this.tbFont.DropDownMenu = null;
            this.tbFont.HotDragDrop = false;
            this.tbFont.Location = new System.Drawing.Point(304, 32);
            this.tbFont.Name = "tbFont";
            this.tbFont.Size = new System.Drawing.Size(104, 22);
            this.tbFont.TabIndex = 10;
            this.tbFont.Text = "Change Font";
            this.tbFont.Click += new System.EventHandler(this.tbFont_Click);
            // 
            // styleBoxSelect
            // 
            this.styleBoxSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.styleBoxSelect.Draw3DButton = false;
            this.styleBoxSelect.DropDownMenu = null;
            this.styleBoxSelect.HotDragDrop = false;
            this.styleBoxSelect.Location = new System.Drawing.Point(416, 32);
            this.styleBoxSelect.Name = "styleBoxSelect";
            this.styleBoxSelect.SelectedStyle = null;
            this.styleBoxSelect.ShowNone = true;
            this.styleBoxSelect.ShowPredefinedStyles = false;
            this.styleBoxSelect.ShowStyle = true;
            this.styleBoxSelect.Size = new System.Drawing.Size(104, 23);
            this.styleBoxSelect.Style = System.Windows.Forms.ToolBarButtonStyle.PushButton;
            this.styleBoxSelect.TabIndex = 11;
            this.styleBoxSelect.Text = "Select Style";
            this.styleBoxSelect.SelectedIndexChanged += new System.EventHandler(this.styleBoxSelect_SelectedIndexChanged);
            // 
            // stiToolButton2
            // 
            this.stiToolButton2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.stiToolButton2.Draw3DButton = false;
            this.stiToolButton2.DropDownMenu = null;
            this.stiToolButton2.HotDragDrop = false;
            this.stiToolButton2.ImageIndex = 11;
            this.stiToolButton2.Location = new System.Drawing.Point(408, 32);
            this.stiToolButton2.Name = "stiToolButton2";
            this.stiToolButton2.Size = new System.Drawing.Size(8, 22);
            this.stiToolButton2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            this.stiToolButton2.TabIndex = 35;
            // 
            // panelConditions
            // 
            this.panelConditions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.panelConditions.Location = new System.Drawing.Point(4, 32);
            this.panelConditions.Name = "panelConditions";
            this.panelConditions.Size = new System.Drawing.Size(520, 0);
            this.panelConditions.TabIndex = 4;
            // 
            // toolButtonAddLevel
            // 
            this.toolButtonAddLevel.Draw3DButton = false;
            this.toolButtonAddLevel.DropDownMenu = null;
            this.toolButtonAddLevel.HotDragDrop = false;
            this.toolButtonAddLevel.Location = new System.Drawing.Point(8, 4);
            this.toolButtonAddLevel.Name = "toolButtonAddLevel";
            this.toolButtonAddLevel.Size = new System.Drawing.Size(128, 23);
            this.toolButtonAddLevel.TabIndex = 0;
            this.toolButtonAddLevel.Text = "Add Level";
            // 
            // gbPreview
            // 
            this.gbPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.gbPreview.BackColor = Color.Transparent;
            this.gbPreview.Location = new System.Drawing.Point(8, 28);
            this.gbPreview.Name = "gbPreview";
            this.gbPreview.Size = new System.Drawing.Size(512, 4);
            this.gbPreview.TabIndex = 3;
            // 
            // radioButtonOr
            // 
            this.radioButtonOr.Location = new System.Drawing.Point(216, 8);
            this.radioButtonOr.Name = "radioButtonOr";
            this.radioButtonOr.Size = new System.Drawing.Size(64, 16);
            this.radioButtonOr.TabIndex = 2;
            this.radioButtonOr.Text = "Or";
            this.radioButtonOr.Visible = false;
            // 
            // radioButtonAnd
            // 
            this.radioButtonAnd.Checked = true;
            this.radioButtonAnd.Location = new System.Drawing.Point(144, 8);
            this.radioButtonAnd.Name = "radioButtonAnd";
            this.radioButtonAnd.Size = new System.Drawing.Size(64, 16);
            this.radioButtonAnd.TabIndex = 1;
            this.radioButtonAnd.TabStop = true;
            this.radioButtonAnd.Text = "And";
            this.radioButtonAnd.Visible = false;
            // 
            // StiConditionZoneControl
            // 
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.radioButtonOr,
                                                                          this.radioButtonAnd,
                                                                          this.gbPreview,
                                                                          this.toolButtonAddLevel,
                                                                          this.panelConditions,
                                                                          this.stiToolButton2,
                                                                          this.styleBoxSelect,
                                                                          this.stiToolButton1,
                                                                          this.stiToolButton3,
                                                                          this.tbFontStyleBold,
                                                                          this.tbFontStyleUnderline,
                                                                          this.panel1,
                                                                          this.cbEnabled,
                                                                          this.stiToolButton5,
                                                                          this.tbTextColor,
                                                                          this.tbBackColor,
                                                                          this.tbFontStyleItalic,
                                                                          this.tbFont});
            this.Name = "StiConditionZoneControl";
            this.Size = new System.Drawing.Size(528, 80);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private void tbFontStyleBold_Click(object sender, System.EventArgs e)
        {
            // Pushed is read inside Click, so it already reflects the toggled state. For example,
            // with Bold|Italic (1|2 = 3), releasing Bold subtracts 1 and leaves Italic (2).
            FontStyle fontStyle = this.SelectedFont.Style;
            if (tbFontStyleBold.Pushed) 
                fontStyle = fontStyle | FontStyle.Bold;
            else
                fontStyle -= FontStyle.Bold;

            // The new Font copies family and size from the current one and changes only the style.
            this.SelectedFont = new Font(this.SelectedFont, fontStyle);
        }

        private void tbFontStyleItalic_Click(object sender, System.EventArgs e)
        {
            // Same pattern as bold, toggling only the Italic bit.
            FontStyle fontStyle = this.SelectedFont.Style;
            if (tbFontStyleItalic.Pushed) 
                fontStyle = fontStyle | FontStyle.Italic;
            else
                fontStyle -= FontStyle.Italic;

            this.SelectedFont = new Font(this.SelectedFont, fontStyle);
        }

        private void tbFontStyleUnderline_Click(object sender, System.EventArgs e)
        {
            // Same pattern as bold, toggling only the Underline bit.
            FontStyle fontStyle = this.SelectedFont.Style;
            if (tbFontStyleUnderline.Pushed)
                fontStyle = fontStyle | FontStyle.Underline;
            else
                fontStyle -= FontStyle.Underline;

            this.SelectedFont = new Font(this.SelectedFont, fontStyle);
        }

        private void tbBackColor_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Only the preview changes; the button keeps its own selected color.
            this.SelectedBackColor = tbBackColor.SelectedColor;
        }

        private void tbTextColor_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.SelectedTextColor = tbTextColor.SelectedColor;
        }

        /// <summary>
        /// Seeding the dialog with the preview font and color makes it open on the current state.
        /// </summary>
        private void tbFont_Click(object sender, System.EventArgs e)
        {
            fontDialog1.Font = this.SelectedFont;
            fontDialog1.Color = this.SelectedTextColor;

            if(fontDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Going through AssignFont keeps the style buttons in step with the chosen font;
                // on Cancel nothing changes.
                AssignFont(fontDialog1.Font);
                this.SelectedTextColor = fontDialog1.Color;
            }
        }

        /// <summary>
        /// Mirrors each style bit onto its button so later clicks start from the right state. For
        /// example, Bold|Underline (1|4 = 5) pushes Bold (5&amp;1 = 1) and Underline (5&amp;4 = 4),
        /// and releases Italic (5&amp;2 = 0).
        /// </summary>
        private void AssignFont(Font font)
        {
            this.SelectedFont = font;

            tbFontStyleBold.Pushed = (font.Style & FontStyle.Bold)>0;
            tbFontStyleItalic.Pushed = (font.Style & FontStyle.Italic)>0;
            tbFontStyleUnderline.Pushed = (font.Style & FontStyle.Underline)>0;
        }

        private void gbPreview_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {		
            this.Focus();
        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {
            // Width - 1 and Height - 1 keep the one-pixel border inside the panel, because
            // DrawRectangle covers one pixel past the given size. DockPadding of 1 keeps the label
            // off the border.
            e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, this.panel1.Width - 1, this.panel1.Height - 1);
        }

        private void styleBoxSelect_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // When no style is selected, the preview is left unchanged.
            if (styleBoxSelect.SelectedStyle != null)
            {
                StiStyle style = styleBoxSelect.SelectedStyle;

                AssignFont(style.Font);
                // Each brush is reduced to a single color for the preview.
                this.SelectedTextColor = StiBrush.ToColor(style.TextBrush);
                this.SelectedBackColor = StiBrush.ToColor(style.Brush);

                // Writing the colors back makes the color buttons show the style's colors.
                tbTextColor.SelectedColor = this.SelectedTextColor;
                tbBackColor.SelectedColor = this.SelectedBackColor;
            }
        }

        private void OnControlsChanged(object sender, ControlEventArgs e)
        {
            this.UpdateStates();
        }
        #endregion

        public void UpdateStates()
        {
            // For example, two rows give Count 2, so And/Or is shown; with one row or none it is
            // hidden.
            this.radioButtonAnd.Visible = this.radioButtonOr.Visible = (this.panelConditions.Controls.Count > 1);

            // The loop casts every child of panelConditions to StiConditionItemZoneControl, so any
            // other kind of child would throw an InvalidCastException.
            foreach (StiConditionItemZoneControl control in panelConditions.Controls)
            {
                control.toolButtonRemoveLevel.Visible = (this.panelConditions.Controls.Count > 1);
            }
        }
        #endregion
    }
}
