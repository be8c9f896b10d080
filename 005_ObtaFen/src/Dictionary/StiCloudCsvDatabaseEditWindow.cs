/*
 * Presents a WPF dialog for defining a CSV data connection: its name, alias, data path, code page
 * and delimiter. On first load it lists the report's CSV resources as toggle buttons, and picking
 * one writes a resource reference into the path box. OK checks that the name is non-empty and
 * unique, marks the report modified and closes with DialogResult true, leaving the caller to read
 * the fields. Move-to-resource embeds the data instead: a folder path is parsed into XML and XSD
 * resources and exposed through XmlDatabase, while a single .csv file is copied in as one resource
 * and the path is rewritten to point at it.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Base;
using ObtaFen.Helpers;
using ObtaFen.Images;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Controls.Wpf;
using StiMessageBox = Stimulsoft.Controls.Wpf.StiMessageBox;

namespace ObtaFen.Dictionary
{
    /// <summary>
    /// Interaction logic for StiCloudCsvDatabaseEditWindow.xaml
    /// </summary>
    public sealed partial class StiCloudCsvDatabaseEditWindow : StiWindow
    {
        #region Fields
        /// <summary>
        /// May be null; it is only used to flag the report as modified. If the constructor's report
        /// argument is null, this control's Report is used instead, so both cannot be null.
        /// </summary>
        private StiDesignerControl designerControl;
        /// <summary>
        /// Null means a new connection (see IsEditMode). Otherwise it lets an unchanged name skip
        /// the duplicate-name check.
        /// </summary>
        private string originalName;
        private Stimulsoft.Report.StiReport report;
        /// <summary>
        /// Set by TextBox_KeyDown. Once true, choosing a folder no longer overwrites the name with
        /// a generated one.
        /// </summary>
        private bool isNameChanged;
        /// <summary>
        /// Captured when the name box gains focus. It decides whether the alias follows the name
        /// when focus leaves.
        /// </summary>
        private bool isEqualNameAlias;
        #endregion Fields

        #region Properties
        /// <summary>
        /// Assigned only by the folder branch of ButtonMoveToResource_Click, and stays null on
        /// every other path.
        /// </summary>
        public StiXmlDatabase XmlDatabase { get; private set; }

        /// <summary>
        /// Maps the delimiter combo position to a separator: 1 is tab, 2 semicolon, 3 comma and 4
        /// space. Any other index returns the custom text box contents, and that includes index 0,
        /// the system entry.
        /// </summary>
        public string Separator
        {
            get
            {
                switch (comboBoxDelimiter.SelectedIndex)
                {
                    case 1:
                        return "\t";

                    case 2:
                        return ";";

                    case 3:
                        return ",";

                    case 4:
                        return " ";

                    default:
                        return textBoxCustomDelimeter.Text;
                }
            }
            set
            {
                // A null or empty value leaves the current selection untouched and falls through
                // to the -1 fallback below.
                if (!string.IsNullOrEmpty(value))
                {
                    switch (value)
                    {
                        case "\t":
                            comboBoxDelimiter.SelectedIndex = 1;
                            break;

                        case ";":
                            comboBoxDelimiter.SelectedIndex = 2;
                            break;

                        case ",":
                            comboBoxDelimiter.SelectedIndex = 3;
                            break;

                        case " ":
                            comboBoxDelimiter.SelectedIndex = 4;
                            break;

                        // Any unlisted separator selects the last entry and copies the text into
                        // the custom box. For example, "|" gives index 5 with "|" in the box.
                        default:
                            comboBoxDelimiter.SelectedIndex = 5;
                            textBoxCustomDelimeter.Text = value;
                            break;
                    }
                }

                // Falls back to the first, system entry when nothing is selected yet.
                if (comboBoxDelimiter.SelectedIndex == -1)
                {
                    comboBoxDelimiter.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// The combo is filled from CodePageNames in the constructor, and the getter reads
        /// CodePageCodes at the same position. It therefore needs a valid selection, which the
        /// constructor sets to 0.
        /// </summary>
        public int CodePage
        {
            get
            {
                return Stimulsoft.Base.StiCsvHelper.CodePageCodes[comboBoxCodePage.SelectedIndex];
            }
            set
            {
                // Linear search in which the first matching code wins. An unknown code leaves the
                // previous selection in place.
                for (int index = 0; index < Stimulsoft.Base.StiCsvHelper.CodePageCodes.Length; index++)
                {
                    if (Stimulsoft.Base.StiCsvHelper.CodePageCodes[index] == value)
                    {
                        comboBoxCodePage.SelectedIndex = index;
                        break;
                    }
                }

                // Selects the first code page if no entry is selected at all.
                if (comboBoxCodePage.SelectedIndex == -1)
                {
                    comboBoxCodePage.SelectedIndex = 0;
                }
            }
        }
        #endregion Properties

        #region Methods
        /// <summary>
        /// Strips "&amp;" accelerator markers from button captions and the colon from label texts.
        /// The three schema labels are rebuilt as a single Run with a colon appended.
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
            this.labelSchemaGuidFileName.Inlines.Add(new System.Windows.Documents.Run($"{Stimulsoft.Base.Localization.Loc.GetMain("File")}:"));

            this.labelSchemaGuidFolderName.Inlines.Clear();
            this.labelSchemaGuidFolderName.Inlines.Add(new System.Windows.Documents.Run($"{Stimulsoft.Base.Localization.Loc.Get("Cloud", "RibbonButtonFolder")}:"));

            this.labelSchemaGuidWebName.Inlines.Clear();
            this.labelSchemaGuidWebName.Inlines.Add(new System.Windows.Documents.Run($"{Stimulsoft.Base.Localization.Loc.Get("FormColorBoxPopup", "Web")}:"));

            this.groupResources.Header = StiLocalization.Get("PropertyMain", "Resources");
        }

        /// <summary>
        /// Shows the resources group only when at least one CSV resource exists. The buttons are
        /// then created in a deferred dispatcher call, so the panel is empty until that call runs.
        /// </summary>
        private void BuildGallery()
        {
            var resources = GetResources();
            groupResources.Visibility = resources.Any() ? Visibility.Visible : Visibility.Collapsed;
            wrapPanelResources.Children.Clear();

            Dispatcher.BeginInvoke(new Action(() =>
            {
                // Reads the path text when the deferred call runs, so that a button matching the
                // current resource starts out checked.
                var name = Stimulsoft.Report.Helpers.StiHyperlinkProcessor.GetResourceNameFromHyperlink(textBoxPathData.Text);

                foreach (var res in resources)
                {
                    // An exception for one resource is swallowed, so the remaining buttons are
                    // still added.
                    try
                    {
                        var button = CreateGalleryButton(res.Name, StiDesignerWpfImages.ToDesignerImage(Images.StiDesignerWpfImages.Resource32.ResourceCsv()), res);
                        button.IsChecked = name == res.Name;

                        button.Click += Gallery_Click;
                        // Double-clicking a resource behaves like pressing OK, including the name
                        // validation.
                        button.MouseDoubleClick += ButtonOK_Click;

                        button.ToolTip = $"{StiLocalization.Get("PropertyMain", "Resource")}: {res.Name}";

                        wrapPanelResources.Children.Add(button);
                    }
                    catch
                    {
                    }
                }
            }));
        }

        /// <summary>
        /// Gives the gallery radio-style behaviour by unchecking every other toggle in the panel
        /// before the clicked one is handled.
        /// </summary>
        private void Gallery_Click(object sender, RoutedEventArgs e)
        {
            wrapPanelResources.Children.
                Cast<Control>().
                Where(c => (c is GalleryToggleButton) && !(c == sender)).
                Cast<GalleryToggleButton>().
                ToList().
                ForEach(c => c.IsChecked = false);

            var button = sender as GalleryToggleButton;
            if (button != null)
            {
                // Unchecking the clicked button leaves the path text as it was.
                if (button.IsChecked == true)
                {
                    var resource = button.Tag as StiResource;
                    if (resource != null)
                    {
                        // Setting the text raises TextChanged, which re-evaluates the Move to
                        // Resource button.
                        textBoxPathData.Text = StiHyperlinkProcessor.CreateResourceName(resource.Name);
                    }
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
        /// Keeps only CSV resources that have content, so those with null content get no gallery
        /// button.
        /// </summary>
        private List<StiResource> GetResources()
        {
            return this.report.Dictionary.Resources.ToList().Where(v => v.Type == StiResourceType.Csv && v.Content != null).ToList();
        }

        private bool IsEditMode()
        {
            return this.originalName != null;
        }

        private void UpdateMoveToResourceState()
        {
            var enabled = this.textBoxPathData.Text.Length != 0 && !this.textBoxPathData.Text.StartsWithInvariant("resource://");
            this.buttonMoveToResource.IsEnabled = enabled;
        }
        #endregion Methods

        #region Events
        private void TextBoxPathData_TextChanged(object sender, TextChangedEventArgs e)
        {
            UpdateMoveToResourceState();
        }

        /// <summary>
        /// Runs the same name checks as OK, then embeds the data. A path not ending in .csv is
        /// treated as a folder of CSV files; otherwise the single file is copied.
        /// </summary>
        private void ButtonMoveToResource_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            if (this.textBoxName.Text.Trim().Length == 0)
            {
                error.Text = StiFieldChecker.NameRequire;
                error.Visibility = Visibility.Visible;
                this.textBoxName.Focus();
                return;
            }
            else if (this.textBoxName.Text != this.originalName && Stimulsoft.Report.StiNameCreation.IsConnectionNameExists(this.report, this.textBoxName.Text))
            {
                error.Text = Helpers.StiFieldChecker.NameExists(this.textBoxName.Text);
                error.Visibility = Visibility.Visible;
                this.textBoxName.Focus();
                return;
            }

            // Any exception in this block reaches the empty catch below, so the window stays open
            // with no message.
            try
            {
                if (!this.textBoxPathData.Text.ToLowerInvariant().EndsWithInvariant(".csv"))
                {
                    // Loads every "*.csv" item found under the path. A null result skips straight
                    // to marking the report modified and closing.
                    var data = StiUniversalDataLoader.LoadMutiple(this.report, this.textBoxPathData.Text, "*.csv");

                    if (data != null)
                    {
                        DataSet dataSet = null;

                        foreach (var d in data)
                        {
                            // A file that throws or yields a null table is skipped. The DataSet is
                            // created lazily, so if no file parses, no resources are added and
                            // XmlDatabase stays null, yet the dialog still closes with
                            // DialogResult true.
                            try
                            {
                                DataTable dataTable = StiCsvHelper.GetTable(d.Array, CodePage, Separator);

                                if (dataTable == null)
                                {
                                    continue;
                                }

                                if (dataSet == null)
                                {
                                    dataSet = new DataSet
                                    {
                                        EnforceConstraints = true
                                    };
                                }

                                // Each table takes the loaded item's name, so it appears under
                                // that name in the generated XML.
                                dataTable.TableName = d.Name;
                                dataSet.Tables.Add(dataTable);
                            }
                            catch
                            {
                            }
                        }

                        if (dataSet != null)
                        {
                            // Base names come from the last path segment plus a suffix. For
                            // example, C:\Data\Sales gives "SalesXml" and "SalesXsd" before
                            // CreateResourceName processes them against the report.
                            string xml_name = Stimulsoft.Report.StiNameCreation.CreateResourceName(this.report, Path.GetFileNameWithoutExtension(this.textBoxPathData.Text).Normalize() + "Xml");
                            string xsd_name = Stimulsoft.Report.StiNameCreation.CreateResourceName(this.report, Path.GetFileNameWithoutExtension(this.textBoxPathData.Text).Normalize() + "Xsd");
                                
                            StiResource xml = null;
                            StiResource xsd = null;
            
                            using (var xmlData = new System.IO.MemoryStream())
                            {
                                dataSet.WriteXml(xmlData);
                                xmlData.Flush();

                                // Over the size limit, the user chooses: No refocuses the path and
                                // returns before any resource is added, and Yes continues anyway.
                                if (xmlData.Length > Stimulsoft.Report.StiOptions.Engine.ReportResources.MaximumSize)
                                {
                                    var dialogResult = StiMessageBox.Show(this, StiLocalization.Get("Notices", "MessageMaximumFileSizeExceeded"), Stimulsoft.Report.StiOptions.Designer.GetDesignerTitle(), MessageBoxButton.YesNo, MessageBoxImage.Warning);
                                    if (dialogResult == MessageBoxResult.No)
                                    {
                                        this.textBoxPathData.Focus();
                                        return;
                                    }
                                }

                                xml = new StiResource(xml_name, xml_name, StiResourceType.Xml, xmlData.ToArray());
                            }

                            using (var xsdData = new System.IO.MemoryStream())
                            {
                                // The schema goes into a separate stream and resource so the XML
                                // database can load data and schema independently.
                                dataSet.WriteXmlSchema(xsdData);
                                xsdData.Flush();

                                if (xsdData.Length > Stimulsoft.Report.StiOptions.Engine.ReportResources.MaximumSize)
                                {
                                    var dialogResult = StiMessageBox.Show(this, StiLocalization.Get("Notices", "MessageMaximumFileSizeExceeded"), Stimulsoft.Report.StiOptions.Designer.GetDesignerTitle(), MessageBoxButton.YesNo, MessageBoxImage.Warning);
                                    if (dialogResult == MessageBoxResult.No)
                                    {
                                        this.textBoxPathData.Focus();
                                        return;
                                    }
                                }

                                xsd = new StiResource(xsd_name, xsd_name, StiResourceType.XmlSchema, xsdData.ToArray());
                            }

                            dataSet.Dispose();

                            // Both resources are added only after both size checks pass, so a No
                            // at either check leaves the dictionary unchanged.
                            this.report.Dictionary.Resources.Add(xml);
                            this.report.Dictionary.Resources.Add(xsd);

                            this.XmlDatabase = new StiXmlDatabase
                            {
                                Name = this.textBoxName.Text,
                                Alias = this.textBoxAlias.Text,
                                PathData = "resource://" + xml_name,
                                PathSchema = "resource://" + xsd_name
                            };
                        }
                    }
                }
                else if (!this.textBoxPathData.Text.ToLowerInvariant().StartsWithInvariant("resource://") && this.textBoxPathData.Text.ToLowerInvariant().EndsWithInvariant(".csv"))
                {
                    // This branch handles a .csv path that is not already a resource reference,
                    // because the folder branch above took every path not ending in .csv.
                    var resName = Stimulsoft.Report.StiNameCreation.CreateResourceName(this.report, Path.GetFileNameWithoutExtension(this.
                        textBoxPathData.Text).Normalize());
                    
                    // The type is nullable. If the extension has no known type, the method returns
                    // silently and the window stays open.
                    var type = Stimulsoft.Report.Helpers.StiResourceTypeHelper.GetTypeFromExtension(Path.GetExtension(this.textBoxPathData.Text).ToLowerInvariant());

                    if (type == null)
                    {
                        return;
                    }

                    // Compares the file's size on disk with the resource limit before the whole
                    // file is read into memory.
                    if (new FileInfo(this.textBoxPathData.Text).Length > Stimulsoft.Report.StiOptions.Engine.ReportResources.MaximumSize)
                    {
                        var dialogResult = StiMessageBox.Show(this, StiLocalization.Get("Notices", "MessageMaximumFileSizeExceeded"), Stimulsoft.Report.StiOptions.Designer.GetDesignerTitle(), MessageBoxButton.YesNo, MessageBoxImage.Warning);
                        if (dialogResult == MessageBoxResult.No)
                        {
                            this.textBoxPathData.Focus();
                            return;
                        }
                    }
                    {
                        var resource = new StiResource(resName, resName, type.Value, File.ReadAllBytes(this.textBoxPathData.Text));
                        this.report.Dictionary.Resources.Add(resource);

                        // Rewrites the path to the new resource. This raises TextChanged, which
                        // disables the Move to Resource button.
                        this.textBoxPathData.Text = "resource://" + resName;
                    }
                }

                // Both branches mark the designer's report as modified.
                if (this.designerControl != null && this.designerControl.Report != null)
                {
                    this.designerControl.Report.IsModified = true;
                }

                // Setting DialogResult closes the window when it was shown as a dialog.
                this.DialogResult = true;
            }
            catch
            {
            }
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribes so the gallery is built only once, even if Loaded fires again.
            this.Loaded -= new RoutedEventHandler(This_Loaded);

            BuildGallery();

            this.textBoxName.Focus();
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes the window without setting DialogResult.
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
        /// Validates the name before accepting. When originalName is null, every non-empty name
        /// goes through the duplicate check; when the name equals originalName, the check is
        /// skipped.
        /// </summary>
        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            if (this.textBoxName.Text.Trim().Length == 0)
            {
                error.Text = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiHint.CreateHint(StiLocalization.Get("Report", "LabelName")));
                error.Visibility = Visibility.Visible;
                this.textBoxName.Focus();
                return;
            }
            else if (this.textBoxName.Text != this.originalName && Stimulsoft.Report.StiNameCreation.IsConnectionNameExists(this.report, this.textBoxName.Text))
            {
                error.Text = string.Format(StiLocalization.Get("Errors", "NameExists"), this.textBoxName.Text);
                error.Visibility = Visibility.Visible;
                this.textBoxName.Focus();
                return;
            }
            // Hides any earlier error once validation passes.
            error.Visibility = Visibility.Collapsed;
            
            if (this.designerControl != null && this.designerControl.Report != null)
            {
                this.designerControl.Report.IsModified = true;
            }
            this.DialogResult = true;
        }

        private void ButtonPathData_Click(object sender, RoutedEventArgs e)
        {
            // Uses the Windows Forms folder picker, seeded with the current path unless that path
            // is a resource reference.
            using (System.Windows.Forms.FolderBrowserDialog folderBrowser = new System.Windows.Forms.FolderBrowserDialog())
            {
                if (!string.IsNullOrEmpty(this.textBoxPathData.Text) && !this.textBoxPathData.Text.StartsWithInvariant("resource://"))
                {
                    folderBrowser.SelectedPath = this.textBoxPathData.Text;
                }

                if (folderBrowser.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // For a folder path this is the last segment, minus anything after its final
                    // dot. For example, C:\Data\Sales.v2 gives "Sales.v2" without its extension,
                    // which is "Sales".
                    string folderName = Path.GetFileNameWithoutExtension(folderBrowser.SelectedPath).Normalize();
                    // A name is generated only for a new connection whose name the user has not
                    // typed.
                    if (!this.isNameChanged && !this.IsEditMode())
                    {
                        this.textBoxName.Text = Stimulsoft.Report.StiNameCreation.CreateConnectionName(this.report, folderName);
                    }
                    // The alias is reset to the name on every folder choice, in edit mode as well.
                    this.textBoxAlias.Text = this.textBoxName.Text;
                    this.textBoxPathData.Text = folderBrowser.SelectedPath;
                }
            }
        }

        private void TextBoxName_GotFocus(object sender, RoutedEventArgs e)
        {
            // Records whether the alias currently mirrors the name, so that LostFocus can keep the
            // two in step.
            this.isEqualNameAlias = this.textBoxName.Text == this.textBoxAlias.Text;
        }

        private void TextBoxName_LostFocus(object sender, RoutedEventArgs e)
        {
            // Copies the name to the alias only if they matched on focus, which keeps a custom
            // alias intact.
            if (this.isEqualNameAlias)
                this.textBoxAlias.Text = this.textBoxName.Text;
        }

        private void ComboBoxDelimiter_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Compares the selected item's text with the localized "Other" label. This works
            // because the constructor adds the items as plain strings.
            this.textBoxCustomDelimeter.Visibility = comboBoxDelimiter.SelectedItem.ToString().Equals(StiLocalization.
                Get("FormDictionaryDesigner", "CsvSeparatorOther")) ? Visibility.Visible : Visibility.Collapsed;
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Any key press, navigation keys included, counts as a manual name change.
            this.isNameChanged = true;
        }
        #endregion Events

        #region Constructors
        /// <summary>
        /// When the report argument is null, the designer's report is used. In the visual designer
        /// the constructor stops right after InitializeComponent, so all fields stay unset.
        /// </summary>
        public StiCloudCsvDatabaseEditWindow(StiDesignerControl designerControl, Stimulsoft.Report.StiReport report, string originalName)
        {
            InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            this.designerControl = designerControl;
            this.report = report ?? designerControl.Report;
            this.originalName = originalName;

            this.HelpUrl = "user-manual/data_data_dictionary_connection.htm";

            // Runs before the combos are filled, because it only sets labels and captions.
            this.Localize();

            foreach (var name in Stimulsoft.Base.StiCsvHelper.CodePageNames)
            {
                this.comboBoxCodePage.Items.Add(name);
            }
            // Both combos must be filled before the Separator or CodePage setters run, since those
            // setters select by index.
            this.comboBoxCodePage.SelectedIndex = 0;

            this.comboBoxDelimiter.Items.Add(StiLocalization.Get("FormDictionaryDesigner", "CsvSeparatorSystem"));
            this.comboBoxDelimiter.Items.Add(StiLocalization.Get("FormDictionaryDesigner", "CsvSeparatorTab"));
            this.comboBoxDelimiter.Items.Add(StiLocalization.Get("FormDictionaryDesigner", "CsvSeparatorSemicolon"));
            this.comboBoxDelimiter.Items.Add(StiLocalization.Get("FormDictionaryDesigner", "CsvSeparatorComma"));
            this.comboBoxDelimiter.Items.Add(StiLocalization.Get("FormDictionaryDesigner", "CsvSeparatorSpace"));
            this.comboBoxDelimiter.Items.Add(StiLocalization.Get("FormDictionaryDesigner", "CsvSeparatorOther"));
            // The first entry, the system separator, is selected by default. With this selection
            // Separator returns the custom box's text.
            this.comboBoxDelimiter.SelectedIndex = 0;

            // Hooked after setup, so the Move to Resource button's enabled state is first
            // evaluated by this code only when the path text changes.
            this.textBoxPathData.TextChanged += TextBoxPathData_TextChanged;
        }
        #endregion Constructors
    }
}
