namespace Stimulsoft.Report.WpfDesign {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Helpers;
    using Stimulsoft.Base;
    using Stimulsoft.Base.Localization;
    using Stimulsoft.Controls.Wpf;
    using Stimulsoft.Controls.Wpf.ControlsV3;
    using Stimulsoft.Controls.Wpf.Images;
    using Stimulsoft.Report.Dictionary;
    using Stimulsoft.Report.Help;
    using Stimulsoft.Report.Helpers;
    using Stimulsoft.Report.WpfDesign.Helpers;

    public partial class StiJsonDatabaseEditWindow : global::Stimulsoft.Controls.Wpf.ControlsV3.StiWindow {
        /// <summary>
        /// Null for a new connection (see IsEditMode); otherwise the connection's current name,
        /// which is exempt from the uniqueness check.
        /// </summary>
        private string originalName;
        private string oldValue;
        private StiReport report;
        /// <summary>
        /// Set by any key press reaching TextBox_KeyDown; once true, browsing for a file no longer
        /// overwrites the name.
        /// </summary>
        private bool isNameChanged;

        public StiJsonDatabaseEditWindow(StiReport report, string originalName) {
            this.InitializeComponent();
            if (DesignerProperties.GetIsInDesignMode(this)) {
                return;
            }

            this.report = report;
            this.originalName = originalName;
            HelpUrl = StiHelpProvider.Designer.DictionaryConnection;
            Name = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper.GetName(this);
            tbName.Focus();
            Localize();
            // From here on, every edit of the path recomputes whether the move-to-resource button
            // is enabled.
            bePathData.TextChanged += this.OnPathDataTextChanged;
        }

        public void Localize() {
            this.labelName.Text = StiLocalization.Get("Report", "LabelName");
            this.labelAlias.Text = StiLocalization.Get("Report", "LabelAlias");
            this.lbPathData.Text = StiLocalization.Get("FormDatabaseEdit", "PathJsonData");
            this.groupResources.Header = StiLocalization.Get("PropertyMain", "Resources");
            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
            this.buttonMoveToResource.Content = StiLocalization.Get("Buttons", "MoveToResource");
        }

        private void BuildGallery() {
            var resources = this.GetResources();
            // The resources group is collapsed when the report has no JSON resource with content.
            var resourcesIsVisible = resources.Any();
            this.groupResources.Visibility = resourcesIsVisible ? Visibility.Visible : Visibility.Collapsed;

            this.wrapPanelResources.Children.Clear();
            // Button creation is queued on the dispatcher, so the path text is read when the
            // queued work runs; the button whose resource name matches the name extracted from
            // that path starts checked.
            this.Dispatcher.BeginInvoke(new Action(() => {
                var resourceName = StiHyperlinkProcessor.GetResourceNameFromHyperlink(this.bePathData.Text);
                foreach (var resource in resources) {
                    try {
                        var resultButton = this.CreateGalleryButton(resource.Name, this.GetImage("Json"), resource);
                        resultButton.IsChecked = resourceName == resource.Name;
                        resultButton.Click += this.Gallery_Click;
                        resultButton.MouseDoubleClick += this.buttonOkClick;
                        resultButton.ToolTip = $"{StiLocalization.Get("PropertyMain", "Resource")}: {resource.Name}";
                        this.wrapPanelResources.Children.Add(resultButton);
                    } catch {
                    }
                }
            }));
        }

        private Image GetImage(string textType) {
            // The image is looked up by "Resource" plus the type at double size, e.g. "Json" gives
            // "ResourceJson"; the margin is applied to each new Image.
            var image = StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.GetByName("Resource" + textType, StiImageSize.Double));

            image.Margin = new Thickness(2);

            return image;
        }

        private void Gallery_Click(object sender, RoutedEventArgs e) {
            // Gives the toggle buttons radio-like behaviour: every other toggle button in the
            // panel is unchecked, and the clicked one keeps its new state.
            this.wrapPanelResources.Children.OfType<Control>().Where(c => c is StiToggleButton && c != (Control)sender).Cast<StiToggleButton>().ToList().ForEach(c => c.IsChecked = false);

            if (sender is StiToggleButton button) {
                // Clicking an already checked button unchecks it and leaves the path as it was;
                // only a check writes a resource link.
                if (button.IsChecked == true) {
                    if (button.Tag is StiResource resource) {
                        this.bePathData.Text = StiHyperlinkProcessor.CreateResourceName(resource.Name);
                    }
                }
            }
        }

        /// <summary>
        /// The image sits in the star-sized row 0 (the default row) and the trimmed name in the
        /// auto-sized row 1; the tag carries the StiResource that Gallery_Click reads back.
        /// </summary>
        private StiToggleButton CreateGalleryButton(string name, Image image, object tag) {
            var grid = new Grid();
            grid.RowDefinitions.Add(new RowDefinition {
                Height = new GridLength(1, GridUnitType.Star)
            });

            grid.RowDefinitions.Add(new RowDefinition {
                Height = new GridLength(1, GridUnitType.Auto)
            });

            var text = new TextBlock {
                FontSize = 11,
                Margin = new Thickness(2, 4, 2, 0),
                TextTrimming = TextTrimming.CharacterEllipsis,
                Text = name
            };

            text.SetValue(Grid.RowProperty, 1);
            grid.Children.Add(text);

            grid.Children.Add(image);
            var result = new StiToggleButton {
                Margin = new Thickness(0, 0, 6, 0),
                Content = grid,
                Width = 80,
                Height = 80,
                Tag = tag
            };
            return result;
        }

        private List<StiResource> GetResources() {
            return this.report.Dictionary.Resources.ToList().Where(v => v.Type == StiResourceType.Json && v.Content != null).ToList();
        }

        private bool IsEditMode() {
            return this.originalName != null;
        }

        private void UpdateMoveToResourceState() {
            var isEnabled = this.bePathData.Text.Length > 0 && !this.bePathData.Text.StartsWithInvariant("resource://");
            this.buttonMoveToResource.IsEnabled = isEnabled;
        }

        private void OnPathDataTextChanged(object sender, TextChangedEventArgs e) {
            this.UpdateMoveToResourceState();
        }

        private void OnMoveToResourceClick(object sender, RoutedEventArgs e) {
            // Marks the routed Click as handled so it does not bubble further up the tree.
            e.Handled = true;

            if (this.tbName.Text.Trim().Length == 0) {
                this.error.Text = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiHint.CreateHint(StiLocalization.Get("Report", "LabelName")));
                this.error.Visibility = Visibility.Visible;
                this.tbName.Focus();
                return;
            }

            if (this.tbName.Text != this.originalName &&
                StiNameCreation.IsConnectionNameExists(this.report, this.tbName.Text)) {
                ErrorProviderHelper.ShowError(this.tbName, this, StiFieldChecker.NameExists(this.tbName.Text));
                return;
            }

            try {
                // A path that is already a resource link has nothing to import, so the dialog just
                // closes with true.
                if (this.bePathData.Text.ToLowerInvariant().StartsWithInvariant("resource://")) {
                    this.DialogResult = true;
                    return;
                }

                // The resource name comes from the file name without extension, Unicode-normalized
                // and made unique by CreateResourceName; e.g. "C:\data\orders.json" starts from
                // "orders".
                var resourceName = StiNameCreation.CreateResourceName(this.report, Path.GetFileNameWithoutExtension(this.bePathData.Text).Normalize());
                var resourceType = StiResourceTypeHelper.GetTypeFromExtension(Path.GetExtension(this.bePathData.Text).ToLowerInvariant());
                // An extension with no matching resource type returns without adding anything,
                // leaving the dialog open.
                if (resourceType == null)
                    return;

                var allowAdding = true;
                // A file larger than the configured maximum resource size prompts the user;
                // answering No cancels the import and keeps the dialog open.
                if (new FileInfo(this.bePathData.Text).Length > StiOptions.Engine.ReportResources.MaximumSize) {
                    var result =
                        StiMessageBox.Show(
                            this,
                            StiLocalization.Get("Notices", "MessageMaximumFileSizeExceeded"),
                            StiOptions.Designer.GetDesignerTitle(),
                            MessageBoxButton.YesNo,
                            MessageBoxImage.Question);

                    if (result == MessageBoxResult.No)
                        allowAdding = false;
                }

                if (allowAdding) {
                    // The whole file is read into memory as the resource content, and the path
                    // then points to the new resource through its link.
                    var resource = new StiResource(resourceName, resourceName, resourceType.Value, File.ReadAllBytes(this.bePathData.Text));
                    this.report.Dictionary.Resources.Add(resource);
                    this.bePathData.Text = "resource://" + resourceName;
                    this.DialogResult = true;
                }
            } catch {
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e) {
            // The gallery reflects the report's resources as they are when the window loads.
            this.BuildGallery();
        }

        private void TextBoxName_GotFocus(object sender, RoutedEventArgs e) {
            this.oldValue = this.tbName.Text;
        }

        private void TextBoxName_LostFocus(object sender, RoutedEventArgs e) {
            if (this.oldValue == this.tbAlias.Text) {
                this.tbAlias.Text = this.tbName.Text;
            }
        }

        /// <summary>
        /// Also attached to each gallery button's double-click, so double-clicking a resource runs
        /// the same validation and confirms the dialog.
        /// </summary>
        private void buttonOkClick(object sender, RoutedEventArgs e) {
            if (this.tbName.Text.Trim().Length == 0) {
                this.error.Text = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiHint.CreateHint(StiLocalization.Get("Report", "LabelName")));
                this.error.Visibility = Visibility.Visible;
                this.tbName.Focus();
                return;
            }

            if (this.tbName.Text != this.originalName &&
                 StiNameCreation.IsConnectionNameExists(this.report, this.tbName.Text)) {
                // This message names the field rather than the typed value, unlike the one shown
                // by move-to-resource.
                string text = string.Format(StiLocalization.Get("Errors", "NameExists"), StiLocalization.Get("PropertyMain", "Name"));
                ErrorProviderHelper.ShowError(this.tbName, this, text);
                return;
            }

            this.DialogResult = true;
        }

        private void OnPathDataClick(object sender, RoutedEventArgs e) {
            using (var dialog = new System.Windows.Forms.OpenFileDialog
            {
                DefaultExt = "json",
                Filter = StiLocalization.Get("FileFilters", "JsonFiles"),
                RestoreDirectory = true
            }) {
                // The dialog's folder and file are prefilled only from a file path; a resource
                // link has no directory to start from.
                if (!string.IsNullOrEmpty(this.bePathData.Text) && !this.bePathData.Text.StartsWithInvariant("resource://")) {
                    dialog.InitialDirectory = Path.GetDirectoryName(this.bePathData.Text);
                    dialog.FileName = Path.GetFileName(this.bePathData.Text);
                }

                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                    var fileName = Path.GetFileNameWithoutExtension(dialog.FileName).Normalize();
                    // A name is proposed only for a new connection whose name box has not been
                    // typed into, and CreateConnectionName makes it unique within the report.
                    if (!this.isNameChanged && !this.IsEditMode()) {
                        this.tbName.Text = StiNameCreation.CreateConnectionName(this.report, fileName);
                    }

                    // After a file is chosen, the alias is set to the name in every case,
                    // replacing any custom alias.
                    this.tbAlias.Text = this.tbName.Text;
                    this.bePathData.Text = dialog.FileName;
                }
            }
        }

        private void WindowLostFocus(object sender, RoutedEventArgs e) {
            // Any bubbled LostFocus from the name box copies the name into the alias
            // unconditionally, without the oldValue comparison used by TextBoxName_LostFocus.
            if (e.OriginalSource == this.tbName)
                this.tbAlias.Text = this.tbName.Text;
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e) {
            // Any key counts, including navigation keys, because the key is not inspected.
            this.isNameChanged = true;
        }
    }
}
