/*
 * A modal designer dialog that edits where a sub-report component gets its content: another page
 * of the same report, a report file, or a hyperlink expression (with a gallery of report
 * resources). It also edits the component's parameter list. The constructor takes the collection
 * returned by the component's Parameters.Clone() and locks designer panels. Edits go into that
 * collection and the dialog's controls, and only the OK path writes them back to the component.
 * The page list is filled lazily when its tab is selected, and closing the window saves its size
 * and unlocks the designer with the state returned by the initial lock.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using ObtaFen.Components;
using ObtaFen.Dictionary;
using ObtaFen.Editors;
using ObtaFen.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace ObtaFen.Components
{
    /// <summary>
    /// Interaction logic for StiCloudSubReportPageSelectWindow.xaml
    /// </summary>
    public sealed partial class StiCloudSubReportPageSelectWindow : StiWindow
    {
        #region Fields
        /// <summary>
        /// Lock state returned by the constructor's Lock call; This_Closed hands it back to Unlock
        /// so the designer panels return to how they were.
        /// </summary>
        private StiPanelsState windowState;
        private StiDesignerControl designerControl;
        private StiSubReport component;
        /// <summary>
        /// Pages listed in listBoxPanels, offset by one: list item 0 is the "not assigned" entry,
        /// so list item i maps to datas[i - 1]. It is only filled by Build.
        /// </summary>
        private List<StiPage> datas;
        /// <summary>
        /// Last expression taken from the dictionary tree by ButtonGetFromDictionaryClick.
        /// </summary>
        private string textDrag;
        private StiParametersCollection parameters;
        /// <summary>
        /// Stays false unless the OK path sets it. Escape and Cancel close the window without
        /// touching it.
        /// </summary>
        private bool resDialogResult;
        #endregion

        #region Properties
        /// <summary>
        /// The setter rebuilds the parameter list box, so assigning a collection is enough to show
        /// it; the constructor relies on this.
        /// </summary>
        internal StiParametersCollection Parameters
        {
            get
            {
                return this.parameters;
            }
            set
            {
                this.parameters = value;
                this.BuildParameters();
            }
        }

        /// <summary>
        /// The setter closes the window, so assigning it is the last step of a commit.
        /// </summary>
        public bool ResDialogResult
        {
            get
            {
                return this.resDialogResult;
            }
            set
            {
                this.resDialogResult = value;
                Close();
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Assigns the toolbar and tab icons. Called once from the constructor after
        /// InitializeComponent so the named controls exist.
        /// </summary>
        private void DoScale()
        {
            buttonGetFromDictionary.Content = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.GetItem());

            StiDesignerWpfImages.InitImage(imageAdd, StiDesignerWpfImages.Actions.NewDataParameter(), false);
            buttonRemove.Content = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.Delete());
            buttonMoveUp.Content = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.MoveUp());
            buttonMoveDown.Content = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.MoveDown());

            StiDesignerWpfImages.InitImage(pagePageImage, StiDesignerWpfImages.Tasks.SubReportPage(), false);
            StiDesignerWpfImages.InitImage(pageFileImage, StiDesignerWpfImages.Tasks.SubReportFile(), false);
            StiDesignerWpfImages.InitImage(pageURLImage, StiDesignerWpfImages.Tasks.SubReportHyperlink(), false);
            StiDesignerWpfImages.InitImage(pageParametersImage, StiDesignerWpfImages.Tasks.SubReportParameters(), false);
            this.buttonHyperlink.Content = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.EditSmall());
        }

        public void Localize()
        {
            // Localized labels have their trailing colon removed here, and button captions below
            // have the '&' mnemonic marker removed.
            labelName.Text = StiLocalization.Get("Report", "LabelName").Replace(":", "");
            labelExpression.Text = StiLocalization.Get("Report", "LabelExpression").Replace(":", "");
            this.labelFileName.Text = StiLocalization.Get("Cloud", "labelFileName").Replace(":", "");
            this.labelHyperlink.Text = StiLocalization.Get("PropertyMain", "Hyperlink").Replace(":", "");

            Title = StiLocalization.Get("Components", "StiSubReport");

            this.pagePageLabel.Text = StiLocalization.Get("Components", "StiPage");
            this.pageFileLabel.Text = StiLocalization.Get("PropertyMain", "File");
            this.pageURLLabel.Text = StiLocalization.Get("PropertyMain", "Hyperlink");
            this.pageParametersLabel.Text = StiLocalization.Get("PropertyMain", "Parameters");
            this.textBlockAdd.Text = StiLocalization.Get("Buttons", "Add");

            this.groupBoxGallery.Header = StiLocalization.Get("Report", "Gallery");

            buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
        }

        /// <summary>
        /// Fills the page list with a "not assigned" entry plus every report page except the one
        /// holding this component, and preselects the page the component already uses. If none
        /// matches, index 0 stays selected.
        /// </summary>
        private void Build()
        {
            listBoxPanels.Items.Clear();

            var emptyElem = new StiListBoxItem
            {
                Height = 26,
                VerticalContentAlignment = VerticalAlignment.Center,
                Padding = new Thickness(4, 0, 0, 0),
                Content = "[" + StiLocalization.Get("Report", "NotAssigned") + "]"
            };
            this.listBoxPanels.Items.Add(emptyElem);
            // Default selection is "not assigned"; the loop below moves it when it meets the
            // currently assigned sub-report page.
            this.listBoxPanels.SelectedIndex = 0;

            this.datas = new List<StiPage>();
            StiReport report = this.component.Report;
            foreach (StiPage page in report.Pages)
            {
                // The component's own page is left out, so a sub-report cannot be pointed at the
                // page it sits on.
                if (page != this.component.Page)
                {
                    // Added in step with the list item so that datas[index - 1] matches
                    // listBoxPanels index.
                    this.datas.Add(page);
                    StiListBoxItem elem = new StiListBoxItem
                    {
                        Height = 26,
                        Padding = new Thickness(4, 0, 0, 0),
                        VerticalContentAlignment = VerticalAlignment.Center,
                        Content = page.Name
                    };
                    this.listBoxPanels.Items.Add(elem);
                    if (page == this.component.SubReportPage)
                    {
                        this.listBoxPanels.SelectedIndex = this.listBoxPanels.Items.Count - 1;
                    }
                }
            }
        }

        /// <summary>
        /// Shows one toggle button per report resource of type Report or ReportSnapshot that has
        /// content, and hides the gallery box when there are none. The resource already named in
        /// the hyperlink text is preselected.
        /// </summary>
        private void BuildGallery()
        {
            List<StiResource> images =
                this.component.Report.Dictionary.Resources.ToList().Where(v => (v.Type == StiResourceType.Report || v.Type == StiResourceType.ReportSnapshot) && v.Content != null).ToList();

            this.groupBoxGallery.Visibility = images.Any() ? Visibility.Visible : Visibility.Collapsed;

            this.wrapPanelGallery.Children.Clear();
            // Resource name taken from the current hyperlink text. This_Loaded sets that text
            // before calling here, so an existing resource link is checked on open.
            string selectedImageName = StiHyperlinkProcessor.GetResourceNameFromHyperlink(this.textBoxHyperlink.Text);
            foreach (var img in images)
            {
                try
                {
                    var button = this.CreateGalleryButton(img.Name, img);
                    button.Click += this.ImageGallery_Click;

                    // Calling the click handler directly also resets the other buttons and
                    // rewrites the hyperlink text in resource form.
                    if (selectedImageName == img.Name)
                    {
                        button.IsChecked = true;
                        this.ImageGallery_Click(button, EventArgs.Empty);
                    }

                    button.ToolTip = $"{StiLocalization.Get("PropertyMain", "Resource")}: {img.Name}";

                    this.wrapPanelGallery.Children.Add(button);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Builds a gallery toggle button and tries to give it a thumbnail of the resource's first
        /// page. Any failure, including a tag that is not a StiResource, leaves the button with
        /// text only.
        /// </summary>
        private GalleryToggleButton CreateGalleryButton(string name, object tag)
        {
            var button = new GalleryToggleButton
            {
                Margin = new Thickness(4, 0, 0, 4),
                Text = name,
                Tag = tag,
                Width = 80
            };

            try
            {
                StiPage page;
                StiResource res = tag as StiResource;

                StiReport report = new StiReport();
                // A snapshot holds rendered pages, so its first rendered page is used. A report
                // template is loaded instead and its first design page is used.
                if (res.Type == StiResourceType.ReportSnapshot)
                {
                    report.LoadDocument(res.Content);
                    page = report.RenderedPages[0];
                }
                else
                {
                    report.Load(res.Content);
                    page = report.Pages[0];
                }
                // The thumbnail is requested at 50; the image is then held to 50 high and at most
                // 76 wide so it fits inside the 80-wide button.
                byte[] bytes = page.GetThumbnailAsBytes(50);
                Image image = ConvertImageToWpfImage(bytes);
                image.Height = 50;
                image.MaxWidth = 76;
                image.Stretch = Stretch.Uniform;
                button.Icon = image;
            }
            catch
            {
            }

            return button;
        }

        /// <summary>
        /// Turns thumbnail bytes into a WPF Image sized to the decoded bitmap. Width and Height are
        /// read inside the using block, before the drawing image is disposed.
        /// </summary>
        private static System.Windows.Controls.Image ConvertImageToWpfImage(byte[] image)
        {
            using (System.Drawing.Image drawingImage = StiImageConverter.BytesToImage(image, 200, 200))
            {
                return new Image
                {
                    Stretch = Stretch.None,
                    Source = StiWpfImageHelper.GetImageSource(drawingImage),
                    Width = drawingImage.Width,
                    Height = drawingImage.Height
                };
            }
        }

        /// <summary>
        /// Unchecks every gallery button so that, together with ImageGallery_Click, at most one
        /// stays checked.
        /// </summary>
        private void ResetImageGallerySelection()
        {
            foreach (var child in this.wrapPanelGallery.Children)
            {
                var button = child as GalleryToggleButton;
                if (button != null)
                {
                    button.IsChecked = false;
                }
            }
        }

        /// <summary>
        /// Runs once: the handler unsubscribes itself. It selects the tab that matches the
        /// component's current SubReportUrl, then builds the gallery.
        /// </summary>
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.Loaded -= This_Loaded;

            // A file link fills the file box and opens the file tab. Any other non-empty URL goes
            // to the hyperlink tab in packed form. An empty URL leaves the default tab.
            if (StiHyperlinkProcessor.IsFileHyperlink(this.component.SubReportUrl))
            {
                this.buttonEditFilePath.Text = StiHyperlinkProcessor.GetFileNameFromHyperlink(this.component.SubReportUrl);
                this.tabControl.SelectedItem = this.pageFile;
            }
            else if (!string.IsNullOrEmpty(this.component.SubReportUrl))
            {
                this.textBoxHyperlink.Text = StiExpressionPacker.PackExpression(this.component.SubReportUrl, this.component.Report.Designer, true);
                this.tabControl.SelectedItem = this.pageURL;
            }

            // Built after the hyperlink box is filled so the matching resource button can be
            // preselected.
            this.BuildGallery();
        }

        private void This_Closed(object sender, EventArgs e)
        {
            // The 700 x 550 size is the same default the constructor passes to LoadStateWindow.
            StiWindowHelper.SaveStateWindow(this, new System.Drawing.Size(700, 550));
            this.designerControl.Unlock(this.windowState);
        }
        /// <summary>
        /// Escape closes without committing, so the component is left unchanged.
        /// </summary>
        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        /// <summary>
        /// Commits the dialog. The selected tab index decides which source is written: 0 page, 1
        /// file, 2 hyperlink. Parameters are always written back, then the window closes via
        /// ResDialogResult.
        /// </summary>
        private void buttonOKClick(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.designerControl.Report != null)
                this.designerControl.Report.IsModified = true;

            int modeUrl = this.tabControl.SelectedIndex;
            // On the parameters tab (index 3 or above) the source is inferred: only when exactly
            // one of page, file and hyperlink is filled is that one used. For example, page list
            // index 2 with empty file and hyperlink boxes gives count 1 and mode 0. With zero or
            // several filled, modeUrl stays at 3 or above, no switch case matches, and the source
            // is left as it was.
            if (modeUrl >= 3)
            {
                int countSelected = 0;
                if (this.listBoxPanels.SelectedIndex > 0) 
                    countSelected++;

                if (!string.IsNullOrEmpty(this.buttonEditFilePath.Text)) 
                    countSelected++;
                
                if (!string.IsNullOrEmpty(this.textBoxHyperlink.Text)) 
                    countSelected++;

                if (countSelected == 1)
                {
                    if (this.listBoxPanels.SelectedIndex > 0) 
                        modeUrl = 0;
                    else if (!string.IsNullOrEmpty(this.buttonEditFilePath.Text)) 
                        modeUrl = 1;
                    else if (!string.IsNullOrEmpty(this.textBoxHyperlink.Text)) 
                        modeUrl = 2;
                }
            }

            switch (modeUrl)
            {
                case 0:
                    // The list index is shifted by one because item 0 is "not assigned". Index 0
                    // clears the page. The URL is always cleared so only the page source remains.
                    this.component.SubReportPage =
                        this.listBoxPanels.SelectedIndex > 0 ? this.datas[this.listBoxPanels.SelectedIndex - 1] : null;

                    this.component.SubReportUrl = string.Empty;
                    break;

                case 1:
                    // The file path is stored in file-link form. The page is cleared only when a
                    // URL was actually set; an empty file box clears the URL but keeps any page.
                    this.component.SubReportUrl = !string.IsNullOrEmpty(this.buttonEditFilePath.Text)
                        ? StiHyperlinkProcessor.CreateFileName(this.buttonEditFilePath.Text)
                        : string.Empty;

                    if (!string.IsNullOrEmpty(this.component.SubReportUrl))
                        this.component.SubReportPage = null;
                    break;

                case 2:
                    // The hyperlink text is unpacked from its editing form before it is stored. As
                    // with the file case, the page is cleared only for a non-empty URL.
                    this.component.SubReportUrl = !string.IsNullOrEmpty(this.textBoxHyperlink.Text)
                        ? StiExpressionPacker.UnPackExpression(this.textBoxHyperlink.Text, component.Report.Designer, true)
                        : string.Empty;

                    if (!string.IsNullOrEmpty(this.component.SubReportUrl))
                        this.component.SubReportPage = null;
                    break;
            }
            // Writes the edited collection back, including when the source itself was left
            // unchanged.
            this.component.Parameters = this.parameters;
            ResDialogResult = true;
        }

        private void buttonCancelClick(object sender, System.Windows.RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// A double click in the page list commits at once as if OK were pressed; the handler
        /// ignores both arguments, so nulls are passed.
        /// </summary>
        private void listBoxDoubleClick(object sender, MouseButtonEventArgs e)
        {
            this.buttonOKClick(null, null);
        }

        /// <summary>
        /// Tab index 3 gets a Dictionary lock, which lines up with ButtonGetFromDictionaryClick
        /// reading the designer's dictionary tree. Any other tab locks all panels.
        /// </summary>
        private void tabControlSelectionChanged(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            int modePage = this.tabControl.SelectedIndex;
            if (modePage == 3)
                this.designerControl.Lock(false, true, StiLockPanelsState.Dictionary, StiLockSelectedPanel.Dictionary);
            else
                this.designerControl.LockAll(true);

            // The page list is built on the first visit to its tab. Once Build has run, the list
            // always holds at least the "not assigned" item, so it is not rebuilt.
            if (this.pagePage.IsSelected && this.listBoxPanels.Items.Count == 0)
            {
                this.Build();
            }
        }

        private void buttonEditFilePathRunClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // The filter joins four localized file-type entries with '|'.
            var openFileDialog = new Microsoft.Win32.OpenFileDialog
            {
                Filter = StiLocalization.Get("FileFilters", "ReportFiles") + "|" + StiLocalization.Get("FileFilters", "DocumentFiles") +
                    "|" + StiLocalization.Get("FileFilters", "PackedDocumentFiles") + "|" + StiLocalization.Get("FileFilters", "PackedReportFiles"),
                RestoreDirectory = true
            };

            var res = openFileDialog.ShowDialog();
            // A cancelled dialog or an empty name keeps the previous path.
            if (res == true && !string.IsNullOrEmpty(openFileDialog.FileName))
            {
                this.buttonEditFilePath.Text = openFileDialog.FileName;
            }
        }

        private void buttonHyperlink_Click(object sender, RoutedEventArgs e)
        {
            // The text is packed for the expression editor; OnHyperlinkClosed unpacks the result
            // with the same flag.
            string text = StiExpressionPacker.PackExpression(this.textBoxHyperlink.Text, component.Report.Designer, false);

            StiModalDialogLauncher.RunTextEditorWindow(
                this.designerControl,
                this.component.Report,
                text,
                StiCodeEditorMode.EditorExpression,
                null,
                this.OnHyperlinkClosed);
        }

        /// <summary>
        /// Called when the text editor closes. The sender is cast to StiCloudTextEditorWindow, and
        /// the hyperlink text changes only when that window reports a confirmed result.
        /// </summary>
        private void OnHyperlinkClosed(object sender, EventArgs e)
        {
            StiCloudTextEditorWindow textEditorWindow = (StiCloudTextEditorWindow)sender;

            if (textEditorWindow.ResDialogResult)
            {
                this.textBoxHyperlink.Text = StiExpressionPacker.UnPackExpression(textEditorWindow.TextValue, this.component.Report.Designer, false);
            }
        }

        /// <summary>
        /// Makes the clicked button the only checked one and sets the hyperlink text to the
        /// resource-link form of its resource name.
        /// </summary>
        private void ImageGallery_Click(object sender, EventArgs e)
        {
            this.ResetImageGallerySelection();

            var button = sender as GalleryToggleButton;
            if (button != null)
            {
                button.IsChecked = true;

                var img = button.Tag as StiResource;
                if (img != null)
                {
                    this.textBoxHyperlink.Text = StiHyperlinkProcessor.CreateResourceName(img.Name);
                }
            }
        }
        #endregion

        #region Methods.Datas
        /// <summary>
        /// Header for a parameter list item: an icon at child 0 and the name at child 1.
        /// TextBoxNameTextChanged relies on that order to update the name.
        /// </summary>
        private StackPanel GetItemHeaderParameter(StiParameter parameter)
        {
            StackPanel panel = new StackPanel
            {
                Orientation = System.Windows.Controls.Orientation.Horizontal,
                IsHitTestVisible = false
            };

            Image image = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.Parameters());
            image.Margin = new Thickness(4, 0, 4, 0);

            TextBlock lab = new TextBlock();
            if (parameter.Name != null)
                lab.Text = parameter.Name;
            lab.VerticalAlignment = VerticalAlignment.Center;

            panel.Children.Add(image);
            panel.Children.Add(lab);

            return panel;
        }

        /// <summary>
        /// Converts a dictionary tree node into expression text by its Tag type. The checks do not
        /// stop at a match, so a later matching type overrides an earlier one. Returns an empty
        /// string when no type matches.
        /// </summary>
        private string GetDragDropText(StiTreeViewItem treeItem)
        {
            string text = null;

            //simple item
            if (treeItem.Tag is string)
                text = treeItem.Tag.ToString();

            //DataColumn
            if (treeItem.Tag is StiDataColumn)
                text = "{" + StiCloudDataBuilderEx.GetColumnPathFromNode(treeItem, false) + "}";

            //DataParameter
            if (treeItem.Tag is StiDataParameter)
                text = StiCloudDataBuilderEx.GetParameterPathFromNode(treeItem);

            //PropertyInfo
            if (treeItem.Tag is PropertyInfo)
                text = StiCloudDataBuilderEx.GetPropertyInfoPathFromNode(treeItem);

            StiAggregateFunctionService agregateItem = treeItem.Tag as StiAggregateFunctionService;
            if (agregateItem != null)
                text = agregateItem.ServiceName + "()";

            StiVariable varItem = treeItem.Tag as StiVariable;
            if (varItem != null) 
                text = StiVariable.GetExpressionString(varItem);

            StiFunction function = treeItem.Tag as StiFunction;
            // Argument slots are left empty and separated by commas. For example, a function with
            // three argument names gives "Name(,,)", and one with none gives "Name()".
            if (function != null)
                text = string.Format("{0}({1})", function.FunctionName, 
                    function.ArgumentNames == null || function.ArgumentNames.Length == 0 ? 
                    string.Empty : new string(',', function.ArgumentNames.Length - 1));

            StiFormatService format = treeItem.Tag as StiFormatService;
            if (format != null)
                text = "Format(\"" + format.NativeFormatString + "\", \"\")";

            //fixed code for add brackets
            if (text == null) 
                return string.Empty;

            // Text with no '{' is wrapped in braces, with "IDENT" removed. The next step removes
            // the first and last character of text that starts with '{'. So "{Customers.Name}"
            // becomes "Customers.Name", and "MyVar" becomes "{MyVar}" and then "MyVar" again.
            if (text.Length > 0 && text.IndexOf("{", StringComparison.InvariantCulture) == -1)
                text = "{" + text.Replace("IDENT", "") + "}";

            if (text.Length > 0 && text[0] == '{')
                text = text.Substring(1, text.Length - 2);

            return text;
        }

        /// <summary>
        /// Rebuilds the list from the current collection in collection order and selects the first
        /// item. That selection fires ListBoxParametersSelectionChanged, which fills the editors.
        /// </summary>
        private void BuildParameters()
        {
            this.listBoxParameters.Items.Clear();
            foreach (StiParameter parameter in this.parameters)
            {
                this.AddParameter(parameter);
            }
            if (this.listBoxParameters.Items.Count > 0)
            {
                this.listBoxParameters.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// The item's Tag holds the parameter itself, and every edit handler reaches the parameter
        /// through it.
        /// </summary>
        private void AddParameter(StiParameter parameter)
        {
            StiListBoxItem elem = new StiListBoxItem
            {
                Height = 26,
                Content = GetItemHeaderParameter(parameter),
                VerticalContentAlignment = VerticalAlignment.Center,
                Padding = new Thickness(4, 0, 0, 0),
                Tag = parameter
            };
            this.listBoxParameters.Items.Add(elem);
        }

        /// <summary>
        /// Enables Remove whenever an item is selected. Move Up and Move Down are enabled only
        /// where a neighbour exists; for example, with 3 items at index 0, Up is off and Down is
        /// on. The property grid is hidden when nothing is selected.
        /// </summary>
        private void CheckStates()
        {
            int index = this.listBoxParameters.SelectedIndex;
            if (index == -1)
            {
                this.buttonRemove.IsEnabled = false;
                this.buttonMoveUp.IsEnabled = false;
                this.buttonMoveDown.IsEnabled = false;
            }
            else
            {
                this.buttonRemove.IsEnabled = true;
                if (this.listBoxParameters.Items.Count > 1)
                {
                    this.buttonMoveUp.IsEnabled = index > 0;
                    this.buttonMoveDown.IsEnabled = index < this.listBoxParameters.Items.Count - 1;
                }
                else
                {
                    this.buttonMoveUp.IsEnabled = false;
                    this.buttonMoveDown.IsEnabled = false;
                }
            }

            this.gridProperties.Visibility = index == -1 ? Visibility.Collapsed : Visibility.Visible;
        }
        #endregion

        #region Events.Datas
        /// <summary>
        /// Creates the collection if needed and appends the new parameter to both the collection
        /// and the list, keeping their indices aligned. Selecting the new item loads it into the
        /// editors.
        /// </summary>
        private void ButtonAddClick(object sender, RoutedEventArgs e)
        {
            if (this.parameters == null)
            {
                this.parameters = new StiParametersCollection();
            }

            StiParameter parameter = new StiParameter
            {
                Name = StiLocalization.Get("PropertyMain", "Parameter")
            };
            this.parameters.Add(parameter);
            this.AddParameter(parameter);
            (listBoxParameters.Items[listBoxParameters.Items.Count - 1] as ListBoxItem).IsSelected = true;
        }

        /// <summary>
        /// Removes the selected parameter by reference from the collection and its item from the
        /// list, then selects the first remaining item. Remove is disabled by CheckStates when
        /// nothing is selected.
        /// </summary>
        private void ButtonRemoveClick(object sender, RoutedEventArgs e)
        {
            var elem = this.listBoxParameters.SelectedItem as ListBoxItem;
            var parameter = elem.Tag as StiParameter;

            this.parameters.Remove(parameter);
            this.listBoxParameters.Items.Remove(elem);
            if (this.listBoxParameters.Items.Count > 0)
            {
                (this.listBoxParameters.Items[0] as ListBoxItem).IsSelected = true;
            }
        }

        /// <summary>
        /// Swaps the selected parameter with the one above it in both the list and the collection
        /// at the same index. This relies on list order matching collection order, which
        /// BuildParameters and ButtonAddClick keep.
        /// </summary>
        private void ButtonMoveUpClick(object sender, RoutedEventArgs e)
        {
            int index = this.listBoxParameters.SelectedIndex;
            if (index > 0)
            {
                var item = this.listBoxParameters.Items[index];
                var parameter = this.parameters[index];

                this.listBoxParameters.Items.RemoveAt(index);
                this.parameters.RemoveAt(index);
                index--;
                this.listBoxParameters.Items.Insert(index, item);
                this.parameters.Insert(index, parameter);
                this.listBoxParameters.SelectedIndex = index;
            }
        }

        /// <summary>
        /// Moves the selected parameter one place down in both the list and the collection. It
        /// depends on CheckStates disabling the button on the last item, because this method only
        /// checks index &gt;= 0.
        /// </summary>
        private void ButtonMoveDownClick(object sender, RoutedEventArgs e)
        {
            int index = this.listBoxParameters.SelectedIndex;
            if (index >= 0)
            {
                var item = this.listBoxParameters.Items[index];
                var parameter = this.parameters[index];

                this.listBoxParameters.Items.RemoveAt(index);
                this.parameters.RemoveAt(index);
                index++;
                this.listBoxParameters.Items.Insert(index, item);
                this.parameters.Insert(index, parameter);
                this.listBoxParameters.SelectedIndex = index;
            }
        }

        /// <summary>
        /// Loads the selected parameter's name and expression into the editors. Setting those texts
        /// fires their TextChanged handlers, which write the same values back to the same
        /// parameter.
        /// </summary>
        private void ListBoxParametersSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            e.Handled = true;

            var elem = this.listBoxParameters.SelectedItem as ListBoxItem;
            if (elem != null)
            {
                StiParameter parameter = elem.Tag as StiParameter;
                this.textBoxName.Text = parameter.Name;
                this.editor.Text = parameter.Expression.Value;
            }
            this.CheckStates();
        }

        /// <summary>
        /// The toggled state is stored in the editor settings (load, set, save) and applied to the
        /// expression editor's wrapping.
        /// </summary>
        private void MenuItemWordWrapClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            this.menuItemWordWrap.IsChecked = !this.menuItemWordWrap.IsChecked;
            StiSettings.Load();
            StiSettings.Set("Editor", "WordWrap", this.menuItemWordWrap.IsChecked);
            StiSettings.Save();

            this.editor.TextWrapping = this.menuItemWordWrap.IsChecked ? TextWrapping.Wrap : TextWrapping.NoWrap;
        }

        /// <summary>
        /// Takes the node selected in the designer's dictionary tree and replaces the expression
        /// with its text. Through EditorTextChanged this also updates the selected parameter.
        /// </summary>
        private void ButtonGetFromDictionaryClick(object sender, RoutedEventArgs e)
        {
            StiTreeViewItem selectedNode = this.designerControl.DictionaryPanelService.DictionaryControl.tvData.SelectedItem as StiTreeViewItem;
            if (selectedNode != null)
            {
                this.textDrag = this.GetDragDropText(selectedNode);
                if (this.textDrag == null)
                    return;

                this.editor.Text = this.textDrag;
            }
        }

        /// <summary>
        /// Copies the typed name to the selected parameter and to its list header's text block
        /// (child 1 from GetItemHeaderParameter).
        /// </summary>
        private void TextBoxNameTextChanged(object sender, TextChangedEventArgs e)
        {
            var elem = this.listBoxParameters.SelectedItem as ListBoxItem;
            var parameter = elem.Tag as StiParameter;
            parameter.Name = this.textBoxName.Text;

            var panel = elem.Content as StackPanel;
            var textBlock = panel.Children[1] as TextBlock;
            if (textBlock != null)
                textBlock.Text = this.textBoxName.Text;
        }

        /// <summary>
        /// Every keystroke updates the selected parameter's expression directly. Changes live in
        /// the dialog's collection until OK assigns it to the component.
        /// </summary>
        private void EditorTextChanged(object sender, TextChangedEventArgs e)
        {
            var elem = this.listBoxParameters.SelectedItem as ListBoxItem;
            var parameter = elem.Tag as StiParameter;
            parameter.Expression = this.editor.Text;
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Wires the dialog to a designer and a sub-report component. In design mode it stops after
        /// InitializeComponent. Otherwise it restores the saved window size, takes the collection
        /// from Clone() of the component's parameters, and locks the designer; This_Closed later
        /// releases that lock.
        /// </summary>
        public StiCloudSubReportPageSelectWindow(StiDesignerControl designerControl, StiSubReport component)
        {
            InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiWindowHelper.LoadStateWindow(this, new System.Drawing.Size(700, 550), true);
            this.HelpUrl = "server-manual/index.html?reports_designer_sub_report.htm";

            this.designerControl = designerControl;
            this.component = component;
            // Assigning through the property, not the field, is what fills the parameter list.
            this.Parameters = component.Parameters.Clone() as StiParametersCollection;
            this.windowState = this.designerControl.Lock(false, false, StiLockPanelsState.Dictionary, StiLockSelectedPanel.Dictionary);

            this.DoScale();
            this.Localize();
        }
        #endregion
    }
}
