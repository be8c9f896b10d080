/*
 * Provides a modal dialog for creating or editing a JSON data connection in a report dictionary,
 * collecting its name, alias, data path, relation direction and headers. The constructor stores
 * the report and the original name, where null marks a new connection, then localizes the
 * controls. On Load, a background task fills a horizontal gallery with the report's JSON resources
 * and marshals each button onto the UI thread. Picking a gallery button, browsing for a file or
 * folder, or clicking a sample label writes the data path. OK and Move to Resource both check the
 * name before setting DialogResult, and the caller reads the results through the public fields and
 * properties.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Dictionary;
using Stimulsoft.Report.Design.Helpers;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Images;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Stimulsoft.Report.Dictionary.Design
{
    public class StiJsonDatabaseEditForm : StiForm
    {
        #region Properties
        /// <summary>
        /// Maps combo index 1 to ChildToParent and any other index, including -1 for no selection,
        /// to ParentToChild. The setter needs the two items that Localize adds, because it selects
        /// them by index.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiRelationDirection RelationDirection
        {
            get
            { 
                return comboBoxRelationDirection.SelectedIndex == 1 ? StiRelationDirection.ChildToParent : StiRelationDirection.ParentToChild;
            }
            set
            {
                if (value == StiRelationDirection.ChildToParent)
                    comboBoxRelationDirection.SelectedIndex = 1;
                else
                    comboBoxRelationDirection.SelectedIndex = 0;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public NameValueCollection Headers { 
            get => headers;
            // Setting Headers refreshes the summary text at once, and that refresh reads Count, so
            // the value it gets has to be a collection.
            set {
                headers = value;
                UpdateStateHeadersText();
            }
        }
        #endregion

        #region Fields
        /// <summary>
        /// Null when the dialog creates a new connection; otherwise the name being edited, which
        /// the duplicate-name check leaves out.
        /// </summary>
        private string originalName;
        /// <summary>
        /// Name text captured when the name box gains focus, used on leave to decide whether the
        /// alias still mirrors the name.
        /// </summary>
        private string oldValue;
        private StiReport report;
        /// <summary>
        /// Set by any key pressed in the name or alias box; once true, browsing no longer generates
        /// a connection name.
        /// </summary>
        private bool isNameChanged;
        private NameValueCollection headers;
        private IContainer components;
        private StiButton btCancel;
        private StiButton btOk;
        public StiTextBox tbName;
        private StiButton btMoveToResource;

        private ErrorProvider errorProvider;
        private StiLabel labelFilePath;
        public StiEditBox bePathData;
        private StiButtonPanel glButtons;
        private StiLabel labelName;
        private StiLabel labelAlias;
        public StiTextBox tbAlias;
        private StiHeaderPanel groupResources;
        private ScrollableControl listResources;
        private ToolTip toolTip;
        private StiLabel labelRelationDirection;
        public StiComboBox comboBoxRelationDirection;

        private StiLabel labelGuidFileName;
        private StiSampleLabel labelGuidFileValue;
        private StiPanel panelGuid;
        private StiSampleLabel labelGuidWebValue;
        private StiLabel labelGuidWebName;
        private StiLabel labelGuidFileSeparator;
        private StiToolButton separatorButtons;
        private StiLabel labelHeaders;
        private StiEditBox textBoxHeaders;
        #endregion

        #region Gallery
        /// <summary>
        /// One gallery row: each button is 1.5 times as wide as it is tall. With a size of 56 and a
        /// step of 4, buttons start at x = 4, 92, 180, while y stays at 4.
        /// </summary>
        private int ItemGalleryStep => StiScaleUI.I4;
        private int ItemGallerySize => StiScaleUI.XXI(56);

        /// <summary>
        /// Hides the resource panel and shrinks the form by its height when the report has no
        /// usable resources, so there is no empty band. Buttons are built off the UI thread, and
        /// each Invoke checks IsFormDestructed, so a form closed during the build gets no controls.
        /// The currently selected resource is found from the path's resource name, and its button
        /// starts checked.
        /// </summary>
        private void BuildGallery()
        {
            var resources = GetResources();
            groupResources.Visible = resources.Any();
            listResources.Controls.Clear();

            if (!groupResources.Visible)
                Height -= groupResources.Height;

            Task.Factory.StartNew(() =>
            {
                int x = ItemGalleryStep;
                int y = ItemGalleryStep;

                string resName;
                resName = StiHyperlinkProcessor.GetResourceNameFromHyperlink(bePathData.Text);

                foreach (var resource in resources)
                {
                    try
                    {
                        var button = CreateGalleryButton(resource.Name, StiReportImages.Dictionary.ResourceJson(), resource, x, y, ItemGallerySize);
                        button.Checked = resName == resource.Name;
                        button.CheckedChanged += (sender, e) => ItemGalleryClick(sender);
                        button.DoubleClick += This_OkClick;

                        Invoke(new System.Windows.Forms.MethodInvoker(() =>
                        {
                            if (IsFormDestructed())
                                return;

                            toolTip.SetToolTip(button, $"{StiLocalization.Get("PropertyMain", "Resource")}: {resource.Name}");
                            listResources.Controls.Add(button);
                        }));

                        // Only x advances, so every resource sits in one row and the scrollable
                        // panel scrolls sideways.
                        x += button.Width + ItemGalleryStep;
                    }
                    catch { }
                }

                // Queued after all the add calls, so the checked button is already in the panel
                // when it is scrolled into view.
                Invoke(new System.Windows.Forms.MethodInvoker(() =>
                {
                    if (IsFormDestructed()) return;
                    
                    ScrollToActiveButton(listResources);
                }));
            });
        }

        private void ItemGalleryClick(object sender)
        {
            if ((sender as StiImageButton)?.Checked != true)
                return;

            listResources.Controls.Cast<Control>()
                .Where(c => c is StiImageButton && c != sender)
                .Cast<StiImageButton>()
                .ToList()
                .ForEach(c => c.Checked = false);

            if (sender is StiImageButton button && button.Checked)
            {
                var resource = button.Tag as StiResource;

                if (resource != null)
                {
                    bePathData.Text = StiHyperlinkProcessor.CreateResourceName(resource.Name);
                }
            }
        }

        private StiImageButton CreateGalleryButton(string name, Image image, object tag, int x, int y, int thumbWidth)
        {
            var button = new StiImageButton
            {
                ShowFooter = true,
                Image = image,
                Left = x,
                Top = y,
                Width = (int)(thumbWidth * 1.5),
                Height = thumbWidth
            };
            button.Text = name;
            button.Tag = tag;

            return button;
        }

        /// <summary>
        /// True once the form is disposed, is being disposed, or has no window handle; Invoke
        /// callbacks use it to skip touching dead controls.
        /// </summary>
        private bool IsFormDestructed()
        {
            return IsDisposed || Disposing || !IsHandleCreated;
        }

        private void ScrollToActiveButton(ScrollableControl gallery)
        {
            var selectedButton = gallery.Controls.Cast<Control>().FirstOrDefault(c => c is StiImageButton && ((StiImageButton)c).Checked) as StiImageButton;
            if (selectedButton == null)
                return;

            gallery.ScrollControlIntoView(selectedButton);
        }

        /// <summary>
        /// Keeps only JSON resources whose Content is not null, so empty entries never show up in
        /// the gallery.
        /// </summary>
        private List<StiResource> GetResources()
        {
            return report.Dictionary.Resources.ToList().Where(v => v.Type == StiResourceType.Json && v.Content != null).ToList();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Adds the two relation-direction items on every call, so it runs once, from the
        /// constructor. Their order must match the index mapping in RelationDirection.
        /// </summary>
        public void Localize()
        {
            labelName.Text = Loc.GetCleaned("Report", "LabelName");
            labelAlias.Text = Loc.GetCleaned("Report", "LabelAlias");
            labelFilePath.Text = Loc.GetCleaned("FormDatabaseEdit", "PathJsonData");

            groupResources.Text = StiLocalization.Get("PropertyMain", "Resources");
            btOk.Text = StiLocalization.Get("Buttons", "Ok");
            btCancel.Text = StiLocalization.Get("Buttons", "Cancel");
            btMoveToResource.Text = StiLocalization.Get("Buttons", "MoveToResource");

            labelRelationDirection.Text = Loc.GetCleaned("FormDatabaseEdit", "RelationDirection");
            comboBoxRelationDirection.Items.Add(StiLocalization.Get("PropertyEnum", "RelationDirectionParentToChild"));
            comboBoxRelationDirection.Items.Add(StiLocalization.Get("PropertyEnum", "RelationDirectionChildToParent"));

            labelHeaders.Text = StiLocalization.Get("PropertyMain", "Headers");

            labelGuidFileName.Text = $"{Loc.GetMain("File")}:";
            labelGuidWebName.Text = $"{Loc.Get("FormColorBoxPopup", "Web")}:";
        }

        private void DoTheming()
        {
            this.listResources.BackColor = Base.Drawing.StiUX.Background;
        }

        private void DoScaling()
        {
            this.errorProvider.Icon = StiErrorProviderHelper.GetIcon(StiControlImages.SystemParts.Warning());
        }

        private bool IsEditMode()
        {
            return originalName != null;
        }

        private void UpdateMoveToResourceState()
        {
            bool canMove = this.bePathData.Text.Length > 0
                && !this.bePathData.Text.StartsWithInvariant("resource://");

            this.btMoveToResource.Enabled = canMove;
        }

        private void UpdateStateHeadersText()
        {
            // Shows the not-assigned placeholder for an empty collection; otherwise it shows a
            // fixed label, not the header values themselves.
            if (Headers.Count == 0) {
                textBoxHeaders.Text = "[" + StiLocalization.Get("Report", "NotAssigned") + "]";
                return;
            }

            textBoxHeaders.Text = "(" + StiLocalization.Get("PropertyMain", "Headers") + ")";
        }

        /// <summary>
        /// Any exception, such as an empty, missing or malformed path, returns false, which makes
        /// the browse button open the file dialog.
        /// </summary>
        private bool IsDirectorty(string path)
        {
            try
            {
                FileAttributes attr = File.GetAttributes(path);

                return attr.HasFlag(FileAttributes.Directory);
            }
            catch
            {
                return false;
            }
        }
        #endregion

        #region Handlers
        public StiJsonDatabaseEditForm(StiReport report, string originalName)
        {
            //
            // Required for Windows Form Designer support
            //
            StiFormExt.InitializeNetCoreFont(this);

            this.DoubleBuffered = true;
            InitializeComponent();

            #region IsDesignMode
            // In the designer, the constructor stops after building controls, so theming, report
            // binding and localization run only at runtime.
            if (DesignMode) return;
            #endregion

            DoTheming();
            DoScaling();

            this.report = report;
            this.originalName = originalName;

            //
            //	Other settings
            //
            this.ShowIcon = false;
            if (StiOptions.Appearance.ShowFormsHelp) this.HelpButton = true;

            Localize();

            // Subscribed after Localize, so only path edits that follow construction update the
            // Move to Resource button.
            bePathData.TextChanged += TextBoxPathData_TextChanged;
        }

        /// <summary>
        /// Pressing Enter accepts the form without the name box losing focus, so its Leave handler
        /// is called here first to keep the alias in step. A name equal to originalName skips the
        /// duplicate check, so an edited connection can keep its own name. Double-clicking a
        /// gallery button also comes here.
        /// </summary>
        private void This_OkClick(object sender, EventArgs e)
        {
            if (this.tbName.Focused)
                TextBoxName_Leave(null, null);

            if (this.tbName.Text.Trim().Length == 0)
            {
                this.errorProvider.SetError(this.tbName, StiFieldChecker.NameRequire);
                this.tbName.Focus();
                return;
            }

            if (this.tbName.Text != this.originalName && StiNameCreation.IsConnectionNameExists(report, this.tbName.Text))
            {
                this.errorProvider.SetError(this.tbName, StiFieldChecker.NameExists(this.tbName.Text));
                this.tbName.Focus();
                return;
            }

            DialogResult = DialogResult.OK;
        }

        private void This_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            StiHelpProvider.ShowHelpInBrowser(StiHelpProvider.Report.DictionaryDatasources);
        }

        private void This_Load(object sender, EventArgs e)
        {
            BuildGallery();
        }

        private void TextBoxPathData_TextChanged(object sender, EventArgs e)
        {
            UpdateMoveToResourceState();
        }

        private void ButtonMoveToResource_Click(object sender, EventArgs e)
        {
            if (this.tbName.Text.Trim().Length == 0)
            {
                this.errorProvider.SetError(this.tbName, StiFieldChecker.NameRequire);
                this.tbName.Focus();
                return;
            }

            if (this.tbName.Text != this.originalName && StiNameCreation.IsConnectionNameExists(report, this.tbName.Text))
            {
                this.errorProvider.SetError(this.tbName, StiFieldChecker.NameExists(this.tbName.Text));
                this.tbName.Focus();
                return;
            }

            try
            {
                if (!this.bePathData.Text.ToLowerInvariant().StartsWithInvariant("resource://"))
                {
                    // For example, C:\data\orders.json gives orders, which CreateResourceName
                    // turns into a resource name the report can use.
                    string fontName = Path.GetFileNameWithoutExtension(this.bePathData.Text).Normalize();
                    string resourceName = StiNameCreation.CreateResourceName(report, fontName);

                    var type = StiResourceTypeHelper.GetTypeFromExtension(Path.GetExtension(this.bePathData.Text).ToLowerInvariant());
                    // An extension with no matching resource type returns here, leaving the dialog
                    // open and the report unchanged.
                    if (type == null) return;

                    var maxAllowedResourceSize = StiOptions.Engine.ReportResources.MaximumSize;
                    var fileInfo = new FileInfo(this.bePathData.Text);

                    // Oversized files need the user's confirmation; if the message box returns
                    // false, focus goes back to the path and nothing is added.
                    if (fileInfo.Length > maxAllowedResourceSize)
                        if (StiMessageBoxes.ShowMaximumFileSizeExceededMessageBox(this) == false)
                        {
                            this.bePathData.Focus();
                            return;
                        }

                    var resource = new StiResource(resourceName, resourceName, type.Value, File.ReadAllBytes(this.bePathData.Text));
                    report.Dictionary.Resources.Add(resource);
                    this.bePathData.Text = $"resource://{resourceName}";
                }
                DialogResult = DialogResult.OK;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Offers a folder picker when the current path is an existing directory and a JSON file
        /// picker otherwise. After a pick, a new connection whose name the user has not typed gets
        /// a generated name from the folder or file name. The alias is always overwritten with the
        /// name.
        /// </summary>
        private void TextBoxPathData_ButtonClick(object sender, EventArgs e)
        {
            if (IsDirectorty(bePathData.Text))
            {
                using (var folderBrowserDialog = new FolderBrowserDialog())
                {
                    if (!string.IsNullOrEmpty(this.bePathData.Text))
                        folderBrowserDialog.SelectedPath = Path.GetDirectoryName(this.bePathData.Text);

                    if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                    {
                        string name = Path.GetFileNameWithoutExtension(folderBrowserDialog.SelectedPath).Normalize();
                        if (!this.isNameChanged && !IsEditMode())
                        {
                            this.tbName.Text = StiNameCreation.CreateConnectionName(report, name);
                        }
                        tbAlias.Text = tbName.Text;
                        this.bePathData.Text = folderBrowserDialog.SelectedPath;
                    }
                }
            }
            else
            {
                using (var openFileDialog = new OpenFileDialog())
                {
                    openFileDialog.DefaultExt = "json";
                    openFileDialog.Filter = "JSON files|*.json";
                    openFileDialog.RestoreDirectory = true;

                    if (!string.IsNullOrEmpty(this.bePathData.Text) && !this.bePathData.Text.StartsWithInvariant("resource://"))
                    {
                        openFileDialog.InitialDirectory = Path.GetDirectoryName(this.bePathData.Text);
                        openFileDialog.FileName = Path.GetFileName(this.bePathData.Text);
                    }

                    if (openFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        string name = Path.GetFileNameWithoutExtension(openFileDialog.FileName).Normalize();
                        if (!this.isNameChanged && !IsEditMode())
                        {
                            this.tbName.Text = StiNameCreation.CreateConnectionName(report, name);
                        }
                        tbAlias.Text = tbName.Text;

                        this.bePathData.Text = openFileDialog.FileName;
                    }
                }
            }
        }

        private void TextBoxName_Enter(object sender, EventArgs e)
        {
            this.oldValue = this.tbName.Text;
        }

        /// <summary>
        /// The alias follows the new name only if it equaled the name when focus arrived, so an
        /// alias the user set on purpose is kept.
        /// </summary>
        private void TextBoxName_Leave(object sender, EventArgs e)
        {
            if (this.oldValue == this.tbAlias.Text)
                this.tbAlias.Text = this.tbName.Text;
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            this.isNameChanged = true;
        }

        /// <summary>
        /// Both sample labels share this handler; the clicked label's text becomes the data path.
        /// </summary>
        private void LabelGuid_MouseDown(object sender, MouseEventArgs e)
        {
            this.bePathData.Text = (sender as StiSampleLabel).Text;
        }

        /// <summary>
        /// Opens the header editor on the current collection and replaces it only when that dialog
        /// returns OK.
        /// </summary>
        private void Headers_ButtonClick(object sender, EventArgs e)
        {
            var f = new StiHeadersEditForm(Headers);

            if (f.ShowDialog(this) == DialogResult.OK) {
                Headers = f.GetHeaders();
                UpdateStateHeadersText();
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// The resource panel starts hidden and is shown or hidden by BuildGallery. The buttons
        /// panel and the resource panel dock to the bottom, so their order in Controls sets which
        /// one sits lowest.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            btCancel = new StiButton();
            btOk = new StiButton();
            btMoveToResource = new StiButton();
            labelName = new StiLabel();
            tbName = new StiTextBox();
            labelFilePath = new StiLabel();
            errorProvider = new ErrorProvider(components);
            bePathData = new StiEditBox();
            glButtons = new StiButtonPanel();
            separatorButtons = new StiToolButton();
            labelAlias = new StiLabel();
            tbAlias = new StiTextBox();
            groupResources = new StiHeaderPanel();
            listResources = new ScrollableControl();
            toolTip = new ToolTip(components);
            labelRelationDirection = new StiLabel();
            comboBoxRelationDirection = new StiComboBox();
            labelGuidFileName = new StiLabel();
            labelGuidFileValue = new StiSampleLabel();
            panelGuid = new StiPanel();
            labelGuidWebValue = new StiSampleLabel();
            labelGuidWebName = new StiLabel();
            labelGuidFileSeparator = new StiLabel();
            labelHeaders = new StiLabel();
            textBoxHeaders = new StiEditBox();
            ((ISupportInitialize)(this.errorProvider)).BeginInit();
            this.glButtons.SuspendLayout();
            this.groupResources.SuspendLayout();
            panelGuid.SuspendLayout();
            SuspendLayout();
            // 
            // btCancel
            // 
            btCancel.DialogResult = DialogResult.Cancel;
            btCancel.Dock = DockStyle.Right;
            btCancel.Location = new Point(426, 12);
            btCancel.Name = "btCancel";
            btCancel.Size = new Size(75, 26);
            btCancel.TabIndex = 2;
            btCancel.Text = "Cancel";
            btCancel.UseVisualStyleBackColor = true;
            // 
            // btOk
            // 
            btOk.Dock = DockStyle.Right;
            btOk.Location = new Point(343, 12);
            btOk.Name = "btOk";
            btOk.Size = new Size(75, 26);
            btOk.TabIndex = 1;
            btOk.Text = "Ok";
            btOk.UseVisualStyleBackColor = true;
            btOk.Click += This_OkClick;
            // 
            // btMoveToResource
            // 
            btMoveToResource.AutoWidth = true;
            btMoveToResource.Dock = DockStyle.Left;
            btMoveToResource.Location = new Point(12, 12);
            btMoveToResource.Name = "btMoveToResource";
            btMoveToResource.Size = new Size(119, 26);
            btMoveToResource.TabIndex = 0;
            btMoveToResource.Text = "Move to Resource";
            btMoveToResource.UseVisualStyleBackColor = true;
            btMoveToResource.Click += ButtonMoveToResource_Click;
            // 
            // labelName
            // 
            labelName.Location = new Point(12, 16);
            labelName.Name = "labelName";
            labelName.Size = new Size(136, 16);
            labelName.TabIndex = 5;
            labelName.Text = "Name";
            labelName.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // tbName
            // 
            tbName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            tbName.Location = new Point(152, 12);
            tbName.Name = "tbName";
            tbName.Size = new Size(247, 24);
            tbName.TabIndex = 0;
            tbName.Enter += TextBoxName_Enter;
            tbName.KeyDown += TextBox_KeyDown;
            tbName.Leave += TextBoxName_Leave;
            // 
            // labelFilePath
            // 
            labelFilePath.Location = new Point(12, 81);
            labelFilePath.Name = "labelFilePath";
            labelFilePath.Size = new Size(136, 20);
            labelFilePath.TabIndex = 7;
            labelFilePath.Text = "Path Data";
            labelFilePath.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // errorProvider
            // 
            errorProvider.ContainerControl = this;
            errorProvider.DataMember = "";
            errorProvider.Icon = StiIconUtils.GetIcon("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.ErrorProvider.ico");
            // 
            // bePathData
            // 
            bePathData.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            bePathData.ButtonIconKind = StiButtonIconKind.More;
            bePathData.Location = new Point(152, 79);
            bePathData.Name = "bePathData";
            bePathData.Size = new Size(349, 24);
            bePathData.TabIndex = 2;
            bePathData.ButtonClick += TextBoxPathData_ButtonClick;
            // 
            // glButtons
            // 
            glButtons.Controls.Add(btOk);
            glButtons.Controls.Add(separatorButtons);
            glButtons.Controls.Add(btMoveToResource);
            glButtons.Controls.Add(btCancel);
            glButtons.Dock = DockStyle.Bottom;
            glButtons.Location = new Point(0, 318);
            glButtons.Name = "glButtons";
            glButtons.Size = new Size(513, 50);
            glButtons.TabIndex = 5;
            // 
            // separatorButtons
            // 
            separatorButtons.Dock = DockStyle.Right;
            separatorButtons.Location = new Point(418, 12);
            separatorButtons.Name = "separatorButtons";
            separatorButtons.Size = new Size(8, 26);
            separatorButtons.Style = StiToolBarButtonStyle.Separator;
            separatorButtons.TabIndex = 11;
            // 
            // labelAlias
            // 
            labelAlias.Location = new Point(12, 50);
            labelAlias.Name = "labelAlias";
            labelAlias.Size = new Size(136, 16);
            labelAlias.TabIndex = 6;
            labelAlias.Text = "Alias";
            labelAlias.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // tbAlias
            // 
            tbAlias.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            tbAlias.Location = new Point(152, 46);
            tbAlias.Name = "tbAlias";
            tbAlias.Size = new Size(247, 24);
            tbAlias.TabIndex = 1;
            tbAlias.KeyDown += TextBox_KeyDown;
            // 
            // groupResources
            // 
            groupResources.Controls.Add(listResources);
            groupResources.Dock = DockStyle.Bottom;
            groupResources.Location = new Point(0, 197);
            groupResources.Name = "groupResources";
            groupResources.Size = new Size(513, 121);
            groupResources.TabIndex = 4;
            groupResources.TabStop = false;
            groupResources.Text = "Resources";
            groupResources.Visible = false;
            // 
            // listResources
            // 
            listResources.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            listResources.AutoScroll = true;
            listResources.BackColor = Color.White;
            listResources.Location = new Point(10, 29);
            listResources.Name = "listResources";
            listResources.Size = new Size(496, 86);
            listResources.TabIndex = 0;
            // 
            // labelRelationDirection
            // 
            labelRelationDirection.ImageAlign = ContentAlignment.MiddleRight;
            labelRelationDirection.Location = new Point(12, 130);
            labelRelationDirection.Name = "labelRelationDirection";
            labelRelationDirection.Size = new Size(136, 17);
            labelRelationDirection.TabIndex = 6;
            labelRelationDirection.Text = "Relation direction";
            labelRelationDirection.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // comboBoxRelationDirection
            // 
            comboBoxRelationDirection.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxRelationDirection.FormattingEnabled = true;
            comboBoxRelationDirection.Location = new Point(152, 127);
            comboBoxRelationDirection.Name = "comboBoxRelationDirection";
            comboBoxRelationDirection.Size = new Size(173, 24);
            comboBoxRelationDirection.TabIndex = 3;
            // 
            // labelGuidFileName
            // 
            labelGuidFileName.AutoSize = true;
            labelGuidFileName.Dock = DockStyle.Left;
            labelGuidFileName.Font = new Font("Arial", 6.75F, FontStyle.Bold, GraphicsUnit.Point, 204);
            labelGuidFileName.Location = new Point(0, 0);
            labelGuidFileName.Name = "labelGuidFileName";
            labelGuidFileName.Size = new Size(28, 12);
            labelGuidFileName.TabIndex = 19;
            labelGuidFileName.Text = "File:";
            labelGuidFileName.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelGuidFileValue
            // 
            labelGuidFileValue.AutoEllipsis = true;
            labelGuidFileValue.AutoSize = true;
            labelGuidFileValue.Dock = DockStyle.Left;
            labelGuidFileValue.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, 204);
            labelGuidFileValue.Location = new Point(28, 0);
            labelGuidFileValue.Name = "labelGuidFileValue";
            labelGuidFileValue.Size = new Size(48, 12);
            labelGuidFileValue.TabIndex = 18;
            labelGuidFileValue.Text = @"c:\file.json";
            labelGuidFileValue.TextAlign = ContentAlignment.MiddleLeft;
            labelGuidFileValue.MouseDown += LabelGuid_MouseDown;
            // 
            // panelGuid
            // 
            panelGuid.Controls.Add(labelGuidWebValue);
            panelGuid.Controls.Add(labelGuidWebName);
            panelGuid.Controls.Add(labelGuidFileSeparator);
            panelGuid.Controls.Add(labelGuidFileValue);
            panelGuid.Controls.Add(labelGuidFileName);
            panelGuid.Location = new Point(152, 105);
            panelGuid.Name = "panelGuid";
            panelGuid.Size = new Size(361, 19);
            panelGuid.TabIndex = 20;
            // 
            // labelGuidWebValue
            // 
            labelGuidWebValue.AutoEllipsis = true;
            labelGuidWebValue.AutoSize = true;
            labelGuidWebValue.Dock = DockStyle.Left;
            labelGuidWebValue.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, 204);
            labelGuidWebValue.Location = new Point(122, 0);
            labelGuidWebValue.Name = "labelGuidWebValue";
            labelGuidWebValue.Size = new Size(122, 12);
            labelGuidWebValue.TabIndex = 22;
            labelGuidWebValue.Text = "https://www.site.com/data/";
            labelGuidWebValue.TextAlign = ContentAlignment.MiddleLeft;
            labelGuidWebValue.MouseDown += LabelGuid_MouseDown;
            // 
            // labelGuidWebName
            // 
            labelGuidWebName.AutoSize = true;
            labelGuidWebName.Dock = DockStyle.Left;
            labelGuidWebName.Font = new Font("Arial", 6.75F, FontStyle.Bold, GraphicsUnit.Point, 204);
            labelGuidWebName.Location = new Point(91, 0);
            labelGuidWebName.Name = "labelGuidWebName";
            labelGuidWebName.Size = new Size(31, 12);
            labelGuidWebName.TabIndex = 23;
            labelGuidWebName.Text = "Web:";
            labelGuidWebName.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelGuidFileSeparator
            // 
            labelGuidFileSeparator.AutoEllipsis = true;
            labelGuidFileSeparator.AutoSize = true;
            labelGuidFileSeparator.Dock = DockStyle.Left;
            labelGuidFileSeparator.Font = new Font("Arial", 6.75F);
            labelGuidFileSeparator.Location = new Point(76, 0);
            labelGuidFileSeparator.Name = "labelGuidFileSeparator";
            labelGuidFileSeparator.Size = new Size(15, 12);
            labelGuidFileSeparator.TabIndex = 24;
            labelGuidFileSeparator.Text = "  |  ";
            labelGuidFileSeparator.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelHeaders
            // 
            labelHeaders.Location = new Point(12, 163);
            labelHeaders.Name = "labelHeaders";
            labelHeaders.Size = new Size(136, 20);
            labelHeaders.TabIndex = 22;
            labelHeaders.Text = "Headers";
            labelHeaders.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // textBoxHeaders
            // 
            textBoxHeaders.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textBoxHeaders.ButtonIconKind = StiButtonIconKind.More;
            textBoxHeaders.Location = new Point(152, 161);
            textBoxHeaders.Name = "textBoxHeaders";
            textBoxHeaders.ReadOnly = true;
            textBoxHeaders.Size = new Size(173, 24);
            textBoxHeaders.TabIndex = 4;
            textBoxHeaders.ButtonClick += Headers_ButtonClick;
            // 
            // StiJsonDatabaseEditForm
            // 
            AcceptButton = btOk;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btCancel;
            ClientSize = new Size(513, 368);
            Controls.Add(labelHeaders);
            Controls.Add(textBoxHeaders);
            Controls.Add(panelGuid);
            Controls.Add(labelRelationDirection);
            Controls.Add(comboBoxRelationDirection);
            Controls.Add(groupResources);
            Controls.Add(labelAlias);
            Controls.Add(tbAlias);
            Controls.Add(glButtons);
            Controls.Add(bePathData);
            Controls.Add(labelFilePath);
            Controls.Add(labelName);
            Controls.Add(tbName);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "StiJsonDatabaseEditForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Json Edit";
            HelpButtonClicked += This_HelpButtonClicked;
            Load += This_Load;
            ((ISupportInitialize)(this.errorProvider)).EndInit();
            this.glButtons.ResumeLayout(false);
            this.glButtons.PerformLayout();
            this.groupResources.ResumeLayout(false);
            panelGuid.ResumeLayout(false);
            panelGuid.PerformLayout();
            ResumeLayout(false);
        }
        #endregion
    }
}
