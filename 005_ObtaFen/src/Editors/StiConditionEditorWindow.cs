/*
 * Edits the grouping condition, summary expression, sort directions and summary type of a group
 * header band in a modal window with three tabs: an expression editor, a data column tree and a
 * summary page. The constructor locks the designer's panels and fills the combo boxes. The Loaded
 * handler builds the data column tree, picks the start tab, loads the editors and attaches the
 * remaining handlers. Dictionary double clicks and drag-and-drop from the designer insert
 * expression text into the editors. OK writes everything back to the band, closes the window and
 * refreshes the designer; Closed detaches handlers and restores the locked panels.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Components;
using ObtaFen.Dictionary;
using Stimulsoft.Report;
using Stimulsoft.Base.Localization;
using System.Reflection;
using ObtaFen.Helpers;
using Stimulsoft.Report.Design;
using ObtaFen.Designer;
using ObtaFen.Panels;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Editor.Wpf.Highlighting;
using ObtaFen.Images;
using Stimulsoft.Controls.Wpf.Images;
using ObtaFen.Animation;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Components.TextFormats;
using StiWindowHelper = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper;
using StiTreeViewItem = Stimulsoft.Report.Wpf.ControlsV2.StiTreeViewItem;

namespace ObtaFen.Editors
{
    #region Enums
    public sealed partial class StiConditionEditorWindow : StiWindow
    {
        /// <summary>
        /// Selects the tab shown first; Expression forces tab 0 after the Loaded handler has made
        /// its own choice.
        /// </summary>
        public enum StartTab
        {
            None,
            Expression
        }
    }
    #endregion

    #region StiConditionEditorWindow.xaml.cs
    public sealed partial class StiConditionEditorWindow : StiWindow
    {
        #region Fields
        /// <summary>
        /// Read once in the Loaded handler to override the automatically chosen tab.
        /// </summary>
        private StartTab startTab;
        /// <summary>
        /// Panel state returned when the constructor locks the designer; Closed passes it back to
        /// Unlock to restore the designer as it was.
        /// </summary>
        private StiPanelsState windowState;
        /// <summary>
        /// Copy of windowState with the dictionary docking item selected and the ribbon disabled;
        /// applied while the expression or summary tab is shown.
        /// </summary>
        private StiPanelsState internalWindowState;

        /// <summary>
        /// The band being edited; ButtonOK_Click writes to it directly, so Cancel or Escape leaves
        /// it unchanged.
        /// </summary>
        private StiGroupHeaderBand group = null;

        /// <summary>
        /// Created in the Loaded handler, so BuildDataColumn must not run before the window has
        /// loaded.
        /// </summary>
        private StiCloudDataBuilderEx dataBuilder;

        private StiDesignerControl designerControl;

        /// <summary>
        /// Stays false unless OK sets ResDialogResult, so any other way of closing reads as
        /// cancelled.
        /// </summary>
        private bool resDialogResult = false;
        /// <summary>
        /// Last text produced by a drop; Window_DragDropComplete clears it when the designer's drag
        /// operation ends.
        /// </summary>
        private string textDrag;

        /// <summary>
        /// Last pointer position over the expression editor during a drag, updated only when it
        /// moves.
        /// </summary>
        private System.Windows.Point codeEditorOldCurrentPosition;

        /// <summary>
        /// Adorner shown during a string drag; StringDragAnimationStop removes it and resets the
        /// field.
        /// </summary>
        private StiStringAdorner stringAdorner = null;
        #endregion

        #region Properties
        /// <summary>
        /// The getter unpacks the editor text with StiExpressionPacker into the form stored on the
        /// band; the setter packs group.Condition.Value for display rather than the assigned value,
        /// which the Loaded handler passes as that same value.
        /// </summary>
        private string CodeEditorText
        {
            get
            {
                return StiExpressionPacker.UnPackExpression(this.Editor.Text, group.Report.Designer, false);
            }
            set
            {
                this.Editor.Text = StiExpressionPacker.PackExpression(group.Condition.Value, group.Report.Designer, false);
            }
        }

        /// <summary>
        /// Same pack and unpack scheme as CodeEditorText, applied to the summary expression editor
        /// and group.SummaryExpression.
        /// </summary>
        private string SummaryEditorText
        {
            get
            {
                return StiExpressionPacker.UnPackExpression(this.expressionSummaryControl.Editor.Text, group.Report.Designer, false);
            }
            set
            {
                this.expressionSummaryControl.Editor.Text = StiExpressionPacker.PackExpression(group.SummaryExpression.Value, group.Report.Designer, false);
            }
        }

        /// <summary>
        /// Setting this also closes the window, so it must be the last change made to the dialog's
        /// content.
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

        #region Methods

        #region Methods.Localization
        /// <summary>
        /// Can run again after the combo boxes are filled, because it keeps each current selection
        /// across the Items.Clear below.
        /// </summary>
        public void Localize()
        {
            Title = StiLocalization.Get("FormTitles", "GroupConditionForm");

            this.pageDataColumnLabel.Text = StiLocalization.Get("PropertyMain", "DataColumn");
            this.pageExpressionLabel.Text = StiLocalization.Get("PropertyMain", "Expression");
            this.pageSummaryLabel.Text = StiLocalization.Get("PropertyMain", "Summary");

            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);

            // Clearing Items resets SelectedIndex, so it is read first; -1 means the combo box was
            // never filled, as on the constructor's call, and the index comes from the band
            // instead.
            int summarySortDirectionIndex = this.comboBoxSummarySortDirection.SelectedIndex;
            if (summarySortDirectionIndex == -1)
            {
                switch (this.group.SummarySortDirection)
                {
                    // The index order None=0, Ascending=1, Descending=2 must match the order of
                    // the Items.Add calls below.
                    case StiGroupSortDirection.None: summarySortDirectionIndex = 0; break;
                    case StiGroupSortDirection.Ascending: summarySortDirectionIndex = 1; break;
                    case StiGroupSortDirection.Descending: summarySortDirectionIndex = 2; break;
                }
            }

            int sortDirectionIndex = this.comboBoxSortDirection.SelectedIndex;
            if (sortDirectionIndex == -1)
            {
                switch (this.group.SortDirection)
                {
                    case StiGroupSortDirection.None: sortDirectionIndex = 0; break;
                    case StiGroupSortDirection.Ascending: sortDirectionIndex = 1; break;
                    case StiGroupSortDirection.Descending: sortDirectionIndex = 2; break;
                }
            }

            // ButtonOK_Click compares the combo box Text with these localized strings, so they
            // must be the same keys used there.
            this.comboBoxSummarySortDirection.Items.Clear();
            this.comboBoxSummarySortDirection.Items.Add(StiLocalization.Get("PropertyEnum", "StiGroupSortDirectionNone"));
            this.comboBoxSummarySortDirection.Items.Add(StiLocalization.Get("PropertyEnum", "StiGroupSortDirectionAscending"));
            this.comboBoxSummarySortDirection.Items.Add(StiLocalization.Get("PropertyEnum", "StiGroupSortDirectionDescending"));
            this.comboBoxSummarySortDirection.SelectedIndex = summarySortDirectionIndex;

            this.comboBoxSortDirection.Items.Clear();
            this.comboBoxSortDirection.Items.Add(StiLocalization.Get("PropertyEnum", "StiGroupSortDirectionNone"));
            this.comboBoxSortDirection.Items.Add(StiLocalization.Get("PropertyEnum", "StiGroupSortDirectionAscending"));
            this.comboBoxSortDirection.Items.Add(StiLocalization.Get("PropertyEnum", "StiGroupSortDirectionDescending"));
            this.comboBoxSortDirection.SelectedIndex = sortDirectionIndex;

            this.labelSummarySortDirection.Text = StiLocalization.Get("PropertyMain", "SummarySortDirection").Replace(":", "");
            this.labelSortDirection.Text = StiLocalization.Get("PropertyMain", "SortDirection").Replace(":", "");
            this.labelSummaryType.Text = StiLocalization.Get("PropertyMain", "SummaryType").Replace(":", "");
        }
        #endregion
        
        #region Methods.Scaling
        /// <summary>
        /// Assigns the tab header images; called once from the constructor.
        /// </summary>
        private void DoScaling()
        {
            StiControlsWpfImages.InitImage(StiDesignerWpfImages.Tasks.GroupExpression(), this.pageExpressionImage);
            StiControlsWpfImages.InitImage(StiDesignerWpfImages.Tasks.GroupDataColumn(), this.pageDataColumnImage);
            StiControlsWpfImages.InitImage(StiDesignerWpfImages.Tasks.GroupSummary(), this.pageSummaryImage);
        }
        #endregion

        /// <summary>
        /// Strips spaces and braces so a condition such as "{ Orders.Date }" becomes the path
        /// "Orders.Date" before the tree is built and matched against it.
        /// </summary>
        private bool BuildDataColumn()
        {
            string path = group.Condition.Value;
            path = path.Replace(" ", string.Empty);
            path = path.Replace("{", string.Empty);
            path = path.Replace("}", string.Empty);

            // The Loaded handler uses a true result to open the data column tab.
            return dataBuilder.BuildTreeView(group.Report, treeViewDataColumn as StiTreeView, path);
        }

        #region Handlers
        /// <summary>
        /// Detaches itself first so the setup below runs only once even if Loaded is raised again.
        /// </summary>
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= new RoutedEventHandler(This_Loaded);

            this.dataBuilder = new StiCloudDataBuilderEx();
            StiTreeViewHelper.InitSelectionElementsOnRightButton(this.treeViewDataColumn as StiTreeView);

            this.expressionSummaryControl.OnOpened(StiCodeEditorMode.EditorExpression);
            // A static event, so Closed must remove this handler or the static event keeps a
            // reference to the window.
            Stimulsoft.Report.Wpf.Designer.StiWpfDesignerDragDrop.DragDropComplete += Window_DragDropComplete;

            // A condition that maps to a tree column, or an empty condition, opens tab 1, the data
            // column page; anything else opens tab 0, the expression page. Both branches load the
            // expression editor so switching tabs shows the current condition.
            if (this.BuildDataColumn() || this.group.Condition.Value.Length == 0)
            {
                this.tabControl.SelectedIndex = 1;
                this.CodeEditorText = this.group.Condition.Value;
            }
            else
            {
                this.tabControl.SelectedIndex = 0;
                this.CodeEditorText = this.group.Condition.Value;
            }

            if (this.startTab == StartTab.Expression) this.tabControl.SelectedIndex = 0;

            this.SummaryEditorText = this.group.SummaryExpression.Value;

            // Selects the summary sort direction by its localized text; the three checks are
            // exclusive, so at most one assignment runs.
            if (this.group.SummarySortDirection == StiGroupSortDirection.Ascending)
            {
                this.comboBoxSummarySortDirection.Text = StiLocalization.Get("PropertyEnum", "StiGroupSortDirectionAscending");
            }

            if (this.group.SummarySortDirection == StiGroupSortDirection.Descending)
            {
                this.comboBoxSummarySortDirection.Text = StiLocalization.Get("PropertyEnum", "StiGroupSortDirectionDescending");
            }

            if (this.group.SummarySortDirection == StiGroupSortDirection.None)
            {
                this.comboBoxSummarySortDirection.Text = StiLocalization.Get("PropertyEnum", "StiGroupSortDirectionNone");
            }

            // Attached only after the initial tab is set, so setting SelectedIndex above does not
            // run the panel lock logic in TabControl_SelectionChanged.
            this.expressionSummaryControl.PreviewDrop += EditorExpressionSummary_PreviewDrop;
            this.tabControl.SelectionChanged += TabControl_SelectionChanged;
            this.treeViewDataColumn.PreviewMouseDoubleClick += TreeViewDataColumn_PreviewMouseDoubleClick;
            this.designerControl.DictionaryPanelService.DoubleClick += DictionaryPanelService_DoubleClick;
        }

        private void This_Closed(object sender, EventArgs e)
        {
            // The size matches the default given to LoadStateWindow in the constructor.
            StiWindowHelper.SaveStateWindow(this, new System.Drawing.Size(647, 400));
            this.expressionSummaryControl.OnClosed();
            Stimulsoft.Report.Wpf.Designer.StiWpfDesignerDragDrop.DragDropComplete -= Window_DragDropComplete;
            this.Editor.PreviewDragOver -= Editor_PreviewDragOver;
            this.Editor.PreviewDragEnter -= Editor_PreviewDragOver;
            this.Editor.PreviewDrop -= Editor_PreviewDrop;
            this.expressionSummaryControl.PreviewDrop -= EditorExpressionSummary_PreviewDrop;
            this.designerControl.DictionaryPanelService.DoubleClick -= DictionaryPanelService_DoubleClick;
            // Restores the panel state captured when the constructor locked the designer.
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
        /// Handled is set so the SelectionChanged bubbling from this tab control does not reach
        /// outer handlers.
        /// </summary>
        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            e.Handled = true;
            // The sort direction panel shows only on tabs 0 and 1 and is collapsed on the summary
            // tab.
            if (this.tabControl.SelectedIndex == 0 || this.tabControl.SelectedIndex == 1)
            {
                this.panelSortDirection.Visibility = Visibility.Visible;
            }
            else
            {
                this.panelSortDirection.Visibility = Visibility.Collapsed;
            }

            // Expression and summary tabs re-enable the dictionary through internalWindowState so
            // items can be dropped or double-clicked in; the data column tab locks the designer to
            // the properties panel.
            if (this.pageExpression.IsSelected || this.pageSummary.IsSelected)
            {
                this.designerControl.Unlock(this.internalWindowState, true);
            }
            else
            {
                this.designerControl.Lock(false, false, StiLockPanelsState.Properties, StiLockSelectedPanel.Properties, true, false);
            }
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            if (this.designerControl.Report != null) this.designerControl.Report.IsModified = true;

            // Text must equal one of the localized strings exactly; if none matches, the band's
            // summary sort direction is left as it was.
            if (this.comboBoxSummarySortDirection.Text == StiLocalization.Get("PropertyEnum", "StiGroupSortDirectionAscending"))
            {
                this.group.SummarySortDirection = StiGroupSortDirection.Ascending;
            }
            else if (this.comboBoxSummarySortDirection.Text == StiLocalization.Get("PropertyEnum", "StiGroupSortDirectionDescending"))
            {
                this.group.SummarySortDirection = StiGroupSortDirection.Descending;
            }
            else if (this.comboBoxSummarySortDirection.Text == StiLocalization.Get("PropertyEnum", "StiGroupSortDirectionNone"))
            {
                this.group.SummarySortDirection = StiGroupSortDirection.None;
            }

            if (this.comboBoxSortDirection.Text == StiLocalization.Get("PropertyEnum", "StiGroupSortDirectionAscending"))
            {
                this.group.SortDirection = StiGroupSortDirection.Ascending;
            }
            else if (this.comboBoxSortDirection.Text == StiLocalization.Get("PropertyEnum", "StiGroupSortDirectionDescending"))
            {
                this.group.SortDirection = StiGroupSortDirection.Descending;
            }
            else if (this.comboBoxSortDirection.Text == StiLocalization.Get("PropertyEnum", "StiGroupSortDirectionNone"))
            {
                this.group.SortDirection = StiGroupSortDirection.None;
            }

            // The constructor fills this combo box from Enum.GetNames in order, so the selected
            // index is cast directly to the enum value.
            this.group.SummaryType = (StiGroupSummaryType)this.comboBoxSummaryType.SelectedIndex;

            // Tab 1 is the data column page. When it is active, the condition is taken from the
            // tree selection and the expression editor is ignored; the summary expression is
            // saved from every tab.
            if (this.tabControl.SelectedIndex == 1)
            {
                this.group.SummaryExpression.Value = this.SummaryEditorText;
                string str = string.Empty;

                if (this.treeViewDataColumn.SelectedItem != null)
                {
                    // The localized "No" node clears the condition; the following check still wins
                    // when the selected node is a data column.
                    if (StiTreeViewHelper.GetTextFromNode(this.treeViewDataColumn.SelectedItem as StiTreeViewItem) == StiLocalization.Get("Report", "No"))
                    {
                        str = string.Empty;
                    }
                    if ((this.treeViewDataColumn.SelectedItem as StiTreeViewItem).Tag is StiDataColumn)
                    {
                        // The column path is wrapped in braces below; for example a path
                        // Orders.Date gives the condition "{Orders.Date}", and no selection or a
                        // non-column node gives an empty condition.
                        str = StiCloudDataBuilderEx.GetColumnPathFromNode(this.treeViewDataColumn.SelectedItem as StiTreeViewItem, false);
                    }
                }

                if (str.Length == 0)
                {
                    this.group.Condition.Value = string.Empty;
                }
                else
                {
                    this.group.Condition.Value = "{" + str + "}";
                }
            }
            else
            {
                // On the expression or summary tab the condition comes from the expression editor,
                // unpacked by CodeEditorText.
                this.group.Condition.Value = this.CodeEditorText;
                this.group.SummaryExpression.Value = this.SummaryEditorText;
            }

            // Closes the window through the property setter; the designer refresh runs afterwards
            // so it shows the updated band.
            ResDialogResult = true;
            this.designerControl.Refresh();
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void TreeViewDataColumn_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;

            // Walks up from the clicked element to the enclosing tree item.
            var dependencyObject = e.OriginalSource as DependencyObject;
            while (dependencyObject != null)
            {
                if (dependencyObject is StiTreeViewItem)
                    break;

                // Content elements such as text runs are not visuals, so
                // VisualTreeHelper.GetParent cannot be used on them; the walk moves to their
                // parent TextBlock instead and stops if there is none.
                if (dependencyObject is FrameworkContentElement t)
                {
                    dependencyObject = t.Parent as TextBlock;
                    if (dependencyObject == null)
                        return;
                }

                dependencyObject = VisualTreeHelper.GetParent(dependencyObject);
            }

            var treeViewItem = dependencyObject as StiTreeViewItem;
            // Double-clicking a data column node confirms the dialog as if OK were pressed; other
            // nodes do nothing.
            if (treeViewItem != null && treeViewItem.Tag is StiDataColumn)
            {
                ButtonOK_Click(null, null);
            }
        }

        private void DictionaryPanelService_DoubleClick(object sender, StiDictionaryDoubleClickArgs e)
        {
            // Skips events another handler has already taken, and only claims the event when the
            // expression tab is active.
            if (e.Handled) return;

            #region Code
            if (this.pageExpression.IsSelected)
            {
                e.Handled = true;
                string text = GetDragDropText(e.Node);
                if (String.IsNullOrEmpty(text))
                {
                    return;
                }

                // With no selection the text goes in at the caret: with "ab|cd" and text "{X}",
                // the result is "ab{X}cd" and the caret moves to 2 + 3 = 5.
                if (this.Editor.SelectionLength == 0)
                {
                    // A SelectionStart of -1 has no caret position, so the text is appended and
                    // the caret placed at the end.
                    if (this.Editor.SelectionStart == -1)
                    {
                        this.Editor.Text += text;
                        this.Editor.Select(this.Editor.Text.Length, 0);
                        return;
                    }

                    int start = this.Editor.SelectionStart;

                    this.Editor.Text = this.Editor.Text.Insert(this.Editor.SelectionStart, text);
                    this.Editor.Select(start + text.Length, 0);
                    return;
                }

                // A selection is replaced: "abXYcd" with start 2 and length 2 becomes "abcd", then
                // "ab{X}cd" with the caret at 5. SelectionStart is still valid here because only
                // the local string has changed so far.
                string newText = this.Editor.Text.Remove(this.Editor.SelectionStart, this.Editor.SelectionLength);
                int currentSelectionStart = this.Editor.SelectionStart;

                this.Editor.Text = newText.Insert(this.Editor.SelectionStart, text);
                this.Editor.Select(currentSelectionStart + text.Length, 0);
            }
            #endregion

        }
        #endregion

        #region Drag&Drop
        /// <summary>
        /// Removes the drag adorner from the adorner layer of the element it decorates and clears
        /// the field; does nothing when no adorner is shown.
        /// </summary>
        private void StringDragAnimationStop()
        {
            if (this.stringAdorner != null)
            {
                var myAdornerLayer = AdornerLayer.GetAdornerLayer(this.stringAdorner.AdornedElement);
                if (myAdornerLayer != null)
                {
                    myAdornerLayer.Remove(this.stringAdorner); //Remove the adorner 
                }
                this.stringAdorner = null;
            }
        }

        /// <summary>
        /// Turns a dictionary node into expression text according to the type of its Tag; the
        /// checks run in turn and a later match overwrites an earlier one. Returns an empty string
        /// when no type matches.
        /// </summary>
        private string GetDragDropText(StiTreeViewItem treeItem)
        {
            string text = null;
            if (treeItem.Tag is string)
            {
                text = treeItem.Tag + string.Empty;
            }

            if (treeItem.Tag is StiDataColumn)
            {
                text = StiCloudDataBuilderEx.GetColumnPathFromNode(treeItem, false);
            }

            if (treeItem.Tag is StiDataParameter)
            {
                text = StiCloudDataBuilderEx.GetParameterPathFromNode(treeItem);
            }

            if (treeItem.Tag is PropertyInfo)
            {
                text = StiCloudDataBuilderEx.GetPropertyInfoPathFromNode(treeItem);
            }

            var aggregateFunctionService = treeItem.Tag as StiAggregateFunctionService;
            if (aggregateFunctionService != null)
            {
                text = aggregateFunctionService.ServiceName + "()";
            }

            var variable = treeItem.Tag as StiVariable;
            if (variable != null)
            {
                text = StiVariable.GetExpressionString(variable);
            }

            var function = treeItem.Tag as StiFunction;
            if (function != null)
            {
                // Leaves one comma per argument gap, so a function with three arguments gives
                // "Name(,,)" and one with none gives "Name()".
                text = string.Format("{0}({1})",
                (function.FunctionName), ((function.ArgumentNames == null) || (function.ArgumentNames.Length == 0) ? string.Empty : new string(',', function.ArgumentNames.Length - 1)));
            }

            var formatService = treeItem.Tag as StiFormatService;
            if (formatService != null)
            {
                text = "Format(\"" + formatService.NativeFormatString + "\", \"\")";
            }

            if (text == null) return string.Empty;

            // Text without a brace is wrapped in braces after removing "IDENT", so a column path
            // Orders.Date becomes "{Orders.Date}", while text that already holds a brace, such as
            // some variable expressions, is kept as it is.
            if (text.Length > 0 && text.IndexOf("{", StringComparison.InvariantCulture) == -1)
            {
                text = "{" + text.Replace("IDENT", "") + "}";
            }

            return text;
        }

        /// <summary>
        /// Runs when any designer drag ends, clearing the drag visual and the last dropped text.
        /// </summary>
        private void Window_DragDropComplete(object sender, EventArgs e)
        {
            this.StringDragAnimationStop();
            this.textDrag = null;
        }

        /// <summary>
        /// Also attached to PreviewDragEnter; accepting the drag as Move and marking it handled
        /// lets the editor receive the drop.
        /// </summary>
        private void Editor_PreviewDragOver(object sender, DragEventArgs e)
        {
            e.Effects = DragDropEffects.Move;
            e.Handled = true;

            System.Windows.Point point = e.GetPosition(this.Editor);

            if (point != codeEditorOldCurrentPosition)
            {
                codeEditorOldCurrentPosition = point;
            }
        }

        /// <summary>
        /// Only acts while the designer's drag-and-drop is active; the dropped node's text is
        /// appended to the end of the expression rather than placed at the drop point.
        /// </summary>
        internal void Editor_PreviewDrop(object sender, DragEventArgs e)
        {
            if (!Stimulsoft.Report.Wpf.Designer.StiWpfDesignerDragDrop.ActivateDragDrop) return;

            e.Handled = true;

            this.textDrag = GetDragDropText(Stimulsoft.Report.Wpf.Designer.StiWpfDesignerDragDrop.DragDropNode as StiTreeViewItem);
            if (this.textDrag == null) return;

            this.Editor.Text += this.textDrag;
        }

        /// <summary>
        /// Same as Editor_PreviewDrop but appends to the summary expression editor.
        /// </summary>
        internal void EditorExpressionSummary_PreviewDrop(object sender, DragEventArgs e)
        {
            if (!Stimulsoft.Report.Wpf.Designer.StiWpfDesignerDragDrop.ActivateDragDrop) return;

            e.Handled = true;

            this.textDrag = GetDragDropText(Stimulsoft.Report.Wpf.Designer.StiWpfDesignerDragDrop.DragDropNode as StiTreeViewItem);
            if (this.textDrag == null) return;

            this.expressionSummaryControl.Editor.Text += this.textDrag;
        }
        #endregion

        #endregion

        #region Constructors

        /// <summary>
        /// The band is edited in place; check ResDialogResult after the window closes to learn
        /// whether OK was pressed.
        /// </summary>
        public StiConditionEditorWindow(StiDesignerControl designerControl, StiGroupHeaderBand group, StartTab startTab)
        {
            InitializeComponent();
            // In the visual designer only the XAML is initialized, so no designer control or band
            // is needed.
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            this.Icon = StiDesignerIconHelper.Get();
            this.Name = StiWindowHelper.GetName(this);

            StiWindowHelper.LoadStateWindow(this, new System.Drawing.Size(647, 400), true);

            this.designerControl = designerControl;
            this.group = group;
            this.startTab = startTab;

            this.expressionSummaryControl.Report = designerControl.Report;
            this.expressionSummaryControl.Editor.BorderThickness = new Thickness(0);
            this.expressionSummaryControl.Editor.Margin = new Thickness(0);

            HelpUrl = Stimulsoft.Report.Help.StiHelpProvider.Report.GrouppingConditions;

            // Locks the designer while the window is open, leaving the dictionary available; the
            // returned state is what Closed restores.
            this.windowState = this.designerControl.Lock(false, false, StiLockPanelsState.Dictionary, StiLockSelectedPanel.None);
            this.internalWindowState = new StiPanelsState(this.windowState)
            {
                TabControlPanelsSelectedItem = this.designerControl.DictionaryPanelService.DockingItem,
                RibbonTabControlInabled = false
            };

            DoScaling();
            Localize();

            // Filled before SelectedIndex is set so the band's summary type index exists;
            // ButtonOK_Click relies on this order to cast the index back.
            foreach (var name in Enum.GetNames(typeof(StiGroupSummaryType)))
            {
                this.comboBoxSummaryType.Items.Add(name);
            }
            this.comboBoxSummaryType.SelectedIndex = (int)group.SummaryType;

            // C# and JS reports use the C# highlighting definition; any other script language uses
            // VB.
            var codeExt = (designerControl.Report.ScriptLanguage == StiReportLanguageType.CSharp
                || designerControl.Report.ScriptLanguage == StiReportLanguageType.JS) ? ".cs" : ".vb";

            this.Editor.SyntaxHighlighting = HighlightingManager.Instance.GetDefinitionByExtension(codeExt);
            // These drag handlers are removed in Closed; the summary editor's drop handler is
            // attached in the Loaded handler instead.
            this.Editor.PreviewDragOver += Editor_PreviewDragOver;
            this.Editor.PreviewDragEnter += Editor_PreviewDragOver;
            this.Editor.PreviewDrop += Editor_PreviewDrop;
        }
        #endregion
    }
    #endregion
}
