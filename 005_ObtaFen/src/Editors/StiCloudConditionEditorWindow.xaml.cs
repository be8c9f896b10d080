/*
 * A dialog that edits a group header band's grouping condition, summary expression, summary type
 * and both sort directions. The constructor locks the designer's panels and fills the summary type
 * list. The Loaded handler builds the data column tree from the current condition and picks the
 * starting tab. OK writes either a braced column path taken from the tree or the unpacked code
 * editor text back into the band, then closes. Text enters the editors by dropping or
 * double-clicking a dictionary node, which GetDragDropText turns into text. Closed saves the
 * window size, detaches the handlers and unlocks the designer with the state captured at
 * construction.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Stimulsoft.Base.Localization;
using ObtaFen.Animation;
using ObtaFen.Dictionary;
using ObtaFen.Images;
using ObtaFen.Panels;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.Report.Wpf.Designer;
using Stimulsoft.Editor.Wpf.Highlighting;

namespace ObtaFen.Editors
{
    public sealed partial class StiCloudConditionEditorWindow : Stimulsoft.Report.Wpf.ControlsV2.StiWindow
    {
        #region Enums
        /// <summary>
        /// Chooses the tab shown first; Expression forces the first tab in This_Loaded, whatever
        /// the band's condition is.
        /// </summary>
        public enum StartTab
        {
            None,
            Expression
        }
        #endregion

        #region Fields
        private StartTab startTab = StartTab.None;

        /// <summary>
        /// Panel state returned by Lock in the constructor; This_Closed passes it to Unlock to put
        /// the designer back.
        /// </summary>
        private StiPanelsState windowState;
        /// <summary>
        /// Copy of windowState with the dictionary docking item selected and the ribbon disabled;
        /// reapplied whenever the expression or summary page is selected.
        /// </summary>
        private StiPanelsState internalWindowState;
        private StiGroupHeaderBand group;
        /// <summary>
        /// Created only in This_Loaded, so BuildDataColumn must not run before the window has
        /// loaded.
        /// </summary>
        private StiCloudDataBuilderEx dataBuilder;
        private StiDesignerControl designerControl;
        private bool resDialogResult = false;
        /// <summary>
        /// Text produced by the last drop into either editor; cleared when any designer drag
        /// completes.
        /// </summary>
        private string textDrag = null;
        /// <summary>
        /// Last pointer position over the code editor, updated while a drag passes over it.
        /// </summary>
        Point codeEditorOldCurrentPosition;
        /// <summary>
        /// Adorner removed and reset to null by StringDragAnimationStop.
        /// </summary>
        private StiCloudStringAdorner stringAdorner = null;
        #endregion

        #region Properties
        /// <summary>
        /// The getter unpacks the editor text into the form stored in the band, using the report's
        /// designer. The setter shows the packed form of the band's current condition.
        /// </summary>
        private string CodeEditorText
        {
            get
            {
                return StiExpressionPacker.UnPackExpression(this.Editor.Text, this.group.Report.Designer, false);
            }
            set
            {
                Editor.Text = StiExpressionPacker.PackExpression(this.group.Condition.Value, this.group.Report.Designer, false);
            }
        }

        /// <summary>
        /// Same packing round trip as CodeEditorText, but for the summary editor and the band's
        /// SummaryExpression.
        /// </summary>
        private string SummaryEditorText
        {
            get
            {
                return StiExpressionPacker.UnPackExpression(this.expressionSummaryControl.Editor.Text, this.group.Report.Designer, false);
            }
            set
            {
                this.expressionSummaryControl.Editor.Text = StiExpressionPacker.PackExpression(this.group.SummaryExpression.Value, this.group.Report.Designer, false);
            }
        }

        /// <summary>
        /// Setting this also closes the window, so ButtonOK_Click assigns it only after every value
        /// has been written into the band.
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

        #region Start Position Constructor
        /// <summary>
        /// System constructor.
        /// </summary>
        public StiCloudConditionEditorWindow(StiDesignerControl designerControl, StiGroupHeaderBand group, StartTab startTab)
            : base()
        {
            this.InitializeComponent();

            // Inside the XAML designer the constructor stops here, leaving designerControl and
            // group unset.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.Name = StiWindowHelper.GetName(this);

            // Restores the saved window size and position, with 647 by 400 as the default;
            // This_Closed saves with the same default.
            StiWindowHelper.LoadStateWindow(this, new System.Drawing.Size(647, 400), true);

            this.designerControl = designerControl;
            this.group = group;
            this.startTab = startTab;

            this.expressionSummaryControl.Report = this.designerControl.Report;
            this.expressionSummaryControl.Editor.BorderThickness = new Thickness(0);
            this.expressionSummaryControl.Editor.Margin = new Thickness(0);

            this.HelpUrl = "user-manual/report_internals_groups_grouping_conditions.htm";

            // Locks the designer with the dictionary panel left usable and keeps the returned
            // state for the final Unlock.
            this.windowState = this.designerControl.Lock(false, false, StiLockPanelsState.Dictionary, StiLockSelectedPanel.None);
            this.internalWindowState = new StiPanelsState(this.windowState)
            {
                TabControlPanelsSelectedItem = this.designerControl.DictionaryPanelService.DockingItem,
                RibbonTabControlInabled = false
            };

            DoScale();

            // Localize reads the band's sort directions, so it must run after group has been
            // assigned above.
            this.Localize();

            // Names are added in enum declaration order, so a list index converts to
            // StiGroupSummaryType by a plain cast, both here and in ButtonOK_Click.
            foreach (var name in Enum.GetNames(typeof(StiGroupSummaryType)))
            {
                this.comboBoxSummaryType.Items.Add(name);
            }
            
            this.comboBoxSummaryType.SelectedIndex = (int)group.SummaryType;

            // C# and JS reports get C# highlighting; every other script language gets VB
            // highlighting.
            var extension = designerControl.Report.ScriptLanguage == StiReportLanguageType.CSharp || designerControl.Report.ScriptLanguage == StiReportLanguageType.JS ?
                ".cs" : ".vb";
            this.Editor.SyntaxHighlighting = HighlightingManager.Instance.GetDefinitionByExtension(extension);
            // DragEnter shares the DragOver handler so the editor accepts the drag from its first
            // entry.
            this.Editor.PreviewDragOver += new DragEventHandler(Editor_PreviewDragOver);
            this.Editor.PreviewDragEnter += new DragEventHandler(Editor_PreviewDragOver);
            this.Editor.PreviewDrop += new DragEventHandler(Editor_PreviewDrop);
        }
        #endregion

        /// <summary>
        /// Can run again after the lists exist: a combo that already has a selection keeps its
        /// index, and only an unselected one (-1) derives it from the band, for example Descending
        /// gives 2. Items are rebuilt in None, Ascending, Descending order so those indexes keep
        /// their meaning.
        /// </summary>
        public void Localize()
        {
            this.Title = StiLocalization.Get("FormTitles", "GroupConditionForm");

            this.pageDataColumnLabel.Text = StiLocalization.Get("PropertyMain", "DataColumn");
            this.pageExpressionLabel.Text = StiLocalization.Get("PropertyMain", "Expression");
            this.pageSummaryLabel.Text = StiLocalization.Get("PropertyMain", "Summary");

            // Removes ampersand access-key markers from the localized button captions.
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);

            var indexSummary = this.comboBoxSummarySortDirection.SelectedIndex;

            if (indexSummary == -1)
            {
                switch (this.group.SummarySortDirection)
                {
                    case StiGroupSortDirection.None:
                        indexSummary = 0;
                        break;

                    case StiGroupSortDirection.Ascending:
                        indexSummary = 1;
                        break;

                    case StiGroupSortDirection.Descending:
                        indexSummary = 2;
                        break;
                }
            }

            var index = this.comboBoxSortDirection.SelectedIndex;

            if (index == -1)
            {
                switch (this.group.SortDirection)
                {
                    case StiGroupSortDirection.None:
                        index = 0;
                        break;

                    case StiGroupSortDirection.Ascending:
                        index = 1;
                        break;

                    case StiGroupSortDirection.Descending:
                        index = 2;
                        break;
                }
            }

            this.comboBoxSummarySortDirection.Items.Clear();
            this.comboBoxSummarySortDirection.Items.Add(StiLocalization.Get("PropertyEnum", "StiGroupSortDirectionNone"));
            this.comboBoxSummarySortDirection.Items.Add(StiLocalization.Get("PropertyEnum", "StiGroupSortDirectionAscending"));
            this.comboBoxSummarySortDirection.Items.Add(StiLocalization.Get("PropertyEnum", "StiGroupSortDirectionDescending"));
            this.comboBoxSummarySortDirection.SelectedIndex = indexSummary;

            this.comboBoxSortDirection.Items.Clear();
            this.comboBoxSortDirection.Items.Add(StiLocalization.Get("PropertyEnum", "StiGroupSortDirectionNone"));
            this.comboBoxSortDirection.Items.Add(StiLocalization.Get("PropertyEnum", "StiGroupSortDirectionAscending"));
            this.comboBoxSortDirection.Items.Add(StiLocalization.Get("PropertyEnum", "StiGroupSortDirectionDescending"));
            this.comboBoxSortDirection.SelectedIndex = index;

            // Localized property captions may end with a colon, which is stripped for these
            // labels.
            this.labelSummarySortDirection.Text = StiLocalization.Get("PropertyMain", "SummarySortDirection").Replace(":", "");
            this.labelSortDirection.Text = StiLocalization.Get("PropertyMain", "SortDirection").Replace(":", "");
            this.labelSummaryType.Text = StiLocalization.Get("PropertyMain", "SummaryType").Replace(":", "");
        }

        private void DoScale()
        {
            StiDesignerWpfImages.InitImage(this.pageExpressionImage, Images.StiDesignerWpfImages.Tasks.GroupExpression(), false);
            StiDesignerWpfImages.InitImage(this.pageDataColumnImage, Images.StiDesignerWpfImages.Tasks.GroupDataColumn(), false);
            StiDesignerWpfImages.InitImage(this.pageSummaryImage, Images.StiDesignerWpfImages.Tasks.GroupSummary(), false);
        }

        /// <summary>
        /// Strips spaces and braces so a condition such as "{Categories.Name}" becomes
        /// "Categories.Name" before the tree builder looks for it. The bool result decides the
        /// starting tab in This_Loaded.
        /// </summary>
        private bool BuildDataColumn()
        {
            string dataColumn = this.group.Condition.Value;

            //Handle cases like {\"{\"Type\" + \":\" + Category + \",\" + \"Price\" + \":\" + Price + \"}\"} 
            dataColumn = dataColumn.Replace(" ", string.Empty);
            dataColumn = dataColumn.Replace("{", string.Empty);
            dataColumn = dataColumn.Replace("}", string.Empty);

            return this.dataBuilder.BuildTreeView(this.group.Report, this.treeViewDataColumn, dataColumn);
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribes first so the setup below runs once even if Loaded fires again.
            this.Loaded -= This_Loaded;

            // Must exist before BuildDataColumn is called further down.
            this.dataBuilder = new StiCloudDataBuilderEx();
            StiTreeViewHelper.InitSelectionElementsOnRightButton(this.treeViewDataColumn);

            this.expressionSummaryControl.OnOpened(StiCodeEditorMode.EditorExpression);

            // Static, designer-wide event; This_Closed detaches it so the closed window is not
            // kept alive.
            StiWpfDesignerDragDrop.DragDropComplete += new EventHandler(Window_DragDropComplete);

            var isDataColumn = this.BuildDataColumn();

            // A condition the tree resolves to a column, or an empty one, opens the second tab;
            // anything else opens the first. Both branches still load the code editor.
            if (isDataColumn || this.group.Condition.Value.Length == 0)
            {
                this.tabControl.SelectedIndex = 1;
                CodeEditorText = this.group.Condition.Value;
            }
            else
            {
                this.tabControl.SelectedIndex = 0;
                this.CodeEditorText = this.group.Condition.Value;

            }

            // An explicit Expression start tab overrides the choice made above.
            if (this.startTab == StartTab.Expression)
                this.tabControl.SelectedIndex = 0;

            this.SummaryEditorText = this.group.SummaryExpression.Value;

            #region Summary Sort Direction
            // Sets the combo by its localized text; ButtonOK_Click maps the text back by comparing
            // it with the same localized strings.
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
            #endregion

            // Handlers are attached only after the initial tab was set, so that selection does not
            // trigger the lock changes in TabControl_SelectionChanged.
            this.expressionSummaryControl.PreviewDrop += new DragEventHandler(EditorExpressionSummary_PreviewDrop);
            this.tabControl.SelectionChanged += new SelectionChangedEventHandler(TabControl_SelectionChanged);
            this.treeViewDataColumn.PreviewMouseDoubleClick += new MouseButtonEventHandler(TreeViewDataColumn_PreviewMouseDoubleClick);

            // Double-clicking a dictionary node inserts its text into the code editor while this
            // window is open.
            this.designerControl.DictionaryPanelService.DoubleClick += new StiDictionaryDoubleClick(DictionaryPanelService_DoubleClick);
        }

        private void This_Closed(object sender, EventArgs e)
        {
            // Uses the same 647 by 400 default as LoadStateWindow in the constructor.
            StiWindowHelper.SaveStateWindow(this, new System.Drawing.Size(647, 400));
            this.expressionSummaryControl.OnClosed();

            // Removal with new delegate instances works because delegates compare equal by target
            // and method.
            StiWpfDesignerDragDrop.DragDropComplete -= new EventHandler(Window_DragDropComplete);
            this.Editor.PreviewDragOver -= new DragEventHandler(Editor_PreviewDragOver);
            this.Editor.PreviewDragEnter -= new DragEventHandler(Editor_PreviewDragOver);
            this.Editor.PreviewDrop -= new DragEventHandler(Editor_PreviewDrop);
            this.expressionSummaryControl.PreviewDrop -= new DragEventHandler(EditorExpressionSummary_PreviewDrop);

            this.designerControl.DictionaryPanelService.DoubleClick -= new StiDictionaryDoubleClick(DictionaryPanelService_DoubleClick);
            // Restores the panel state captured when the constructor locked the designer.
            this.designerControl.Unlock(this.windowState);
        }

        #region Handlers
        /// <summary>
        /// Escape closes without writing anything to the band; ResDialogResult stays false.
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
        /// The sort direction panel is shown only on the first two tabs. The expression and summary
        /// pages reapply internalWindowState so the dictionary can be used; any other page locks
        /// the designer to the properties panel.
        /// </summary>
        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            e.Handled = true;

            if (this.tabControl.SelectedIndex == 0 || this.tabControl.SelectedIndex == 1)
            {
                this.panelSortDirection.Visibility = Visibility.Visible;
            }
            else
            {
                this.panelSortDirection.Visibility = Visibility.Collapsed;
            }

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
            // Marks the report modified even when no value ends up changed.
            if (this.designerControl.Report != null) this.designerControl.Report.IsModified = true;

            // Maps localized combo text back to the enum; if the text matches none of the three
            // strings, the band's direction stays unchanged.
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

            // Valid only while StiGroupSummaryType values run 0, 1, 2 and so on in declaration
            // order, matching how the list was filled.
            this.group.SummaryType = (StiGroupSummaryType)this.comboBoxSummaryType.SelectedIndex;

            // On the second tab the condition comes from the tree. A column node with path
            // "Products.Name" gives "{Products.Name}"; no selection or a non-column node gives an
            // empty condition.
            if (this.tabControl.SelectedIndex == 1)
            {
                this.group.SummaryExpression.Value = this.SummaryEditorText;
                var expressionResult = string.Empty;

                if (this.treeViewDataColumn.SelectedItem != null)
                {
                    if (StiTreeViewHelper.GetTextFromNode(this.treeViewDataColumn.SelectedItem as StiTreeViewItem) == StiLocalization.Get("Report", "No"))
                        expressionResult = string.Empty;

                    if ((this.treeViewDataColumn.SelectedItem as StiTreeViewItem).Tag is StiDataColumn)
                        expressionResult = StiCloudDataBuilderEx.GetColumnPathFromNode(this.treeViewDataColumn.SelectedItem as StiTreeViewItem, false);
                }

                if (expressionResult.Length == 0)
                {
                    this.group.Condition.Value = string.Empty;
                }
                else
                {
                    this.group.Condition.Value = "{" + expressionResult + "}";
                }
            }
            else
            {
                // On any other tab the unpacked code editor text becomes the condition.
                this.group.Condition.Value = this.CodeEditorText;
                this.group.SummaryExpression.Value = this.SummaryEditorText;
            }

            // Closes the window; the designer refresh runs after the close.
            this.ResDialogResult = true;

            this.designerControl.Refresh();
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Walks up from the clicked element to its tree item. Content elements such as text runs
        /// have no visual parent, so the walk steps to their logical parent, which must be a
        /// TextBlock or the walk stops. Double-clicking a column node acts like OK.
        /// </summary>
        private void TreeViewDataColumn_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;

            var dep = e.OriginalSource as DependencyObject;

            while (dep != null && !(dep is StiTreeViewItem))
            {
                if (dep is FrameworkContentElement content)
                {
                    dep = content.Parent as TextBlock;

                    if (dep == null) return;
                }
                else
                    dep = VisualTreeHelper.GetParent(dep);
            }

            var treeItem = dep as StiTreeViewItem;

            if (treeItem != null && treeItem.Tag is StiDataColumn)
            {
                this.ButtonOK_Click(null, null);
            }
        }
        
        private void DictionaryPanelService_DoubleClick(object sender, StiDictionaryDoubleClickArgs e)
        {
            // Handled is checked first and then set, so only one listener inserts text for a
            // single double-click.
            if (e.Handled) return;

            // Acts only on the expression page; on other pages the event is left unhandled.
            if (this.pageExpression.IsSelected)
            {
                e.Handled = true;

                var dragTextExpression = this.GetDragDropText(e.Node);

                if (string.IsNullOrEmpty(dragTextExpression)) return;

                if (this.Editor.SelectionLength == 0)
                {
                    // With no selection and a caret of -1 the text is appended and the caret moves
                    // to the end. Otherwise it is inserted at the caret: "A+B" with the caret at 2
                    // and "{X}" gives "A+{X}B" with the caret at 5.
                    if (this.Editor.SelectionStart == -1)
                    {
                        this.Editor.Text += dragTextExpression;
                        this.Editor.Select(this.Editor.Text.Length, 0);
                    }
                    else
                    {
                        var startPosition = this.Editor.SelectionStart;
                        this.Editor.Text = this.Editor.Text.Insert(startPosition, dragTextExpression);
                        this.Editor.Select(startPosition + dragTextExpression.Length, 0);
                    }
                }
                else
                {
                    // A selection is replaced: its characters are removed, the text goes in at the
                    // selection start, and the caret ends just after it.
                    var text = this.Editor.Text.Remove(this.Editor.SelectionStart, this.Editor.SelectionLength);
                    var startPosition = this.Editor.SelectionStart;
                    this.Editor.Text = text.Insert(startPosition, dragTextExpression);
                    this.Editor.Select(startPosition + dragTextExpression.Length, 0);
                }
            }
        }
        #endregion

        #region Methods
        private void StringDragAnimationStop()
        {
            // Removes the adorner from its element's adorner layer, if one exists, and forgets it.
            if (this.stringAdorner != null)
            {
                AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer(this.stringAdorner.AdornedElement as Visual);
                if (adornerLayer != null) adornerLayer.Remove(this.stringAdorner);
                this.stringAdorner = null;
            }
        }

        /// <summary>
        /// Turns a dictionary node into expression text according to the type of its Tag; a later
        /// matching check overrides an earlier one. It returns an empty string when nothing
        /// matches, including a null Tag.
        /// </summary>
        private string GetDragDropText(StiTreeViewItem treeItem)
        {
            string dragExpression = null;
            if (treeItem.Tag is string)
            {
                dragExpression = treeItem.Tag.ToString();
            }

            if (treeItem.Tag is StiDataColumn)
            {
                dragExpression = StiCloudDataBuilderEx.GetColumnPathFromNode(treeItem, false);
            }

            if (treeItem.Tag is StiDataParameter)
            {
                dragExpression = StiCloudDataBuilderEx.GetParameterPathFromNode(treeItem);
            }

            if (treeItem.Tag is PropertyInfo)
            {
                dragExpression = StiCloudDataBuilderEx.GetPropertyInfoPathFromNode(treeItem);
            }

            // An aggregate becomes its service name with empty parentheses, for example "Sum()",
            // which is braced at the end.
            var aggregate = treeItem.Tag as StiAggregateFunctionService;
            if (aggregate != null)
            {
                dragExpression = aggregate.ServiceName + "()";
            }

            var variable = treeItem.Tag as StiVariable;
            if (variable != null)
            {
                dragExpression = StiVariable.GetExpressionString(variable);
            }

            // One comma per argument gap: a function named F with three argument names gives
            // "F(,,)"; one or no arguments give "F()".
            var function = treeItem.Tag as StiFunction;
            if (function != null)
            {
                dragExpression = string.Format("{0}({1})",
                    function.FunctionName,
                    (function.ArgumentNames == null || function.ArgumentNames.Length == 0) ? string.Empty :
                        new string(',', function.ArgumentNames.Length - 1));
            }

            // Wraps the service's native format string in a Format call with an empty value
            // argument.
            var textFormatServices = treeItem.Tag as StiFormatService;
            if (textFormatServices != null)
            {
                dragExpression = "Format(\"" + textFormatServices.NativeFormatString + "\", \"\")";
            }

            if (dragExpression == null) return string.Empty;

            // Non-empty text without an opening brace is wrapped in braces after removing every
            // "IDENT", so "Categories.Name" becomes "{Categories.Name}"; text that already
            // contains a brace is returned as it is.
            if (dragExpression.Length > 0 && dragExpression.IndexOf("{", StringComparison.InvariantCulture) == -1)
                dragExpression = "{" + dragExpression.Replace("IDENT", "") + "}";
            return dragExpression;
        }
        #endregion

        #region Event Methods
        /// <summary>
        /// Runs after any designer drag ends, clearing the drag adorner and the last dropped text.
        /// </summary>
        private void Window_DragDropComplete(object sender, EventArgs e)
        {
            StringDragAnimationStop();
            this.textDrag = null;
        }

        private void Editor_PreviewDragOver(object sender, DragEventArgs e)
        {
            // Always reports Move and marks the event handled so the editor accepts the drag.
            e.Effects = DragDropEffects.Move;
            e.Handled = true;
            var cur = e.GetPosition(this.Editor);
            if (cur != this.codeEditorOldCurrentPosition)
            {
                this.codeEditorOldCurrentPosition = cur;
            }
        }

        internal void Editor_PreviewDrop(object sender, System.Windows.DragEventArgs e)
        {
            // Ignores drops unless a designer dictionary drag is active.
            if (!StiWpfDesignerDragDrop.ActivateDragDrop) return;

            e.Handled = true;

            // The node's text is appended to the end of the editor, not inserted at the drop
            // point; a node that maps to nothing appends an empty string.
            this.textDrag = GetDragDropText(StiWpfDesignerDragDrop.DragDropNode);

            if (this.textDrag == null) return;

            this.Editor.Text += this.textDrag;
        }

        internal void EditorExpressionSummary_PreviewDrop(object sender, System.Windows.DragEventArgs e)
        {
            // Same behaviour as Editor_PreviewDrop, but appends to the summary expression editor.
            if (!StiWpfDesignerDragDrop.ActivateDragDrop) return;

            e.Handled = true;

            this.textDrag = this.GetDragDropText(StiWpfDesignerDragDrop.DragDropNode);

            if (this.textDrag == null) return;

            this.expressionSummaryControl.Editor.Text += this.textDrag;
        }
        #endregion
    }
}
