/*
 * Edits the text source of a rich-text report component in a dialog with four pages: inline text,
 * a data column, a hyperlink and a file. On load, the window builds a data-column tree, history
 * buttons and galleries, picks the page that matches the component's current source, and previews
 * that content. Galleries list string variables, RTF/TXT resources and RTF-looking data columns,
 * and they are filled in deferred dispatcher work, with an optional data connection held open
 * while columns are sampled. A gallery click sets one of three flags plus the hyperlink text or
 * column path, and ButonOkClick reads the selected page and those flags to write one source back
 * after recording an undo step. File and hyperlink histories are string lists kept as JSON in the
 * settings under the window name and saved on closing or on deleting an item.
 */
using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;
using Newtonsoft.Json;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.WpfDesign.Dictionary;
using Stimulsoft.Report.WpfDesign.Images;
using Stimulsoft.Controls.Wpf.ControlsV3;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Documents;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System;
using StiWindowHelper = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper;

namespace Stimulsoft.Report.WpfDesign
{
    public partial class StiWpfSystemRichTextEditorWindow : StiWindow
    {
        #region Fields
        /// <summary>
        /// The report whose dictionary supplies the gallery variables, resources and data columns,
        /// and whose designer is used to pack and unpack hyperlink expressions.
        /// </summary>
        private StiReport report;
        /// <summary>
        /// The component being edited; its Text, DataUrl and DataColumn are read when the window
        /// opens and are written only in ButonOkClick.
        /// </summary>
        private StiRichText richText;
        /// <summary>
        /// Builds the data-column tree in BuildDataColumn; its static helper also turns a selected
        /// tree node back into a column path.
        /// </summary>
        private readonly Dictionary.StiWpfDataBuilderEx dataBuilder = new Dictionary.StiWpfDataBuilderEx();
        /// <summary>
        /// Full paths of files picked earlier, persisted as a JSON array under the window name; the
        /// file history buttons carry these strings in their Tag.
        /// </summary>
        private List<string> fileHistoryList;
        /// <summary>
        /// Hyperlink strings used earlier, persisted the same way; resource hyperlinks are never
        /// added.
        /// </summary>
        private List<string> hyperlinkHistoryList;
        /// <summary>
        /// These three flags record which gallery entry is active on the text page. OnGalleryClick
        /// clears all three before setting one, so at most one is true, and ButonOkClick tests them
        /// in the order resource, variable, column.
        /// </summary>
        private bool isVariableGalleryActivated = false;
        private bool isResourceGalleryActivated = false;
        private bool isColumnGalleryActivated = false;
        /// <summary>
        /// Column path of the column picked in the main gallery; ButonOkClick uses it only when
        /// isColumnGalleryActivated is set.
        /// </summary>
        private string dataColumn;
        /// <summary>
        /// One menu shared by every file and hyperlink history button; its handlers find the
        /// clicked button through PlacementTarget and tell the two histories apart by the button's
        /// parent panel.
        /// </summary>
        private StiContextMenu contextMenuHistory;
        #endregion

        public StiWpfSystemRichTextEditorWindow(StiReport report, StiRichText richText)
        {
            InitializeComponent();

            // In the XAML designer the window stops after InitializeComponent; every later step
            // uses report or richText, which are left unset there.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            HelpUrl = StiHelpProvider.Report.RichTextOutputEditor;

            this.Name = StiWindowHelper.GetName(this);
            // Size and position come from saved window state, with 706 by 450 as the default size;
            // SaveSettings writes the state back with the same default.
            StiWindowHelper.LoadStateWindow(this, new System.Drawing.Size(706, 450), true);

            this.richText = richText;
            this.report = report;

            this.richTextEditorControl.Report = report;
            // The stored text is XML-name-encoded packed RTF; decoding and then unpacking here is
            // the inverse of what ButonOkClick does on the plain text page.
            this.richTextEditorControl.Text = StiRichText.UnpackRtf(System.Xml.XmlConvert.DecodeName(this.richText.Text.Value));

            Localize();
            DoScaling();

            // The store is loaded before the two history keys are read; StringToList turns a
            // missing key (null) into an empty list.
            StiSettings.Load();
            fileHistoryList = StringToList(StiSettings.GetStr(Name, "RtfFileHistory"));
            hyperlinkHistoryList = StringToList(StiSettings.GetStr(Name, "RtfHyperlinkHistory"));

            // History entries whose file no longer exists on disk are dropped at load. Hyperlinks
            // may be web links, so only those that are local files which no longer exist are dropped.
            fileHistoryList = CheckPathFiles(fileHistoryList);
            hyperlinkHistoryList = hyperlinkHistoryList.Where(h => !Uri.TryCreate(h, UriKind.Absolute, out var uri) || !uri.IsFile || File.Exists(uri.LocalPath)).ToList();
        }

        #region Properties
        /// <summary>
        /// True when the name parsed from textBoxHyperlink matches a string-valued variable. The
        /// null check on v.Name keeps a null parsed name from matching an unnamed variable. It
        /// reads the text box, so the answer only has meaning after BuildComponentOptions or a
        /// gallery click has filled it.
        /// </summary>
        public bool IsVariableFromGallery => GetVariables().FirstOrDefault(v => v.Name != null && v.Name == GetVariableNameFromHyperlink()) != null;

        /// <summary>
        /// The same test against RTF/TXT resources with content, using the resource name parsed
        /// from the hyperlink text.
        /// </summary>
        public bool IsResourceFromGallery => GetResources().FirstOrDefault(v => v.Name != null && v.Name == GetResourceNameFromHyperlink()) != null;

        /// <summary>
        /// Name of the active gallery entry; a null, empty or whitespace value hides both the label
        /// and the remove button, and any other value shows them.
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
                this.labelSpecification.Visibility = this.buttonRemove.Visibility = string.IsNullOrWhiteSpace(value) ? Visibility.Collapsed : Visibility.Visible;
            }
        }
        #endregion

        #region Methods.Localize
        private void Localize()
        {
            this.Title = StiLocalization.Get("Components", "StiRichText");
            this.groupBoxGallery.Header = StiLocalization.Get("Report", "Gallery");
            this.groupBoxDataColumnGallery.Header = StiLocalization.Get("Report", "Gallery");
            this.groupBoxHyperlinkGallery.Header = StiLocalization.Get("Report", "History");
            this.groupBoxFileGallery.Header = StiLocalization.Get("Report", "History");

            this.labelHyperlink.Text = StiLocalization.Get("PropertyMain", "Hyperlink") + ":";
            this.labelFile.Text = StiLocalization.Get("Cloud", "labelFileName");
            this.tabItemExpression.Text = StiLocalization.Get("PropertyMain", "Text");
            this.tabItemDataColumn.Text = StiLocalization.Get("PropertyMain", "DataColumn");
            this.tabItemHyperlink.Text = StiLocalization.Get("PropertyMain", "URL");
            this.tabItemFile.Text = StiLocalization.Get("PropertyMain", "File");
            this.textBlockDropFileHere.Text = StiLocalization.Get("FormDictionaryDesigner", "TextDropFileHere");

            // Replacing "&" with "_" turns the access-key marker in the localized captions into
            // the WPF mnemonic marker.
            this.btOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.btCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }
        #endregion

        #region Handlers
        private void ButtonRemove_Click(object sender, RoutedEventArgs e)
        {
            // The sender is the remove button, which is not in the gallery panel, so ResetGallery
            // unchecks every gallery button. With the flags cleared and the editor emptied, OK on
            // the text page stores an empty text instead of a gallery source.
            ResetGallery(sender);
            Specification = null;
            isResourceGalleryActivated = false;
            isVariableGalleryActivated = false;
            isColumnGalleryActivated = false;

            richTextEditorControl.Text = string.Empty;
        }

        private void deleteAllHistory_Click(object sender, RoutedEventArgs e)
        {
            // The menu item's parent is the shared context menu, and its PlacementTarget is the
            // history button that was right-clicked; any break in that chain ends the handler
            // without doing anything.
            var menuItem = sender as StiMenuItem;
            if (menuItem == null) return;

            var contextMenu = menuItem.Parent as StiContextMenu;
            if (contextMenu == null) return;

            var toggleButton = contextMenu.PlacementTarget as StiToggleButton;
            if (toggleButton == null) return;

            // The button's parent panel decides which history is emptied; the emptied list reaches
            // the settings store when SaveSettings runs on closing.
            if (toggleButton.Parent == wrapPanelFileGallery)
            {
                wrapPanelFileGallery.Children.Clear();
                fileHistoryList.Clear();
            }

            if (toggleButton.Parent == wrapPanelHyperlinkGallery)
            {
                wrapPanelHyperlinkGallery.Children.Clear();
                hyperlinkHistoryList.Clear();
            }
        }

        private void deleteHistoryItem_Click(object sender, RoutedEventArgs e)
        {
            var menuItem = sender as StiMenuItem;
            if (menuItem == null) return;
            var contextMenu = menuItem.Parent as StiContextMenu;
            if (contextMenu == null) return;
            var toggleButton = contextMenu.PlacementTarget as StiToggleButton;
            if (toggleButton == null) return;

            // The Tag holds the full file path or hyperlink, which is the exact string stored in
            // the history list.
            var tag = toggleButton.Tag as string;
            if (tag == null) return;

            if (toggleButton.Parent == wrapPanelFileGallery)
            {
                RemoveFileFromHistory(tag);
                wrapPanelFileGallery.Children.Remove(toggleButton);
                // The history group box is hidden once its last button is removed.
                groupBoxFileGallery.Visibility = wrapPanelFileGallery.Children.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
            }
            else if (toggleButton.Parent == wrapPanelHyperlinkGallery)
            {
                RemoveHyperlinkFromHistory(tag);
                wrapPanelHyperlinkGallery.Children.Remove(toggleButton);
                groupBoxHyperlinkGallery.Visibility = wrapPanelHyperlinkGallery.Children.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
            }

            // A single deletion is written to the settings at once, while delete-all waits for the
            // window to close.
            SaveSettings();
        }

        private void buttonHyperlink_Click(object sender, EventArgs e)
        {
            // The hyperlink is packed before editing and unpacked after, so the expression editor
            // works on the packed form; on cancel the text box is left as it was.
            // TryLoadRtfFromHyperlink then refreshes the preview, which it does only while the
            // hyperlink page is selected.
            string protectedExpression = this.textBoxHyperlink.Text;
            protectedExpression = StiExpressionPacker.PackExpression(protectedExpression, report.Designer, false);
            if (StiWpfTextEditor.EditText(report, ref protectedExpression, StiCodeEditorMode.EditorExpression, null, true))
            {
                this.textBoxHyperlink.Text = StiExpressionPacker.UnPackExpression(protectedExpression, report.Designer, false);
                TryLoadRtfFromHyperlink();
            }
        }

        private void buttonEditFilePathRun_Click(object sender, RoutedEventArgs e)
        {
            using (var openFileDialog = new System.Windows.Forms.OpenFileDialog())
            {
                // Two localized filter strings joined by a bar make up the dialog's filter list.
                openFileDialog.Filter = $"{StiLocalization.Get("FileFilters", "RtfFiles")}|{StiLocalization.Get("FileFilters", "TxtFiles")}";
                openFileDialog.RestoreDirectory = true;

                // An empty file name is ignored even on OK; otherwise the path goes into the text
                // box and the file preview is refreshed.
                if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK && !string.IsNullOrEmpty(openFileDialog.FileName))
                {
                    textBoxFile.Text = openFileDialog.FileName;
                    TryLoadRtfFromFile();
                }
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Order matters: the shared context menu must exist before the history buttons attach
            // it, the tree is built before BuildDataColumnGallery reads its selected node, and
            // BuildComponentOptions fills textBoxHyperlink before BuildGallery parses variable and
            // resource names from it.
            BuildContextMenu();
            BuildDataColumn();
            BuildComponentOptions();
            BuildGallery();
            BuildDataColumnGallery();
            BuildFileHistory();
            BuildHyperlinkHistory();
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Runs on every close, including cancel and the close that follows DialogResult =
            // true, so history entries added in ButonOkClick are persisted here.
            SaveSettings();
        }

        private void TreeViewDataColumn_OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // A double-click in the tree commits the dialog as if OK had been pressed.
            ButonOkClick(sender, new RoutedEventArgs());
        }

        private void ButonOkClick(object sender, RoutedEventArgs e)
        {
            // The undo step is recorded before any property changes. ResetSourceProperties clears
            // the earlier source, so only the branch below sets a new one.
            this.richText.Report.Designer.UndoRedoSave("Text Editor");
            this.richText.Report.IsModified = true;
            this.richText.ResetSourceProperties();

            // For gallery resources and variables, the text box holds the hyperlink made by
            // OnGalleryClick, unpacked here with the report's designer.
            string protectedHyperlink = StiExpressionPacker.UnPackExpression(this.textBoxHyperlink.Text, this.report.Designer, true);
            // On the text page, a resource, variable or column gallery selection wins over the
            // typed text, and the editor content is stored only when no flag is set. On the other
            // pages the flags are ignored.
            if (this.tabControl.SelectedItem == this.pageExpression && isResourceGalleryActivated)
            {
                this.richText.DataUrl.Value = protectedHyperlink;
            }
            else if (this.tabControl.SelectedItem == this.pageExpression && isVariableGalleryActivated)
            {
                this.richText.DataUrl.Value = protectedHyperlink;
            }
            else if (this.tabControl.SelectedItem == this.pageExpression && isColumnGalleryActivated)
            {
                this.richText.DataColumn = dataColumn;
            }
            else if (this.tabControl.SelectedItem == this.pageExpression)
            {
                // The inverse of the constructor: the RTF is packed and then XML-name-encoded.
                this.richText.Text.Value = System.Xml.XmlConvert.EncodeName(StiRichText.PackRtf(this.richTextEditorControl.Text));
            }
            else if (this.tabControl.SelectedItem == this.pageDataColumn)
            {
                // The column stays empty unless the selected node's Tag is a StiDataColumn, so a
                // "No" node or a data source node stores an empty DataColumn.
                string column = string.Empty;

                if (this.treeViewDataColumn.SelectedItem != null)
                {
                    if (StiTreeViewHelper.GetTextFromNode((StiTreeViewItem)this.treeViewDataColumn.SelectedItem) == StiLocalization.Get("Report", "No"))
                    {
                        column = string.Empty;
                    }

                    if (((StiTreeViewItem)this.treeViewDataColumn.SelectedItem).Tag is StiDataColumn)
                    {
                        column = Dictionary.StiWpfDataBuilderEx.GetColumnPathFromNode(this.treeViewDataColumn.SelectedItem as StiTreeViewItem);
                    }
                }

                this.richText.DataColumn = column;
            }

            else if (this.tabControl.SelectedItem == this.pageFile)
            {
                // The path is wrapped into a file hyperlink for DataUrl, and the raw path goes
                // into the history. Pressing OK twice with the same path adds it only once.
                this.richText.DataUrl.Value = StiHyperlinkProcessor.CreateFileName(this.textBoxFile.Text);
                AddToFileHistory(this.textBoxFile.Text);
            }
            else if (this.tabControl.SelectedItem == this.pageHyperlink)
            {
                this.richText.DataUrl.Value = StiExpressionPacker.UnPackExpression(this.textBoxHyperlink.Text, this.richText.Report.Designer, true);
                // AddToHyperlinkHistory skips resource hyperlinks and duplicates, so only new
                // plain hyperlinks are added.
                AddToHyperlinkHistory(this.textBoxHyperlink.Text);
            }

            this.richText.ResetImage(false);

            if (this.richText.Report.Designer.DesignerControl is StiWpfDesignerControl)
                StiWpfUpdater.SimpleUpdate((this.richText.Report.Designer.DesignerControl as StiWpfDesignerControl));

            // Setting DialogResult closes the dialog, which raises Window_Closing and saves the
            // histories.
            this.DialogResult = true;
        }
        #endregion

        #region Methods
        private void DoScaling()
        {
            StiControlsWpfImages.InitImage(StiDesignerWpfImages.Tasks.RichTextDataColumn(), this.pageDataColumnImage);
            StiControlsWpfImages.InitImage(StiDesignerWpfImages.Tasks.RichTextExpression(), this.pageExpressionImage);
            StiControlsWpfImages.InitImage(StiDesignerWpfImages.Tasks.RichTextHyperlink(), this.pageHyperlinkImage);
            StiControlsWpfImages.InitImage(StiDesignerWpfImages.Tasks.RichTextFile(), this.pageFileImage);
            this.buttonRemove.Content = StiControlsWpfImages.ToImage(StiControlsWpfImages.Actions.Remove());
            this.buttonHyperlink.Content = StiControlsWpfImages.ToImage(StiControlsWpfImages.Actions.Edit());
            this.buttonEditFilePathRun.Content = StiControlsWpfImages.ToImage(StiControlsWpfImages.Actions.OpenFile());
        }

        private void BuildContextMenu()
        {
            // One menu with Delete and Delete all items; it is attached to every file and
            // hyperlink history button.
            contextMenuHistory = new StiContextMenu();
            var item = new StiMenuItem
            {
                Header = StiLocalization.Get("Buttons", "Delete"),
            };
            item.Click += deleteHistoryItem_Click;
            contextMenuHistory.Items.Add(item);

            StiMenuItem itemDeleteAll;
            itemDeleteAll = new StiMenuItem
            {
                Header = StiLocalization.Get("Cloud", "ButtonDeleteAll")
            };
            itemDeleteAll.Click += deleteAllHistory_Click;
            contextMenuHistory.Items.Add(itemDeleteAll);
        }

        private void BuildComponentOptions()
        {
            // The hyperlink box is always filled from DataUrl first, because the gallery tests and
            // GetVariableString/GetResourceString all parse this text box.
            this.textBoxHyperlink.Text = StiExpressionPacker.PackExpression(this.richText.DataUrl.Value, this.richText.Report.Designer, true);

            // Source detection order is variable, resource, file hyperlink, other non-blank
            // hyperlink, data column, then plain text. A variable or resource hyperlink therefore
            // opens on the text page with its content in the editor rather than on the hyperlink
            // page.
            if (IsVariableFromGallery)
            {
                tabControl.SelectedItem = pageExpression;
                Specification = GetVariableNameFromHyperlink();
                richTextEditorControl.Text = GetVariableString();

                isVariableGalleryActivated = true;
            }
            else if (IsResourceFromGallery)
            {
                tabControl.SelectedItem = pageExpression;
                Specification = GetResourceNameFromHyperlink();
                richTextEditorControl.Text = GetResourceString();

                isResourceGalleryActivated = true;
            }
            else
            {
                // A non-null result means DataUrl holds a file hyperlink, so the file page is
                // chosen and previewed.
                var filePath = StiHyperlinkProcessor.GetFileNameFromHyperlink(richText.DataUrl.Value);

                if (filePath != null)
                {
                    textBoxFile.Text = filePath;
                    tabControl.SelectedItem = pageFile;
                    TryLoadRtfFromFile();

                    textBoxFile.Focus();
                }
                else if (!string.IsNullOrWhiteSpace(richText.DataUrl.Value))
                {
                    // Any other non-blank DataUrl is treated as a hyperlink; the page is selected
                    // before TryLoadRtfFromHyperlink, which previews only on that page.
                    tabControl.SelectedItem = pageHyperlink;
                    TryLoadRtfFromHyperlink();
                    textBoxHyperlink.Focus();
                }
                else if (!string.IsNullOrEmpty(richText.DataColumn))
                {
                    this.tabControl.SelectedItem = pageDataColumn;
                    treeViewDataColumn.Focus();
                }
                else
                {
                    richTextEditorControl.Focus();
                }
            }
        }

        private List<StiResource> GetResources()
        {
            // Only Rtf or Txt resources that have content are listed; GetImage uses their Type
            // name to pick the icon.
            return report.Dictionary
                .Resources
                .ToList()
                .Where(v => (v.Type == StiResourceType.Rtf || v.Type == StiResourceType.Txt) && v.Content != null)
                .ToList();
        }

        private List<StiVariable> GetVariables()
        {
            // Only variables whose value object is a string are offered, whether or not that text
            // is RTF.
            return report.Dictionary
                .Variables
                .ToList()
                .Where(v => v.ValueObject is string)
                .ToList();
        }

        private string GetVariableString()
        {
            // Both helpers resolve whatever hyperlink the text box holds, so callers set the text
            // box first, as OnGalleryClick does.
            return StiHyperlinkProcessor.GetString(report, textBoxHyperlink.Text);
        }

        private string GetResourceString()
        {
            return StiHyperlinkProcessor.GetString(report, textBoxHyperlink.Text);
        }

        private string GetColumnString(StiDataColumn column)
        {
            // The first string among the sampled values is returned as is, and the first byte
            // array that looks like RTF is converted to text. Nulls and non-RTF byte arrays are
            // skipped, and null is returned when nothing matches. For samples [null, non-RTF
            // bytes, "abc"], the result is "abc".
            var columnPath = column.GetColumnPath();
            var data = StiDataColumn.GetDataListFromDataColumn(report.Dictionary, columnPath, 3);

            foreach (var value in data)
            {
                if (value is string) return value as string;
                else if (value is byte[] && StiRtfHelper.IsRtfBytes(value as byte[])) return StiBytesToStringConverter.ConvertBytesToString(value as byte[]);
            }
            return null;
        }

        private string GetVariableNameFromHyperlink()
        {
            return StiHyperlinkProcessor.GetVariableNameFromHyperlink(textBoxHyperlink.Text);
        }

        private string GetResourceNameFromHyperlink()
        {
            return StiHyperlinkProcessor.GetResourceNameFromHyperlink(textBoxHyperlink.Text);
        }

        private Image GetImage(string textType)
        {
            // The icon name is "Resource" plus the type, so "Rtf" gives "ResourceRtf".
            var image = StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.GetByName("Resource" + textType));
            image.Margin = new Thickness(2);
            return image;
        }

        private void BuildGallery()
        {
            var variables = GetVariables();
            var resources = GetResources();

            // Visibility depends only on variables and resources and is decided before any column
            // buttons are added.
            this.groupBoxGallery.Visibility = variables.Any() || resources.Any() ? Visibility.Visible : Visibility.Collapsed;
            this.wrapPanelGallery.Children.Clear();

            // The names are read now, before the deferred work, so they decide which variable and
            // resource buttons start checked.
            var variableName = GetVariableNameFromHyperlink();
            var resourceName = GetResourceNameFromHyperlink();
            // Deferred through the dispatcher so that loading finishes before the buttons are made
            // and data columns are sampled.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                foreach (var variable in variables)
                {
                    // A failure while making one button skips only that entry.
                    try
                    {
                        // Variables whose string looks like RTF get the Rtf icon, other text
                        // variables the Txt icon.
                        var type = variable.ValueObject is string && StiRtfHelper.IsRtfText(variable.ValueObject as string) ? "Rtf" : "Txt";
                        var button = this.CreateGalleryButton($"{variable.Name}", GetImage(type), variable);
                        button.IsChecked = variableName == variable.Name;
                        button.Click += OnGalleryClick;
                        button.MouseDoubleClick += ButonOkClick;
                        button.ToolTip = $"{StiLocalization.Get("PropertyMain", "Variable")}: {variable.Name}";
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
                        var button = this.CreateGalleryButton($"{resource.Name}", GetImage(resource.Type.ToString()), resource);
                        button.IsChecked = resourceName == resource.Name;
                        button.Click += OnGalleryClick;
                        button.MouseDoubleClick += ButonOkClick;
                        button.ToolTip = $"{StiLocalization.Get("PropertyMain", "Resource")}: {resource.Name}";
                        this.wrapPanelGallery.Children.Add(button);
                    }
                    catch
                    {
                    }
                }

                try
                {
                    // If the option allows it, the connection is opened for the sampling in
                    // IsRtfColumn and closed in finally. Column buttons here are never
                    // pre-checked.
                    var columns = GetColumns();
                    var dataSources = columns.Select(c => c.DataSource).Distinct().ToList();
                    if (StiOptions.Designer.Editors.AllowConnectToDataInGallery)
                        report.Dictionary.TryConnect(true, dataSources);

                    foreach (var column in columns)
                    {
                        try
                        {
                            if (!IsRtfColumn(column)) continue;
                            var columnPath = column.GetColumnPath();
                            var button = this.CreateGalleryButton($"{columnPath}", GetImage("Rtf"), column);
                            button.Click += OnGalleryClick;
                            button.MouseDoubleClick += ButonOkClick;
                            button.ToolTip = $"{StiLocalization.Get("PropertyMain", "DataColumn")}: {columnPath}";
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
                        report.Dictionary.TryDisconnect();
                }
            }));
        }

        private void SaveSettings()
        {
            // The store is reloaded just before the two history keys are set and saved; then the
            // window state is saved with the default size used at load.
            StiSettings.Load();
            StiSettings.Set(Name, "RtfFileHistory", ListToString(fileHistoryList));
            StiSettings.Set(Name, "RtfHyperlinkHistory", ListToString(hyperlinkHistoryList));
            StiSettings.Save();

            StiWindowHelper.SaveStateWindow(this, new System.Drawing.Size(706, 450));
        }

        private StiToggleButton CreateGalleryButton(string name, Image image, object tag)
        {
            // Two rows: the image goes into the star-sized first row (no row set means row 0), and
            // the name goes into the auto-sized second row, trimmed with an ellipsis.
            var grid = new Grid();
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });

            var text = new TextBlock
            {
                FontSize = 11,
                Margin = new Thickness(2, 4, 2, 0),
                TextTrimming = TextTrimming.CharacterEllipsis,
                Text = name
            };

            text.SetValue(Grid.RowProperty, 1);
            grid.Children.Add(text);

            grid.Children.Add(image);

            // The Tag carries what the click handler reads: a StiVariable, StiResource or
            // StiDataColumn in the main gallery, a column path string in the column gallery, and a
            // path or hyperlink string in the histories.
            var btn = new StiToggleButton()
            {
                Margin = new Thickness(0, 0, 6, 0),
                Content = grid,
                Width = 80,
                Height = 80,
                Tag = tag
            };

            return btn;
        }

        private string ListToString(List<string> list)
        {
            // Lists are stored as an indented JSON array of strings.
            return JsonConvert.SerializeObject(list, Formatting.Indented, StiJsonHelper.DefaultSerializerSettings);
        }

        private List<string> CheckPathFiles(List<string> list)
        {
            // Keeps, in their order, only the paths that exist at this moment.
            var result = new List<string>();
            foreach (var file in list)
            {
                if (File.Exists(file)) result.Add(file);
            }
            return result;
        }

        private List<string> StringToList(string str)
        {
            // A null string gives an empty list; otherwise the items of the JSON array are
            // appended to the new list.
            var list = new List<string>();
            if (str != null)
                JsonConvert.PopulateObject(str, list);
            return list;
        }

        private void ResetGallery(object sender = null)
        {
            // Unchecks every gallery button except the sender; with no sender, every button is
            // unchecked.
            wrapPanelGallery.Children
                .Cast<Control>()
                .Where(c => c is StiToggleButton && c != sender)
                .Cast<StiToggleButton>()
                .ToList()
                .ForEach(c => c.IsChecked = false);
        }

        private void OnGalleryClick(object sender, RoutedEventArgs e)
        {
            // All state is cleared before the tag is inspected, so clicking a checked button to
            // uncheck it leaves no gallery source active, while the editor text stays as it was.
            Specification = null;
            isResourceGalleryActivated = false;
            isVariableGalleryActivated = false;
            isColumnGalleryActivated = false;
            ResetGallery(sender);

            var button = sender as StiToggleButton;
            if (button != null)
            {
                if (button.IsChecked.GetValueOrDefault())
                {
                    var resource = button.Tag as StiResource;
                    if (resource != null)
                    {
                        // The resource hyperlink is put in the text box before GetResourceString,
                        // which resolves that text box.
                        textBoxHyperlink.Text = StiHyperlinkProcessor.CreateResourceName(resource.Name);
                        Specification = resource.Name;
                        isResourceGalleryActivated = true;

                        richTextEditorControl.Text = GetResourceString();
                    }

                    var variable = button.Tag as StiVariable;
                    if (variable != null)
                    {
                        textBoxHyperlink.Text = StiHyperlinkProcessor.CreateVariableName(variable.Name);
                        Specification = variable.Name;
                        isVariableGalleryActivated = true;

                        richTextEditorControl.Text = GetVariableString();
                    }

                    var column = button.Tag as StiDataColumn;
                    if (column != null)
                    {
                        // The path is kept for ButonOkClick, and the same node is selected in the
                        // tree so the data column page shows the choice too; the editor previews a
                        // sampled value.
                        dataColumn = column.GetColumnPath();
                        StiTreeViewHelper.SelectNode(dataColumn, treeViewDataColumn.Items, this.report);

                        Specification = column.GetColumnPath();
                        isColumnGalleryActivated = true;

                        richTextEditorControl.Text = GetColumnString(column);
                    }
                }
            }
        }

        private void BuildDataColumnGallery()
        {
            var columns = GetColumns();
            var dataSources = columns.Select(c => c.DataSource).Distinct().ToList();

            this.wrapPanelDataColumnGallery.Children.Clear();
            // Read before the deferred work; this is the path of the tree node selected after
            // BuildDataColumn, and it pre-checks the matching button.
            string currentColumn = GetCurrentDataColumn();

            // Column tags here are path strings, not StiDataColumn objects.
            // DataColumnGallery_Click relies on that. The connection is opened and closed inside
            // the deferred work, so it stays open while IsRtfColumn samples the columns.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                // Counts the buttons added, so the group box is shown only when at least one
                // column passed IsRtfColumn; that visibility is set after the loop and the finally
                // block.
                int columnCount = 0;
                try
                {
                    if (StiOptions.Designer.Editors.AllowConnectToDataInGallery)
                        report.Dictionary.TryConnect(true, dataSources);

                    foreach (var column in columns)
                    {
                        if (IsRtfColumn(column))
                        {
                            var columnPath = column.GetColumnPath();
                            var button = this.CreateGalleryButton($"{columnPath}", GetImage("Rtf"), columnPath);
                            button.IsChecked = columnPath == currentColumn;
                            button.Click += DataColumnGallery_Click;
                            button.MouseDoubleClick += ButonOkClick;
                            button.ToolTip = columnPath;
                            this.wrapPanelDataColumnGallery.Children.Add(button);
                            columnCount++;
                        }
                    }
                }
                finally
                {
                    if (StiOptions.Designer.Editors.AllowConnectToDataInGallery)
                        report.Dictionary.TryDisconnect();
                }

                this.groupBoxDataColumnGallery.Visibility = columnCount > 0 ? Visibility.Visible : Visibility.Collapsed;
            }));
        }

        private bool IsRtfColumn(StiDataColumn column)
        {
            var columnPath = column.GetColumnPath();
            // The answer comes from the first non-null sampled value alone: bytes or a string are
            // tested for RTF and the result is returned at once. For samples [null, "plain text",
            // RTF text], the answer is false. Values of other types are passed over, and no
            // qualifying value gives false.
            var data = StiDataColumn.GetDataListFromDataColumn(report.Dictionary, columnPath, 3);
            foreach (object value in data)
            {
                if (value != null)
                {
                    if (value is byte[]) return StiRtfHelper.IsRtfBytes(value as byte[]);

                    if (value is string) return StiRtfHelper.IsRtfText(value as string);
                }
            }
            return false;
        }

        private List<StiDataColumn> GetColumns()
        {
            // Takes every column of every data source, then keeps only byte[] and string columns,
            // the only types sampled for RTF.
            IEnumerable<StiDataColumn> columns = report.Dictionary.DataSources.ToList().SelectMany(d => d.Columns.ToList());
            return columns.Where(c => c.Type == typeof(byte[]) || c.Type == typeof(string)).ToList();
        }

        private string GetCurrentDataColumn()
        {
            // Path of the currently selected tree node; the as cast passes null when the selection
            // is not a tree item.
            return Dictionary.StiWpfDataBuilderEx.GetColumnPathFromNode(this.treeViewDataColumn.SelectedItem as StiTreeViewItem);
        }

        private void DataColumnGallery_Click(object sender, RoutedEventArgs e)
        {
            wrapPanelGallery.Children
                .Cast<Control>()
                .Where(c => c is StiToggleButton && c != sender)
                .Cast<StiToggleButton>()
                .ToList()
                .ForEach(c => c.IsChecked = false);

            var button = sender as StiToggleButton;
            if (button != null)
            {
                // Tags in this gallery are column paths; the tree node selected here is what
                // ButonOkClick reads on the data column page.
                var columnPath = button.Tag as string;
                if (columnPath != null)
                {
                    StiTreeViewHelper.SelectNode(columnPath, treeViewDataColumn.Items, report);
                }
            }
        }

        private void BuildDataColumn()
        {
            // The tree is built with the component's current DataColumn; BuildDataColumnGallery
            // later reads the tree's selection.
            dataBuilder.BuildTreeView(report, treeViewDataColumn, richText.DataColumn);
        }
        private void BuildFileHistory()
        {
            // Visibility is set from the list count now, while the buttons are added in deferred
            // work.
            this.groupBoxFileGallery.Visibility = fileHistoryList.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
            this.wrapPanelFileGallery.Children.Clear();

            Dispatcher.BeginInvoke(new Action(() =>
            {
                foreach (var file in fileHistoryList)
                {
                    // The button label is just the file name; the full path stays in the Tag and
                    // the tooltip.
                    var fileName = Path.GetFileName(file);
                    // This opens each history file. An unreadable file is shown as a text file.
                    var type = IsRtfFile(file) ? "Rtf" : "Txt";
                    var button = this.CreateGalleryButton(fileName, GetImage(type), file);
                    button.IsChecked = textBoxFile.Text == fileName;
                    button.Click += FileHistory_Click;
                    button.MouseDoubleClick += ButonOkClick;
                    button.ContextMenu = contextMenuHistory;
                    button.ToolTip = file;
                    this.wrapPanelFileGallery.Children.Add(button);
                }
            }));
        }

        private bool IsRtfFile(string fileName)
        {
            // Reads the first six bytes; a shorter file leaves the rest of the buffer zero, and
            // any open or read error counts as not RTF. FileShare.ReadWrite lets the file be read
            // while another process has it open for writing.
            var buffer = new byte[6];
            try
            {
                using (var rdr = new BinaryReader(new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                    rdr.Read(buffer, 0, 6);
            }
            catch
            {
                return false;
            }

            return StiRtfHelper.IsRtfBytes(buffer);
        }

        private void FileHistory_Click(object sender, EventArgs e)
        {
            // Every history button, including the clicked one, is unchecked, so none stays checked
            // after a click.
            wrapPanelFileGallery.Children
                .Cast<Control>()
                .Where(c => c is StiToggleButton)
                .Cast<StiToggleButton>()
                .ToList()
                .ForEach(c => c.IsChecked = false);

            var button = sender as StiToggleButton;
            if (button != null)
            {
                string file = button.Tag as string;
                if (file != null)
                {
                    // Only the text box and preview change here; the file becomes the source when
                    // OK is pressed.
                    textBoxFile.Text = file;
                    TryLoadRtfFromFile();
                }
            }
        }

        private void AddToFileHistory(string file)
        {
            // Blank paths are ignored, and exact duplicates (case-sensitive string comparison) are
            // not added again; new entries go to the end.
            if (string.IsNullOrWhiteSpace(file))
                return;

            if (fileHistoryList.All(f => f != file))
                fileHistoryList.Add(file);
        }

        private void RemoveFileFromHistory(string file)
        {
            if (file == null) return;
            // List.Remove drops only the first equal entry, which is enough because duplicates are
            // never added.
            fileHistoryList.Remove(file);
        }

        private void TryLoadRtfFromFile()
        {
            // The preview is hidden first; every early return and any error leave it hidden, and
            // only a successful load shows it.
            this.textFilePreview.Visibility = Visibility.Collapsed;

            try
            {
                if (string.IsNullOrWhiteSpace(textBoxFile.Text))
                {
                    return;
                }

                if (!File.Exists(textBoxFile.Text))
                {
                    return;
                }

                // The whole file is read as text and turned into bytes with Encoding.Default for
                // the stream that Selection.Load needs. Content that looks like RTF loads as RTF,
                // anything else as plain text.
                var text = File.ReadAllText(textBoxFile.Text);
                var stream = new MemoryStream(Encoding.Default.GetBytes(text));

                if (StiRtfHelper.IsRtfText(text))
                {
                    this.textFilePreview.Selection.Load(stream, System.Windows.DataFormats.Rtf);
                }
                else
                {
                    this.textFilePreview.Selection.Load(stream, System.Windows.DataFormats.Text);
                }

                this.textFilePreview.Visibility = Visibility.Visible;
            }
            catch
            {
                this.textFilePreview.Visibility = Visibility.Collapsed;
            }
        }

        private void BuildHyperlinkHistory()
        {
            // Works like BuildFileHistory: visibility now, buttons in deferred work.
            this.groupBoxHyperlinkGallery.Visibility = hyperlinkHistoryList.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
            this.wrapPanelHyperlinkGallery.Children.Clear();

            Dispatcher.BeginInvoke(new Action(() =>
            {
                foreach (var hyperlink in hyperlinkHistoryList)
                {
                    // The label is the last path segment, so "docs/report.rtf" gives "report.rtf";
                    // every hyperlink gets the Rtf icon.
                    var file = Path.GetFileName(hyperlink);
                    var button = this.CreateGalleryButton(file, GetImage("Rtf"), hyperlink);
                    button.IsChecked = textBoxHyperlink.Text == file;
                    button.Click += HyperlinkHistoryClick;
                    button.MouseDoubleClick += ButonOkClick;
                    button.ContextMenu = contextMenuHistory;
                    button.ToolTip = hyperlink;
                    this.wrapPanelHyperlinkGallery.Children.Add(button);
                }
            }));
        }

        private void TryLoadRtfFromHyperlink()
        {
            // Blank text returns before the deferred work and leaves the preview as it is.
            if (string.IsNullOrWhiteSpace(textBoxHyperlink.Text)) return;

            Dispatcher.BeginInvoke(new Action(() =>
            {
                try
                {
                    // The page is rechecked when the deferred work runs, so a call made while
                    // another page is selected, as from buttonHyperlink_Click, does nothing.
                    if (this.tabControl.SelectedItem != this.pageHyperlink)
                    {
                        return;
                    }

                    if (string.IsNullOrWhiteSpace(textBoxHyperlink.Text))
                    {
                        this.textHyperlinkPreview.Visibility = Visibility.Collapsed;
                        return;
                    }

                    // GetString resolves the hyperlink through the report; a blank result or any
                    // exception hides the preview.
                    var text = StiHyperlinkProcessor.GetString(report, this.textBoxHyperlink.Text);
                    if (string.IsNullOrWhiteSpace(text))
                    {
                        this.textHyperlinkPreview.Visibility = Visibility.Collapsed;
                        return;
                    }

                    var stream = new MemoryStream(Encoding.Default.GetBytes(text));

                    if (StiRtfHelper.IsRtfText(text))
                    {
                        this.textHyperlinkPreview.Selection.Load(stream, System.Windows.DataFormats.Rtf);
                    }
                    else
                    {
                        this.textHyperlinkPreview.Selection.Load(stream, System.Windows.DataFormats.Text);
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
            // As in the file history, every button is unchecked, the clicked one included.
            wrapPanelHyperlinkGallery.Children
                .Cast<Control>()
                .Where(c => c is StiToggleButton)
                .Cast<StiToggleButton>()
                .ToList()
                .ForEach(c => c.IsChecked = false);

            var button = sender as StiToggleButton;
            if (button != null)
            {
                string hyperlink = button.Tag as string;
                if (hyperlink != null)
                {
                    textBoxHyperlink.Text = hyperlink;
                    TryLoadRtfFromHyperlink();
                }
            }
        }

        private void AddToHyperlinkHistory(string hyperlink)
        {
            if (string.IsNullOrWhiteSpace(hyperlink))
                return;

            // Resource hyperlinks are left out of the history.
            if (StiHyperlinkProcessor.IsResourceHyperlink(hyperlink)) return;

            if (hyperlinkHistoryList.All(f => f != hyperlink))
                hyperlinkHistoryList.Add(hyperlink);
        }

        private void RemoveHyperlinkFromHistory(string hyperlink)
        {
            if (hyperlink == null) return;
            hyperlinkHistoryList.Remove(hyperlink);
        }

        private void GroupBoxFilesPreviewDrop(object sender, DragEventArgs e)
        {
            // The drop is marked handled up front. Only the first dropped file whose lower-cased
            // extension IsTextType accepts is loaded, and the rest are ignored.
            e.Handled = true;

            if (e.Data == null) return;

            if (e.Data.GetData(System.Windows.DataFormats.FileDrop) is string[] files && files.Length > 0)
                foreach (var file in files.Where(f => f != null))
                {
                    var extension = Path.GetExtension(file).ToLowerInvariant();
                    if (StiResourceTypeHelper.IsTextType(extension))
                    {
                        this.textBoxFile.Text = file;
                        TryLoadRtfFromFile();
                        break;
                    }
                }
        }

        private void GroupBoxFilesPreviewDragOver(object sender, DragEventArgs e)
        {
            // Any drop carrying a non-empty file list shows the move effect; extensions are
            // checked only on drop.
            e.Effects = DragDropEffects.None;
            e.Handled = true;

            if (e.Data == null) return;

            if (e.Data.GetData(System.Windows.DataFormats.FileDrop) is string[] files && files.Length != 0)
                e.Effects = DragDropEffects.Move;
        }
        #endregion
    }
}
