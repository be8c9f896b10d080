/*
 * A non-modal find and replace window drives a StiSyntaxCodeTextBox: it reads its options from its
 * own check boxes and radio buttons and passes them to the editor's find, replace and scope
 * methods. ShowOrActivate is the entry point: it picks the find or replace layout, reloads both
 * combo boxes from static history lists shared by every instance, resets the scope to the entire
 * text and focuses a field. A user close or Escape only hides the form and clears the editor's
 * search scope, so the same instance can be shown again. Each find or replace first records its
 * text in history, newest first, capped at twenty entries.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Design.Intellisense
{
    /// <summary>
    /// Non-modal find / find &amp; replace tool window for <see cref="StiSyntaxCodeTextBox"/>.
    /// The find/replace history is shared by all instances of the dialog,
    /// so an entry added in any instance becomes available everywhere.
    /// </summary>
    public sealed class StiSearchForm : StiForm
    {
        #region Variables
        /// <summary>
        /// Set once in the constructor; each action entry point checks it for null before calling
        /// into the editor.
        /// </summary>
        private StiSyntaxCodeTextBox editor;
        /// <summary>
        /// True while the replace panel is shown; it decides whether the Replace button performs a
        /// replacement or first expands the form into replace mode.
        /// </summary>
        private bool replaceMode;

        /// <summary>
        /// Static, so every open dialog reads and writes the same lists; index 0 is always the most
        /// recent entry.
        /// </summary>
        private static readonly List<string> findHistory = new List<string>();
        private static readonly List<string> replaceHistory = new List<string>();
        /// <summary>
        /// When a 21st distinct entry is added, the oldest one at the end of the list is dropped.
        /// </summary>
        private const int MaxHistory = 20;

        private IContainer components;
        private StiLabel labelFind;
        private StiComboBox comboBoxFind;
        private StiLabel labelReplace;
        private StiComboBox comboBoxReplace;
        private StiCheckBox checkBoxMatchCase;
        private StiCheckBox checkBoxWholeWord;
        private StiCheckBox checkBoxSearchUp;
        private StiCheckBox checkBoxPromptOnReplace;
        private StiButton buttonFindNext;
        private StiButton buttonReplace;
        private StiButton buttonReplaceAll;
        private StiToolBar toolbarSearch;
        private StiRadioButton radioButtonSelection;
        private StiRadioButton radioButtonEntireText;
        private StiButtonPanel panelButtons;
        private StiToolButton separatorButton1;
        private StiToolButton separatorButton2;
        private StiPanel panelFind;
        private StiPanel panelReplace;
        private StiPanel panelSearch;
        private StiPanel panelOptions;
        private StiToolButton stiToolButton1;
        #endregion

        #region Properties
        public string SearchText
        {
            get { return comboBoxFind.Text; }
        }

        public string ReplaceText
        {
            get { return comboBoxReplace.Text; }
        }

        public bool MatchCase
        {
            get { return checkBoxMatchCase.Checked; }
        }

        public bool WholeWord
        {
            get { return checkBoxWholeWord.Checked; }
        }

        public bool SearchUp
        {
            get { return checkBoxSearchUp.Checked; }
        }

        public bool PromptOnReplace
        {
            get { return checkBoxPromptOnReplace.Checked; }
        }

        public bool InSelection
        {
            get { return radioButtonSelection.Checked; }
        }
        #endregion

        #region Methods
        public void ShowOrActivate(string initialText, bool focusReplace)
        {
            SetReplaceMode(focusReplace);
            SyncHistoryToComboBoxes();

            // Multi-line text is ignored, so a selection such as "a\nb" leaves the previous search
            // text in place.
            if (!string.IsNullOrEmpty(initialText) && !initialText.Contains("\n"))
                comboBoxFind.Text = initialText;

            // On the first Show the height is recomputed and the form is recentred on its parent;
            // an already visible form is only activated.
            if (!Visible)
            {
                Show();
                LayoutControls();
            }

            Activate();
            // Every call resets the scope to the entire text and clears any editor scope to match,
            // even if Selection was chosen before.
            radioButtonEntireText.Checked = true;
            radioButtonSelection.Checked = false;
            editor?.ClearSearchScope();
            UpdateSelectionScopeAvailability();

            var focusCombo = focusReplace ? comboBoxReplace : comboBoxFind;
            focusCombo.Focus();
            focusCombo.SelectAll();
        }

        private void SetReplaceMode(bool replace)
        {
            replaceMode = replace;

            panelReplace.Visible = replace;
            separatorButton1.Visible = replace;
            buttonReplaceAll.Visible = replace;

            LayoutControls();

            var replaceCaption = StiLocalization.Get("Editor", "Replace");
            // In find mode the caption gets " »" because clicking it expands the form into replace
            // mode instead of replacing.
            buttonReplace.Text = replace ? replaceCaption : replaceCaption + " »";
            Text = StiLocalization.Get("Editor", replace ? "titleReplace" : "titleFind");
            // Find Next stays the accept button in both modes.
            AcceptButton = buttonFindNext;
        }

        /// <summary>
        /// With the designer heights, find mode gives 40 + 34 + 118 + 50 = 242 pixels, and replace
        /// mode adds the 36-pixel replace panel for 278; the width is kept as it is.
        /// </summary>
        private void LayoutControls()
        {
            // Size the form to its visible panels, top-down in docking order
            var clientHeight = 0;

            if (panelFind.Visible) clientHeight += panelFind.Height;
            if (panelReplace.Visible) clientHeight += panelReplace.Height;
            if (panelSearch.Visible) clientHeight += panelSearch.Height;
            if (panelOptions.Visible) clientHeight += panelOptions.Height;

            clientHeight += panelButtons.Height;

            ClientSize = new System.Drawing.Size(ClientSize.Width, clientHeight);
            CenterToParent();
        }

        private void UpdateSelectionScopeAvailability()
        {
            // The Selection option is enabled only while the editor has a non-empty selection; if
            // the selection disappears while it is checked, the scope falls back to the entire
            // text.
            bool hasSelection = editor != null && editor.HasNonEmptySelection;
            radioButtonSelection.Enabled = hasSelection;

            if (!hasSelection && radioButtonSelection.Checked)
            {
                radioButtonSelection.Checked = false;
                radioButtonEntireText.Checked = true;
            }
        }

        private void SyncHistoryToComboBoxes()
        {
            FillComboBox(comboBoxFind, findHistory);
            FillComboBox(comboBoxReplace, replaceHistory);
        }

        private static void FillComboBox(StiComboBox combo, List<string> history)
        {
            // The typed text is saved and restored so rebuilding the item list does not lose what
            // the user entered.
            var currentText = combo.Text;
            combo.Items.Clear();
            combo.Items.AddRange(history.ToArray());
            combo.Text = currentText;
        }

        private static void AddToHistory(StiComboBox combo, List<string> history, string text)
        {
            // Empty text is never stored, so an empty replacement still runs but leaves the
            // replace history unchanged.
            if (string.IsNullOrEmpty(text))
                return;

            // Duplicates are matched case-sensitively and moved to the front: adding "a" to ["b",
            // "a"] gives ["a", "b"], while "A" would become a separate entry.
            history.RemoveAll(h => string.Equals(h, text, StringComparison.Ordinal));
            history.Insert(0, text);
            while (history.Count > MaxHistory)
                history.RemoveAt(history.Count - 1);

            FillComboBox(combo, history);
            combo.Text = text;
        }

        private void DoFind(bool searchUp)
        {
            if (editor == null || string.IsNullOrEmpty(SearchText))
                return;

            AddToHistory(comboBoxFind, findHistory, SearchText);

            if (searchUp)
                editor.FindPrevious(SearchText, MatchCase, WholeWord);
            else
                editor.FindNext(SearchText, MatchCase, WholeWord);
        }

        /// <summary>
        /// After the current selection is replaced, the next match is searched in the direction the
        /// Search Up box gives, so repeated presses walk through the text.
        /// </summary>
        private void DoReplace()
        {
            if (editor == null || editor.IsReadOnly || string.IsNullOrEmpty(SearchText))
                return;

            AddToHistory(comboBoxFind, findHistory, SearchText);
            AddToHistory(comboBoxReplace, replaceHistory, ReplaceText);

            editor.ReplaceCurrentSelection(SearchText, ReplaceText, MatchCase);
            DoFind(SearchUp);
        }

        private void DoReplaceAll()
        {
            if (editor == null || editor.IsReadOnly || string.IsNullOrEmpty(SearchText))
                return;

            AddToHistory(comboBoxFind, findHistory, SearchText);
            AddToHistory(comboBoxReplace, replaceHistory, ReplaceText);

            // With Prompt on Replace checked, each match is confirmed one by one instead of being
            // replaced in a single call.
            if (PromptOnReplace)
            {
                ReplaceAllWithPrompt();
                return;
            }

            editor.ReplaceAllOccurrences(SearchText, ReplaceText, MatchCase, WholeWord);
        }

        /// <summary>
        /// Starts at the editor's search start and keeps calling FindNext until it returns false:
        /// Yes replaces and counts only when ReplaceCurrentSelection reports success, No skips to
        /// the next match, Cancel stops the loop. It returns the number of replacements made.
        /// </summary>
        private int ReplaceAllWithPrompt()
        {
            editor.MoveCaretToSearchStart();
            int replaced = 0;

            var title = StiLocalization.Get("Editor", "titleReplace");
            var question = StiLocalization.Get("Editor", "PromptReplaceQuestion");
            // Falls back to a built-in English question when the localized string is missing or
            // empty.
            if (string.IsNullOrEmpty(question))
                question = "Replace this occurrence?";

            while (editor.FindNext(SearchText, MatchCase, WholeWord, false))
            {
                var result = MessageBox.Show(this, question, title, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (result == DialogResult.Cancel)
                    break;

                if (result == DialogResult.Yes && editor.ReplaceCurrentSelection(SearchText, ReplaceText, MatchCase))
                    replaced++;
            }

            return replaced;
        }

        private void Localize()
        {
            // Colons are stripped from the localized label texts.
            labelFind.Text = StiLocalization.Get("Editor", "FindWhat").Replace(":", string.Empty);
            labelReplace.Text = StiLocalization.Get("Editor", "ReplaceWith").Replace(":", string.Empty);
            checkBoxMatchCase.Text = StiLocalization.Get("Editor", "MatchCase");
            checkBoxWholeWord.Text = StiLocalization.Get("Editor", "MatchWholeWord");
            checkBoxSearchUp.Text = StiLocalization.Get("Editor", "SearchUp");
            checkBoxPromptOnReplace.Text = StiLocalization.Get("Editor", "PromptOnReplace");
            radioButtonEntireText.Text = StiLocalization.Get("Editor", "EntireScope");
            radioButtonSelection.Text = StiLocalization.Get("Editor", "SelectionOnly");
            buttonFindNext.Text = StiLocalization.Get("Editor", "FindNext");
            buttonReplaceAll.Text = StiLocalization.Get("Editor", "ReplaceAll");
        }
        #endregion

        #region Handlers
        private void This_Shown(object sender, EventArgs e)
        {
            LayoutControls();
        }

        /// <summary>
        /// Only a user close is cancelled and turned into a hide; other close reasons continue to
        /// the base handler and close the form.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                editor?.ClearSearchScope();
                Hide();
            }

            base.OnFormClosing(e);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // KeyPreview is on, so these keys are seen here before any focused control receives
            // them.
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Escape:
                    editor?.ClearSearchScope();
                    Hide();
                    return true;

                case Keys.F3:
                    // Shift reverses the Search Up setting: Shift+F3 with Search Up unchecked
                    // gives true and searches backward, and with it checked gives false and
                    // searches forward.
                    DoFind(((keyData & Keys.Shift) == Keys.Shift) != SearchUp);
                    return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void ButtonFindNext_Click(object sender, EventArgs e)
        {
            DoFind(SearchUp);
        }

        private void ButtonReplace_Click(object sender, EventArgs e)
        {
            // In find mode the first click only reveals the replace controls, and a later click
            // performs the replacement.
            if (replaceMode)
                DoReplace();
            else
                SetReplaceMode(true);
        }

        private void ButtonReplaceAll_Click(object sender, EventArgs e)
        {
            DoReplaceAll();
        }

        private void RadioButtonSelection_CheckedChanged(object sender, EventArgs e)
        {
            if (editor == null)
                return;

            // Keeps the editor's search scope in step with the Selection option, whether the user
            // or code changed it.
            if (radioButtonSelection.Checked)
                editor.SetSearchScopeToSelection();
            else
                editor.ClearSearchScope();
        }

        private void Editor_SelectionChanged(object sender, EventArgs e)
        {
            // refresh the "Search in selection" state whenever the editor's selection moves
            if (Visible)
                UpdateSelectionScopeAvailability();
        }

        private void ComboBoxFind_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Enter searches in the Search Up direction and Shift+Enter in the opposite one;
                // the key is marked handled and suppressed so it goes no further.
                DoFind(e.Shift ? !SearchUp : SearchUp);
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
        }

        private void ComboBoxReplace_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Enter in the replacement box replaces the current match instead of running a
                // find.
                DoReplace();
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
        }

        private void RadioButtonEntireText_Click(object sender, EventArgs e)
        {
            // Both buttons are set explicitly, so exactly one option in the pair ends up checked.
            radioButtonSelection.Checked = false;
            radioButtonEntireText.Checked = true;
        }

        private void RadioButtonSelection_Click(object sender, EventArgs e)
        {
            radioButtonSelection.Checked = true;
            radioButtonEntireText.Checked = false;
        }
        #endregion

        #region Constructors
        /// <summary>
        /// In design mode the constructor returns right after InitializeComponent, before the
        /// editor is stored or any event is wired. At run time it subscribes to the editor's
        /// SelectionChanged so the Selection option follows the editor, then localizes the texts
        /// and starts in find mode.
        /// </summary>
        public StiSearchForm(StiSyntaxCodeTextBox editor)
        {
            InitializeComponent();
            if (DesignMode) return;

            this.editor = editor;

            panelButtons.DefaultPanelPadding = new System.Windows.Forms.Padding(StiScale.XXI(12));

            comboBoxFind.DropDownStyle = ComboBoxStyle.DropDown;
            comboBoxReplace.DropDownStyle = ComboBoxStyle.DropDown;

            comboBoxFind.KeyDown += ComboBoxFind_KeyDown;
            comboBoxReplace.KeyDown += ComboBoxReplace_KeyDown;
            radioButtonSelection.CheckedChanged += RadioButtonSelection_CheckedChanged;
            editor.SelectionChanged += Editor_SelectionChanged;

            radioButtonSelection.Click += RadioButtonSelection_Click;
            radioButtonEntireText.Click += RadioButtonEntireText_Click;

            Localize();
            SetReplaceMode(false);

            Shown += This_Shown;
        }
        #endregion

        #region IDisposable
        protected override void Dispose(bool disposing)
        {
            // Disposes the components container when it was created; the child controls are
            // released by the base form.
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Panels are added to Controls in reverse of their on-screen order, because WinForms docks
        /// from the last-added control back; this puts panelFind at the top and panelOptions just
        /// above the bottom button panel.
        /// </summary>
        private void InitializeComponent()
        {
            labelFind = new StiLabel();
            comboBoxFind = new StiComboBox();
            labelReplace = new StiLabel();
            comboBoxReplace = new StiComboBox();
            checkBoxMatchCase = new StiCheckBox();
            checkBoxWholeWord = new StiCheckBox();
            checkBoxSearchUp = new StiCheckBox();
            checkBoxPromptOnReplace = new StiCheckBox();
            buttonFindNext = new StiButton();
            buttonReplace = new StiButton();
            buttonReplaceAll = new StiButton();
            toolbarSearch = new StiToolBar();
            radioButtonSelection = new StiRadioButton();
            stiToolButton1 = new StiToolButton();
            radioButtonEntireText = new StiRadioButton();
            panelButtons = new StiButtonPanel();
            separatorButton2 = new StiToolButton();
            separatorButton1 = new StiToolButton();
            panelFind = new StiPanel();
            panelReplace = new StiPanel();
            panelSearch = new StiPanel();
            panelOptions = new StiPanel();
            toolbarSearch.SuspendLayout();
            panelButtons.SuspendLayout();
            panelFind.SuspendLayout();
            panelReplace.SuspendLayout();
            panelSearch.SuspendLayout();
            panelOptions.SuspendLayout();
            SuspendLayout();

            // StiLabel labelFind
            labelFind.Location = new System.Drawing.Point(12, 8);
            labelFind.Name = "labelFind";
            labelFind.Size = new System.Drawing.Size(132, 24);
            labelFind.TabIndex = 0;
            labelFind.Text = "Find What";
            labelFind.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            // StiComboBox comboBoxFind
            comboBoxFind.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            comboBoxFind.Location = new System.Drawing.Point(150, 8);
            comboBoxFind.Name = "comboBoxFind";
            comboBoxFind.Size = new System.Drawing.Size(271, 24);
            comboBoxFind.TabIndex = 1;

            // StiLabel labelReplace
            labelReplace.Location = new System.Drawing.Point(12, 4);
            labelReplace.Name = "labelReplace";
            labelReplace.Size = new System.Drawing.Size(132, 24);
            labelReplace.TabIndex = 0;
            labelReplace.Text = "Replace With";
            labelReplace.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            // StiComboBox comboBoxReplace
            comboBoxReplace.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            comboBoxReplace.Location = new System.Drawing.Point(150, 4);
            comboBoxReplace.Name = "comboBoxReplace";
            comboBoxReplace.Size = new System.Drawing.Size(271, 24);
            comboBoxReplace.TabIndex = 1;

            // StiCheckBox checkBoxMatchCase
            checkBoxMatchCase.Location = new System.Drawing.Point(151, 6);
            checkBoxMatchCase.Name = "checkBoxMatchCase";
            checkBoxMatchCase.Size = new System.Drawing.Size(268, 24);
            checkBoxMatchCase.TabIndex = 0;
            checkBoxMatchCase.Text = "Match Case";

            // StiCheckBox checkBoxWholeWord
            checkBoxWholeWord.Location = new System.Drawing.Point(151, 32);
            checkBoxWholeWord.Name = "checkBoxWholeWord";
            checkBoxWholeWord.Size = new System.Drawing.Size(271, 24);
            checkBoxWholeWord.TabIndex = 1;
            checkBoxWholeWord.Text = "Match Whole Word";

            // StiCheckBox checkBoxSearchUp
            checkBoxSearchUp.Location = new System.Drawing.Point(151, 58);
            checkBoxSearchUp.Name = "checkBoxSearchUp";
            checkBoxSearchUp.Size = new System.Drawing.Size(268, 24);
            checkBoxSearchUp.TabIndex = 2;
            checkBoxSearchUp.Text = "Search Up";

            // StiCheckBox checkBoxPromptOnReplace
            checkBoxPromptOnReplace.Location = new System.Drawing.Point(151, 84);
            checkBoxPromptOnReplace.Name = "checkBoxPromptOnReplace";
            checkBoxPromptOnReplace.Size = new System.Drawing.Size(268, 24);
            checkBoxPromptOnReplace.TabIndex = 3;
            checkBoxPromptOnReplace.Text = "Prompt on Replace";

            // StiButton buttonFindNext
            buttonFindNext.AutoWidth = true;
            buttonFindNext.Dock = System.Windows.Forms.DockStyle.Right;
            buttonFindNext.FixedHeight = true;
            buttonFindNext.Location = new System.Drawing.Point(133, 12);
            buttonFindNext.MinAutoWidth = 90;
            buttonFindNext.Name = "buttonFindNext";
            buttonFindNext.Size = new System.Drawing.Size(90, 26);
            buttonFindNext.TabIndex = 1;
            buttonFindNext.Text = "Find Next";
            buttonFindNext.Click += ButtonFindNext_Click;

            // StiButton buttonReplace
            buttonReplace.AutoWidth = true;
            buttonReplace.Dock = System.Windows.Forms.DockStyle.Right;
            buttonReplace.Location = new System.Drawing.Point(231, 12);
            buttonReplace.MinAutoWidth = 90;
            buttonReplace.Name = "buttonReplace";
            buttonReplace.Size = new System.Drawing.Size(90, 26);
            buttonReplace.TabIndex = 3;
            buttonReplace.Text = "Replace";
            buttonReplace.Click += ButtonReplace_Click;

            // StiButton buttonReplaceAll
            buttonReplaceAll.AutoWidth = true;
            buttonReplaceAll.Dock = System.Windows.Forms.DockStyle.Right;
            buttonReplaceAll.Location = new System.Drawing.Point(329, 12);
            buttonReplaceAll.MinAutoWidth = 90;
            buttonReplaceAll.Name = "buttonReplaceAll";
            buttonReplaceAll.Size = new System.Drawing.Size(90, 26);
            buttonReplaceAll.TabIndex = 5;
            buttonReplaceAll.Text = "Replace All";
            buttonReplaceAll.Click += ButtonReplaceAll_Click;

            // StiToolBar toolbarSearch
            toolbarSearch.AccessibleDescription = "stiToolBar4 (tlbBorder)";
            toolbarSearch.AccessibleName = "stiToolBar4";
            toolbarSearch.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
            toolbarSearch.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            toolbarSearch.Controls.Add(radioButtonSelection);
            toolbarSearch.Controls.Add(stiToolButton1);
            toolbarSearch.Controls.Add(radioButtonEntireText);
            toolbarSearch.Font = new System.Drawing.Font("Arial", 9F);
            toolbarSearch.LeftMargin = 0;
            toolbarSearch.Location = new System.Drawing.Point(149, 4);
            toolbarSearch.MinimumSize = new System.Drawing.Size(0, 30);
            toolbarSearch.Name = "toolbarSearch";
            toolbarSearch.Size = new System.Drawing.Size(269, 30);
            toolbarSearch.TabIndex = 0;
            toolbarSearch.Text = "stiToolBar4";
            toolbarSearch.TopMargin = 0;

            // StiRadioButton radioButtonSelection
            radioButtonSelection.AutoWidth = true;
            radioButtonSelection.Dock = System.Windows.Forms.DockStyle.Left;
            radioButtonSelection.Location = new System.Drawing.Point(90, 0);
            radioButtonSelection.Name = "radioButtonSelection";
            radioButtonSelection.Size = new System.Drawing.Size(77, 27);
            radioButtonSelection.TabIndex = 1;
            radioButtonSelection.Text = "Selection";

            // StiToolButton stiToolButton1 (separator)
            stiToolButton1.Dock = System.Windows.Forms.DockStyle.Left;
            stiToolButton1.Location = new System.Drawing.Point(82, 0);
            stiToolButton1.Name = "stiToolButton1";
            stiToolButton1.Size = new System.Drawing.Size(8, 27);
            stiToolButton1.Style = StiToolBarButtonStyle.Separator;
            stiToolButton1.TabIndex = 3;

            // StiRadioButton radioButtonEntireText
            radioButtonEntireText.AutoWidth = true;
            radioButtonEntireText.Checked = true;
            radioButtonEntireText.Dock = System.Windows.Forms.DockStyle.Left;
            radioButtonEntireText.Location = new System.Drawing.Point(0, 0);
            radioButtonEntireText.Name = "radioButtonEntireText";
            radioButtonEntireText.Size = new System.Drawing.Size(82, 27);
            radioButtonEntireText.TabIndex = 0;
            radioButtonEntireText.TabStop = true;
            radioButtonEntireText.Text = "Entire Text";

            // StiButtonPanel panelButtons
            panelButtons.Controls.Add(buttonFindNext);
            panelButtons.Controls.Add(separatorButton2);
            panelButtons.Controls.Add(buttonReplace);
            panelButtons.Controls.Add(separatorButton1);
            panelButtons.Controls.Add(buttonReplaceAll);
            panelButtons.DefaultPanelPadding = new System.Windows.Forms.Padding(12);
            panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            panelButtons.Location = new System.Drawing.Point(0, 252);
            panelButtons.Name = "panelButtons";
            panelButtons.Size = new System.Drawing.Size(431, 50);
            panelButtons.TabIndex = 4;

            // StiToolButton separatorButton2
            separatorButton2.Dock = System.Windows.Forms.DockStyle.Right;
            separatorButton2.Location = new System.Drawing.Point(223, 12);
            separatorButton2.Name = "separatorButton2";
            separatorButton2.Size = new System.Drawing.Size(8, 26);
            separatorButton2.Style = StiToolBarButtonStyle.Separator;
            separatorButton2.TabIndex = 2;

            // StiToolButton separatorButton1
            separatorButton1.Dock = System.Windows.Forms.DockStyle.Right;
            separatorButton1.Location = new System.Drawing.Point(321, 12);
            separatorButton1.Name = "separatorButton1";
            separatorButton1.Size = new System.Drawing.Size(8, 26);
            separatorButton1.Style = StiToolBarButtonStyle.Separator;
            separatorButton1.TabIndex = 4;

            // StiPanel panelFind
            panelFind.Controls.Add(comboBoxFind);
            panelFind.Controls.Add(labelFind);
            panelFind.Dock = System.Windows.Forms.DockStyle.Top;
            panelFind.Location = new System.Drawing.Point(0, 0);
            panelFind.Name = "panelFind";
            panelFind.Size = new System.Drawing.Size(431, 40);
            panelFind.TabIndex = 0;

            // StiPanel panelReplace
            panelReplace.Controls.Add(comboBoxReplace);
            panelReplace.Controls.Add(labelReplace);
            panelReplace.Dock = System.Windows.Forms.DockStyle.Top;
            panelReplace.Location = new System.Drawing.Point(0, 40);
            panelReplace.Name = "panelReplace";
            panelReplace.Size = new System.Drawing.Size(431, 36);
            panelReplace.TabIndex = 1;

            // StiPanel panelSearch
            panelSearch.Controls.Add(toolbarSearch);
            panelSearch.Dock = System.Windows.Forms.DockStyle.Top;
            panelSearch.Location = new System.Drawing.Point(0, 76);
            panelSearch.Name = "panelSearch";
            panelSearch.Size = new System.Drawing.Size(431, 34);
            panelSearch.TabIndex = 2;

            // StiPanel panelOptions
            panelOptions.Controls.Add(checkBoxMatchCase);
            panelOptions.Controls.Add(checkBoxPromptOnReplace);
            panelOptions.Controls.Add(checkBoxSearchUp);
            panelOptions.Controls.Add(checkBoxWholeWord);
            panelOptions.Dock = System.Windows.Forms.DockStyle.Top;
            panelOptions.Location = new System.Drawing.Point(0, 110);
            panelOptions.Name = "panelOptions";
            panelOptions.Size = new System.Drawing.Size(431, 118);
            panelOptions.TabIndex = 3;

            // StiSearchForm
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(431, 302);
            Controls.Add(panelOptions);
            Controls.Add(panelSearch);
            Controls.Add(panelReplace);
            Controls.Add(panelFind);
            Controls.Add(panelButtons);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            KeyPreview = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "StiSearchForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Find";
            toolbarSearch.ResumeLayout(false);
            toolbarSearch.PerformLayout();
            panelButtons.ResumeLayout(false);
            panelButtons.PerformLayout();
            panelFind.ResumeLayout(false);
            panelReplace.ResumeLayout(false);
            panelSearch.ResumeLayout(false);
            panelOptions.ResumeLayout(false);
            ResumeLayout(false);
        }
        #endregion
    }
}
