using Stimulsoft.Base.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Images;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Helpers;
using Stimulsoft.Controls;
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Stimulsoft.Report.Dictionary.Design
{
    /// <summary>
    /// Provides the form to edit DataSources.
    /// </summary>
    public partial class StiExcelDatabaseEditForm : StiForm
    {
        #region Fields

        private StiReport report;
        /// <summary>
        /// Name text captured when the name box gains focus, used on leave to tell whether the
        /// alias still mirrored the name.
        /// </summary>
        private string oldValue;
        /// <summary>
        /// Null means a new connection is being created; otherwise it is the name being edited,
        /// which the duplicate-name check lets the user keep.
        /// </summary>
        private string originalName = null;
        /// <summary>
        /// Set by any key press in the name or alias box; once true, browsing for a file no longer
        /// overwrites the name.
        /// </summary>
        private bool isNameChanged = false;

        #endregion

        public StiExcelDatabaseEditForm(StiReport report, string originalName)
        {
            this.InitializeNetCoreFont();
            this.DoubleBuffered = true;
            InitializeComponent();

            // In the designer only the designer-built controls are needed, so theming, fields and
            // handlers are skipped.
            if (DesignMode) return;

            DoTheming();
            DoScaling();

            this.report = report;
            this.originalName = originalName;

            ShowIcon = false;
            if (StiOptions.Appearance.ShowFormsHelp)
                this.HelpButton = true;

            Localize();
            // Hooked here rather than in the designer code so the button state follows every later
            // change to the path, whether typed, browsed or set by a gallery click.
            this.bePathData.TextChanged += TextBoxPathData_TextChanged;
        }

        #region Resources

        private int ItemGalleryStep => StiScaleUI.I4;

        private int ItemGallerySize => StiScaleUI.XXI(56);

        private void BuildGallery()
        {
            var resources = this.GetResources();
            // Visibility doubles as the "has resources" flag read just below.
            this.groupResources.Visible = resources.Any();
            this.listResources.Controls.Clear();

            // Removing the hidden panel's height keeps the dialog from showing an empty band above
            // the buttons.
            if (!this.groupResources.Visible)
                this.Height -= this.groupResources.Height;

            // Buttons are built off the UI thread; each one is added to the list through Invoke,
            // so adding happens on the form's thread.
            Task.Factory.StartNew(() =>
            {
                int x = this.ItemGalleryStep;
                int y = this.ItemGalleryStep;

                // Resource name parsed from the current path, so the matching button starts
                // checked when an existing resource link is being edited.
                var selectedResourceName = StiHyperlinkProcessor.GetResourceNameFromHyperlink(this.bePathData.Text);

                foreach (var resource in resources)
                {
                    StiImageButton item = null;

                    try
                    {
                        // Buttons share one row: y stays fixed and x advances by the button width
                        // plus the step. With a step of 4 and a size of 56, each button is 84 wide
                        // and they sit at x 4, 92, 180 and so on.
                        item = this.CreateGalleryButton(resource.Name,
                            StiReportImages.Dictionary.ResourceExcel(StiImageSize.Medium, true),
                            resource, x, y, this.ItemGallerySize);

                        item.Checked = selectedResourceName == resource.Name;
                        item.CheckedChanged += (sender, e) => this.ItemGalleryClick(sender);
                        item.DoubleClick += this.This_OkClick;

                        this.Invoke(new MethodInvoker(() =>
                        {
                            // The form may have been closed while the task was running, so nothing
                            // is added to a disposed or handle-less form.
                            if (this.IsFormDestructed())
                                return;

                            this.toolTip.SetToolTip(item, $"{StiLocalization.Get("PropertyMain", "Resource")}: {resource.Name}");

                            this.listResources.Controls.Add(item);
                        }));

                        // A resource whose button fails to build is skipped by the catch below and
                        // the loop moves on to the next one.
                        x += item.Width + this.ItemGalleryStep;
                    }
                    catch { }
                }

                this.Invoke(new MethodInvoker(() =>
                {
                    if (this.IsFormDestructed())
                        return;

                    this.ScrollToActiveButton(this.listResources);
                }));
            });
        }

        /// <summary>
        /// Makes the gallery act like a radio group: only a button that has just become checked
        /// clears the others and sets the path.
        /// </summary>
        private void ItemGalleryClick(object sender)
        {
            // Clearing the other buttons below raises their CheckedChanged too; this early return
            // stops those calls from doing anything.
            if ((sender as StiImageButton)?.Checked != true)
                return;

            this.listResources.Controls
                .Cast<Control>()
                .Where(c => c is StiImageButton && c != sender)
                .Cast<StiImageButton>()
                .ToList()
                .ForEach(c => c.Checked = false);

            if (sender is StiImageButton clickedItem && clickedItem.Checked)
            {
                // The button's Tag holds its StiResource, set in CreateGalleryButton, and its name
                // is turned into a resource link for the path box.
                if (clickedItem.Tag is StiResource resource)
                    this.bePathData.Text = StiHyperlinkProcessor.CreateResourceName(resource.Name);
            }
        }

        private StiImageButton CreateGalleryButton(string name, Image image, object tag, int x, int y, int thumbWidth)
        {
            // Buttons are 1.5 times as wide as they are tall, so a size of 56 gives 84 by 56.
            var item = new StiImageButton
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

            return item;
        }

        private bool IsFormDestructed()
        {
            return
                this.IsDisposed ||
                this.Disposing ||
                !this.IsHandleCreated;
        }

        private void ScrollToActiveButton(ScrollableControl gallery)
        {
            var activeButton = gallery.Controls
                .Cast<Control>()
                .FirstOrDefault(c => c is StiImageButton && ((StiImageButton)c).Checked);

            if (activeButton == null)
                return;

            gallery.ScrollControlIntoView(activeButton);
        }

        private List<StiResource> GetResources()
        {
            // Only Excel resources that have content are offered; an empty list hides the gallery.
            return this.report.Dictionary.Resources.ToList()
                .Where(v => v.Type == StiResourceType.Excel && v.Content != null).ToList();
        }

        #endregion

        #region Data

        public void Localize()
        {
            this.labelName.Text = Loc.GetCleaned("Report", "LabelName");
            this.labelAlias.Text = Loc.GetCleaned("Report", "LabelAlias");
            this.labelFilePath.Text = Loc.GetCleaned("FormDatabaseEdit", "PathToData");
            this.checkBoxFirstRowIsHeader.Text = StiLocalization.Get("FormDatabaseEdit", "FirstRowIsHeader");
            this.groupResources.Text = StiLocalization.Get("PropertyMain", "Resources");

            this.btOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.btCancel.Text = StiLocalization.Get("Buttons", "Cancel");
            this.btMoveToResource.Text = StiLocalization.Get("Buttons", "MoveToResource");

            this.labelGuidFileName.Text = Loc.GetMain("File") + ":";
            this.labelGuidWebName.Text = Loc.Get("FormColorBoxPopup", "Web") + ":";
        }
        #endregion

        private void DoTheming()
        {
            this.listResources.BackColor = StiUX.Background;
        }

        private void DoScaling()
        {
            this.errorProvider.Icon = StiErrorProviderHelper.GetIcon(StiControlImages.SystemParts.Warning(StiImageSize.Small, true));
        }

        private bool IsEditMode()
        {
            return originalName != null;
        }

        private void UpdateMoveToResourceState()
        {
            // Enabled only for a non-empty path that is not already a resource link; this check is
            // case-sensitive, unlike the one in ButtonMoveToResource_Click.
            var enabled = this.bePathData.Text.Length > 0 && !this.bePathData.Text.StartsWithInvariant("resource://");

            this.btMoveToResource.Enabled = enabled;
        }

        #region Handlers

        private void This_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            StiHelpProvider.ShowHelpInBrowser(StiHelpProvider.Report.DictionaryDatasources);
        }

        private void This_Load(object sender, EventArgs e)
        {
            this.BuildGallery();
        }

        private void This_OkClick(object sender, EventArgs e)
        {
            // Pressing Enter fires the accept button without the name box losing focus, so the
            // alias sync in TextBoxName_Leave is run by hand first.
            if (this.tbName.Focused)
                TextBoxName_Leave(null, null);

            if (tbName.Text.Trim().Length == 0)
            {
                errorProvider.SetError(tbName, StiFieldChecker.NameRequire);
                tbName.Focus();
                return;
            }
            else if (tbName.Text != originalName && StiNameCreation.IsConnectionNameExists(report, tbName.Text))
            {
                errorProvider.SetError(tbName, StiFieldChecker.NameExists(tbName.Text));
                tbName.Focus();
                return;
            }

            // Setting DialogResult closes the modal form; the early returns above leave it open
            // with the error icon on the name box.
            this.DialogResult = DialogResult.OK;
        }

        private void TextBoxPathData_TextChanged(object sender, EventArgs e)
        {
            UpdateMoveToResourceState();
        }

        private void ButtonMoveToResource_Click(object sender, EventArgs e)
        {
            if (tbName.Text.Trim().Length == 0)
            {
                errorProvider.SetError(tbName, StiFieldChecker.NameRequire);
                tbName.Focus();
                return;
            }
            else if (tbName.Text != originalName && StiNameCreation.IsConnectionNameExists(report, tbName.Text))
            {
                errorProvider.SetError(tbName, StiFieldChecker.NameExists(tbName.Text));
                tbName.Focus();
                return;
            }

            try
            {
                // A path that is already a resource link needs no copy; the dialog just closes
                // with OK.
                if (!this.bePathData.Text.ToLowerInvariant().StartsWithInvariant("resource://"))
                {
                    // The resource name comes from the file name without extension and is made
                    // unique within the report.
                    var resourceName = StiNameCreation.CreateResourceName(this.report, Path.GetFileNameWithoutExtension(this.bePathData.Text).Normalize());
                    var resourceType = StiResourceTypeHelper.GetTypeFromExtension(Path.GetExtension(this.bePathData.Text).ToLowerInvariant());
                    // An extension with no known resource type ends the click without closing the
                    // dialog.
                    if (resourceType == null)
                        return;

                    // Files over the configured maximum size go ahead only if the user agrees in
                    // the message box; otherwise focus returns to the path box.
                    if (new FileInfo(this.bePathData.Text).Length > StiOptions.Engine.ReportResources.MaximumSize &&
                        !StiMessageBoxes.ShowMaximumFileSizeExceededMessageBox(this))
                    {
                        this.bePathData.Focus();
                        return;
                    }

                    var resource = new StiResource(resourceName, resourceName, resourceType.Value, File.ReadAllBytes(this.bePathData.Text));
                    this.report.Dictionary.Resources.Add(resource);

                    // The path is rewritten to point at the new resource, so the caller receives
                    // the resource link instead of the file path.
                    this.bePathData.Text = $"resource://{resourceName}";
                }

                this.DialogResult = DialogResult.OK;
            }
            catch { }
        }

        private void TextBoxPathData_ButtonClick(object sender, EventArgs e)
        {
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                if (!string.IsNullOrEmpty(this.bePathData.Text))
                {
                    // Resource links are not file paths, so only a real path seeds the dialog's
                    // starting folder and file name.
                    if (!this.bePathData.Text.StartsWithInvariant("resource://"))
                    {
                        openFileDialog.InitialDirectory = Path.GetDirectoryName(this.bePathData.Text);
                        openFileDialog.FileName = Path.GetFileName(this.bePathData.Text);
                    }
                }

                openFileDialog.DefaultExt = "xlsx";
                openFileDialog.Filter = StiLocalization.Get("FileFilters", "ExcelCsvAllFiles");
                openFileDialog.RestoreDirectory = true;

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    var dataSourceName = Path.GetFileNameWithoutExtension(openFileDialog.FileName).Normalize();
                    // A name built from the file name is offered only for a new connection whose
                    // name and alias the user has not typed in.
                    if (!this.isNameChanged && !this.IsEditMode())
                        this.tbName.Text = StiNameCreation.CreateConnectionName(this.report, dataSourceName);

                    // The alias is always reset to the name, whether or not the name was just
                    // generated.
                    this.tbAlias.Text = this.tbName.Text;
                    this.bePathData.Text = openFileDialog.FileName;
                }
            }
        }

        private void TextBoxName_Enter(object sender, EventArgs e)
        {
            oldValue = this.tbName.Text;
        }

        private void TextBoxName_Leave(object sender, EventArgs e)
        {
            // The alias follows the name only if it matched the name on entry: with name and alias
            // both "Sales", renaming to "Orders" sets the alias to "Orders", while an alias of
            // "Revenue" is kept.
            if (oldValue == this.tbAlias.Text)
                this.tbAlias.Text = this.tbName.Text;
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            isNameChanged = true;
        }

        private void LabelGuidFileValue_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Clicking the file label writes this fixed path into the path box, which also updates
            // the Move to Resource button.
            this.bePathData.Text = @"c:\file.xlsx";
        }

        private void LabelGuidWebValue_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Copies the clicked label's own text into the path box.
            this.bePathData.Text = (sender as StiSampleLabel).Text;
        }

        #endregion
    }
}
