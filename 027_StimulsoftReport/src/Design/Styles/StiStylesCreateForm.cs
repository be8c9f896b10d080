using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Design.Controls;

namespace Stimulsoft.Report.Design
{
    /// <summary>
    /// The form of the style designer that makes a collection of styles of one color for the bands of the report
    /// (StiStylesCreator): the collection's name, the color, the nested levels and how much the color changes from
    /// level to level, the borders and the kinds of bands; whether the existing styles are removed. OK makes the
    /// styles (Styles); the choices are kept in the settings.
    /// </summary>
    public class StiStylesCreateForm : Form
    {
        #region Fields
        private const string SettingsKey = "StiStylesCreateForm";

        private readonly StiStyleDesigner styleDesigner;
        private readonly TextBox textBoxCollectionName = new TextBox();
        private readonly StiColorBoxUX colorBox = new StiColorBoxUX();
        private readonly ComboBox comboBoxNestedLevel = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly ComboBox comboBoxNestedFactor = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly CheckBox checkBoxBorders = new CheckBox();
        internal readonly CheckBox checkBoxRemoveExistingStyles = new CheckBox();
        private readonly Dictionary<string, CheckBox> bandBoxes = new Dictionary<string, CheckBox>();
        private static readonly string[] Bands =
        {
            "ReportTitle", "ReportSummary", "PageHeader", "PageFooter", "GroupHeader", "GroupFooter", "Header", "Data", "Footer"
        };
        #endregion

        #region Properties
        /// <summary>
        /// The styles made by OK.
        /// </summary>
        public List<StiBaseStyle> Styles { get; private set; }
        #endregion

        #region Methods
        private string GetNewCollectionName()
        {
            var name = StiLocalization.Get("Report", "Collection");
            var index = 1;
            while (styleDesigner.HashStyles.ContainsKey(name + index)) index++;
            return name + index;
        }

        private Label AddRow(string text, Control control, ref int top)
        {
            var label = new Label { Text = text, Left = 12, Top = top + 3, Width = 140 };
            control.Left = 160;
            control.Top = top;
            control.Width = 180;
            Controls.Add(label);
            Controls.Add(control);
            top += 28;
            return label;
        }

        private void ButtonOk_Click(object sender, EventArgs e)
        {
            var creator = new StiStylesCreator(styleDesigner.HashAllStyles)
            {
                ShowBorders = checkBoxBorders.Checked,
                MaxNestedLevel = comboBoxNestedLevel.SelectedIndex + 1,
                NestedFactor = (StiNestedFactor)comboBoxNestedFactor.SelectedIndex,
                ShowReportTitles = bandBoxes["ReportTitle"].Checked,
                ShowReportSummaries = bandBoxes["ReportSummary"].Checked,
                ShowPageHeaders = bandBoxes["PageHeader"].Checked,
                ShowPageFooters = bandBoxes["PageFooter"].Checked,
                ShowGroupHeaders = bandBoxes["GroupHeader"].Checked,
                ShowGroupFooters = bandBoxes["GroupFooter"].Checked,
                ShowHeaders = bandBoxes["Header"].Checked,
                ShowDatas = bandBoxes["Data"].Checked,
                ShowFooters = bandBoxes["Footer"].Checked
            };
            Styles = creator.CreateStyles(textBoxCollectionName.Text, colorBox.SelectedColor);
            SaveSettings();
        }

        private void SaveSettings()
        {
            StiSettings.Load();
            StiSettings.Set(SettingsKey, "RemoveExistingStyles", checkBoxRemoveExistingStyles.Checked);
            StiSettings.Set(SettingsKey, "ShowBorders", checkBoxBorders.Checked);
            StiSettings.Set(SettingsKey, "NestedLevel", comboBoxNestedLevel.SelectedIndex);
            StiSettings.Set(SettingsKey, "NestedFactor", comboBoxNestedFactor.SelectedIndex);
            StiSettings.Set(SettingsKey, "SelectedColor", colorBox.SelectedColor);
            foreach (var band in Bands)
                StiSettings.Set(SettingsKey, band, bandBoxes[band].Checked);
            StiSettings.Save();
        }
        #endregion

        #region this
        public StiStylesCreateForm(StiStyleDesigner styleDesigner, StiReport report)
        {
            this.styleDesigner = styleDesigner;

            Text = StiLocalization.Get("FormStyleDesigner", "CreateStyleCollection");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;

            var top = 12;
            AddRow(StiLocalization.Get("Report", "LabelCollectionName"), textBoxCollectionName, ref top);
            AddRow(StiLocalization.Get("Report", "LabelColor"), colorBox, ref top);
            AddRow(StiLocalization.Get("Report", "LabelNestedLevel"), comboBoxNestedLevel, ref top);
            AddRow(StiLocalization.Get("Report", "LabelFactorLevel"), comboBoxNestedFactor, ref top);

            for (var index = 1; index <= 10; index++)
                comboBoxNestedLevel.Items.Add(index.ToString());

            comboBoxNestedFactor.Items.Add(StiLocalization.Get("PropertyEnum", "StiNestedFactorHigh"));
            comboBoxNestedFactor.Items.Add(StiLocalization.Get("PropertyEnum", "StiNestedFactorNormal"));
            comboBoxNestedFactor.Items.Add(StiLocalization.Get("PropertyEnum", "StiNestedFactorLow"));

            checkBoxBorders.Text = StiLocalization.Get("PropertyMain", "Borders");
            checkBoxRemoveExistingStyles.Text = StiLocalization.Get("FormStyleDesigner", "RemoveExistingStyles");
            foreach (var box in new[] { checkBoxBorders, checkBoxRemoveExistingStyles })
            {
                box.Left = 12;
                box.Top = top;
                box.Width = 330;
                Controls.Add(box);
                top += 24;
            }

            foreach (var band in Bands)
            {
                var box = new CheckBox
                {
                    Text = StiLocalization.Get("Components", "Sti" + band + "Band"),
                    Left = 12 + (bandBoxes.Count % 2) * 170,
                    Top = top,
                    Width = 165
                };
                bandBoxes[band] = box;
                Controls.Add(box);
                if (bandBoxes.Count % 2 == 0) top += 24;
            }
            top += 36;

            var buttonOk = new Button { Text = StiLocalization.Get("Buttons", "Ok"), DialogResult = DialogResult.OK, Left = 176, Top = top, Width = 80 };
            var buttonCancel = new Button { Text = StiLocalization.Get("Buttons", "Cancel"), DialogResult = DialogResult.Cancel, Left = 262, Top = top, Width = 80 };
            buttonOk.Click += ButtonOk_Click;
            Controls.Add(buttonOk);
            Controls.Add(buttonCancel);
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
            ClientSize = new Size(354, top + 36);

            textBoxCollectionName.Text = GetNewCollectionName();
            StiSettings.Load();
            checkBoxRemoveExistingStyles.Checked = StiSettings.GetBool(SettingsKey, "RemoveExistingStyles", true);
            checkBoxBorders.Checked = StiSettings.GetBool(SettingsKey, "ShowBorders", true);
            comboBoxNestedLevel.SelectedIndex = Math.Min(9, Math.Max(0, StiSettings.GetInt(SettingsKey, "NestedLevel", 0)));
            comboBoxNestedFactor.SelectedIndex = Math.Min(2, Math.Max(0, StiSettings.GetInt(SettingsKey, "NestedFactor", 2)));
            colorBox.SelectedColor = StiSettings.GetColor(SettingsKey, "SelectedColor", Color.FromArgb(68, 114, 196));
            foreach (var band in Bands)
                bandBoxes[band].Checked = StiSettings.GetBool(SettingsKey, band, true);
        }
        #endregion
    }
}
