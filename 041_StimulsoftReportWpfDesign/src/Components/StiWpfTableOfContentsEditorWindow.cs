/*
 * Lets the user pick which parts of a report feed a table of contents, and edit the pointer
 * expression stored on each. The constructor builds a tree of checkbox nodes: the report first,
 * then pages, then allowed components found recursively, each node's Tag holding its element.
 * Checking a node fills an empty pointer from GetIdents, and the expression text box writes
 * straight into the selected element's Pointer.Value or into TableOfContents.ReportPointer. OK
 * clears pointers on unchecked nodes and sets DialogResultValue. Closing without OK runs undo on
 * the designer and clears its redo stack, reverting the edits made while the window was open.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.WpfDesign.Designer;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.WpfDesign;
using StiCheckBox = Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox;

namespace Stimulsoft.Report.WpfDesign.Components {
    public partial class StiWpfTableOfContentsEditorWindow : StiWpfInplaceToolWindow {
        #region Variables.Controls
        /// <summary>
        /// Created on the first click of the menu button and reused after that; its items are
        /// rebuilt each time it opens.
        /// </summary>
        private StiContextMenu menuExpression;
        #endregion

        #region Properties
        /// <summary>
        /// Taken from the report's designer in the constructor; tree building and closing read its
        /// Report, UseAliases, UndoRedo and property panel.
        /// </summary>
        internal virtual StiWpfDesignerControl Designer {
            get; set;
        }

        internal StiReport Report => TableOfContents.Report;

        internal StiTableOfContents TableOfContents { get; }

        public override bool AllowResize => true;

        /// <summary>
        /// Set to true only by the OK button; This_Closed reads it to decide whether to undo the
        /// session's edits.
        /// </summary>
        public bool DialogResultValue {
            get; private set;
        }
        #endregion

        /// <summary>
        /// InitializeComponent must run before the other calls because they touch named controls,
        /// and TableOfContents must be set before Designer because Report reads it.
        /// </summary>
        public StiWpfTableOfContentsEditorWindow(StiTableOfContents tableOfContents) {
            InitializeComponent();

            TableOfContents = tableOfContents;
            Designer = Report?.Designer?.DesignerControl as StiWpfDesignerControl;

            LocalizeInternal();
            BuildReportTree();
            DoScaling();
        }

        #region Methods
        public override void Localize() {
            LocalizeInternal();
        }

        private void LocalizeInternal() {
            Title = Loc.Get("Components", "StiTableOfContents");

            labelInfo.Text = Loc.Get("Report", "LabelTableOfContentsHint");

            // Stripping '&' removes accelerator markers from the localized captions.
            buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "");
            buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "");
        }

        private void DoScaling() {
            buttonExpressionEdit.Content = StiControlsWpfImages.Actions.Edit().ToImage();
        }

        public void RefreshElementView() {
            Designer?.Refresh();
        }

        /// <summary>
        /// The report node goes in at index 0, with pages and components below it, so selecting
        /// item 0 selects the report node and fills the expression box with ReportPointer.
        /// </summary>
        private void BuildReportTree() {
            treeViewElements.BeginInit();
            treeViewElements.Items.Clear();

            var imagesHash = new Hashtable();

            var reportNode = BuildReportNode();

            foreach (StiPage page in Report.Pages) {
                BuildPageNode(imagesHash, reportNode, page);
            }

            StiTreeViewHelper.ExpandAll(treeViewElements.Items);

            (treeViewElements.Items[0] as TreeViewItem).IsSelected = true;
            treeViewElements.IsEnabled = true;
            treeViewElements.EndInit();
        }

        private StiTreeViewItem BuildReportNode() {
            var checkBox = new StiCheckBox {
                IsChecked = IsChecked(Report),
            };
            checkBox.Checked += CheckBox_CheckedChanged;
            checkBox.Unchecked += CheckBox_CheckedChanged;

            var image = StiControlsWpfImages.Toolbox.Report().ToImage();
            image.Margin = new Thickness(2, 0, 4, 0);

            var textBlock = new TextBlock {
                Text = Report.ToString(),
            };

            var panelHeader = new StackPanel {
                VerticalAlignment = VerticalAlignment.Center,
                Orientation = Orientation.Horizontal,
            };
            panelHeader.Children.Add(checkBox);
            panelHeader.Children.Add(image);
            panelHeader.Children.Add(textBlock);

            // The tag is the designer's report; RefreshUI, GetIdents and the text-box handler
            // recognise it as a StiReport and send its edits to TableOfContents.ReportPointer.
            var node = new StiTreeViewItem {
                Header = panelHeader,
                Tag = Designer.Report,
            };

            treeViewElements.Items.Add(node);
            return node;
        }

        /// <summary>
        /// A checkbox starts checked exactly when a pointer is already stored: a non-empty
        /// ReportPointer for the report or a non-empty Pointer.Value for a component. Any other
        /// element gives false.
        /// </summary>
        private bool IsChecked(object element) {
            if (element is StiReport)
                return !string.IsNullOrEmpty(TableOfContents.ReportPointer);

            if (element is StiComponent)
                return !string.IsNullOrEmpty((element as StiComponent).Pointer.Value);

            return false;
        }

        private void BuildPageNode(Hashtable imagesHash, StiTreeViewItem reportNode, StiPage page) {
            var checkBox = new StiCheckBox {
                IsChecked = IsChecked(page),
            };
            checkBox.Checked += CheckBox_CheckedChanged;
            checkBox.Unchecked += CheckBox_CheckedChanged;

            var image = StiControlsWpfImages.Toolbox.Page().ToImage();
            image.Margin = new Thickness(2, 0, 4, 0);

            // Only the alias is shown when both the global page option and the designer's
            // UseAliases are on.
            var textBlock = new TextBlock {
                Text = page.ToString(StiOptions.Dictionary.ShowOnlyAliasForPages && Designer.UseAliases),
            };

            var panelHeader = new StackPanel {
                VerticalAlignment = VerticalAlignment.Center,
                Orientation = Orientation.Horizontal,
            };
            panelHeader.Children.Add(checkBox);
            panelHeader.Children.Add(image);
            panelHeader.Children.Add(textBlock);

            var node = new StiTreeViewItem {
                Header = panelHeader,
                Tag = page,
            };

            reportNode.Items.Add(node);
            BuildComponentNode(imagesHash, node, page);
        }

        private void BuildComponentNode(Hashtable imagesHash, StiTreeViewItem parentNode, StiContainer container) {
            if (container == null)
                return;

            // Children are listed left to right by Left, e.g. Left 2 before Left 5; OrderBy is
            // stable, so equal Left values keep their order in the collection.
            var components = container.Components.ToList().OrderBy(c => c.Left);

            foreach (StiComponent comp in components) {
                // Recursion happens only inside this branch, so a component that is not allowed
                // hides its whole subtree as well.
                if (IsAllowedComponent(comp)) {
                    var checkBox = new StiCheckBox {
                        IsChecked = IsChecked(comp),
                    };
                    checkBox.Checked += CheckBox_CheckedChanged;
                    checkBox.Unchecked += CheckBox_CheckedChanged;

                    var image = StiControlsWpfImages.Toolbox.GetByName(comp.GetType().Name).ToImage();
                    image.Margin = new Thickness(2, 0, 4, 0);

                    var textBlock = new TextBlock {
                        Text = comp.ToString(StiOptions.Dictionary.ShowOnlyAliasForComponents && Designer.UseAliases),
                    };

                    var panelHeader = new StackPanel {
                        VerticalAlignment = VerticalAlignment.Center,
                        Orientation = Orientation.Horizontal,
                    };
                    panelHeader.Children.Add(checkBox);
                    panelHeader.Children.Add(image);
                    panelHeader.Children.Add(textBlock);

                    var node = new StiTreeViewItem {
                        Tag = comp,
                        Header = panelHeader
                    };

                    parentNode.Items.Add(node);
                    BuildComponentNode(imagesHash, node, comp as StiContainer);
                }
            }
        }

        /// <summary>
        /// Depends on every header being a StackPanel with the checkbox as its first child. A null
        /// node or an indeterminate checkbox counts as unchecked.
        /// </summary>
        private bool GetCheckedState(StiTreeViewItem node) {
            if (node == null)
                return false;

            var panelHeader = (StackPanel)node.Header;
            var checkBox = (StiCheckBox)panelHeader.Children[0];

            return checkBox.IsChecked.GetValueOrDefault();
        }

        /// <summary>
        /// Page header and footer bands and any table of contents are excluded, and only bands,
        /// containers, texts and images are kept. A container placed directly on a band is rejected
        /// too, so a panel inside a data band is hidden while a text on that band is listed.
        /// </summary>
        private bool IsAllowedComponent(StiComponent comp) {
            if (comp is StiPageHeaderBand || comp is StiPageFooterBand || comp is StiTableOfContents)
                return false;

            if (!((comp is StiBand) || (comp is StiContainer) || (comp is StiText) || (comp is StiImage)))
                return false;

            if (comp is StiContainer && comp.Parent is StiBand)
                return false;

            return true;
        }

        /// <summary>
        /// The expression controls are enabled only when the selected node is checked. Assigning
        /// Text fires TextBoxExpression_TextChanged, which writes the same value back to the
        /// element.
        /// </summary>
        private void RefreshUI(StiTreeViewItem node) {
            var tag = node?.Tag;

            labelExpression.IsEnabled = textBoxExpression.IsEnabled = tag != null && GetCheckedState(node);

            if (tag is StiComponent) {
                textBoxExpression.Text = (tag as StiComponent).Pointer.Value;
                return;
            }

            if (tag is StiReport) {
                textBoxExpression.Text = TableOfContents.ReportPointer;
                return;
            }

            textBoxExpression.Text = "";
        }

        /// <summary>
        /// Visits every level whatever the parent's state, so a checked child under an unchecked
        /// parent keeps its pointer.
        /// </summary>
        private void CleanUncheckedPointers(ItemCollection nodes) {
            foreach (StiTreeViewItem node in nodes) {
                if (!GetCheckedState(node)) {
                    var comp = node.Tag as StiComponent;
                    if (comp != null)
                        comp.Pointer.Value = string.Empty;

                    var rep = node.Tag as StiReport;
                    if (rep != null)
                        TableOfContents.ReportPointer = string.Empty;
                }

                CleanUncheckedPointers(node.Items);
            }
        }

        /// <summary>
        /// Collects candidate pointer strings in priority order; the first one seeds a newly
        /// checked node. The report offers its existing pointer, alias and name, and a page its
        /// alias and name. Group conditions, bookmarks, hyperlinks and texts count only when they
        /// contain '{'. For a text with Bookmark "{Customers.Name}" and Text "Hello" the result is
        /// ["{Customers.Name}"]; with no bookmark it is ["Hello"].
        /// </summary>
        private List<string> GetIdents(object comp) {
            var values = new List<string>();

            var report = comp as StiReport;
            if (report != null) {
                if (!string.IsNullOrWhiteSpace(TableOfContents.ReportPointer)) values.Add(TableOfContents.ReportPointer);
                if (!string.IsNullOrWhiteSpace(report.ReportAlias)) values.Add(report.ReportAlias);
                if (!string.IsNullOrWhiteSpace(report.ReportName)) values.Add(report.ReportName);
            }

            var page = comp as StiPage;
            if (page != null) {
                if (!string.IsNullOrWhiteSpace(page.Alias)) values.Add(page.Alias);
                if (!string.IsNullOrWhiteSpace(page.Name)) values.Add(page.Name);
            }

            var groupHeader = comp as StiGroupHeaderBand;
            if (groupHeader != null && !string.IsNullOrWhiteSpace(groupHeader.Condition.Value) && groupHeader.Condition.Value.Contains("{"))
                values.Add(groupHeader.Condition.Value);

            var band = comp as StiBand;
            if (band != null) {
                if (!string.IsNullOrWhiteSpace(band.Bookmark.Value) && band.Bookmark.Value.Contains("{")) values.Add(band.Bookmark.Value);
                if (!string.IsNullOrWhiteSpace(band.Hyperlink.Value) && band.Hyperlink.Value.Contains("{")) values.Add(band.Hyperlink.Value);

                var texts = band.Components.ToList().Where(c => c is StiText).Cast<StiText>();
                foreach (var comps in texts) {
                    if (!string.IsNullOrWhiteSpace(comps.Text.Value) && comps.Text.Value.Contains("{")) values.Add(comps.Text.Value);
                }
            }

            var text = comp as StiText;
            if (text != null) {
                if (!string.IsNullOrWhiteSpace(text.Bookmark.Value) && text.Bookmark.Value.Contains("{")) values.Add(text.Bookmark.Value);
                if (!string.IsNullOrWhiteSpace(text.Hyperlink.Value) && text.Hyperlink.Value.Contains("{")) values.Add(text.Hyperlink.Value);
                // Plain text without '{' is taken only when nothing was collected before it, as a
                // last fallback.
                if (!string.IsNullOrWhiteSpace(text.Text.Value) && (text.Text.Value.Contains("{") || values.Count == 0)) values.Add(text.Text.Value);
            }

            // Distinct keeps the first occurrence, so an alias equal to the name appears once.
            values = values.Distinct().ToList();

            // The list is never empty: a single "" makes FirstOrDefault return "" and gives the
            // menu one item.
            if (values.Count == 0)
                values.Add("");

            return values;
        }
        #endregion

        #region Handlers.Event
        private void This_Loaded(object sender, RoutedEventArgs e) {
            // Detaching the handler makes its body run only on the first Loaded event.
            Loaded -= This_Loaded;

            var timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };
            timer.Tick += (a, b) => {
                timer.Stop();

                if (treeViewElements.Items[0] is StiTreeViewItem item)
                    item.IsSelected = true;

                treeViewElements.Focus();
            };
        }

        private void This_Closed(object sender, EventArgs e) {
            // The property grid goes back to showing the table of contents.
            StiWpfPropertiesPanelService.GetService(Designer).PropertyGrid.SelectedObjects = new object[] { TableOfContents };

            // IsFormClosed under the lock lets the undo block run only once, even if Closed is
            // raised again.
            lock (FormClosingObject) {
                if (IsFormClosed) return;
                IsFormClosed = true;

                if (!DialogResultValue) {
                    // Undo reverses the pointer changes written live during the session; clearing
                    // the redo stack keeps them from being reapplied.
                    StiActions.Clipboard.InvokeUndo(Designer);
                    Designer.UndoRedo.RedoStack.Clear();
                    Designer.Refresh();
                }
            }
        }

        private void This_KeyDown(object sender, KeyEventArgs e) {
            // Escape closes without setting DialogResultValue, so the closing handler undoes the
            // edits just as Cancel does.
            if (e.Key == Key.Escape) {
                e.Handled = true;
                Close();
            }
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e) {
            // Must run before Close, because Close raises This_Closed and the window is finished
            // after that.
            CleanUncheckedPointers(treeViewElements.Items);

            DialogResultValue = true;
            Close();
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e) {
            Close();
        }

        private void CheckBox_CheckedChanged(object sender, RoutedEventArgs e) {
            var checkBox = (StiCheckBox)sender;
            // Walks from the checkbox up through the header StackPanel to its tree item, relying
            // on the header layout set up when the tree was built.
            var node = (StiTreeViewItem)((StackPanel)checkBox.Parent).Parent;

            // Only an empty pointer gets filled in; an existing one is kept. Unchecking changes
            // nothing here, and clearing waits until OK.
            if (GetCheckedState(node)) {
                var tag = node.Tag;

                if ((tag is StiComponent) && string.IsNullOrWhiteSpace((tag as StiComponent).Pointer.Value)) {
                    (tag as StiComponent).Pointer.Value = GetIdents(tag)?.FirstOrDefault();
                }
                else if ((tag is StiReport) && string.IsNullOrWhiteSpace(TableOfContents.ReportPointer)) {
                    TableOfContents.ReportPointer = GetIdents(tag)?.FirstOrDefault();
                }
            }

            // Refreshes the selected node, which may differ from the toggled one, so the
            // expression box enabling follows the new checked state.
            RefreshUI(treeViewElements.SelectedItem as StiTreeViewItem);
        }

        private void TreeViewElements_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e) {
            RefreshUI(treeViewElements.SelectedItem as StiTreeViewItem);
        }

        /// <summary>
        /// Writes through on every text change, so the element always holds what the box shows. A
        /// node tagged with neither a component nor a report is left alone.
        /// </summary>
        private void TextBoxExpression_TextChanged(object sender, TextChangedEventArgs e) {
            if (treeViewElements.SelectedItem != null) {
                var comp = (treeViewElements.SelectedItem as StiTreeViewItem).Tag as StiComponent;
                if (comp != null) comp.Pointer.Value = textBoxExpression.Text;

                var rep = (treeViewElements.SelectedItem as StiTreeViewItem).Tag as StiReport;
                if (rep != null) TableOfContents.ReportPointer = textBoxExpression.Text;
            }
        }

        private void ButtonExpressionEdit_Click(object sender, RoutedEventArgs e) {
            var value = textBoxExpression.Text;
            // The current text is passed by reference; the edited value is used only when the
            // editor returns true.
            var res = StiWpfTextEditor.EditText(TableOfContents.Report, ref value, StiCodeEditorMode.EditorExpression, Loc.Get("FormTitles", "ExpressionEditorForm"));

            if (res) {
                // Setting the text fires TextChanged, which stores the edited expression on the
                // selected element.
                textBoxExpression.Text = value;
            }

            textBoxExpression.Focus();
            // Select(0, 0) puts the caret at the start with nothing selected.
            textBoxExpression.Select(0, 0);
        }

        private void ButtonExpressionMenu_Click(object sender, RoutedEventArgs e) {
            if (menuExpression == null) {
                menuExpression = new StiContextMenu {
                    PlacementTarget = buttonExpressionMenu,
                    Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom,
                };
                // Items are filled in Opened, not here, so they match whatever node is selected
                // when the menu opens.
                menuExpression.Opened += ContextMenu_Opened;
            }

            menuExpression.IsOpen = true;
        }

        private void ContextMenu_Opened(object sender, RoutedEventArgs e) {
            menuExpression.Items.Clear();

            var tag = (treeViewElements.SelectedItem as StiTreeViewItem).Tag;
            // One menu item is added per identifier of the selected node's element, in GetIdents
            // order.
            var strs = GetIdents(tag);

            foreach (var str in strs) {
                var menuItem = new StiMenuItem { Header = str };
                menuItem.Click += MenuItem_Click;
                menuExpression.Items.Add(menuItem);
            }
        }

        private void MenuItem_Click(object sender, RoutedEventArgs e) {
            var menuItem = sender as StiMenuItem;

            // Setting the text box stores the chosen string as the pointer through
            // TextBoxExpression_TextChanged.
            textBoxExpression.Text = (string)menuItem.Header;
        }
        #endregion
    }
}
