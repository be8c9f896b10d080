#region Using directives

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using ObtaFen.Helpers;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Help;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

#endregion

namespace ObtaFen.Dictionary
{
    /// <summary>
    /// Interaction logic for StiXmlDatabaseEditWindow.xaml
    /// </summary>
    public sealed partial class StiXmlDatabaseEditWindow : StiWindow
    {
        #region Fields
        /// <summary>
        /// Null means a new connection is being created (see IsEditMode). When editing, keeping
        /// this exact name skips the duplicate-name check.
        /// </summary>
        private string originalName;
        /// <summary>
        /// Report whose dictionary supplies the resources, new resource and connection names, and
        /// the name-collision check.
        /// </summary>
        private StiReport report;
        private StiDesignerControl designerControl;
        /// <summary>
        /// Set by TextBox_KeyDown; once true, choosing a data file no longer replaces the name with
        /// one built from the file name.
        /// </summary>
        private bool isNameChanged = false;
        /// <summary>
        /// Captured when the name box gains focus, so the alias follows a name edit only if the two
        /// matched before the edit began.
        /// </summary>
        private bool isEqualNameAlias = false;
        #endregion

        /// <summary>
        /// A null report falls back to designerControl.Report, so designerControl must then be
        /// non-null. In the XAML designer the constructor stops right after InitializeComponent.
        /// </summary>
        public StiXmlDatabaseEditWindow(StiDesignerControl designerControl, StiReport report, string originalName)
        {
            this.InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.Icon = StiDesignerIconHelper.Get();

            this.report = report == null ? designerControl.Report : report;
            this.originalName = originalName;
            this.designerControl = designerControl;

            this.HelpUrl = StiHelpProvider.Designer.DictionaryConnection;

            this.Localize();

            // Any edit to either path, whether typed, picked from the gallery or set by a file
            // dialog, re-evaluates whether Move to resource is enabled.
            this.textBoxPathData.TextChanged += this.TextBoxPathData_TextChanged;
            this.textBoxPathSchema.TextChanged += this.TextBoxPathSchema_TextChanged;
        }

        #region Methods
        /// <summary>
        /// Strips "&amp;" accelerator marks from button captions and colons from labels. The File
        /// and Web labels are rebuilt with one colon each. The two combo items are appended in a
        /// fixed order: index 0 is the ADO.NET XML type and index 1 is plain XML, and every
        /// SelectedIndex test in this class relies on that order. The items are never cleared, so
        /// calling this twice adds duplicates.
        /// </summary>
        public void Localize()
        {
            buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
            this.buttonMoveToResource.Content = StiLocalization.Get("Buttons", "MoveToResource");

            labelName.Text = StiLocalization.Get("Report", "LabelName").Replace(":", "");
            labelAlias.Text = StiLocalization.Get("Report", "LabelAlias").Replace(":", "");
            lbPathSchema.Text = StiLocalization.Get("FormDatabaseEdit", "PathSchema").Replace(":", "");
            labelPathData.Text = StiLocalization.Get("FormDatabaseEdit", "PathData").Replace(":", "");
            labelXmlType.Text = StiLocalization.Get("FormDatabaseEdit", "XmlType").Replace(":", "");

            groupResources.Header = StiLocalization.Get("PropertyMain", "Resources").Replace(":", "");

            comboBoxXmlType.Items.Add(StiLocalization.Get("PropertyEnum", "StiXmlTypeAdoNetXml"));
            comboBoxXmlType.Items.Add(StiLocalization.Get("PropertyEnum", "StiXmlTypeXml"));

            labelSchemaGuidFileName.Inlines.Clear();
            labelSchemaGuidFileName.Inlines.Add(new Run(Loc.GetMain("File") + ":"));

            labelSchemaGuidWebName.Inlines.Clear();
            labelSchemaGuidWebName.Inlines.Add(new Run(Loc.Get("FormColorBoxPopup", "Web") + ":"));

            labelGuidFileName.Inlines.Clear();
            labelGuidFileName.Inlines.Add(new Run(Loc.GetMain("File") + ":"));

            labelGuidWebName.Inlines.Clear();
            labelGuidWebName.Inlines.Add(new Run(Loc.Get("FormColorBoxPopup", "Web") + ":"));
        }

        /// <summary>
        /// The group box is collapsed when the report has no XML or XSD resources with content. The
        /// tiles are built inside the deferred callback, so the path boxes are read when it runs,
        /// not when it is queued.
        /// </summary>
        private void BuildGallery()
        {
            var resources = this.GetResources();

            this.groupResources.Visibility = resources.Any() ? Visibility.Visible : Visibility.Collapsed;
            this.wrapPanelResources.Children.Clear();

            // Because changes on Dispatcher.CurrentDispatcher skipped.
            this.Dispatcher.BeginInvoke(
                new Action(() => 
                {
                    // These resource names decide which tiles start checked: an Xsd tile is
                    // checked if the schema path links to it, and an Xml tile if the data path
                    // does.
                    string schemaResourceName = StiHyperlinkProcessor.GetResourceNameFromHyperlink(this.textBoxPathSchema.Text);
                    string dataResourceName = StiHyperlinkProcessor.GetResourceNameFromHyperlink(this.textBoxPathData.Text);

                    foreach (var resource in resources)
                    {
                        // An exception while building one tile is swallowed, so that tile is
                        // missing but the other resources still appear.
                        try
                        {
                            var button = this.CreateGalleryButton(resource.Name, this.GetImage(resource), resource);

                            if (resource.Type == StiResourceType.Xsd)
                                button.IsChecked = schemaResourceName == resource.Name;

                            if (resource.Type == StiResourceType.Xml)
                                button.IsChecked = dataResourceName == resource.Name;

                            button.Click += this.Gallery_Click;
                            // A double-click on a tile runs the OK handler, which validates the
                            // name and closes the dialog.
                            button.MouseDoubleClick += this.ButtonOK_Click;

                            button.ToolTip = $"{StiLocalization.Get("PropertyMain", "Resource")}: {resource.Name}";

                            this.wrapPanelResources.Children.Add(button);
                        }
                        catch
                        {
                        }
                    }
                }));
        }

        /// <summary>
        /// Looks up the medium icon named "Resource" plus the type, e.g. "ResourceXml" or
        /// "ResourceXsd", and adds a 2-pixel margin.
        /// </summary>
        private Image GetImage(StiResource resource)
        {
            var image = StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.GetByName($"Resource{resource.Type}", StiImageSize.Medium));
            image.Margin = new Thickness(2);
            return image;
        }

        /// <summary>
        /// Acts only when a tile becomes checked; unchecking a tile leaves the paths unchanged.
        /// </summary>
        private void Gallery_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as StiToggleButton;

            if (button != null && button.IsChecked == true)
            {
                var resource = button.Tag as StiResource;

                if (resource != null)
                {
                    // Unchecks other tiles of the same type only, so one Xml tile and one Xsd tile
                    // can be selected at the same time.
                    var buttons = this.wrapPanelResources.Children.Cast<Control>().Where(c => c is StiToggleButton && c != sender).Cast<StiToggleButton>().Where(r => r.Tag is StiResource && ((StiResource)r.Tag).Type == resource.Type).ToList();
                    buttons.ForEach(c => c.IsChecked = false);

                    if (resource.Type == StiResourceType.Xml)
                        this.textBoxPathData.Text = StiHyperlinkProcessor.CreateResourceName(resource.Name);

                    if (resource.Type == StiResourceType.Xsd)
                    {
                        // A schema is only shown and used for the ADO.NET XML type at index 0, so
                        // picking an XSD switches to it first.
                        if (this.comboBoxXmlType.SelectedIndex != 0)
                            this.comboBoxXmlType.SelectedIndex = 0;

                        this.textBoxPathSchema.Text = StiHyperlinkProcessor.CreateResourceName(resource.Name);
                    }
                }
            }
        }

        /// <summary>
        /// Builds an 80x80 toggle whose grid has a star row 0 for the icon and an auto row 1 for
        /// the ellipsis-trimmed name. The image gets no row setting, so it lands in row 0. The tag
        /// carries the StiResource that Gallery_Click reads back.
        /// </summary>
        private StiToggleButton CreateGalleryButton(string name, Image image, object tag)
        {
            var stack = new Grid();
            stack.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            stack.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });

            var text = new TextBlock
            {
                FontSize = 11,
                Margin = new Thickness(2, 4, 2, 0),
                TextTrimming = TextTrimming.CharacterEllipsis,
                Text = name
            };

            text.SetValue(Grid.RowProperty, 1);
            stack.Children.Add(text);

            stack.Children.Add(image);

            var button = new StiToggleButton();
            button.Margin = new Thickness(0, 0, 6, 0);
            button.Content = stack;
            button.Width = 80;
            button.Height = 80;
            button.Tag = tag;

            return button;
        }

        /// <summary>
        /// Keeps only Xml and Xsd resources whose Content is non-null; resources of other types or
        /// without content never become tiles.
        /// </summary>
        private List<StiResource> GetResources()
        {
            return this.report.Dictionary.Resources.ToList().Where(v => (v.Type == StiResourceType.Xml || v.Type == StiResourceType.Xsd) && v.Content != null).ToList();
        }

        private bool IsEditMode()
        {
            return originalName != null;
        }

        #endregion

        private void UpdateMoveToResourceState()
        {
            var enableMove = false;

            if (this.comboBoxXmlType.SelectedIndex == 0)
            {
                enableMove =
                    (this.textBoxPathSchema.Text.Length > 0 && !this.textBoxPathSchema.Text.StartsWithInvariant("resource://")) ||
                    (this.textBoxPathData.Text.Length > 0 && !this.textBoxPathData.Text.StartsWithInvariant("resource://"));
            }
            else
            {
                enableMove = this.textBoxPathData.Text.Length > 0 && !this.textBoxPathData.Text.StartsWithInvariant("resource://");
            }

            this.buttonMoveToResource.IsEnabled = enableMove;
        }

        // Event Handlers

        private void TextBoxPathSchema_TextChanged(object sender, TextChangedEventArgs e)
        {
            UpdateMoveToResourceState();
        }

        private void TextBoxPathData_TextChanged(object sender, TextChangedEventArgs e)
        {
            UpdateMoveToResourceState();
        }

        /// <summary>
        /// Runs the same name checks as OK, then converts each path that is not yet a resource
        /// link. The schema path is processed even when the plain XML type hides it.
        /// </summary>
        private void ButtonMoveToResource_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            // Control of the name.
            if (this.textBoxName.Text.Trim().Length == 0)
            {
                this.error.Text = StiFieldChecker.NameRequire;
                this.error.Visibility = Visibility.Visible;
                this.textBoxName.Focus();
                return;
            }

            if (this.textBoxName.Text != this.originalName && StiNameCreation.IsConnectionNameExists(this.report, this.textBoxName.Text))
            {
                this.error.Text = StiFieldChecker.NameExists(this.textBoxName.Text);
                this.error.Visibility = Visibility.Visible;
                this.textBoxName.Focus();
                return;
            }

            try
            {
                // Schema
                if (this.textBoxPathSchema.Text.Length > 0 && !this.textBoxPathSchema.Text.ToLowerInvariant().StartsWithInvariant("resource://"))
                {
                    var resourceName = StiNameCreation.CreateResourceName(report, Path.GetFileNameWithoutExtension(this.textBoxPathSchema.Text).Normalize());
                    
                    var resourceType = StiResourceTypeHelper.GetTypeFromExtension(Path.GetExtension(this.textBoxPathSchema.Text).ToLowerInvariant());
                    // An extension with no known resource type ends the method without closing the
                    // dialog. Anything already moved stays in the dictionary.
                    if (resourceType == null) 
                        return;

                    bool fileIsOk = true;
                    // FileInfo.Length throws for a missing file; the outer catch swallows that and
                    // the dialog stays open.
                    if (new FileInfo(this.textBoxPathSchema.Text).Length > StiOptions.Engine.ReportResources.MaximumSize)
                    {
                        var result = StiMessageBox.Show(this,
                            StiLocalization.Get("Notices", "MessageMaximumFileSizeExceeded"),
                            StiOptions.Designer.GetDesignerTitle(), MessageBoxButton.YesNo, MessageBoxImage.Question);

                        // Answering No keeps this path as a file path and focuses it, but
                        // processing continues and the dialog still closes at the end.
                        if (result == MessageBoxResult.No)
                        {
                            this.textBoxPathSchema.Focus();
                            fileIsOk = false;
                        }
                    }

                    if (fileIsOk)
                    {
                        var resource = new StiResource(resourceName, resourceName, (StiResourceType)resourceType, File.ReadAllBytes(this.textBoxPathSchema.Text));
                        this.report.Dictionary.Resources.Add(resource);
                        // Rewriting the path as a link stops a second click from adding the same
                        // file again. Through TextChanged it can also disable the button.
                        this.textBoxPathSchema.Text = "resource://" + resourceName;
                    }
                }

                // Data
                if (this.textBoxPathData.Text.Length > 0 && !this.textBoxPathData.Text.ToLowerInvariant().StartsWithInvariant("resource://"))
                {
                    var resourceName = StiNameCreation.CreateResourceName(report, Path.GetFileNameWithoutExtension(this.textBoxPathData.Text).Normalize());
                    
                    var resourceType = StiResourceTypeHelper.GetTypeFromExtension(Path.GetExtension(this.textBoxPathData.Text).ToLowerInvariant());
                    if (resourceType == null) 
                        return;

                    bool fileIsOk = true;
                    // Same size check as for the schema. Declining only skips this file.
                    if (new FileInfo(this.textBoxPathData.Text).Length > StiOptions.Engine.ReportResources.MaximumSize)
                    {
                        var result = StiMessageBox.Show(this,
                            StiLocalization.Get("Notices", "MessageMaximumFileSizeExceeded"),
                            StiOptions.Designer.GetDesignerTitle(), MessageBoxButton.YesNo, MessageBoxImage.Question);

                        if (result == MessageBoxResult.No)
                        {
                            this.textBoxPathData.Focus();
                            fileIsOk = false;
                        }
                    }

                    if (fileIsOk)
                    {
                        var resource = new StiResource(resourceName, resourceName, (StiResourceType)resourceType, File.ReadAllBytes(this.textBoxPathData.Text));
                        this.report.Dictionary.Resources.Add(resource);
                        this.textBoxPathData.Text = "resource://" + resourceName;
                    }
                }

                // Marks the designer's report as modified, which can differ from the report field
                // when one was passed in.
                if (this.designerControl != null)
                {
                    if (this.designerControl.Report != null)
                        this.designerControl.Report.IsModified = true;
                }

                // Reached only when no step threw and no unknown extension returned early. Setting
                // DialogResult closes the modal window with a true result.
                this.DialogResult = true;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Escape closes the window without setting DialogResult.
        /// </summary>
        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing first ensures the gallery is built only once, even if Loaded is raised
            // again.
            this.Loaded -= this.This_Loaded;

            this.BuildGallery();

            this.textBoxName.Focus();
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// A blank or whitespace-only name is rejected. A name that differs from originalName and
        /// is already used by a connection is rejected. Example: editing "Orders" and keeping
        /// "Orders" passes, while a new connection named "Orders" fails if one exists. The
        /// comparison is exact and case-sensitive.
        /// </summary>
        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            // Control of the name.
            if (this.textBoxName.Text.Trim().Length == 0)
            {
                this.error.Text = StiFieldChecker.NameRequire;
                this.error.Visibility = Visibility.Visible;
                this.textBoxName.Focus();
                return;
            }

            if (this.textBoxName.Text != this.originalName && StiNameCreation.IsConnectionNameExists(this.report, this.textBoxName.Text))
            {
                this.error.Text = StiFieldChecker.NameExists(this.textBoxName.Text);
                this.error.Visibility = Visibility.Visible;
                this.textBoxName.Focus();
                return;
            }

            // Hides any earlier validation message before the dialog closes successfully.
            this.error.Visibility = Visibility.Collapsed;

            if (this.designerControl != null)
            {
                if (this.designerControl.Report != null)
                    this.designerControl.Report.IsModified = true;
            }

            this.DialogResult = true;
        }

        /// <summary>
        /// The filter accepts both schema files and XML data files. The current folder and name are
        /// preloaded only when the path is a file path, not a resource link.
        /// </summary>
        private void ButtonPathSchema_Click(object sender, RoutedEventArgs e)
        {
            using (var dialog = new System.Windows.Forms.OpenFileDialog())
            {
                dialog.DefaultExt = "xsd";
                dialog.Filter = StiLocalization.Get("FileFilters", "DataSetXmlSchema") + "|" + StiLocalization.Get("FileFilters", "DataSetXmlData");
                dialog.RestoreDirectory = true;

                if (!string.IsNullOrEmpty(this.textBoxPathSchema.Text) && !this.textBoxPathSchema.Text.StartsWithInvariant("resource://"))
                {
                    dialog.InitialDirectory = Path.GetDirectoryName(this.textBoxPathSchema.Text);
                    dialog.FileName = Path.GetFileName(this.textBoxPathSchema.Text);
                }

                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    this.textBoxPathSchema.Text = dialog.FileName;
                }
            }
        }

        /// <summary>
        /// Picking a file names a new connection after it unless the user has typed in a text box
        /// wired to TextBox_KeyDown. Example: a new connection and "Sales.xml" gives
        /// CreateConnectionName(report, "Sales"). The alias is copied from the name field even in
        /// edit mode.
        /// </summary>
        private void ButtonPathData_Click(object sender, RoutedEventArgs e)
        {
            using (var dialog = new System.Windows.Forms.OpenFileDialog())
            {
                dialog.DefaultExt = "xml";
                dialog.Filter = StiLocalization.Get("FileFilters", "DataSetXmlData");
                dialog.RestoreDirectory = true;

                if (!string.IsNullOrEmpty(this.textBoxPathData.Text) && !this.textBoxPathData.Text.StartsWithInvariant("resource://"))
                {
                    dialog.InitialDirectory = Path.GetDirectoryName(this.textBoxPathData.Text);
                    dialog.FileName = Path.GetFileName(this.textBoxPathData.Text);
                }

                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    var name = Path.GetFileNameWithoutExtension(dialog.FileName).Normalize();

                    if (!this.isNameChanged && !this.IsEditMode())
                        this.textBoxName.Text = StiNameCreation.CreateConnectionName(this.report, name);

                    this.textBoxAlias.Text = this.textBoxName.Text;
                    this.textBoxPathData.Text = dialog.FileName;
                }
            }
        }

        /// <summary>
        /// Shows the schema label, path panel and XSD hint only for the ADO.NET XML type at index
        /// 0. This matches the paths UpdateMoveToResourceState counts for each type.
        /// </summary>
        private void ComboBoxXmlType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.comboBoxXmlType.SelectedIndex == 0)
            {
                this.lbPathSchema.Visibility = Visibility.Visible;
                this.panelPathSchema.Visibility = Visibility.Visible;
                this.labelTooltipXsd.Visibility = Visibility.Visible;
            }
            else
            {
                this.lbPathSchema.Visibility = Visibility.Collapsed;
                this.panelPathSchema.Visibility = Visibility.Collapsed;
                this.labelTooltipXsd.Visibility = Visibility.Collapsed;
            }
        }

        private void TextBoxName_GotFocus(object sender, RoutedEventArgs e)
        {
            // Example: name "A" and alias "A" mean that renaming to "B" also sets the alias to
            // "B". An alias "X" would stay untouched.
            this.isEqualNameAlias = this.textBoxName.Text == this.textBoxAlias.Text;
        }

        /// <summary>
        /// Applies the rename to the alias only if the two matched when focus arrived.
        /// </summary>
        private void TextBoxName_LostFocus(object sender, RoutedEventArgs e)
        {
            if (this.isEqualNameAlias)
                this.textBoxAlias.Text = this.textBoxName.Text;
        }

        /// <summary>
        /// Any key press routed here counts, including navigation keys, and the flag is never
        /// reset.
        /// </summary>
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            this.isNameChanged = true;
        }
    }
}
