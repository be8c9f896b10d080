using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Data.Helpers;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.WpfDesign.Helpers;

namespace Stimulsoft.Report.WpfDesign
{
    public partial class StiExcelDatabaseEditWindow : StiWindow
    {
        private StiReport report;
        /// <summary>
        /// Name text captured when the name box gains focus, used to tell whether the alias still
        /// mirrors the name.
        /// </summary>
        private string oldValue;
        /// <summary>
        /// Null when a new connection is being created; otherwise the name being edited, which may
        /// be kept without a clash error.
        /// </summary>
        private string originalName;
        /// <summary>
        /// Set by any key press in the box wired to TextBox_KeyDown and never cleared here; once
        /// set, browsing for a file stops generating a name.
        /// </summary>
        private bool isNameChanged;
        
        public StiExcelDatabaseEditWindow(StiReport report, string originalName)
        {
            InitializeComponent();
            // In the XAML designer there is no report, so setup stops after the visual tree is
            // built.
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            this.report = report;
            this.originalName = originalName;
            this.HelpUrl = StiHelpProvider.Designer.DictionaryConnection;

            this.Name = StiWindowHelper.GetName(this);

            this.tbName.Focus();

            Localize();

            // The move button's state is recomputed on every change of path text, including
            // changes made by the gallery and the file dialog.
            this.bePathData.TextChanged += OnPathDataTextChanged;
        }

        public void Localize()
        {
            this.labelName.Text = StiLocalization.Get("Report", "LabelName");
            this.labelAlias.Text = StiLocalization.Get("Report", "LabelAlias");
            this.lbPathData.Text = StiLocalization.Get("FormDatabaseEdit", "PathData");
            this.groupResources.Header = StiLocalization.Get("PropertyMain", "Resources");
            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
            this.buttonMoveToResource.Content = StiLocalization.Get("Buttons", "MoveToResource");
            this.checkBoxFirstRowIsHeader.Content = StiLocalization.Get("FormDatabaseEdit", "FirstRowIsHeader");
        }

        private bool IsEditMode()
        {
            return (this.originalName != null);
        }

        private void OnPathDataTextChanged(object sender, TextChangedEventArgs e)
        {
            UpdateMoveToResourceState();
        }

        private void UpdateMoveToResourceState()
        {
            // Moving applies only to a non-empty path that is not already a resource link.
            var isEnabled = this.bePathData.Text.Length > 0 && !this.bePathData.Text.StartsWithInvariant("resource://");
            this.buttonMoveToResource.IsEnabled = isEnabled;
        }

        #region BuildGallery
        private void BuildGallery()
        {
            var resources = GetResources();

            // The group is hidden when the report has no Excel resource with content.
            this.groupResources.Visibility = resources.Any() ? Visibility.Visible : Visibility.Collapsed;
            this.wrapPanelResources.Children.Clear();

            // Buttons are created in a dispatcher-queued callback, so the path text is read when
            // the callback runs rather than when BuildGallery is called.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                var name = StiHyperlinkProcessor.GetResourceNameFromHyperlink(this.bePathData.Text);

                foreach (var resource in resources)
                {
                    // A resource whose button fails to build is skipped, and the rest are still
                    // added.
                    try
                    {
                        var button = CreateGalleryButton(resource.Name, GetImage("Excel"), resource);
                        // The button whose resource is named by the current path link starts
                        // checked.
                        button.IsChecked = (name == resource.Name);
                        button.Click += Gallery_Click;
                        // Double-clicking a resource acts like OK, after the click has set the
                        // path.
                        button.MouseDoubleClick += buttonOkClick;
                        button.ToolTip = string.Format("{0}: {1}", StiLocalization.Get("PropertyMain", "Resource"), resource.Name);
                        this.wrapPanelResources.Children.Add(button);
                    }
                    catch
                    {

                    }
                }
            }));
        }

        private Image GetImage(string textType)
        {
            // The image is looked up as "Resource" plus the type, for example "ResourceExcel", and
            // given a 2-pixel margin.
            var image = StiControlsWpfImages.Dictionary.GetByName("Resource" + textType).ToImage();
            image.Margin = new Thickness(2);

            return image;
        }

        private void Gallery_Click(object sender, RoutedEventArgs e)
        {
            // Unchecks every other toggle so the gallery acts as a single choice; unchecking the
            // clicked button leaves the path unchanged.
            this.wrapPanelResources.Children
                .Cast<Control>()
                .Where(c => c is StiToggleButton && c != sender).Cast<StiToggleButton>()
                .ToList()
                .ForEach(c => { c.IsChecked = false; });

            var button = sender as StiToggleButton;
            if (button != null)
            {
                if (button.IsChecked.GetValueOrDefault())
                {
                    var res = button.Tag as StiResource;
                    if (res != null)
                    {
                        this.bePathData.Text = StiHyperlinkProcessor.CreateResourceName(res.Name);
                    }
                }
            }
        }

        private StiToggleButton CreateGalleryButton(string name, System.Windows.Controls.Image image, object tag)
        {
            var textBlock = new TextBlock { FontSize = 11 };
            textBlock.Margin = new Thickness(2, 4, 2, 0);
            textBlock.TextTrimming = TextTrimming.CharacterEllipsis;
            textBlock.Text = name;
            
            var grid = new Grid();
            // The image sits in star row 0, and the name, trimmed with an ellipsis, sits in the
            // auto-height row 1 below it.
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
            textBlock.SetValue(Grid.RowProperty, 1);
            grid.Children.Add(textBlock);
            grid.Children.Add(image);
            
            // Tag carries the resource so Gallery_Click can build the link from it.
            var button = new StiToggleButton
            {
                Margin = new Thickness(0, 0, 6, 0),
                Content = grid,
                Width = 80,
                Height = 80,
                Tag = tag,
            };
            
            return button;
        }

        private List<StiResource> GetResources()
        {
            // Only Excel resources with non-null content are offered.
            return this.report.Dictionary.Resources
                    .ToList()
                .Where(v => v.Type == StiResourceType.Excel && v.Content != null).ToList();
        }
        #endregion

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing makes the gallery build only on the first Loaded event.
            this.Loaded -= Window_Loaded;
            BuildGallery();
        }

        private void TextBoxName_GotFocus(object sender, RoutedEventArgs e)
        {
            this.oldValue = this.tbName.Text;
        }

        private void TextBoxName_LostFocus(object sender, RoutedEventArgs e)
        {
            // The alias follows the name only while it still equals the name as it was on focus.
            // With name "Data" and alias "Data", editing the name to "Sales" gives alias "Sales",
            // but an alias of "Orders" is left alone.
            if (this.oldValue == this.tbAlias.Text)
            {
                this.tbAlias.Text = this.tbName.Text;
            }
        }

        private void OnMoveToResourceClick(object sender, RoutedEventArgs e)
        {
            // Marking the click handled stops it from bubbling further.
            e.Handled = true;

            // Blank or whitespace-only names are rejected; a clash is reported only for a name
            // other than the one being edited.
            if (this.tbName.Text.Trim().Length == 0)
            {
                this.error.Text = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiHint.CreateHint(StiLocalization.Get("Report", "LabelName")));
                this.error.Visibility = Visibility.Visible;
                this.tbName.Focus();
                return;
            }
            else if (this.tbName.Text != this.originalName && StiNameCreation.IsConnectionNameExists(report, this.tbName.Text))
            {
                ErrorProviderHelper.ShowError(this.tbName, this, StiFieldChecker.NameExists(this.tbName.Text));
                return;
            }

            // Any exception, such as a missing or unreadable file, is swallowed and the window
            // stays open.
            try
            {
                // The text is lowered first, so a link prefix in any letter case counts as already
                // moved and just closes the dialog.
                if (this.bePathData.Text.ToLowerInvariant().StartsWithInvariant("resource://")) 
                {
                    base.DialogResult = true;
                    return;
                }
                
                // The resource name is generated from the file name without extension, and the
                // type comes from the extension; an extension with no resource type returns
                // without closing or showing any message.
                var resourceName = StiNameCreation.CreateResourceName(report, Path.GetFileNameWithoutExtension(this.bePathData.Text).Normalize());
                var extension = Path.GetExtension(this.bePathData.Text).ToLowerInvariant();
                var resourceType = StiResourceTypeHelper.GetTypeFromExtension(extension);
                if (resourceType == null)
                {
                    return;
                }
                var fileInfo = new FileInfo(this.bePathData.Text);
                var dialogResult = true;
                // A file over the configured maximum size asks the user; answering No adds nothing
                // and leaves the dialog open.
                if (fileInfo.Length > StiOptions.Engine.ReportResources.MaximumSize)
                {
                    var result = StiMessageBox.Show(this, 
                        StiLocalization.Get("Notices", "MessageMaximumFileSizeExceeded"), 
                        StiOptions.Designer.GetDesignerTitle(), 
                        MessageBoxButton.YesNo, 
                        MessageBoxImage.Question);
                
                    if (result == MessageBoxResult.No)
                    {
                        dialogResult = false;
                    }
                }
                if (dialogResult)
                {
                    var resource = new StiResource(resourceName, resourceName, resourceType.Value, File.ReadAllBytes(this.bePathData.Text));
                    this.report.Dictionary.Resources.Add(resource);
                    this.bePathData.Text = "resource://" + resourceName;
                    base.DialogResult = true;
                }
            }
            catch
            {
            }
        }

        private void buttonOkClick(object sender, RoutedEventArgs e)
        {
            if (this.tbName.Text.Trim().Length == 0)
            {
                this.error.Text = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiHint.CreateHint(StiLocalization.Get("Report", "LabelName")));
                this.error.Visibility = Visibility.Visible;
                this.tbName.Focus();
                return;
            }
            else if (this.tbName.Text != this.originalName && StiNameCreation.IsConnectionNameExists(report, this.tbName.Text))
            {
                ErrorProviderHelper.ShowError(this.tbName, this, StiFieldChecker.NameExists(this.tbName.Text));
                return;
            }

            // Validation matches OnMoveToResourceClick; on success the window closes with the path
            // unchanged, whether it is a file or a link.
            base.DialogResult = true;
        }

        private void OnPathDataClick(object sender, RoutedEventArgs e)
        {
            using (var dialog = new System.Windows.Forms.OpenFileDialog()
            {
                DefaultExt = "xls",
                Filter = StiLocalization.Get("FileFilters", "ExcelAllFiles"),
                RestoreDirectory = true
            })
            {
                // A current file path preselects its folder and file name; a resource link leaves
                // the dialog's defaults.
                if (!string.IsNullOrEmpty(this.bePathData.Text) && !this.bePathData.Text.StartsWithInvariant("resource://"))
                {
                    dialog.InitialDirectory = Path.GetDirectoryName(this.bePathData.Text);
                    dialog.FileName = Path.GetFileName(this.bePathData.Text);
                }

                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    var name = Path.GetFileNameWithoutExtension(dialog.FileName).Normalize();

                    // A name is generated from the chosen file only when a new connection is being
                    // created and isNameChanged is still unset.
                    if ((!isNameChanged) && !IsEditMode())
                    {
                        this.tbName.Text = StiNameCreation.CreateConnectionName(report, name);
                    }

                    // The alias is reset to the name after every successful browse, even in edit
                    // mode.
                    this.tbAlias.Text = this.tbName.Text;
                    this.bePathData.Text = dialog.FileName;
                }
            }
        }

        private void WindowLostFocus(object sender, RoutedEventArgs e)
        {
            // Unlike TextBoxName_LostFocus, this copies the name into the alias whenever the name
            // box is the original source, whatever the alias held.
            if (e.OriginalSource == this.tbName)
            {
                this.tbAlias.Text = this.tbName.Text;
            }
        }

        private void TextBox_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            this.isNameChanged = true;
        }
    }
}
