using System;
using System.Linq;
using System.Windows.Forms;

using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Export;
using Stimulsoft.Controls;
using Stimulsoft.Dashboard.Export.Settings;

namespace Stimulsoft.Dashboard.Viewer.Export
{
    /// <summary>
    /// The settings of an image export of a dashboard element: the type of the image and whether it opens after the export.
    /// </summary>
    public class StiDashboardImageExportSetupForm : StiForm
    {
        #region Fields
        private StiButtonPanel groupLineButtons;
        private StiButton buttonOk;
        private StiButton buttonCancel;
        private StiPanel panelOpenAfterExport;
        private StiCheckBox checkBoxOpenAfterExport;
        private StiPanel panelImageType;
        private StiLabel labelImageType;
        private StiComboBox comboBoxImageType;
        private static readonly StiImageType[] imageTypes = { StiImageType.Png, StiImageType.Jpeg, StiImageType.Bmp, StiImageType.Gif, StiImageType.Tiff, StiImageType.Svg };
        #endregion

        #region Methods
        public StiDashboardExportSettings GetExportSettings()
        {
            return new StiImageDashboardExportSettings
            {
                ImageType = imageTypes[Math.Max(0, comboBoxImageType.SelectedIndex)],
                OpenAfterExport = checkBoxOpenAfterExport.Checked
            };
        }

        private void LoadSettings()
        {
            StiSettings.Load();
            comboBoxImageType.SelectedIndex = Math.Min(imageTypes.Length - 1, Math.Max(0, StiSettings.GetInt(Name, "ImageType", 0)));
            checkBoxOpenAfterExport.Checked = StiSettings.GetBool(Name, "OpenAfterExport", true);
        }

        private void This_OkClick(object sender, EventArgs e)
        {
            StiSettings.Load();
            StiSettings.Set(Name, "ImageType", comboBoxImageType.SelectedIndex);
            StiSettings.Set(Name, "OpenAfterExport", checkBoxOpenAfterExport.Checked);
            StiSettings.Save();
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            groupLineButtons = new StiButtonPanel { Dock = DockStyle.Bottom, LinePosition = StiLinePosition.Top, Height = 50 };
            buttonOk = new StiButton { Dock = DockStyle.Right, FixedHeight = true, Width = 75, Text = Loc.Get("Buttons", "Ok") };
            buttonCancel = new StiButton { Dock = DockStyle.Right, FixedHeight = true, Width = 75, Text = Loc.Get("Buttons", "Cancel"), DialogResult = DialogResult.Cancel };
            buttonOk.Click += This_OkClick;
            groupLineButtons.Controls.Add(buttonOk);
            groupLineButtons.Controls.Add(buttonCancel);

            panelOpenAfterExport = new StiPanel { Dock = DockStyle.Bottom, Height = 42 };
            checkBoxOpenAfterExport = new StiCheckBox { Location = new System.Drawing.Point(12, 12), Size = new System.Drawing.Size(320, 24), Text = Loc.Get("Export", "OpenAfterExport") };
            panelOpenAfterExport.Controls.Add(checkBoxOpenAfterExport);

            panelImageType = new StiPanel { Dock = DockStyle.Bottom, Height = 37 };
            labelImageType = new StiLabel { Location = new System.Drawing.Point(12, 13), Size = new System.Drawing.Size(155, 22), Text = Loc.Get("Export", "ImageType") };
            comboBoxImageType = new StiComboBox { Location = new System.Drawing.Point(175, 12), Size = new System.Drawing.Size(157, 24), DropDownStyle = ComboBoxStyle.DropDownList };
            comboBoxImageType.Items.AddRange(imageTypes.Select(t => (object)t.ToString().ToUpperInvariant()).ToArray());
            panelImageType.Controls.Add(labelImageType);
            panelImageType.Controls.Add(comboBoxImageType);

            Name = "StiDashboardImageExportSetupForm";
            Text = Loc.Get("Export", "ExportTypeImageFile").Replace("...", "") + " - " + Loc.Get("Export", "title").Replace("&", "_");
            ClientSize = new System.Drawing.Size(344, 131);
            Controls.Add(panelImageType);
            Controls.Add(panelOpenAfterExport);
            Controls.Add(groupLineButtons);
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }
        #endregion

        public StiDashboardImageExportSetupForm(IStiElement element)
        {
            StiFormExt.InitializeNetCoreFont(this);
            InitializeComponent();
            LoadSettings();
        }
    }
}
