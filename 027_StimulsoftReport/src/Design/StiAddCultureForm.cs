/*
 * Dialog for naming a culture to add to a report's globalization data, with an option to
 * machine-translate the report's texts for it. Clicking the culture box builds a popup once, with
 * a search line and a filtered culture list. Picking an entry writes its name back into the box,
 * though text typed there is accepted too. On OK the box text becomes a new
 * StiGlobalizationContainer filled from the report, and only then may translation run over its
 * items. The caller reads GlobalizationContainer after the dialog ends with DialogResult.OK.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Controls.Win.DotNetBar.Controls;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Base.DraleBex;
using System.Drawing;
using System.Globalization;
using Stimulsoft.Report.Controls;
using System.Linq;
using System.Collections.Generic;

namespace Stimulsoft.Report.Design
{
    /// <summary>
    /// Implements IStiVisualThemeControl so the progress ring can be recoloured when the theme
    /// changes.
    /// </summary>
    public class StiAddCultureForm : StiForm, IStiVisualThemeControl
    {
        #region Methods  
        public override void RefreshThemeColors()
        {
            // The progress ring is a DotNetBar control, so its colours are set here by hand from
            // the current StiUX palette.
            progressTranslate.BackColor = StiUX.Background;
            progressTranslate.ProgressColor = StiUX.Accent;
        }
        #endregion

        #region Fields
        private StiReport report;
        private StiPopup popupCulture;
        /// <summary>
        /// Shared between BuildListBox, which re-selects it on rebuild, and ListBox_Click, which
        /// sets it; it is null until a list entry is picked.
        /// </summary>
        private CultureWrapper selectedCulture = null;
        private Stimulsoft.Controls.StiTextBox textBoxSearch;
        /// <summary>
        /// Set by the FormClosed handler and read after the translation await, so a dialog closed
        /// during translation is not given a result.
        /// </summary>
        private bool isClosed = false;
        private System.ComponentModel.IContainer components;
        private Stimulsoft.Controls.StiButtonPanel groupLineButtons;
        private Stimulsoft.Controls.StiButton buttonOk;
        private Stimulsoft.Controls.StiButton buttonCancel;
        private Stimulsoft.Controls.StiLabel labelName;
        private System.Windows.Forms.ErrorProvider errorProvider;
        private Stimulsoft.Controls.StiToolButton separatorButtons;
        private Stimulsoft.Controls.StiEditBox textBoxCulture;
        private Stimulsoft.Controls.StiCheckBox checkBoxTranslate;
        private Stimulsoft.Controls.StiToolButton stiToolButton1;
        private Stimulsoft.Controls.Win.DotNetBar.Controls.CircularProgress progressTranslate;
        #endregion

        #region Properties
        /// <summary>
        /// The text in the box: a pick from the list writes its name there, so a culture name
        /// typed by hand afterwards is taken as well.
        /// </summary>
        internal string SelectedCultureName => textBoxCulture.Text;

        /// <summary>
        /// Null when nothing is picked or when the blank first list entry was picked.
        /// </summary>
        private string SelectedCultureWrapperName => selectedCulture?.Culture.Name;

        /// <summary>
        /// Stays null until OK passes validation, so callers should read it only after an OK
        /// result.
        /// </summary>
        public StiGlobalizationContainer GlobalizationContainer { get; private set; }
        #endregion

        #region Rutines
        private void Localize()
        {
            Text = StiLocalization.Get("FormGlobalizationEditor", "title");
            labelName.Text = Loc.GetMain("Culture");

            checkBoxTranslate.Text = StiLocalization.Get("DraleBex", "Translate");

            buttonOk.Text = StiLocalization.Get("Buttons", "Ok");
            buttonCancel.Text = StiLocalization.Get("Buttons", "Cancel");
        }
        #endregion

        private void DoScaling()
        {
            errorProvider.Icon = StiErrorProviderHelper.GetIcon(StiControlImages.SystemParts.Warning());

            // Matches the label height to the edit box so the two stay aligned after scaling.
            labelName.Height = textBoxCulture.Height;
        }

        public StiAddCultureForm(StiReport report, string currentCulture = null)
        {
            StiFormExt.InitializeNetCoreFont(this);
            DoubleBuffered = true;

            this.InitializeComponent();
            // In the designer the form is only laid out, so report wiring and localization are
            // skipped.
            if (this.DesignMode)
                return;
 
            this.report = report;
            if (currentCulture != null)
                this.textBoxCulture.Text = currentCulture;

            // The checkbox is hidden when AI chat is off, and This_OkClick also checks Visible, so
            // a hidden box never triggers translation.
            checkBoxTranslate.Visible = StiAIHelper.IsAIChatEnabled();

            ShowIcon = false;
            Localize();
            DoScaling();
            RefreshThemeColors();
        }

        #region Methods.CultureManager
        List<CultureWrapper> BuildCultures()
        {
            // Cultures in this array are moved to the head of the list in this order; names not
            // returned by GetCultures are skipped.
            string[] topCultures = new string[]
            {
                "en-US",
                "en-GB",
                "zh-CN",
                "nb-NO",
                "el-GR",
                "fr-FR",
                "de-DE",
                "it-IT",
                "ko-KR",
                "pt-BR",
                "pt-PT",
                "es-ES",
                "ja-JP",
                "cs-ES",
                "ar-SA"
            };

            var cultures =
                from culture in GetCultures()
                select new CultureWrapper(culture);
            var list = cultures.ToList<CultureWrapper>();

            List<CultureWrapper> newList = new List<CultureWrapper>();
            // Example: if GetCultures returns de-AT, en-US, fr-FR, the result is en-US, fr-FR,
            // de-AT, because the preferred ones come first in array order and the rest keep their
            // original order. Only the first match per name is moved.
            foreach (var topCulture in topCultures)
            {
                var item = list.FirstOrDefault(x => x.Culture.Name == topCulture);
                if (item != null)
                {
                    list.Remove(item);
                    newList.Add(item);
                }
            }
            newList.AddRange(list);

            return newList;
        }

        void BuildListBox(StiListBox listBox, string search, object value)
        {
            // A new set of wrappers is built on every call, so each rebuild gives fresh object
            // instances.
            var cultures = BuildCultures();

            listBox.BeginUpdate();
            listBox.Items.Clear();
            // The blank first entry is added regardless of the search text, so a filtered list is
            // never empty.
            listBox.Items.Add(string.Empty);
            foreach (var wrp in cultures)
            {
                // Matching is case-insensitive against the display text "DisplayName  (Name)", so
                // a search like "fr-" or "french" both hit French (France).
                if (string.IsNullOrEmpty(search) || wrp.ToString().ToLower().Contains(search.ToLower()))
                {
                    listBox.Items.Add(wrp);
                    // selectedCulture is only overwritten here on a match and is never cleared by
                    // this method.
                    if (wrp.Culture.Name.Equals(value))
                        selectedCulture = wrp;
                }
            }
            if (selectedCulture != null)
                listBox.SelectedItem = selectedCulture;
            listBox.EndUpdate();
        }

        private class CultureWrapper
        {
            #region Properties
            public CultureInfo Culture { get; }
            #endregion

            #region Methods.Override
            public override string ToString()
            {
                // Two spaces separate the display name from the code; the search in BuildListBox
                // matches against this whole string.
                return Culture.DisplayName + "  (" + Culture.Name + ")";
            }
            #endregion

            #region Constructors
            public CultureWrapper(CultureInfo culture)
            {
                Culture = culture;
            }
            #endregion
        }
        #endregion

        static CultureInfo[] GetCultures()
        {
            // An options hook may supply its own culture list; when it returns null, all specific
            // cultures from the runtime are used.
            var cultures = StiOptions.Designer.InvokeGetCulturesListForGlobalizationEditor() ?? CultureInfo.GetCultures(CultureTypes.SpecificCultures);
            // Cultures with a blank name, such as the invariant culture, are dropped so no empty
            // culture code can be offered.
            return cultures.Where(c => !string.IsNullOrWhiteSpace(c.Name)).ToArray();
        }

        private void CreateMenuItems()
        {
            // The popup is built once and reused, so the search text and list persist between
            // openings.
            if (popupCulture != null)
                return;

            textBoxSearch = new StiTextBox
            {
                Dock = DockStyle.Fill,
                Hint = StiLocalization.Get("Editor", "TypeToSearch"),
            };
            textBoxSearch.TextChanged += MetricsSearch_TextChanged;
            textBoxSearch.Focus();

            var groupLineSearch = new StiPanel
            {
                Dock = DockStyle.Top,
                Padding = new Padding(StiScaleUI.I4),
                Height = textBoxSearch.Height + StiScaleUI.I8
            };
            groupLineSearch.Controls.Add(textBoxSearch);

            var panelMain = new StiPanel()
            {
                Dock = DockStyle.Top,
                Size = StiScaleUI.I(new Size(250, 400)),
                Padding = new Padding(StiScaleUI.I1),
            };
            panelMain.Paint += StiIconControlHelper.PanelRootPainter;

            var separatorSearch = new StiSeparator
            {
                Dock = DockStyle.Top
            };

            var listBox = new StiListBox
            {
                Width = StiScaleUI.XXI(250),
                ItemHeight = StiScaleUI.YYI(20),
                BorderStyle = BorderStyle.None,
                Dock = DockStyle.Fill,
            };
            listBox.DoubleClick += ListBox_Click;
            listBox.Click += ListBox_Click;
            BuildListBox(listBox, textBoxSearch.Text, null);

            // The list is added first so it sits at index 0 of panelMain.Controls, which
            // MetricsSearch_TextChanged relies on. WinForms docks the last-added control first, so
            // the search line ends up at the top, the separator under it, and the list fills the
            // rest.
            panelMain.Controls.Add(listBox);
            panelMain.Controls.Add(separatorSearch);
            panelMain.Controls.Add(groupLineSearch);

            this.popupCulture = new StiPopup(panelMain);
        }
        private async Task TranslateAsync(string cultureName)
        {
            // Relies on This_OkClick having just created and filled GlobalizationContainer.
            var container = GlobalizationContainer;
            var list = new List<object>();

            foreach (StiGlobalizationItem item in container.Items)
            {
                if (!string.IsNullOrEmpty(item.Text))
                {
                    // Texts that are a single expression wrapped in braces, e.g.
                    // "{Customers.Name}", are left untranslated. "Total: {Sum}" is still sent
                    // because it does not start with a brace.
                    if (!(item.Text.StartsWith("{") && item.Text.EndsWith("}")))
                        list.Add(item);
                }
            }

            if (list.Count > 0)
            {
                var gl = StiAIAssistantCreator.GetGlobalizationChatSession();
                // With no chat session available, or nothing to send, the method finishes without
                // changes.
                if (gl != null)
                    await gl.DoAsync(cultureName, list);
            }
        }
        #region Handlers.Override  
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // A one-shot 200 ms timer moves focus to the culture box after the form has appeared;
            // it stops and disposes itself on its first tick.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 200;
            timer.Tick += (a, b) =>
            {
                timer.Stop();
                timer.Dispose();
                this.textBoxCulture.Focus();
            };
            timer.Start();
        }
        #endregion

        #region Handlers
        private void This_FormClosed(object sender, FormClosedEventArgs e)
        {
            isClosed = true;
        }
        private async void This_OkClick(object sender, EventArgs e)
        {
            if (textBoxCulture.Text.Trim().Length == 0)
            {
                // Blank or whitespace-only input shows an error icon and keeps the dialog open.
                errorProvider.SetError(textBoxCulture, string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Name")));
                textBoxCulture.Focus();
                // Narrows the box to leave room for the error icon: if Width were 425 and Left
                // 155, the new width at 100% scale is 425 - 155 - 48 = 222.
                textBoxCulture.Width = this.Width - textBoxCulture.Left - StiScaleUI.I(48);
            }
            else
            {
                // The raw box text is used, so a hand-typed culture name works even if it was
                // never picked from the list.
                this.GlobalizationContainer = new StiGlobalizationContainer(SelectedCultureName);
                this.GlobalizationContainer.FillItemsFromReport(report);

                if (checkBoxTranslate.Visible && checkBoxTranslate.Checked)
                {
                    // OK, the checkbox and the culture box are disabled during translation, but
                    // Cancel stays usable.
                    buttonOk.Enabled = false;
                    checkBoxTranslate.Enabled = false;
                    textBoxCulture.Enabled = false;

                    progressTranslate.Visible = true;
                    progressTranslate.Value = 0;
                    progressTranslate.IsRunning = true;

                    await TranslateAsync(SelectedCultureName);

                    progressTranslate.IsRunning = false;
                    progressTranslate.Visible = false;
                    progressTranslate.Value = 0;

                    // If the dialog was closed while awaiting, the method returns without setting
                    // DialogResult.
                    if (isClosed) return;

                    // Setting DialogResult closes a modal dialog and reports OK to the caller.
                    DialogResult = DialogResult.OK;
                }
                else
                {
                    DialogResult = DialogResult.OK;
                }
            }
        }

        private void MetricsSearch_TextChanged(object sender, EventArgs e)
        {
            var textBox = sender as StiTextBox;
            // textBox.Parent is the search line panel and its Parent is panelMain, whose first
            // control is the list box.
            var groupLineSearch = textBox.Parent.Parent as StiPanel;
            var listBox = groupLineSearch.Controls[0] as StiListBox;

            BuildListBox(listBox, textBox.Text, listBox.SelectedItem);
        }

        private void TextBoxExpression_Click(object sender, EventArgs e)
        {
            CreateMenuItems();

            // RectangleToScreen(Rectangle.Empty) gives the box's client origin in screen
            // coordinates, where Bottom equals Top. Adding the box height and a scaled 2 px places
            // the popup just below the box.
            var pt = new Point(textBoxCulture.RectangleToScreen(Rectangle.Empty).Left, textBoxCulture.RectangleToScreen(Rectangle.Empty).Bottom + textBoxCulture.Height + StiScaleUI.I2);

            popupCulture.Show(pt);
            textBoxSearch.Focus();
        }

        protected void ListBox_Click(object sender, EventArgs e)
        {
            var listBox = sender as StiListBox;
            if (listBox.SelectedItem != null)
            {
                selectedCulture = listBox.SelectedItem as CultureWrapper;
                var nameWrp = SelectedCultureWrapperName;            

                // BeginInvoke needs a window handle, so one is created first if needed.
                if (!IsHandleCreated) CreateHandle();
                // The name is captured before the call, and the box update is queued on the form's
                // message loop to run after this handler and the popup close.
                BeginInvoke(new MethodInvoker(() => { 
                    textBoxCulture.Text = nameWrp;
                }));
                
                popupCulture.Close();
            }
        }
        #endregion

        #region Methods
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }
        #endregion

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupLineButtons = new Stimulsoft.Controls.StiButtonPanel();
            this.progressTranslate = new Stimulsoft.Controls.Win.DotNetBar.Controls.CircularProgress();
            this.stiToolButton1 = new Stimulsoft.Controls.StiToolButton();
            this.checkBoxTranslate = new Stimulsoft.Controls.StiCheckBox();
            this.buttonOk = new Stimulsoft.Controls.StiButton();
            this.separatorButtons = new Stimulsoft.Controls.StiToolButton();
            this.buttonCancel = new Stimulsoft.Controls.StiButton();
            this.textBoxCulture = new Stimulsoft.Controls.StiEditBox();
            this.labelName = new Stimulsoft.Controls.StiLabel();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.groupLineButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // groupLineButtons
            // 
            this.groupLineButtons.Controls.Add(this.progressTranslate);
            this.groupLineButtons.Controls.Add(this.stiToolButton1);
            this.groupLineButtons.Controls.Add(this.checkBoxTranslate);
            this.groupLineButtons.Controls.Add(this.buttonOk);
            this.groupLineButtons.Controls.Add(this.separatorButtons);
            this.groupLineButtons.Controls.Add(this.buttonCancel);
            this.groupLineButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupLineButtons.Location = new System.Drawing.Point(0, 50);
            this.groupLineButtons.Margin = new System.Windows.Forms.Padding(2);
            this.groupLineButtons.Name = "groupLineButtons";
            this.groupLineButtons.Size = new System.Drawing.Size(409, 50);
            this.groupLineButtons.TabIndex = 2;
            // 
            // progressTranslate
            // 
            this.progressTranslate.BackgroundStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.progressTranslate.Dock = System.Windows.Forms.DockStyle.Right;
            this.progressTranslate.Location = new System.Drawing.Point(205, 12);
            this.progressTranslate.Margin = new System.Windows.Forms.Padding(6);
            this.progressTranslate.Name = "progressTranslate";
            this.progressTranslate.ProgressBarType = Stimulsoft.Controls.Win.DotNetBar.eCircularProgressType.Donut;
            this.progressTranslate.Size = new System.Drawing.Size(26, 26);
            this.progressTranslate.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.OfficeXP;
            this.progressTranslate.TabIndex = 14;
            this.progressTranslate.TabStop = false;
            this.progressTranslate.Visible = false;
            // 
            // stiToolButton1
            // 
            this.stiToolButton1.Dock = System.Windows.Forms.DockStyle.Right;
            this.stiToolButton1.Location = new System.Drawing.Point(231, 12);
            this.stiToolButton1.Name = "stiToolButton1";
            this.stiToolButton1.Size = new System.Drawing.Size(8, 26);
            this.stiToolButton1.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.stiToolButton1.TabIndex = 15;
            // 
            // checkBoxTranslate
            // 
            this.checkBoxTranslate.BackFill = Stimulsoft.Controls.StiFill.None;
            this.checkBoxTranslate.Location = new System.Drawing.Point(12, 14);
            this.checkBoxTranslate.Name = "checkBoxTranslate";
            this.checkBoxTranslate.Size = new System.Drawing.Size(192, 24);
            this.checkBoxTranslate.TabIndex = 13;
            this.checkBoxTranslate.Text = "Translate using DraleBex";
            // 
            // buttonOk
            // 
            this.buttonOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonOk.FixedHeight = true;
            this.buttonOk.Location = new System.Drawing.Point(239, 12);
            this.buttonOk.Margin = new System.Windows.Forms.Padding(2);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 26);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = "Ok";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.This_OkClick);
            // 
            // separatorButtons
            // 
            this.separatorButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.separatorButtons.Location = new System.Drawing.Point(314, 12);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new System.Drawing.Size(8, 26);
            this.separatorButtons.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.separatorButtons.TabIndex = 11;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonCancel.FixedHeight = true;
            this.buttonCancel.Location = new System.Drawing.Point(322, 12);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(2);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 26);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // textBoxCulture
            // 
            this.textBoxCulture.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxCulture.Location = new System.Drawing.Point(155, 12);
            this.textBoxCulture.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxCulture.Name = "textBoxCulture";
            this.textBoxCulture.Size = new System.Drawing.Size(242, 24);
            this.textBoxCulture.TabIndex = 12;
            this.textBoxCulture.Click += new System.EventHandler(this.TextBoxExpression_Click);
            // 
            // labelName
            // 
            this.labelName.Location = new System.Drawing.Point(12, 13);
            this.labelName.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(139, 21);
            this.labelName.TabIndex = 1;
            this.labelName.Text = "Culture";
            this.labelName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            this.errorProvider.DataMember = "";
            this.errorProvider.Icon = Stimulsoft.Base.Drawing.StiIconUtils.GetIcon("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.ErrorProvider.ico");
            // 
            // StiAddCultureForm
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(409, 100);
            this.Controls.Add(this.textBoxCulture);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.groupLineButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiAddCultureForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add Culture";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.This_FormClosed);
            this.groupLineButtons.ResumeLayout(false);
            this.groupLineButtons.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
