/*
 * Edits a report's culture through a drop-down that has a search box, an expression button and a
 * list of specific cultures. EditValue builds the controls, blocks in DropDownControl and then
 * picks the result from selectedCulture. The list click, the text search and the expression button
 * all set or clear selectedCulture before the drop-down closes. BuildListBox fills the list and
 * also sets up the static display-name-to-culture-name table that EditValue reads at the end.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Report.Design.Styles;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Button = System.Windows.Forms.Button;
using TextBox = Stimulsoft.Controls.StiTextBox;

namespace Stimulsoft.Report.Design
{
    public class StiCultureEditor : UITypeEditor
    {
        #region Fields
        /// <summary>
        /// Holds the chosen list entry as its display text, not the culture name. Null means
        /// nothing was chosen, and an empty string means the blank first entry was chosen.
        /// </summary>
        private string selectedCulture = null;
        private IWindowsFormsEditorService edSvc;
        /// <summary>
        /// Static and built only once, so every editor instance shares it. It maps "DisplayName
        /// (Name)" to the culture name.
        /// </summary>
        private static Hashtable hashtable = null;
        #endregion

        #region PaintValue
        public override void PaintValue(PaintValueEventArgs e)
        {
            StiExpressionEditor.PaintExpressionMarker(e);
        }

        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            return true;
        }
        #endregion

        #region GetEditStyle
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Without an instance there is no report to edit, so EditValue returns null in that
            // case.
            if (context != null && context.Instance != null)
                return UITypeEditorEditStyle.DropDown;

            return base.GetEditStyle(context);
        }
        #endregion

        #region Events
        /// <summary>
        /// A single click chooses an item at once; the DoubleClick handler leads to the same code.
        /// </summary>
        protected void ListBox_Click(object sender, EventArgs e)
        {
            var lb = sender as StiListBox;

            if (lb.SelectedItem != null)
            {
                this.selectedCulture = lb.SelectedItem.ToString();
                this.edSvc.CloseDropDown();
            }
        }
        #endregion

        #region Methods
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context == null || context.Instance == null || provider == null)
                return null;

            this.edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            // Cleared on every open so that a choice from an earlier session can't decide this
            // result.
            this.selectedCulture = null;

            var report = context.Instance as StiReport;
            var expression = value as string;

            var toolTip = new ToolTip();

            var textBox = new TextBox
            {
                Dock = DockStyle.Fill,
                Hint = StiLocalization.Get("Editor", "TypeToSearch")
            };
            textBox.TextChanged += new EventHandler(MetricsSearch_TextChanged);
            // This runs before the drop-down is shown; the timer below sets focus again once the
            // panel is on screen.
            textBox.Focus();

            var insertBtn = new StiToolButton
            {
                AutoWidth = false,
                DrawBorder = true,
                Image = StiReportDesignImages.Actions.Expression(StiImageSize.Small, true),
                Dock = DockStyle.Right,
                Width = textBox.Height
            };
            toolTip.SetToolTip(insertBtn, Loc.Get("FormRichTextEditor", "Insert"));
            insertBtn.Click += (sender, e) =>
            {
                if (expression == null)
                    expression = "";

                // A value not wrapped in braces is a plain culture name, so the expression editor
                // starts empty instead of showing it.
                if (!expression.StartsWith("{"))
                    expression = "";

                if (Editors.StiTextEditor.EditTextExpression(report, ref expression))
                {
                    // This wraps the edited text in braces, for example Culture becomes {Culture}.
                    if (!expression.StartsWith("{"))
                        expression = "{" + expression;

                    if (!expression.EndsWith("}"))
                        expression = expression + "}";

                    report.Culture = expression;
                    // With selectedCulture set to null, EditValue falls through and returns
                    // report.Culture, which now holds the expression.
                    this.selectedCulture = null;
                    edSvc.CloseDropDown();
                }
            };

            var panelSearch = new StiPanel
            {
                Dock = DockStyle.Top,
                Padding = new Padding(StiScaleUI.I4),
                Height = textBox.Height + StiScaleUI.I8
            };
            panelSearch.Controls.Add(textBox);
            panelSearch.Controls.Add(new Panel() { Width = StiScaleUI.I4, Dock = DockStyle.Right });
            panelSearch.Controls.Add(insertBtn);

            var panel = new StiPanel
            {
                Dock = DockStyle.Top,
                Size = StiScaleUI.I(new Size(250, 400))
            };

            var separator = new StiSeparator { Dock = DockStyle.Top };

            var listBox = new StiListBox()
            {
                Width = StiScaleUI.XXI(250),
                ItemHeight = StiScaleUI.YYI(20),
                BorderStyle = BorderStyle.None,
                Dock = DockStyle.Fill
            };
            // Both events lead to the same handler, which returns early when no item is selected.
            listBox.DoubleClick += new EventHandler(this.ListBox_Click);
            listBox.Click += new EventHandler(this.ListBox_Click);
            this.BuildListBox(listBox, textBox.Text, value);

            // Order matters: MetricsSearch_TextChanged expects the list box at Controls[0]. The
            // fill control is also added first, so the docked top controls claim their space
            // before it.
            panel.Controls.Add(listBox);
            panel.Controls.Add(separator);
            panel.Controls.Add(panelSearch);

            // A one-shot timer stops and disposes itself on the first tick, then puts focus in the
            // search box 500 ms after the drop-down opens.
            var timerFocus = new Timer() { Interval = 500 };
            timerFocus.Tick += (sender, e) =>
            {
                timerFocus.Stop();
                timerFocus.Dispose();

                textBox.Focus();
            };
            timerFocus.Start();            

            // This blocks until CloseDropDown is called or the user dismisses the drop-down.
            this.edSvc.DropDownControl(panel);

            // The hashtable is already built here because BuildListBox ran above. A chosen display
            // name such as "French (France)  (fr-FR)" maps back to "fr-FR".
            if (this.selectedCulture != null && hashtable.ContainsKey(this.selectedCulture))
                return hashtable[this.selectedCulture];

            // The blank first row has the text "", which is not a hashtable key, so choosing it
            // clears the culture.
            if (this.selectedCulture == string.Empty)
                return string.Empty;

            // This covers a dismissed drop-down and the expression button, and returns the
            // report's current culture.
            return report.Culture;
        }

        private void MetricsSearch_TextChanged(object sender, EventArgs e)
        {
            var textBox = (sender as TextBox);
            // textBox.Parent is panelSearch, and its Parent is the outer panel that holds the list
            // box.
            var panel = textBox.Parent.Parent as StiPanel;
            var listBox = panel.Controls[0] as StiListBox;
            this.BuildListBox(listBox, textBox.Text, listBox.SelectedItem);
        }

        private void BuildListBox(StiListBox listBox, string search, object value)
        {
            // These cultures are moved to the front in this order; any name the system doesn't
            // know is skipped.
            string[] topCultures = { "en-US", "en-GB", "zh-CN", "nb-NO", "el-GR", "fr-FR", "de-DE", "it-IT", "ko-KR", "pt-BR", "pt-PT", "es-ES", "ja-JP", "cs-CZ", "ar-SA" };
            var cultures = new List<CultureInfo>();

            //remove to top
            var rootCultures = CultureInfo.GetCultures(CultureTypes.SpecificCultures).ToList();
            foreach (var topCulture in topCultures)
            {
                var acShow = rootCultures.FirstOrDefault(x => x.Name == topCulture);
                if (acShow != null)
                {
                    rootCultures.Remove(acShow);
                    cultures.Add(acShow);
                }
            }

            cultures.AddRange(rootCultures);

            BuildCash(cultures);

            listBox.BeginUpdate();
            listBox.Items.Clear();

            var items = new List<string>();
            foreach (var culture in cultures)
            {
                var displayName = $"{culture.DisplayName}  ({culture.Name})";
                // The match ignores case and checks the combined text, so the search can hit
                // either the display name or the code, for example "fr-" or "french".
                if (string.IsNullOrEmpty(search) || displayName.ToLower().Contains(search.ToLower()))
                {
                    items.Add(displayName);

                    // Marks the entry whose culture name equals value so it is selected again
                    // after the list is rebuilt.
                    if (culture.Name.Equals(value))
                        this.selectedCulture = displayName;
                }
            }

            // The blank entry always comes first, whatever the search text, so the culture can
            // always be cleared.
            listBox.Items.Add(string.Empty);

            foreach (var item in items)
            {
                listBox.Items.Add(item);
            }

            if (this.selectedCulture != null)
                listBox.SelectedItem = this.selectedCulture;

            listBox.EndUpdate();
        }
        #endregion

        #region Methods.Static
        private static void BuildCash(List<CultureInfo> cultures)
        {
            // Later calls return here, so the table reflects the cultures from the first call
            // only.
            if (hashtable != null)
                return;

            hashtable = new Hashtable();

            foreach (var culture in cultures)
            {
                // The key format must match the list text built in BuildListBox, two spaces
                // included, or the lookup in EditValue fails.
                var displayName = culture.DisplayName + "  (" + culture.Name + ")";
                hashtable.Add(displayName, culture.Name);
            }
        }
        #endregion
    }
}
