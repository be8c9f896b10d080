/*
 * Edits the highlight condition of one given text component, or of every text component in the
 * current page's selection. The constructor collects the targets and keeps a clone of each one's
 * condition. Build shows the first clone in the controls. Each later control change calls
 * SaveSettings, which writes only that one setting into every clone. Nothing reaches the
 * components until Ok copies the clones back, so Cancel discards the edits. Closing the form
 * stores its layout and the dictionary splitter width.
 */
namespace Stimulsoft.Report.Design.Editors
{
	public class StiHighlightConditionEditorForm : System.Windows.Forms.Form
	{
		#region StiHighlightConditionEditorForm override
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
		#endregion
		#region InitializeComponent
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StiHighlightConditionEditorForm));
			this.btCancel = new Stimulsoft.Controls.StiButton();
			this.btOk = new Stimulsoft.Controls.StiButton();
			this.ilTool = new System.Windows.Forms.ImageList(this.components);
			this.CodeEditor = new Stimulsoft.Report.Implementation.StiCodeEditor();
			this.lbColor = new System.Windows.Forms.Label();
			this.lbFont = new System.Windows.Forms.Label();
			this.lbBackground = new System.Windows.Forms.Label();
			this.gbCondition = new Stimulsoft.Controls.StiGroupBox();
			this.glButtons = new Stimulsoft.Controls.StiGroupLine();
			this.fdHighlightFont = new System.Windows.Forms.FontDialog();
			this.btFont = new Stimulsoft.Report.Design.Controls.StiButtonText();
			this.cbBackground = new Stimulsoft.Controls.StiColorBox();
			this.gbSettings = new Stimulsoft.Controls.StiGroupBox();
			this.cbColor = new Stimulsoft.Controls.StiColorBox();
			this.gbCondition.SuspendLayout();
			this.glButtons.SuspendLayout();
			this.gbSettings.SuspendLayout();
			this.SuspendLayout();
			// 
			// btCancel
			// 
			this.btCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btCancel.Location = new System.Drawing.Point(348, 8);
			this.btCancel.Name = "btCancel";
			this.btCancel.TabIndex = 1;
			this.btCancel.Text = "Cancel";
			// 
			// btOk
			// 
			this.btOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btOk.Location = new System.Drawing.Point(268, 8);
			this.btOk.Name = "btOk";
			this.btOk.TabIndex = 0;
			this.btOk.Text = "Ok";
			this.btOk.Click += new System.EventHandler(this.btOk_Click);
			// 
			// ilTool
			// 
			this.ilTool.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			this.ilTool.ImageSize = new System.Drawing.Size(16, 16);
			this.ilTool.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilTool.ImageStream")));
			this.ilTool.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// CodeEditor
			// 
			this.CodeEditor.AllowOutlining = false;
			this.CodeEditor.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.CodeEditor.DockPadding.All = 1;
			this.CodeEditor.Location = new System.Drawing.Point(8, 16);
			this.CodeEditor.Name = "CodeEditor";
			this.CodeEditor.ReplaceMode = false;
			this.CodeEditor.ShowLineNumbersInEditor = false;
			this.CodeEditor.Size = new System.Drawing.Size(408, 184);
			this.CodeEditor.TabIndex = 0;
			// 
			// lbColor
			// 
			this.lbColor.Location = new System.Drawing.Point(8, 40);
			this.lbColor.Name = "lbColor";
			this.lbColor.Size = new System.Drawing.Size(112, 20);
			this.lbColor.TabIndex = 4;
			this.lbColor.Text = "Color";
			this.lbColor.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lbFont
			// 
			this.lbFont.Location = new System.Drawing.Point(8, 16);
			this.lbFont.Name = "lbFont";
			this.lbFont.Size = new System.Drawing.Size(112, 20);
			this.lbFont.TabIndex = 3;
			this.lbFont.Text = "Font";
			this.lbFont.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lbBackground
			// 
			this.lbBackground.Cursor = System.Windows.Forms.Cursors.Default;
			this.lbBackground.Location = new System.Drawing.Point(8, 64);
			this.lbBackground.Name = "lbBackground";
			this.lbBackground.Size = new System.Drawing.Size(112, 20);
			this.lbBackground.TabIndex = 5;
			this.lbBackground.Text = "Background";
			this.lbBackground.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// gbCondition
			// 
			this.gbCondition.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.gbCondition.Controls.AddRange(new System.Windows.Forms.Control[] {
																					  this.CodeEditor});
			this.gbCondition.Location = new System.Drawing.Point(4, 0);
			this.gbCondition.Name = "gbCondition";
			this.gbCondition.ResHeight = 0;
			this.gbCondition.Size = new System.Drawing.Size(424, 208);
			this.gbCondition.TabIndex = 1;
			this.gbCondition.Text = "Condition";
			// 
			// glButtons
			// 
			this.glButtons.BackColor = System.Drawing.SystemColors.Control;
			this.glButtons.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.btOk,
																					this.btCancel});
			this.glButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.glButtons.Location = new System.Drawing.Point(0, 309);
			this.glButtons.Name = "glButtons";
			this.glButtons.Size = new System.Drawing.Size(432, 40);
			this.glButtons.TabIndex = 3;
			// 
			// btFont
			// 
			this.btFont.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Top) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.btFont.BackColor = System.Drawing.SystemColors.Window;
			this.btFont.ButtonIcon = ((System.Drawing.Icon)(resources.GetObject("btFont.ButtonIcon")));
			this.btFont.Location = new System.Drawing.Point(120, 16);
			this.btFont.Name = "btFont";
			this.btFont.Size = new System.Drawing.Size(292, 20);
			this.btFont.TabIndex = 0;
			this.btFont.ButtonClick += new System.EventHandler(this.btFont_ButtonClick);
			// 
			// cbBackground
			// 
			this.cbBackground.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Top) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cbBackground.BackColor = System.Drawing.SystemColors.Window;
			this.cbBackground.Location = new System.Drawing.Point(120, 64);
			this.cbBackground.Name = "cbBackground";
			this.cbBackground.SelectedColor = System.Drawing.Color.Transparent;
			this.cbBackground.Size = new System.Drawing.Size(244, 20);
			this.cbBackground.TabIndex = 2;
			this.cbBackground.SelectedIndexChanged += new System.EventHandler(this.cbBackground_SelectedIndexChanged);
			// 
			// gbSettings
			// 
			this.gbSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.gbSettings.Controls.AddRange(new System.Windows.Forms.Control[] {
																					 this.cbColor,
																					 this.cbBackground,
																					 this.lbBackground,
																					 this.lbColor,
																					 this.lbFont,
																					 this.btFont});
			this.gbSettings.Location = new System.Drawing.Point(4, 208);
			this.gbSettings.Name = "gbSettings";
			this.gbSettings.ResHeight = 0;
			this.gbSettings.Size = new System.Drawing.Size(424, 96);
			this.gbSettings.TabIndex = 2;
			this.gbSettings.Text = "Settings";
			// 
			// cbColor
			// 
			this.cbColor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Top) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cbColor.BackColor = System.Drawing.SystemColors.Window;
			this.cbColor.Location = new System.Drawing.Point(120, 40);
			this.cbColor.Name = "cbColor";
			this.cbColor.SelectedColor = System.Drawing.Color.Transparent;
			this.cbColor.Size = new System.Drawing.Size(244, 20);
			this.cbColor.TabIndex = 1;
			this.cbColor.SelectedIndexChanged += new System.EventHandler(this.cbColor_SelectedIndexChanged);
			// 
			// StiHighlightConditionEditorForm
			// 
			this.AcceptButton = this.btOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btCancel;
			this.ClientSize = new System.Drawing.Size(432, 349);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.gbSettings,
																		  this.glButtons,
																		  this.gbCondition});
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "StiHighlightConditionEditorForm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "StiHighlightConditionEditorForm";
			this.Closed += new System.EventHandler(this.StiHighlightConditionEditorForm_Closed);
			this.Activated += new System.EventHandler(this.StiHighlightConditionEditorForm_Activated);
			this.gbCondition.ResumeLayout(false);
			this.glButtons.ResumeLayout(false);
			this.gbSettings.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private Stimulsoft.Controls.StiButton btCancel;
		private Stimulsoft.Controls.StiButton btOk;
		private Stimulsoft.Controls.StiGroupLine glButtons;
		private System.Windows.Forms.ImageList ilTool;
		private System.Windows.Forms.FontDialog fdHighlightFont;
		private Stimulsoft.Report.Design.Controls.StiButtonText btFont;
		private Stimulsoft.Controls.StiGroupBox gbSettings;
		private System.Windows.Forms.Label lbColor;
		private System.Windows.Forms.Label lbBackground;
		private System.Windows.Forms.Label lbFont;
		private Stimulsoft.Report.Implementation.StiCodeEditor CodeEditor;
		private Stimulsoft.Controls.StiGroupBox gbCondition;

		private Stimulsoft.Controls.StiColorBox cbBackground;
		private Stimulsoft.Controls.StiColorBox cbColor;

		public StiHighlightConditionEditorForm(Stimulsoft.Report.StiReport report, 
			Stimulsoft.Report.Components.StiSimpleText text)
		{
			// Must run first, because every step below uses the controls it creates.
			this.InitializeComponent();
			// This local hides the designer's components field; Dispose still works on the field.
			Stimulsoft.Report.Components.StiComponentsCollection components = null;
			// With no text passed in, the targets are the selected components of the current page;
			// otherwise the only target is text, wrapped in a new collection.
			if (text == null)
				components = report.GetCurrentPage().GetSelectedComponents();
			else
			{
				components = new Stimulsoft.Report.Components.StiComponentsCollection(null);
				components.Add(text);
			}

			// Components that are not StiSimpleText are skipped. The two lists grow together, so
			// entry i of selectedComps owns entry i of editedComps.
			foreach (Stimulsoft.Report.Components.StiComponent comp in components)
			{
				var st = comp as Stimulsoft.Report.Components.StiSimpleText;
				if (st != null)
				{
					this.selectedComps.Add(comp);
					// A clone, so edits stay off the component until Ok is pressed.
					this.editedComps.Add(st.HighlightCondition.Clone());
				}
			}
			this.CodeEditor.Init(report, Stimulsoft.Report.Dialogs.StiCodeEditorMode.EditorCode);
			this.Localize();
			Stimulsoft.Base.Design.StiFormsConfig.Load(this, "StiHighlightConditionEditorForm");

			// A stored value of -1 leaves the dictionary width as it is.
			int spl = Stimulsoft.Base.Design.StiFormsConfig.GetSplitter("StiHighlightConditionEditorForm", "Spl");
			if (spl != -1 && this.CodeEditor.DictionaryControl != null) this.CodeEditor.DictionaryControl.Width = spl;

			// Hooked before Build, which sets the editor text under Lock so that this handler
			// writes nothing back.
			this.CodeEditor.Editor.TextChanged += new System.EventHandler(this.Editor_TextChanged);
			this.Build();
		}

		/// <summary>
		/// Localized form
		/// </summary>
		private void Localize()
		{
			this.Text = Stimulsoft.Base.Localization.StiLocalization.FormTitles.HighlightConditionForm;
			this.lbBackground.Text = Stimulsoft.Base.Localization.StiLocalization.Report.LabelBackground;
			this.lbFont.Text = Stimulsoft.Base.Localization.StiLocalization.Report.LabelFontName;
			this.lbColor.Text = Stimulsoft.Base.Localization.StiLocalization.Report.LabelColor;
			this.gbCondition.Text = Stimulsoft.Base.Localization.StiLocalization.PropertyMain.Condition;
			this.gbSettings.Text = Stimulsoft.Base.Localization.StiLocalization.Export.Settings;
			this.btOk.Text = Stimulsoft.Base.Localization.StiLocalization.Buttons.Ok;
			this.btCancel.Text = Stimulsoft.Base.Localization.StiLocalization.Buttons.Cancel;
		}

		#region Properties
		private System.Drawing.Font selectedFont = null;
		/// <summary>
		/// Setting the font also shows its name on btFont.
		/// </summary>
		public System.Drawing.Font SelectedFont
		{
			get
			{
				return this.selectedFont;
			}
			set
			{
				this.selectedFont = value;
				this.btFont.Text = selectedFont.Name;
			}
		}
		#endregion

		/// <summary>
		/// True only while Build fills the controls, so change events fired by that filling don't
		/// call SaveSettings.
		/// </summary>
		private bool Lock = false;

		private System.Collections.ArrayList selectedComps = new System.Collections.ArrayList();
		private System.Collections.ArrayList editedComps = new System.Collections.ArrayList();

		private void StiHighlightConditionEditorForm_Activated(object sender, System.EventArgs e)
		{
			this.CodeEditor.Focus();
		}

		/// <summary>
		/// Pairs components and clones by position. For example, with three text components
		/// selected, the first gets editedComps[0], the second editedComps[1], and so on.
		/// </summary>
		private void btOk_Click(object sender, System.EventArgs e)
		{
			int index = 0;
			foreach (Stimulsoft.Report.Components.StiSimpleText str in this.selectedComps)
			{
				str.HighlightCondition = this.editedComps[index++] as Stimulsoft.Report.Components.StiHighlightCondition;
			}
			this.Close();
		}

		private void StiHighlightConditionEditorForm_Closed(object sender, System.EventArgs e)
		{
			Stimulsoft.Base.Design.StiFormsConfig.Save(this, "StiHighlightConditionEditorForm");
			if (this.CodeEditor.DictionaryControl != null)
			{
				Stimulsoft.Base.Design.StiFormsConfig.SetSplitter("StiHighlightConditionEditorForm", "Spl", this.CodeEditor.DictionaryControl.Width);

				// Keeps the dictionary tree's expanded nodes for the next time the editor opens.
				Stimulsoft.Report.Implementation.StiCodeEditor.NodesMemoryForEditor.SaveExpNodes(this.CodeEditor.DictionaryControl.tvData);
			}
		}

		private void btFont_ButtonClick(object sender, System.EventArgs e)
		{
			// The dialog opens with the current font so the user starts from it.
			this.fdHighlightFont.Font = this.SelectedFont;
			if (this.fdHighlightFont.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				this.SelectedFont = this.fdHighlightFont.Font;
				this.SaveSettings(false, true, false, false);
			}
		}

		private void Build()
		{
			// With no text components found, the controls keep their designer defaults.
			if (this.editedComps.Count > 0)
			{
				this.Lock = true;
				// Only the first clone is shown. With several components selected, changing one
				// field copies it to all of them, while the other fields keep each component's own
				// value.
				Stimulsoft.Report.Components.StiHighlightCondition condition = this.editedComps[0] as Stimulsoft.Report.Components.StiHighlightCondition;
				this.CodeEditor.Editor.Text = condition.Condition;
				this.CodeEditor.Editor.Refresh();
				this.SelectedFont = condition.Font;
				this.cbBackground.SelectedColor = Stimulsoft.Base.Drawing.StiBrush.ToColor(condition.Brush);
				this.cbColor.SelectedColor = Stimulsoft.Base.Drawing.StiBrush.ToColor(condition.TextBrush);
				this.Lock = false;
			}
		}

		/// <summary>
		/// Each flag picks one setting to copy from the controls into every clone. The callers each
		/// pass exactly one flag as true.
		/// </summary>
		private void SaveSettings(bool condition, bool font, bool color, bool background)
		{
			if (!this.Lock)
			{
				int index = 0;
				foreach (Stimulsoft.Report.Components.StiHighlightCondition cond in this.editedComps)
				{
					if (condition)
						cond.Condition = this.CodeEditor.Editor.Text;

					if (font)
						cond.Font = this.SelectedFont;

					// A chosen color becomes a new solid brush, so each clone gets its own brush
					// instance.
					if (color)
						cond.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(this.cbColor.SelectedColor);

					if (background)
						cond.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(this.cbBackground.SelectedColor);

					index++;
				}
			}
		}

		private void cbColor_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.SaveSettings(false, false, true, false);
		}

		private void cbBackground_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.SaveSettings(false, false, false, true);
		}

		private void Editor_TextChanged(object sender, System.EventArgs e)
		{
			this.SaveSettings(true, false, false, false);
		}
	}
}
