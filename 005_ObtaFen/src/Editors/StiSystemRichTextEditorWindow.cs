/*
 * Lets the user choose where a rich text report component gets its content: typed text, a data
 * column, a hyperlink or a file. The constructor shows the component's stored text and loads file
 * and hyperlink history from settings. Window_Loaded then builds the context menu, the column
 * tree, the starting tab and the galleries, most of them filled later through the dispatcher.
 * Clicking a gallery item sets one of three flags and the Specification label. ButonOk_Click reads
 * those flags and the selected tab to decide which single source it writes back to the component.
 * History lists are saved when an item is deleted and when the window closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Xml;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Helpers;
using Newtonsoft.Json;
using Stimulsoft.Base.Localization;
using ObtaFen.Dictionary;
using ObtaFen.Helpers;
using ObtaFen.Images;
using ObtaFen.Visuals;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Wpf;
using StiWindowHelper = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper;

namespace ObtaFen.Editors
{
    public partial class StiSystemRichTextEditorWindow : StiWindow
    {
        #region Enums
        /// <summary>
        /// Tab to show after loading. Window_Loaded applies it after BuildComponentOptions, so any
        /// value other than None overrides the tab chosen from the component's current source.
        /// </summary>
        public enum StartTab
        {
            None,
            DataColumn,
            Hyperlink,
            File
        }
        #endregion

        #region Fields
        /// <summary>
        /// Builds the data column tree in BuildDataColumn.
        /// </summary>
        private StiCloudDataBuilderEx dataBuilder = new StiCloudDataBuilderEx();

        private StartTab startTab;
        private StiDesignerControl designerControl;
        private StiReport report;
        private StiRichText richText;
        /// <summary>
        /// Both history lists are kept in settings as JSON arrays under this window's name. File
        /// history is pruned of missing files on construction, and both lists grow when OK is
        /// pressed on their tab.
        /// </summary>
        private List<string> fileHistoryList;
        private List<string> hyperlinkHistoryList;
        /// <summary>
        /// These three flags record which kind of Text gallery item last filled the editor.
        /// ButonOk_Click checks them in the order resource, variable, column. Gallery_Click and
        /// ButtonRemove_Click clear all three before any is set again, so at most one is true.
        /// </summary>
        private bool isVariableGalleryActivated;
        private bool isResourceGalleryActivated;
        private bool isColumnGalleryActivated;
        /// <summary>
        /// Column path taken from a column button in the Text gallery; it is written to the
        /// component only while isColumnGalleryActivated is set.
        /// </summary>
        private string dataColumn;
        /// <summary>
        /// One menu shared by every file and hyperlink history button; the delete handlers find the
        /// clicked button through the menu's PlacementTarget.
        /// </summary>
        private StiContextMenu contextMenuHistory;
        #endregion

        #region Constructors
        public StiSystemRichTextEditorWindow(StiDesignerControl designerControl, StiReport report, StiRichText richText, StartTab startTab = StartTab.None)
        {
            this.InitializeComponent();

            // When hosted in a XAML designer, the constructor stops here, before any report,
            // component or settings access.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.startTab = startTab;
            this.Icon = StiDesignerIconHelper.Get();
            this.Name = StiWindowHelper.GetName(this);

            this.HelpUrl = StiHelpProvider.Report.RichTextOutputEditor;
            this.designerControl = designerControl;
            this.richText = richText;
            this.report = report;

            this.richTextEditorControl.Report = report;
            // Decoding the XML name and unpacking mirror the PackRtf and EncodeName pair that
            // ButonOk_Click applies when saving from the Text tab.
            this.richTextEditorControl.Text = StiRichText.UnpackRtf(XmlConvert.DecodeName(richText.Text.Value));   //do not use richText.RichText.Text

            DoScaling();
            Localize();

            #region Load file and hyperlink history list
            // The settings store is loaded before the two history entries are read; a missing
            // entry gives an empty list through StringToList.
            StiSettings.Load();
            this.fileHistoryList = StringToList(StiSettings.GetStr(this.Name, "RtfFileHistory"));
            this.hyperlinkHistoryList = StringToList(StiSettings.GetStr(this.Name, "RtfHyperlinkHistory"));

            //check file existed
            this.fileHistoryList = CheckPathFiles(this.fileHistoryList);
            // Hyperlink history may hold web links, so only entries that are local files which no
            // longer exist are dropped.
            this.hyperlinkHistoryList = this.hyperlinkHistoryList.Where(h => !Uri.TryCreate(h, UriKind.Absolute, out var uri) || !uri.IsFile || File.Exists(uri.LocalPath)).ToList();
            #endregion

            // Restores the window state that SaveSettings stores, passing the same 706 by 450
            // size.
            StiWindowHelper.LoadStateWindow(this, new System.Drawing.Size(706, 450), true);
        }
        #endregion

        #region Properties
        /// <summary>
        /// True when the hyperlink box currently names a variable whose value is a string. The name
        /// is read from the box each time, so the result follows whatever text the box holds at
        /// that moment.
        /// </summary>
        public bool IsVariableFromGallery
        {
            get
            {
                var variableName = GetVariableNameFromHyperlink();
                return GetVariables().FirstOrDefault(v => v.Name != null && v.Name == variableName) != null;
            }
        }

        /// <summary>
        /// True when the hyperlink box names a resource of type Rtf or Txt that has content, using
        /// the same filter as the gallery.
        /// </summary>
        public bool IsResourceFromGallery
        {
            get
            {
                var resourceName = GetResourceNameFromHyperlink();
                return GetResources().FirstOrDefault(v => v.Name != null && v.Name == resourceName) != null;
            }
        }

        /// <summary>
        /// Shows which gallery item supplied the editor content; a null, empty or whitespace value
        /// collapses the label.
        /// </summary>
        public string Specification
        {
            get
            {
                return labelSpecification.Text;
            }
            set
            {
                this.labelSpecification.Text = value;
                this.labelSpecification.Visibility = !string.IsNullOrWhiteSpace(value) ? Visibility.Visible : Visibility.Collapsed;
            }
        }
        #endregion

        #region Methods
        private void Localize()
        {
            this.Title = StiLocalization.Get("Components", "StiRichText");

            this.groupBoxGallery.Header = StiLocalization.Get("Report", "Gallery");
            this.groupBoxDataColumnGallery.Header = StiLocalization.Get("Report", "Gallery");
            this.groupBoxHyperlinkGallery.Header = StiLocalization.Get("Report", "History");
            this.groupBoxFileGallery.Header = StiLocalization.Get("Report", "History");

            this.labelHyperlink.Text = StiLocalization.Get("PropertyMain", "Hyperlink").Replace(":", "");
            this.labelFile.Text = StiLocalization.Get("Cloud", "labelFileName").Replace(":", "");

            this.tabItemExpression.Text = StiLocalization.Get("PropertyMain", "Text");
            this.tabItemDataColumn.Text = StiLocalization.Get("PropertyMain", "DataColumn");
            this.tabItemHyperlink.Text = StiLocalization.Get("PropertyMain", "URL");
            this.tabItemFile.Text = StiLocalization.Get("PropertyMain", "File");

            this.textBlockDropFileHere.Text = StiLocalization.Get("FormDictionaryDesigner", "TextDropFileHere");

            // Localized captions mark access keys with an ampersand, while WPF content uses an
            // underscore for the same purpose.
            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }

        /// <summary>
        /// Sets the images of the two buttons and the four tab pages.
        /// </summary>
        private void DoScaling()
        {
            this.buttonEditFilePathRun.Content = StiControlsWpfImages.Actions.OpenFile().ToImage();
            this.buttonHyperlink.Content = StiControlsWpfImages.Actions.Edit().ToImage();

            StiControlsWpfImages.InitImage(StiDesignerWpfImages.Tasks.RichTextDataColumn(), this.pageDataColumnImage);
            StiControlsWpfImages.InitImage(StiDesignerWpfImages.Tasks.RichTextExpression(), this.pageExpressionImage);
            StiControlsWpfImages.InitImage(StiDesignerWpfImages.Tasks.RichTextHyperlink(), this.pageHyperlinkImage);
            StiControlsWpfImages.InitImage(StiDesignerWpfImages.Tasks.RichTextFile(), this.pageFileImage);
        }

        /// <summary>
        /// Must run before BuildFileHistory and BuildHyperlinkHistory, whose buttons take
        /// contextMenuHistory as their menu; Window_Loaded keeps this order.
        /// </summary>
        private void BuildContextMenu()
        {
            this.contextMenuHistory = new StiContextMenu();

            var menuItem = new StiMenuItem
            {
                Header = StiLocalization.Get("Buttons", "Delete")
            };
            menuItem.Click += this.MenuItemDeleteHistory_Click;
            this.contextMenuHistory.Items.Add(menuItem);

            var menuItemDeleteAll = new StiMenuItem
            {
                Header = StiLocalization.Get("Cloud", "ButtonDeleteAll")
            };
            menuItemDeleteAll.Click += this.MenuItemDeleteAllHistory_Click;
            this.contextMenuHistory.Items.Add(menuItemDeleteAll);
        }

        /// <summary>
        /// Picks the starting tab from the component's current source, checking in turn: a string
        /// variable named in DataUrl, a text resource named in DataUrl, a file hyperlink, any other
        /// non-blank DataUrl, then DataColumn. With none of these, only the editor gets focus. For
        /// example, a DataUrl naming a string variable opens the Text tab with that variable's
        /// value and sets the variable flag.
        /// </summary>
        private void BuildComponentOptions()
        {
            // The box must be filled first, because the gallery checks and GetVariableString or
            // GetResourceString all read names from it.
            this.textBoxHyperlink.Text = StiExpressionPacker.PackExpression(this.richText.DataUrl.Value, this.richText.Report.Designer, true);

            if (this.IsVariableFromGallery)
            {
                this.tabControl.SelectedItem = this.pageExpression;
                this.Specification = GetVariableNameFromHyperlink();
                // Replaces the text loaded in the constructor with the value resolved from the
                // variable link.
                this.richTextEditorControl.Text = GetVariableString();
                this.isVariableGalleryActivated = true;
            }
            else if (this.IsResourceFromGallery)
            {
                this.tabControl.SelectedItem = this.pageExpression;
                this.Specification = GetResourceNameFromHyperlink();
                this.richTextEditorControl.Text = GetResourceString();
                this.isResourceGalleryActivated = true;
            }
            else if (StiHyperlinkProcessor.GetFileNameFromHyperlink(this.richText.DataUrl.Value) != null)
            {
                this.textBoxFile.Text = StiHyperlinkProcessor.GetFileNameFromHyperlink(this.richText.DataUrl.Value);
                this.tabControl.SelectedItem = this.pageFile;
                TryLoadRtfFromFile();

                this.textBoxFile.Focus();
            }
            else if (!string.IsNullOrWhiteSpace(this.richText.DataUrl.Value))
            {
                this.tabControl.SelectedItem = this.pageHyperlink;
                // The preview is fetched later through the dispatcher, and only if the Hyperlink
                // tab is still selected then; selecting it here first meets that condition.
                TryLoadRtfFromHyperlink();

                this.textBoxHyperlink.Focus();
            }
            else if (!string.IsNullOrEmpty(this.richText.DataColumn))
            {
                this.tabControl.SelectedItem = this.pageDataColumn;
                this.treeViewDataColumn.Focus();
            }
            else
            {
                this.richTextEditorControl.Focus();
            }
        }

        /// <summary>
        /// Only Rtf or Txt resources with non-null content qualify. The same list drives the
        /// gallery buttons and IsResourceFromGallery.
        /// </summary>
        private List<StiResource> GetResources()
        {
            return this.report.Dictionary.Resources.ToList().Where(v => (v.Type == StiResourceType.Rtf || v.Type == StiResourceType.Txt) && v.Content != null).ToList();
        }

        /// <summary>
        /// Only variables whose current value is a string are offered, so that the value can be
        /// shown as text or RTF.
        /// </summary>
        private List<StiVariable> GetVariables()
        {
            return this.report.Dictionary.Variables.ToList().Where(v => v.ValueObject is string).ToList();
        }

        /// <summary>
        /// Resolves whatever the hyperlink box holds through StiHyperlinkProcessor, so the box must
        /// already contain the link; Gallery_Click sets it just before calling. GetResourceString
        /// works the same way.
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
        /// Walks the sample values returned for the column path and returns the first string,
        /// whether it is RTF or not, or the first byte array with an RTF header converted to a
        /// string. Null values and other bytes are skipped, and the result is null when nothing
        /// qualifies. For example, samples of null, non-RTF bytes and then "abc" give "abc".
        /// </summary>
        private string GetColumnString(StiDataColumn column)
        {
            var path = column.GetColumnPath();
            var dataList = StiDataColumn.GetDataListFromDataColumn(this.report.Dictionary, path, 3);

            foreach (object obj in dataList)
            {
                if (obj is string)
                    return obj as string;

                else if (obj is byte[] && StiRtfHelper.IsRtfBytes(obj as byte[]))
                    return StiBytesToStringConverter.ConvertBytesToString(obj as byte[]);
            }

            return null;
        }

        private string GetVariableNameFromHyperlink()
        {
            return StiHyperlinkProcessor.GetVariableNameFromHyperlink(this.textBoxHyperlink.Text);
        }

        private string GetResourceNameFromHyperlink()
        {
            return StiHyperlinkProcessor.GetResourceNameFromHyperlink(this.textBoxHyperlink.Text);
        }

        /// <summary>
        /// Callers pass Rtf or Txt; resource types can only be these two after GetResources. The
        /// image name is therefore ResourceRtf or ResourceTxt, at middle size.
        /// </summary>
        private Image GetImage(string textType)
        {
            var image = StiControlsWpfImages.Dictionary.GetByName("Resource" + textType, StiImageSize.Middle).ToImage();
            image.Margin = new Thickness(2);

            return image;
        }

        /// <summary>
        /// Fills the single Text gallery with string variables, text resources and RTF data
        /// columns. The selected variable and resource names are read before the deferred work, so
        /// the checked state matches the hyperlink box as it is when this method runs.
        /// </summary>
        private void BuildGallery()
        {
            var variables = GetVariables();
            var resources = GetResources();
            this.groupBoxGallery.Visibility = variables.Any() || resources.Any() ? Visibility.Visible : Visibility.Collapsed;
            this.wrapPanelGallery.Children.Clear();
            var variableName = GetVariableNameFromHyperlink();
            var resourceName = GetResourceNameFromHyperlink();

            // Buttons are created on the dispatcher after this call returns. Each item has its own
            // try block, so an item that throws is left out without stopping the rest.
            this.Dispatcher.BeginInvoke((Action)(() =>
            {
                foreach (var variable in variables)
                {
                    try
                    {
                        // A variable holding RTF text gets the Rtf image; any other string gets
                        // the Txt image.
                        var textType = (variable.ValueObject is string) && StiRtfHelper.IsRtfText(variable.ValueObject as string)
                            ? "Rtf"
                            : "Txt";

                        var button = CreateGalleryButton(variable.Name, GetImage(textType), variable);
                        button.IsChecked = variableName == variable.Name;
                        button.Click += this.Gallery_Click;
                        // Double-clicking a gallery item also runs the OK handler.
                        button.MouseDoubleClick += this.ButonOk_Click;
                        button.ToolTip = $"{StiLocalization.Get("PropertyMain", "Variable")}: {variable.Name}";
                        this.wrapPanelGallery.Children.Add(button);
                    }
                    catch
                    {
                        // ignored
                    }
                }

                foreach (var resource in resources)
                {
                    try
                    {
                        var button = CreateGalleryButton(resource.Name, GetImage(resource.Type.ToString()), resource);
                        button.IsChecked = resourceName == resource.Name;
                        button.Click += this.Gallery_Click;
                        button.MouseDoubleClick += this.ButonOk_Click;
                        button.ToolTip = $"{StiLocalization.Get("PropertyMain", "Resource")}: {resource.Name}";
                        this.wrapPanelGallery.Children.Add(button);
                    }
                    catch
                    {
                        // ignored
                    }
                }

                #region Custom data Gallery
                try
                {
                    // If the designer option allows it, the data sources are connected so that
                    // IsRtfColumn can sample real values. The finally block below disconnects once
                    // the loop ends, even when sampling throws.
                    var columns = GetColumns();

                    //Get DataSources
                    var dataSources = columns.Select(c => c.DataSource).Distinct().ToList();
                    if (StiOptions.Designer.Editors.AllowConnectToDataInGallery)
                        designerControl.Report.Dictionary.TryConnect(true, dataSources);

                    foreach (var column in columns)
                    {
                        try
                        {
                            // A column gets a button only when its first non-null sampled value is
                            // RTF. Column buttons are not compared with the hyperlink, so none
                            // start checked.
                            if (!IsRtfColumn(column)) continue;

                            var path = column.GetColumnPath();
                            var button = CreateGalleryButton(path, GetImage("Rtf"), column);

                            button.Click += this.Gallery_Click;
                            button.MouseDoubleClick += this.ButonOk_Click;
                            button.ToolTip = $"{StiLocalization.Get("PropertyMain", "DataColumn")}: {path}";

                            this.wrapPanelGallery.Children.Add(button);
                        }
                        catch
                        {
                            // ignored
                        }
                    }
                }
                finally
                {
                    if (StiOptions.Designer.Editors.AllowConnectToDataInGallery)
                        this.report.Dictionary.TryDisconnect();
                }
                #endregion
            }));
        }

        /// <summary>
        /// Loads the store, writes both history lists as JSON arrays, saves, then stores the window
        /// state. Runs on closing and after each single deletion from history.
        /// </summary>
        private void SaveSettings()
        {
            StiSettings.Load();
            StiSettings.Set(this.Name, "RtfFileHistory", ListToString(this.fileHistoryList));
            StiSettings.Set(this.Name, "RtfHyperlinkHistory", ListToString(this.hyperlinkHistoryList));
            StiSettings.Save();

            StiWindowHelper.SaveStateWindow(this, new System.Drawing.Size(706, 450));
        }

        /// <summary>
        /// Builds an 80 by 80 toggle button with the image in the stretching top row and the
        /// caption in the auto-sized bottom row, trimmed with an ellipsis. Tag carries what the
        /// click handlers need: a variable, resource or column object in the Text gallery, and a
        /// path string in the column, file and hyperlink galleries.
        /// </summary>
        private StiToggleButton CreateGalleryButton(string name, Image image, object tag)
        {
            var grid = new Grid();
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });

            var label = new TextBlock
            {
                FontSize = 11,
                Margin = new Thickness(2, 4, 2, 0),
                TextAlignment = TextAlignment.Center,
                TextTrimming = TextTrimming.CharacterEllipsis,
                Text = name
            };
            // Puts the caption in the second row; the image stays in row 0, the default.
            label.SetValue(Grid.RowProperty, 1);

            grid.Children.Add(label);
            grid.Children.Add(image);

            var button = new StiToggleButton
            {
                Margin = new Thickness(0, 0, 6, 0),
                Content = grid,
                Width = 80,
                Height = 80,
                Tag = tag
            };

            return button;
        }

        /// <summary>
        /// Writes an indented JSON array, the format StringToList reads back.
        /// </summary>
        private string ListToString(List<string> list)
        {
            return JsonConvert.SerializeObject(list, Newtonsoft.Json.Formatting.Indented, StiJsonHelper.DefaultSerializerSettings);
        }

        /// <summary>
        /// Keeps only the paths that exist now, in their original order; an empty input gives an
        /// empty list.
        /// </summary>
        private List<string> CheckPathFiles(List<string> list)
        {
            var newList = new List<string>();
            foreach (var path in list)
            {
                if (File.Exists(path))
                {
                    newList.Add(path);
                }
            }
            return newList;
        }

        /// <summary>
        /// A null setting gives an empty list; otherwise the items of the JSON array are added to a
        /// new list.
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
        /// Unchecks every toggle button in the Text gallery except the sender, so a clicked button
        /// keeps the state it has just toggled to. With no sender, all of them are unchecked.
        /// </summary>
        private void ResetGallery(object sender = null)
        {
            this.wrapPanelGallery.Children.Cast<Control>()
                .Where(c => c is StiToggleButton && c != sender).Cast<StiToggleButton>()
                .ToList().ForEach(c => c.IsChecked = false);
        }

        /// <summary>
        /// All selection state is cleared first. Clicking the checked button again unchecks it and
        /// returns below, leaving no gallery source while the editor keeps its text. OK on the Text
        /// tab then stores that text.
        /// </summary>
        private void Gallery_Click(object sender, RoutedEventArgs e)
        {
            this.Specification = null;
            this.isResourceGalleryActivated = false;
            this.isVariableGalleryActivated = false;
            this.isColumnGalleryActivated = false;

            this.ResetGallery(sender);

            if (!(sender is StiToggleButton button)) return;
            if (!button.IsChecked.GetValueOrDefault()) return;

            // Resource and variable items put a link into the hyperlink box and then resolve it to
            // fill the editor. The box is what ButonOk_Click later stores in DataUrl.
            if (button.Tag is StiResource resource)
            {
                this.textBoxHyperlink.Text = StiHyperlinkProcessor.CreateResourceName(resource.Name);
                this.Specification = resource.Name;
                this.isResourceGalleryActivated = true;
                this.richTextEditorControl.Text = GetResourceString();
            }

            if (button.Tag is StiVariable variable)
            {
                this.textBoxHyperlink.Text = StiHyperlinkProcessor.CreateVariableName(variable.Name);
                this.Specification = variable.Name;
                this.isVariableGalleryActivated = true;
                this.richTextEditorControl.Text = GetVariableString();
            }

            // A column item remembers its path, selects that column in the Data Column tree, and
            // shows its first sampled string or RTF value. The editor is set to null when no
            // sampled value qualifies.
            if (button.Tag is StiDataColumn column)
            {
                this.dataColumn = column.GetColumnPath();
                StiTreeViewHelper.SelectNode(this.dataColumn, this.treeViewDataColumn.Items, this.report);
                this.Specification = column.GetColumnPath();
                this.isColumnGalleryActivated = true;
                this.richTextEditorControl.Text = GetColumnString(column);
            }
        }

        /// <summary>
        /// The connection made here is closed after the dispatched lambda samples the columns, or
        /// right away if the lambda could not be scheduled.
        /// </summary>
        private void BuildDataColumnGallery()
        {
            // isScheduled becomes true only after BeginInvoke returns. The outer finally therefore
            // disconnects only when the callback, which owns the disconnect, was never queued.
            List<StiDataColumn> columns = null;
            var isScheduled = false;
            try
            {
                columns = GetColumns();

                //Get DataSources
                var dataSources = columns.Select(c => c.DataSource).Distinct().ToList();
                if (StiOptions.Designer.Editors.AllowConnectToDataInGallery)
                    report.Dictionary.TryConnect(true, dataSources);

                this.wrapPanelDataColumnGallery.Children.Clear();

                // The tree selection is read now, before the deferred callback, so the button
                // whose path equals the column selected at this moment starts checked.
                var currentColumn = GetCurrentDataColumn();

                this.Dispatcher.BeginInvoke((Action)(() =>
                {
                    try
                    {
                        int count = 0;
                        foreach (var column in columns)
                        {
                            if (IsRtfColumn(column))
                            {
                                var path = column.GetColumnPath();
                                var button = CreateGalleryButton(path, GetImage("Rtf"), path);
                                button.IsChecked = path == currentColumn;
                                button.Click += this.DataColumnGallery_Click;
                                button.MouseDoubleClick += this.ButonOk_Click;
                                button.ToolTip = path;

                                this.wrapPanelDataColumnGallery.Children.Add(button);

                                count++;
                            }
                        }

                        // The group is shown only when at least one column passed IsRtfColumn.
                        this.groupBoxDataColumnGallery.Visibility = count > 0 ? Visibility.Visible : Visibility.Collapsed;
                    }
                    finally
                    {
                        if (StiOptions.Designer.Editors.AllowConnectToDataInGallery)
                            report.Dictionary.TryDisconnect();
                    }
                }));
                isScheduled = true;
            }
            finally
            {
                if (!isScheduled && StiOptions.Designer.Editors.AllowConnectToDataInGallery)
                    report.Dictionary.TryDisconnect();
            }
        }

        /// <summary>
        /// Decides from the first non-null value that is a byte array or a string. Bytes must carry
        /// an RTF header and a string must be RTF text; other types are skipped. For example,
        /// samples of null and then "plain" give false without looking further, and no samples also
        /// give false.
        /// </summary>
        private bool IsRtfColumn(StiDataColumn column)
        {
            string path = column.GetColumnPath();
            var dataList = StiDataColumn.GetDataListFromDataColumn(report.Dictionary, path, 3);

            foreach (object obj in dataList)
            {
                if (obj == null) continue;

                if (obj is byte[])
                    return StiRtfHelper.IsRtfBytes(obj as byte[]);

                if (obj is string)
                    return StiRtfHelper.IsRtfText(obj as string);
            }

            return false;
        }

        /// <summary>
        /// Gathers the columns of every data source, keeping only byte array and string types, the
        /// two kinds that IsRtfColumn and GetColumnString can read.
        /// </summary>
        private List<StiDataColumn> GetColumns()
        {
            var columns = this.report.Dictionary.DataSources.ToList().SelectMany(d => d.Columns.ToList());
            return columns.Where(c => c.Type == typeof(byte[]) || c.Type == typeof(string)).ToList();
        }

        private string GetCurrentDataColumn()
        {
            return StiWpfDataBuilderEx.GetColumnPathFromNode(this.treeViewDataColumn.SelectedItem as StiTreeViewItem);
        }

        /// <summary>
        /// Unlike Gallery_Click, this only moves the tree selection and leaves the flags and editor
        /// untouched. ButonOk_Click reads the column from the tree when the Data Column tab is
        /// active.
        /// </summary>
        private void DataColumnGallery_Click(object sender, RoutedEventArgs e)
        {
            this.wrapPanelDataColumnGallery.Children.Cast<Control>()
                .Where(c => c is StiToggleButton && c != sender).Cast<StiToggleButton>()
                .ToList().ForEach(c => c.IsChecked = false);

            if (!(sender is StiToggleButton button)) return;

            if (button.Tag is string path)
                StiTreeViewHelper.SelectNode(path, this.treeViewDataColumn.Items, this.report);
        }

        /// <summary>
        /// Passes the component's current DataColumn to the builder. This must run before
        /// BuildDataColumnGallery, which reads the tree's selection.
        /// </summary>
        private void BuildDataColumn()
        {
            this.dataBuilder.BuildTreeView(this.report, this.treeViewDataColumn, this.richText.DataColumn);
        }
        #endregion

        #region Methods.FileHistory
        /// <summary>
        /// Visibility is set from the list count at once, while the buttons are added later on the
        /// dispatcher. Each button shows the file name, keeps the full path in Tag and ToolTip, and
        /// picks its image by reading the file's header.
        /// </summary>
        private void BuildFileHistory()
        {
            this.groupBoxFileGallery.Visibility = fileHistoryList.Count > 0 ? Visibility.Visible : Visibility.Collapsed;

            this.wrapPanelFileGallery.Children.Clear();

            this.Dispatcher.BeginInvoke((Action)(() =>
            {
                foreach (var file in this.fileHistoryList)
                {
                    var fileName = System.IO.Path.GetFileName(file);
                    var textType = IsRtfFile(file) ? "Rtf" : "Txt";
                    var button = CreateGalleryButton(fileName, GetImage(textType), file);
                    button.IsChecked = this.textBoxFile.Text == fileName;
                    button.Click += FileHistory_Click;
                    button.MouseDoubleClick += this.ButonOk_Click;
                    button.ContextMenu = this.contextMenuHistory;
                    button.ToolTip = file;

                    this.wrapPanelFileGallery.Children.Add(button);
                }
            }));
        }

        /// <summary>
        /// This reads only the first 6 bytes to detect an RTF header. A file that cannot be
        /// opened counts as not RTF.
        /// </summary>
        private bool IsRtfFile(string fileName)
        {
            var header = new byte[6];
            try
            {
                using (var reader = new BinaryReader(new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                {
                    // A file shorter than 6 bytes leaves the rest of the buffer zero, and the
                    // header check then sees that buffer.
                    reader.Read(header, 0, 6);
                }
            }
            catch
            {
                return false;
            }

            return StiRtfHelper.IsRtfBytes(header);
        }

        /// <summary>
        /// Unchecks all buttons, the sender included, then puts the stored full path into the file
        /// box and refreshes the preview.
        /// </summary>
        private void FileHistory_Click(object sender, EventArgs e)
        {
            this.wrapPanelFileGallery.Children.Cast<Control>()
                .Where(c => c is StiToggleButton).Cast<StiToggleButton>()
                .ToList().ForEach(c => c.IsChecked = false);

            if (!(sender is StiToggleButton button)) return;

            if (button.Tag is string path)
            {
                this.textBoxFile.Text = path;
                TryLoadRtfFromFile();
            }
        }

        /// <summary>
        /// Ignores blank input and exact duplicates, and appends new paths at the end. The list
        /// reaches settings only when SaveSettings runs.
        /// </summary>
        private void AddToFileHistory(string file)
        {
            if (string.IsNullOrWhiteSpace(file)) return;

            if (this.fileHistoryList.All(f => f != file))
                this.fileHistoryList.Add(file);
        }

        /// <summary>
        /// Null is ignored, and a path that is not in the list leaves it unchanged.
        /// </summary>
        private void RemoveFileFromHistory(string file)
        {
            if (file == null) return;

            this.fileHistoryList.Remove(file);
        }

        /// <summary>
        /// Hides the preview first and shows it only if the file exists and loads. The text is read
        /// with File.ReadAllText and turned back into bytes with Encoding.Default for the rich text
        /// box, which loads it as RTF when the text is RTF and as plain text otherwise. Any
        /// exception leaves the preview hidden.
        /// </summary>
        private void TryLoadRtfFromFile()
        {
            this.textFilePreview.Visibility = Visibility.Collapsed;

            try
            {
                if (string.IsNullOrWhiteSpace(this.textBoxFile.Text)) return;
                if (!File.Exists(this.textBoxFile.Text)) return;

                var rtfText = File.ReadAllText(this.textBoxFile.Text);

                using (var stream = new MemoryStream(Encoding.Default.GetBytes(rtfText)))
                {
                    if (StiRtfHelper.IsRtfText(rtfText))
                    {
                        this.textFilePreview.Selection.Load(stream, DataFormats.Rtf);
                    }
                    else
                    {
                        this.textFilePreview.Selection.Load(stream, DataFormats.Text);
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

        #region Methods.HyperlinkHistory
        /// <summary>
        /// Every entry gets the Rtf image, because link targets are not read here. The caption is
        /// the last segment given by Path.GetFileName, while Tag and ToolTip keep the whole link.
        /// </summary>
        private void BuildHyperlinkHistory()
        {
            this.groupBoxHyperlinkGallery.Visibility = this.hyperlinkHistoryList.Count > 0 ? Visibility.Visible : Visibility.Collapsed;

            this.wrapPanelHyperlinkGallery.Children.Clear();

            this.Dispatcher.BeginInvoke((Action)(() =>
            {
                foreach (var hyperlink in this.hyperlinkHistoryList)
                {
                    var fileName = System.IO.Path.GetFileName(hyperlink);

                    var button = CreateGalleryButton(fileName, GetImage("Rtf"), hyperlink);
                    button.IsChecked = this.textBoxHyperlink.Text == fileName;
                    button.Click += HyperlinkHistoryClick;
                    button.MouseDoubleClick += this.ButonOk_Click;
                    button.ContextMenu = this.contextMenuHistory;
                    button.ToolTip = hyperlink;

                    this.wrapPanelHyperlinkGallery.Children.Add(button);
                }
            }));
        }

        /// <summary>
        /// Returns at once for a blank box. Otherwise the fetch and preview run later on the
        /// dispatcher and are skipped unless the Hyperlink tab is selected then. The box is checked
        /// again inside the callback because it may change before the callback runs.
        /// </summary>
        private void TryLoadRtfFromHyperlink()
        {
            if (string.IsNullOrWhiteSpace(this.textBoxHyperlink.Text)) return;

            this.Dispatcher.BeginInvoke((Action)(() =>
            {
                try
                {
                    if (this.tabControl.SelectedItem != this.pageHyperlink) return;
                    if (string.IsNullOrWhiteSpace(this.textBoxHyperlink.Text))
                    {
                        this.textHyperlinkPreview.Visibility = Visibility.Collapsed;
                        return;
                    }

                    // The link is resolved through StiHyperlinkProcessor; a blank result hides the
                    // preview, and any exception below does the same.
                    var rtfText = StiHyperlinkProcessor.GetString(this.report, this.textBoxHyperlink.Text);
                    if (string.IsNullOrWhiteSpace(rtfText))
                    {
                        this.textHyperlinkPreview.Visibility = Visibility.Collapsed;
                        return;
                    }

                    using (var stream = new MemoryStream(Encoding.Default.GetBytes(rtfText)))
                    {
                        if (StiRtfHelper.IsRtfText(rtfText))
                        {
                            this.textHyperlinkPreview.Selection.Load(stream, DataFormats.Rtf);
                        }
                        else
                        {
                            this.textHyperlinkPreview.Selection.Load(stream, DataFormats.Text);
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

        private void HyperlinkHistoryClick(object sender, EventArgs e)
        {
            this.wrapPanelHyperlinkGallery.Children.Cast<Control>()
                .Where(c => c is StiToggleButton).Cast<StiToggleButton>()
                .ToList().ForEach(c => c.IsChecked = false);

            if (!(sender is StiToggleButton button)) return;

            if (button.Tag is string path)
            {
                this.textBoxHyperlink.Text = path;
                TryLoadRtfFromHyperlink();
            }
        }

        /// <summary>
        /// Resource links, blank input and exact duplicates are not recorded; new links are
        /// appended.
        /// </summary>
        private void AddToHyperlinkHistory(string hyperlink)
        {
            if (string.IsNullOrWhiteSpace(hyperlink)) return;

            if (StiHyperlinkProcessor.IsResourceHyperlink(hyperlink)) return;

            if (this.hyperlinkHistoryList.All(f => f != hyperlink))
                this.hyperlinkHistoryList.Add(hyperlink);
        }

        private void RemoveHyperlinkFromHistory(string hyperlink)
        {
            if (hyperlink == null) return;

            this.hyperlinkHistoryList.Remove(hyperlink);
        }
        #endregion

        #region Events
        /// <summary>
        /// Clears the gallery selection, the label, the flags and the editor, so OK on the Text tab
        /// then stores empty text.
        /// </summary>
        private void ButtonRemove_Click(object sender, RoutedEventArgs e)
        {
            this.ResetGallery(sender);

            this.Specification = null;
            this.isResourceGalleryActivated = false;
            this.isVariableGalleryActivated = false;
            this.isColumnGalleryActivated = false;

            this.richTextEditorControl.Text = string.Empty;
        }

        /// <summary>
        /// Finds which history the menu was opened on from the parent panel of the button it was
        /// placed on, then empties that panel and its list. Settings are not saved here; the
        /// emptied lists are saved when the window closes.
        /// </summary>
        private void MenuItemDeleteAllHistory_Click(object sender, RoutedEventArgs e)
        {
            if (!(sender is StiMenuItem menuItem)) return;

            if (!(menuItem.Parent is StiContextMenu contextMenu)) return;

            if (!(contextMenu.PlacementTarget is StiToggleButton button)) return;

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
        /// Removes one entry from its list and panel, collapses the group when the panel becomes
        /// empty, and saves at once.
        /// </summary>
        private void MenuItemDeleteHistory_Click(object sender, RoutedEventArgs e)
        {
            if (!(sender is StiMenuItem menuItem)) return;

            if (!(menuItem.Parent is StiContextMenu contextMenu)) return;

            if (!(contextMenu.PlacementTarget is StiToggleButton button)) return;

            var path = button.Tag as string;
            if (path == null) return;

            if (button.Parent == this.wrapPanelFileGallery)
            {
                RemoveFileFromHistory(path);
                this.wrapPanelFileGallery.Children.Remove(button);
                this.groupBoxFileGallery.Visibility = this.wrapPanelFileGallery.Children.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
            }
            else if (button.Parent == this.wrapPanelHyperlinkGallery)
            {
                RemoveHyperlinkFromHistory(path);
                this.wrapPanelHyperlinkGallery.Children.Remove(button);
                this.groupBoxHyperlinkGallery.Visibility = this.wrapPanelHyperlinkGallery.Children.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
            }

            SaveSettings();
        }

        /// <summary>
        /// Packs the hyperlink into expression form for the text editor; EditHyperlink_Closed
        /// unpacks the result back into the box. Both pass false as the last argument, while
        /// BuildComponentOptions and ButonOk_Click pass true.
        /// </summary>
        private void ButtonHyperlink_Click(object sender, EventArgs e)
        {
            var expression = StiExpressionPacker.PackExpression(this.textBoxHyperlink.Text, this.report.Designer, false);
            StiModalDialogLauncher.RunTextEditorWindow(this.designerControl, report, expression, StiCodeEditorMode.EditorExpression, null, EditHyperlink_Closed, null, Visibility.Collapsed);
        }

        /// <summary>
        /// The sender is the text editor window; if it was not confirmed, the box keeps its text.
        /// </summary>
        private void EditHyperlink_Closed(object sender, EventArgs e)
        {
            var editor = (StiTextEditorWindow)sender;

            if (editor.ResDialogResult)
            {
                this.textBoxHyperlink.Text = StiExpressionPacker.UnPackExpression(editor.TextValue, this.report.Designer, false);
                TryLoadRtfFromHyperlink();
            }
        }

        /// <summary>
        /// The filter joins the localized RTF and TXT filter strings with a bar. A cancelled dialog
        /// or an empty name changes nothing.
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
                    TryLoadRtfFromFile();
                }
            }
        }

        /// <summary>
        /// Detaches itself so that setup runs once even if Loaded is raised again. The order
        /// matters: the menu must exist before the history buttons use it, the tree must be built
        /// before its selection is read, and BuildComponentOptions must fill the hyperlink box
        /// before BuildGallery reads names from it.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= Window_Loaded;
            BuildContextMenu();
            BuildDataColumn();
            BuildComponentOptions();
            BuildGallery();
            BuildDataColumnGallery();
            BuildFileHistory();
            BuildHyperlinkHistory();

            switch (this.startTab)
            {
                case StartTab.DataColumn:
                    this.tabControl.SelectedItem = this.pageDataColumn;
                    break;

                case StartTab.Hyperlink:
                    this.tabControl.SelectedItem = this.pageHyperlink;
                    break;

                case StartTab.File:
                    this.tabControl.SelectedItem = this.pageFile;
                    break;
            }
        }

        /// <summary>
        /// Saves the window state and both history lists whether the dialog was confirmed or
        /// cancelled.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            StiWindowHelper.SaveStateWindow(this, new System.Drawing.Size(850, 528));

            SaveSettings();
        }

        /// <summary>
        /// Double-clicking the tree confirms the dialog as if OK had been pressed.
        /// </summary>
        private void TreeViewDataColumn_OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            this.ButonOk_Click(sender, new RoutedEventArgs());
        }

        /// <summary>
        /// Records an undo step, marks the report modified and calls ResetSourceProperties, then
        /// writes one source chosen by tab. On the Text tab a set gallery flag, checked in the
        /// order resource, variable, column, stores the link or column path in place of the editor
        /// text. For example, picking a resource and pressing OK stores its link in DataUrl, not
        /// the content shown in the editor.
        /// </summary>
        private void ButonOk_Click(object sender, RoutedEventArgs e)
        {
            this.richText.Report.Designer.UndoRedoSave("Text Editor");
            this.richText.Report.IsModified = true;
            this.richText.ResetSourceProperties();

            // Used by the two gallery branches; the Hyperlink tab branch unpacks the same box
            // again through the component's own designer.
            string hyperlinkValue = StiExpressionPacker.UnPackExpression(this.textBoxHyperlink.Text, this.report.Designer, true);

            if (this.tabControl.SelectedItem == this.pageExpression && this.isResourceGalleryActivated)
            {
                this.richText.DataUrl.Value = hyperlinkValue;
            }
            else if (this.tabControl.SelectedItem == this.pageExpression && this.isVariableGalleryActivated)
            {
                this.richText.DataUrl.Value = hyperlinkValue;
            }
            else if (this.tabControl.SelectedItem == this.pageExpression && this.isColumnGalleryActivated)
            {
                this.richText.DataColumn = this.dataColumn;
            }
            else if (this.tabControl.SelectedItem == this.pageExpression)
            {
                // Packs the RTF and encodes it as an XML name, the reverse of the decoding in the
                // constructor.
                this.richText.Text.Value = XmlConvert.EncodeName(StiRichText.PackRtf(this.richTextEditorControl.Text));
            }
            else if (this.tabControl.SelectedItem == this.pageDataColumn)
            {
                // Stays empty when nothing is selected or the selected node is not a column, such
                // as the No node, so the component ends up with no data column.
                string dataColumnValue = string.Empty;

                if (this.treeViewDataColumn.SelectedItem != null)
                {
                    // if No column is selected
                    if (StiTreeViewHelper.GetTextFromNode((StiTreeViewItem)this.treeViewDataColumn.SelectedItem) == StiLocalization.Get("Report", "No"))
                        dataColumnValue = string.Empty;

                    if (((StiTreeViewItem)this.treeViewDataColumn.SelectedItem).Tag is StiDataColumn)
                        dataColumnValue = StiWpfDataBuilderEx.GetColumnPathFromNode(this.treeViewDataColumn.SelectedItem as StiTreeViewItem);
                }

                this.richText.DataColumn = dataColumnValue;
            }
            else if (this.tabControl.SelectedItem == this.pageFile)
            {
                // The path is wrapped as a file hyperlink, which BuildComponentOptions recognizes
                // through GetFileNameFromHyperlink to reopen the File tab next time.
                this.richText.DataUrl.Value = StiHyperlinkProcessor.CreateFileName(this.textBoxFile.Text);
                AddToFileHistory(this.textBoxFile.Text);
            }
            else if (this.tabControl.SelectedItem == this.pageHyperlink)
            {
                this.richText.DataUrl.Value = StiExpressionPacker.UnPackExpression(this.textBoxHyperlink.Text, this.richText.Report.Designer, true);
                // History stores the box text as typed, while DataUrl gets the unpacked
                // expression.
                AddToHyperlinkHistory(this.textBoxHyperlink.Text);
            }

            // After ResetImage, the designer view is updated when the report's designer control is
            // a StiDesignerControl, and the dialog then closes with a true result.
            this.richText.ResetImage();

            if (this.richText.Report.Designer.DesignerControl is StiDesignerControl)
            {
                StiVisualUpdater.SimpleUpdate(this.richText.Report.Designer.DesignerControl as StiDesignerControl);
            }

            this.DialogResult = true;
        }

        /// <summary>
        /// Handled is set first, so the drop is consumed even when no file is taken. Only the first
        /// dropped file whose lowercase extension StiResourceTypeHelper treats as a text type goes
        /// into the file box and is previewed.
        /// </summary>
        private void GroupBoxFiles_PreviewDrop(object sender, DragEventArgs e)
        {
            e.Handled = true;
            if (e.Data == null) return;

            string[] files = e.Data.GetData(DataFormats.FileDrop) as string[];
            if (files?.Length > 0)
            {
                foreach (var file in files.Where(f => f != null))
                {
                    var ext = System.IO.Path.GetExtension(file).ToLowerInvariant();

                    if (StiResourceTypeHelper.IsTextType(ext))
                    {
                        this.textBoxFile.Text = file;

                        TryLoadRtfFromFile();

                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Offers Copy for any file drop without checking extensions; the extension filter is
        /// applied only on drop.
        /// </summary>
        private void GroupBoxFiles_PreviewDragOver(object sender, DragEventArgs e)
        {
            e.Effects = DragDropEffects.None;
            e.Handled = true;
            if (e.Data == null) return;

            string[] files = e.Data.GetData(DataFormats.FileDrop) as string[];
            if (files?.Length > 0)
            {
                e.Effects = DragDropEffects.Copy;
            }
        }
        #endregion
    }
}
