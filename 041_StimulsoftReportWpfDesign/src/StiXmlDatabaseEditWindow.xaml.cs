using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Report;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.WpfDesign.Helpers;
using Stimulsoft.Report.Dictionary;
using System.ComponentModel;
using Stimulsoft.Report.Check;
using Stimulsoft.Base;
using Forms = System.Windows.Forms;

namespace Stimulsoft.Report.WpfDesign
{
    public partial class StiXmlDatabaseEditWindow : StiWindow
    {
        #region Methods
        /// <summary>
        /// Item order in the combo matters: index 0 is the ADO.NET XML type, which shows the schema
        /// path, and index 1 is plain XML, which uses data only. Calling this twice would add the
        /// items twice. Replacing "&amp;" with "_" turns the accelerator marker into the one WPF
        /// uses.
        /// </summary>
        public void Localize()
        {
            labelName.Text = Base.Localization.StiLocalization.Get("Report", "LabelName");
            labelAlias.Text = Base.Localization.StiLocalization.Get("Report", "LabelAlias");
            lbPathSchema.Text = Base.Localization.StiLocalization.Get("FormDatabaseEdit", "PathSchema");
            lbPathData.Text = Base.Localization.StiLocalization.Get("FormDatabaseEdit", "PathData");
            labelXmlType.Text = Base.Localization.StiLocalization.Get("FormDatabaseEdit", "XmlType");
            groupResources.Header = Base.Localization.StiLocalization.Get("PropertyMain", "Resources");
            buttonOk.Content = Base.Localization.StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            buttonCancel.Content = Base.Localization.StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
            buttonMoveToResource.Content = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "MoveToResource");
            comboBoxXmlType.Items.Add(Base.Localization.StiLocalization.Get("PropertyEnum", "StiXmlTypeAdoNetXml"));
            comboBoxXmlType.Items.Add(Base.Localization.StiLocalization.Get("PropertyEnum", "StiXmlTypeXml"));
        }

        /// <summary>
        /// The group box collapses when the report has no usable resources. Clearing before adding
        /// keeps buttons from piling up if this runs again.
        /// </summary>
        private void BuildGallery()
        {
            var resources = GetResources();
            groupResources.Visibility = resources.Any() ? Visibility.Visible : Visibility.Collapsed;

            wrapPanelResources.Children.Clear();

            // The buttons are built in a queued dispatcher action, so the path boxes are read when
            // that action runs, not when Loaded fires.
            this.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                var resourcePathSchema = Stimulsoft.Report.Helpers.StiHyperlinkProcessor.GetResourceNameFromHyperlink(this.bePathSchema.Text);
                var resourcePathData = Stimulsoft.Report.Helpers.StiHyperlinkProcessor.GetResourceNameFromHyperlink(this.bePathData.Text);

                foreach (var resource in resources)
                {
                    // An exception while building one resource's button skips only that button;
                    // the loop goes on with the rest.
                    try
                    {
                        var toggle = CreateGalleryButton(resource.Name, GetImage(resource), resource);
                        // A schema button starts checked when the schema path names that resource,
                        // and a data button when the data path does, so the current selection
                        // shows up on open.
                        if (resource.Type == StiResourceType.Xsd)
                        {
                            toggle.IsChecked = resourcePathSchema == resource.Name;
                        }
                        if (resource.Type == StiResourceType.Xml)
                        {
                            toggle.IsChecked = resourcePathData == resource.Name;
                        }

                        toggle.Click += Gallery_Click;
                        // A double-click goes through OnOkClick, so it gets the same name checks
                        // as the OK button.
                        toggle.MouseDoubleClick += OnOkClick;
                        toggle.ToolTip = string.Format("{0}: {1}", Base.Localization.StiLocalization.Get("PropertyMain", "Resource"), resource.Name);
                        wrapPanelResources.Children.Add(toggle);
                    }
                    catch { }
                }
            }));
        }

        private Image GetImage(StiResource resource)
        {
            // The image key is "Resource" plus the type name, for example "ResourceXml" or
            // "ResourceXsd".
            var image = StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.GetByName($"Resource{resource.Type}"));
            image.Margin = new Thickness(2);
            return image;
        }

        /// <summary>
        /// Only checking a button acts; unchecking one leaves both path boxes as they were.
        /// </summary>
        private void Gallery_Click(object sender, RoutedEventArgs e)
        {
            var control = sender as StiToggleButton;
            if (control != null && control.IsChecked == true)
            {
                var resource = control.Tag as StiResource;
                if (resource != null)
                {
                    // Unchecks every other button of the same resource type, so at most one XSD
                    // and one XML button stay checked at once.
                    wrapPanelResources.Children
                        .Cast<Control>()
                        .Where(c => c is StiToggleButton && c != sender)
                        .Cast<StiToggleButton>()
                        .Where(r => r.Tag is StiResource && ((StiResource)r.Tag).Type == resource.Type)
                        .ToList()
                        .ForEach(c => c.IsChecked = false);

                    if (resource.Type == StiResourceType.Xml)
                    {
                        bePathData.Text = Stimulsoft.Report.Helpers.StiHyperlinkProcessor.CreateResourceName(resource.Name);
                    }
                    else if (resource.Type == StiResourceType.Xsd)
                    {
                        // Choosing a schema resource forces the ADO.NET XML type at index 0, so
                        // the schema box becomes visible and is counted by the move-to-resource
                        // state.
                        if (comboBoxXmlType.SelectedIndex != 0)
                        {
                            comboBoxXmlType.SelectedIndex = 0;
                        }
                        bePathSchema.Text = Stimulsoft.Report.Helpers.StiHyperlinkProcessor.CreateResourceName(resource.Name);
                    }
                }
            }
        }

        /// <summary>
        /// The image fills the star-sized row 0, which is the default row, and the name sits in the
        /// auto-sized row 1 below it. Tag carries the resource, which Gallery_Click reads back.
        /// </summary>
        private StiToggleButton CreateGalleryButton(string name, Image image, object tag)
        {
            var grid = new Grid();
            grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });
            grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });

            var textBlockName = new TextBlock
            {
                FontSize = 11,
                Margin = new Thickness(2, 4, 2, 0),
                TextTrimming = TextTrimming.CharacterEllipsis,
                Text = name
            };
            textBlockName.SetValue(Grid.RowProperty, 1);

            grid.Children.Add(textBlockName);
            grid.Children.Add(image);

            var toggle = new StiToggleButton
            {
                Margin = new Thickness(0, 0, 6, 0),
                Content = grid,
                Width = 80,
                Height = 80,
                Tag = tag
            };
            return toggle;
        }

        private List<StiResource> GetResources()
        {
            // Only XML and XSD resources that have content are offered; other types and empty
            // resources are left out.
            return this.report.Dictionary.Resources.ToList().Where(v => (v.Type == StiResourceType.Xml || v.Type == StiResourceType.Xsd) && v.Content != null).ToList();
        }


        private bool IsEditMode()
        {
            // A null original name means a new connection is being created. That enables
            // auto-naming from the chosen data file.
            return this.originalName != null;
        }
        #endregion

        #region Fields
        /// <summary>
        /// Name of the connection being edited. The duplicate-name check skips it, so keeping the
        /// same name does not clash with itself.
        /// </summary>
        private string originalName;
        /// <summary>
        /// Name text as it was when the name box got focus. It decides whether the alias should
        /// follow a rename.
        /// </summary>
        private string oldValue;
        private StiReport report;
        /// <summary>
        /// Set once the user types in a text box hooked to TextBox_KeyDown. After that, picking a
        /// data file no longer overwrites the name.
        /// </summary>
        private bool isNameChanged = false;
        #endregion

        #region Handlers
        public StiXmlDatabaseEditWindow(StiReport report, string originalName)
        {
            InitializeComponent();

            // In the XAML designer the constructor stops here, so report and originalName stay
            // unset.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.HelpUrl = Stimulsoft.Report.Help.StiHelpProvider.Designer.DictionaryConnection;

            Name = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper.GetName(this);
            this.report = report;
            this.originalName = originalName;

            tbName.Focus();
            Localize();

            bePathData.TextChanged += OnPathDataTextChanged;
            bePathSchema.TextChanged += OnPathSchemaTextChanged;
        }

        private void UpdateMoveToResourceState()
        {
            var isMoveToResourceAllowed = false;
            if (this.comboBoxXmlType.SelectedIndex == 0)
            {
                // schema and data files
                isMoveToResourceAllowed = (this.bePathSchema.Text.Length > 0 && !this.bePathSchema.Text.StartsWithInvariant("resource://")) || (this.bePathData.Text.Length > 0 && !this.bePathData.Text.StartsWithInvariant("resource://"));
            }
            else
            {
                // only data
                isMoveToResourceAllowed = this.bePathData.Text.Length > 0 && !this.bePathData.Text.StartsWithInvariant("resource://");
            }
            this.buttonMoveToResource.IsEnabled = isMoveToResourceAllowed;
        }

        private void OnPathSchemaTextChanged(object sender, TextChangedEventArgs e)
        {
            UpdateMoveToResourceState();
        }

        private void OnPathDataTextChanged(object sender, TextChangedEventArgs e)
        {
            UpdateMoveToResourceState();
        }

        private void OnMoveToResourceClick(object sender, RoutedEventArgs e)
        {
            // The dialog closes only after both names pass the checks and the path handling
            // completes without an exception.
            e.Handled = true;

            if (this.tbName.Text.Trim().Length == 0)
            {
                error.Text = string.Format(Base.Localization.StiLocalization.Get("Errors", "FieldRequire"), StiHint.CreateHint(Base.Localization.StiLocalization.Get("Report", "LabelName")));
                error.Visibility = System.Windows.Visibility.Visible;
                tbName.Focus();
                return;
            }

            // Renaming to a name another connection already uses shows an error on the name box
            // and stops before any resource is created.
            if (tbName.Text != originalName && Stimulsoft.Report.StiNameCreation.IsConnectionNameExists(report, tbName.Text))
            {
                string message = string.Format(Base.Localization.StiLocalization.Get("Errors", "NameExists"), Base.Localization.StiLocalization.Get("PropertyMain", "Name"));
                ErrorProviderHelper.ShowError(tbName, this, StiFieldChecker.NameExists(tbName.Text));
                return;
            }

            try
            {
                // The schema path is moved whatever XML type is selected, even when its box is
                // hidden. Lowercasing makes the prefix check case-insensitive here.
                if (this.bePathSchema.Text.Length > 0 && !this.bePathSchema.Text.ToLowerInvariant().StartsWithInvariant("resource://"))
                {
                    // The resource name comes from the file name without its extension, passed
                    // through CreateResourceName against the report. So "C:\x\Orders.xsd" yields a
                    // name based on "Orders".
                    var newResourceName = Stimulsoft.Report.StiNameCreation.CreateResourceName(this.report, Path.GetFileNameWithoutExtension(this.bePathSchema.Text).Normalize());
                    var resType = Stimulsoft.Report.Helpers.StiResourceTypeHelper.GetTypeFromExtension(Path.GetExtension(this.bePathSchema.Text).ToLowerInvariant());
                    // An extension with no known resource type returns without closing the dialog.
                    // If this happens for the data file, a schema resource added just before it
                    // stays in the dictionary.
                    if (resType == null)
                    {
                        return;
                    }

                    var result = true;
                    // Files larger than the configured maximum resource size need a Yes to go on.
                    // A No leaves that path pointing at the file while the other path is still
                    // processed.
                    if (new FileInfo(this.bePathSchema.Text).Length > Stimulsoft.Report.StiOptions.Engine.ReportResources.MaximumSize)
                    {
                        var res = StiMessageBox.Show(this, Stimulsoft.Base.Localization.StiLocalization.Get("Notices", "MessageMaximumFileSizeExceeded"), Stimulsoft.Report.StiOptions.Designer.GetDesignerTitle(), MessageBoxButton.YesNo, MessageBoxImage.Warning);
                        if (res == MessageBoxResult.No)
                        {
                            result = false;
                        }
                    }

                    if (result)
                    {
                        // The whole file is read into memory and stored as the resource content,
                        // and the path box is then rewritten to reference the new resource.
                        var newResource = new StiResource(newResourceName, newResourceName, resType.Value, File.ReadAllBytes(this.bePathSchema.Text));
                        this.report.Dictionary.Resources.Add(newResource);
                        this.bePathSchema.Text = $"resource://{newResourceName}";
                    }
                }

                if (this.bePathData.Text.Length > 0 && !this.bePathData.Text.ToLowerInvariant().StartsWithInvariant("resource://"))
                {
                    var newResourceName = Stimulsoft.Report.StiNameCreation.CreateResourceName(this.report, Path.GetFileNameWithoutExtension(this.bePathData.Text).Normalize());
                    var resType = Stimulsoft.Report.Helpers.StiResourceTypeHelper.GetTypeFromExtension(Path.GetExtension(this.bePathData.Text).ToLowerInvariant());
                    if (resType == null)
                    {
                        return;
                    }

                    var result = true;
                    if (new FileInfo(this.bePathData.Text).Length > Stimulsoft.Report.StiOptions.Engine.ReportResources.MaximumSize)
                    {
                        var res = StiMessageBox.Show(this, Stimulsoft.Base.Localization.StiLocalization.Get("Notices", "MessageMaximumFileSizeExceeded"), Stimulsoft.Report.StiOptions.Designer.GetDesignerTitle(), MessageBoxButton.YesNo, MessageBoxImage.Warning);
                        if (res == MessageBoxResult.No)
                        {
                            result = false;
                        }
                    }

                    if (result)
                    {
                        var newResource = new StiResource(newResourceName, newResourceName, resType.Value, File.ReadAllBytes(this.bePathData.Text));
                        this.report.Dictionary.Resources.Add(newResource);
                        this.bePathData.Text = $"resource://{newResourceName}";
                    }

                }

                // Any exception from file access is swallowed, so the dialog stays open. Resources
                // already added before the failure remain in the report.
                this.DialogResult = true;
            }
            catch { }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The gallery is built only once the window has loaded.
            BuildGallery();
        }

        private void TextBoxName_GotFocus(object sender, RoutedEventArgs e)
        {
            oldValue = tbName.Text;
        }

        private void TextBoxName_LostFocus(object sender, RoutedEventArgs e)
        {
            // The alias follows a rename only if it still equalled the old name. For example, name
            // "Xml1" with alias "Xml1" renamed to "Orders" gives alias "Orders", while a custom
            // alias "MyAlias" is kept.
            if (oldValue == tbAlias.Text) tbAlias.Text = tbName.Text;
        }

        private void OnOkClick(object sender, RoutedEventArgs e)
        {
            // A blank or whitespace-only name shows the required-field message in the error text
            // and returns focus to the name box.
            if (this.tbName.Text.Trim().Length == 0)
            {
                error.Text = string.Format(Base.Localization.StiLocalization.Get("Errors", "FieldRequire"), StiHint.CreateHint(Base.Localization.StiLocalization.Get("Report", "LabelName")));
                error.Visibility = Visibility.Visible;
                tbName.Focus();
                return;
            }

            if (tbName.Text != originalName && Stimulsoft.Report.StiNameCreation.IsConnectionNameExists(report, tbName.Text))
            {
                string message = string.Format(Base.Localization.StiLocalization.Get("Errors", "NameExists"), Base.Localization.StiLocalization.Get("PropertyMain", "Name"));
                ErrorProviderHelper.ShowError(tbName, this, StiFieldChecker.NameExists(tbName.Text));
                return;
            }

            this.DialogResult = true;
        }

        private void OnPathSchemaClick(object sender, RoutedEventArgs e)
        {
            // A WinForms file dialog is used. RestoreDirectory puts the process current directory
            // back after it closes.
            using (Forms.OpenFileDialog openFileDialog = new Forms.OpenFileDialog())
            {
                openFileDialog.DefaultExt = "xsd";
                // The filter offers both the schema entry and the XML data entry, so either file
                // kind can be chosen as the schema.
                openFileDialog.Filter = Base.Localization.StiLocalization.Get("FileFilters", "DataSetXmlSchema") + "|" +
                                        Base.Localization.StiLocalization.Get("FileFilters", "DataSetXmlData");
                openFileDialog.RestoreDirectory = true;
                // The dialog opens at the folder and file of the current path, unless that path is
                // a resource reference, which has no folder.
                if (!string.IsNullOrEmpty(bePathSchema.Text) && !bePathSchema.Text.StartsWithInvariant("resource://"))
                {
                    openFileDialog.InitialDirectory = System.IO.Path.GetDirectoryName(bePathSchema.Text);
                    openFileDialog.FileName = System.IO.Path.GetFileName(bePathSchema.Text);
                }
                if (openFileDialog.ShowDialog() == Forms.DialogResult.OK)
                    this.bePathSchema.Text = openFileDialog.FileName;
            }
        }

        private void OnPathDataClick(object sender, RoutedEventArgs e)
        {
            using (Forms.OpenFileDialog openFileDialog = new Forms.OpenFileDialog())
            {
                openFileDialog.DefaultExt = "xml";
                openFileDialog.Filter = Base.Localization.StiLocalization.Get("FileFilters", "DataSetXmlData");
                openFileDialog.RestoreDirectory = true;
                if (!string.IsNullOrEmpty(bePathData.Text) && !bePathData.Text.StartsWithInvariant("resource://"))
                {
                    openFileDialog.InitialDirectory = System.IO.Path.GetDirectoryName(bePathData.Text);
                    openFileDialog.FileName = System.IO.Path.GetFileName(bePathData.Text);
                }

                if (openFileDialog.ShowDialog() == Forms.DialogResult.OK)
                {
                    var newName = Path.GetFileNameWithoutExtension(openFileDialog.FileName).Normalize();
                    if (!isNameChanged && !IsEditMode())
                        this.tbName.Text = Stimulsoft.Report.StiNameCreation.CreateConnectionName(this.report, newName);
                    this.tbAlias.Text = this.tbName.Text;
                    this.bePathData.Text = openFileDialog.FileName;
                }
            }
        }

        private void WindowLostFocus(object sender, RoutedEventArgs e)
        {
            // When the routed event came from the name box, the alias is set to the name without
            // checking oldValue.
            if (e.OriginalSource == tbName)
                tbAlias.Text = tbName.Text;
        }

        private void comboBoxXmlType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only the ADO.NET XML type at index 0 uses a schema, so any other selection hides the
            // schema label and path box.
            if (comboBoxXmlType.SelectedIndex == 0)
            {
                lbPathSchema.Visibility = Visibility.Visible;
                bePathSchema.Visibility = Visibility.Visible;
            }
            else
            {
                lbPathSchema.Visibility = Visibility.Collapsed;
                bePathSchema.Visibility = Visibility.Collapsed;
            }
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Any key press counts, including keys that do not change the text, such as arrows or
            // Tab.
            isNameChanged = true;
        }
        #endregion
    }
}
