using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using ObtaFen.Helpers;
using ObtaFen.Images;
using Stimulsoft.Base.Drawing;
using Newtonsoft.Json;
using Stimulsoft.Report;
using Stimulsoft.Report.Check;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Wpf;
using Image = System.Windows.Controls.Image;
using Clipboard = System.Windows.Clipboard;
using StiResourceTypeHelper = Stimulsoft.Report.Helpers.StiResourceTypeHelper;
using System.IO;
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.Controls.Wpf;
using StiMessageBox = Stimulsoft.Controls.Wpf.StiMessageBox;

namespace ObtaFen.Dictionary
{
    /// <summary>
    /// Interaction logic for StiCloudJsonDatabaseEditWindow.xaml
    /// </summary>
    public sealed partial class StiCloudJsonDatabaseEditWindow : StiWindow
    {
        #region Fields
        /// <summary>
        /// Name of the connection being edited, or null for a new one; IsEditMode tests this, and
        /// the duplicate-name checks let this exact name through.
        /// </summary>
        string originalName;
        /// <summary>
        /// Report that supplies the resources and existing connection names; the constructor falls
        /// back to the designer's report when this argument is null.
        /// </summary>
        StiReport report;
        /// <summary>
        /// May be null; every use checks it and its Report before setting IsModified.
        /// </summary>
        StiDesignerControl designerControl;
        /// <summary>
        /// Set by TextBox_KeyDown on any key press, after which picking a file no longer overwrites
        /// the name box.
        /// </summary>
        bool isNameChanged;
        /// <summary>
        /// Snapshot taken when the name box gains focus; if name and alias matched then, the alias
        /// follows the name when focus leaves.
        /// </summary>
        bool isEqualNameAlias;
        #endregion

        #region Properties
        /// <summary>
        /// Index 1 reads as ChildToParent, and any other index, including -1 when nothing is
        /// selected, reads as ParentToChild; this relies on Localize having added the two items in
        /// that order.
        /// </summary>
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
        #endregion

        #region Methods
        /// <summary>
        /// Called once from the constructor; the combo items it appends are what give
        /// RelationDirection its index meanings.
        /// </summary>
        public void Localize()
        {
            // Strips the "&" access-key markers from the button captions.
            buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
            buttonMoveToResource.Content = StiLocalization.Get("Buttons", "MoveToResource");

            // Trailing colons are removed from these labels, while the two guide labels below get
            // a colon appended.
            this.labelName.Text = StiLocalization.Get("Report", "LabelName").Replace(":", "");
            this.labelAlias.Text = StiLocalization.Get("Report", "LabelAlias").Replace(":", "");
            this.labelPathData.Text = StiLocalization.Get("FormDatabaseEdit", "PathJsonData").Replace(":", "");

            this.groupResources.Header = StiLocalization.Get("PropertyMain", "Resources");

            this.labelRelationDirection.Text = Loc.GetCleaned("FormDatabaseEdit", "RelationDirection");
            this.comboBoxRelationDirection.Items.Add(StiLocalization.Get("PropertyEnum", "RelationDirectionParentToChild"));
            this.comboBoxRelationDirection.Items.Add(StiLocalization.Get("PropertyEnum", "RelationDirectionChildToParent"));

            this.labelGuidFileName.Inlines.Clear();
            this.labelGuidFileName.Inlines.Add(new System.Windows.Documents.Run { Text = Loc.GetMain("File") + ":" });
            this.labelGuidWebName.Inlines.Clear();
            this.labelGuidWebName.Inlines.Add(new System.Windows.Documents.Run { Text = Loc.Get("FormColorBoxPopup", "Web") + ":" });
        }

        /// <summary>
        /// The group's visibility is set at once, but the buttons are added later through
        /// Dispatcher.BeginInvoke, so the resource name is parsed from the path text as it stands
        /// when that action runs.
        /// </summary>
        private void BuildGallery()
        {
            var resources = GetResources();
            groupResources.Visibility = resources.Any() ? Visibility.Visible : Visibility.Collapsed;

            wrapPanelResources.Children.Clear();

            this.Dispatcher.BeginInvoke(new Action(() => {
                var nameFromHyperlink = StiHyperlinkProcessor.GetResourceNameFromHyperlink(textBoxPathData.Text);

                foreach (var resource in resources)
                {
                    try
                    {
                        // A button that fails to build is skipped by the empty catch, and the rest
                        // of the gallery still loads.
                        var button = CreateGalleryButton(resource.Name, GetImage(), resource);
                        button.IsChecked = nameFromHyperlink == resource.Name;
                        button.Click += Gallery_Click;
                        // A double-click runs the same validation as OK, so picking a resource and
                        // confirming is one gesture.
                        button.MouseDoubleClick += ButtonOK_Click;

                        button.ToolTip = $"{StiLocalization.Get("PropertyMain", "Resource")}: {resource.Name}";

                        wrapPanelResources.Children.Add(button);
                    }
                    catch
                    {
                    }
                }
            }));
        }

        private Image GetImage()
        {
            var image = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Resource32.ResourceJson());
            image.Margin = new Thickness(2);
            return image;
        }

        private void Gallery_Click(object sender, RoutedEventArgs e)
        {
            // Unchecks every other gallery button so that at most one stays checked; unchecking
            // the clicked button leaves the path text unchanged.
            wrapPanelResources.Children.Cast<Control>().Where(c => c is GalleryToggleButton && c != sender).Cast<GalleryToggleButton>().ToList().ForEach(c => c.IsChecked = false);
            var button = sender as GalleryToggleButton;
            if (button != null && button.IsChecked == true)
            {
                var resource = button.Tag as StiResource;
                if (resource != null)
                {
                    textBoxPathData.Text = StiHyperlinkProcessor.CreateResourceName(resource.Name);
                }
            }
        }

        private GalleryToggleButton CreateGalleryButton(string name, Image image, object tag)
        {
            // Tag carries the StiResource that Gallery_Click reads back.
            return new GalleryToggleButton
            {
                Margin = new Thickness(4, 0, 0, 4),
                Icon = image,
                Text = name,
                Tag = tag
            };
        }

        private List<StiResource> GetResources()
        {
            // Only JSON resources with content are offered; an empty list collapses the resources
            // group.
            return report.Dictionary.Resources.ToList().Where(v => v.Type == StiResourceType.Json && v.Content != null).ToList();
        }

        private bool IsEditMode()
        {
            return this.originalName != null;
        }

        private void UpdateMoveToResourceState()
        {
            var isEnabled = this.textBoxPathData.Text.Length > 0 && !this.textBoxPathData.Text.StartsWithInvariant("resource://");
            this.buttonMoveToResource.IsEnabled = isEnabled;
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

            // Same blank-name and duplicate-name checks as ButtonOK_Click, run before any resource
            // is created.
            if (this.textBoxName.Text.Trim().Length == 0)
            {
                error.Text = StiFieldChecker.NameRequire;
                error.Visibility = Visibility.Visible;

                this.textBoxName.Focus();
                return;
            }

            if (this.textBoxName.Text != originalName && StiNameCreation.IsConnectionNameExists(report, this.textBoxName.Text))
            {
                error.Text = StiFieldChecker.NameExists(this.textBoxName.Text);
                error.Visibility = Visibility.Visible;

                this.textBoxName.Focus();
                return;
            }

            try
            {
                if (this.textBoxName.Text.ToLowerInvariant().StartsWithInvariant("resource://"))
                {
                    if (designerControl != null && designerControl.Report != null)
                        designerControl.Report.IsModified = true;

                    DialogResult = true;
                    return;
                }

                // Base name is the file name without extension, made unique by CreateResourceName;
                // "C:\data\orders.json" starts from "orders". An unrecognised extension returns
                // quietly with the window still open.
                var resName = StiNameCreation.CreateResourceName(report, Path.GetFileNameWithoutExtension(this.textBoxPathData.Text).Normalize());
                var resType = StiResourceTypeHelper.GetTypeFromExtension(Path.GetExtension(this.textBoxPathData.Text).ToLowerInvariant());
                if (resType == null)
                    return;

                var sizeCorrect = true;

                // Files over the configured maximum need confirmation; answering No refocuses the
                // path box and adds nothing.
                if (new FileInfo(this.textBoxPathData.Text).Length > StiOptions.Engine.ReportResources.MaximumSize)
                {
                    var result = StiMessageBox.Show(this, StiLocalization.Get("Notices", "MessageMaximumFileSizeExceeded"),
                        StiOptions.Designer.GetDesignerTitle(), MessageBoxButton.YesNo, MessageBoxImage.Question);

                    if (result == MessageBoxResult.No)
                    {
                        this.textBoxPathData.Focus();
                        sizeCorrect = false;
                    }
                }

                if (sizeCorrect)
                {
                    // Reads the whole file into the resource, then points the path at it so the
                    // connection uses the report's own copy.
                    var resource = new StiResource(resName, resName, resType.Value, File.ReadAllBytes(this.textBoxPathData.Text));

                    report.Dictionary.Resources.Add(resource);
                    this.textBoxPathData.Text = "resource://" + resName;

                    if (designerControl != null && designerControl.Report != null)
                        designerControl.Report.IsModified = true;

                    DialogResult = true;
                }
            }
            catch
            {
            }
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes without setting DialogResult, the same as Cancel.
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                Close();
            }
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribes first so that the gallery is built only once.
            this.Loaded -= This_Loaded;
            BuildGallery();
            this.textBoxName.Focus();
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            // Rejects an empty or whitespace-only name.
            if (this.textBoxName.Text.Trim().Length == 0)
            {
                error.Text = StiFieldChecker.NameRequire;
                error.Visibility = Visibility.Visible;

                this.textBoxName.Focus();
                return;
            }

            // A name already used by another connection is rejected unless it is the unchanged
            // original name.
            if (this.textBoxName.Text != originalName && StiNameCreation.IsConnectionNameExists(this.report, this.textBoxName.Text))
            {
                error.Text = StiFieldChecker.NameExists(this.textBoxName.Text);
                error.Visibility = Visibility.Visible;

                this.textBoxName.Focus();
                return;
            }

            error.Visibility = Visibility.Visible;

            if (designerControl != null && designerControl.Report != null)
                designerControl.Report.IsModified = true;

            // Setting DialogResult closes the window when it was shown as a dialog.
            DialogResult = true;
        }

        private void ButtonPathData_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            using (var saveDialog = new System.Windows.Forms.OpenFileDialog())
            {
                saveDialog.DefaultExt = "JSON";
                saveDialog.Filter = StiLocalization.Get("FileFilters", "JsonFiles");
                saveDialog.RestoreDirectory = true;

                // Seeds the dialog with the current folder and file only for a plain file path;
                // resource references are ignored.
                if (!string.IsNullOrEmpty(this.textBoxPathData.Text) && !this.textBoxPathData.Text.StartsWithInvariant("resource://"))
                {
                    saveDialog.InitialDirectory = System.IO.Path.GetDirectoryName(this.textBoxPathData.Text);
                    saveDialog.FileName = System.IO.Path.GetFileName(this.textBoxPathData.Text);
                }

                if (saveDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    var alias = Path.GetFileNameWithoutExtension(saveDialog.FileName).Normalize();

                    // For a new, untyped name, picking "sales.json" generates a unique connection
                    // name from "sales"; edit mode always keeps the existing name.
                    if (!this.isNameChanged && !IsEditMode())
                    {
                        this.textBoxName.Text = StiNameCreation.CreateConnectionName(report, alias);
                    }

                    // The alias is always copied from the name box, whether or not the name was
                    // regenerated.
                    this.textBoxAlias.Text = this.textBoxName.Text;

                    this.textBoxPathData.Text = saveDialog.FileName;
                }
            }
        }

        private void TextBoxName_GotFocus(object sender, RoutedEventArgs e)
        {
            isEqualNameAlias = this.textBoxName.Text == this.textBoxAlias.Text;
        }

        private void TextBoxName_LostFocus(object sender, RoutedEventArgs e)
        {
            // Only when name and alias matched at focus time, so a custom alias survives renaming.
            if (isEqualNameAlias)
            {
                this.textBoxAlias.Text = this.textBoxName.Text;
            }
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            isNameChanged = true;
        }
        #endregion

        public StiCloudJsonDatabaseEditWindow(StiDesignerControl designerControl, StiReport report, string originalName)
        {
            InitializeComponent();

            // In the XAML designer the constructor stops here, leaving the report and the labels
            // unset.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            // When report is null, designerControl must not be null.
            this.report = report == null ? designerControl.Report : report;
            this.originalName = originalName;
            this.designerControl = designerControl;

            this.HelpUrl = "user-manual/data_data_dictionary_connection.htm";
            this.Localize();

            textBoxPathData.TextChanged += TextBoxPathData_TextChanged;
        }
    }
}
