/*
 * A WPF editor window that lets the user choose which parts of a report carry table-of-contents
 * pointers. The constructor builds a checkbox tree of the report, its pages and their allowed
 * components. Selecting a node shows that node's pointer expression in a text box. Edits and
 * checkbox seeding are written straight into each component's Pointer or into
 * TableOfContents.ReportPointer while the window is open. OK clears the pointers of unchecked
 * nodes and marks the result as accepted. Any other close invokes the designer's undo action and
 * clears its redo stack instead.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows.Threading;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using ObtaFen.Designer;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.Report.Wpf.Designer;
using Stimulsoft.Report.Wpf.Images;
using ObtaFen.Images;
using StiCheckBox = Stimulsoft.Report.Wpf.ControlsV2.StiCheckBox;

namespace ObtaFen.Components
{
    public partial class StiCloudTableOfContentsEditorWindow : StiWpfInplaceToolWindow
    {
        #region Focoused Events
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // The handler unsubscribes itself, so the delayed selection is scheduled only once
            // even if Loaded is raised again.
            Loaded -= new RoutedEventHandler(This_Loaded);

            // A one-second timer puts off selection and focus until after loading; it stops itself
            // in its first tick, so it fires once.
            var timer = new System.Windows.Threading.DispatcherTimer();
            timer.Interval = TimeSpan.FromSeconds(1);
            timer.Tick += (a, b) =>
            {
                timer.Stop();
                // Items[0] is the report root, which BuildReportTree adds first from the
                // constructor; selecting it raises SelectedItemChanged, which runs RefreshUI.
                var item = treeViewElements.Items[0] as StiTreeViewItem;
                if (item != null)
                    item.IsSelected = true;
                treeViewElements.Focus();
            };
            timer.Start();
        }

        private void This_Closed(object sender, EventArgs e)
        {
            // The property grid is pointed back at the table of contents on every close, before
            // the run-once guard.
            Designer.PropertiesPanelService.propertyGridShell.SelectedObject = TableOfContents;

            // The flag is tested and set under the lock, so the block below runs at most once per
            // window.
            lock (FormClosingObject)
            {
                if (IsFormClosed) return;
                IsFormClosed = true;

                // Unless OK set the flag, changes already written into the model are not kept: the
                // designer's undo action is invoked, the redo stack is cleared so they cannot be
                // redone, and the view is refreshed.
                if (!dialogResultValue)
                {                    
                    StiCloudActions.Clipboard.InvokeUndo(Designer);
                    Designer.UndoRedo.RedoStack.Clear();
                    Designer.Refresh();
                }
            }
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes like Cancel; dialogResultValue stays false, so This_Closed takes the
            // undo path.
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                Close();
            }
        }
        #endregion
    }

    public partial class StiCloudTableOfContentsEditorWindow : StiWpfInplaceToolWindow
    {
        /// <summary>
        /// Set only by ButtonOk_Click; This_Closed reads it to decide between keeping the edits and
        /// invoking undo.
        /// </summary>
        private bool dialogResultValue = false;

        #region Click Events
        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            // Unchecking a box never clears a pointer, so unchecked nodes still hold text until
            // this pass, which must run before Close.
            CleanUncheckedPointers(treeViewElements.Items);

            this.dialogResultValue = true;
            this.Close();
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            // The undo for Cancel happens in This_Closed, not here.
            this.Close();
        }
        #endregion
    }

    public partial class StiCloudTableOfContentsEditorWindow : StiWpfInplaceToolWindow
    {
        #region Properties
        internal virtual StiDesignerControl Designer { get; set; }
        /// <summary>
        /// Derived from TableOfContents on every read; TableOfContents is assigned once, in the
        /// constructor.
        /// </summary>
        internal StiReport Report { get { return TableOfContents.Report; } }
        internal StiTableOfContents TableOfContents { get; }

        public override bool AllowResize
        {
            get
            {
                return true;
            }
        }
        #endregion

        #region Methods
        public override void Localize()
        {
            LocalizeInternal();
        }

        /// <summary>
        /// Called both from the constructor and from Localize. The Replace calls strip every
        /// '&amp;' from the localized button captions.
        /// </summary>
        private void LocalizeInternal()
        {
            this.Title = Loc.Get("Components", "StiTableOfContents");
            this.labelInfo.Text = Loc.Get("Report", "LabelTableOfContentsHint");

            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "");
        }

        private void DoScaling()
        {
            // Sets the icons of the expression menu button and the expression edit button.
            this.buttonExpressionMenu.Content = StiReportWpfImages.SystemParts.DropDown().ToReportWpfImage();
            this.buttonExpressionEdit.Content = StiDesignerWpfImages.Actions.Edit().ToDesignerImage();
        }

        public void RefreshElementView()
        {
            Designer?.Refresh();
        }

        /// <summary>
        /// Rebuilds the tree from scratch between BeginInit and EndInit: the report root first,
        /// then one node per page, each filled recursively with its components.
        /// </summary>
        private void BuildReportTree()
        {
            treeViewElements.BeginInit();
            treeViewElements.Items.Clear();
            var imagesHash = new Hashtable();

            var rootNode = BuildReportNode();

            foreach (StiPage page in this.Report.Pages)
            {
                BuildPageNode(imagesHash, rootNode, page);
            }

            // Every node is expanded so the whole structure is visible at once.
            StiTreeViewHelper.ExpandAll(treeViewElements.Items);
            treeViewElements.IsEnabled = true;
            treeViewElements.EndInit();
        }

        #region Event Checkbox Changed
        /// <summary>
        /// Finds the tree item through the header layout that the Build*Node methods create:
        /// checkbox, then StackPanel, then tree item.
        /// </summary>
        private void CheckBox_CheckedChanged(object sender, RoutedEventArgs e)
        {
            var chbox = (StiCheckBox)sender;
            var node = (StiTreeViewItem)((StackPanel)chbox.Parent).Parent;

            // Checking a box only seeds a pointer that is empty or whitespace, so an existing
            // expression is kept. Unchecking changes nothing here; clearing happens on OK.
            if (chbox.IsChecked == true)
            {
                var tag = node.Tag;
                if (tag is StiComponent component && string.IsNullOrWhiteSpace(component.Pointer.Value))
                {
                    // Example: a text whose Text is "{Customers.Name}", with empty bookmark and
                    // hyperlink, gets the pointer "{Customers.Name}". When no identifier is found,
                    // GetIdents returns a single "", so the pointer becomes "".
                    component.Pointer.Value = GetIdents(tag)?.FirstOrDefault();
                }
                else if (tag is StiReport && string.IsNullOrWhiteSpace(TableOfContents.ReportPointer))
                {
                    TableOfContents.ReportPointer = GetIdents(tag)?.FirstOrDefault();
                }
            }

            // Selecting the node refreshes the expression row, so it shows the seeded value and
            // enables or disables to match the checkbox. An already selected node is refreshed directly.
            if (node.IsSelected)
                RefreshUI(node);
            else
                node.IsSelected = true;
        }
        #endregion

        private StiTreeViewItem BuildReportNode()
        {
            var chbox_0 = new StiCheckBox { IsChecked = IsChecked(this.Report) };
            chbox_0.Checked += CheckBox_CheckedChanged;
            chbox_0.Unchecked += CheckBox_CheckedChanged;

            var image = StiDesignerWpfImages.Toolbox16.GetByName(nameof(StiReport)).ToDesignerImage();
            image.Margin = new Thickness(2, 0, 4, 0);

            var label = new TextBlock() { Text = Report.ToString() };

            var panel = new StackPanel()
            {
                VerticalAlignment = VerticalAlignment.Center,
                Orientation = Orientation.Horizontal,
                Children = { chbox_0, image, label }
            };

            // The root is tagged with Designer.Report; the handlers only test whether a tag is a
            // StiReport.
            var item = new StiTreeViewItem()
            {
                Header = panel,
                Tag = Designer.Report
            };
            treeViewElements.Items.Add(item);

            return item;
        }

        /// <summary>
        /// The checked state comes entirely from whether a pointer is non-empty; any element that
        /// is neither a report nor a component shows unchecked.
        /// </summary>
        private bool IsChecked(object element)
        {
            if (element is StiReport)
            {
                return !string.IsNullOrEmpty(TableOfContents.ReportPointer);
            }
            else if (element is StiComponent)
            {
                return !string.IsNullOrEmpty((element as StiComponent).Pointer.Value);
            }            

            return false;
        }

        private void BuildPageNode(Hashtable imagesHash, StiTreeViewItem reportNode, StiPage page)
        {
            var chbox_1 = new StiCheckBox { IsChecked = IsChecked(page) };
            chbox_1.Checked += CheckBox_CheckedChanged;
            chbox_1.Unchecked += CheckBox_CheckedChanged;
            
            var image_1 = StiDesignerWpfImages.Toolbox16.GetByName(nameof(StiPage)).ToDesignerImage();
            image_1.Margin = new Thickness(2, 0, 4, 0);

            // The page label shows only the alias when the global option and the designer's
            // UseAliases are both on.
            var label_1 = new TextBlock() { Text = page.ToString(StiOptions.Dictionary.ShowOnlyAliasForPages && Designer.UseAliases) };

            var panel = new StackPanel()
            {
                VerticalAlignment = VerticalAlignment.Center,
                Orientation = Orientation.Horizontal,
                Children = {chbox_1, image_1, label_1}
            };

            var item = new StiTreeViewItem
            {
                Header = panel,
                Tag = page
            };
            reportNode.Items.Add(item);

            BuildComponentNode(imagesHash, item, page);
        }

        private void BuildComponentNode(Hashtable imagesHash, StiTreeViewItem parentNode, StiContainer container)
        {
            // Ends the recursion: a component that is not a container arrives here as null through
            // the `as StiContainer` cast.
            if (container == null) return;

            var items = container.Components.ToList();
            // Siblings are ordered by Left only, ascending; their vertical position plays no part.
            items = items.OrderBy(c => c.Left).ToList();
            foreach (StiComponent component in items)
            {
                // A skipped component is never descended into, so its children never appear in the
                // tree either.
                if (!IsAllowedComponent(component))
                    continue;

                var chbox_2 = new StiCheckBox { IsChecked = IsChecked(component) };
                chbox_2.Checked += CheckBox_CheckedChanged;
                chbox_2.Unchecked += CheckBox_CheckedChanged;

                var image_2 = StiDesignerWpfImages.Toolbox16.GetByName(component.GetType().Name).ToDesignerImage();
                image_2.Margin = new Thickness(2, 0, 4, 0);

                var label_2 = new TextBlock() { Text = component.ToString(StiOptions.Dictionary.ShowOnlyAliasForComponents && Designer.UseAliases)};

                var panel = new StackPanel
                {
                    VerticalAlignment = VerticalAlignment.Center,
                    Orientation = Orientation.Horizontal,
                    Children = { chbox_2, image_2, label_2 }
                };

                var item = new StiTreeViewItem { Tag = component, Header = panel };
                parentNode.Items.Add(item);

                BuildComponentNode(imagesHash, item, component as StiContainer);
            }
        }

        private bool GetCheckedState(StiTreeViewItem node)
        {
            if (node == null)
                return false;

            // Relies on the checkbox being the first child of the header panel; a null node counts
            // as unchecked.
            var chbox = (StiCheckBox)((node.Header as StackPanel)?.Children)[0];
            return chbox.IsChecked.GetValueOrDefault();
        }

        /// <summary>
        /// The rules are applied in order. Page header and footer bands, and the table of contents
        /// itself, are rejected. Of what remains, only bands, containers, texts and images are
        /// kept. Finally, a container sitting directly on a band is rejected, and with it its whole
        /// subtree.
        /// </summary>
        private bool IsAllowedComponent(StiComponent comp)
        {
            if (    comp is StiPageHeaderBand || 
                    comp is StiPageFooterBand || 
                    comp is StiTableOfContents    )
                return false;

            if (!(    comp is StiBand || 
                    comp is StiContainer || 
                    comp is StiText || 
                    comp is StiImage))
                return false;

            if (comp is StiContainer &&
                comp.Parent is StiBand)
                return false;

            return true;
        }

        private void RefreshUI(StiTreeViewItem node)
        {
            // The expression row is enabled only for a node that has a tag and a checked box.
            var c = node?.Tag != null && GetCheckedState(node);

            labelExpression.IsEnabled = textBoxExpression.IsEnabled = panelMenu.IsEnabled = c;            

            var tag = node?.Tag;
            // Setting Text raises TextChanged, which writes the same value back into the selected
            // node's pointer. For a tag that is neither a component nor a report, "" is shown and
            // nothing is written.
            if (tag is StiComponent comp)
                textBoxExpression.Text = comp.Pointer.Value;
            else if (tag is StiReport)
                textBoxExpression.Text = TableOfContents.ReportPointer;
            else
                textBoxExpression.Text = "";
        }

        /// <summary>
        /// Walks the whole tree depth first. The children of an unchecked node are still visited,
        /// so a checked child keeps its pointer under an unchecked parent.
        /// </summary>
        private void CleanUncheckedPointers(ItemCollection nodes)
        {
            foreach (StiTreeViewItem node in nodes)
            {
                if (!GetCheckedState(node))
                {
                    var comp = node.Tag as StiComponent;
                    if (comp != null)
                        comp.Pointer.Value = string.Empty;

                    var report = node.Tag as StiReport;
                    if (report != null)
                        TableOfContents.ReportPointer = string.Empty;
                }

                CleanUncheckedPointers(node.Items);
            }
        }

        /// <summary>
        /// Builds the candidate identifiers in priority order; the first one is used to seed a
        /// newly checked pointer, and all of them fill the expression menu. For the report these
        /// are its current pointer, alias and name; for a page, its alias and name. For other
        /// components, only values containing "{" are collected, apart from the text fallback
        /// below.
        /// </summary>
        private List<string> GetIdents(object comp)
        {
            var items = new List<string>();

            if (comp is StiReport report)
            {
                if (!string.IsNullOrWhiteSpace(TableOfContents.ReportPointer))
                    items.Add(TableOfContents.ReportPointer);

                if (!string.IsNullOrWhiteSpace(report.ReportAlias))
                    items.Add(report.ReportAlias);

                if (!string.IsNullOrWhiteSpace(report.ReportName))
                    items.Add(report.ReportName);
            }
            else if (comp is StiPage page)
            {
                if (!string.IsNullOrWhiteSpace(page.Alias))
                    items.Add(page.Alias);

                if (!string.IsNullOrWhiteSpace(page.Name))
                    items.Add(page.Name);
            }
            else if (comp is StiGroupHeaderBand groupHeaderBand)
            {
                if (!string.IsNullOrWhiteSpace(groupHeaderBand.Condition.Value) && groupHeaderBand.Condition.Value.Contains("{"))
                    items.Add(groupHeaderBand.Condition.Value);
            }

            // This is a separate if, so a group header band also passes here as a band: its
            // condition comes first, then its band values.
            if (comp is StiBand band)
            {
                if (!string.IsNullOrWhiteSpace(band.Bookmark.Value) && band.Bookmark.Value.Contains("{"))
                    items.Add(band.Bookmark.Value);

                if (!string.IsNullOrWhiteSpace(band.Hyperlink.Value) && band.Hyperlink.Value.Contains("{"))
                    items.Add(band.Hyperlink.Value);

                // Only the band's direct StiText children are scanned, not text nested inside
                // deeper containers.
                foreach (var component in band.Components.ToList().Where(c => c is StiText).Cast<StiText>())
                {
                    if (!string.IsNullOrWhiteSpace(component.Text.Value) && component.Text.Value.Contains("{"))
                        items.Add(component.Text.Value);
                }
            }
            else if (comp is StiText text)
            {
                if (!string.IsNullOrWhiteSpace(text.Bookmark.Value) && text.Bookmark.Value.Contains("{"))
                    items.Add(text.Bookmark.Value);

                if (!string.IsNullOrWhiteSpace(text.Hyperlink.Value) && text.Hyperlink.Value.Contains("{"))
                    items.Add(text.Hyperlink.Value);

                if (!string.IsNullOrWhiteSpace(text.Text.Value))
                {
                    // Plain text without braces is only a fallback. Example: Text "Chapter 1" with
                    // an empty bookmark gives ["Chapter 1"], but with bookmark "{Title}" it gives
                    // only ["{Title}"].
                    if (text.Text.Value.Contains("{") || items.Count == 0)
                        items.Add(text.Text.Value);
                }
            }
            
            // Distinct keeps the first occurrence of each value, so the priority order survives.
            items = items.Distinct().ToList();
            // The list is never empty, so seeding and the menu always have at least one entry.
            if (items.Count == 0)
                items.Add("");

            return items;
        }
        #endregion
    }

    public partial class StiCloudTableOfContentsEditorWindow : StiWpfInplaceToolWindow
    {
        public StiCloudTableOfContentsEditorWindow(StiTableOfContents tableOfContents)
        {
            InitializeComponent();

            // TableOfContents must be set before Designer, because Report is derived from it.
            // Designer must be set before BuildReportTree, which reads its UseAliases setting.
            this.TableOfContents = tableOfContents;
            this.Designer = this.Report?.Designer?.DesignerControl as StiDesignerControl;

            LocalizeInternal();
            BuildReportTree();
            DoScaling();
        }

        #region Focoused Events
        private void TreeViewElements_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            RefreshUI(treeViewElements.SelectedItem as StiTreeViewItem);
        }

        /// <summary>
        /// Every keystroke, and every programmatic Text change, is written straight into the model.
        /// A selected node whose tag is neither a component nor a report is left untouched.
        /// </summary>
        private void TextBoxExpression_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (treeViewElements.SelectedItem != null)
            {
                var comp = (treeViewElements.SelectedItem as StiTreeViewItem).Tag as StiComponent;
                if (comp != null)
                    comp.Pointer.Value = this.textBoxExpression.Text;

                var report = (treeViewElements.SelectedItem as StiTreeViewItem).Tag as StiReport;
                if (report != null)
                    TableOfContents.ReportPointer = this.textBoxExpression.Text;
            }
        }

        private void ButtonExpressionEdit_Click(object sender, RoutedEventArgs e)
        {
            // Opens the text editor on the current expression; the result comes back through
            // OnEditorExpressionClosed.
            StiModalDialogLauncher.RunTextEditorWindow(Designer,
                                        Designer.Report,
                                        this.textBoxExpression.Text,
                                        StiCodeEditorMode.EditorExpression,
                                        null,
                                        OnEditorExpressionClosed,
                                        null, null);
        }

        private void OnEditorExpressionClosed(object sender, EventArgs e)
        {
            var editor = (ObtaFen.Editors.StiCloudTextEditorWindow)sender;
            // Only an accepted editor result replaces the text, which then reaches the pointer
            // through TextChanged. The window is reactivated either way.
            if (editor.ResDialogResult)
            {
                this.textBoxExpression.Text = editor.TextValue;
                this.textBoxExpression.Focus();
                this.textBoxExpression.Select(0, 0);
            }

            Activate();
        }

        private void ButtonExpressionMenu_Click(object sender, RoutedEventArgs e)
        {
            // The menu is created once, on first use; its items are rebuilt in ContextMenu_Opened
            // on every opening, so they always match the node selected at that moment.
            if (this.menuExpression == null)
            {
                this.menuExpression = new StiContextMenu()
                {
                    PlacementTarget = this.buttonExpressionMenu,
                    Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom
                };
                this.menuExpression.Opened += this.ContextMenu_Opened;
            }
            this.menuExpression.IsOpen = true;
        }

        private Stimulsoft.Report.Wpf.ControlsV2.StiContextMenu menuExpression;

        private void ContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            this.menuExpression.Items.Clear();

            // Reads the tag of the currently selected node; its identifiers become the menu
            // entries.
            var tag = (treeViewElements.SelectedItem as StiTreeViewItem).Tag;
            var idents = GetIdents(tag);

            foreach (var ident in idents)
            {
                var item = new StiMenuItem() { Header = ident };
                item.Click += this.MenuItem_Click;
                this.menuExpression.Items.Add(item);
            }
        }

        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            var item = sender as StiMenuItem;
            // Assigning Text goes through TextChanged, so the chosen identifier becomes the
            // selected node's pointer at once.
            textBoxExpression.Text = (string)item.Header;
        }
        #endregion

    }
}
