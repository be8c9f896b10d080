/*
 * A dialog for editing a semicolon-separated tag string in a rich text box, with a drop-down menu
 * that inserts predefined tags and with live syntax coloring. The constructor loads the tag
 * definitions into a static list and builds the grouped insert menu from them. A 200 ms one-shot
 * timer then focuses the editor and runs the first coloring pass. A menu click looks up the
 * definition by its menu text, splices it in at the caret with separators, and recolors. Edits
 * recolor at once for short text and through a restartable one-second timer for longer text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Interaction;
using Stimulsoft.Report.Help;

namespace Stimulsoft.Report.Design.Editors
{
    public partial class StiKeysTagEditorForm : StiForm
    {
        /// <summary>
        /// True while HighlightSyntax rewrites selection and colors, so Editor_TextChanged ignores
        /// any change events raised during that pass.
        /// </summary>
        private bool isHighlighting;
        /// <summary>
        /// Created on the first edit of text longer than 100 characters and reused afterwards to
        /// delay coloring until typing pauses.
        /// </summary>
        private System.Windows.Forms.Timer timerHighlight;
        /// <summary>
        /// Static, so all instances share it and each constructor replaces it. Menu building, click
        /// lookup and highlighting all read it.
        /// </summary>
        private static List<StiTagDefinition> tagDefinitions;

        public StiKeysTagEditorForm(string text)
        {
            StiFormExt.InitializeNetCoreFont(this);
            this.DoubleBuffered = true;
            this.InitializeComponent();
            
            // In the designer, the runtime setup below (localization, settings, tag menu, timers)
            // is skipped.
            if (this.DesignMode)
                return;

            if (StiOptions.Appearance.ShowFormsHelp)
                this.HelpButton = true;

            // Assigned before the TextChanged handler is attached, so this does not trigger
            // coloring; the delayed timer below does the first pass.
            this.EditorText = text;

            this.Localize();
            StiFormSettings.Load(this, false, false);
            // Must run before AddTagMenu and before any HighlightSyntax call, because both
            // enumerate this list.
            tagDefinitions = StiTagHelper.GetTagDefinitions();
            this.buttonInsertTag.PopupSide = Stimulsoft.Controls.Win.DotNetBar.ePopupSide.Bottom;
            this.AddTagMenu();
            this.ApplyTheme();
            this.editor.TextChanged += this.Editor_TextChanged;
            this.editor.AcceptsTab = true;
            this.editor.Multiline = true;
            this.ShowIcon = false;

            // Deferred by 200 ms so focus and coloring apply after the form is shown; the timer
            // stops and disposes itself on its only tick.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (a, b) => {                
                timer.Stop();
                timer.Dispose();
                this.editor.Focus();
                this.HighlightSyntax();
            };
            timer.Start();
        }

        #region Properties
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal string EditorText
        {
            get
            {
                return this.editor.Text;
            }
            set
            {
                this.editor.Text = value;
            }
        }
        #endregion

        #region Methods

        private void Localize()
        {
            this.Text = StiLocalization.Get("FormTitles", "TextEditorForm");
            this.buttonInsertTag.Text = Loc.GetMain("Insert");
            this.btOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.btCancel.Text = StiLocalization.Get("Buttons", "Cancel");
        }



        private void ApplyTheme()
        {
            editor.BackColor = StiUX.IsDark ? StiUX.BackgroundDark : StiUX.Background;
            editor.ForeColor = StiUX.Foreground;
        }
        
        /// <summary>
        /// Inserts tag.InsertText at the caret, adding ';' on a side whose neighbouring character
        /// is neither ';' nor whitespace. It then places the caret CaretOffsetFromEnd characters
        /// before the end of the tag text.
        /// </summary>
        private void InsertTextAtCaret(StiTagDefinition tag) 
        {
            this.editor.BeginUpdate();
            int index = this.editor.SelectionStart;

            // WCAG tags require the text to start with "wcag:" (case-insensitive). The prefix is
            // inserted at position 0 and the saved index is shifted by its 6 characters, so it
            // still points at the same spot.
            if (tag.IsWCAG && !this.editor.Text.StartsWithInvariantIgnoreCase("wcag:"))
            {
                this.editor.SelectionStart = 0;
                this.editor.SelectionLength = 0;
                this.editor.SelectedText = "wcag: ";
                index += "wcag: ".Length;
            }

            string before = this.editor.Text.Substring(0, index);
            string after = this.editor.Text.Substring(index);
            string insert = tag.InsertText;

            // Example: text "a=1" with the caret at 3 gives before "a=1" and an empty after, so
            // only a leading ';' is added and "X" becomes ";X".
            bool needsLeadingSeparator = before.Length > 0 &&
                                         before[before.Length - 1] != ';' &&
                                         !char.IsWhiteSpace(before[before.Length - 1]);

            bool needsTrailingSeparator = after.Length > 0 &&
                                          after[0] != ';' &&
                                          !char.IsWhiteSpace(after[0]);

            if (needsLeadingSeparator)
                insert = ";" + insert;
            if (needsTrailingSeparator)
                insert += ";";

            this.editor.SelectionStart = index;
            this.editor.SelectionLength = 0;
            this.editor.SelectedText = insert;

            // Example: index 3, InsertText "key=\"\"" (6 chars), CaretOffsetFromEnd 1 and both
            // separators give an insert of length 8. Then pos = 3 + 8 - 1 = 10, and 9 after
            // stepping back over the trailing ';', which lands between the quotes.
            int pos = index + insert.Length - tag.CaretOffsetFromEnd;
            if (needsTrailingSeparator)
                pos--;

            // Clamped to the text bounds in case CaretOffsetFromEnd is larger than the inserted
            // length.
            if (pos < 0) pos = 0;
            if (pos > this.editor.Text.Length) pos = this.editor.Text.Length;

            this.editor.SelectionStart = pos;
            this.editor.SelectionLength = 0;
            this.editor.EndUpdate();
            this.editor.Focus();
        }

        /// <summary>
        /// Recolors the whole text in passes: all of it in the parameter color, then double-quoted
        /// spans, then tag names as whole words ignoring case, then '=', ':' and ';'. Later passes
        /// overwrite earlier ones, so a tag name or delimiter inside quotes takes the tag or
        /// delimiter color. The caret and selection are saved first and restored at the end.
        /// </summary>
        private void HighlightSyntax() 
        {
            this.isHighlighting = true;
            int cursor = editor.SelectionStart;
            int selection = editor.SelectionLength;


            Color colorParameter = StiUX.IsDark ? Color.WhiteSmoke : Color.Black;
            Color colorQuotes = StiUX.IsDark ? Color.Orange : Color.Brown;
            Color colorTags = StiUX.IsDark ? Color.LightSkyBlue : Color.Blue;
            Color colorDelimiter = StiUX.IsDark ? Color.Gray : Color.DarkGray;

            this.editor.BeginUpdate();
            this.editor.SelectAll();
            this.editor.SelectionColor = colorParameter;

            string text = this.editor.Text;

            var quotedRanges = System.Text.RegularExpressions.Regex.Matches(text, "\"[^\"]*\"");
            foreach (System.Text.RegularExpressions.Match match in quotedRanges) 
            {
                this.editor.Select(match.Index, match.Length);
                this.editor.SelectionColor = colorQuotes;
            }

            // Distinct avoids coloring the same name twice when definitions share it. Each name is
            // regex-escaped so that its special characters match literally.
            string[] keywords = tagDefinitions.Select(t => t.Name).Distinct().ToArray();
            foreach (string word in keywords) 
            {
                var matches = System.Text.RegularExpressions.Regex.Matches(text, $@"\b{System.Text.RegularExpressions.Regex.Escape(word)}\b", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                foreach (System.Text.RegularExpressions.Match match in matches) {
                    this.editor.Select(match.Index, match.Length);
                    this.editor.SelectionColor = colorTags;
                }
            }

            var delimiters = System.Text.RegularExpressions.Regex.Matches(text, @"[=:;]");
            foreach (System.Text.RegularExpressions.Match match in delimiters) 
            {
                this.editor.Select(match.Index, match.Length);
                this.editor.SelectionColor = colorDelimiter;
            }

            // After restoring the user's selection, it is set to the parameter color, so text
            // typed next at the caret starts in that color rather than the color of the last
            // match.
            this.editor.Select(cursor, selection);
            this.editor.SelectionColor = colorParameter;
            this.editor.EndUpdate();
            this.editor.Invalidate();
            this.isHighlighting = false;
        }

        /// <summary>
        /// Builds one submenu per category returned by StiTagHelper.GetCategory, in the order
        /// categories first appear. Definitions whose category is null or empty get no menu entry.
        /// </summary>
        private void AddTagMenu() 
        {
            var groups = tagDefinitions
                .GroupBy(tag => StiTagHelper.GetCategory(tag.Name))
                .Where(group => !string.IsNullOrEmpty(group.Key))
                .ToList();

            foreach (var group in groups) 
            {
                var parent = new StiButtonItemX 
                {
                    Text = group.Key,
                    ForeColor = SystemColors.ControlText,
                    ImagePaddingHorizontal = StiScaleUI.I16,
                    ImagePaddingVertical = StiScaleUI.I12,
                    IgnoreImage = true,
                    AutoExpandOnClick = true
                };

                foreach (var tag in group)
                    parent.SubItems.Add(this.CreateMenuItem(tag.MenuText, StiTagHelper.GetDescription(tag.Name), StiTagHelper.GetImage(tag.Name), tag.BeginGroup));

                this.buttonInsertTag.SubItems.Add(parent);
            }
        }

        /// <summary>
        /// Every item shares ButtonItem_Click, which finds the tag again by matching the item's
        /// Text against MenuText.
        /// </summary>
        private Stimulsoft.Controls.Win.DotNetBar.BaseItem CreateMenuItem(string text, string description, Image image, bool beginGroup) 
        {
            var item = new ButtonItem 
            {
                Text = text,
                BeginGroup = beginGroup,
                ForeColor = SystemColors.ControlText,
                ImagePaddingHorizontal = 16,
                ImagePaddingVertical = 12,
                Image = image,
                Tooltip = !string.IsNullOrEmpty(description) ? description : "",
            };
            item.Click += this.ButtonItem_Click;
            return item;
        }

        private void ButtonItem_Click(object sender, EventArgs e) 
        {
            if (!(sender is ButtonItem item)) return;

            // Lookup is by menu text, so if two definitions share a MenuText, the first one in the
            // list is inserted.
            var tag = tagDefinitions.FirstOrDefault(t => t.MenuText == item.Text);
            if (tag == null) return;

            this.InsertTextAtCaret(tag);
            this.HighlightSyntax();
        }

        private void Editor_TextChanged(object sender, EventArgs e) 
        {
            if (this.isHighlighting)
                return;

            // Above 100 characters, each change restarts a one-second timer, so coloring runs once
            // after typing pauses; shorter text is recolored on every change.
            if (this.editor.Text.Length > 100)
            {
                if (this.timerHighlight == null)
                {
                    this.timerHighlight = new System.Windows.Forms.Timer { Interval = 1000 };
                    this.timerHighlight.Tick += (a, b) => {
                        this.timerHighlight.Stop();
                        this.HighlightSyntax();
                    };
                }
                this.timerHighlight.Stop();
                this.timerHighlight.Start();
            }
            else
                this.HighlightSyntax();
        }
        #endregion

        #region Event methods
        private void This_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            StiHelpProvider.ShowHelpInBrowser(StiHelpProvider.Report.Expressions);
        }

        private void This_OkClick(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        private void This_CancelClick(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// KeyPreview is enabled on the form, so Escape reaches this handler from any focused
        /// control and closes the dialog with Cancel.
        /// </summary>
        private void This_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Escape)
            {
                e.Handled = true;
                this.DialogResult = DialogResult.Cancel;
            }
        }

        private void This_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Pairs with StiFormSettings.Load in the constructor, so the next instance restores
            // what is saved here.
            StiFormSettings.Save(this);
        }
        #endregion
    }
}
