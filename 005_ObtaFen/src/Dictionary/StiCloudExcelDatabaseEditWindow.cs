using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.ComponentModel;
using System.IO;
using System.Windows.Input;
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report;
using Forms = System.Windows.Forms;
using ObtaFen.Images;
using ObtaFen.Helpers;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf;
using StiMessageBox = Stimulsoft.Controls.Wpf.StiMessageBox;

namespace ObtaFen.Dictionary
{
    #region StiCloudExcelDatabaseEditWindow

    public sealed partial class StiCloudExcelDatabaseEditWindow : StiWindow
    {
        #region Methods
        /// <summary>
        /// Strips the "&amp;" access-key marker from the button captions and the trailing ":" from
        /// the labels. The two schema labels are rebuilt as a single Run that carries its own
        /// colon. Only the constructor calls this.
        /// </summary>
        public void Localize()
        {
            buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
            buttonMoveToResource.Content = StiLocalization.Get("Buttons", "MoveToResource");
            this.groupResources.Header = StiLocalization.Get("PropertyMain", "Resources");

            this.labelName.Text = StiLocalization.Get("Report", "LabelName").Replace(":", "");
            this.labelAlias.Text = StiLocalization.Get("Report", "LabelAlias").Replace(":", "");
            this.labelPathData.Text = StiLocalization.Get("FormDatabaseEdit", "PathToData").Replace(":", "");

            this.labelSchemaGuidFileName.Inlines.Clear();
            this.labelSchemaGuidFileName.Inlines.Add(new Run($"{Loc.GetMain("File")}:"));

            this.labelSchemaGuidWebName.Inlines.Clear();
            this.labelSchemaGuidWebName.Inlines.Add(new Run($"{Loc.Get("FormColorBoxPopup", "Web")}:"));

            this.checkBoxFirstRowIsHeader.Content = StiLocalization.Get("FormDatabaseEdit", "FirstRowIsHeader");
        }

        /// <summary>
        /// The group box collapses when no Excel resource has content. Buttons are added in a
        /// queued dispatcher callback, so the path box is read when that callback runs. The button
        /// whose name matches the resource named in the path starts checked. A button whose
        /// creation throws is skipped without notice. A double-click on a button goes to
        /// ButtonOK_Click, after the first click has already set the path through Gallery_Click.
        /// </summary>
        private void BuildGallery()
        {
            var resources = GetResources();
            this.groupResources.Visibility = resources.Any() ? Visibility.Visible : Visibility.Collapsed;
            this.wrapPanelResources.Children.Clear();

            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                var name = StiHyperlinkProcessor.GetResourceNameFromHyperlink(this.textBoxPathData.Text);
                foreach (var file in resources)
                {
                    try
                    {
                        var button = CreateGalleryButton(file.Name, GetImage(), file);
                        button.IsChecked = name == file.Name;
                        button.Click += Gallery_Click;
                        button.MouseDoubleClick += ButtonOK_Click;
                        button.ToolTip = $"{StiLocalization.Get("PropertyMain", "Resource")}: {file.Name}";
                        this.wrapPanelResources.Children.Add(button);
                    }
                    catch { }
                }
            }));
        }

        private Image GetImage()
        {
            var image = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Resource32.ResourceExcel());
            image.Margin = new Thickness(2);

            return image;
        }

        /// <summary>
        /// Unchecks every other toggle button, so the gallery acts as a single-choice group. Only a
        /// click that leaves the button checked changes the path, using the StiResource stored in
        /// its Tag by BuildGallery. Unchecking a button leaves the path as it was.
        /// </summary>
        private void Gallery_Click(object sender, RoutedEventArgs e)
        {
            this.wrapPanelResources.Children.Cast<Control>()
                .Where(c => c is GalleryToggleButton && c != sender)
                .Cast<GalleryToggleButton>()
                .ToList()
                .ForEach(c => c.IsChecked = false);

            var button = sender as GalleryToggleButton;
            if (button != null)
            {
                if (button.IsChecked == true)
                {
                    var tag = button.Tag as StiResource;
                    if (tag != null)
                        this.textBoxPathData.Text = StiHyperlinkProcessor.CreateResourceName(tag.Name);
                }
            }
        }

        private GalleryToggleButton CreateGalleryButton(string name, Image image, object tag)
        {
            var button = new GalleryToggleButton
            {
                Margin = new Thickness(4, 0, 0, 4),
                Icon = image,
                Text = name,
                Tag = tag
            };

            return button;
        }

        /// <summary>
        /// Keeps only Excel resources whose content is not null. For example, an Excel resource
        /// with null content gets no gallery button.
        /// </summary>
        private List<StiResource> GetResources()
        {
            var list = report.Dictionary.Resources.ToList();
            return list.Where(v => v.Type == StiResourceType.Excel && v.Content != null).ToList();
        }

        /// <summary>
        /// A new connection is opened with a null original name. Any non-null value means an
        /// existing connection is being edited.
        /// </summary>
        private bool IsEditMode()
        {
           return originalName != null;
        }

        private void UpdateMoveToResourceState()
        {
            var state = this.textBoxPathData.Text.Length > 0 && !this.textBoxPathData.Text.StartsWithInvariant("resource://");
            this.buttonMoveToResource.IsEnabled = state;
        }

        #endregion

        #region Handlers
        private void TextBoxPathData_TextChanged(object sender, TextChangedEventArgs e)
        {
            UpdateMoveToResourceState();
        }

        private void ButtonMoveToResource_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            // Same name checks as ButtonOK_Click. The duplicate lookup is skipped when the name
            // still equals originalName, so an edited connection can keep its own name.
            if (this.textBoxName.Text.Trim().Length == 0)
            {
                this.error.Text = StiFieldChecker.NameRequire;
                this.error.Visibility = Visibility.Visible;
                this.textBoxName.Focus();
                return;
            }
            else if (this.textBoxName.Text != originalName && StiNameCreation.IsConnectionNameExists(this.report, this.textBoxName.Text))
            {
                this.error.Text = StiFieldChecker.NameExists(this.textBoxName.Text);
                this.error.Visibility = Visibility.Visible;
                this.textBoxName.Focus();
                return;
            }

            var path = this.textBoxPathData.Text;
            // Any exception in this block, such as a missing or unreadable file, is swallowed, and
            // the dialog stays open with no message.
            try
            {
                // If short path
                if (path.ToLowerInvariant().StartsWithInvariant("resource://"))
                {
                    // A path that is already a resource path needs no import, so the dialog just
                    // closes as accepted.
                    if (this.designerControl != null && this.designerControl.Report != null)
                        this.designerControl.Report.IsModified = true;

                    DialogResult = true;
                    return;
                }

                // But if long path
                var name = StiNameCreation.CreateResourceName(this.report, Path.GetFileNameWithoutExtension(path).Normalize());
                var resourceType = StiResourceTypeHelper.GetTypeFromExtension(Path.GetExtension(path).ToLowerInvariant());
                // An extension with no known resource type returns silently and leaves the dialog
                // open.
                if (resourceType == null)
                    return;

                // A file larger than the engine's resource size limit asks the user first, and
                // answering No aborts the import.
                if (new FileInfo(path).Length > Stimulsoft.Report.StiOptions.Engine.ReportResources.MaximumSize)
                {
                    var result = StiMessageBox.Show(this, StiLocalization.Get("Notices", "MessageMaximumFileSizeExceeded"), Stimulsoft.Report.StiOptions.Designer.GetDesignerTitle(), MessageBoxButton.YesNo, MessageBoxImage.Question);
                    if (result == MessageBoxResult.No)
                        return;
                }

                // The whole file is read into memory, and the generated name serves as both name
                // and alias.
                var resource = new StiResource(name, name, resourceType.Value, File.ReadAllBytes(path));
                report.Dictionary.Resources.Add(resource);
                // The path is rewritten before closing so the caller reads the resource form, not
                // the disk path.
                this.textBoxPathData.Text = "resource://" + name;
                if (this.designerControl != null && this.designerControl.Report != null)
                    this.designerControl.Report.IsModified = true;

                DialogResult = true;
            }
            catch { }
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing here means the gallery is built only once, even if Loaded fires again.
            this.Loaded -= This_Loaded;

            BuildGallery();

            this.textBoxName.Focus();
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes the dialog without setting DialogResult, the same as Cancel.
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                Close();
            }
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            Close();
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            if (this.textBoxName.Text.Trim().Length == 0)
            {
                this.error.Text = StiFieldChecker.NameRequire;
                this.error.Visibility = Visibility.Visible;
                this.textBoxName.Focus();
                return;
            }
            else if (this.textBoxName.Text != originalName && StiNameCreation.IsConnectionNameExists(this.report, this.textBoxName.Text))
            {
                this.error.Text = StiFieldChecker.NameExists(this.textBoxName.Text);
                this.error.Visibility = Visibility.Visible;
                this.textBoxName.Focus();
                return;
            }

            // Reached only when the name is non-blank and either unchanged or unused by another
            // connection.
            if (this.designerControl != null && this.designerControl.Report != null)
                this.designerControl.Report.IsModified = true;

            DialogResult = true;
        }

        private void ButtonPathData_Click(object sender, RoutedEventArgs e)
        {
            using (var open = new Forms.OpenFileDialog())
            {
                open.DefaultExt = "xlsx";
                open.Filter = StiLocalization.Get("FileFilters", "ExcelAllFiles");
                open.RestoreDirectory = true;
                if (!string.IsNullOrEmpty(this.textBoxPathData.Text) && !this.textBoxPathData.Text.StartsWithInvariant("resource://"))
                {
                    open.InitialDirectory = Path.GetDirectoryName(this.textBoxPathData.Text);
                    open.FileName = Path.GetFileName(this.textBoxPathData.Text);
                }

                if (open.ShowDialog() == Forms.DialogResult.OK)
                {
                    var name = Path.GetFileNameWithoutExtension(open.FileName).Normalize();

                    // The name is generated only for a new connection whose name the user has not
                    // typed into. The alias is then always overwritten with the name.
                    if (!this.isNameChanged && !IsEditMode())
                        this.textBoxName.Text = StiNameCreation.CreateConnectionName(this.report, name);

                    this.textBoxAlias.Text = this.textBoxName.Text;
                    // Setting the path last fires TextChanged, which updates the move-to-resource
                    // button.
                    this.textBoxPathData.Text = open.FileName;
                }
            }
        }

        private void TextBoxName_GotFocus(object sender, RoutedEventArgs e)
        {
            // Records whether the alias still mirrors the name when editing of the name begins.
            isEqualNameAlias = this.textBoxName.Text == this.textBoxAlias.Text;
        }

        private void TextBoxName_LostFocus(object sender, RoutedEventArgs e)
        {
            // The alias follows the new name only if the two were equal on focus. For example,
            // name and alias "Excel1", renamed to "Sales", gives alias "Sales".
            if (this.isEqualNameAlias)
                this.textBoxAlias.Text = this.textBoxName.Text;
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Any key press routed here counts as a manual edit and stops the auto-naming in
            // ButtonPathData_Click.
            isNameChanged = true;
        }
        #endregion

        #region Fields

        private StiDesignerControl designerControl;
        private StiReport report;
        private string originalName;
        private bool isNameChanged;
        private bool isEqualNameAlias;
        #endregion

        #region Constructors
        public StiCloudExcelDatabaseEditWindow(StiDesignerControl designerControl, StiReport report, string originalName)
        {
            InitializeComponent();
            // In the XAML designer the constructor stops here, leaving the fields unset.
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            // A null report falls back to the designer's report, which then needs a non-null
            // designerControl.
            this.report = report == null ? designerControl.Report : report;
            this.originalName = originalName;
            this.designerControl = designerControl;
            this.HelpUrl = "user-manual/data_data_dictionary_connection.htm";

            Localize();

            // The handler is subscribed after Localize.
            this.textBoxPathData.TextChanged += TextBoxPathData_TextChanged;
        }
        #endregion

    }
    #endregion


}
