using System;
using System.Windows;
using System.Windows.Input;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Threading;
using System.Windows.Media;
using System.Windows.Threading;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Wpf.ControlsV2;
using ObtaFen.Animation;
using ObtaFen.Dictionary;
using ObtaFen.Editors;
using ObtaFen.Helpers;
using ObtaFen.Panels;
using Stimulsoft.Report.Wpf.Designer;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Editor.Wpf.Indentation.CSharp;
using ObtaFen.Images;
using Stimulsoft.Report.Wpf.Images;

namespace ObtaFen.Editors
{
    /// <summary>
    /// Логика взаимодействия для StiCloudSystemTextEditorWindow.xaml
    /// </summary>
    public sealed partial class StiCloudSystemTextEditorWindow : StiWindow
    {
        #region Constants
        /// <summary>
        /// Tab positions used with tabControl.SelectedIndex; they must match the order of the tab
        /// pages in the XAML, or Build selects the wrong page and ButtonOK_Click writes the wrong
        /// kind of text.
        /// </summary>
        private const int TabIndexExpression = 0;
        private const int TabIndexDataColumn = 1;
        private const int TabIndexSystemVariables = 2;
        private const int TabIndexTotals = 3;
        #endregion

        #region Properties
        /// <summary>
        /// Outcome of the dialog for the caller, false unless OK was pressed. Setting it also
        /// closes the window, so ButtonOK_Click assigns it last, after the component has been
        /// updated.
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
        #region Fields
        /// <summary>
        /// Stays true until the constructor finishes, so the summary handlers ignore events raised
        /// while the XAML and initial settings are being applied. CheckBoxCondition_Checked still
        /// updates the condition buttons before it checks this flag.
        /// </summary>
        private bool Lock = true;
        /// <summary>
        /// One-shot 50 ms timer, stopped by its own tick. The two combo box handlers use it to
        /// rebuild the summary text after their selection change event has finished, not while it
        /// is still running.
        /// </summary>
        private DispatcherTimer timerUpdate;
        /// <summary>
        /// Character index under the mouse during a drag. -99 means no drag position is being
        /// tracked, and Editor_PreviewDrop then ignores a drop on a TextBox. -1 comes from
        /// GetCharacterIndexFromPoint when the point lies past the text and is treated as the end
        /// of the text.
        /// </summary>
        private int indexChar = -99;

        /// <summary>
        /// Panel state the designer returned when this window locked it; This_Closed restores it
        /// unchanged.
        /// </summary>
        private StiPanelsState windowState;
        /// <summary>
        /// Copy of windowState with the dictionary panel selected and the ribbon disabled, applied
        /// while the expression or summary tab is shown.
        /// </summary>
        private StiPanelsState internalWindowState;

        private StiText systemText;
        private StiReport report;
        private StiDesignerControl designerControl;
        /// <summary>
        /// Fills treeViewDataColumn from the component text and dropDownTreeView with the full data
        /// tree.
        /// </summary>
        private StiCloudDataBuilderEx dataBuilder;
        /// <summary>
        /// Handed from the UI thread to the background checker: written in RunExpressionChecker
        /// just before RunWorkerAsync and read in WorkerChecker_DoWork.
        /// </summary>
        private string expressionToCheck;
        private DispatcherTimer timerRunExpressionChecker;
        /// <summary>
        /// Result of the background check; null when the expression parsed without error.
        /// </summary>
        private StiParser.StiParserException lastCheckException;
        private BackgroundWorker workerChecker;
        /// <summary>
        /// Result of the last on-demand check from ButtonCheck_Click, used to pick the popup's icon
        /// and message.
        /// </summary>
        private StiParser.StiParserException lastCheckerException;
        private bool resDialogResult;
        /// <summary>
        /// Last mouse position seen during a drag over either editor; repeated events at the same
        /// point skip recomputing the character index.
        /// </summary>
        private Point codeEditorOldCurrentPosition;
        /// <summary>
        /// Text of the item being inserted, as built by GetDragDropText; WindowDragDrop_Complete
        /// clears it.
        /// </summary>
        private string textDrag;
        /// <summary>
        /// Caret marker shown in a TextBox during a drag; null when no marker is shown.
        /// </summary>
        private StiCloudStringAdorner stringAdorner;
        #endregion

        #region Methods
        /// <summary>
        /// Takes the captions from the localization tables. The "&amp;" accelerator markers and the
        /// trailing colons stored in those strings are removed, so the buttons, menu items and
        /// labels show the text without them.
        /// </summary>
        public void Localize()
        {
            this.Title = StiLocalization.Get("Components", "StiText");
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
            this.menuItemCut.Header = StiLocalization.Get("MainMenu", "menuEditCut").Replace("&", string.Empty);
            this.menuItemCopy.Header = StiLocalization.Get("MainMenu", "menuEditCopy").Replace("&", string.Empty);
            this.menuItemPaste.Header = StiLocalization.Get("MainMenu", "menuEditPaste").Replace("&", string.Empty);
            this.menuItemWordWrap.Header = StiLocalization.Get("PropertyMain", "WordWrap");

            this.labelSummaryFunction.Text = StiLocalization.Get("FormSystemTextEditor", "LabelSummaryFunction").Replace(":", "");
            this.labelDataBand.Text = StiLocalization.Get("FormSystemTextEditor", "LabelDataBand").Replace(":", "");

            this.groupBoxSummaryRunning.Header = StiLocalization.Get("FormSystemTextEditor", "SummaryRunning");
            this.radioButtonReport.Content = StiLocalization.Get("FormSystemTextEditor", "SummaryRunningByReport");
            this.radioButtonPage.Content = StiLocalization.Get("FormSystemTextEditor", "SummaryRunningByPage");
            this.radioButtonColumn.Content = StiLocalization.Get("FormSystemTextEditor", "SummaryRunningByColumn");
            this.checkBoxCondition.Content = StiLocalization.Get("FormSystemTextEditor", "Condition");
            this.checkBoxRunningTotal.Content = StiLocalization.Get("FormSystemTextEditor", "RunningTotal");

            this.labelDataColumn.Text = StiLocalization.Get("FormSystemTextEditor", "LabelDataColumn").Replace(":", "");
            this.pageDataColumnLabel.Text = StiLocalization.Get("PropertyMain", "DataColumn");

            this.pageSystemVariablesLabel.Text = StiLocalization.Get("FormSystemTextEditor", "pageSystemVariable");
            this.pageSummaryLabel.Text = StiLocalization.Get("FormSystemTextEditor", "pageSummary");
            this.pageExpressionLabel.Text = StiLocalization.Get("FormSystemTextEditor", "pageExpression");

            this.labelShowInsteadNullValues.Text = StiLocalization.Get("FormSystemTextEditor", "LabelShowInsteadNullValues").Replace(":", "");

            // The check button's tooltip reuses the editor's "GotoLine" entry.
            this.buttonCheck.ToolTip = StiLocalization.Get("Editor", "GotoLine").Replace("&", "");
        }

        /// <summary>
        /// Assigns icons from the designer image sets to the dictionary button, the context menu
        /// items and the four tab headers.
        /// </summary>
        private void DoScale()
        {
            this.buttonGetFromDictionary.Content = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.GetItem());
            this.menuItemCut.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.Cut());
            this.menuItemCopy.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.Copy());
            this.menuItemPaste.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.Paste());

            StiDesignerWpfImages.InitImage(this.iconPageExpression, StiDesignerWpfImages.Tasks.TextExpression(), false);
            StiDesignerWpfImages.InitImage(this.iconPageDataColumn, StiDesignerWpfImages.Tasks.TextDataColumn(), false);
            StiDesignerWpfImages.InitImage(this.iconPageSystemVariables, StiDesignerWpfImages.Tasks.TextSystemVariable(), false);
            StiDesignerWpfImages.InitImage(this.iconPageSummary, StiDesignerWpfImages.Tasks.TextSummary(), false);
        }

        /// <summary>
        /// Sets up state that needs no loaded visuals: the designer lock, timers, the background
        /// worker, drag handlers and word wrap. Parsing the component text and building the trees
        /// are left to This_Loaded.
        /// </summary>
        public StiCloudSystemTextEditorWindow(StiDesignerControl designerControl, StiReport report, StiText systemText)
        {
            this.InitializeComponent();

            // In design mode only the XAML is initialized; everything below needs a live designer,
            // report and component.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.Name = StiWindowHelper.GetName(this);
            // Restores the saved window placement, using a default size of 700x550; This_Closed
            // saves it with the same default.
            StiWindowHelper.LoadStateWindow(this, new System.Drawing.Size(700, 550), true);

            this.designerControl = designerControl;
            this.dataBuilder = new StiCloudDataBuilderEx();
            this.report = report;
            this.systemText = systemText;

            this.comboBoxShowInsteadNullValues.Text = systemText.NullValue;

            // Locks the designer's panels for as long as this window is open, with the dictionary
            // as the selected panel. The returned state is kept so This_Closed can restore it.
            this.windowState = this.designerControl.Lock(false, false, StiLockPanelsState.Dictionary, StiLockSelectedPanel.Dictionary, false, true);
            this.internalWindowState = new StiPanelsState(this.windowState)
            {
                ShowFormatsHtmlTags = true,
                TabControlPanelsSelectedItem = this.designerControl.DictionaryPanelService.DockingItem,
                RibbonTabControlInabled = false,
            };

            // Debounce timer for the background syntax check of the expression.
            this.timerRunExpressionChecker = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };
            this.timerRunExpressionChecker.Tick += this.TimerRunExpressionChecker_Tick;

            this.workerChecker = new BackgroundWorker();
            this.workerChecker.DoWork += this.WorkerChecker_DoWork;

            this.Editor.TextArea.IndentationStrategy = new CSharpIndentationStrategy(this.Editor.Options);
            // Every text change restarts the one-second timer, so the check runs only after a full
            // second without edits.
            this.Editor.TextChanged += (a, b) =>
            {
                this.timerRunExpressionChecker.Stop();
                this.timerRunExpressionChecker.Start();
            };

            this.timerUpdate = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(50) };
            this.timerUpdate.Tick += this.TimerUpdate_Tick;

            this.DoScale();

            Localize();

            // Memory leaks
            this.Editor.PreviewDragOver += this.Editor_PreviewDragOver;
            // DragEnter goes to the same handler as DragOver, so the drop position is tracked from
            // the moment the pointer enters. Both editors share these handlers, and each handler
            // uses the sender to decide which editor it works on.
            this.Editor.PreviewDragEnter += this.Editor_PreviewDragOver;
            this.Editor.PreviewDrop += this.Editor_PreviewDrop;

            this.EditorSummary.PreviewDragOver += this.Editor_PreviewDragOver;
            this.EditorSummary.PreviewDragEnter += this.Editor_PreviewDragOver;
            this.EditorSummary.PreviewDrop += this.Editor_PreviewDrop;

            // Settings are loaded before reading, so the word wrap choice saved by
            // MenuItemWordWrap_Click carries over to the next time the window opens.
            StiSettings.Load();
            this.menuItemWordWrap.IsChecked = StiSettings.GetBool("Editor", "WordWrap", false);
            this.Editor.WordWrap = this.menuItemWordWrap.IsChecked;

            // From here on, changes to the summary controls rebuild EditorSummary's text.
            this.Lock = false;
        }

        /// <summary>
        /// Reduces the component text to a bare column path by removing spaces and braces, so "{
        /// Products.Price }" becomes "Products.Price", then has the data builder fill
        /// treeViewDataColumn from that path. Build and ParseSummaryFunction treat a true result as
        /// a data column and stop there.
        /// </summary>
        private bool BuildDataColumn(StiText systemText)
        {
            string columnPath = systemText.Text.Value.Replace(" ", string.Empty);
            columnPath = columnPath.Replace("{", string.Empty);
            columnPath = columnPath.Replace("}", string.Empty);

            return this.dataBuilder.BuildTreeView(systemText.Report, this.treeViewDataColumn, columnPath);
        }

        /// <summary>
        /// Fills every tab from the component and picks the starting tab. The summary parsing may
        /// select the totals tab, but the checks at the end run in the order data column, system
        /// variable, totals, expression, and they override it. A data column match wins, and text
        /// that parses as a summary while the type is None still ends on the expression tab.
        /// </summary>
        private void Build(StiReport report, StiText systemText)
        {
            string text = systemText.Text.Value;
            StiSystemTextType type = systemText.Type;

            // The text is packed for display with the report's designer; ButtonOK_Click unpacks it
            // with UnPackExpression before storing it. Both editors start with the same packed
            // text.
            string packedText = StiExpressionPacker.PackExpression(text, report.Designer, true);
            this.Editor.Text = packedText;
            this.EditorSummary.Text = packedText;

            #region Data bands
            // The band list starts with an empty item so the user can choose no band. Only data
            // bands and group header bands on the current page are offered.
            this.comboBoxDataBand.Items.Clear();
            this.comboBoxDataBand.Text = string.Empty;
            this.comboBoxDataBand.Items.Add(string.Empty);

            StiComponentsCollection components = report.GetCurrentPage().GetComponents();
            foreach (StiComponent component in components)
            {
                if (component is StiDataBand || component is StiGroupHeaderBand)
                    this.comboBoxDataBand.Items.Add(component.Name);
            }
            #endregion

            // The condition buttons stay disabled unless the parsing below finds a condition or
            // the condition check box is checked.
            this.buttonEditCondition.IsEnabled = false;
            this.buttonEditConditionRun.IsEnabled = false;

            #region Summary functions
            // Offers the names of the enabled aggregate function services; the parsing below
            // recognizes only these same names.
            this.comboBoxSummaryFunction.Text = string.Empty;
            this.comboBoxSummaryFunction.Items.Clear();
            foreach (var service in StiOptions.Services.AggregateFunctions.Where(s => s.ServiceEnabled))
            {
                this.comboBoxSummaryFunction.Items.Add(service.ServiceName);
            }
            #endregion

            // Summary parsing applies only to untyped or totals text of the form {Name(params)}.
            // The parameters are the text between the first '(' and the last ')', split on commas.
            // The function name is the text between the first '{' and the first '(' after it. For
            // "{cSumIf(DataBand1,Products.Price,Products.Price > 5)}" that gives the name "cSumIf"
            // and three parameters.
            if (type == StiSystemTextType.None || type == StiSystemTextType.Totals)
            {
                if (text.Trim().StartsWith("{", StringComparison.InvariantCulture) && text.Trim().EndsWith("}", StringComparison.InvariantCulture))
                {
                    int indexLeft = text.IndexOf('(');
                    int indexRight = text.LastIndexOf(')');

                    // Goes on only when there is a ')' after the first '('; otherwise the text is
                    // left for the other tabs.
                    if (indexRight - indexLeft > 0)
                    {
                        string totalStr = text.Substring(indexLeft + 1, indexRight - indexLeft - 1);
                        string[] param = StiExportUtils.SplitString(totalStr, ',');

                        int index = text.IndexOf("{", StringComparison.InvariantCulture);
                        if (index != -1)
                        {
                            int indexLeft1 = text.IndexOf("(", index, StringComparison.InvariantCulture);
                            // An empty function name, as in "{(x)}", is skipped.
                            if (indexLeft1 - index - 1 > 0)
                            {
                                string functionName = text.Substring(index + 1, indexLeft1 - index - 1);

                                foreach (var service in StiOptions.Services.AggregateFunctions.Where(s => s.ServiceEnabled))
                                {
                                    // Each service is tested against a fresh copy of the name, so
                                    // the flags below reflect only the current service.
                                    string test = functionName;

                                    bool isFind = false;
                                    bool isRunn = false;
                                    bool isCond = false;

                                    #region Condition & Running
                                    // Suffixes are stripped from the end in the order "If", then
                                    // "Running", then "If" again. Both "cSumIfRunning" and
                                    // "cSumRunningIf" therefore reduce to "cSum" with the
                                    // condition and running flags set.
                                    if (test.EndsWith("If", StringComparison.InvariantCulture))
                                    {
                                        test = test.Substring(0, test.Length - 2);
                                        isCond = true;
                                    }
                                    if (test.EndsWith("Running", StringComparison.InvariantCulture))
                                    {
                                        test = test.Substring(0, test.Length - 7);
                                        isRunn = true;
                                    }
                                    if (test.EndsWith("If", StringComparison.InvariantCulture))
                                    {
                                        test = test.Substring(0, test.Length - 2);
                                        isCond = true;
                                    }
                                    #endregion

                                    // The remainder must be the service name itself, or the name
                                    // with the prefix "c" or "col", which are the prefixes
                                    // GetSummaryText writes for the page and column radio buttons.
                                    if (service.ServiceName == test || "c" + service.ServiceName == test || "col" + service.ServiceName == test)
                                        isFind = true;

                                    if (!isFind) continue;

                                    this.comboBoxSummaryFunction.Text = service.ServiceName;
                                    this.tabControl.SelectedIndex = TabIndexTotals;
                                    // The scope radio buttons are set from whether the prefixed
                                    // name appears anywhere in the text. The report radio button
                                    // is not touched here.
                                    this.radioButtonColumn.IsChecked = text.IndexOf("col" + service.ServiceName, StringComparison.InvariantCulture) != -1;
                                    this.radioButtonPage.IsChecked = text.IndexOf("c" + service.ServiceName, StringComparison.InvariantCulture) != -1;
                                    this.checkBoxCondition.IsChecked = isCond;
                                    this.checkBoxRunningTotal.IsChecked = isRunn;

                                    // For services with RecureParam set, a name ending in "If"
                                    // takes the last parameter as the condition, and the remaining
                                    // count decides the rest. For Count, one parameter is a band
                                    // name. For other functions, one parameter is a band when it
                                    // matches a listed band and otherwise a column expression; two
                                    // parameters are band, then column.
                                    if (service.RecureParam)
                                    {
                                        int countParam = param.Length;
                                        if (isCond && countParam > 0)
                                        {
                                            this.buttonEditCondition.Text = StiExpressionPacker.PackExpression(param[countParam - 1], report.Designer, false);
                                            this.buttonEditCondition.IsEnabled = true;
                                            countParam--;
                                        }

                                        if (test == "Count")
                                        {
                                            if (countParam == 1)
                                                this.FillDataBandName(param[0]);
                                        }
                                        else if (countParam == 1)
                                        {
                                            this.FillDataBandName(param[0]);

                                            // SelectedIndex is still -1 here only when
                                            // FillDataBandName found no band with that name, so
                                            // the parameter is shown as a column instead.
                                            if (this.comboBoxDataBand.SelectedIndex == -1)
                                                this.treeViewBoxDataColumn.Text = StiExpressionPacker.PackExpression(param[0], report.Designer, false);
                                        }
                                        else if (countParam == 2)
                                        {
                                            this.FillDataBandName(param[0]);
                                            this.treeViewBoxDataColumn.Text = StiExpressionPacker.PackExpression(param[1], report.Designer, false);
                                        }
                                    }
                                    else if (param.Length == 1)
                                    {
                                        // For services without RecureParam, a single parameter is
                                        // the condition when the name had "If" and the band
                                        // otherwise; two parameters are band, then condition.
                                        if (isCond)
                                            this.buttonEditCondition.Text = StiExpressionPacker.PackExpression(param[0], report.Designer, false);
                                        else
                                            this.comboBoxDataBand.Text = param[0];
                                    }
                                    else if (param.Length == 2)
                                    {
                                        this.comboBoxDataBand.Text = param[0];
                                        this.buttonEditCondition.Text = StiExpressionPacker.PackExpression(param[1], report.Designer, false);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            #region System variables
            // Each system variable gets a tree node showing its icon and name, with the name
            // stored in Tag. Text that is exactly "{name}" selects that node and switches the
            // local type to SystemVariables for the tab choice below; the component's own Type is
            // not changed.
            List<string> systemVariables = StiSystemVariablesHelper.GetSystemVariables(report);
            foreach (string name in systemVariables)
            {
                var item = new StiTreeViewItem
                {
                    Header = StiCloudTreeViewContentCreator.GetNodeBoldContent(null, name, null,
                        StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.SystemVariables16.GetByName("SystemVariable" + name))),
                    Tag = name
                };
                this.treeViewSystemVariables.Items.Add(item);

                if ("{" + name + "}" == text)
                {
                    item.IsSelected = true;
                    item.BringIntoView();
                    this.tabControl.SelectedIndex = TabIndexSystemVariables;
                    type = StiSystemTextType.SystemVariables;
                }
            }
            #endregion

            // A data column found in the tree takes priority over every other interpretation of
            // the text.
            if (this.BuildDataColumn(systemText))
            {
                this.tabControl.SelectedIndex = TabIndexDataColumn;
                return;
            }

            if (type == StiSystemTextType.SystemVariables)
            {
                this.tabControl.SelectedIndex = TabIndexSystemVariables;
                return;
            }

            if (type == StiSystemTextType.Totals)
            {
                this.tabControl.SelectedIndex = TabIndexTotals;
                return;
            }

            // Fallback for expressions and for untyped text. Editor receives the same packed text
            // it was given at the top of the method.
            this.tabControl.SelectedIndex = TabIndexExpression;
            this.Editor.Focus();
            this.Editor.Text = StiExpressionPacker.PackExpression(text, report.Designer, true);
        }

        /// <summary>
        /// Builds the summary call from the controls; it is the reverse of the parsing in Build and
        /// ParseSummaryFunction. Take Sum with the page radio button, condition and running total
        /// checked, band DataBand1, column Products.Price and condition "Products.Price &gt; 5":
        /// the result is "{cSumIfRunning(DataBand1,Products.Price,Products.Price &gt; 5)}", with
        /// the band name passed through StiNameValidator.CorrectName. An empty function name gives
        /// an empty string.
        /// </summary>
        private string GetSummaryText()
        {
            string result = string.Empty;

            if (!string.IsNullOrEmpty(this.comboBoxSummaryFunction.Text))
            {
                string function = this.comboBoxSummaryFunction.Text;

                if (this.radioButtonPage.IsChecked == true)
                    function = "c" + function;
                else if (this.radioButtonColumn.IsChecked == true)
                    function = "col" + function;

                if (this.checkBoxCondition.IsChecked == true)
                    function += "If";

                if (this.checkBoxRunningTotal.IsChecked == true)
                    function += "Running";

                function += "(";

                // Records whether a parameter has been written yet, so a comma goes only between
                // parameters and never first.
                bool hasParam = false;
                if (this.comboBoxDataBand.Text.Length > 0)
                {
                    function += StiNameValidator.CorrectName(this.comboBoxDataBand.Text, false);
                    hasParam = true;
                }

                // Count gets no column argument even when a column is filled in.
                if (this.comboBoxSummaryFunction.Text != "Count" && this.treeViewBoxDataColumn.Text.Length > 0)
                {
                    function += (hasParam ? "," : string.Empty) + this.treeViewBoxDataColumn.Text;
                    hasParam = true;
                }

                if (this.checkBoxCondition.IsChecked == true)
                    function += (hasParam ? "," : string.Empty) + this.buttonEditCondition.Text;

                function += ")";
                result = "{" + function + "}";
            }

            return result;
        }

        /// <summary>
        /// Does nothing unless the expression tab is shown. When the worker is still busy, only
        /// expressionToCheck is updated and no new run starts. An exception from starting the
        /// worker is swallowed, so the check just does not run.
        /// </summary>
        private void RunExpressionChecker()
        {
            if (this.tabControl.SelectedItem != this.pageExpression)
                return;

            this.expressionToCheck = this.GetCurrentExpression();
            try
            {
                if (!this.workerChecker.IsBusy)
                    this.workerChecker.RunWorkerAsync();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reads Editor on the expression tab and EditorSummary on any other tab, including the
        /// data column and system variable tabs.
        /// </summary>
        private string GetCurrentExpression()
        {
            if (this.tabControl.SelectedItem != this.pageExpression)
                return this.EditorSummary.Text;

            return this.Editor.Text;
        }

        #region Methods.Events
        /// <summary>
        /// Runs once, since it unsubscribes itself. It hooks the dictionary's selection and sets
        /// the dictionary button's initial state, then runs Build before filling the drop-down data
        /// tree.
        /// </summary>
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= this.This_Loaded;

            this.designerControl.DictionaryPanelService.DictionaryControl.tvData.SelectedItemChanged += this.TreeViewData_SelectedItemChanged;
            this.TreeViewData_SelectedItemChanged(null, null);

            this.dropDownTreeView.MouseDoubleClick += this.DropDownTreeView_MouseDoubleClick;

            this.Build(this.report, this.systemText);
            this.dataBuilder.BuildTreeView(this.report, this.dropDownTreeView, string.Empty);

            // An empty component text always opens on the expression tab, whatever Build selected.
            if (string.IsNullOrEmpty(this.systemText.Text.Value))
                this.tabControl.SelectedIndex = TabIndexExpression;

            // Defaults the summary function to Sum when parsing found none.
            if (this.comboBoxSummaryFunction.Text.Length == 0)
                this.comboBoxSummaryFunction.Text = "Sum";

            // The tab handler is attached only after Build has chosen a tab, then called once by
            // hand so the panel lock matches the starting tab.
            this.tabControl.SelectionChanged += this.TabControl_SelectionChanged;
            this.TabControl_SelectionChanged(null, null);

            this.designerControl.DictionaryPanelService.DoubleClick += this.DictionaryPanelService_DoubleClick;

            // Lets a right click select tree nodes in the data column, system variable and
            // drop-down trees.
            StiTreeViewHelper.InitSelectionElementsOnRightButton(this.treeViewDataColumn);
            StiTreeViewHelper.InitSelectionElementsOnRightButton(this.treeViewSystemVariables);
            StiTreeViewHelper.InitSelectionElementsOnRightButton(this.dropDownTreeView);

            //хак
            StiWpfDesignerDragDrop.DragDropComplete += this.WindowDragDrop_Complete;
        }

        /// <summary>
        /// Saves the window placement and removes the handlers attached to the designer's
        /// dictionary and to the static drag-drop event, which would otherwise keep references to
        /// this window after it closes. It then stops the debounce timer and restores the designer
        /// panel state captured in the constructor.
        /// </summary>
        private void This_Closed(object sender, EventArgs e)
        {
            StiWindowHelper.SaveStateWindow(this, new System.Drawing.Size(700, 550));

            this.designerControl.DictionaryPanelService.DictionaryControl.tvData.SelectedItemChanged -= this.TreeViewData_SelectedItemChanged;
            this.designerControl.DictionaryPanelService.DoubleClick -= this.DictionaryPanelService_DoubleClick;

            //хак
            StiWpfDesignerDragDrop.DragDropComplete -= this.WindowDragDrop_Complete;

            this.Editor.PreviewDragOver -= this.Editor_PreviewDragOver;
            this.Editor.PreviewDragEnter -= this.Editor_PreviewDragOver;
            this.Editor.PreviewDrop -= this.Editor_PreviewDrop;

            this.EditorSummary.PreviewDragOver -= this.Editor_PreviewDragOver;
            this.EditorSummary.PreviewDragEnter -= this.Editor_PreviewDragOver;
            this.EditorSummary.PreviewDrop -= this.Editor_PreviewDrop;

            this.timerRunExpressionChecker.Stop();

            this.designerControl.Unlock(this.windowState);
        }

        /// <summary>
        /// Escape closes without writing anything to the component, and ResDialogResult stays
        /// false.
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
        /// While another tab is shown, the timer keeps running and each tick returns early, so the
        /// check runs on the first tick after the expression tab is selected again.
        /// </summary>
        private void TimerRunExpressionChecker_Tick(object sender, EventArgs e)
        {
            if (this.tabControl.SelectedItem != this.pageExpression)
                return;

            this.timerRunExpressionChecker.Stop();
            this.RunExpressionChecker();
        }

        /// <summary>
        /// Checks the current expression on the UI thread, with aliases on only when the report has
        /// a designer that uses them. A popup above the check button shows the parser's
        /// BaseMessage, or "OK!" when there is no error.
        /// </summary>
        private void ButtonCheck_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            string text = this.GetCurrentExpression();
            bool useAliases = this.report != null && this.report.Designer != null && this.report.Designer.UseAliases;

            this.lastCheckerException = StiParser.CheckExpression(text, this.systemText, useAliases);
            bool isError = this.lastCheckerException != null;

            #region Popup
            var grid = new Grid
            {
                Margin = new Thickness(6),
                Background = Brushes.White,
                MinWidth = 120,
                IsHitTestVisible = false
            };
            // A fixed 48-pixel column for the icon; the message takes the rest of the width and
            // wraps at 250 pixels.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(48) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            var border = new Border { Child = grid, Background = Brushes.White };
            border.BorderBrush = new SolidColorBrush(Color.FromRgb(198, 198, 198));
            border.BorderThickness = new Thickness(1);

            var image = isError ? StiReportWpfImages.ToReportWpfImage(StiReportWpfImages.MessageBox.Error()) : StiReportWpfImages.ToReportWpfImage(StiReportWpfImages.MessageBox.Information());
            image.VerticalAlignment = VerticalAlignment.Center;
            image.HorizontalAlignment = HorizontalAlignment.Center;

            var textBlock = new TextBlock
            {
                MaxWidth = 250,
                TextWrapping = TextWrapping.Wrap,
                VerticalAlignment = VerticalAlignment.Center,
                HorizontalAlignment = HorizontalAlignment.Left,
                Text = this.lastCheckerException != null ? this.lastCheckerException.BaseMessage : "OK!"
            };
            textBlock.SetValue(Grid.ColumnProperty, 1);

            grid.Children.Add(image);
            grid.Children.Add(textBlock);

            // StaysOpen is false, so the popup closes when the user clicks elsewhere; the grid
            // ignores hit testing.
            var popup = new Popup
            {
                VerticalOffset = -6,
                PlacementTarget = this.buttonCheck,
                Placement = System.Windows.Controls.Primitives.PlacementMode.Top,
                StaysOpen = false,
                Child = border,
            };

            popup.IsOpen = true;
            #endregion
        }

        /// <summary>
        /// Runs on a worker thread and always checks with aliases off, unlike ButtonCheck_Click,
        /// which follows the designer's alias setting.
        /// </summary>
        private void WorkerChecker_DoWork(object sender, DoWorkEventArgs e)
        {
            this.lastCheckException = StiParser.CheckExpression(this.expressionToCheck, this.systemText, false);
        }

        /// <summary>
        /// Flips the menu check by hand, writes the new value to the settings and saves them, then
        /// applies it to Editor.
        /// </summary>
        private void MenuItemWordWrap_Click(object sender, RoutedEventArgs e)
        {
            this.menuItemWordWrap.IsChecked = !this.menuItemWordWrap.IsChecked;
            StiSettings.Load();
            StiSettings.Set("Editor", "WordWrap", this.menuItemWordWrap.IsChecked);
            StiSettings.Save();
            this.Editor.WordWrap = this.menuItemWordWrap.IsChecked;
        }

        /// <summary>
        /// In the drop-down tree, the first item clears the column and a data column node sets its
        /// path; any other node leaves the column as it was. treeViewBoxDataColumnRun is unchecked
        /// in every case.
        /// </summary>
        private void DropDownTreeView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            StiTreeViewItem nodeItem = this.dropDownTreeView.SelectedItem as StiTreeViewItem;

            if (nodeItem != null && nodeItem == this.dropDownTreeView.Items[0])
            {
                this.treeViewBoxDataColumn.Text = string.Empty;
            }
            else if (nodeItem != null && nodeItem.Tag is StiDataColumn)
            {
                this.treeViewBoxDataColumn.Text = StiCloudDataBuilderEx.GetColumnPathFromNode(nodeItem, false);
            }

            this.treeViewBoxDataColumnRun.IsChecked = false;
        }

        /// <summary>
        /// Shows the information group and writes the variable name in bold, a blank line, then its
        /// description. When there is no description the earlier text stays.
        /// </summary>
        private void TreeViewSystemVariables_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            this.groupBoxInformation.Visibility = Visibility.Visible;

            StiTreeViewItem selectedItem = e.NewValue as StiTreeViewItem;
            string name = selectedItem != null ? selectedItem.Tag as string : null;

            if (name != null)
            {
                string description = StiSystemVariablesHelper.GetSystemVariableInfo(name);

                if (description != null)
                {
                    this.information.Inlines.Clear();
                    this.information.Inlines.Add(new Bold(new Run(name)));
                    this.information.Inlines.Add(new LineBreak());
                    this.information.Inlines.Add(new LineBreak());
                    this.information.Inlines.Add(new Run(description));
                }
            }
        }

        /// <summary>
        /// Marks the report as modified, then writes only the value of the selected tab and sets
        /// the component's type to match. The null-value text is applied whatever the tab. The
        /// window closes through ResDialogResult.
        /// </summary>
        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            if (this.designerControl.Report != null)
                this.designerControl.Report.IsModified = true;

            if (this.tabControl.SelectedIndex == TabIndexTotals)
            {
                // The totals text is rebuilt from the controls and not read from EditorSummary.
                // Hand edits there reach the component only after ParseSummaryFunction has loaded
                // them into the controls when the editor lost focus.
                this.systemText.Text = StiExpressionPacker.UnPackExpression(this.GetSummaryText(), this.systemText.Report.Designer, false);
                this.systemText.Type = StiSystemTextType.Totals;
            }
            else if (this.tabControl.SelectedIndex == TabIndexDataColumn)
            {
                string str = string.Empty;
                if (this.treeViewDataColumn.SelectedItem != null)
                {
                    #region Check "no"-node
                    // The localized "No" node means no column, so the text becomes empty.
                    if (StiTreeViewHelper.GetTextFromNode((StiTreeViewItem)this.treeViewDataColumn.SelectedItem) == StiLocalization.Get("Report", "No"))
                        str = string.Empty;
                    #endregion

                    // Only data column nodes give a path; selecting any other node, or nothing,
                    // stores an empty text.
                    if (((StiTreeViewItem)this.treeViewDataColumn.SelectedItem).Tag is StiDataColumn)
                        str = StiCloudDataBuilderEx.GetColumnPathFromNode(this.treeViewDataColumn.SelectedItem as StiTreeViewItem, false);
                }

                if (str.Length == 0)
                    this.systemText.Text = string.Empty;
                else
                    this.systemText.Text = "{" + str + "}";

                this.systemText.Type = StiSystemTextType.DataColumn;
            }
            else if (this.tabControl.SelectedIndex == TabIndexSystemVariables)
            {
                // The text is set only when the selected name is still in the report's list of
                // system variables; otherwise the old text stays, but the type is still set to
                // SystemVariables.
                List<string> systemVariables = StiSystemVariablesHelper.GetSystemVariables(this.report);
                string name = this.treeViewSystemVariables.SelectedItem != null ? ((StiTreeViewItem)this.treeViewSystemVariables.SelectedItem).Tag as string : string.Empty;
                foreach (string s in systemVariables)
                {
                    if (s == name)
                    {
                        this.systemText.Text.Value = "{" + s + "}";
                        break;
                    }
                }

                this.systemText.Type = StiSystemTextType.SystemVariables;
            }
            else if (this.tabControl.SelectedIndex == TabIndexExpression)
            {
                // The expression is unpacked from its display form before it is stored.
                this.systemText.Text.Value = StiExpressionPacker.UnPackExpression(this.Editor.Text, this.systemText.Report.Designer, true);
                this.systemText.Type = StiSystemTextType.Expression;
            }

            // TextAliasesHash of the report's designer is cleared once the text has been written,
            // before the redraw.
            this.report.Designer.TextAliasesHash.Clear();

            this.systemText.NullValue = this.comboBoxShowInsteadNullValues.Text;
            this.designerControl.SimpleRedraw();
            this.ResDialogResult = true;
        }

        /// <summary>
        /// Closes without writing the text, the type or the null value.
        /// </summary>
        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Hides this window while a separate text editor edits the condition;
        /// ButtonEditCondition_WindowClosed brings it back.
        /// </summary>
        private void ButtonEditConditionRun_Click(object sender, RoutedEventArgs e)
        {
            this.Hide();
            StiModalDialogLauncher.RunTextEditorWindow(this.designerControl, this.report, this.buttonEditCondition.Text, StiCodeEditorMode.EditorCode, null, this.ButtonEditCondition_WindowClosed);
        }

        /// <summary>
        /// Shows this window again and copies the edited condition only when the editor was
        /// confirmed. The sender is expected to be a StiCloudTextEditorWindow.
        /// </summary>
        private void ButtonEditCondition_WindowClosed(object sender, EventArgs e)
        {
            this.Show();
            StiCloudTextEditorWindow editor = ((StiCloudTextEditorWindow)sender);
            if (editor.ResDialogResult)
                this.buttonEditCondition.Text = editor.TextValue;
        }

        /// <summary>
        /// Double-clicking a column accepts the dialog at once, exactly as OK does.
        /// </summary>
        private void TreeViewDataColumn_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            this.ButtonOK_Click(null, null);
        }

        /// <summary>
        /// Double-clicking a variable accepts the dialog at once, exactly as OK does.
        /// </summary>
        private void TreeViewSystemVariables_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            this.ButtonOK_Click(null, null);
        }

        //hack
        private void DictionaryPanelService_DoubleClick(object sender, StiDictionaryDoubleClickArgs e)
        {
            // On the expression tab the event is marked handled and the item's text goes in at the
            // caret, replacing any selection, with the caret placed after it. With "A+B", the
            // caret at 2 and the value "{X}", the result is "A+{X}B" with the caret at 5. On other
            // tabs the event is left for the designer.
            if (e.Handled) return;

            if (this.pageExpression.IsSelected)
            {
                e.Handled = true;
                string value = GetDragDropText(e.Node);
                if (string.IsNullOrEmpty(value))
                    return;

                if (this.Editor.SelectionLength == 0)
                {
                    // A SelectionStart of -1 is treated as no caret, and the value is appended at
                    // the end.
                    if (this.Editor.SelectionStart == -1)
                    {
                        this.Editor.Text += value;
                        this.Editor.Select(this.Editor.Text.Length, 0);
                    }
                    else
                    {
                        int index = this.Editor.SelectionStart;

                        this.Editor.Text = this.Editor.Text.Insert(index, value);
                        this.Editor.Select(index + value.Length, 0);
                    }
                }
                else
                {
                    string text = this.Editor.Text.Remove(this.Editor.SelectionStart, this.Editor.SelectionLength);

                    int index = this.Editor.SelectionStart;

                    this.Editor.Text = text.Insert(index, value);
                    this.Editor.Select(index + value.Length, 0);
                }
            }
        }

        /// <summary>
        /// The dictionary panel can be used only on the expression and summary tabs; the other tabs
        /// lock all designer panels.
        /// </summary>
        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.pageExpression.IsSelected || this.pageSummary.IsSelected)
                this.designerControl.Unlock(this.internalWindowState, true);
            else
                this.designerControl.LockAll(true);
        }

        /// <summary>
        /// Replaces the whole editor text with the selected dictionary item's text, wrapped in
        /// braces unless it already starts with "{" and ends with "}".
        /// </summary>
        private void ButtonGetFromDictionary_Click(object sender, RoutedEventArgs e)
        {
            StiTreeViewItem nodeItem = this.designerControl.DictionaryPanelService.DictionaryControl.tvData.SelectedItem as StiTreeViewItem;
            if (nodeItem == null) return;

            this.textDrag = this.GetDragDropText(nodeItem);
            if (this.textDrag == null) return;

            if (this.textDrag.StartsWith("{") && this.textDrag.EndsWith("}"))
                this.Editor.Text = this.textDrag;
            else
                this.Editor.Text = "{" + this.textDrag + "}";
        }

        /// <summary>
        /// Enables the dictionary button only for nodes whose Tag is one of the listed types. No
        /// selection disables it; This_Loaded calls this method with null arguments just to set the
        /// starting state.
        /// </summary>
        private void TreeViewData_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            StiTreeViewItem nodeItem = this.designerControl.DictionaryPanelService.DictionaryControl.tvData.SelectedItem as StiTreeViewItem;

            if (nodeItem != null)
            {
                object tag = nodeItem.Tag;
                if (tag is string || tag is StiDataColumn || tag is StiDataParameter || tag is PropertyInfo || tag is StiAggregateFunctionService || tag is StiVariable || tag is StiFunction || tag is StiFormatService)
                    this.buttonGetFromDictionary.IsEnabled = true;
                else
                    this.buttonGetFromDictionary.IsEnabled = false;
            }
            else this.buttonGetFromDictionary.IsEnabled = false;
        }
        #endregion
        #region Methods.Animation
        /// <summary>
        /// Removes the caret marker from its adorner layer, if the layer can still be found, and
        /// forgets it.
        /// </summary>
        private void StringDragAnimationStop()
        {
            if (this.stringAdorner != null)
            {
                AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer(this.stringAdorner.AdornedElement);
                if (adornerLayer != null)
                    adornerLayer.Remove(this.stringAdorner);

                this.stringAdorner = null;
            }
        }

        /// <summary>
        /// Stores the index and moves the caret marker to that character. -1 puts it after the last
        /// character, and empty text puts it at the origin. The marker is created on the first call
        /// with the line height of that position and is drawn one pixel to the left of the
        /// character.
        /// </summary>
        private void SetIndexChar(TextBox editor, int index)
        {
            this.indexChar = index;
            Rect rect;

            #region Get position
            if (index != -1)
            {
                rect = editor.GetRectFromCharacterIndex(index);
            }
            else
            {
                if (editor.Text.Length > 0)
                    rect = editor.GetRectFromCharacterIndex(editor.Text.Length);
                else
                    rect = new Rect(0, 0, 0, 0);
            }
            #endregion

            if (this.stringAdorner == null)
                this.StringDragAnimationStarted(editor, rect.Height);

            this.stringAdorner.SetOffsets(rect.X - 1, rect.Y);
        }

        private void StringDragAnimationStarted(TextBox editor, double height)
        {
            // The marker ignores hit testing, so drag and drop events still reach the editor under
            // it.
            this.stringAdorner = new StiCloudStringAdorner(editor, height) { IsHitTestVisible = false };
            AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer(editor);
            adornerLayer.Add(this.stringAdorner);
        }
        #endregion
        #region Methods.DragDrop
        /// <summary>
        /// Turns a dictionary node into insertable text according to its Tag's type; checks later
        /// in the method overwrite earlier ones. Text that ends up empty becomes string.Empty, so
        /// the result is never null. Resource hyperlinks are returned as they are. Text with no '{'
        /// gets "IDENT" removed and is wrapped in braces: a function with three argument names
        /// gives "Name(,,)" and then "{Name(,,)}".
        /// </summary>
        private string GetDragDropText(StiTreeViewItem treeItem)
        {
            string dropText = null;

            if (treeItem.Tag is string)
                dropText = treeItem.Tag.ToString();

            if (treeItem.Tag is StiDataColumn)
                dropText = "{" + StiCloudDataBuilderEx.GetColumnPathFromNode(treeItem, false) + "}";

            if (treeItem.Tag is StiDataParameter)
                dropText = StiCloudDataBuilderEx.GetParameterPathFromNode(treeItem);

            if (treeItem.Tag is PropertyInfo)
                dropText = StiCloudDataBuilderEx.GetPropertyInfoPathFromNode(treeItem);

            StiAggregateFunctionService service = treeItem.Tag as StiAggregateFunctionService;
            if (service != null)
                dropText = service.ServiceName + "()";

            StiVariable variable = treeItem.Tag as StiVariable;
            if (variable != null)
                dropText = StiVariable.GetExpressionString(variable);

            StiFunction function = treeItem.Tag as StiFunction;
            if (function != null)
                dropText = string.Format("{0}({1})", function.FunctionName, function.ArgumentNames == null || function.ArgumentNames.Length == 0 ? string.Empty : new string(',', function.ArgumentNames.Length - 1));

            StiFormatService format = treeItem.Tag as StiFormatService;
            if (format != null)
                dropText = "Format(\"" + format.NativeFormatString + "\", \"\")";

            StiResource resource = treeItem.Tag as StiResource;
            if (resource != null)
                dropText = StiHyperlinkProcessor.CreateResourceName(resource.Name);

            if (string.IsNullOrEmpty(dropText))
                return string.Empty;

            if (StiHyperlinkProcessor.IsResourceHyperlink(dropText))
                return dropText;

            if (dropText.IndexOf("{", StringComparison.InvariantCulture) == -1)
                dropText = "{" + dropText.Replace("IDENT", "") + "}";

            return dropText;
        }

        /// <summary>
        /// True when the nearest brace to the left of the drop point is '{', meaning the drop is
        /// inside an open expression. "{A+" gives true, "{A}+" gives false, and empty text gives
        /// false.
        /// </summary>
        private bool CheckedLeftString(string str)
        {
            if (str.Length == 0) return false;

            char[] arrayStr = str.ToCharArray();
            for (int index = arrayStr.Length - 1; index >= 0; index--)
            {
                if (arrayStr[index] == '}')
                    return false;

                if (arrayStr[index] == '{')
                    return true;
            }

            return false;
        }

        /// <summary>
        /// The mirror of CheckedLeftString: true when the nearest brace to the right is '}'. "B}"
        /// gives true, "B{C}" gives false.
        /// </summary>
        private bool CheckedRightString(string str)
        {
            if (str.Length == 0) return false;

            char[] arrayStr = str.ToCharArray();
            for (int index = 0; index < arrayStr.Length; index++)
            {
                if (arrayStr[index] == '{')
                    return false;

                if (arrayStr[index] == '}')
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Clears the drag state once the designer's drag and drop finishes, so a later drop is not
        /// placed at a stale index.
        /// </summary>
        private void WindowDragDrop_Complete(object sender, EventArgs e)
        {
            this.StringDragAnimationStop();
            this.textDrag = null;
            this.indexChar = -99;
        }

        /// <summary>
        /// Always allows a move and marks the event handled, which keeps the controls' own drag
        /// handling from running. For a TextBox, the character index is recomputed only when the
        /// pointer has moved, and the marker moves only when the index changes. For the text editor
        /// control, only the position is recorded.
        /// </summary>
        private void Editor_PreviewDragOver(object sender, DragEventArgs e)
        {
            e.Effects = DragDropEffects.Move;
            e.Handled = true;

            TextBox editor = sender as TextBox;
            if (editor != null)
            {
                Point mPos = e.GetPosition(editor);

                if (mPos != this.codeEditorOldCurrentPosition)
                {
                    this.codeEditorOldCurrentPosition = mPos;
                    var index = editor.GetCharacterIndexFromPoint(mPos, false);

                    if (index != this.indexChar)
                        this.SetIndexChar(editor, index);
                }
            }

            Stimulsoft.Editor.Wpf.TextEditor editor2 = sender as Stimulsoft.Editor.Wpf.TextEditor;
            if (editor2 != null)
            {
                Point mPos = e.GetPosition(editor2);
                if (mPos != this.codeEditorOldCurrentPosition)
                    this.codeEditorOldCurrentPosition = mPos;
            }
        }

        /// <summary>
        /// Ignored unless a designer drag is active. On a TextBox, an index of -1 or on the last
        /// character appends, 0 prepends, and any other index inserts there. Inside braces the
        /// dropped braces are stripped, so dropping "{Products.Price}" at index 5 of "{A + B}"
        /// gives "{A + Products.PriceB}". On the text editor control the text is always appended.
        /// </summary>
        internal void Editor_PreviewDrop(object sender, DragEventArgs e)
        {
            if (!StiWpfDesignerDragDrop.ActivateDragDrop)
                return;

            e.Handled = true;
            TextBox editor = sender as TextBox;

            if (editor != null)
            {
                if (this.indexChar == -99) return;
                this.textDrag = this.GetDragDropText(StiWpfDesignerDragDrop.DragDropNode);
                if (this.textDrag == null) return;

                if (this.indexChar == -1 || this.indexChar == editor.Text.Length - 1)
                    editor.Text = editor.Text + this.textDrag;

                else if (this.indexChar == 0)
                    editor.Text = this.textDrag + editor.Text;

                else
                {
                    string strLeft = editor.Text.Substring(0, this.indexChar);
                    string strRight = editor.Text.Substring(this.indexChar, editor.Text.Length - this.indexChar);

                    bool chekedLeftString = this.CheckedLeftString(strLeft);
                    bool chekedRightString = this.CheckedRightString(strRight);

                    if (chekedLeftString & chekedRightString)
                    {
                        string newValue = this.textDrag.Replace("{", string.Empty);
                        newValue = newValue.Replace("}", string.Empty);
                        editor.Text = editor.Text.Insert(this.indexChar, newValue);
                    }
                    else
                        editor.Text = editor.Text.Insert(this.indexChar, this.textDrag);
                }
            }

            Stimulsoft.Editor.Wpf.TextEditor editor2 = sender as Stimulsoft.Editor.Wpf.TextEditor;

            if (editor2 != null)
            {
                this.textDrag = this.GetDragDropText(StiWpfDesignerDragDrop.DragDropNode);
                if (this.textDrag == null) return;

                editor2.Text = editor2.Text + this.textDrag;
            }
        }

        #endregion
        #region Summary
        /// <summary>
        /// Selects the band whose name, either as listed or passed through
        /// StiNameValidator.CorrectName, equals str. When several match, the last one wins; with no
        /// match the selection stays as it was.
        /// </summary>
        private void FillDataBandName(string str)
        {
            int selIndex = 0;
            foreach (string s in this.comboBoxDataBand.Items)
            {
                if (s == str || StiNameValidator.CorrectName(s) == str)
                    this.comboBoxDataBand.SelectedIndex = selIndex;

                selIndex++;
            }
        }

        /// <summary>
        /// Parses hand-edited summary text back into the controls, using the same rules as Build
        /// but without switching tabs. It first clears the function, band and condition. It uses
        /// the component's stored Type, and BuildDataColumn reads the component's stored text, not
        /// this text. Text that is none of these is also copied into Editor.
        /// </summary>
        private void ParseSummaryFunction(string text)
        {
            var type = this.systemText.Type;
            this.buttonEditCondition.IsEnabled = false;
            this.comboBoxSummaryFunction.Text = string.Empty;
            this.comboBoxDataBand.SelectedIndex = -1;
            this.comboBoxDataBand.Text = string.Empty;

            if (type == StiSystemTextType.None || type == StiSystemTextType.Totals)
            {
                if (text.Trim().StartsWith("{", StringComparison.InvariantCulture) && text.Trim().EndsWith("}", StringComparison.InvariantCulture))
                {
                    int indexLeft = text.IndexOf('(');
                    int indexRight = text.LastIndexOf(')');

                    if (indexRight - indexLeft > 0)
                    {
                        string totalStr = text.Substring(indexLeft + 1, indexRight - indexLeft - 1);
                        string[] param = StiExportUtils.SplitString(totalStr, ',');

                        int index = text.IndexOf("{", StringComparison.InvariantCulture);
                        if (index != -1)
                        {
                            int indexLeft1 = text.IndexOf("(", index, StringComparison.InvariantCulture);
                            if (indexLeft1 - index - 1 > 0)
                            {
                                string result = text.Substring(index + 1, indexLeft1 - index - 1);

                                foreach (var service in StiOptions.Services.AggregateFunctions.Where(s => s.ServiceEnabled))
                                {
                                    #region Parsing
                                    string test = result;

                                    var isFind = false;
                                    var isRunn = false;
                                    bool isCond = false;

                                    #region Condition & Running
                                    if (test.EndsWith("If", StringComparison.InvariantCulture))
                                    {
                                        test = test.Substring(0, test.Length - 2);
                                        isCond = true;
                                    }
                                    if (test.EndsWith("Running", StringComparison.InvariantCulture))
                                    {
                                        test = test.Substring(0, test.Length - 7);
                                        isRunn = true;
                                    }
                                    if (test.EndsWith("If", StringComparison.InvariantCulture))
                                    {
                                        test = test.Substring(0, test.Length - 2);
                                        isCond = true;
                                    }
                                    #endregion

                                    if (service.ServiceName == test)
                                        isFind = true;
                                    if ("c" + service.ServiceName == test)
                                        isFind = true;
                                    if ("col" + service.ServiceName == test)
                                        isFind = true;

                                    if (isFind)
                                    {
                                        this.comboBoxSummaryFunction.Text = service.ServiceName;
                                        this.radioButtonColumn.IsChecked = text.IndexOf("col" + service.ServiceName, StringComparison.InvariantCulture) != -1 ? true : false;
                                        this.radioButtonPage.IsChecked = text.IndexOf("c" + service.ServiceName, StringComparison.InvariantCulture) != -1 ? true : false;
                                        this.checkBoxCondition.IsChecked = isCond;
                                        this.checkBoxRunningTotal.IsChecked = isRunn;

                                        if (service.RecureParam)
                                        {
                                            int countParam = param.Length;
                                            if (isCond && countParam > 0)
                                            {
                                                this.buttonEditCondition.Text = StiExpressionPacker.PackExpression(param[countParam - 1], report.Designer, false);
                                                this.buttonEditCondition.IsEnabled = true;
                                                countParam--;
                                            }

                                            #region Count
                                            if (test == "Count")
                                            {
                                                if (countParam == 1)
                                                    this.FillDataBandName(param[0]);
                                            }
                                            #endregion

                                            #region Rec
                                            else if (countParam == 1)
                                            {
                                                this.FillDataBandName(param[0]);

                                                if (this.comboBoxDataBand.SelectedIndex == -1)
                                                    this.treeViewBoxDataColumn.Text = StiExpressionPacker.PackExpression(param[0], report.Designer, false);
                                            }
                                            else if (countParam == 2)
                                            {
                                                this.FillDataBandName(param[0]);
                                                this.treeViewBoxDataColumn.Text = StiExpressionPacker.PackExpression(param[1], report.Designer, false);
                                            }
                                            #endregion
                                        }
                                        else
                                        {
                                            #region Count
                                            if (param.Length == 1)
                                            {
                                                if (isCond)
                                                    this.buttonEditCondition.Text = StiExpressionPacker.PackExpression(param[0], report.Designer, false);

                                                else
                                                    this.comboBoxDataBand.Text = param[0];
                                            }
                                            #endregion

                                            #region Rec
                                            else if (param.Length == 2)
                                            {
                                                this.comboBoxDataBand.Text = param[0];
                                                this.buttonEditCondition.Text = StiExpressionPacker.PackExpression(param[1], report.Designer, false);
                                            }
                                            #endregion
                                        }
                                    }

                                    #endregion
                                }
                            }
                        }
                    }
                }
            }

            // Clears any previous variable selection so only an exact "{name}" match stays
            // selected.
            if (this.treeViewSystemVariables.SelectedItem != null)
                ((StiTreeViewItem)this.treeViewSystemVariables.SelectedItem).IsSelected = false;

            foreach (StiTreeViewItem item in this.treeViewSystemVariables.Items)
            {
                string name = (string)item.Tag;
                if ("{" + name + "}" == text)
                {
                    item.IsSelected = true;
                    type = StiSystemTextType.SystemVariables;
                    break;
                }
            }

            if (this.BuildDataColumn(this.systemText)) return;
            if (type == StiSystemTextType.SystemVariables) return;
            if (type == StiSystemTextType.Totals) return;
            this.Editor.Text = text;
        }
        #endregion
        #endregion

        #region MultiThreading
        /// <summary>
        /// Rebuilds the summary text once for each Start call made by the combo box handlers.
        /// </summary>
        private void TimerUpdate_Tick(object sender, EventArgs e)
        {
            this.timerUpdate.Stop();
            this.EditorSummary.Text = this.GetSummaryText();
        }
        #endregion

        #region Handlers

        /// <summary>
        /// Deferred through timerUpdate; the other handlers below rebuild the summary text at once.
        /// </summary>
        private void ComboBoxDataBand_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.Lock) return;
            this.timerUpdate.Start();
        }

        private void TreeViewBoxDataColumn_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (this.Lock) return;
            this.EditorSummary.Text = this.GetSummaryText();
        }

        private void RadioButtons_Checked(object sender, RoutedEventArgs e)
        {
            if (this.Lock) return;
            this.EditorSummary.Text = this.GetSummaryText();
        }

        private void CheckBoxRunningTotal_Checked(object sender, RoutedEventArgs e)
        {
            if (this.Lock) return;
            this.EditorSummary.Text = this.GetSummaryText();
        }

        /// <summary>
        /// The condition buttons follow the check box even while Lock is set; a null check state
        /// counts as unchecked.
        /// </summary>
        private void CheckBoxCondition_Checked(object sender, RoutedEventArgs e)
        {
            this.buttonEditCondition.IsEnabled = this.checkBoxCondition.IsChecked.GetValueOrDefault();
            this.buttonEditConditionRun.IsEnabled = this.checkBoxCondition.IsChecked.GetValueOrDefault();
            if (this.Lock) return;
            this.EditorSummary.Text = this.GetSummaryText();
        }

        private void ButtonEditCondition_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (this.Lock) return;
            this.EditorSummary.Text = this.GetSummaryText();
        }

        private void ComboBoxSummaryFunction_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.Lock) return;
            this.timerUpdate.Start();
        }

        /// <summary>
        /// Text of EditorSummary when it gained focus; a focus loss with unchanged text skips
        /// reparsing, so the controls are not reset.
        /// </summary>
        private string lastCodeText;
        private void EditorSummary_GotFocus(object sender, RoutedEventArgs e)
        {
            this.lastCodeText = this.EditorSummary.Text;
        }

        private void EditorSummary_LostFocus(object sender, RoutedEventArgs e)
        {
            if (this.lastCodeText != this.EditorSummary.Text)
            {
                this.lastCodeText = this.EditorSummary.Text;
                this.ParseSummaryFunction(this.lastCodeText);
            }
        }

        #endregion
    }
}
