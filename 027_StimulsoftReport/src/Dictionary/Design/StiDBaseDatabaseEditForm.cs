/*
 * Shows a dialog for creating or editing a dBase connection in a report dictionary, with a name,
 * an alias, a data path and a code page. The constructor stores the report and the original name,
 * then fills the code-page list. On Load, a background task builds a gallery from the report's
 * DbfData resources. A checked gallery item, a browsed folder or a clicked sample label writes the
 * data path. OK checks the name before closing. Move to Resource copies the data into report
 * resources before closing.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Helpers;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Images;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Stimulsoft.Report.Dictionary.Design
{
    public partial class StiDBaseDatabaseEditForm : StiForm
    {
        #region Properties
        /// <summary>
        /// Horizontal gap, in scaled pixels, between gallery buttons and before the first one.
        /// </summary>
        private int ItemGalleryStep => StiScaleUI.I4;

        /// <summary>
        /// Scaled thumbnail height. CreateGalleryButton makes each button 1.5 times this wide.
        /// </summary>
        private int ItemGallerySize => StiScaleUI.XXI(56);

        /// <summary>
        /// Set only by ButtonMoveToResource_Click on the non-.dbf path, once the data set has been
        /// stored as XML data and schema resources. Otherwise it stays null.
        /// </summary>
        public StiXmlDatabase XmlDatabase { get; private set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int CodePage
        {
            get
            {
                // The combo's selected index is used as the row of CodePageCodes, and column 1
                // holds the numeric code page. The items added from CodePageNames must therefore
                // keep the same order as the rows.
                return StiDBaseHelper.CodePageCodes[this.comboBoxCodePage.SelectedIndex, 1];
            }
            set
            {
                // Scans the rows for a matching code and selects the first hit, so the combo must
                // already hold its items when this runs.
                for (int index = 0; index < StiDBaseHelper.CodePageCodes.GetLength(0); index++)
                {
                    if (StiDBaseHelper.CodePageCodes[index, 1] == value)
                    {
                        this.comboBoxCodePage.SelectedIndex = index;
                        break;
                    }
                }
                // An unmatched value keeps any earlier selection. Only when nothing is selected
                // does it fall back to row 0.
                if (this.comboBoxCodePage.SelectedIndex == -1) this.comboBoxCodePage.SelectedIndex = 0;
            }
        }
        #endregion

        #region Methods.Paint
        private void BuildGallery()
        {
            // Reads the resource list on the UI thread before the task starts. The task only
            // enumerates this list.
            var resources = GetResources();
            this.groupResources.Visible = resources.Any();
            this.listResources.Controls.Clear();

            // The resources panel is docked to the bottom, so hiding it leaves empty space.
            // Shrinking the form by its height removes that space.
            if (!this.groupResources.Visible)
                Height -= this.groupResources.Height;

            // Buttons are made off the UI thread, and each one is added through Invoke.
            Task.Factory.StartNew(() =>
            {
                var x = ItemGalleryStep;
                // y never changes, so every button sits in one row. The gallery's AutoScroll
                // scrolls it sideways.
                var y = ItemGalleryStep;

                // Resolves the resource name from the current path, so the item already in use is
                // shown checked.
                var currentItemName = StiHyperlinkProcessor.GetResourceNameFromHyperlink(this.bePathData.Text);

                foreach (var resource in resources)
                {
                    StiImageButton button;

                    try
                    {
                        // With a thumb size of 56, the button is (int)(56 * 1.5) = 84 wide and 56
                        // high.
                        button = this.CreateGalleryButton(resource.Name, StiReportImages.Dictionary.ResourceDbf(StiImageSize.Large, true), resource, x, y, ItemGallerySize);
                        button.Checked = currentItemName == resource.Name;
                        button.CheckedChanged += (sender, e) => this.ItemGalleryClick(sender);
                        button.DoubleClick += this.This_OkClick;

                        Invoke(new MethodInvoker(() =>
                        {
                            // The form may be closed or disposed while the task is still running,
                            // so the UI work is skipped then.
                            if (IsFormDestructed()) return;

                            this.toolTip.SetToolTip(button, StiLocalization.Get("PropertyMain", "Resource") + ": " + resource.Name);

                            this.listResources.Controls.Add(button);
                        }));

                        // The next button starts one step after this one. With an 84-wide button
                        // and a step of 4, x moves from 4 to 92.
                        x += button.Width + ItemGalleryStep;
                    }
                    catch
                    {
                    }
                }

                Invoke(new MethodInvoker(() =>
                {
                    if (IsFormDestructed()) return;

                    // Runs after every button has been queued, so the checked item can be scrolled
                    // into view.
                    ScrollToActiveButton(this.listResources);
                }));
            });
        }

        private void ItemGalleryClick(object sender)
        {
            // Unchecking a button fires CheckedChanged too. This early return makes those events
            // do nothing.
            if ((sender as StiImageButton)?.Checked != true)
                return;

            // Unchecking the other buttons gives radio-button behaviour. Their CheckedChanged
            // handlers return at once, so only the sender can change the path.
            this.listResources.Controls.Cast<Control>().Where(c => c is StiImageButton && c != sender).Cast<StiImageButton>().ToList().ForEach(c => c.Checked = false);

            if (sender is StiImageButton button && button.Checked)
            {
                if (button.Tag is StiResource resource)
                {
                    // Stores the name as a resource hyperlink. BuildGallery parses the same form
                    // back with GetResourceNameFromHyperlink when it marks the current item.
                    this.bePathData.Text = StiHyperlinkProcessor.CreateResourceName(resource.Name);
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
                Height = thumbWidth,
                Text = name,
                Tag = tag
            };

            return button;
        }

        private bool IsFormDestructed()
        {
            return IsDisposed || Disposing || !IsHandleCreated;
        }

        private void ScrollToActiveButton(ScrollableControl gallery)
        {
            var button = gallery.Controls.Cast<Control>().FirstOrDefault(c => c is StiImageButton && ((StiImageButton)c).Checked);
            if (button == null) return;

            gallery.ScrollControlIntoView(button);
        }

        private List<StiResource> GetResources()
        {
            // Keeps only DbfData resources that have content, so empty resources never appear in
            // the gallery.
            return this.report.Dictionary.Resources.ToList().Where(v => v.Type == StiResourceType.DbfData && v.Content != null).ToList();
        }

        public void Localize()
        {
            this.labelName.Text = Loc.GetCleaned("Report", "LabelName");
            this.labelAlias.Text = Loc.GetCleaned("Report", "LabelAlias");
            this.labelFilePath.Text = Loc.GetCleaned("FormDatabaseEdit", "PathToData");
            this.labelEncoding.Text = Loc.GetCleaned("Export", "Encoding");

            this.groupResources.Text = StiLocalization.Get("PropertyMain", "Resources");

            this.btOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.btCancel.Text = StiLocalization.Get("Buttons", "Cancel");
            this.btMoveToResource.Text = StiLocalization.Get("Buttons", "MoveToResource");

            this.labelGuidFileName.Text = Loc.GetMain("File") + ":";
            this.labelGuidFolderName.Text = Loc.Get("Cloud", "RibbonButtonFolder") + ":";
            this.labelGuidWebName.Text = Loc.Get("FormColorBoxPopup", "Web") + ":";
        }

        /// <summary>
        /// Replaces the fixed white gallery background set in InitializeComponent with the theme
        /// background.
        /// </summary>
        private void DoTheming()
        {
            this.listResources.BackColor = StiUX.Background;
        }

        private void DoScaling()
        {
            // Resizes the error icon to the scaled 16-pixel size.
            this.errorProvider.Icon = StiIconUtils.ResizeIcon(this.errorProvider.Icon, StiScaleUI.I16, StiScaleUI.I16);
        }
        #endregion

        #region Methods
        private bool IsEditMode()
        {
            // A null original name means a new connection is being created.
            return this.originalName != null;
        }

        #endregion

        #region Handlers
        private void UpdateMoveToResourceState()
        {
            // Moving is offered only for a non-empty path that does not already point to a report
            // resource.
            var enable = this.bePathData.Text.Length > 0 && !this.bePathData.Text.StartsWithInvariant("resource://");
            this.btMoveToResource.Enabled = enable;
        }

        /// <summary>
        /// Subscribed in the constructor, so it reacts only to text changes made after
        /// construction.
        /// </summary>
        private void TextBoxPathData_TextChanged(object sender, System.EventArgs e)
        {
            UpdateMoveToResourceState();
        }

        private void ButtonMoveToResource_Click(object sender, System.EventArgs e)
        {
            // Uses the same name checks as This_OkClick, so the resources are added only under a
            // valid connection name.
            if (this.tbName.Text.Trim().Length == 0)
            {
                this.errorProvider.SetError(this.tbName, StiFieldChecker.NameRequire);
                this.tbName.Focus();
                return;
            }
            if (this.tbName.Text != this.originalName)
            {
                if (StiNameCreation.IsConnectionNameExists(this.report, this.tbName.Text))
                {
                    this.errorProvider.SetError(this.tbName, StiFieldChecker.NameExists(this.tbName.Text));
                    this.tbName.Focus();
                    return;
                }
            }

            try
            {
                // A path without a .dbf ending goes through the dBase connector. That data set is
                // stored as an XML data resource and an XML schema resource, and XmlDatabase
                // points at both.
                if (!bePathData.Text.ToLowerInvariant().EndsWithInvariant(".dbf"))
                {
                    StiDBaseOptions options = new StiDBaseOptions(this.bePathData.Text, this.CodePage);
                    options.MaxDataRows = StiMaxDataRowsHelper.Get(this.report, false);

                    DataSet dataSet = StiDataLeader.GetDataSet(StiDBaseConnector.Get(), options);
                    if (dataSet != null)
                    {
                        var nameData = StiNameCreation.CreateResourceName(this.report, Path.GetFileNameWithoutExtension(bePathData.Text).Normalize() + "Xml");
                        var nameSchema = StiNameCreation.CreateResourceName(this.report, Path.GetFileNameWithoutExtension(bePathData.Text).Normalize() + "Xsd");

                        StiResource resourceData = null;
                        StiResource resourceSchema = null;

                        //Data
                        using (var memoryStream = new MemoryStream())
                        {
                            dataSet.WriteXml(memoryStream);
                            memoryStream.Flush();

                            // If the serialized data exceeds the resource limit, the user chooses
                            // in a message box. A false result cancels the move and keeps the
                            // dialog open.
                            if (memoryStream.Length > StiOptions.Engine.ReportResources.MaximumSize && !StiMessageBoxes.ShowMaximumFileSizeExceededMessageBox(this))
                            {
                                this.bePathData.Focus();
                                return;
                            }

                            resourceData = new StiResource(nameData, nameData, StiResourceType.XmlData, memoryStream.ToArray());
                        }

                        //Schema
                        using (var memoryStream = new MemoryStream())
                        {
                            dataSet.WriteXmlSchema(memoryStream);
                            memoryStream.Flush();

                            if (memoryStream.Length > StiOptions.Engine.ReportResources.MaximumSize && !StiMessageBoxes.ShowMaximumFileSizeExceededMessageBox(this))
                            {
                                this.bePathData.Focus();
                                return;
                            }

                            resourceSchema = new StiResource(nameSchema, nameSchema, StiResourceType.XmlSchema, memoryStream.ToArray());
                        }
                        dataSet.Dispose();

                        // The data resource and the schema resource are added to the dictionary
                        // together, after both have been built.
                        this.report.Dictionary.Resources.Add(resourceData);
                        this.report.Dictionary.Resources.Add(resourceSchema);

                        this.XmlDatabase = new StiXmlDatabase
                        {
                            Name = this.tbName.Text,
                            Alias = this.tbAlias.Text,

                            PathData = "resource://" + nameData,
                            PathSchema = "resource://" + nameSchema
                        };
                    }
                }
                else
                {
                    // A single .dbf file is copied as raw bytes into one resource, and the path is
                    // rewritten to point at it.
                    if (!this.bePathData.Text.ToLowerInvariant().StartsWithInvariant("resource://") &&
                        this.bePathData.Text.ToLowerInvariant().EndsWithInvariant(".dbf"))
                    {
                        var nameResource = StiNameCreation.CreateResourceName(this.report, Path.GetFileNameWithoutExtension(this.bePathData.Text).Normalize());
                        var type = StiResourceTypeHelper.GetTypeFromExtension(Path.GetExtension(this.bePathData.Text).ToLowerInvariant());
                        // Returns when the extension does not map to a known resource type. The
                        // dialog stays open.
                        if (type == null)
                            return;

                        if (new FileInfo(this.bePathData.Text).Length > StiOptions.Engine.ReportResources.MaximumSize)
                        {
                            if (!StiMessageBoxes.ShowMaximumFileSizeExceededMessageBox(this))
                            {
                                this.bePathData.Focus();
                                return;
                            }
                        }
                        else
                        {
                            var resource = new StiResource(nameResource, nameResource, type.Value, File.ReadAllBytes(this.bePathData.Text));

                            this.report.Dictionary.Resources.Add(resource);

                            this.bePathData.Text = "resource://" + nameResource;
                        }
                    }
                }
                // Reached on every path that does not return early, including when the connector
                // gives back a null data set. Any exception above skips this line, so the dialog
                // stays open.
                this.DialogResult = DialogResult.OK;
            }
            catch
            {
            }
        }
        #endregion
        #region StiDBaseDatabaseEditForm
        private void TextBoxPathData_ButtonClick(object sender, System.EventArgs e)
        {
            using (FolderBrowserDialog dlg = new FolderBrowserDialog())
            {
                // Starts the folder browser in the folder of the current path, unless that path is
                // a resource link.
                if (!string.IsNullOrEmpty(this.bePathData.Text) && !this.bePathData.Text.StartsWithInvariant("resource://"))
                    dlg.SelectedPath = Path.GetDirectoryName(this.bePathData.Text);
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    // The last segment of the chosen folder becomes the suggested name. For
                    // "c:\data\sales.v2" GetFileNameWithoutExtension gives "sales". A drive root
                    // such as "c:\" gives an empty string, and the name then falls back to one
                    // built from the dBase service name.
                    string name = Path.GetFileNameWithoutExtension(dlg.SelectedPath).Normalize();
                    if (string.IsNullOrWhiteSpace(name)) name = StiNameCreation.CreateConnectionName(this.report, (new StiDBaseDatabase()).ServiceName);
                    // Suggests a name only when the user has not typed in the name or alias boxes
                    // and a new connection is being made.
                    if (!this.isNameChanged && !IsEditMode()) this.tbName.Text = StiNameCreation.CreateConnectionName(this.report, name);
                    this.tbAlias.Text = this.tbName.Text;
                    this.bePathData.Text = dlg.SelectedPath;
                }
            }
        }

        private void TextBoxName_Enter(object sender, System.EventArgs e)
        {
            // Remembers the name on entry, so TextBoxName_Leave can tell whether the alias was
            // still following the name.
            this.oldValue = this.tbName.Text;
        }

        private void TextBoxName_Leave(object sender, System.EventArgs e)
        {
            // The alias follows the name only while it equals the name held on entry. With name
            // and alias both "A", renaming to "B" also sets the alias to "B", while an alias of
            // "X" is kept.
            if (this.oldValue == this.tbAlias.Text)
                this.tbAlias.Text = this.tbName.Text;
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Any key press in the name or alias box, including navigation keys, stops the folder
            // browser from overwriting the name.
            this.isNameChanged = true;
        }

        private void LabelGuid_MouseDown(object sender, MouseEventArgs e)
        {
            // The file, folder and web sample labels copy their shown text into the path box as a
            // starting value.
            this.bePathData.Text = (sender as StiSampleLabel).Text;
        }

        private void This_OkClick(object sender, EventArgs e)
        {
            // The OK button is the AcceptButton, so pressing Enter can close the form without
            // tbName losing focus. Calling Leave here keeps the alias in step before the checks.
            if (this.tbName.Focused) TextBoxName_Leave(null, null);
            if (this.tbName.Text.Trim().Length == 0)
            {
                this.errorProvider.SetError(this.tbName, StiFieldChecker.NameRequire);
                this.tbName.Focus();
            }
            else
            {
                // Keeping the original name in edit mode skips the uniqueness check, so the
                // connection does not clash with itself.
                if (this.tbName.Text != this.originalName)
                {
                    if (StiNameCreation.IsConnectionNameExists(this.report, this.tbName.Text))
                    {
                        this.errorProvider.SetError(this.tbName, StiFieldChecker.NameExists(this.tbName.Text));
                        this.tbName.Focus();
                    }
                    else
                    {
                        // btOk has no DialogResult of its own. The form closes only where
                        // DialogResult is set here, and a failed check leaves it open with the
                        // error icon shown.
                        this.DialogResult = DialogResult.OK;
                    }
                }
                else
                {
                    this.DialogResult = DialogResult.OK;
                }
            }
        }

        private void This_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            StiHelpProvider.ShowHelpInBrowser(StiHelpProvider.Report.DictionaryDatasources);
        }

        private void This_Load(object sender, EventArgs e)
        {
            // The gallery is built on Load rather than in the constructor, so the window handle
            // exists before the background task calls Invoke.
            BuildGallery();
        }
        #endregion

        #region StiDBaseDatabaseEditForm
        public StiDBaseDatabaseEditForm(StiReport report, string originalName)
        {
            StiFormExt.InitializeNetCoreFont(this);
            this.DoubleBuffered = true;
            // Controls are created before the DesignMode check, so the designer still shows the
            // layout. Theming, scaling, localization and code pages are skipped in design mode.
            this.InitializeComponent();

            if (this.DesignMode) return;

            this.DoTheming();
            this.DoScaling();

            this.report = report;
            this.originalName = originalName;

            this.ShowIcon = false;
            if (StiOptions.Appearance.ShowFormsHelp) this.HelpButton = true;
            this.Localize();

            // The encoding controls start hidden in InitializeComponent and are shown here. The
            // code-page items are added after Localize, and CodePage can be set only after this
            // point.
            this.labelEncoding.Visible = this.comboBoxCodePage.Visible = true;
            this.comboBoxCodePage.Items.AddRange(StiDBaseHelper.CodePageNames);

            this.bePathData.TextChanged += TextBoxPathData_TextChanged;
        }
        #endregion
    }
}
