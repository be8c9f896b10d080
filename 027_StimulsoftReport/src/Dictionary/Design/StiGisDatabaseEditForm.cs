using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Design.Helpers;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Helpers;
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace Stimulsoft.Report.Dictionary.Design
{
    /// <summary>
    /// The dialog of a GIS connection: name, alias, the path of the data (a file, a web address or a resource of the
    /// report), the kind of the data (WKT or GeoJSON) and, for WKT, the separator of its values (written from the
    /// data editors that open it and the WPF designer's GIS window, in the style of the dBase form).
    /// </summary>
    public class StiGisDatabaseEditForm : StiForm
    {
        #region Fields
        private readonly StiReport report;
        private readonly string originalName;
        private string oldValue;

        private StiLabel labelName;
        private StiLabel labelAlias;
        private StiLabel labelFilePath;
        private StiLabel labelDataType;
        private StiLabel labelSeparator;
        public StiTextBox tbName;
        public StiTextBox tbAlias;
        public StiEditBox bePathData;
        private StiComboBox comboBoxDataType;
        private StiTextBox textBoxSeparator;
        private StiButtonPanel panelButtons;
        private StiButton btOk;
        private StiButton btCancel;
        private ErrorProvider errorProvider;
        private readonly Container components = new Container();
        #endregion

        #region Properties
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Separator
        {
            get
            {
                return this.textBoxSeparator.Text;
            }
            set
            {
                this.textBoxSeparator.Text = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiGisDataType DataType
        {
            get
            {
                return this.comboBoxDataType.SelectedIndex == 1 ? StiGisDataType.GeoJSON : StiGisDataType.Wkt;
            }
            set
            {
                this.comboBoxDataType.SelectedIndex = value == StiGisDataType.GeoJSON ? 1 : 0;
            }
        }
        #endregion

        #region Methods
        private void InitializeComponent()
        {
            this.labelName = new StiLabel { Text = "Name:", Location = new System.Drawing.Point(12, 14), Size = new System.Drawing.Size(120, 20) };
            this.tbName = new StiTextBox { Location = new System.Drawing.Point(140, 12), Size = new System.Drawing.Size(300, 24), TabIndex = 0 };
            this.labelAlias = new StiLabel { Text = "Alias:", Location = new System.Drawing.Point(12, 46), Size = new System.Drawing.Size(120, 20) };
            this.tbAlias = new StiTextBox { Location = new System.Drawing.Point(140, 44), Size = new System.Drawing.Size(300, 24), TabIndex = 1 };
            this.labelFilePath = new StiLabel { Text = "Path to Data:", Location = new System.Drawing.Point(12, 78), Size = new System.Drawing.Size(120, 20) };
            this.bePathData = new StiEditBox { Location = new System.Drawing.Point(140, 76), Size = new System.Drawing.Size(400, 24), TabIndex = 2 };
            this.labelDataType = new StiLabel { Text = "Data Type:", Location = new System.Drawing.Point(12, 110), Size = new System.Drawing.Size(120, 20) };
            this.comboBoxDataType = new StiComboBox { Location = new System.Drawing.Point(140, 108), Size = new System.Drawing.Size(150, 24), TabIndex = 3 };
            this.labelSeparator = new StiLabel { Text = "Separator:", Location = new System.Drawing.Point(12, 142), Size = new System.Drawing.Size(120, 20) };
            this.textBoxSeparator = new StiTextBox { Location = new System.Drawing.Point(140, 140), Size = new System.Drawing.Size(80, 24), TabIndex = 4 };
            this.btOk = new StiButton { Text = "Ok", Dock = DockStyle.Right, Size = new System.Drawing.Size(75, 26), TabIndex = 5 };
            this.btCancel = new StiButton { Text = "Cancel", Dock = DockStyle.Right, Size = new System.Drawing.Size(75, 26), TabIndex = 6, DialogResult = DialogResult.Cancel };
            this.panelButtons = new StiButtonPanel { Dock = DockStyle.Bottom, Height = 50 };
            this.errorProvider = new ErrorProvider(this.components);

            this.panelButtons.Controls.Add(this.btOk);
            this.panelButtons.Controls.Add(this.btCancel);

            this.btOk.Click += this.This_OkClick;
            this.bePathData.ButtonClick += this.TextBoxPathData_ButtonClick;
            this.comboBoxDataType.SelectedIndexChanged += this.ComboBoxDataType_SelectedIndexChanged;
            this.tbName.Enter += (sender, e) => this.oldValue = this.tbName.Text;
            this.tbName.Leave += this.TextBoxName_Leave;
            this.HelpButtonClicked += (sender, e) => StiHelpProvider.ShowHelpInBrowser(StiHelpProvider.Report.DictionaryDatasources);

            this.AcceptButton = this.btOk;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(560, 226);
            this.Controls.AddRange(new Control[]
            {
                this.labelName, this.tbName, this.labelAlias, this.tbAlias, this.labelFilePath, this.bePathData,
                this.labelDataType, this.comboBoxDataType, this.labelSeparator, this.textBoxSeparator, this.panelButtons
            });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "StiGisDatabaseEditForm";
        }

        public void Localize()
        {
            this.labelName.Text = Loc.GetCleaned("Report", "LabelName");
            this.labelAlias.Text = Loc.GetCleaned("Report", "LabelAlias");
            this.labelFilePath.Text = Loc.GetCleaned("FormDatabaseEdit", "PathGisData");
            this.labelSeparator.Text = Loc.GetCleaned("Export", "Separator");
            this.labelDataType.Text = Loc.GetCleaned("PropertyMain", "DataType");

            this.btOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.btCancel.Text = StiLocalization.Get("Buttons", "Cancel");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) this.components.Dispose();
            base.Dispose(disposing);
        }

        private bool IsEditMode()
        {
            return this.originalName != null;
        }
        #endregion

        #region Handlers
        /// <summary>
        /// The separator is asked only for WKT data.
        /// </summary>
        private void ComboBoxDataType_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.labelSeparator.Visible = this.textBoxSeparator.Visible = this.DataType == StiGisDataType.Wkt;
        }

        private void TextBoxPathData_ButtonClick(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog())
            {
                dialog.Filter = this.DataType == StiGisDataType.Wkt ? "WKT files (*.wkt)|*.wkt|All files (*.*)|*.*" : "GeoJSON files (*.json)|*.json|All files (*.*)|*.*";
                if (dialog.ShowDialog(this) != DialogResult.OK) return;

                // A new connection whose name the user has not typed takes the name of the file.
                if (!IsEditMode() && string.IsNullOrWhiteSpace(this.tbName.Text))
                    this.tbName.Text = this.tbAlias.Text = StiNameCreation.CreateConnectionName(this.report, Path.GetFileNameWithoutExtension(dialog.FileName));

                this.bePathData.Text = dialog.FileName;
            }
        }

        private void TextBoxName_Leave(object sender, EventArgs e)
        {
            // The alias follows the name only while it still equals the name it held on entry.
            if (this.oldValue == this.tbAlias.Text)
                this.tbAlias.Text = this.tbName.Text;
        }

        /// <summary>
        /// A name is required and may not be the name of another connection of the report.
        /// </summary>
        private void This_OkClick(object sender, EventArgs e)
        {
            if (this.tbName.Focused) TextBoxName_Leave(null, null);

            if (this.tbName.Text.Trim().Length == 0)
            {
                this.errorProvider.SetError(this.tbName, StiFieldChecker.NameRequire);
                this.tbName.Focus();
                return;
            }

            if (this.tbName.Text != this.originalName && StiNameCreation.IsConnectionNameExists(this.report, this.tbName.Text))
            {
                this.errorProvider.SetError(this.tbName, StiFieldChecker.NameExists(this.tbName.Text));
                this.tbName.Focus();
                return;
            }

            this.DialogResult = DialogResult.OK;
        }
        #endregion

        #region Constructors
        public StiGisDatabaseEditForm(StiReport report, string originalName)
        {
            StiFormExt.InitializeNetCoreFont(this);
            this.InitializeComponent();

            this.report = report;
            this.originalName = originalName;

            this.comboBoxDataType.Items.AddRange(new object[] { "WKT", "GeoJSON" });
            this.comboBoxDataType.SelectedIndex = 0;

            this.ShowIcon = false;
            if (StiOptions.Appearance.ShowFormsHelp) this.HelpButton = true;
            this.Localize();
        }
        #endregion
    }
}
