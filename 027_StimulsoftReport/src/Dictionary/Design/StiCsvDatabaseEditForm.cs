using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Helpers;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Helpers;
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace Stimulsoft.Report.Dictionary.Design
{
    /// <summary>
    /// The dialog of a CSV connection: name, alias, the path of the data (a file, a folder of files or a resource of
    /// the report), the separator of the values and the code page (written from the data editors that open it, in the
    /// style of the dBase and GIS forms). Move to Resource puts a file into the report's resources, and a folder as XML
    /// data and schema resources read by an XML connection (XmlDatabase).
    /// </summary>
    public class StiCsvDatabaseEditForm : StiForm
    {
        #region Fields
        private readonly StiReport report;
        private readonly string originalName;
        private string oldValue;

        private StiLabel labelName;
        private StiLabel labelAlias;
        private StiLabel labelFilePath;
        private StiLabel labelSeparator;
        private StiLabel labelCodePage;
        public StiTextBox tbName;
        public StiTextBox tbAlias;
        public StiEditBox bePathData;
        private StiTextBox textBoxSeparator;
        private StiComboBox comboBoxCodePage;
        private StiButtonPanel panelButtons;
        private StiButton btOk;
        private StiButton btCancel;
        private StiButton btMoveToResource;
        private ErrorProvider errorProvider;
        private readonly Container components = new Container();
        #endregion

        #region Properties
        public StiXmlDatabase XmlDatabase { get; private set; }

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
        public int CodePage
        {
            get
            {
                return Stimulsoft.Base.StiCsvHelper.CodePageCodes[Math.Max(this.comboBoxCodePage.SelectedIndex, 0)];
            }
            set
            {
                // A code page the list does not hold selects the default.
                this.comboBoxCodePage.SelectedIndex = Math.Max(Array.IndexOf(Stimulsoft.Base.StiCsvHelper.CodePageCodes, value), 0);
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
            this.labelSeparator = new StiLabel { Text = "Separator:", Location = new System.Drawing.Point(12, 110), Size = new System.Drawing.Size(120, 20) };
            this.textBoxSeparator = new StiTextBox { Location = new System.Drawing.Point(140, 108), Size = new System.Drawing.Size(80, 24), TabIndex = 3 };
            this.labelCodePage = new StiLabel { Text = "Encoding:", Location = new System.Drawing.Point(12, 142), Size = new System.Drawing.Size(120, 20) };
            this.comboBoxCodePage = new StiComboBox { Location = new System.Drawing.Point(140, 140), Size = new System.Drawing.Size(250, 24), TabIndex = 4 };
            this.btMoveToResource = new StiButton { Text = "Move to Resource", Dock = DockStyle.Left, Size = new System.Drawing.Size(130, 26), TabIndex = 5 };
            this.btOk = new StiButton { Text = "Ok", Dock = DockStyle.Right, Size = new System.Drawing.Size(75, 26), TabIndex = 6 };
            this.btCancel = new StiButton { Text = "Cancel", Dock = DockStyle.Right, Size = new System.Drawing.Size(75, 26), TabIndex = 7, DialogResult = DialogResult.Cancel };
            this.panelButtons = new StiButtonPanel { Dock = DockStyle.Bottom, Height = 50 };
            this.errorProvider = new ErrorProvider(this.components);

            this.panelButtons.Controls.Add(this.btMoveToResource);
            this.panelButtons.Controls.Add(this.btOk);
            this.panelButtons.Controls.Add(this.btCancel);

            this.btOk.Click += this.This_OkClick;
            this.btMoveToResource.Click += this.ButtonMoveToResource_Click;
            this.bePathData.ButtonClick += this.TextBoxPathData_ButtonClick;
            this.bePathData.TextChanged += (sender, e) => UpdateMoveToResourceState();
            this.tbName.Enter += (sender, e) => this.oldValue = this.tbName.Text;
            this.tbName.Leave += this.TextBoxName_Leave;
            this.HelpButtonClicked += (sender, e) => StiHelpProvider.ShowHelpInBrowser(StiHelpProvider.Report.DictionaryDatasources);

            this.AcceptButton = this.btOk;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(560, 226);
            this.Controls.AddRange(new Control[]
            {
                this.labelName, this.tbName, this.labelAlias, this.tbAlias, this.labelFilePath, this.bePathData,
                this.labelSeparator, this.textBoxSeparator, this.labelCodePage, this.comboBoxCodePage, this.panelButtons
            });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "StiCsvDatabaseEditForm";
        }

        public void Localize()
        {
            this.labelName.Text = Loc.GetCleaned("Report", "LabelName");
            this.labelAlias.Text = Loc.GetCleaned("Report", "LabelAlias");
            this.labelFilePath.Text = Loc.GetCleaned("FormDatabaseEdit", "PathToData");
            this.labelSeparator.Text = Loc.GetCleaned("Export", "Separator");
            this.labelCodePage.Text = Loc.GetCleaned("Export", "Encoding");

            this.btOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.btCancel.Text = StiLocalization.Get("Buttons", "Cancel");
            this.btMoveToResource.Text = StiLocalization.Get("Buttons", "MoveToResource");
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

        /// <summary>
        /// A name is required and may not be the name of another connection of the report.
        /// </summary>
        private bool CheckName()
        {
            if (this.tbName.Text.Trim().Length == 0)
            {
                this.errorProvider.SetError(this.tbName, StiFieldChecker.NameRequire);
                this.tbName.Focus();
                return false;
            }

            if (this.tbName.Text != this.originalName && StiNameCreation.IsConnectionNameExists(this.report, this.tbName.Text))
            {
                this.errorProvider.SetError(this.tbName, StiFieldChecker.NameExists(this.tbName.Text));
                this.tbName.Focus();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Adds a resource of the given content unless it is larger than the report allows and the user declines.
        /// </summary>
        private StiResource AddResource(string baseName, StiResourceType type, byte[] content)
        {
            if (content.Length > StiOptions.Engine.ReportResources.MaximumSize && !StiMessageBoxes.ShowMaximumFileSizeExceededMessageBox(this))
                return null;

            var name = StiNameCreation.CreateResourceName(this.report, baseName);
            var resource = new StiResource(name, name, type, content);
            this.report.Dictionary.Resources.Add(resource);
            return resource;
        }
        #endregion

        #region Handlers
        private void UpdateMoveToResourceState()
        {
            this.btMoveToResource.Enabled = this.bePathData.Text.Length > 0 && !this.bePathData.Text.StartsWithInvariant(StiHyperlinkProcessor.ResourceIdent);
        }

        private void TextBoxPathData_ButtonClick(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog())
            {
                dialog.Filter = "CSV files (*.csv)|*.csv|All files (*.*)|*.*";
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

        private void ButtonMoveToResource_Click(object sender, EventArgs e)
        {
            if (this.tbName.Focused) TextBoxName_Leave(null, null);
            if (!CheckName()) return;

            try
            {
                var path = this.bePathData.Text;
                if (File.Exists(path))
                {
                    var resource = AddResource(Path.GetFileNameWithoutExtension(path).Normalize(), StiResourceType.Csv, File.ReadAllBytes(path));
                    if (resource == null) return;

                    this.bePathData.Text = StiHyperlinkProcessor.CreateResourceName(resource.Name);
                }
                else
                {
                    // A folder: its files are read as the connection reads them and kept as XML data and schema.
                    var database = new StiCsvDatabase(this.tbName.Text, path) { CodePage = this.CodePage, Separator = this.Separator };
                    using (var dataSet = database.GetDataSet())
                    {
                        if (dataSet == null) return;

                        byte[] data, schema;
                        using (var stream = new MemoryStream())
                        {
                            dataSet.WriteXml(stream);
                            data = stream.ToArray();
                        }
                        using (var stream = new MemoryStream())
                        {
                            dataSet.WriteXmlSchema(stream);
                            schema = stream.ToArray();
                        }

                        var baseName = Path.GetFileName(path.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)).Normalize();
                        var resourceData = AddResource(baseName + "Xml", StiResourceType.XmlData, data);
                        if (resourceData == null) return;
                        var resourceSchema = AddResource(baseName + "Xsd", StiResourceType.XmlSchema, schema);
                        if (resourceSchema == null) return;

                        this.XmlDatabase = new StiXmlDatabase
                        {
                            Name = this.tbName.Text,
                            Alias = this.tbAlias.Text,
                            PathData = StiHyperlinkProcessor.CreateResourceName(resourceData.Name),
                            PathSchema = StiHyperlinkProcessor.CreateResourceName(resourceSchema.Name)
                        };
                    }
                }
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception exception)
            {
                MessageBox.Show(this, exception.Message);
            }
        }

        private void This_OkClick(object sender, EventArgs e)
        {
            if (this.tbName.Focused) TextBoxName_Leave(null, null);
            if (!CheckName()) return;

            this.DialogResult = DialogResult.OK;
        }
        #endregion

        #region Constructors
        public StiCsvDatabaseEditForm(StiReport report, string originalName)
        {
            StiFormExt.InitializeNetCoreFont(this);
            this.InitializeComponent();

            this.report = report;
            this.originalName = originalName;

            this.comboBoxCodePage.Items.AddRange(Stimulsoft.Base.StiCsvHelper.CodePageNames);
            this.comboBoxCodePage.SelectedIndex = 0;
            UpdateMoveToResourceState();

            this.ShowIcon = false;
            if (StiOptions.Appearance.ShowFormsHelp) this.HelpButton = true;
            this.Localize();
        }
        #endregion
    }
}
