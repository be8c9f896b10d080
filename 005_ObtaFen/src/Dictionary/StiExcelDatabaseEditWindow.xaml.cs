using System.Linq;
using Stimulsoft.Base;

namespace ObtaFen.Dictionary
{
    public sealed partial class StiExcelDatabaseEditWindow : Stimulsoft.Controls.Wpf.ControlsV3.StiWindow
    {
        #region Fields
        /// <summary>
        /// Used for its Report as a fallback when none is passed, and to flag that report as
        /// modified on confirm.
        /// </summary>
        private StiDesignerControl designerControl;

        /// <summary>
        /// Report whose dictionary is searched for resources, checked for name clashes and given
        /// new resources.
        /// </summary>
        private Stimulsoft.Report.StiReport report;

        /// <summary>
        /// Null for a new connection and non-null in edit mode. A name equal to it skips the "name
        /// exists" check, so keeping the current name passes.
        /// </summary>
        private string originalName;

        /// <summary>
        /// Set by any key press in a text box wired to TextBox_KeyDown. Once true, choosing a file
        /// no longer overwrites the name.
        /// </summary>
        private bool isNameChanged;

        /// <summary>
        /// Snapshot taken when the name box gets focus, read again when it loses focus.
        /// </summary>
        private bool isEqualNameAlias;
        #endregion

        #region Methods
        public StiExcelDatabaseEditWindow(StiDesignerControl designerControl, Stimulsoft.Report.StiReport report, string originalName)
        {
            this.InitializeComponent();
            // In the XAML design surface the constructor stops here, so no fields are set and no
            // TextChanged handler is attached.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this)) return;

            this.Icon = ObtaFen.Helpers.StiDesignerIconHelper.Get();
            // A null report falls back to the designer control's report.
            this.report = report == null ? designerControl.Report : report;
            this.originalName = originalName;
            this.designerControl = designerControl;

            #region Help
            this.HelpUrl = Stimulsoft.Report.Help.StiHelpProvider.Designer.DictionaryConnection;
            #endregion

            Localize();

            // Attached after InitializeComponent, so until the path first changes the move button
            // keeps the state it was created with.
            this.textBoxPathData.TextChanged += this.TextBoxPathData_TextChanged;
        }

        #region IStiLocalization
        public void Localize()
        {
            // The ampersand is stripped from the localized captions so it does not show on the WPF
            // buttons.
            this.buttonOK.Content = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
            this.buttonMoveToResource.Content = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "MoveToResource");
            this.groupResources.Header = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Resources");

            // Trailing colons are removed from the label texts.
            this.labelName.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Report", "LabelName").Replace(":", "");
            this.labelAlias.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Report", "LabelAlias").Replace(":", "");
            this.labelPathData.Text = Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "PathToData").Replace(":", "");

            // Clearing first means a repeated Localize call replaces the run instead of appending
            // a second one.
            this.labelSchemaGuidFileName.Inlines.Clear();
            this.labelSchemaGuidFileName.Inlines.Add(new System.Windows.Documents.Run(Stimulsoft.Base.Localization.Loc.GetMain("File") + ":"));

            this.labelSchemaGuidWebName.Inlines.Clear();
            this.labelSchemaGuidWebName.Inlines.Add(new System.Windows.Documents.Run(Stimulsoft.Base.Localization.Loc.Get("FormColorBoxPopup", "Web") + ":"));

            this.checkBoxFirstRowIsHeader.Content = Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "FirstRowIsHeader");
        }
        #endregion

        #region Gallery
        /// <summary>
        /// Called once from This_Loaded. The group is shown only when at least one Excel resource
        /// with content exists.
        /// </summary>
        private void BuildGallery()
        {
            var resources = this.GetResources();
            this.groupResources.Visibility = resources.Any()
                ? System.Windows.Visibility.Visible
                : System.Windows.Visibility.Collapsed;

            // Cleared before refilling so a rebuild does not duplicate buttons.
            this.wrapPanelResources.Children.Clear();
            // The buttons are created in a later dispatcher pass, so the selection is read from
            // the path text as it stands then.
            this.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                var selectedResource = Stimulsoft.Report.Helpers.StiHyperlinkProcessor.GetResourceNameFromHyperlink(this.textBoxPathData.Text);
                foreach (var resource in resources)
                {
                    try
                    {
                        // Each button gets its own Image because a WPF element can have only one
                        // parent. A failure for one resource skips only that button.
                        var button = this.CreateGalleryButton(resource.Name, this.GetImage(), resource);
                        // Pre-checks the button whose resource name matches the one parsed from
                        // the current path.
                        button.IsChecked = selectedResource == resource.Name;
                        button.Click += this.Gallery_Click;
                        // A double-click confirms through the OK handler, using whatever path the
                        // clicks left in the box.
                        button.MouseDoubleClick += this.ButtonOK_Click;
                        button.ToolTip = string.Format("{0}: {1}", Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Resource"), resource.Name);
                        this.wrapPanelResources.Children.Add(button);
                    }
                    catch
                    {
                    }
                }
            }));
        }

        /// <summary>
        /// Returns a new Image on every call, with a 2-pixel margin.
        /// </summary>
        private System.Windows.Controls.Image GetImage()
        {
            var image = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Dictionary.ResourceExcel(Stimulsoft.Base.StiImageSize.Small));
            image.Margin = new System.Windows.Thickness(2);

            return image;
        }

        /// <summary>
        /// Unchecks every other toggle button, so at most one stays checked. Unchecking the clicked
        /// button leaves the path text unchanged.
        /// </summary>
        private void Gallery_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // ToList materializes the filtered buttons so ForEach can run over them.
            this.wrapPanelResources.Children
                .Cast<System.Windows.Controls.Control>()
                .Where(c => c is Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton && c != sender)
                .Cast<Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton>()
                .ToList()
                .ForEach(c => c.IsChecked = false);

            if (sender is Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton button)
            {
                if (button.IsChecked == true)
                {
                    var resource = button.Tag as Stimulsoft.Report.Dictionary.StiResource;
                    if (resource != null)
                    {
                        // Replaces the path with the selected resource's reference, which also
                        // fires TextChanged and updates the move button.
                        this.textBoxPathData.Text = Stimulsoft.Report.Helpers.StiHyperlinkProcessor.CreateResourceName(resource.Name);
                    }
                }
            }
        }

        /// <summary>
        /// Builds an 80-by-80 toggle button. The image sits in the star-sized first row and the
        /// caption in the auto-sized second row. The tag is read back in Gallery_Click.
        /// </summary>
        private Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton CreateGalleryButton(string name, System.Windows.Controls.Image image, object tag)
        {
            var grid = new System.Windows.Controls.Grid();
            grid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition { Height = new System.Windows.GridLength(1, System.Windows.GridUnitType.Star) });
            grid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition { Height = new System.Windows.GridLength(1, System.Windows.GridUnitType.Auto) });

            var textBlock = new System.Windows.Controls.TextBlock
            {
                FontSize = 11,
                Margin = new System.Windows.Thickness(2, 4, 2, 0),
                TextTrimming = System.Windows.TextTrimming.CharacterEllipsis,
                Text = name
            };
            textBlock.SetValue(System.Windows.Controls.Grid.RowProperty, 1);

            grid.Children.Add(textBlock);
            // The image has no row set, so it lands in row 0.
            grid.Children.Add(image);

            return new Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton
            {
                Margin = new System.Windows.Thickness(0, 0, 6, 0),
                Content = grid,
                Width = 80,
                Height = 80,
                Tag = tag
            };
        }
        #endregion

        #region Methods
        private System.Collections.Generic.List<Stimulsoft.Report.Dictionary.StiResource> GetResources()
        {
            // Keeps only Excel resources whose Content is not null, so empty resources never
            // appear in the gallery.
            return this.report.Dictionary.Resources.ToList()
                .Where(v => v.Type == Stimulsoft.Report.Dictionary.StiResourceType.Excel && v.Content != null).ToList();
        }

        private bool IsEditMode()
        {
            return this.originalName != null;
        }

        private void UpdateMoveToResourceState()
        {
            bool isButtonMoveToResourceEnabled =
                this.textBoxPathData.Text.Length > 0 &&
                !this.textBoxPathData.Text.StartsWithInvariant("resource://");

            this.buttonMoveToResource.IsEnabled = isButtonMoveToResourceEnabled;
        }
        #endregion

        #region Events
        private void TextBoxPathData_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            this.UpdateMoveToResourceState();
        }

        private void ButtonMoveToResource_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Marked handled before validation, so the click stops here on every path.
            e.Handled = true;

            // Applies the same name validation as ButtonOK_Click before anything is embedded.
            if (this.textBoxName.Text.Trim().Length == 0)
            {
                this.error.Text = ObtaFen.Helpers.StiFieldChecker.NameRequire;
                this.error.Visibility = System.Windows.Visibility.Visible;
                this.textBoxName.Focus();
                return;
            }

            // In edit mode an unchanged name is not treated as a clash with itself.
            if (this.textBoxName.Text != this.originalName && Stimulsoft.Report.StiNameCreation.IsConnectionNameExists(this.report, this.textBoxName.Text))
            {
                this.error.Text = ObtaFen.Helpers.StiFieldChecker.NameExists(this.textBoxName.Text);
                this.error.Visibility = System.Windows.Visibility.Visible;
                this.textBoxName.Focus();
                return;
            }

            try
            {
                if (this.textBoxPathData.Text.ToLowerInvariant().StartsWithInvariant("resource://"))
                {
                    if (this.designerControl != null && this.designerControl.Report != null)
                    {
                        this.designerControl.Report.IsModified = true;
                    }

                    this.DialogResult = true;
                    return;
                }

                // The resource name comes from the file name without extension, Unicode-normalized
                // and made unique by CreateResourceName. For example, "C:\data\Sales.xlsx" starts
                // from "Sales".
                string fileName = Stimulsoft.Report.StiNameCreation.CreateResourceName(this.report, System.IO.Path.GetFileNameWithoutExtension(this.textBoxPathData.Text).Normalize());
                var type = Stimulsoft.Report.Helpers.StiResourceTypeHelper.GetTypeFromExtension(System.IO.Path.GetExtension(this.textBoxPathData.Text).ToLowerInvariant());
                // When the extension maps to no resource type, nothing is embedded and the dialog
                // stays open.
                if (type != null)
                {
                    // A missing file throws here. The empty catch below swallows the exception and
                    // the dialog stays open.
                    var fileInfo = new System.IO.FileInfo(this.textBoxPathData.Text);
                    // A file larger than the configured maximum asks first. Only a No answer
                    // cancels, and Yes embeds it anyway.
                    if (fileInfo.Length > Stimulsoft.Report.StiOptions.Engine.ReportResources.MaximumSize)
                    {
                        var result = Stimulsoft.Controls.Wpf.StiMessageBox.Show(
                            this,
                            Stimulsoft.Base.Localization.StiLocalization.Get("Notices", "MessageMaximumFileSizeExceeded"),
                            Stimulsoft.Report.StiOptions.Designer.GetDesignerTitle(),
                            System.Windows.MessageBoxButton.YesNo,
                            System.Windows.MessageBoxImage.Question);

                        if (result == System.Windows.MessageBoxResult.No)
                        {
                            return;
                        }
                    }

                    // The resource uses fileName as both name and alias, and the whole file is
                    // read into memory as its content.
                    var resource = new Stimulsoft.Report.Dictionary.StiResource(fileName, fileName, (Stimulsoft.Report.Dictionary.StiResourceType)type, System.IO.File.ReadAllBytes(this.textBoxPathData.Text));
                    this.report.Dictionary.Resources.Add(resource);
                    // Repoints the connection at the new resource. The TextChanged that follows
                    // disables the move button.
                    this.textBoxPathData.Text = $"resource://{fileName}";
                    if (this.designerControl != null && this.designerControl.Report != null)
                    {
                        this.designerControl.Report.IsModified = true;
                    }

                    this.DialogResult = true;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// A handler of the main event of the form.
        /// </summary>
        private void This_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Unsubscribes so the gallery is built only once, because Loaded can fire again when
            // the window is re-added to the tree.
            this.Loaded -= this.This_Loaded;
            this.BuildGallery();
            this.textBoxName.Focus();
        }

        /// <summary>
        /// Escape closes without setting DialogResult, so a ShowDialog caller sees false.
        /// </summary>
        private void This_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        /// <summary>
        /// A handler of the click on the button to cancel the form.
        /// </summary>
        private void ButtonCancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            e.Handled = true;
            this.Close();
        }

        /// <summary>
        /// A handler of the click on the button to confirm the form.
        /// </summary>
        private void ButtonOK_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // A blank or whitespace-only name is rejected with an error message, and focus goes
            // back to the name box.
            if (this.textBoxName.Text.Trim().Length == 0)
            {
                this.error.Text = ObtaFen.Helpers.StiFieldChecker.NameRequire;
                this.error.Visibility = System.Windows.Visibility.Visible;
                this.textBoxName.Focus();
                return;
            }

            // The name is checked against existing connections unless it equals originalName.
            if (this.textBoxName.Text != this.originalName && Stimulsoft.Report.StiNameCreation.IsConnectionNameExists(this.report, this.textBoxName.Text))
            {
                this.error.Text = ObtaFen.Helpers.StiFieldChecker.NameExists(this.textBoxName.Text);
                this.error.Visibility = System.Windows.Visibility.Visible;
                this.textBoxName.Focus();
                return;
            }

            if (this.designerControl != null && this.designerControl.Report != null)
            {
                this.designerControl.Report.IsModified = true;
            }
            // Setting DialogResult closes a window shown with ShowDialog and returns true to the
            // caller.
            this.DialogResult = true;
        }

        /// <summary>
        /// A handler of the click on the button to data source for the form.
        /// </summary>
        private void ButtonPathData_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The Windows Forms dialog is disposed by the using block once the user has chosen.
            using (var openFileDialog = new System.Windows.Forms.OpenFileDialog())
            {
                openFileDialog.DefaultExt = "xlsx";
                openFileDialog.Filter = Stimulsoft.Base.Localization.StiLocalization.Get("FileFilters", "ExcelAllFiles");
                openFileDialog.RestoreDirectory = true;
                // When the path is an ordinary file path, the dialog opens on that file's folder
                // with the file preselected.
                if (!string.IsNullOrEmpty(this.textBoxPathData.Text) && this.textBoxPathData.Text.StartsWithInvariant("resource://") == false)
                {
                    openFileDialog.InitialDirectory = System.IO.Path.GetDirectoryName(this.textBoxPathData.Text);
                    openFileDialog.FileName = System.IO.Path.GetFileName(this.textBoxPathData.Text);
                }

                if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    string connectionName = System.IO.Path.GetFileNameWithoutExtension(openFileDialog.FileName).Normalize();
                    // The name is auto-filled only for a new connection whose name the user has
                    // not typed. CreateConnectionName makes it unique in the report.
                    if (!this.isNameChanged && !this.IsEditMode())
                    {
                        this.textBoxName.Text = Stimulsoft.Report.StiNameCreation.CreateConnectionName(this.report, connectionName);
                    }
                    // The alias is always copied from the name here, even in edit mode or after
                    // the user typed a name.
                    this.textBoxAlias.Text = this.textBoxName.Text;
                    // The path is set last, and its TextChanged enables the move button for the
                    // chosen file.
                    this.textBoxPathData.Text = openFileDialog.FileName;
                }
            }
        }

        /// <summary>
        /// Records whether the alias currently mirrors the name.
        /// </summary>
        private void TextBoxName_GotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            this.isEqualNameAlias = this.textBoxName.Text == this.textBoxAlias.Text;
        }

        /// <summary>
        /// If both were "Excel1" when focus arrived and the name is now "Sales", the alias becomes
        /// "Sales". An alias that differed stays untouched.
        /// </summary>
        private void TextBoxName_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.isEqualNameAlias)
            {
                this.textBoxAlias.Text = this.textBoxName.Text;
            }
        }

        /// <summary>
        /// Any key down counts, including navigation keys, so merely arrowing through a box stops
        /// later name auto-fill.
        /// </summary>
        private void TextBox_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            this.isNameChanged = true;
        }
        #endregion
        #endregion
    }
}
