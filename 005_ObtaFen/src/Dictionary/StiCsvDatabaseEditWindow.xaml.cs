/*
 * Runs a WPF dialog that creates or edits a CSV data connection in a report dictionary, collecting
 * a name, an alias, a data path, a code page and a delimiter. The constructor fills the two combo
 * boxes, and the Loaded handler builds a gallery of the report's CSV resources; picking a tile
 * writes that resource's link into the path box. OK only checks the name and closes with
 * DialogResult true, leaving the caller to read values such as Separator and CodePage. The Move to
 * resource button instead embeds the data in the report: a folder of CSV files becomes XML data
 * plus an XSD schema exposed through XmlDatabase, and a single .csv file is copied into one
 * resource.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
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

namespace ObtaFen.Dictionary
{
    /// <summary>
    /// Interaction logic for StiCsvDatabaseEditWindow.xaml
    /// </summary>
    public sealed partial class StiCsvDatabaseEditWindow : StiWindow
    {
        #region Fields
        /// <summary>
        /// Its Report is flagged as modified after OK or Move to resource. It may be null only when
        /// the constructor also receives a non-null report.
        /// </summary>
        private StiDesignerControl designerControl;
        /// <summary>
        /// Null means a new connection is being created (see IsEditMode). Otherwise it holds the
        /// existing name, which the duplicate-name check lets the user keep.
        /// </summary>
        private string originalName;
        /// <summary>
        /// The report whose dictionary is searched for CSV resources and connection names, and
        /// which receives any new resources.
        /// </summary>
        private StiReport report;
        /// <summary>
        /// Set by any key press in a text box wired to TextBox_KeyDown. Once it is true, choosing a
        /// folder no longer generates a name.
        /// </summary>
        private bool isNameChanged;
        /// <summary>
        /// Taken when the name box gains focus. If name and alias matched then, the alias follows
        /// the name when focus leaves.
        /// </summary>
        private bool isEqualNameAlias;
        #endregion

        #region Methods

        /// <summary>
        /// When report is null the designer's report is used, so designerControl must then be
        /// non-null or the constructor throws.
        /// </summary>
        public StiCsvDatabaseEditWindow(StiDesignerControl designerControl, StiReport report, string originalName)
        {
            this.InitializeComponent();

            // In the XAML designer, stop after InitializeComponent so that no localization or
            // helper lookups run.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.Icon = StiDesignerIconHelper.Get();

            this.designerControl = designerControl;
            this.report = report == null ? designerControl.Report : report;
            this.originalName = originalName;

            this.HelpUrl = StiHelpProvider.Designer.DictionaryConnection;
            Localize();

            // The combo items are added in the same order as StiCsvHelper.CodePageCodes, and
            // CodePage relies on that when it maps an index to a code.
            foreach (var v in StiCsvHelper.CodePageNames)
            {
                this.comboBoxCodePage.Items.Add(v);
            }
            this.comboBoxCodePage.SelectedIndex = 0;

            // The order of these six items is what Separator maps indices 0 to 5 to, with 5 being
            // the custom delimiter. Reordering them requires changing both switches in Separator.
            this.comboBoxDelimiter.Items.Add(StiLocalization.Get("FormDictionaryDesigner", "CsvSeparatorSystem"));
            this.comboBoxDelimiter.Items.Add(StiLocalization.Get("FormDictionaryDesigner", "CsvSeparatorTab"));
            this.comboBoxDelimiter.Items.Add(StiLocalization.Get("FormDictionaryDesigner", "CsvSeparatorSemicolon"));
            this.comboBoxDelimiter.Items.Add(StiLocalization.Get("FormDictionaryDesigner", "CsvSeparatorComma"));
            this.comboBoxDelimiter.Items.Add(StiLocalization.Get("FormDictionaryDesigner", "CsvSeparatorSpace"));
            this.comboBoxDelimiter.Items.Add(StiLocalization.Get("FormDictionaryDesigner", "CsvSeparatorOther"));
            this.comboBoxDelimiter.SelectedIndex = 0;

            // This keeps the Move to resource button's enabled state in step with every edit to
            // the path.
            this.textBoxPathData.TextChanged += TextBoxPathData_TextChanged;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Assigned only when Move to resource turns a folder of CSV files into XML resources;
        /// every other path leaves it null.
        /// </summary>
        public StiXmlDatabase XmlDatabase { get; private set; }
        /// <summary>
        /// Index 0 (system separator) yields an empty string, and indices 1 to 4 yield fixed
        /// characters; for example, index 3 gives ",". Index 5 and anything else fall to the custom
        /// text box.
        /// </summary>
        public string Separator
        {
            get
            {
                switch (this.comboBoxDelimiter.SelectedIndex)
                {
                    case 0:
                        return string.Empty;
                    case 1:
                        return "\t";
                    case 2:
                        return ";";
                    case 3:
                        return ",";

                    case 4:
                        return " ";

                    default:
                        return this.textBoxCustomDelimeter.Text;
                }
            }
            // A null or empty value leaves the current choice alone. A value such as "|" matches
            // no fixed case, so it selects Other (index 5) and is copied into the custom box.
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    switch (value)
                    {
                        case "\t":
                            this.comboBoxDelimiter.SelectedIndex = 1;
                            break;

                        case ";":
                            this.comboBoxDelimiter.SelectedIndex = 2;
                            break;

                        case ",":
                            this.comboBoxDelimiter.SelectedIndex = 3;
                            break;

                        case " ":
                            this.comboBoxDelimiter.SelectedIndex = 4;
                            break;

                        default:
                            this.comboBoxDelimiter.SelectedIndex = 5;
                            this.textBoxCustomDelimeter.Text = value;
                            break;
                    }
                }

                // This guarantees a selection exists, so the getter never reaches its default
                // branch through an index of -1.
                if (this.comboBoxDelimiter.SelectedIndex == -1) 
                {
                    this.comboBoxDelimiter.SelectedIndex = 0;
                }
            }
        }
        public int CodePage
        {
            get
            {
                // Indexes the code table directly by the combo's selection; the constructor and
                // setter always leave a valid selection.
                return StiCsvHelper.CodePageCodes[this.comboBoxCodePage.SelectedIndex];
            }
            set
            {
                // Linear search of the code table. An unknown code leaves the selection as it was,
                // and only an empty selection falls back to the first entry.
                for (int index = 0; index < StiCsvHelper.CodePageCodes.Length; index++)
                {
                    if (StiCsvHelper.CodePageCodes[index] == value)
                    {
                        this.comboBoxCodePage.SelectedIndex = index;
                        break;
                    }
                }

                if (this.comboBoxCodePage.SelectedIndex == -1)
                {
                    this.comboBoxCodePage.SelectedIndex = 0;
                }
            }
        }
        #endregion

        #region Localize
        /// <summary>
        /// Strips "&amp;" access-key markers from button captions and ":" from labels. The three
        /// schema labels are cleared before their Run is added, so calling this again does not
        /// duplicate the text.
        /// </summary>
        public void Localize()
        {
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);

            this.buttonMoveToResource.Content = StiLocalization.Get("Buttons", "MoveToResource");

            this.labelName.Text = StiLocalization.Get("Report", "LabelName").Replace(":", "");
            this.labelAlias.Text = StiLocalization.Get("Report", "LabelAlias").Replace(":", "");

            this.labelPathData.Text = StiLocalization.Get("FormDatabaseEdit", "PathToData").Replace(":", "");
            this.labelEncoding.Text = StiLocalization.Get("Export", "Encoding").Replace(":", "");
            this.labelDelimiter.Text = StiLocalization.Get("FormDictionaryDesigner", "LabelSeparator").Replace(":", "");

            this.labelSchemaGuidFileName.Inlines.Clear();
            this.labelSchemaGuidFileName.Inlines.Add(new Run(Loc.GetMain("File") + ":"));

            this.labelSchemaGuidFolderName.Inlines.Clear();
            this.labelSchemaGuidFolderName.Inlines.Add(new Run(Loc.Get("Cloud", "RibbonButtonFolder") + ":"));

            this.labelSchemaGuidWebName.Inlines.Clear();
            this.labelSchemaGuidWebName.Inlines.Add(new Run(Loc.Get("FormColorBoxPopup", "Web") + ":"));

            this.groupResources.Header = StiLocalization.Get("PropertyMain", "Resources");
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// The resource list is taken synchronously so the group's visibility is set at once. The
        /// tiles are built later through Dispatcher.BeginInvoke, so they are created after the
        /// current dispatcher work such as the Loaded event finishes.
        /// </summary>
        private void BuildGallery()
        {
            var resources = GetResources();

            this.groupResources.Visibility = resources.Any() ? Visibility.Visible : Visibility.Collapsed;
            this.wrapPanelResources.Children.Clear();

            Dispatcher.BeginInvoke(new Action(() =>
            {
                // The resource name parsed from the current path marks the matching tile as
                // checked, so an existing resource link shows as selected.
                string resourceName = StiHyperlinkProcessor.GetResourceNameFromHyperlink(this.textBoxPathData.Text);

                foreach (var resource in resources)
                {
                    // Each tile has its own try block, so a tile whose image or button fails is
                    // skipped while the rest are still added.
                    try
                    {
                        var image = StiControlsWpfImages.Dictionary.ResourceCsv(StiImageSize.Large).ToImage();
                        var button = CreateGalleryButton(resource.Name, image, resource);
                        button.IsChecked = resourceName == resource.Name;

                        button.Click += Gallery_Click;
                        // Double-clicking a tile runs the OK logic, after its Click has already
                        // put the resource link into the path box.
                        button.MouseDoubleClick += ButtonOK_Click;
                        button.ToolTip = string.Format("{0}: {1}", StiLocalization.Get("PropertyMain", "Resource"), resource.Name);

                        this.wrapPanelResources.Children.Add(button);
                    }
                    catch
                    {
                    }
                }
            }));
        }

        /// <summary>
        /// Makes the toggle tiles behave like radio buttons by unchecking every tile except the
        /// sender. A tile that was checked and is clicked again ends unchecked and leaves the path
        /// text as it was.
        /// </summary>
        private void Gallery_Click(object sender, RoutedEventArgs e)
        {
            this.wrapPanelResources.Children.Cast<Control>()
                .Where(c => c is StiToggleButton && c != sender)
                .Cast<StiToggleButton>()
                .ToList()
                .ForEach(c => c.IsChecked = false);

            if (sender is StiToggleButton senderButton)
            {
                if (senderButton.IsChecked.GetValueOrDefault())
                {
                    if (senderButton.Tag is StiResource resource)
                    {
                        // Setting the path raises TextChanged, so the Move to resource button's
                        // state is recalculated at once.
                        this.textBoxPathData.Text = StiHyperlinkProcessor.CreateResourceName(resource.Name);
                    }
                }
            }
        }

        /// <summary>
        /// Builds an 80 by 80 toggle tile. The image fills the star-sized first row and the trimmed
        /// caption sits in the auto-sized second row. The tag carries the StiResource that
        /// Gallery_Click reads back.
        /// </summary>
        private StiToggleButton CreateGalleryButton(string name, Image image, object tag)
        {
            var grid = new Grid();
            grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });
            grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });

            var textBlock = new TextBlock()
            {
                FontSize = 11,
                Margin = new Thickness(2, 4, 2, 0),
                TextTrimming = TextTrimming.CharacterEllipsis,
                Text = name
            };
            textBlock.SetValue(Grid.RowProperty, 1);

            grid.Children.Add(textBlock);
            // The image sets no row, so it defaults to row 0, above the caption.
            grid.Children.Add(image);

            var button = new StiToggleButton();
            button.Width = 80;
            button.Height = 80;
            button.Margin = new Thickness(0, 0, 6, 0);
            button.Content = grid;
            button.Tag = tag;

            return button;
        }

        private List<StiResource> GetResources()
        {
            // Keeps only CSV resources that actually have content, so empty entries never show up
            // in the gallery.
            return this.report.Dictionary.Resources.ToList().Where(v => v.Type == StiResourceType.Csv && v.Content != null).ToList();
        }

        private bool IsEditMode()
        {
            return this.originalName != null;
        }

        private void UpdateMoveToResourceState()
        {
            // The button is enabled only for a non-empty path that is not already a resource link,
            // because such data is already embedded.
            bool enabled = this.textBoxPathData.Text.Length > 0 && !this.textBoxPathData.Text.StartsWithInvariant("resource://");
            this.buttonMoveToResource.IsEnabled = enabled;
        }
        #endregion

        #region Handlers
        private void TextBoxPathData_TextChanged(object sender, TextChangedEventArgs e)
        {
            UpdateMoveToResourceState();
        }

        /// <summary>
        /// when user clicks button and mode is linking, move to resources
        /// </summary>
        private void ButtonMoveToResource_Click(object sender, RoutedEventArgs e)
        {
            // Marked handled before any checks, so every return path still counts the click as
            // handled.
            e.Handled = true;

            // Same name checks as OK: a blank or all-whitespace name shows an error and returns
            // focus to the name box.
            if (this.textBoxName.Text.Trim().Length == 0)
            {
                this.error.Text = StiFieldChecker.NameRequire;
                this.error.Visibility = Visibility.Visible;
                this.textBoxName.Focus();
                return;
            }

            // An unchanged name in edit mode is exempt, so the connection does not clash with
            // itself.
            if (this.textBoxName.Text != this.originalName && StiNameCreation.IsConnectionNameExists(this.report, this.textBoxName.Text))
            {
                this.error.Text = StiFieldChecker.NameExists(this.textBoxName.Text);
                this.error.Visibility = Visibility.Visible;
                this.textBoxName.Focus();
                return;
            }

            try
            {
                // A path not ending in ".csv" (checked case-insensitively) is treated as a source
                // holding several files, and every "*.csv" found there is loaded.
                if (!this.textBoxPathData.Text.ToLowerInvariant().EndsWithInvariant(".csv"))
                {
                    var resources = StiUniversalDataLoader.LoadMutiple(report, this.textBoxPathData.Text, "*.csv");
                    if (resources != null)
                    {
                        DataSet dataSet = null;
                        foreach (var resource in resources)
                        {
                            try
                            {
                                // Each file is parsed with the current code page and separator. A
                                // null result or an exception skips only that file, so the DataSet
                                // holds just the tables that parsed.
                                var csvDataTable = StiCsvHelper.GetTable(resource.Array, this.CodePage, this.Separator);
                                if (csvDataTable == null) continue;

                                if (dataSet == null)
                                {
                                    // Created lazily, so when no file parses nothing is written
                                    // and no resources are added.
                                    dataSet = new DataSet() { EnforceConstraints = true };
                                }

                                // Each table is named after its source resource, which later
                                // becomes its name in the XML data and schema.
                                csvDataTable.TableName = resource.Name;
                                dataSet.Tables.Add(csvDataTable);
                            }
                            catch { }
                        }

                        if (dataSet != null)
                        {
                            // Both names are built from the last path segment plus "Xml" or "Xsd".
                            // For example, ...\sales becomes "salesXml" and "salesXsd" before
                            // StiNameCreation.CreateResourceName is applied with the report.
                            string resNameXmlData = StiNameCreation.CreateResourceName(report, Path.GetFileNameWithoutExtension(this.textBoxPathData.Text).Normalize() + "Xml");
                            string resNameXmlSchema = StiNameCreation.CreateResourceName(report, Path.GetFileNameWithoutExtension(this.textBoxPathData.Text).Normalize() + "Xsd");

                            StiResource dataResource = null;
                            StiResource schemaResource = null;

                            using (var stream = new MemoryStream())
                            {
                                dataSet.WriteXml(stream);
                                stream.Flush();

                                // The size is checked after the XML is written. Answering No
                                // returns before anything is added to the report, while Yes keeps
                                // the oversized data.
                                if (stream.Length > StiOptions.Engine.ReportResources.MaximumSize)
                                {
                                    var result = StiMessageBox.Show(this, StiLocalization.Get("Notices", "MessageMaximumFileSizeExceeded"), StiOptions.Designer.GetDesignerTitle(), MessageBoxButton.YesNo, MessageBoxImage.Question);
                                    if (result == MessageBoxResult.No)
                                    {
                                        this.textBoxPathData.Focus();
                                        return;
                                    }
                                }

                                dataResource = new StiResource(resNameXmlData, resNameXmlData, StiResourceType.Xml, stream.ToArray());
                            }

                            using (var stream = new MemoryStream())
                            {
                                dataSet.WriteXmlSchema(stream);
                                stream.Flush();

                                // A No here also drops the data resource built above, because
                                // neither resource has been added to the dictionary yet.
                                if (stream.Length > StiOptions.Engine.ReportResources.MaximumSize)
                                {
                                    var result = StiMessageBox.Show(this, StiLocalization.Get("Notices", "MessageMaximumFileSizeExceeded"), StiOptions.Designer.GetDesignerTitle(), MessageBoxButton.YesNo, MessageBoxImage.Question);
                                    if (result == MessageBoxResult.No)
                                    {
                                        this.textBoxPathData.Focus();
                                        return;
                                    }
                                }

                                schemaResource = new StiResource(resNameXmlSchema, resNameXmlSchema, StiResourceType.Xsd, stream.ToArray());
                            }

                            dataSet.Dispose();

                            // Both resources are added together, only after both size checks have
                            // passed.
                            this.report.Dictionary.Resources.Add(dataResource);
                            this.report.Dictionary.Resources.Add(schemaResource);

                            // The new connection points at the two embedded resources and is
                            // handed back through XmlDatabase. The path box is left unchanged in
                            // this branch.
                            var database = new StiXmlDatabase()
                            {
                                Name = this.textBoxName.Text,
                                Alias = this.textBoxAlias.Text,
                                PathData = "resource://" + resNameXmlData,
                                PathSchema = "resource://" + resNameXmlSchema
                            };

                            this.XmlDatabase = database;
                        }
                    }
                }
                else if (!this.textBoxPathData.Text.ToLowerInvariant().StartsWithInvariant("resource://") && this.textBoxPathData.Text.ToLowerInvariant().EndsWithInvariant(".csv"))
                {
                    // The single-file branch skips paths that are already resource links. The
                    // resource name is based on the file name without its extension.
                    string resName = StiNameCreation.CreateResourceName(report, Path.GetFileNameWithoutExtension(this.textBoxPathData.Text).Normalize());

                    var type = StiResourceTypeHelper.GetTypeFromExtension(Path.GetExtension(this.textBoxPathData.Text).ToLowerInvariant());
                    // An extension with no known resource type ends the click silently, and the
                    // window stays open.
                    if (type == null) return;

                    // FileInfo reads the size from disk. A missing file throws, the outer catch
                    // swallows it, and the dialog stays open without a message.
                    if (new FileInfo(this.textBoxPathData.Text).Length > StiOptions.Engine.ReportResources.MaximumSize)
                    {
                        var result = StiMessageBox.Show(this, StiLocalization.Get("Notices", "MessageMaximumFileSizeExceeded"), StiOptions.Designer.GetDesignerTitle(), MessageBoxButton.YesNo, MessageBoxImage.Question);
                        if (result == MessageBoxResult.No)
                        {
                            this.textBoxPathData.Focus();
                            return;
                        }
                    }

                    // The whole file is copied into the report, and the path is rewritten as a
                    // link to the embedded copy.
                    var resource = new StiResource(resName, resName, type.Value, File.ReadAllBytes(this.textBoxPathData.Text));
                    this.report.Dictionary.Resources.Add(resource);
                    this.textBoxPathData.Text = "resource://" + resName;
                }

                if (this.designerControl != null)
                {
                    if (this.designerControl.Report != null)
                    {
                        this.designerControl.Report.IsModified = true;
                    }
                }
                // Every path that reaches here closes the dialog as accepted, even when nothing
                // was found or parsed and no resource was added.
                this.DialogResult = true;
            }
            catch
            {
            }
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing ensures the gallery is built only on the first Loaded event.
            this.Loaded -= This_Loaded;

            BuildGallery();

            this.textBoxName.Focus();
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes without setting DialogResult, so the caller sees the dialog as
            // cancelled.
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Validates only the name and closes as accepted. It builds no XmlDatabase and moves no
        /// data, leaving the entered values for the caller to read.
        /// </summary>
        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            if (this.textBoxName.Text.Trim().Length == 0)
            {
                this.error.Text = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiHint.CreateHint(StiLocalization.Get("Report", "LabelName")));
                this.error.Visibility = Visibility.Visible;
                this.textBoxName.Focus();
                return;
            }

            if (this.textBoxName.Text != this.originalName && StiNameCreation.IsConnectionNameExists(this.report, this.textBoxName.Text))
            {
                this.error.Text = string.Format(StiLocalization.Get("Errors", "NameExists"), this.textBoxName.Text);
                this.error.Visibility = Visibility.Visible;
                this.textBoxName.Focus();
                return;
            }

            // Hides any message left by an earlier failed attempt before the dialog closes.
            this.error.Visibility = Visibility.Collapsed;

            if (this.designerControl != null)
            {
                if (this.designerControl.Report != null)
                {
                    this.designerControl.Report.IsModified = true;
                }
            }

            this.DialogResult = true;
        }

        private void ButtonPathData_Click(object sender, RoutedEventArgs e)
        {
            // Uses the Windows Forms folder browser, so the path picked here is always a folder,
            // which Move to resource then scans for "*.csv".
            using (var openFolderDialog = new System.Windows.Forms.FolderBrowserDialog())
            {
                // A resource link is not a real folder, so it is not used as the browser's
                // starting path.
                if (!string.IsNullOrEmpty(this.textBoxPathData.Text) && !this.textBoxPathData.Text.StartsWithInvariant("resource://"))
                {
                    openFolderDialog.SelectedPath = this.textBoxPathData.Text;
                }

                if (openFolderDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // GetFileNameWithoutExtension also strips anything after the last dot in a
                    // folder name; for example, "data.v2" becomes "data".
                    string extractedName = Path.GetFileNameWithoutExtension(openFolderDialog.SelectedPath).Normalize();

                    // A name is generated only for a new connection the user has not typed into,
                    // so a manual or existing name is kept.
                    if (!this.isNameChanged && !IsEditMode())
                        this.textBoxName.Text = StiNameCreation.CreateConnectionName(this.report, extractedName);

                    // The alias is overwritten with the name on every successful folder pick,
                    // whether or not the name was just generated.
                    this.textBoxAlias.Text = this.textBoxName.Text;
                    this.textBoxPathData.Text = openFolderDialog.SelectedPath;
                }
            }
        }

        private void TextBoxName_GotFocus(object sender, RoutedEventArgs e)
        {
            this.isEqualNameAlias = this.textBoxName.Text == this.textBoxAlias.Text;
        }

        private void TextBoxName_LostFocus(object sender, RoutedEventArgs e)
        {
            if (this.isEqualNameAlias)
            {
                this.textBoxAlias.Text = this.textBoxName.Text;
            }
        }

        private void ComboBoxDelimiter_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The custom box is shown by comparing the selected text with the localized "Other"
            // caption, not by comparing the index.
            this.textBoxCustomDelimeter.Visibility = this.comboBoxDelimiter.SelectedItem.ToString().Equals(StiLocalization.Get("FormDictionaryDesigner", "CsvSeparatorOther")) ? Visibility.Visible : Visibility.Collapsed;
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Any key in a text box using this handler counts as a manual name edit; which boxes
            // use it is set outside this file.
            this.isNameChanged = true;
        }
        #endregion
    }
}
