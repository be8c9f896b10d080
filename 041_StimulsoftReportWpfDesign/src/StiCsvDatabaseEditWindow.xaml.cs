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
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.WpfDesign.Helpers;

namespace Stimulsoft.Report.WpfDesign
{
    public partial class StiCsvDatabaseEditWindow : StiWindow
    {
        #region Properties
        /// <summary>
        /// Set only by the folder branch of the move-to-resource action; it stays null when the
        /// dialog closes through OK or after a single-file move.
        /// </summary>
        public StiXmlDatabase XmlDatabase { get; private set; }
        public string Separator
        {
            get
            {
                // Indices follow the order items are added in the constructor: 0 system, 1 tab, 2
                // semicolon, 3 comma, 4 space, 5 other. Index 0 gives an empty string for the system separator.
                switch (this.comboBoxDelimiter.SelectedIndex)
                {
                    case 0: return string.Empty;
                    case 1: return "\t";
                    case 2: return ";";
                    case 3: return ",";
                    case 4: return " ";
                    default: return this.textBoxCustomDelimeter.Text;
                }
            }
            // A null or empty value leaves the current selection alone. A known one-character
            // value selects its fixed item, and anything else selects Other and copies the text
            // into the custom box, so "|" gives index 5 with the box holding "|".
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    switch (value)
                    {
                        case "\t": this.comboBoxDelimiter.SelectedIndex = 1; break;
                        case ";": this.comboBoxDelimiter.SelectedIndex = 2; break;
                        case ",": this.comboBoxDelimiter.SelectedIndex = 3; break;
                        case " ": this.comboBoxDelimiter.SelectedIndex = 4; break;
                        default:
                            this.comboBoxDelimiter.SelectedIndex = 5;
                            this.textBoxCustomDelimeter.Text = value;
                            break;
                    }
                }
                // Falls back to the system item only when nothing was selected yet and the value
                // did not pick an item.
                if (this.comboBoxDelimiter.SelectedIndex == -1) this.comboBoxDelimiter.SelectedIndex = 0;
            }
        }
        /// <summary>
        /// CodePageCodes is read in parallel with CodePageNames, which the constructor adds to the
        /// combo box in the same order, so a list index maps to a code page number.
        /// </summary>
        public int CodePage
        {
            get
            {
                // An index of -1 would be out of range for the array, which is why the constructor
                // and the setter both keep some item selected.
                return StiCsvHelper.CodePageCodes[this.comboBoxCodePage.SelectedIndex];
            }
            set
            {
                // This is a linear search for the first matching code. An unknown code keeps the
                // existing selection, and only an empty selection is reset to the first entry.
                for (int index = 0; index < StiCsvHelper.CodePageCodes.Length; index++)
                {
                    if (StiCsvHelper.CodePageCodes[index] == value)
                    {
                        this.comboBoxCodePage.SelectedIndex = index;
                        break;
                    }
                }
                if (this.comboBoxCodePage.SelectedIndex == -1) this.comboBoxCodePage.SelectedIndex = 0;
            }
        }
        #endregion

        #region Methods
        public void Localize()
        {
            this.labelName.Text = StiLocalization.Get("Report", "LabelName");
            this.labelAlias.Text = StiLocalization.Get("Report", "LabelAlias");
            this.lbPathData.Text = StiLocalization.Get("FormDatabaseEdit", "PathToData");
            this.labelEncoding.Text = StiLocalization.Get("Export", "Encoding");
            this.labelDelimiter.Text = StiLocalization.Get("FormDictionaryDesigner", "LabelSeparator");

            this.groupResources.Header = StiLocalization.Get("PropertyMain", "Resources");
            // Ampersand access-key markers in the localized captions are turned into underscores,
            // the mnemonic prefix that WPF content uses.
            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
            this.buttonMoveToResource.Content = StiLocalization.Get("Buttons", "MoveToResource");
        }
        private void BuildGallery()
        {
            // The group visibility and the clearing happen at once. The buttons are built in a
            // later dispatcher pass, so the current path is read when the queued action runs
            // rather than during the Loaded event.
            var resources = GetResources();
            this.groupResources.Visibility = resources.Any() ? Visibility.Visible : Visibility.Collapsed;
            this.wrapPanelResources.Children.Clear();
            
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                var curResourceName = StiHyperlinkProcessor.GetResourceNameFromHyperlink(bePathData.Text);
                foreach (var resource in resources)
                {
                    try
                    {
                        var button = CreateGalleryButton(resource.Name, GetImage("Csv"), resource);
                        button.IsChecked = curResourceName == resource.Name;
                        button.Click += Gallery_Click;
                        // Double-clicking a resource button acts like OK and runs the same name
                        // checks.
                        button.MouseDoubleClick += buttonOkClick;
                        button.ToolTip = $"{StiLocalization.Get("PropertyMain", "Resource")}: {resource.Name}";
                        this.wrapPanelResources.Children.Add(button);
                    }
                    catch
                    {
                    }
                }
            }));
        }
        private System.Windows.Controls.Image GetImage(string name)
        {
            // Looks up the large image named Resource plus the suffix, so "Csv" requests
            // ResourceCsv.
            var image = StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.GetByName("Resource" + name, StiImageSize.Large));
            image.Margin = new Thickness(2);
            return image;
        }
        private void Gallery_Click(object sender, RoutedEventArgs e)
        {
            // Emulates a single-choice group by clearing every other toggle first. If the clicked
            // button ends up checked, its resource becomes the data path. Unchecking a button
            // leaves the path as it was.
            this.wrapPanelResources.Children
                .Cast<Control>()
                .Where(c => c is StiToggleButton && c != sender)
                .Cast<StiToggleButton>()
                .ToList()
                .ForEach(c => c.IsChecked = false);

            var btn = sender as StiToggleButton;
            if (btn != null)
            {
                if (btn.IsChecked == true)
                {
                    var resource = btn.Tag as StiResource;
                    if (resource != null)
                        bePathData.Text = StiHyperlinkProcessor.CreateResourceName(resource.Name);
                }
            }
        }
        private StiToggleButton CreateGalleryButton(string name, System.Windows.Controls.Image image, object tag)
        {
            // The image goes in the star-sized first row and the trimmed name label in the
            // auto-sized second row. The tag carries the resource for Gallery_Click to read.
            var grid = new Grid();
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1d, GridUnitType.Star) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1d, GridUnitType.Auto) });
            var textBlock = new TextBlock { FontSize = 11, Margin = new Thickness(2, 4, 2, 0), TextTrimming = TextTrimming.CharacterEllipsis, Text = name }
                ;
            textBlock.SetValue(Grid.RowProperty, 1);
            grid.Children.Add(textBlock);
            grid.Children.Add(image);

            var button = new StiToggleButton();
            button.Margin = new Thickness(0, 0, 6, 0);
            button.Content = grid;
            button.Width = 80;
            button.Height = 80;
            button.Tag = tag;
            return button;
        }
        private List<StiResource> GetResources()
        {
            // Only CSV resources that have content are offered, copied into a new list so the
            // gallery does not hold the dictionary collection.
            return report.Dictionary.Resources.ToList().Where(v => v.Type == StiResourceType.Csv && v.Content != null).ToList();
        }
        public StiCsvDatabaseEditWindow(StiReport report, string originalName)
        {
            this.InitializeComponent();
            // Under the XAML designer the constructor returns right after InitializeComponent, so
            // the report, name and lists stay unset there.
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            this.HelpUrl = StiHelpProvider.Designer.DictionaryConnection;
            Name = StiWindowHelper.GetName(this);
            this.report = report;
            // A non-null original name marks edit mode, which stops the folder picker from
            // replacing the name.
            this.originalName = originalName;
            this.tbName.Focus();

            this.Localize();

            foreach (string codePage in StiCsvHelper.CodePageNames)
            {
                this.comboBoxCodePage.Items.Add(codePage);
            }
            // Selecting the first item here means the CodePage and Separator setters always have a
            // selection to keep when given an unknown or empty value.
            this.comboBoxCodePage.SelectedIndex = 0;

            this.comboBoxDelimiter.Items.Add(StiLocalization.Get("FormDictionaryDesigner", "CsvSeparatorSystem"));
            this.comboBoxDelimiter.Items.Add(StiLocalization.Get("FormDictionaryDesigner", "CsvSeparatorTab"));
            this.comboBoxDelimiter.Items.Add(StiLocalization.Get("FormDictionaryDesigner", "CsvSeparatorSemicolon"));
            this.comboBoxDelimiter.Items.Add(StiLocalization.Get("FormDictionaryDesigner", "CsvSeparatorComma"));
            this.comboBoxDelimiter.Items.Add(StiLocalization.Get("FormDictionaryDesigner", "CsvSeparatorSpace"));
            this.comboBoxDelimiter.Items.Add(StiLocalization.Get("FormDictionaryDesigner", "CsvSeparatorOther"));
            this.comboBoxDelimiter.SelectedIndex = 0;
            // Subscribed after the lists are filled, so the move button state is not recomputed
            // until the path text first changes.
            this.bePathData.TextChanged += OnPathDataTextChanged;
        }
        #endregion

        #region Fields
        private string originalName;
        private StiReport report;
        /// <summary>
        /// Holds the name text captured when the name box gains focus. On focus loss it is compared
        /// with the alias to decide whether the alias still follows the name.
        /// </summary>
        private string oldValue;
        /// <summary>
        /// Set by any key press in a box wired to TextBox_KeyDown. Once it is true, picking a
        /// folder no longer overwrites the name.
        /// </summary>
        private bool isNameChanged;
        #endregion

        private bool IsEditMode()
        {
            // Edit mode means the dialog was opened for an existing source with a known name.
            return this.originalName != null;
        }
        
        private void UpdateMoveToResourceState()
        {
            var pathdata = this.bePathData.Text;
            bool isExternalFile = pathdata.Length > 0 && !pathdata.StartsWithInvariant("resource://");
            this.buttonMoveToResource.IsEnabled = isExternalFile;
        }

        private void OnPathDataTextChanged(object sender, TextChangedEventArgs e)
        {
            UpdateMoveToResourceState();
        }
        private void OnMoveToResourceClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // Validates the name the same way OK does before any resource is created.
            if (this.tbName.Text.Trim().Length == 0)
            {
                this.error.Text = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiHint.CreateHint(StiLocalization.Get("Report", "LabelName")));
                this.error.Visibility = Visibility.Visible;
                this.tbName.Focus();
                return;
            }

            // Keeping the original name in edit mode is allowed. Any other name that already
            // belongs to a connection stops the move.
            if (this.tbName.Text != this.originalName && StiNameCreation.IsConnectionNameExists(this.report, this.tbName.Text))
            {
                var error = string.Format(StiLocalization.Get("Errors", "NameExists"), StiLocalization.Get("PropertyMain", "Name"));
                ErrorProviderHelper.ShowError(this.tbName, this, StiFieldChecker.NameExists(this.tbName.Text));
                return;
            }

	        try
	        {
                // A path without a .csv ending is treated as a folder. Each *.csv item loaded from
                // it becomes a DataTable named after that item, and all the tables go into one
                // DataSet.
                if (!this.bePathData.Text.ToLowerInvariant().EndsWithInvariant(".csv"))
                {
                    var pathdata = StiUniversalDataLoader.LoadMutiple(this.report, this.bePathData.Text, "*.csv");
                    if (pathdata != null)
                    {
                        DataSet ds = null;

                        foreach (var d in pathdata)
                        {
                            // Items that fail to parse or yield no table are skipped. The DataSet
                            // is created only once a table exists, so a folder with no usable file
                            // leaves ds null and adds no resources.
                            try
                            {
                                var tbl = StiCsvHelper.GetTable(d.Array);
                                if (tbl == null)
                                    continue;

                                if (ds == null)
                                    ds = new DataSet { EnforceConstraints = true };

                                tbl.TableName = d.Name;
                                ds.Tables.Add(tbl);
                            }
                            catch
                            {
                            }
                        }

                        if (ds != null)
                        {
                            // For a folder path ending in Sales the base is "Sales", so SalesXml
                            // and SalesXsd are passed to CreateResourceName to get the final
                            // names.
                            var resourceBaseName = Path.GetFileNameWithoutExtension(this.bePathData.Text).Normalize();

                            string temp = resourceBaseName + "Xml";
                            string resourceName = StiNameCreation.CreateResourceName(report, temp);
                            string resourceAlias = resourceName;
                            StiResource resource = null;
                            using (var stream = new MemoryStream())
                            {
                                // Data and schema are serialized separately so the XML database
                                // can point at both. Each is checked against the configured
                                // maximum resource size, and answering No returns before anything
                                // is added to the report.
                                ds.WriteXml(stream);
                                stream.Flush();
                                if (stream.Length > StiOptions.Engine.ReportResources.MaximumSize)
                                {
                                    var result = StiMessageBox.Show(this, StiLocalization.Get("Notices", "MessageMaximumFileSizeExceeded"), StiOptions.Designer.GetDesignerTitle(), MessageBoxButton.YesNo, MessageBoxImage.Question);
                                    if (result == MessageBoxResult.No)
                                    {
                                        this.bePathData.Focus();
                                        return;
                                    }
                                }
                                resource = new StiResource(resourceName, resourceAlias, StiResourceType.Xml, stream.ToArray());
                            }

                            temp = resourceBaseName + "Xsd";
                            resourceName = StiNameCreation.CreateResourceName(report, temp);
                            resourceAlias = resourceName;
                            StiResource resourceSchema = null;
                            using (var stream = new MemoryStream())
                            {
                                ds.WriteXmlSchema(stream);
                                stream.Flush();
                                if (stream.Length > StiOptions.Engine.ReportResources.MaximumSize)
                                {
                                    var result = StiMessageBox.Show(this, StiLocalization.Get("Notices", "MessageMaximumFileSizeExceeded"), StiOptions.Designer.GetDesignerTitle(), MessageBoxButton.YesNo, MessageBoxImage.Question);
                                    if (result == MessageBoxResult.No)
                                    {
                                        this.bePathData.Focus();
                                        return;
                                    }
                                }
                                resourceSchema = new StiResource(resourceName, resourceAlias, StiResourceType.XmlSchema, stream.ToArray());
                            }

                            ds.Dispose();
                            this.report.Dictionary.Resources.Add(resource);
                            this.report.Dictionary.Resources.Add(resourceSchema);

                            var database = new StiXmlDatabase();
                            database.Name = this.tbName.Text;
                            database.Alias = this.tbAlias.Text;
                            database.PathData = "resource://" + resource.Name;
                            database.PathSchema = "resource://" + resourceSchema.Name;

                            this.XmlDatabase = database;
                        }
                    }
                }
                else
                {
                    if (!this.bePathData.Text.ToLowerInvariant().StartsWithInvariant("resource://") && this.bePathData.Text.ToLowerInvariant().EndsWithInvariant(".csv"))
                    {
                        var resourceName = StiNameCreation.CreateResourceName(report, Path.GetFileNameWithoutExtension(this.bePathData.Text).Normalize());
                        var resourceType = StiResourceTypeHelper.GetTypeFromExtension(Path.GetExtension(this.bePathData.Text).ToLowerInvariant());
                        // An extension with no known resource type ends the handler without
                        // closing the dialog.
                        if (resourceType == null) return;

                        bool isLoaded = true;
                        var info = new FileInfo(this.bePathData.Text);
                        if (info.Length > StiOptions.Engine.ReportResources.MaximumSize)
                        {
                            var result = StiMessageBox.Show(this, StiLocalization.Get("Notices", "MessageMaximumFileSizeExceeded"), StiOptions.Designer.GetDesignerTitle(), MessageBoxButton.YesNo, MessageBoxImage.Question);
                            // Declining an oversized file skips the copy, but the handler still
                            // continues to close the dialog.
                            if (result == MessageBoxResult.No) isLoaded = false;
                        }

                        if (isLoaded)
                        {
                            var resource = new StiResource(resourceName, resourceName, (StiResourceType)resourceType, System.IO.File.ReadAllBytes(this.bePathData.Text));

                            this.report.Dictionary.Resources.Add(resource);
                            this.bePathData.Text = "resource://" + resourceName;
                        }
                    }
                }

                // Reached after either branch, including a folder that yielded no tables. Any
                // exception on the way is caught with nothing done, which leaves the dialog open.
                this.DialogResult = true;
	        }
	        catch 
	        {
	        }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.BuildGallery();
        }

        private void TextBoxNameGotFocus(object sender, RoutedEventArgs e)
        {
            this.oldValue = this.tbName.Text;
        }

        private void TextBoxNameLostFocus(object sender, RoutedEventArgs e)
        {
            // The alias follows the name only when it still equalled the name captured on focus,
            // so an alias edited by hand is kept.
            if (this.oldValue == this.tbAlias.Text)
            {
                this.tbAlias.Text = this.tbName.Text;
            }
        }

        private void buttonOkClick(object sender, RoutedEventArgs e)
        {
            // Only the name is validated here. The path, code page and delimiter are left for
            // reading through the public properties.
            if (this.tbName.Text.Trim().Length == 0)
            {
                this.error.Text = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiHint.CreateHint(StiLocalization.Get("Report", "LabelName")));
                this.error.Visibility = Visibility.Visible;
                this.tbName.Focus();
                return;
            }

            // The original name may be kept in edit mode; any other name already used by a
            // connection is rejected with an error on the name box.
            if (this.tbName.Text != this.originalName && StiNameCreation.IsConnectionNameExists(this.report, this.tbName.Text))
            {
                var error = string.Format(StiLocalization.Get("Errors", "NameExists"), StiLocalization.Get("PropertyMain", "Name"));
                ErrorProviderHelper.ShowError(this.tbName, this, error);
                return;
            }
            
            this.DialogResult = true;
        }

        private void OnPathDataClick(object sender, RoutedEventArgs e)
        {
            using (var dialog = new System.Windows.Forms.FolderBrowserDialog())
            {
                if (!string.IsNullOrEmpty(this.bePathData.Text) && !this.bePathData.Text.StartsWithInvariant("resource://"))
                {
                    dialog.SelectedPath = this.bePathData.Text;
                }                

                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // For a folder such as C:\Reports\Orders the base is "Orders". The name is
                    // regenerated from it only for a new source whose name has not been typed.
                    string alias = Path.GetFileNameWithoutExtension(dialog.SelectedPath).Normalize();
                    if (!this.isNameChanged && !this.IsEditMode())
                    {
                        this.tbName.Text = StiNameCreation.CreateConnectionName(this.report, alias);
                    }
                    // The alias is copied from the name whether or not the name was regenerated.
                    this.tbAlias.Text = this.tbName.Text;
                    this.bePathData.Text = dialog.SelectedPath;
                }
            }
        }

        private void WindowLostFocus(object sender, RoutedEventArgs e)
        {
            // Focus leaving the name box copies the name into the alias with no comparison, unlike
            // TextBoxNameLostFocus.
            if (e.OriginalSource == this.tbName)
            {
                this.tbAlias.Text = this.tbName.Text;
            }
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            this.isNameChanged = true;
        }

        private void comboBoxDelimiter_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Compares the item text with the localized Other caption rather than the index. The
            // custom box is shown only while that item is selected.
            this.textBoxCustomDelimeter.Visibility =
                this.comboBoxDelimiter.SelectedItem.ToString().Equals(StiLocalization.Get("FormDictionaryDesigner", "CsvSeparatorOther")) ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
