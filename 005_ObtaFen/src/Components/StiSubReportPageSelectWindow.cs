/*
 * Lets the user choose where a subreport component gets its content: another page of the same
 * report, a report file, or a hyperlink or expression, which can also be picked from a gallery of
 * report and snapshot resources. The same window edits a cloned copy of the component's
 * parameters, with add, delete, rename, expression editing and drag reordering that keep the list
 * items and the collection in the same order. The constructor locks the designer's panels and
 * keeps the returned state, which the Closed handler passes back to Unlock. The Loaded handler
 * selects the starting tab from the component's URL and then builds the gallery. OK writes the
 * chosen source and the parameter copy back to the component.
 */
#region Usings

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using ObtaFen.Dictionary;
using ObtaFen.Editors;
using ObtaFen.Helpers;
using ObtaFen.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Win32;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Components.TextFormats;

#endregion

namespace ObtaFen.Components
{
    public sealed partial class StiSubReportPageSelectWindow : StiWindow
    {
        #region Fields

        /// <summary>
        /// Panel state returned by the designer's Lock call in the constructor; This_Closed hands
        /// it back to Unlock.
        /// </summary>
        private StiPanelsState windowState;
        private StiDesignerControl designerControl;
        private StiSubReport component;
        /// <summary>
        /// Pages shown in the page list, in list order but shifted by one, because list index 0 is
        /// the "not assigned" placeholder: list index i maps to datas[i - 1].
        /// </summary>
        private List<StiPage> datas;
        /// <summary>
        /// Pointer position relative to dragItem when the button went down; a move of more than 3
        /// pixels on either axis from here starts the drag.
        /// </summary>
        private Point dragStartPoint;
        private StiListBoxItemWithDelete dragItem;
        /// <summary>
        /// Item under the pointer during DragOver, and the target the dragged item is placed next
        /// to on Drop.
        /// </summary>
        private StiListBoxItemWithDelete dropTo;
        /// <summary>
        /// True when the pointer was in the upper half of dropTo, so the dragged item goes before
        /// it rather than after it.
        /// </summary>
        private bool dropTop;
        /// <summary>
        /// Working copy of the component's parameters; the component only receives it when OK is
        /// pressed.
        /// </summary>
        private StiParametersCollection parameters;
        private bool resDialogResult;

        #endregion

        #region Methods.Localize

        /// <summary>
        /// Fills the captions from the localization tables. Colons are stripped from label texts
        /// and ampersands from button texts. Called from the constructor.
        /// </summary>
        public void Localize()
        {
            this.labelName.Text = StiLocalization.Get("Report", "LabelName").Replace(":", "");
            this.labelExpression.Text = StiLocalization.Get("Report", "LabelExpression").Replace(":", "");
            this.labelFileName.Text = StiLocalization.Get("Cloud", "labelFileName").Replace(":", "");
            this.labelHyperlink.Text = StiLocalization.Get("PropertyMain", "URL").Replace(":", "");

            this.Title = StiLocalization.Get("Components", "StiSubReport");
            this.pagePageLabel.Text = StiLocalization.Get("Components", "StiPage");
            this.pageFileLabel.Text = StiLocalization.Get("PropertyMain", "File");
            this.pageURLLabel.Text = StiLocalization.Get("PropertyMain", "URL");
            this.pageParametersLabel.Text = StiLocalization.Get("PropertyMain", "Parameters");
            this.buttonAdd.Content = StiLocalization.Get("FormDictionaryDesigner", "DataParameterNew");
            this.groupBoxGallery.Header = StiLocalization.Get("Report", "Gallery");

            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
        }

        #endregion

        #region Methods.PerformScaling

        /// <summary>
        /// Assigns the half-size tab images and the small edit icon shown on the hyperlink button.
        /// </summary>
        private void DoScaling()
        {
            StiControlsWpfImages.InitImage(StiDesignerWpfImages.Tasks.SubReportPage(StiImageSize.OneHalf),
                this.pagePageImage);
            StiControlsWpfImages.InitImage(StiDesignerWpfImages.Tasks.SubReportFile(StiImageSize.OneHalf),
                this.pageFileImage);
            StiControlsWpfImages.InitImage(StiDesignerWpfImages.Tasks.SubReportHyperlink(StiImageSize.OneHalf),
                this.pageURLImage);
            StiControlsWpfImages.InitImage(StiDesignerWpfImages.Tasks.SubReportParameters(StiImageSize.OneHalf),
                this.pageParametersImage);

            this.buttonHyperlink.Content = StiDesignerWpfImages.Actions.EditSmall().ToImage();
        }
        #endregion

        #region Methods

        /// <summary>
        /// Rebuilds the page list. Example: pages A, B and C, the component sits on B and its
        /// SubReportPage is C, so the list is [placeholder, A, C], datas is [A, C] and index 2 is
        /// selected; OK then maps index 2 to datas[1], which is C.
        /// </summary>
        private void Build()
        {
            this.listBoxPanels.Items.Clear();
            // The placeholder always occupies index 0, so the list is never empty after this runs,
            // which stops TabControl_SelectionChanged from building it a second time.
            var item = new StiListBoxItem { Content = "[" + StiLocalization.Get("Report", "NotAssigned") + "]" };

            this.listBoxPanels.Items.Add(item);
            this.listBoxPanels.SelectedIndex = 0;

            this.datas = new List<StiPage>();
            StiReport report = this.component.Report;
            foreach (StiPage page in report.Pages)
            {
                // The page that holds the component is left out, so it can never be chosen as its
                // own subreport page.
                if (page != this.component.Page)
                {
                    this.datas.Add(page);

                    var item1 = new StiListBoxItem { Content = page.Name };
                    this.listBoxPanels.Items.Add(item1);
                    if (page == this.component.SubReportPage)
                        this.listBoxPanels.SelectedIndex = this.listBoxPanels.Items.Count - 1;
                }
            }
        }

        /// <summary>
        /// Shows one toggle button per report or snapshot resource that has content, and collapses
        /// the whole gallery group when there are none.
        /// </summary>
        private void BuildGallery()
        {
            var resources = this.component.Report.Dictionary.Resources.ToList().Where(v => 
                (v.Type == StiResourceType.Report || v.Type == StiResourceType.ReportSnapshot) &&
                v.Content != null).ToList();
            this.groupBoxGallery.Visibility = resources.Any() ? Visibility.Visible : Visibility.Collapsed;
            this.wrapPanelGallery.Children.Clear();

            // The resource name is read from the current hyperlink text, so the button of the
            // resource that is already referenced starts checked.
            var imageName = StiHyperlinkProcessor.GetResourceNameFromHyperlink(this.textBoxHyperlink.Text);

            foreach (var resource in resources)
            {
                try
                {
                    var btn = this.CreateGalleryButton(resource.Name, resource);
                    btn.Click += this.ImageGallery_Click;
                    
                    if (imageName == resource.Name)
                    {
                        btn.IsChecked = true;
                        // Calling the click handler directly unchecks every other button and
                        // rewrites the hyperlink text in the resource form.
                        this.ImageGallery_Click(btn, EventArgs.Empty);
                    }

                    btn.ToolTip = $"{StiLocalization.Get("PropertyMain", "Resource")}: {resource.Name}";
                    this.wrapPanelGallery.Children.Add(btn);
                }
                catch
                {}
            }
        }

        /// <summary>
        /// Builds an 80x80 toggle button with a thumbnail in a star-sized top row and the trimmed
        /// name in an auto-sized bottom row; tag is stored as the button's Tag.
        /// </summary>
        private StiToggleButton CreateGalleryButton(string name, object tag)
        {
            var grid = new Grid();
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });

            var nameLabel = new TextBlock
            {
                FontSize = 11,
                Margin = new Thickness(2, 4, 2, 0),
                TextTrimming = TextTrimming.CharacterEllipsis,
                Text = name
            };
            nameLabel.SetValue(Grid.RowProperty, 1);
            grid.Children.Add(nameLabel);

            // Loads the resource into a new throwaway report: a snapshot shows its first rendered
            // page, a report template its first designed page. Any failure, such as a tag that is
            // not a resource or a report with no pages, leaves the button with its name only.
            try
            {
                var resource = tag as StiResource;
                StiReport report = StiReport.CreateNewReport();
                StiPage page;
                if (resource.Type == StiResourceType.ReportSnapshot)
                {
                    report.LoadDocument(resource.Content);
                    page = report.RenderedPages[0];
                }
                else
                {
                    report.Load(resource.Content);
                    page = report.Pages[0];
                }
                
                // Asks for a thumbnail at size 50, which then fits the star row of the 80-pixel
                // button.
                var bytes = page.GetThumbnailAsBytes(50);

                var image = ConvertImageToWpfImage(bytes);
                image.Height = 50;
                // Uniform stretch at height 50 with width capped at 76 keeps the aspect ratio and
                // stays inside the 80-pixel button, next to its 6-pixel right margin.
                image.MaxWidth = 76;
                image.Stretch = Stretch.Uniform;
                grid.Children.Add(image);
            }
            catch
            {}

            var btn = new StiToggleButton { Margin = new Thickness(0, 0, 6, 0), Content = grid, Tag = tag, Width = 80, Height = 80 };

            return btn;
        }

        /// <summary>
        /// Decodes the thumbnail bytes and wraps them in a WPF Image whose width and height start
        /// as the decoded pixel size; CreateGalleryButton then overrides the height and stretch.
        /// </summary>
        private static System.Windows.Controls.Image ConvertImageToWpfImage(byte[] image)
        {
            using (System.Drawing.Image img = StiImageConverter.BytesToImage(image, 200, 200, true))
            {
                return new System.Windows.Controls.Image
                {
                    Stretch = System.Windows.Media.Stretch.None,
                    Source = img.GetImageSource(),
                    Width = img.Width,
                    Height = img.Height
                };
            }
        }

        /// <summary>
        /// Unchecks every toggle button in the gallery so that a click leaves only one checked,
        /// much like radio buttons.
        /// </summary>
        private void ResetImageGallerySelection()
        {
            foreach (var control in this.wrapPanelGallery.Children)
            {
                var btn = control as System.Windows.Controls.Primitives.ToggleButton;
                if (btn != null)
                    btn.IsChecked = false;
            }
        }

        #endregion
        
        #region Parameters

        /// <summary>
        /// Setting the collection rebuilds the parameter list at once. The constructor assigns a
        /// clone here, so edits never reach the component unless OK is pressed.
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

        #endregion

        #region Properties

        /// <summary>
        /// Setting this closes the window. Only OK sets it, to true; Cancel, Escape and the close
        /// box close the window without touching it, so it stays false.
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
                this.Close();
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Runs once, because it unsubscribes itself. A file hyperlink opens the File tab with the
        /// file name, and any other non-empty URL opens the URL tab with the packed expression. An
        /// empty URL keeps the tab chosen by the markup.
        /// </summary>
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.Loaded -= this.This_Loaded;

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

            // The gallery is built only after textBoxHyperlink is filled, because BuildGallery
            // reads the resource name from that text to pre-check its button.
            this.BuildGallery();
        }

        private void This_Closed(object sender, EventArgs e)
        {
            // Stores the window size with the same 700x550 default that the constructor uses when
            // loading it.
            StiWindowHelper.SaveStateWindow(this, new System.Drawing.Size(700, 550));
            this.designerControl.Unlock(this.windowState);
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        /// <summary>
        /// Tab indices 0, 1 and 2 pick the page list, file path and hyperlink sources in the switch
        /// below. Other tabs fall back to a guess. The report is marked as modified even if nothing
        /// changed.
        /// </summary>
        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            if (this.designerControl.Report != null)
                this.designerControl.Report.IsModified = true;

            int selectedIndex = this.tabControl.SelectedIndex;
            // From tab 3 onward, the source is inferred only when exactly one of the three inputs
            // is filled. Example: on the parameters tab with only a file path entered, count is 1,
            // so selectedIndex becomes 1. With zero or several inputs filled, no case matches and
            // the source stays as it was, while the parameters are still saved.
            if (selectedIndex >= 3)
            {
                int count = 0;
                if (this.listBoxPanels.SelectedIndex > 0)
                    count++;
                if (!string.IsNullOrEmpty(this.buttonEditFilePath.Text))
                    count++;
                if (!string.IsNullOrEmpty(this.textBoxHyperlink.Text))
                    count++;

                if (count == 1)
                {
                    if (this.listBoxPanels.SelectedIndex > 0)
                        selectedIndex = 0;
                    else if (!string.IsNullOrEmpty(this.buttonEditFilePath.Text))
                        selectedIndex = 1;
                    else if (!string.IsNullOrEmpty(this.textBoxHyperlink.Text))
                        selectedIndex = 2;
                }
            }

            switch (selectedIndex)
            {
                case 0:
                    // The placeholder at index 0 clears the page. The URL is always cleared, so a
                    // page source and a URL never coexist after this branch.
                    this.component.SubReportPage = this.listBoxPanels.SelectedIndex > 0
                        ? this.datas[this.listBoxPanels.SelectedIndex - 1]
                        : null;
                    this.component.SubReportUrl = string.Empty;
                    break;

                case 1:
                    // An empty path clears the URL but keeps the existing page. A page is only
                    // dropped once a real file name has been stored.
                    this.component.SubReportUrl = !string.IsNullOrEmpty(this.buttonEditFilePath.Text)
                        ? StiHyperlinkProcessor.CreateFileName(this.buttonEditFilePath.Text)
                        : string.Empty;
                    if (!string.IsNullOrEmpty(this.component.SubReportUrl))
                        this.component.SubReportPage = null;
                    break;

                case 2:
                    // The text is unpacked from its display form before being stored, the reverse
                    // of the packing done in This_Loaded. A gallery pick lands here as a resource
                    // hyperlink.
                    this.component.SubReportUrl = !string.IsNullOrEmpty(this.textBoxHyperlink.Text)
                        ? StiExpressionPacker.UnPackExpression(this.textBoxHyperlink.Text, this.component.Report.Designer, true)
                        : string.Empty;
                    if (!string.IsNullOrEmpty(this.component.SubReportUrl))
                        this.component.SubReportPage = null;
                    break;
            }

            this.component.Parameters = this.parameters;
            this.ResDialogResult = true;
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// A double-click in the list acts as OK. ButtonOK_Click ignores its arguments, so passing
        /// nulls is harmless.
        /// </summary>
        private void ListBox_DoubleClick(object sender, MouseButtonEventArgs e)
        {
            this.ButtonOK_Click(null, null);
        }

        /// <summary>
        /// Tab index 3 keeps the designer locked with the dictionary panel settings, and every
        /// other tab locks all panels. The page list is built lazily on the first visit to the Page
        /// tab.
        /// </summary>
        private void TabControl_SelectionChanged(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            int selectedIndex = this.tabControl.SelectedIndex;
            if (selectedIndex == 3)
                this.designerControl.Lock(false, true, StiLockPanelsState.Dictionary, StiLockSelectedPanel.Dictionary);
            else
                this.designerControl.LockAll(true);

            if (this.pagePage.IsSelected && this.listBoxPanels.Items.Count == 0)
                this.Build();
        }

        /// <summary>
        /// Only a confirmed dialog with a non-empty file name replaces the path, so cancelling
        /// keeps the previous value.
        /// </summary>
        private void ButtonEditFilePathRun_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog
            {
                Filter = StiLocalization.Get("FileFilters", "ReportFiles") + "|" +
                         StiLocalization.Get("FileFilters", "DocumentFiles") + "|" +
                         StiLocalization.Get("FileFilters", "PackedDocumentFiles") + "|" +
                         StiLocalization.Get("FileFilters", "PackedReportFiles"),
                RestoreDirectory = true
            };

            if (openFileDialog1.ShowDialog() == true && !string.IsNullOrEmpty(openFileDialog1.FileName))
            {
                this.buttonEditFilePath.Text = openFileDialog1.FileName;
            }
        }

        /// <summary>
        /// Opens the expression editor on the packed hyperlink text. The result comes back through
        /// Hyperlink_WindowClosed, which unpacks it with the same false flag used here.
        /// </summary>
        private void ButtonHyperlink_Click(object sender, RoutedEventArgs e)
        {
            string expressionValue = StiExpressionPacker.PackExpression(this.textBoxHyperlink.Text, this.component.Report.Designer, false);

            StiModalDialogLauncher.RunTextEditorWindow(this.designerControl, this.component.Report, expressionValue, StiCodeEditorMode.EditorExpression,
                null, this.Hyperlink_WindowClosed, null, Visibility.Collapsed);
        }

        /// <summary>
        /// The hyperlink text changes only when the editor was confirmed.
        /// </summary>
        private void Hyperlink_WindowClosed(object sender, EventArgs e)
        {
            StiTextEditorWindow win = (StiTextEditorWindow)sender;
            if (win.ResDialogResult)
                this.textBoxHyperlink.Text = StiExpressionPacker.UnPackExpression(win.TextValue, this.component.Report.Designer, false);
        }

        /// <summary>
        /// Used both for real clicks and, from BuildGallery, to preselect a button. It leaves only
        /// the sender checked and writes a resource hyperlink for its resource into the hyperlink
        /// box.
        /// </summary>
        private void ImageGallery_Click(object sender, EventArgs e)
        {
            this.ResetImageGallerySelection();

            var btn = sender as StiToggleButton;
            if (btn != null)
            {
                btn.IsChecked = true;
                var resource = btn.Tag as StiResource;
                if (resource != null)
                    this.textBoxHyperlink.Text = StiHyperlinkProcessor.CreateResourceName(resource.Name);
            }
        }

        #endregion

        #region Drag&Drop

        /// <summary>
        /// Turns the Tag of a dictionary tree node into expression text. The checks are separate
        /// ifs, so a later matching type overwrites an earlier result. A node whose tag matches
        /// none of them gives an empty string.
        /// </summary>
        private string GetDragDropText(StiTreeViewItem treeItem)
        {
            string str = null;

            if (treeItem.Tag is string str1)
            {
                str = str1.ToString();
            }
            if (treeItem.Tag is StiDataColumn)
            {
                str = "{" + StiWpfDataBuilderEx.GetColumnPathFromNode(treeItem, false) + "}";
            }
            if (treeItem.Tag is StiDataParameter)
            {
                str = StiWpfDataBuilderEx.GetParameterPathFromNode((StiTreeViewItem)treeItem);
            }
            if (treeItem.Tag is PropertyInfo)
            {
                str = StiWpfDataBuilderEx.GetPropertyInfoPathFromNode((StiTreeViewItem)treeItem);
            }
            if (treeItem.Tag is StiAggregateFunctionService)
            {
                str = ((StiAggregateFunctionService)treeItem.Tag).ServiceName + "()";
            }
            if (treeItem.Tag is StiVariable)
            {
                str = StiVariable.GetExpressionString((StiVariable)treeItem.Tag);
            }
            if (treeItem.Tag is StiFunction)
            {
                StiFunction function = (StiFunction)treeItem.Tag;
                // Commas act as argument placeholders: a function with three argument names yields
                // "Name(,,)", and one with none yields "Name()".
                str = string.Format("{0}({1})", function.FunctionName, (function.ArgumentNames == null || function.ArgumentNames.Length == 0) ? "" : new string(',', function.ArgumentNames.Length - 1));
            }
            if (treeItem.Tag is StiFormatService)
            {
                StiFormatService formatService = (StiFormatService)treeItem.Tag;
                str = "Format(\"" + formatService.NativeFormatString + "\", \"\")";
            }

            if (str == null) return string.Empty;

            // Text without a brace is wrapped in braces with IDENT removed, and the next step
            // strips the outer pair again. Example: tag "Total" becomes "{Total}" and then
            // "Total"; a data column path is wrapped at the column step and unwrapped the same
            // way.
            if (str.Length > 0 && str.IndexOf("{", StringComparison.InvariantCulture) == -1)
                str = "{" + str.Replace("IDENT", "") + "}";

            if (str[0] == '{') str = str.Substring(1, str.Length - 2);

            return str;
        }
        #endregion

        #region Methods.Parameters
        /// <summary>
        /// Recreates one list item per parameter, in collection order, and selects the first one so
        /// its name and expression appear in the editors.
        /// </summary>
        private void BuildParameters()
        {
            this.listBoxParameters.Items.Clear();

            foreach (StiParameter parameter in this.parameters)
            {
                this.AddParameter(parameter);
            }

            if (this.listBoxParameters.Items.Count > 0)
                this.listBoxParameters.SelectedIndex = 0;
        }

        /// <summary>
        /// The item's Tag holds the parameter itself, which is how the selection, rename, delete
        /// and drop handlers reach the collection entry behind a list row.
        /// </summary>
        private void AddParameter(StiParameter parameter)
        {
            var item = new StiListBoxItemWithDelete();
            item.Content = parameter.Name;
            item.Tag = parameter;

            item.DeleteClick += this.Item_DeleteClick;
            item.RootMouseLeftButtonDown += this.Item_RootMouseLeftButtonDown;

            this.listBoxParameters.Items.Add(item);
        }

        /// <summary>
        /// The property grid is hidden whenever no parameter is selected, for example after the
        /// last one is deleted.
        /// </summary>
        private void CheckStates()
        {
            var index = this.listBoxParameters.SelectedIndex;
            if (index == -1)
            {
                this.gridProperties.Visibility = Visibility.Collapsed;
                return;
            }
            
            this.gridProperties.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Creates the collection on first use. The name search stops at the first name no existing
        /// parameter uses; the check is true when nothing matches. Because of the post-increment,
        /// with Parameter1 and Parameter2 taken the tries go 1, 1, 2, 3, so the result is
        /// Parameter3.
        /// </summary>
        private void ButtonAddClick(object sender, RoutedEventArgs e)
        {
            if (this.parameters == null)
                this.parameters = new StiParametersCollection();

            int index = 1;
            var parameterName = $"{Loc.GetMain("Parameter")}{index}";
            while (true)
            {
                bool exists = this.parameters.Cast<StiParameter>().All(p => p.Name != parameterName);
                if (exists) break;

                parameterName = $"{Loc.GetMain("Parameter")}{index++}";
            }

            var param = new StiParameter { Name = parameterName };
            this.parameters.Add(param);
            this.AddParameter(param);

            this.listBoxParameters.SelectedIndex = this.listBoxParameters.Items.Count - 1;
        }

        /// <summary>
        /// Removes the parameter from both the collection and the list so they stay aligned, then
        /// selects the first remaining item so the editors keep showing a parameter.
        /// </summary>
        private void Item_DeleteClick(object sender, EventArgs e)
        {
            var item = (StiListBoxItemWithDelete)sender;
            var param = item.Tag as StiParameter;

            this.parameters.Remove(param);
            this.listBoxParameters.Items.Remove(item);
            if (this.listBoxParameters.Items.Count > 0)
                ((ListBoxItem)this.listBoxParameters.Items[0]).IsSelected = true;
        }

        /// <summary>
        /// Loads the selected parameter into the name box and the expression editor. This fires
        /// their TextChanged handlers, which write the same values back.
        /// </summary>
        private void ListBoxParameters_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            e.Handled = true;
            var item = this.listBoxParameters.SelectedItem as ListBoxItem;
            if (item != null)
            {
                var param = item.Tag as StiParameter;
                this.textBoxName.Text = param.Name;
                this.editor.Text = param.Expression?.Value;
            }
            
            this.CheckStates();
        }

        /// <summary>
        /// The toggle is stored in the settings under Editor/WordWrap and applied to the expression
        /// editor at once.
        /// </summary>
        private void MenuItemWordWrap_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.menuItemWordWrap.IsChecked = !this.menuItemWordWrap.IsChecked;
            StiSettings.Load();
            StiSettings.Set("Editor", "WordWrap", this.menuItemWordWrap.IsChecked);
            StiSettings.Save();
            this.editor.TextWrapping = this.menuItemWordWrap.IsChecked ? TextWrapping.Wrap : TextWrapping.NoWrap;
        }

        /// <summary>
        /// Renames the parameter and its list caption as the user types. The comparison skips the
        /// write when the text was only loaded by a selection change.
        /// </summary>
        private void TextBoxName_TextChanged(object sender, TextChangedEventArgs e)
        {
            var item = this.listBoxParameters.SelectedItem as ListBoxItem;
            var param = item.Tag as StiParameter;
            if (param.Name != this.textBoxName.Text)
            {
                param.Name = this.textBoxName.Text;
                item.Content = this.textBoxName.Text;
            }
        }

        /// <summary>
        /// The editor text is assigned straight to the parameter's Expression on every keystroke.
        /// </summary>
        private void Editor_TextChanged(object sender, TextChangedEventArgs e)
        {
            var item = this.listBoxParameters.SelectedItem as ListBoxItem;
            var param = item.Tag as StiParameter;
            param.Expression = this.editor.Text;
        }

        #endregion

        #region Events.Drag
        
        /// <summary>
        /// A drag can start only with at least two parameters and only from the item that is
        /// already selected. The start point is recorded and move, leave and button-up handlers are
        /// attached; releasing or leaving before the threshold cancels through ResetDrag.
        /// </summary>
        private void Item_RootMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (this.listBoxParameters.Items.Count < 2)
                return;

            var item = (StiListBoxItemWithDelete)sender;
            if (!item.IsSelected)
                return;

            this.dragItem = item;
            this.dragStartPoint = e.GetPosition(this.dragItem);

            this.dragItem.MouseMove += this.DragItem_MouseMove;
            this.dragItem.MouseLeave += this.DragItem_MouseLeave;
            this.dragItem.MouseLeftButtonUp += this.DragItem_MouseLeftButtonUp;
        }

        private void DragItem_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.ResetDrag();
        }

        private void DragItem_MouseLeave(object sender, MouseEventArgs e)
        {
            this.ResetDrag();
        }

        /// <summary>
        /// Example: pressed at (10,10) and moved to (14,10), the X change of 4 exceeds 3, so the
        /// drag begins; a move to (12,12) does not.
        /// </summary>
        private void DragItem_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.dragItem == null)
                return;

            var currPoint = e.GetPosition(this.dragItem);
            if (Math.Abs(currPoint.X - this.dragStartPoint.X) > 3 || Math.Abs(currPoint.Y - this.dragStartPoint.Y) > 3)
                this.RunDragDrop();
        }

        /// <summary>
        /// The pre-drag mouse handlers are detached first, so moves during the drag do not start it
        /// again. Drop handling is enabled only while DoDragDrop runs, and DoDragDrop returns only
        /// after a drop or a cancel, so the cleanup after it always runs.
        /// </summary>
        private void RunDragDrop()
        {
            this.dragItem.MouseMove -= this.DragItem_MouseMove;
            this.dragItem.MouseLeave -= this.DragItem_MouseLeave;
            this.dragItem.MouseLeftButtonUp -= this.DragItem_MouseLeftButtonUp;

            this.dropTo = null;
            this.dropTop = false;

            this.listBoxParameters.AllowDrop = true;
            this.listBoxParameters.DragOver += this.ListBoxParameters_DragOver;
            this.listBoxParameters.Drop += this.ListBoxParameters_Drop;

            DragDrop.DoDragDrop(this.dragItem, this.dragItem, DragDropEffects.Move);

            this.listBoxParameters.DragOver -= this.ListBoxParameters_DragOver;
            this.listBoxParameters.Drop -= this.ListBoxParameters_Drop;
            this.listBoxParameters.AllowDrop = false;

            this.ResetDrag();
        }

        /// <summary>
        /// Detaches the pre-drag handlers and clears the drag state. It returns early when no drag
        /// was armed, so repeated calls do nothing.
        /// </summary>
        private void ResetDrag()
        {
            if (this.dragItem == null)
                return;

            this.dragItem.MouseMove -= this.DragItem_MouseMove;
            this.dragItem.MouseLeave -= this.DragItem_MouseLeave;
            this.dragItem.MouseLeftButtonUp -= this.DragItem_MouseLeftButtonUp;

            this.dragItem = null;
            this.dropTo = null;
        }

        /// <summary>
        /// Finds the item under the pointer, notes whether the pointer is in its upper half, and
        /// selects it to show where the drop will go.
        /// </summary>
        private void ListBoxParameters_DragOver(object sender, DragEventArgs e)
        {
            e.Effects = DragDropEffects.Move;
            e.Handled = true;

            foreach (StiListBoxItemWithDelete item in this.listBoxParameters.Items)
            {
                var p = e.GetPosition(item);
                if (new Rect(0, 0, item.ActualWidth, item.ActualHeight).Contains(p))
                {
                    this.dropTo = item;
                    this.dropTop = p.Y < item.ActualHeight / 2;
                    item.IsSelected = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Dropping onto nothing, or onto the dragged item itself, changes nothing.
        /// </summary>
        private void ListBoxParameters_Drop(object sender, DragEventArgs e)
        {
            e.Handled = true;
            e.Effects = DragDropEffects.Move;

            if (this.dropTo == null || this.dragItem == null || this.dropTo == this.dragItem)
                return;

            var param = this.dragItem.Tag as StiParameter;

            this.listBoxParameters.Items.Remove(this.dragItem);
            this.parameters.Remove(param);

            // The index is read after the removal and used for both the list and the collection,
            // which keeps them aligned. Example: with A, B, C, D and A dropped on the lower half
            // of C, removal leaves B, C, D, C is at 1, the index becomes 2, and the result is B,
            // C, A, D.
            var insertIndex = this.listBoxParameters.Items.IndexOf(this.dropTo);
            if (!this.dropTop)
                insertIndex++;

            this.listBoxParameters.Items.Insert(insertIndex, this.dragItem);
            this.parameters.Insert(insertIndex, param);

            this.dragItem.IsSelected = true;
            this.dragItem.BringIntoView();
        }
        #endregion

        #region Constructors

        /// <summary>
        /// In the XAML designer, only the markup is initialized. At run time the window restores
        /// its size (default 700x550), takes a clone of the component's parameters and locks the
        /// designer, keeping the state for This_Closed; scaling and localization run last.
        /// </summary>
        public StiSubReportPageSelectWindow(StiDesignerControl designerControl, StiSubReport component)
        {
            InitializeComponent();

            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
                return;

            this.Icon = StiDesignerIconHelper.Get();
            StiWindowHelper.LoadStateWindow(this, new System.Drawing.Size(700, 550), true);
            this.HelpUrl = StiHelpProvider.Report.SubReports;

            this.designerControl = designerControl;
            this.component = component;
            this.Parameters = component.Parameters.Clone() as StiParametersCollection;

            this.windowState = this.designerControl.Lock(false, false, StiLockPanelsState.Dictionary, StiLockSelectedPanel.Dictionary);

            this.DoScaling();
            this.Localize();
        }

        #endregion
    }
}
