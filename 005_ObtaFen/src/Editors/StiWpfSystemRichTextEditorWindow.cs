/*
 * Implements a modal editor that sets where a rich-text report component gets its content: typed
 * text, a data column, a hyperlink or expression, or a file path. The constructor copies the
 * component's stored text into the editor and loads the file and hyperlink histories from
 * settings. Window_Loaded then builds the context menu, the data tree, the starting tab and the
 * galleries; most gallery buttons are added later, in dispatcher callbacks. Gallery and history
 * clicks fill the text boxes and previews and set flags that record which gallery item is active.
 * ButonOk_Click reads the selected tab and those flags, writes one source property back to the
 * component, records undo and refreshes the designer. Closing the window saves the histories and
 * the window state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;
using Newtonsoft.Json;
using Stimulsoft.Base.Localization;
using ObtaFen.Dictionary;
using ObtaFen.Images;
using ObtaFen.Visuals;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using Formatting = Newtonsoft.Json.Formatting;
using Size = System.Drawing.Size;

namespace ObtaFen.Editors
{
    /// <summary>
    /// Interaction logic for StiWpfSystemRichTextEditorWindow.xaml
    /// </summary>
    public partial class StiWpfSystemRichTextEditorWindow : StiWindow
    {
        #region Fields

        /// <summary>
        /// Designer control passed to the constructor. BuildGallery connects data through its
        /// report, and it owns the hyperlink expression editor dialog.
        /// </summary>
        private StiDesignerControl designerControl;

        /// <summary>
        /// Report whose dictionary supplies the variables, resources, data sources and columns
        /// shown in the galleries and the data tree.
        /// </summary>
        private StiReport report;

        /// <summary>
        /// Component being edited. It is read by the constructor and BuildComponentOptions, and its
        /// source properties are written only in ButonOk_Click.
        /// </summary>
        private StiRichText richText;

        /// <summary>
        /// Full paths shown as file history buttons. The constructor loads them from settings and
        /// keeps only files that still exist. A path is added when OK is pressed on the File tab,
        /// and the list is stored as JSON by SaveSettings.
        /// </summary>
        private List<string> fileHistoryList;

        /// <summary>
        /// Hyperlinks shown as history buttons, loaded and saved the same way as the file history.
        /// AddToHyperlinkHistory never adds resource hyperlinks.
        /// </summary>
        private List<string> hyperlinkHistoryList;

        /// <summary>
        /// Builds the data column tree and converts a selected tree node back into a column path.
        /// </summary>
        private StiCloudDataBuilderEx dataBuilder = new StiCloudDataBuilderEx();

        /// <summary>
        /// Gallery_Click and ButtonRemove_Click clear all three gallery flags before setting at
        /// most one. BuildComponentOptions sets at most one. ButonOk_Click reads them only when the
        /// Text tab is selected.
        /// </summary>
        private bool isVariableGalleryActivated;

        private bool isResourceGalleryActivated;

        private bool isColumnGalleryActivated;

        /// <summary>
        /// Column path chosen in the main gallery. ButonOk_Click uses it only while
        /// isColumnGalleryActivated is set.
        /// </summary>
        private string dataColumn;

        /// <summary>
        /// One menu shared by every file and hyperlink history button. Its handlers find the
        /// right-clicked button through the menu's PlacementTarget.
        /// </summary>
        private StiContextMenu contextMenuHistory;

        #endregion

        #region Properties

        /// <summary>
        /// True when the variable name parsed from the hyperlink text box matches a dictionary
        /// variable whose value is a string. It reads the text box, so it only reflects the
        /// component after BuildComponentOptions has filled that box.
        /// </summary>
        public bool IsVariableFromGallery
        {
            get
            {
                var name = GetVariableNameFromHyperlink();
                var variable = GetVariables().FirstOrDefault(v => v.Name != null && v.Name == name);
                return variable != null;
            }
        }

        /// <summary>
        /// True when the resource name parsed from the hyperlink text box matches an RTF or TXT
        /// resource that has content. Like IsVariableFromGallery, it depends on the current
        /// hyperlink text box.
        /// </summary>
        public bool IsResourceFromGallery
        {
            get
            {
                var resourceName = GetResourceNameFromHyperlink();
                var resource = GetResources().FirstOrDefault(v => v.Name != null && v.Name == resourceName);
                return resource != null;
            }
        }

        /// <summary>
        /// Setting null or whitespace hides the label, which is how Gallery_Click and
        /// ButtonRemove_Click clear the display of the selected item.
        /// </summary>
        public string Specification
        {
            get
            {
                return this.labelSpecification.Text;
            }
            set
            {
                this.labelSpecification.Text = value;
                this.labelSpecification.Visibility = !string.IsNullOrWhiteSpace(value) ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Field labels have their colon removed. Button captions have '&amp;' replaced by '_',
        /// which is the access-key marker in WPF content.
        /// </summary>
        private void Localize()
        {
            this.Title = StiLocalization.Get("Components", "StiRichText");
            this.groupBoxGallery.Header = StiLocalization.Get("Report", "Gallery");
            this.groupBoxDataColumnGallery.Header = StiLocalization.Get("Report", "Gallery");
            this.groupBoxHyperlinkGallery.Header = StiLocalization.Get("Report", "History");
            this.groupBoxFileGallery.Header = StiLocalization.Get("Report", "History");

            this.labelHyperlink.Text = StiLocalization.Get("PropertyMain", "Hyperlink").Replace(":", string.Empty);
            this.labelFile.Text = StiLocalization.Get("Cloud", "labelFileName").Replace(":", string.Empty);
            this.tabItemExpression.Text = StiLocalization.Get("PropertyMain", "Text");
            this.tabItemDataColumn.Text = StiLocalization.Get("PropertyMain", "DataColumn");
            this.tabItemHyperlink.Text = StiLocalization.Get("PropertyMain", "Hyperlink");
            this.tabItemFile.Text = StiLocalization.Get("PropertyMain", "File");

            this.textBlockDropFileHere.Text = StiLocalization.Get("FormDictionaryDesigner", "TextDropFileHere");

            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }

        /// <summary>
        /// Sets the button icons and tab images. On Windows 11 the border of the drop area takes
        /// the current scale thickness.
        /// </summary>
        private void DoScale()
        {
            this.buttonHyperlink.Content = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.Edit());
            this.buttonEditFilePathRun.Content = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.Open());

            StiDesignerWpfImages.InitImage(this.pageExpressionImage, StiDesignerWpfImages.Tasks.RichTextDataColumn());
            StiDesignerWpfImages.InitImage(this.pageDataColumnImage, StiDesignerWpfImages.Tasks.RichTextExpression());
            StiDesignerWpfImages.InitImage(this.pageHyperlinkImage, StiDesignerWpfImages.Tasks.RichTextHyperlink());
            StiDesignerWpfImages.InitImage(this.pageFileImage, StiDesignerWpfImages.Tasks.RichTextFile());
            
            if (StiOSVersion.IsWindows11())
            {
                this.rectDropFileHere.StrokeThickness = StiScale.ScaleThickness;
            }
        }

        /// <summary>
        /// Builds the single Delete and Delete All menu that BuildFileHistory and
        /// BuildHyperlinkHistory attach to their buttons. It must run before those builders.
        /// </summary>
        private void BuildContextMenu()
        {
            this.contextMenuHistory = new StiContextMenu();

            var itemContextMenuDelete = new StiMenuItem
            {
                Header = StiLocalization.Get("Buttons", "Delete"),
            };
            
            itemContextMenuDelete.Click += this.MenuItemDeleteHistory_Click;
            this.contextMenuHistory.Items.Add(itemContextMenuDelete);

            var itemContextMenuDeleteAll = new StiMenuItem
            {
                Header = StiLocalization.Get("Cloud", "ButtonDeleteAll"),
            };

            itemContextMenuDeleteAll.Click += this.MenuItemDeleteAllHistory_Click;
            this.contextMenuHistory.Items.Add(itemContextMenuDeleteAll);
        }

        /// <summary>
        /// Picks the starting tab and content from the component, testing in this order: string
        /// variable, RTF/TXT resource, file hyperlink, any other non-blank URL, data column, and
        /// finally the plain editor. For example, a DataUrl naming a string variable opens the Text
        /// tab with that variable's text, and sets isVariableGalleryActivated, even though DataUrl
        /// is not empty.
        /// </summary>
        private void BuildComponentOptions()
        {
            // Must run before the checks below, because IsVariableFromGallery and
            // IsResourceFromGallery parse this text box.
            this.textBoxHyperlink.Text = StiExpressionPacker.PackExpression(this.richText.DataUrl.Value, this.richText.Report.Designer, true);

            if (this.IsVariableFromGallery)
            {
                this.tabControl.SelectedItem = this.pageExpression;
                this.Specification = this.GetVariableNameFromHyperlink();               
                this.richTextEditorControl.Text = this.GetVariableString();
                this.isVariableGalleryActivated = true;                
            }
            else if (this.IsResourceFromGallery)
            {
                this.tabControl.SelectedItem = this.pageExpression;
                this.Specification = this.GetResourceNameFromHyperlink();
                this.richTextEditorControl.Text = this.GetResourceString();
                this.isResourceGalleryActivated = true;                
            }
            else
            {
                // A non-null result means DataUrl is in file form, so the File tab is chosen and
                // its preview is loaded.
                var filePath = StiHyperlinkProcessor.GetFileNameFromHyperlink(richText.DataUrl.Value);
                if (filePath != null)
                {
                    this.textBoxFile.Text = filePath;
                    this.tabControl.SelectedItem = this.pageFile;
                    this.TryLoadRtfFromFile();
                    this.textBoxFile.Focus();
                }
                else if (!string.IsNullOrWhiteSpace(richText.DataUrl.Value))
                {
                    this.tabControl.SelectedItem = this.pageHyperlink;
                    this.TryLoadRtfFromHyperlink();
                    this.textBoxHyperlink.Focus();
                }
                else if (!string.IsNullOrEmpty(richText.DataColumn))
                {
                    this.tabControl.SelectedItem = this.pageDataColumn;
                    this.treeViewDataColumn.Focus();
                }
                else
                {
                    this.richTextEditorControl.Focus();
                }
            }
        }

        /// <summary>
        /// Returns a new list of RTF and TXT resources that have content. BuildGallery and
        /// IsResourceFromGallery read it.
        /// </summary>
        private List<StiResource> GetResources()
        {
            return this.report.Dictionary.Resources.ToList().Where(v => (v.Type == StiResourceType.Rtf || v.Type == StiResourceType.Txt) && v.Content != null).ToList();
        }

        /// <summary>
        /// Only variables whose value object is a string can be shown or matched.
        /// </summary>
        private List<StiVariable> GetVariables()
        {
            return this.report.Dictionary.Variables.ToList().Where(v => v.ValueObject is string).ToList();
        }

        /// <summary>
        /// Resolves the text in the hyperlink text box, not a variable object. Callers must put the
        /// variable hyperlink into that box first, as Gallery_Click and BuildComponentOptions do.
        /// </summary>
        private string GetVariableString()
        {
            return StiHyperlinkProcessor.GetString(this.report, this.textBoxHyperlink.Text);
        }

        private string GetResourceString()
        {
            return StiHyperlinkProcessor.GetString(this.report, this.textBoxHyperlink.Text);
        }

        /// <summary>
        /// Reads column values through the dictionary. It returns the first string, or the first
        /// byte array that holds RTF converted to a string, and skips other values. It returns null
        /// when none match. Unlike IsRtfColumn, a leading non-matching value does not stop the
        /// search.
        /// </summary>
        private string GetColumnString(StiDataColumn column)
        {
            var columnPath = column.GetColumnPath();
            var columnValues = StiDataColumn.GetDataListFromDataColumn(this.report.Dictionary, columnPath, 3);

            foreach (var value in columnValues)
            {
                if (value is string)
                {
                    return value as string;
                }

                if (value is byte[] && StiRtfHelper.IsRtfBytes(value as byte[]))
                {
                    return StiBytesToStringConverter.ConvertBytesToString(value as byte[]);
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the variable name encoded in the current hyperlink text, used to match gallery
        /// buttons and dictionary variables.
        /// </summary>
        private string GetVariableNameFromHyperlink()
        {
            return StiHyperlinkProcessor.GetVariableNameFromHyperlink(this.textBoxHyperlink.Text);
        }

        /// <summary>
        /// Returns the resource name encoded in the current hyperlink text, used to match gallery
        /// buttons and dictionary resources.
        /// </summary>
        private string GetResourceNameFromHyperlink()
        {
            return StiHyperlinkProcessor.GetResourceNameFromHyperlink(this.textBoxHyperlink.Text);
        }

        /// <summary>
        /// Looks up the icon by name built from the type text, so "Rtf" becomes "ResourceRtf". Each
        /// icon gets a margin of 2.
        /// </summary>
        private Image GetImage(string textType)
        {
            var image = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Resource32.GetByName("Resource" + textType));
            image.Margin = new Thickness(2);

            return image;
        }

        /// <summary>
        /// Fills the main gallery with string variables, then RTF/TXT resources, then RTF data
        /// columns. The group box visibility is set at once and depends only on variables and
        /// resources.
        /// </summary>
        private void BuildGallery()
        {
            var variables = this.GetVariables();
            var resources = this.GetResources();

            this.groupBoxGallery.Visibility = variables.Any() || resources.Any() ? Visibility.Visible : Visibility.Collapsed;
            this.wrapPanelGallery.Children.Clear();

            // The names are read before the deferred callback, so the checked state matches the
            // hyperlink at the moment the build starts.
            var variableName = this.GetVariableNameFromHyperlink();
            var resourceName = this.GetResourceNameFromHyperlink();

            // Buttons are created in a BeginInvoke callback, after the current dispatcher work
            // such as loading the window. Each item has its own try/catch, so one failing item is
            // skipped without stopping the rest.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                foreach (var variable in variables)
                {
                    try
                    {
                        // The value is already known to be a string here. The RTF test only picks
                        // between the Rtf and Txt icons.
                        var textRtf = variable.ValueObject is string && StiRtfHelper.IsRtfText(variable.ValueObject as string) ? "Rtf" : "Txt";
                        
                        var button = this.CreateGalleryButton(variable.Name, this.GetImage(textRtf), variable); 
                        // Only the button whose name equals the variable in the hyperlink starts
                        // checked. Column buttons never start checked.
                        button.IsChecked = variableName == variable.Name;
                        button.Click += this.Gallery_Click;
                        button.MouseDoubleClick += this.ButonOk_Click;
                        button.ToolTip = string.Format("{0}: {1}", StiLocalization.Get("PropertyMain", "Variable"), variable.Name);
                        this.wrapPanelGallery.Children.Add(button);
                    }
                    catch
                    {
                    }
                }

                foreach (var resource in resources)
                {
                    try
                    {
                        var button = this.CreateGalleryButton(resource.Name, this.GetImage(resource.Type.ToString()), resource); 
                        button.IsChecked = resourceName == resource.Name;
                        button.Click += this.Gallery_Click;
                        button.MouseDoubleClick += this.ButonOk_Click;
                        button.ToolTip = string.Format("{0}: {1}", StiLocalization.Get("PropertyMain", "Resource"), resource.Name);
                        this.wrapPanelGallery.Children.Add(button);
                    }
                    catch
                    {
                    }
                }
                
                // The finally block makes sure that, when the option is on, the dictionary is
                // disconnected even if reading columns throws.
                try
                {
                    var columns = this.GetColumns();

                    // Distinct data sources are passed so each one is named once in the connect
                    // call.
                    var dataSources = columns.Select(c => c.DataSource).Distinct().ToList();
                    if (StiOptions.Designer.Editors.AllowConnectToDataInGallery)
                    {
                        this.designerControl.Report.Dictionary.TryConnect(true, dataSources);
                    }

                    foreach (var column in columns)
                    {
                        try
                        {
                            // A column is listed only when its first non-null sampled value is
                            // RTF, as decided by IsRtfColumn.
                            if (!this.IsRtfColumn(column))
                                continue;

                            var columnPath = column.GetColumnPath();

                            // The Tag is the column object itself. Gallery_Click uses the Tag type
                            // to tell columns from variables and resources.
                            var button = this.CreateGalleryButton(columnPath, this.GetImage("Rtf"), column);
                            button.Click += this.Gallery_Click;
                            button.MouseDoubleClick += this.ButonOk_Click;
                            button.ToolTip = string.Format("{0}: {1}", StiLocalization.Get("PropertyMain", "DataColumn"), columnPath);
                            this.wrapPanelGallery.Children.Add(button);
                        }
                        catch
                        {
                        }
                    }
                }
                finally
                {
                    if (StiOptions.Designer.Editors.AllowConnectToDataInGallery)
                    {
                        this.report.Dictionary.TryDisconnect();
                    }
                }
            }));
        }

        /// <summary>
        /// Loads the settings store before setting the two history keys, then saves. Both lists are
        /// stored as JSON strings under the window's Name.
        /// </summary>
        private void SaveSettings()
        {
            StiSettings.Load();
            StiSettings.Set(Name, "RtfFileHistory", this.ListToString(this.fileHistoryList));
            StiSettings.Set(Name, "RtfHyperlinkHistory", this.ListToString(this.hyperlinkHistoryList));
            StiSettings.Save();

            StiWindowHelper.SaveStateWindow(this, new Size(706, 450));
        }

        /// <summary>
        /// Every gallery and history button is created here. Click handlers read the selected item
        /// from Tag, and the button shows Text.
        /// </summary>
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
        /// Produces an indented JSON array. StringToList reads it back.
        /// </summary>
        private string ListToString(List<string> list)
        {
            return JsonConvert.SerializeObject(list, Formatting.Indented, StiJsonHelper.DefaultSerializerSettings);
        }        

        /// <summary>
        /// Returns a new list with only the paths that exist on disk now, in their original order.
        /// </summary>
        private List<string> CheckPathFiles(List<string> list)
        {
            var goodsFiles = new List<string>();
            foreach(var item in list)
            {
                if (File.Exists(item))
                {
                    goodsFiles.Add(item);
                }
            }
            return goodsFiles;
        }

        /// <summary>
        /// A null setting, meaning nothing stored yet, gives an empty list. Otherwise the JSON
        /// array is read into the list.
        /// </summary>
        private List<string> StringToList(string str)
        {
            var list = new List<string>();
            if (str != null)
            {
                JsonConvert.PopulateObject(str, list);
            }
            return list;
        }

        /// <summary>
        /// Unchecks every gallery button except the sender. A null sender, or a sender that is not
        /// in the panel, leaves all of them unchecked.
        /// </summary>
        private void ResetGallery(object sender = null)
        {
            this.wrapPanelGallery.Children.Cast<Control>()
                .Where(c =>
                {
                    return c is GalleryToggleButton && c != (Control)sender;
                })
                .Cast<GalleryToggleButton>().ToList()
                .ForEach(c => c.IsChecked = false);
        }

        /// <summary>
        /// Clears the label and all three flags, unchecks the other buttons, and then, only if the
        /// clicked button is checked, applies the item in its Tag. If the button ends up unchecked,
        /// nothing stays selected.
        /// </summary>
        private void Gallery_Click(object sender, RoutedEventArgs e)
        {
            this.Specification = null;
            isResourceGalleryActivated = false;
            isVariableGalleryActivated = false;
            isColumnGalleryActivated = false;

            this.ResetGallery(sender);

            var button = sender as GalleryToggleButton;
            if (button != null && button.IsChecked.GetValueOrDefault())
            {
                var resource = button.Tag as StiResource;
                if (resource != null)
                {
                    // The resource hyperlink is written into the text box before GetResourceString
                    // runs, because that method resolves the text box contents.
                    this.textBoxHyperlink.Text = StiHyperlinkProcessor.CreateResourceName(resource.Name);
                    this.Specification = resource.Name;
                    isResourceGalleryActivated = true;

                    this.richTextEditorControl.Text = this.GetResourceString();
                }

                var variable = button.Tag as StiVariable;
                if (variable != null)
                {
                    // Same order as for resources: the hyperlink text must be in place before
                    // GetVariableString reads it.
                    this.textBoxHyperlink.Text = StiHyperlinkProcessor.CreateVariableName(variable.Name);
                    this.Specification = variable.Name;
                    isVariableGalleryActivated = true;

                    this.richTextEditorControl.Text = this.GetVariableString();
                }

                var column = button.Tag as StiDataColumn;
                if (column != null)
                {
                    // The path is saved for ButonOk_Click. The matching tree node is selected so
                    // the Data Column tab shows the same column.
                    this.dataColumn = column.GetColumnPath();
                    StiTreeViewHelper.SelectNode(this.dataColumn, this.treeViewDataColumn.Items, this.report);

                    this.Specification = column.GetColumnPath();
                    isColumnGalleryActivated = true;

                    this.richTextEditorControl.Text = this.GetColumnString(column);
                }

            }
        }
        #region DataColumns

        /// <summary>
        /// Fills the Data Column tab's gallery with RTF columns and checks the one matching the
        /// current tree selection.
        /// </summary>
        private void BuildDataColumnGallery()
        {
            var columns = new List<StiDataColumn>();
            var currentColumn = string.Empty;
            
            // The column list and the current column are taken synchronously. The deferred
            // callback below connects to data while it reads the column values.
            columns = this.GetColumns();

            this.wrapPanelDataColumnGallery.Children.Clear();
            // Reads the tree selection, so BuildDataColumn must already have built and preselected
            // the tree.
            currentColumn = this.GetCurrentDataColumn();

            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                var count = 0;
                try
                {
                    var dataSources = columns.Select(c => c.DataSource).Distinct().ToList();
                    if (StiOptions.Designer.Editors.AllowConnectToDataInGallery)
                    {
                        this.report.Dictionary.TryConnect(true, dataSources);
                    }

                    foreach (var column in columns)
                    {
                        if (this.IsRtfColumn(column))
                        {
                            var columnPath = column.GetColumnPath();

                            // Here the Tag is the path string, not the column object, because
                            // DataColumnGallery_Click reads it as a string.
                            var button = this.CreateGalleryButton(columnPath, this.GetImage("Rtf"), columnPath);                        
                            button.IsChecked = columnPath == currentColumn;
                            button.Click += this.DataColumnGallery_Click;
                            button.MouseDoubleClick += this.ButonOk_Click;
                            button.ToolTip = columnPath;

                            this.wrapPanelDataColumnGallery.Children.Add(button);
                            count++;
                        }
                    }
                }
                finally
                {
                    if (StiOptions.Designer.Editors.AllowConnectToDataInGallery)
                    {
                        this.report.Dictionary.TryDisconnect();
                    }
                }
                // The box appears only if at least one RTF column was added. This runs after the
                // finally block, so the dictionary is already disconnected.
                this.groupBoxDataColumnGallery.Visibility = count > 0 ? Visibility.Visible : Visibility.Collapsed;
            }));
        }

        /// <summary>
        /// The first non-null value decides the result: a byte array or a string is tested for RTF.
        /// Values of other types are skipped. If no value decides, the result is false. For
        /// example, with a null followed by an RTF string, the null is skipped and the result is
        /// true.
        /// </summary>
        private bool IsRtfColumn(StiDataColumn column)
        {
            var columnPath = column.GetColumnPath();
            var columnValues = StiDataColumn.GetDataListFromDataColumn(this.report.Dictionary, columnPath, 3);

            foreach (var value in columnValues)
            {
                if (value != null)
                {
                    if (value is byte[])
                    {
                        return StiRtfHelper.IsRtfBytes(value as byte[]);
                    }

                    if (value is string)
                    {
                        return StiRtfHelper.IsRtfText(value as string);
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Only byte-array and string columns from all data sources can hold RTF, so these are the
        /// candidates for both galleries.
        /// </summary>
        private List<StiDataColumn> GetColumns()
        {
            var columns = this.report.Dictionary.DataSources.ToList().SelectMany(d => d.Columns.ToList());
            return columns.Where(c => c.Type == typeof(byte[]) || c.Type == typeof(string)).ToList();
        }

        /// <summary>
        /// Converts the tree's selected node to a column path through the data builder.
        /// </summary>
        private string GetCurrentDataColumn()
        {
            return StiCloudDataBuilderEx.GetColumnPathFromNode(this.treeViewDataColumn.SelectedItem as StiTreeViewItem);
        }

        /// <summary>
        /// Unchecks the other buttons and selects the tree node for the clicked path. It changes
        /// neither the editor text nor the gallery flags, so OK on the Data Column tab takes the
        /// value from the tree.
        /// </summary>
        private void DataColumnGallery_Click(object sender, RoutedEventArgs e)
        {
            this.wrapPanelDataColumnGallery.Children.Cast<Control>()
                .Where(c =>
                {
                    return c is GalleryToggleButton && c != (Control)sender;
                })
                .Cast<GalleryToggleButton>().ToList()
                .ForEach(c => c.IsChecked = false);

            var button = sender as GalleryToggleButton;
            if (button != null)
            {
                var columnName = button.Tag as string;
                if (columnName != null)
                {
                    StiTreeViewHelper.SelectNode(columnName, this.treeViewDataColumn.Items, this.report);
                }
            }
        }

        /// <summary>
        /// Builds the data column tree and passes the component's current DataColumn so that column
        /// can be preselected.
        /// </summary>
        private void BuildDataColumn()
        {
            this.dataBuilder.BuildTreeView(this.report, this.treeViewDataColumn, richText.DataColumn);
        }

        #endregion

        #region Files
        /// <summary>
        /// Shows one button per remembered file. Visibility is set at once from the list count, and
        /// the buttons are added in a deferred callback.
        /// </summary>
        private void BuildFileHistory()
        {
            this.groupBoxFileGallery.Visibility = this.fileHistoryList.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
            this.wrapPanelFileGallery.Children.Clear();

            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                foreach (var fileHistory in this.fileHistoryList)
                {
                    // The button shows only the file name. The full path goes into Tag and the
                    // tooltip.
                    string fileName = System.IO.Path.GetFileName(fileHistory);

                    // The icon depends on the file's first bytes, so every history file is opened
                    // each time the history is built.
                    var textRtf = IsRtfFile(fileHistory) ? "Rtf" : "Txt";
                    
                    var button = this.CreateGalleryButton(fileName, this.GetImage(textRtf), fileHistory);
                    button.IsChecked = this.textBoxFile.Text == fileName;
                    button.Click += FileHistory_Click;
                    button.MouseDoubleClick += this.ButonOk_Click;
                    button.ContextMenu = this.contextMenuHistory;
                    button.ToolTip = fileHistory;
                    this.wrapPanelFileGallery.Children.Add(button);
                }
            }));
        }

        /// <summary>
        /// Reads at most six header bytes, and any open or read error gives false. A shorter file
        /// leaves the remaining buffer bytes at zero before the RTF check.
        /// </summary>
        private bool IsRtfFile(string fileName)
        {
            var buffer = new byte[6];
            try
            {
                using (var reader = new BinaryReader(new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                {
                    reader.Read(buffer, 0, 6);
                }
            }
            catch
            {
                return false;
            }

            return StiRtfHelper.IsRtfBytes(buffer);            
        }

        /// <summary>
        /// Unchecks every history button, including the clicked one. It then puts the stored path
        /// into the file box and reloads the preview.
        /// </summary>
        private void FileHistory_Click(object sender, EventArgs e)
        {
            this.wrapPanelFileGallery.Children.Cast<Control>()
                .Where(c =>
                {
                    return c is GalleryToggleButton;
                })
                .Cast<GalleryToggleButton>().ToList()
                .ForEach(c => c.IsChecked = false);

            var button = sender as GalleryToggleButton;
            if (button != null)
            {
                var filePath = button.Tag as string;
                if (filePath != null)
                {
                    this.textBoxFile.Text = filePath;
                    this.TryLoadRtfFromFile();
                }
            }
        }

        /// <summary>
        /// Blank paths are ignored, and an exact, case-sensitive duplicate is not added again. New
        /// paths go to the end of the list.
        /// </summary>
        private void AddToFileHistory(string file)
        {
            if (string.IsNullOrWhiteSpace(file))
                return;

            if (this.fileHistoryList.All(f => f != file))
            {
                this.fileHistoryList.Add(file);
            }
        }

        /// <summary>
        /// Removes the first exact match. A null path does nothing.
        /// </summary>
        private void RemoveFileFromHistory(string file)
        {
            if (file == null)
                return;
            
            this.fileHistoryList.Remove(file);
        }

        /// <summary>
        /// The preview is hidden first, so a blank path, a missing file or any read or load error
        /// leaves it hidden. The file text is turned into bytes with Encoding.Default and loaded as
        /// RTF or plain text, depending on its content.
        /// </summary>
        private void TryLoadRtfFromFile()
        {
            this.textFilePreview.Visibility = Visibility.Collapsed;

            try
            {
                if (string.IsNullOrWhiteSpace(this.textBoxFile.Text))
                    return;

                if (!File.Exists(this.textBoxFile.Text))
                    return;

                var text = File.ReadAllText(this.textBoxFile.Text);
                
                using (var stream = new MemoryStream(Encoding.Default.GetBytes(text)))
                {
                    if (StiRtfHelper.IsRtfText(text))
                    {
                        this.textFilePreview.Selection.Load(stream, System.Windows.DataFormats.Rtf);
                    }
                    else
                    {
                        this.textFilePreview.Selection.Load(stream, System.Windows.DataFormats.Text);
                    }
                }

                this.textFilePreview.Visibility = Visibility.Visible;
            }
            catch
            {
                this.textFilePreview.Visibility = Visibility.Collapsed;
            }
        }

        #endregion

        #region Hyperlink
        /// <summary>
        /// Shows one button per remembered hyperlink, all with the Rtf icon. The label is the last
        /// path segment and the full hyperlink is in Tag and the tooltip.
        /// </summary>
        private void BuildHyperlinkHistory()
        {
            this.groupBoxHyperlinkGallery.Visibility = this.hyperlinkHistoryList.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
            this.wrapPanelHyperlinkGallery.Children.Clear();

            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                foreach (var fileHistory in this.hyperlinkHistoryList)
                {
                    string fileName = System.IO.Path.GetFileName(fileHistory);

                    var button = this.CreateGalleryButton(fileName, this.GetImage("Rtf"), fileHistory);
                    button.IsChecked = this.textBoxHyperlink.Text == fileName;
                    button.Click += HyperlinkHistoryClick;
                    button.MouseDoubleClick += this.ButonOk_Click;
                    button.ContextMenu = this.contextMenuHistory;
                    button.ToolTip = fileHistory;
                    this.wrapPanelHyperlinkGallery.Children.Add(button);
                }
            }));
        }

        /// <summary>
        /// A blank hyperlink returns at once. The load is deferred so that a tab change made just
        /// before, as in BuildComponentOptions, has taken effect. Inside the callback nothing
        /// happens unless the Hyperlink tab is selected by then.
        /// </summary>
        private void TryLoadRtfFromHyperlink()
        {
            if (string.IsNullOrWhiteSpace(this.textBoxHyperlink.Text))
                return;

            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                try
                {
                    if (this.tabControl.SelectedItem != this.pageHyperlink)
                        return;

                    if (string.IsNullOrWhiteSpace(this.textBoxHyperlink.Text))
                    {
                        this.textHyperlinkPreview.Visibility = Visibility.Collapsed;
                        return;
                    }

                    // Resolves the hyperlink to text through the report. An empty result, or any
                    // exception below, hides the preview.
                    var text = StiHyperlinkProcessor.GetString(this.report, this.textBoxHyperlink.Text);

                    if (string.IsNullOrWhiteSpace(text))
                    {
                        this.textHyperlinkPreview.Visibility = Visibility.Collapsed;
                        return;
                    }

                    using (var stream = new MemoryStream(Encoding.Default.GetBytes(text)))
                    {
                        if (StiRtfHelper.IsRtfText(text))
                        {
                            this.textHyperlinkPreview.Selection.Load(stream, System.Windows.DataFormats.Rtf);
                        }
                        else
                        {
                            this.textHyperlinkPreview.Selection.Load(stream, System.Windows.DataFormats.Text);
                        }
                    }

                    this.textHyperlinkPreview.Visibility = Visibility.Visible;
                }
                catch
                {
                    this.textHyperlinkPreview.Visibility = Visibility.Collapsed;
                }
            }));
        }

        /// <summary>
        /// Works like FileHistory_Click: it clears all checks, copies the stored hyperlink into the
        /// text box and refreshes the preview.
        /// </summary>
        private void HyperlinkHistoryClick(object sender, EventArgs e)
        {
            this.wrapPanelHyperlinkGallery.Children.Cast<Control>()
                .Where(c =>
                {
                    return c is GalleryToggleButton;
                })
                .Cast<GalleryToggleButton>().ToList()
                .ForEach(c => c.IsChecked = false);

            var button = sender as GalleryToggleButton;
            if (button != null)
            {
                var filePath = button.Tag as string;
                if (filePath != null)
                {
                    this.textBoxHyperlink.Text = filePath;
                    TryLoadRtfFromHyperlink();
                }
            }
        }

        /// <summary>
        /// Blank and resource hyperlinks are not remembered, and an exact duplicate is not added
        /// again.
        /// </summary>
        private void AddToHyperlinkHistory(string hyperlink)
        {
            if (string.IsNullOrWhiteSpace(hyperlink))
                return;

            if (StiHyperlinkProcessor.IsResourceHyperlink(hyperlink))
                return;

            if (this.hyperlinkHistoryList.All(f => f != hyperlink))
            {
                this.hyperlinkHistoryList.Add(hyperlink);
            }
        }

        /// <summary>
        /// Removes the first exact match. A null hyperlink does nothing.
        /// </summary>
        private void RemoveHyperlinkFromHistory(string hyperlink)
        {
            if (hyperlink == null)
                return;

            this.hyperlinkHistoryList.Remove(hyperlink);
        }

        #endregion

        /// <summary>
        /// Clears the gallery selection, the label and all flags, and empties the editor. OK on the
        /// Text tab then stores empty rich text.
        /// </summary>
        private void ButtonRemove_Click(object sender, RoutedEventArgs e)
        {
            this.ResetGallery(sender);
            this.Specification = null;

            isResourceGalleryActivated = false;
            isVariableGalleryActivated = false;
            isColumnGalleryActivated = false;

            this.richTextEditorControl.Text = string.Empty;
        }

        /// <summary>
        /// Finds the panel of the right-clicked button and clears that panel and its whole list.
        /// The list is written to settings when the window closes.
        /// </summary>
        private void MenuItemDeleteAllHistory_Click(object sender, RoutedEventArgs e)
        {
            var menuItem = sender as StiMenuItem;
            if (menuItem == null)
                return;

            var parent = menuItem.Parent as StiContextMenu;
            if (parent == null)
                return;

            var button = parent.PlacementTarget as GalleryToggleButton;
            if (button == null)
                return;

            if (button.Parent == this.wrapPanelFileGallery)
            {
                this.wrapPanelFileGallery.Children.Clear();

                this.fileHistoryList.Clear();
            }

            if (button.Parent == this.wrapPanelHyperlinkGallery)
            {
                this.wrapPanelHyperlinkGallery.Children.Clear();
                this.hyperlinkHistoryList.Clear();
            }
        }

        /// <summary>
        /// Removes only the right-clicked entry, hides its group box when the panel is empty, and
        /// saves the settings at once.
        /// </summary>
        private void MenuItemDeleteHistory_Click(object sender, RoutedEventArgs e)
        {
            var menuItem = sender as StiMenuItem;
            if (menuItem == null)
                return;

            var parent = menuItem.Parent as StiContextMenu;
            if (parent == null)
                return;

            var button = parent.PlacementTarget as GalleryToggleButton;
            if (button == null)
                return;

            var value = button.Tag as string;
            if (value == null)
                return;

            if (button.Parent == this.wrapPanelFileGallery)
            {
                this.RemoveFileFromHistory(value);
                this.wrapPanelFileGallery.Children.Remove(button);

                this.groupBoxFileGallery.Visibility = this.wrapPanelFileGallery.Children.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
            }
            else if (button.Parent == this.wrapPanelHyperlinkGallery)
            {
                this.RemoveHyperlinkFromHistory(value);
                this.wrapPanelHyperlinkGallery.Children.Remove(button);

                this.groupBoxHyperlinkGallery.Visibility = this.wrapPanelHyperlinkGallery.Children.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
            }

            this.SaveSettings();
        }
        
        /// <summary>
        /// Packs the current hyperlink into expression form for the shared text editor dialog. The
        /// result comes back in EditHyperlink_Closed.
        /// </summary>
        private void ButtonHyperlink_Click(object sender, EventArgs e)
        {
            var hyperlink = StiExpressionPacker.PackExpression(this.textBoxHyperlink.Text, this.report.Designer, false);
            StiModalDialogLauncher.RunTextEditorWindow(this.designerControl, this.report, hyperlink, StiCodeEditorMode.EditorExpression, null, this.EditHyperlink_Closed, null, null);
        }

        /// <summary>
        /// Runs when the expression dialog closes. On acceptance the edited text is unpacked back
        /// into the text box and the preview is refreshed; otherwise nothing changes.
        /// </summary>
        private void EditHyperlink_Closed(object sender, EventArgs e)
        {
            var formTextEditor = (StiCloudTextEditorWindow)sender;
            if (formTextEditor.ResDialogResult)
            {
                this.textBoxHyperlink.Text = StiExpressionPacker.UnPackExpression(formTextEditor.TextValue, this.report.Designer, false);
                this.TryLoadRtfFromHyperlink();
            }
        }

        /// <summary>
        /// Cancelling the dialog or choosing no name leaves the file box and preview unchanged.
        /// </summary>
        private void ButtonEditFilePathRun_Click(object sender, RoutedEventArgs e)
        {
            using (var openFileDialog = new System.Windows.Forms.OpenFileDialog())
            {
                openFileDialog.Filter = StiLocalization.Get("FileFilters", "RtfFiles") + "|" + StiLocalization.Get("FileFilters", "TxtFiles");
                openFileDialog.RestoreDirectory = true;
                if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK && !string.IsNullOrEmpty(openFileDialog.FileName))
                {
                    this.textBoxFile.Text = openFileDialog.FileName;
                    this.TryLoadRtfFromFile();
                }
            }
        }

        /// <summary>
        /// The order matters. The context menu must exist before the history buttons use it. The
        /// tree must be built before BuildComponentOptions focuses it and before
        /// BuildDataColumnGallery reads its selection. BuildComponentOptions must fill the
        /// hyperlink box before BuildGallery checks buttons from it.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.BuildContextMenu();

            this.BuildDataColumn();
            this.BuildComponentOptions();
            this.BuildGallery();
            this.BuildDataColumnGallery();
            this.BuildFileHistory();
            this.BuildHyperlinkHistory();
        }

        /// <summary>
        /// Runs on every close, whether by OK, Cancel or the close button, so both histories and
        /// the window state are always saved.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            StiWindowHelper.SaveStateWindow(this, new Size(850, 528));
            SaveSettings();
        }
        
        /// <summary>
        /// A double-click in the tree behaves like pressing OK.
        /// </summary>
        private void TreeViewDataColumn_OnMouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.ButonOk_Click(sender, new RoutedEventArgs());
        }

        /// <summary>
        /// Records an undo step, marks the report modified and resets the component's source
        /// properties, then writes the one source chosen by the tab and flags. For example, a
        /// resource picked from the gallery on the Text tab sets DataUrl; with no flag set, the
        /// Text tab stores the editor's text instead.
        /// </summary>
        private void ButonOk_Click(object sender, RoutedEventArgs e)
        {
            this.richText.Report.Designer.UndoRedoSave("Text Editor");
            this.richText.Report.IsModified = true;
            this.richText.ResetSourceProperties();
            
            // The unpacked hyperlink is used by both the resource and the variable branches below.
            var hyperlink = StiExpressionPacker.UnPackExpression(this.textBoxHyperlink.Text, this.report.Designer, true);

            if (this.tabControl.SelectedItem == this.pageExpression && isResourceGalleryActivated)
            {
                this.richText.DataUrl.Value = hyperlink;
            }
            else if (this.tabControl.SelectedItem == this.pageExpression && isVariableGalleryActivated)
            {
                this.richText.DataUrl.Value = hyperlink;
            }
            else if (this.tabControl.SelectedItem == this.pageExpression && isColumnGalleryActivated)
            {
                this.richText.DataColumn = this.dataColumn;
            }
            else if (this.tabControl.SelectedItem == this.pageExpression)
            {
                // The editor's RTF is packed and then XML-name-encoded, the reverse of the
                // decoding done in the constructor.
                this.richText.Text.Value = XmlConvert.EncodeName(StiRichText.PackRtf(this.richTextEditorControl.Text));
            }
            else if (this.tabControl.SelectedItem == this.pageDataColumn)
            {
                // Stays empty unless the selected node's Tag is a data column, so choosing the
                // "No" node clears the component's DataColumn.
                var dataColumn = string.Empty;
                if (this.treeViewDataColumn.SelectedItem != null)
                {
                    if (StiTreeViewHelper.GetTextFromNode((StiTreeViewItem)this.treeViewDataColumn.SelectedItem) == StiLocalization.Get("Report", "No"))
                    {
                        dataColumn = string.Empty;
                    }

                    if (((StiTreeViewItem)this.treeViewDataColumn.SelectedItem).Tag is StiDataColumn)
                    {
                        dataColumn = StiCloudDataBuilderEx.GetColumnPathFromNode(this.treeViewDataColumn.SelectedItem as StiTreeViewItem);
                    }
                }
                this.richText.DataColumn = dataColumn;
            }
            else if (this.tabControl.SelectedItem == this.pageFile)
            {
                // Wraps the path in the file hyperlink form recognised by
                // GetFileNameFromHyperlink, and remembers the path in the history.
                this.richText.DataUrl.Value = StiHyperlinkProcessor.CreateFileName(this.textBoxFile.Text);
                this.AddToFileHistory(this.textBoxFile.Text);
            }
            else if (this.tabControl.SelectedItem == this.pageHyperlink)
            {
                // The text is unpacked from expression form before storing. The packed text is
                // what goes into the history.
                this.richText.DataUrl.Value = StiExpressionPacker.UnPackExpression(this.textBoxHyperlink.Text, this.richText.Report.Designer, true);
                this.AddToHyperlinkHistory(this.textBoxHyperlink.Text);
            }

            // Resets the component's cached image and refreshes the designer view when its
            // designer control is a StiDesignerControl.
            this.richText.ResetImage(false);

            if (this.richText.Report.Designer.DesignerControl is StiDesignerControl designerControl)
            {
                StiVisualUpdater.SimpleUpdate(this.richText.Report.Designer.DesignerControl as StiDesignerControl);
            }
            
            // Setting DialogResult closes the window, and that runs Window_Closing.
            this.DialogResult = true;
        }

        /// <summary>
        /// Takes the first dropped file whose lowercase extension is a text type and ignores the
        /// rest. The event is always marked handled.
        /// </summary>
        private void GroupBoxFiles_PreviewDrop(object sender, DragEventArgs e)
        {
            e.Handled = true;

            if (e.Data == null)
                return;

            var files = e.Data.GetData(DataFormats.FileDrop) as string[];

            if (files != null && files.Length > 0)
            {
                foreach (var file in files.Where(f => f != null))
                {
                    // Path.GetExtension includes the leading dot, for example ".rtf".
                    var ext = Path.GetExtension(file).ToLowerInvariant();
                    if (StiResourceTypeHelper.IsTextType(ext))
                    {
                        this.textBoxFile.Text = file;
                        this.TryLoadRtfFromFile();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Shows the copy cursor for any dropped file list, whatever the extensions. The drop
        /// handler filters the extensions.
        /// </summary>
        private void GroupBoxFiles_PreviewDragOver(object sender, DragEventArgs e)
        {
            e.Effects = DragDropEffects.None;
            e.Handled = true;

            if (e.Data == null)
                return;

            var files = e.Data.GetData(DataFormats.FileDrop) as string[];

            if (files != null && files.Length > 0)
            {
                e.Effects = DragDropEffects.Copy;
            }
        }
        #endregion

        #region Class Constructor
        /// <summary>
        /// Stores the designer, report and component and loads the component's text into the
        /// editor. It also reads both histories from settings before the window is shown.
        /// </summary>
        public StiWpfSystemRichTextEditorWindow(StiDesignerControl designerControl, StiReport report, StiRichText richText)
        {
            this.InitializeComponent();

            // In the visual designer, only the XAML is built and nothing else runs.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            // This name is the settings key for both histories and is also used by the
            // window-state helpers.
            this.Name = StiWindowHelper.GetName(this);

            this.HelpUrl = "user-manual/report_internals_rich_text_output_rich_text_editor.htm";
            this.designerControl = designerControl;
            this.richText = richText;
            this.report = report;
            this.richTextEditorControl.Report = report;
            // Reverses what ButonOk_Click stores for the Text tab: first XML-name-decode, then
            // unpack the RTF.
            this.richTextEditorControl.Text = StiRichText.UnpackRtf(XmlConvert.DecodeName(richText.Text.Value));

            this.DoScale();
            this.Localize();

            StiSettings.Load();

            this.fileHistoryList = this.StringToList(StiSettings.GetStr(this.Name, "RtfFileHistory"));
            this.hyperlinkHistoryList = this.StringToList(StiSettings.GetStr(this.Name, "RtfHyperlinkHistory"));
            // Drops remembered files that no longer exist.
            this.fileHistoryList = this.CheckPathFiles(this.fileHistoryList);
            // Keeps every hyperlink that is not an absolute file URI. A file URI is kept only
            // while its local file still exists.
            this.hyperlinkHistoryList = this.hyperlinkHistoryList.Where(h => !Uri.TryCreate(h, UriKind.Absolute, out var uri) || !uri.IsFile || File.Exists(uri.LocalPath)).ToList();

            StiWindowHelper.LoadStateWindow(this, new Size(706, 450), true);
        }
        #endregion
    }
}
