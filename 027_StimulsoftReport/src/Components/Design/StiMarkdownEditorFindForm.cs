/*
 * Runs a Find / Replace dialog over a Markdown text box, searching its text either as plain text
 * through the box's own Find with match-case, whole-word and reverse flags, or as a .NET regular
 * expression built from the same check boxes. DoFindNext starts just past the current selection or
 * the last hit, wraps once to the other end, and selects the match it finds. DoReplace swaps the
 * selection only if it already matches, then searches on; DoReplaceAll walks forward from the
 * start of the text. The shared field lastFoundIndex carries the last hit between searches, and
 * Replace, Replace All and edits to the Find text reset it to -1.
 */
using System;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win;
using Stimulsoft.Report.Design.Controls;

namespace Stimulsoft.Report.Components.Design
{
	// The form's check boxes are the controls', not the report component of that name in Stimulsoft.Report.Components.
	using StiCheckBox = Stimulsoft.Controls.StiCheckBox;

	#region StiMarkdownEditorFindForm
	/// <summary>
	/// Find / Replace dialog for the Markdown editor: a Find row, a Replace row,
	/// 4 checkboxes and a button row, with Find Next / Replace /
	/// Replace All operating on an embedded
	/// <see cref="StiMarkdownTextBox"/>.
	/// </summary>
	internal sealed class StiMarkdownEditorFindForm : StiForm
	{
		#region Fields
		/// <summary>
		/// Set only by the editor constructor; the parameterless one leaves it null, which OnShown
		/// allows for.
		/// </summary>
		private readonly StiMarkdownTextBox editor;
		private System.ComponentModel.IContainer components = null;
		private StiLabel labelFindWhat;
		private StiLabel labelReplaceWith;
		private StiComboBox comboBoxFindWhat;
		private StiComboBox comboBoxReplaceWith;
		private StiCheckBox checkBoxMatchCase;
		private StiCheckBox checkBoxMatchWholeWord;
		private StiCheckBox checkBoxSearchUp;
		private StiCheckBox checkBoxUseRegularExpressions;
		private StiButton buttonFindNext;
		private StiButton buttonReplace;
		private StiButton buttonReplaceAll;
		private StiButtonPanel stiGroupLine1;
		private StiToolButton separatorButtons;
		private StiToolButton stiToolButton1;
		/// <summary>
		/// Start of the match DoFindNext last selected, or -1 when the next search must begin from
		/// the editor's selection instead.
		/// </summary>
		private int lastFoundIndex = -1;
		#endregion

		#region Ctor
		public StiMarkdownEditorFindForm()
		{
			InitializeComponent();

			this.DoubleBuffered = true;
			Localize();
		}

		/// <summary>
		/// Chains to this() so the controls exist and are localized before the editor is attached.
		/// </summary>
		public StiMarkdownEditorFindForm(StiMarkdownTextBox editor) : this()
		{
			this.editor = editor;
		}
		#endregion

		#region Methods
		private void Localize()
		{
			this.Text = Loc.GetCleaned("Editor", "Find");
			labelFindWhat.Text = Loc.GetCleaned("Editor", "FindWhat");
			labelReplaceWith.Text = Loc.GetCleaned("Editor", "ReplaceWith");

			checkBoxMatchCase.Text = Loc.GetCleaned("Editor", "MatchCase");
			checkBoxMatchWholeWord.Text = Loc.GetCleaned("Editor", "MatchWholeWord");
			checkBoxSearchUp.Text = Loc.GetCleaned("Editor", "SearchUp");
			checkBoxUseRegularExpressions.Text = Loc.GetCleaned("Editor", "UseRegularExpressions");

			buttonFindNext.Text = Loc.GetCleaned("Editor", "FindNext");
			buttonReplace.Text = Loc.GetCleaned("Editor", "Replace");
			buttonReplaceAll.Text = Loc.GetCleaned("Editor", "ReplaceAll");
		}

		/// <summary>
		/// Returns the active RichTextBoxFinds mask derived from the Match Case,
		/// Whole Word and Search Up checkboxes. Regular‑expression mode is
		/// handled separately in <see cref="FindIndex"/>.
		/// </summary>
		private RichTextBoxFinds CurrentFindOptions()
		{
			RichTextBoxFinds options = RichTextBoxFinds.None;
			if (checkBoxMatchCase.Checked) options |= RichTextBoxFinds.MatchCase;
			if (checkBoxMatchWholeWord.Checked) options |= RichTextBoxFinds.WholeWord;
			if (checkBoxSearchUp.Checked) options |= RichTextBoxFinds.Reverse;
			return options;
		}

		/// <summary>
		/// In regex mode the match must start at the selection and cover exactly it: with "aaa" in
		/// the text and its first "aa" selected, "a+" matches all three characters and so returns
		/// false. A pattern that does not parse also returns false.
		/// </summary>
		private bool SelectionMatchesNeedle(string needle)
		{
			if (checkBoxUseRegularExpressions.Checked)
			{
				try
				{
					Match rm = new Regex(needle, checkBoxMatchCase.Checked ? RegexOptions.None : RegexOptions.IgnoreCase)
						.Match(editor.Text, editor.SelectionStart);
					return rm.Success && rm.Index == editor.SelectionStart && rm.Length == editor.SelectionLength;
				}
				catch { return false; }
			}
			// Plain mode checks the length first, then compares ordinally, ignoring case unless
			// Match Case is on.
			if (editor.SelectionLength != needle.Length) return false;
			StringComparison cmp = checkBoxMatchCase.Checked
				? StringComparison.Ordinal
				: StringComparison.OrdinalIgnoreCase;
			return string.Equals(editor.SelectedText, needle, cmp);
		}

		/// <summary>
		/// Returns the start of the next hit or -1, also -1 for a pattern that does not parse.
		/// Backward searches cover only the text before startFrom: the regex runs RightToLeft over
		/// [0, startFrom), and plain mode passes that range with the Reverse flag.
		/// </summary>
		private int FindIndex(string needle, int startFrom, bool reverse)
		{
			if (checkBoxUseRegularExpressions.Checked)
			{
				RegexOptions rxOpts = RegexOptions.None;
				if (!checkBoxMatchCase.Checked) rxOpts |= RegexOptions.IgnoreCase;
				if (reverse) rxOpts |= RegexOptions.RightToLeft;

				Regex rx;
				try { rx = new Regex(needle, rxOpts); }
				catch { return -1; }

				Match m = reverse
					? rx.Match(editor.Text, 0, startFrom)
					: rx.Match(editor.Text, startFrom);
				return m.Success ? m.Index : -1;
			}

			RichTextBoxFinds opts = CurrentFindOptions();
			return reverse
				? editor.Find(needle, 0, startFrom, opts)
				: editor.Find(needle, startFrom, opts & ~RichTextBoxFinds.Reverse);
		}

		/// <summary>
		/// Plain mode returns the needle's length. Regex mode re-runs the pattern at index to get
		/// the real length, so "a+" on "aaaa" gives 4, not 2. It falls back to the needle's length
		/// if no match starts there.
		/// </summary>
		private int FindLength(string needle, int index)
		{
			if (index < 0) return 0;
			if (!checkBoxUseRegularExpressions.Checked) return needle.Length;

			RegexOptions rxOpts = checkBoxMatchCase.Checked ? RegexOptions.None : RegexOptions.IgnoreCase;
			try
			{
				Regex rx = new Regex(needle, rxOpts);
				Match m = rx.Match(editor.Text, index);
				return (m.Success && m.Index == index) ? m.Length : needle.Length;
			}
			catch { return needle.Length; }
		}

		private void DoFindNext()
		{
			string needle = comboBoxFindWhat.Text;
			if (string.IsNullOrEmpty(needle)) return;

			bool reverse = checkBoxSearchUp.Checked;

			int startFrom;
			// With no earlier hit, a forward search skips one character when text is selected so
			// the selected hit is not found again: a selection at 5 of length 3 starts at 6. A
			// backward search starts one before the selection.
			if (lastFoundIndex < 0)
			{
				startFrom = reverse
					? Math.Max(0, editor.SelectionStart - 1)
					: Math.Max(0, editor.SelectionStart + (editor.SelectionLength > 0 ? 1 : 0));
			}
			else
			{
				// After a hit, forward moves past the whole match, at least one character so empty
				// regex matches advance: a hit at 10 of length 4 resumes at 14.
				startFrom = reverse
					? Math.Max(0, lastFoundIndex - 1)
					: lastFoundIndex + Math.Max(1, FindLength(needle, lastFoundIndex));
			}

			// A start beyond the text skips straight to the wrap.
			int index = startFrom > editor.TextLength ? -1 : FindIndex(needle, startFrom, reverse);
			if (index < 0)
			{
				// Wraps only once, so a second miss means the text holds no match.
				int wrapStart = reverse ? editor.TextLength : 0;
				index = FindIndex(needle, wrapStart, reverse);
			}

			if (index < 0)
			{
				ShowNotFound(needle);
				lastFoundIndex = -1;
				return;
			}

			lastFoundIndex = index;
			editor.Select(index, FindLength(needle, index));
			editor.ScrollToCaret();
		}

		private void DoReplace()
		{
			string needle = comboBoxFindWhat.Text;
			if (string.IsNullOrEmpty(needle)) return;

			// A first click on Replace only finds; the text changes only when the selection is
			// already a hit. Resetting lastFoundIndex makes the next search start from the
			// selection after the edit.
			if (SelectionMatchesNeedle(needle))
			{
				string replacement = comboBoxReplaceWith.Text ?? string.Empty;
				editor.SelectedText = replacement;
				lastFoundIndex = -1;
			}

			DoFindNext();
		}

		private void DoReplaceAll()
		{
			string needle = comboBoxFindWhat.Text;
			if (string.IsNullOrEmpty(needle)) return;

			string replacement = comboBoxReplaceWith.Text ?? string.Empty;

			int count = 0;
			int savedSelStart = editor.SelectionStart;
			// Always scans forward from the start, whatever Search Up says.
			int searchFrom = 0;

			editor.SuspendLayout();
			try
			{
				while (true)
				{
					int idx = FindIndex(needle, searchFrom, false);
					if (idx < 0) break;

					int len = FindLength(needle, idx);
					editor.Select(idx, len);
					editor.SelectedText = replacement;

					// Resumes after the inserted text so a replacement that contains the needle is
					// not matched again: a hit at 4 replaced by "xy" resumes at 6.
					searchFrom = idx + replacement.Length;
					count++;
					// An empty match replaced by empty text would repeat in place forever.
					if (len == 0 && replacement.Length == 0) break;
					// An empty match moves the search one character on, so it is not found again.
					if (len == 0) searchFrom++;
					if (searchFrom > editor.TextLength) break;
				}
			}
			finally
			{
				// The caret is clamped because replacements may have shortened the text.
				editor.SelectionStart = Math.Min(savedSelStart, editor.TextLength);
				editor.SelectionLength = 0;
				editor.ResumeLayout();
				lastFoundIndex = -1;
			}

			if (count == 0) ShowNotFound(needle);
		}

		private void ShowNotFound(string needle)
		{
			MessageBox.Show(
				this,
				string.Format(Loc.Get("DesignerFx", "TextNotFound"), needle),
				Loc.GetCleaned("Editor", "Find"),
				MessageBoxButtons.OK,
				MessageBoxIcon.Information);
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			// Prefills the Find box with the editor's selection, then selects it so typing
			// overwrites it.
			if (editor != null && !string.IsNullOrEmpty(editor.SelectedText))
				comboBoxFindWhat.Text = editor.SelectedText;
			comboBoxFindWhat.Focus();
			comboBoxFindWhat.SelectAll();
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			// KeyPreview is on, so F3 reaches the form even while a child control has focus.
			if (e.KeyCode == Keys.F3)
			{
				DoFindNext();
				e.Handled = true;
			}
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Escape is caught here, ahead of the focused control, and closes the dialog.
			if (keyData == Keys.Escape)
			{
				Close();
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}
		#endregion

		#region Handlers
		private void ComboBoxFindWhat_TextChanged(object sender, EventArgs e)
		{
			// Editing the needle makes the next search start from the editor's selection.
			lastFoundIndex = -1;
		}

		private void ButtonFindNext_Click(object sender, EventArgs e) => DoFindNext();
		private void ButtonReplace_Click(object sender, EventArgs e) => DoReplace();
		private void ButtonReplaceAll_Click(object sender, EventArgs e) => DoReplaceAll();
		#endregion

		/// <summary>
		/// Releases the resources used by the form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();

			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Find Next is the AcceptButton, so Enter runs it; KeyPreview is set here for the F3
		/// handler.
		/// </summary>
		private void InitializeComponent()
		{
			this.labelFindWhat = new Stimulsoft.Controls.StiLabel();
			this.labelReplaceWith = new Stimulsoft.Controls.StiLabel();
			this.comboBoxFindWhat = new Stimulsoft.Controls.StiComboBox();
			this.comboBoxReplaceWith = new Stimulsoft.Controls.StiComboBox();
			this.checkBoxMatchCase = new Stimulsoft.Controls.StiCheckBox();
			this.checkBoxMatchWholeWord = new Stimulsoft.Controls.StiCheckBox();
			this.checkBoxSearchUp = new Stimulsoft.Controls.StiCheckBox();
			this.checkBoxUseRegularExpressions = new Stimulsoft.Controls.StiCheckBox();
			this.buttonFindNext = new Stimulsoft.Controls.StiButton();
			this.buttonReplace = new Stimulsoft.Controls.StiButton();
			this.buttonReplaceAll = new Stimulsoft.Controls.StiButton();
			this.stiGroupLine1 = new Stimulsoft.Controls.StiButtonPanel();
			this.stiToolButton1 = new Stimulsoft.Controls.StiToolButton();
			this.separatorButtons = new Stimulsoft.Controls.StiToolButton();
			this.stiGroupLine1.SuspendLayout();
			this.SuspendLayout();
			// 
			// labelFindWhat
			// 
			this.labelFindWhat.BackFill = Stimulsoft.Controls.StiFill.None;
			this.labelFindWhat.Location = new System.Drawing.Point(10, 12);
			this.labelFindWhat.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.labelFindWhat.Name = "labelFindWhat";
			this.labelFindWhat.Size = new System.Drawing.Size(74, 29);
			this.labelFindWhat.TabIndex = 0;
			this.labelFindWhat.Text = "Find";
			this.labelFindWhat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelReplaceWith
			// 
			this.labelReplaceWith.BackFill = Stimulsoft.Controls.StiFill.None;
			this.labelReplaceWith.Location = new System.Drawing.Point(10, 46);
			this.labelReplaceWith.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.labelReplaceWith.Name = "labelReplaceWith";
			this.labelReplaceWith.Size = new System.Drawing.Size(82, 25);
			this.labelReplaceWith.TabIndex = 2;
			this.labelReplaceWith.Text = "Replace";
			this.labelReplaceWith.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// comboBoxFindWhat
			// 
			this.comboBoxFindWhat.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right);
			this.comboBoxFindWhat.Location = new System.Drawing.Point(98, 12);
			this.comboBoxFindWhat.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.comboBoxFindWhat.Name = "comboBoxFindWhat";
			this.comboBoxFindWhat.Size = new System.Drawing.Size(350, 24);
			this.comboBoxFindWhat.TabIndex = 0;
			this.comboBoxFindWhat.TextChanged += new System.EventHandler(this.ComboBoxFindWhat_TextChanged);
			// 
			// comboBoxReplaceWith
			// 
			this.comboBoxReplaceWith.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right);
			this.comboBoxReplaceWith.Location = new System.Drawing.Point(98, 46);
			this.comboBoxReplaceWith.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.comboBoxReplaceWith.Name = "comboBoxReplaceWith";
			this.comboBoxReplaceWith.Size = new System.Drawing.Size(350, 24);
			this.comboBoxReplaceWith.TabIndex = 1;
			// 
			// checkBoxMatchCase
			// 
			this.checkBoxMatchCase.Location = new System.Drawing.Point(98, 82);
			this.checkBoxMatchCase.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.checkBoxMatchCase.Name = "checkBoxMatchCase";
			this.checkBoxMatchCase.Size = new System.Drawing.Size(350, 24);
			this.checkBoxMatchCase.TabIndex = 2;
			this.checkBoxMatchCase.Text = "Match case";
			// 
			// checkBoxMatchWholeWord
			// 
			this.checkBoxMatchWholeWord.Location = new System.Drawing.Point(98, 112);
			this.checkBoxMatchWholeWord.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.checkBoxMatchWholeWord.Name = "checkBoxMatchWholeWord";
			this.checkBoxMatchWholeWord.Size = new System.Drawing.Size(350, 24);
			this.checkBoxMatchWholeWord.TabIndex = 3;
			this.checkBoxMatchWholeWord.Text = "Whole word";
			// 
			// checkBoxSearchUp
			// 
			this.checkBoxSearchUp.Location = new System.Drawing.Point(98, 142);
			this.checkBoxSearchUp.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.checkBoxSearchUp.Name = "checkBoxSearchUp";
			this.checkBoxSearchUp.Size = new System.Drawing.Size(350, 24);
			this.checkBoxSearchUp.TabIndex = 4;
			this.checkBoxSearchUp.Text = "Search up";
			// 
			// checkBoxUseRegularExpressions
			// 
			this.checkBoxUseRegularExpressions.Location = new System.Drawing.Point(98, 172);
			this.checkBoxUseRegularExpressions.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.checkBoxUseRegularExpressions.Name = "checkBoxUseRegularExpressions";
			this.checkBoxUseRegularExpressions.Size = new System.Drawing.Size(350, 24);
			this.checkBoxUseRegularExpressions.TabIndex = 5;
			this.checkBoxUseRegularExpressions.Text = "Use regular expressions";
			// 
			// buttonFindNext
			// 
			this.buttonFindNext.AutoWidth = true;
			this.buttonFindNext.Dock = System.Windows.Forms.DockStyle.Right;
			this.buttonFindNext.IsDefaultState = true;
			this.buttonFindNext.Location = new System.Drawing.Point(200, 12);
			this.buttonFindNext.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.buttonFindNext.Name = "buttonFindNext";
			this.buttonFindNext.Size = new System.Drawing.Size(76, 26);
			this.buttonFindNext.TabIndex = 0;
			this.buttonFindNext.Text = "Find Next";
			this.buttonFindNext.UseVisualStyleBackColor = true;
			this.buttonFindNext.Click += new System.EventHandler(this.ButtonFindNext_Click);
			// 
			// buttonReplace
			// 
			this.buttonReplace.AutoWidth = true;
			this.buttonReplace.Dock = System.Windows.Forms.DockStyle.Right;
			this.buttonReplace.Location = new System.Drawing.Point(284, 12);
			this.buttonReplace.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.buttonReplace.Name = "buttonReplace";
			this.buttonReplace.Size = new System.Drawing.Size(71, 26);
			this.buttonReplace.TabIndex = 1;
			this.buttonReplace.Text = "Replace";
			this.buttonReplace.UseVisualStyleBackColor = true;
			this.buttonReplace.Click += new System.EventHandler(this.ButtonReplace_Click);
			// 
			// buttonReplaceAll
			// 
			this.buttonReplaceAll.AutoWidth = true;
			this.buttonReplaceAll.Dock = System.Windows.Forms.DockStyle.Right;
			this.buttonReplaceAll.Location = new System.Drawing.Point(363, 12);
			this.buttonReplaceAll.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.buttonReplaceAll.Name = "buttonReplaceAll";
			this.buttonReplaceAll.Size = new System.Drawing.Size(85, 26);
			this.buttonReplaceAll.TabIndex = 2;
			this.buttonReplaceAll.Text = "Replace All";
			this.buttonReplaceAll.UseVisualStyleBackColor = true;
			this.buttonReplaceAll.Click += new System.EventHandler(this.ButtonReplaceAll_Click);
			// 
			// stiGroupLine1
			// 
			this.stiGroupLine1.Controls.Add(this.buttonFindNext);
			this.stiGroupLine1.Controls.Add(this.stiToolButton1);
			this.stiGroupLine1.Controls.Add(this.buttonReplace);
			this.stiGroupLine1.Controls.Add(this.separatorButtons);
			this.stiGroupLine1.Controls.Add(this.buttonReplaceAll);
			this.stiGroupLine1.DefaultPanelPadding = new System.Windows.Forms.Padding(12);
			this.stiGroupLine1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.stiGroupLine1.Location = new System.Drawing.Point(0, 213);
			this.stiGroupLine1.Name = "stiGroupLine1";
			this.stiGroupLine1.Size = new System.Drawing.Size(460, 50);
			this.stiGroupLine1.TabIndex = 6;
			// 
			// stiToolButton1
			// 
			this.stiToolButton1.Dock = System.Windows.Forms.DockStyle.Right;
			this.stiToolButton1.Location = new System.Drawing.Point(276, 12);
			this.stiToolButton1.Name = "stiToolButton1";
			this.stiToolButton1.Size = new System.Drawing.Size(8, 26);
			this.stiToolButton1.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
			this.stiToolButton1.TabIndex = 15;
			// 
			// separatorButtons
			// 
			this.separatorButtons.Dock = System.Windows.Forms.DockStyle.Right;
			this.separatorButtons.Location = new System.Drawing.Point(355, 12);
			this.separatorButtons.Name = "separatorButtons";
			this.separatorButtons.Size = new System.Drawing.Size(8, 26);
			this.separatorButtons.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
			this.separatorButtons.TabIndex = 11;
			// 
			// StiMarkdownEditorFindForm
			// 
			this.AcceptButton = this.buttonFindNext;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(460, 263);
			this.Controls.Add(this.stiGroupLine1);
			this.Controls.Add(this.checkBoxUseRegularExpressions);
			this.Controls.Add(this.checkBoxSearchUp);
			this.Controls.Add(this.checkBoxMatchWholeWord);
			this.Controls.Add(this.checkBoxMatchCase);
			this.Controls.Add(this.comboBoxReplaceWith);
			this.Controls.Add(this.labelReplaceWith);
			this.Controls.Add(this.comboBoxFindWhat);
			this.Controls.Add(this.labelFindWhat);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "StiMarkdownEditorFindForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Find";
			this.stiGroupLine1.ResumeLayout(false);
			this.stiGroupLine1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
	#endregion
}
