/*
 * Dialog that edits the text of a report text component through four tabs: a free expression, a
 * data column, a system variable and a summary (totals) function. The constructor hands the
 * component's text to Build, which parses it, fills the controls and picks the starting tab. On
 * the summary tab, control changes rebuild a "{function(...)}" string through GetSummaryText, and
 * hand edits to that string are parsed back by ParseSummaryFunction. Expression-tab edits are
 * checked on a background worker after a one-second pause, and any error is shown as a link.
 * btOk_Click writes the result of whichever tab is selected back to the component, sets its Type
 * and NullValue, refreshes the designer and closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Логика взаимодействия для StiWpfSystemTextEditorWindow.xaml
    /// </summary>
    public partial class StiWpfSystemTextEditorWindow
    {
        #region Fields

        /// <summary>
        /// Guard flag that is true while the constructor fills the controls. The change handlers on
        /// the summary tab return early while it is set, so prefilling a combo or checkbox does not
        /// overwrite the summary editor with a half-built string. It is cleared only as the last
        /// step of the constructor.
        /// </summary>
        bool Lock = true;
        /// <summary>
        /// Shared builder for two trees: the drop-down column picker, built with empty text, and
        /// the data column tab tree, built from the component's text in BuildDataColumn. A true
        /// result from that second build is what selects the data column tab.
        /// </summary>
        Stimulsoft.Report.WpfDesign.Dictionary.StiWpfDataBuilderEx dataBuilder = new Stimulsoft.Report.WpfDesign.Dictionary.StiWpfDataBuilderEx();
        Stimulsoft.Report.Components.StiText systemText;
        Stimulsoft.Report.StiReport report;
        /// <summary>
        /// Created lazily by the first band or function combo change after construction, then
        /// reused. It fires once, 50 ms later, and stops itself in its tick handler.
        /// </summary>
        DispatcherTimer timerUpdateSummary;
        /// <summary>
        /// Written on the UI thread in RunExpressionChecker just before the worker starts, and read
        /// by workerChecker_DoWork on the worker thread, so the worker never touches editor
        /// controls directly.
        /// </summary>
        string expressionToCheck = string.Empty;
        /// <summary>
        /// Debounce timer for the syntax check. Every keystroke in the expression editor restarts
        /// it, so a check runs only after one second without typing.
        /// </summary>
        DispatcherTimer timerRunExpressionChecker;
        /// <summary>
        /// Result of the last background check. It is written by workerChecker_DoWork, shown by
        /// workerChecker_RunWorkerCompleted and used by buttonCheck_Click to select the faulty
        /// span. A null value is treated as no error.
        /// </summary>
        Stimulsoft.Report.Engine.StiParser.StiParserException lastCheckException;
        /// <summary>
        /// Single worker for syntax checks. While it is busy, RunExpressionChecker skips new
        /// requests instead of queueing them.
        /// </summary>
        BackgroundWorker workerChecker;
        /// <summary>
        /// These four menu items are created in InitContextMenu. They must exist before Localize
        /// and DoScaling assign their headers and icons.
        /// </summary>
        MenuItem menuItemEditorCut;
        MenuItem menuItemEditorCopy;
        MenuItem menuItemEditorPaste;
        MenuItem menuItemWordWrap;

        /// <summary>
        /// Tab positions in TabControl order, used by btOk_Click to decide what to write back.
        /// Build and the constructor assign the same positions as the literals 0 to 3.
        /// </summary>
        private const int TabIndexExpression = 0;
        private const int TabIndexDataColumn = 1;
        private const int TabIndexSystemVariables = 2;
        private const int TabIndexTotals = 3;

        #endregion

        public StiWpfSystemTextEditorWindow(Stimulsoft.Report.StiReport report, Stimulsoft.Report.Components.StiText systemText, StiCodeEditorMode editorMode)
        {
            // Lock is set before InitializeComponent so that any change handlers raised while the
            // XAML loads also return early.
            Lock = true;
            InitializeComponent();

            // In the visual designer there is no report to read, so construction stops right after
            // the XAML is loaded.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.HelpUrl = Stimulsoft.Report.Help.StiHelpProvider.Report.TextParametersTextEditor;
            this.Name = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper.GetName(this);
            // Restores the saved size and position of the window, with 650 x 500 as the default.
            // Window_Closing saves it with the same default.
            Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper.LoadStateWindow(this, new System.Drawing.Size(650, 500), true);
            Stimulsoft.Report.Wpf.StiTreeViewHelper.InitSelectionElementsOnRightButton(this.treeViewDataColumn);
            Stimulsoft.Report.Wpf.StiTreeViewHelper.InitSelectionElementsOnRightButton(this.treeViewSystemVariables);
            Stimulsoft.Report.Wpf.StiTreeViewHelper.InitSelectionElementsOnRightButton(this.dropDownTreeView);
            this.report = report;
            this.systemText = systemText;
            // The "show instead of null" combo is prefilled from the component, and btOk_Click
            // writes it back on every tab.
            this.comboBoxShowInsteadNullValues.Text = systemText.NullValue;

            // The checker is wired here and driven by the TextChanged lambda below: stop the
            // timer, hide the old message because it describes older text, then restart the
            // one-second wait.
            timerRunExpressionChecker = new DispatcherTimer();
            timerRunExpressionChecker.Interval = TimeSpan.FromSeconds(1);
            timerRunExpressionChecker.Tick += timerRunExpressionChecker_Tick;
            workerChecker = new BackgroundWorker();
            workerChecker.DoWork += new DoWorkEventHandler(workerChecker_DoWork);
            workerChecker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(workerChecker_RunWorkerCompleted);
            this.codeEditorExpression.editor.TextChanged += (a, b) => {
                this.timerRunExpressionChecker.Stop();
                this.ResetExpressionChecker();
                this.timerRunExpressionChecker.Start();
            };

            this.dropDownTreeView.MouseDoubleClick += dropDownTreeView_MouseDoubleClick;
            // Order matters: the menu items created here are needed by Localize (headers) and
            // DoScaling (icons). Build must also run before the fallback checks below, since they
            // test what Build left in the controls.
            this.InitContextMenu();
            this.Localize();
            this.DoScaling();
            this.Build(report, systemText);

            // The drop-down column picker gets an empty search text, so nothing is preselected in
            // it. This differs from the data column tab tree, which BuildDataColumn builds from
            // the component's text.
            dataBuilder.BuildTreeView(report, this.dropDownTreeView, string.Empty);

            this.codeEditorExpression.dictionaryControl.Build(report, false);
            this.codeEditorSummary.HideDictionary();

            // An empty component text always opens on the expression tab, whatever tab Build
            // picked.
            if (string.IsNullOrEmpty(systemText.Text.Value)) {
                this.TabControl.SelectedIndex = 0;
            }

            // If Build found no summary function in the text, Sum is offered as the default.
            if (this.comboBoxSummaryFunction.Text.Length == 0)
                this.comboBoxSummaryFunction.Text = "Sum";

            this.codeEditorExpression.editor.Focus();
            // The expression editor is focused and initialised with the requested editor mode only
            // after all controls are filled. Lock is released last, so later user changes reach
            // the handlers.
            this.codeEditorExpression.Init(report, editorMode);
            Lock = false;
        }

        #region Methods
        
        /// <summary>
        /// Fills every caption from the localisation tables. In button captions "&amp;" becomes
        /// "_", the WPF access-key marker. Menu headers and the hyperlink tooltip drop the "&amp;"
        /// entirely.
        /// </summary>
        private void Localize()
        {
            this.Title = Base.Localization.StiLocalization.Get("Components", "StiText");
            this.btOk.Content = Base.Localization.StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.btCancel.Content = Base.Localization.StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
            this.tabItemDataColumn.Text = Base.Localization.StiLocalization.Get("PropertyMain", "DataColumn");
            this.labelSummaryFunction.Text = Base.Localization.StiLocalization.Get("FormSystemTextEditor", "LabelSummaryFunction");
            this.labelDataBand.Text = Base.Localization.StiLocalization.Get("FormSystemTextEditor", "LabelDataBand");
            this.groupBoxSummaryRunning.Header = Base.Localization.StiLocalization.Get("FormSystemTextEditor", "SummaryRunning");
            this.radioButtonReport.Content = Base.Localization.StiLocalization.Get("FormSystemTextEditor", "SummaryRunningByReport");
            this.radioButtonPage.Content = Base.Localization.StiLocalization.Get("FormSystemTextEditor", "SummaryRunningByPage");
            this.radioButtonColumn.Content = Base.Localization.StiLocalization.Get("FormSystemTextEditor", "SummaryRunningByColumn");
            this.checkBoxCondition.Content = Base.Localization.StiLocalization.Get("FormSystemTextEditor", "Condition");
            this.checkBoxRunningTotal.Content = Base.Localization.StiLocalization.Get("FormSystemTextEditor", "RunningTotal");
            this.labelDataColumn.Text = Base.Localization.StiLocalization.Get("FormSystemTextEditor", "LabelDataColumn");
            this.tabItemSystemVariables.Text = Base.Localization.StiLocalization.Get("FormSystemTextEditor", "pageSystemVariable");
            this.tabItemSummary.Text = Base.Localization.StiLocalization.Get("FormSystemTextEditor", "pageSummary");
            this.tabItemExpression.Text = Base.Localization.StiLocalization.Get("FormSystemTextEditor", "pageExpression");
            this.labelShowInsteadNullValues.Text = Base.Localization.StiLocalization.Get("FormSystemTextEditor", "LabelShowInsteadNullValues");
            this.menuItemEditorCut.Header = Base.Localization.StiLocalization.Get("MainMenu", "menuEditCut").Replace("&", string.Empty);
            this.menuItemEditorCopy.Header = Base.Localization.StiLocalization.Get("MainMenu", "menuEditCopy").Replace("&", string.Empty);
            this.menuItemEditorPaste.Header = Base.Localization.StiLocalization.Get("MainMenu", "menuEditPaste").Replace("&", string.Empty);
            this.menuItemWordWrap.Header = Base.Localization.StiLocalization.Get("PropertyMain", "WordWrap");
            this.hyperlinkCheck.ToolTip = Base.Localization.StiLocalization.Get("Editor", "GotoLine").Replace("&", "");
        }

        /// <summary>
        /// Inserts Cut, Copy, Paste, a separator and Word Wrap at positions 0 to 4. These go ahead
        /// of whatever the editor's context menu already holds. Each item acts only on the
        /// expression editor.
        /// </summary>
        private void InitContextMenu()
        {
            this.menuItemEditorCut = new Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem();
            this.menuItemEditorCut.Click += this.MenuItemCut_Click;

            this.menuItemEditorCopy = new Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem();
            this.menuItemEditorCopy.Click += this.MenuItemCopy_Click;

            this.menuItemEditorPaste = new Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem();
            this.menuItemEditorPaste.Click += this.MenuItemPaste_Click;

            this.menuItemWordWrap = new Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem();
            this.menuItemWordWrap.Click += this.MenuItemWordWrap_Click;

            this.codeEditorExpression.editor.ContextMenu.Items.Insert(0, this.menuItemEditorCut);
            this.codeEditorExpression.editor.ContextMenu.Items.Insert(1, this.menuItemEditorCopy);
            this.codeEditorExpression.editor.ContextMenu.Items.Insert(2, this.menuItemEditorPaste);
            this.codeEditorExpression.editor.ContextMenu.Items.Insert(3, new Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItemSeparator());
            this.codeEditorExpression.editor.ContextMenu.Items.Insert(4, this.menuItemWordWrap);
        }

        /// <summary>
        /// Assigns the clipboard icons to the context menu items and the default-size images to the
        /// four tab headers. It must run after InitContextMenu.
        /// </summary>
        private void DoScaling()
        {
            this.menuItemEditorCut.Icon = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Editor.ClipboardCut());
            this.menuItemEditorCopy.Icon = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Editor.ClipboardCopy());
            this.menuItemEditorPaste.Icon = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Editor.ClipboardPaste());

            Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitImage(Stimulsoft.Report.WpfDesign.Images.StiDesignerWpfImages.Tasks.TextExpression(Base.StiImageSize.Default), this.pageExpressionImage, Base.StiScaleImageMode.Default);
            Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitImage(Stimulsoft.Report.WpfDesign.Images.StiDesignerWpfImages.Tasks.TextDataColumn(Base.StiImageSize.Default), this.pageDataColumnImage, Base.StiScaleImageMode.Default);
            Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitImage(Stimulsoft.Report.WpfDesign.Images.StiDesignerWpfImages.Tasks.TextSystemVariable(Base.StiImageSize.Default), this.pageSystemVariablesImage, Base.StiScaleImageMode.Default);
            Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitImage(Stimulsoft.Report.WpfDesign.Images.StiDesignerWpfImages.Tasks.TextSummary(Base.StiImageSize.Default), this.pageSummaryImage, Base.StiScaleImageMode.Default);
        }


        /// <summary>
        /// Строит DataColumn
        /// </summary>
        private bool BuildDataColumn(Stimulsoft.Report.Components.StiText systemText)
        {
            // Strips every space and brace from the component text before the tree lookup, e.g. "{
            // Orders.Freight }" becomes "Orders.Freight". Because all braces go, "{a}+{b}" is
            // searched as "a+b".
            string text = systemText.Text.Value.Replace(" ", "");
            text = text.Replace("{", "");
            text = text.Replace("}", "");
            return this.dataBuilder.BuildTreeView(systemText.Report, this.treeViewDataColumn, text);
        }

        /// <summary>
        /// Prefills every tab from the component and chooses the starting tab. The raw text is
        /// packed with StiExpressionPacker.PackExpression for display in both editors, and
        /// btOk_Click reverses this with UnPackExpression. The parse section, the system-variable
        /// scan and the data-column lookup each may select a tab, and the final if/else chain
        /// decides which one stays.
        /// </summary>
        private void Build(Stimulsoft.Report.StiReport report, Stimulsoft.Report.Components.StiText systemText)
        {
            string srcText = systemText.Text.Value;
            var systemTextType = systemText.Type;
            string text = Report.Design.StiExpressionPacker.PackExpression(srcText, report.Designer, true);

            this.codeEditorExpression.Report = report;
            this.codeEditorExpression.Text = text;
            this.codeEditorSummary.Report = report;
            this.codeEditorSummary.Text = text;

            // Band choices are an empty first entry, for no band, followed by every data band and
            // group header band of the current page only. Empty bands are excluded even though
            // they pass the first type test.
            this.comboBoxDataBand.Items.Clear();
            this.comboBoxDataBand.Text = "";
            this.comboBoxDataBand.Items.Add(string.Empty);
            var components = report.GetCurrentPage().GetComponents();
            foreach (Stimulsoft.Report.Components.StiComponent comp in components)
            {
                if (comp is Stimulsoft.Report.Components.StiDataBand || comp is Stimulsoft.Report.Components.StiGroupHeaderBand)
                {
                    if (!(comp is Stimulsoft.Report.Components.StiEmptyBand))
                        this.comboBoxDataBand.Items.Add(comp.Name);
                }
            }

            // The condition buttons stay disabled unless the parse below finds a condition, or
            // checkBoxCondition_Checked enables them.
            this.buttonEditCondition.IsEnabled = false;
            this.buttonEditConditionRun.IsEnabled = false;

            this.comboBoxSummaryFunction.Text = "";
            this.comboBoxSummaryFunction.Items.Clear();
            // Deferred LINQ query over the enabled aggregate services. It is enumerated here to
            // fill the function combo and enumerated again in the parse loop below.
            var services = from service in Report.StiOptions.Services.AggregateFunctions
                           where service.ServiceEnabled
                           select service;
            foreach (var service in services)
            {
                this.comboBoxSummaryFunction.Items.Add(service.ServiceName);
            }

            #region Разбираем функцию
            // Only texts of type Totals or None are parsed as summaries, and only when wrapped in
            // braces. Example: "{SumIf(DataBand1,Orders.Freight,Orders.Freight > 10)}" takes its
            // parameters between the first "(" and the last ")". The split gives "DataBand1",
            // "Orders.Freight" and "Orders.Freight > 10", and the body between "{" and "(" is
            // "SumIf".
            if (systemTextType == Stimulsoft.Report.Components.StiSystemTextType.Totals || systemTextType == Stimulsoft.Report.Components.StiSystemTextType.None)
            {
                if (srcText.Trim().StartsWith("{", StringComparison.InvariantCulture) && srcText.Trim().EndsWith("}", StringComparison.InvariantCulture))
                {
                    int index1 = srcText.IndexOf('(');
                    int index2 = srcText.LastIndexOf(')');
                    // Requires the last ")" to come after the first "(", so a text without a
                    // parameter list is not treated as a summary.
                    if ((index2 - index1) > 0)
                    {
                        string recuredParams = srcText.Substring(index1 + 1, index2 - index1 - 1);
                        string[] _params = Report.Export.StiExportUtils.SplitString(recuredParams, ',');

                        int bodyBeginIndex = srcText.IndexOf("{", StringComparison.InvariantCulture);
                        if (bodyBeginIndex != -1)
                        {
                            int bodyEndIndex = srcText.IndexOf("(", bodyBeginIndex, StringComparison.InvariantCulture);
                            // The function name between "{" and "(" must be at least one
                            // character, so "{(x)}" is rejected.
                            if ((bodyEndIndex - bodyBeginIndex - 1) > 0)
                            {
                                string body = srcText.Substring(bodyBeginIndex + 1, bodyEndIndex - bodyBeginIndex - 1);

                                // Each enabled service is tested against the same body. The last
                                // service that matches sets the controls.
                                foreach (var service in services)
                                {
                                    string searchStr = body;
                                    bool isFound = false;
                                    bool isPageFunc = false;
                                    bool isCondition = false;

                                    // Suffixes are peeled as If, then Running, then If again, so
                                    // both orders are accepted. "cSumIfRunning" becomes "cSumIf"
                                    // and then "cSum". "SumRunningIf" becomes "SumRunning" and
                                    // then "Sum". In both cases the condition and running flags
                                    // are set.
                                    if (searchStr.EndsWith("If", System.StringComparison.InvariantCulture))
                                    {
                                        searchStr = searchStr.Substring(0, searchStr.Length - 2);
                                        isCondition = true;
                                    }

                                    if (searchStr.EndsWith("Running", System.StringComparison.InvariantCulture))
                                    {
                                        searchStr = searchStr.Substring(0, searchStr.Length - 7);
                                        isPageFunc = true;
                                    }

                                    if (searchStr.EndsWith("If", System.StringComparison.InvariantCulture))
                                    {
                                        searchStr = searchStr.Substring(0, searchStr.Length - 2);
                                        isCondition = true;
                                    }

                                    // The remaining name may be the bare service name, or that
                                    // name prefixed with "c" (page scope) or "col" (column scope).
                                    // For example, "colSum" matches the service Sum.
                                    if (service.ServiceName == searchStr)
                                    {
                                        isFound = true;
                                    }

                                    if ("c" + service.ServiceName == searchStr)
                                    {
                                        isFound = true;
                                    }

                                    if ("col" + service.ServiceName == searchStr)
                                    {
                                        isFound = true;
                                    }

                                    if (isFound)
                                    {
                                        this.comboBoxSummaryFunction.Text = service.ServiceName;
                                        // Index 3 is the totals tab. The final tab chain at the
                                        // end of Build can still replace this choice.
                                        this.TabControl.SelectedIndex = 3;

                                        // Scope is found by substring search of the whole source
                                        // text for "colName" or "cName". Running scope is the
                                        // Running suffix found above.
                                        this.radioButtonColumn.IsChecked = srcText.IndexOf("col" + service.ServiceName, StringComparison.InvariantCulture) != -1;
                                        this.radioButtonPage.IsChecked = srcText.IndexOf("c" + service.ServiceName, StringComparison.InvariantCulture) != -1;
                                        this.checkBoxCondition.IsChecked = isCondition;
                                        this.checkBoxRunningTotal.IsChecked = isPageFunc;

                                        // For services with RecureParam, the parameters are the
                                        // band, the column or both, followed by the condition when
                                        // the name ends in If. The condition is taken from the
                                        // last parameter and removed from the count. In the SumIf
                                        // example, 3 parameters minus the condition leave 2: band
                                        // DataBand1 and column Orders.Freight.
                                        if (service.RecureParam)
                                        {
                                            int paramsCount = _params.Length;

                                            if (isCondition && paramsCount > 0)
                                            {
                                                this.buttonEditCondition.Text = Report.Design.StiExpressionPacker.PackExpression(_params[paramsCount - 1], report.Designer, false);
                                                this.buttonEditCondition.IsEnabled = true;
                                                paramsCount--;
                                            }

                                            // Count takes no column, so its single remaining
                                            // parameter can only be a band name.
                                            if (searchStr == "Count")
                                            {
                                                if (paramsCount == 1)
                                                {
                                                    FillDataBandName(_params[0]);
                                                }
                                            }
                                            else
                                            {
                                                // A single parameter is ambiguous. It is first tried
                                                // as a band name, and only if no band item was
                                                // selected is it shown as the column expression.
                                                if (paramsCount == 1)
                                                {
                                                    FillDataBandName(_params[0]);
                                                    if (this.comboBoxDataBand.SelectedIndex == -1)
                                                    {
                                                        this.treeViewBoxDataColumn.Text = Report.Design.StiExpressionPacker.PackExpression(_params[0], report.Designer, false);
                                                    }
                                                }
                                                else if (paramsCount == 2)
                                                {
                                                    FillDataBandName(_params[0]);
                                                    this.treeViewBoxDataColumn.Text = Report.Design.StiExpressionPacker.PackExpression(_params[1], report.Designer, false);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // For services without RecureParam, the parameters are
                                            // counted without removing the condition. One
                                            // parameter is the condition when the name ends in If,
                                            // otherwise the band. Two parameters are the band
                                            // followed by the condition.
                                            if (_params.Length == 1)
                                            {
                                                if (isCondition)
                                                {
                                                    this.buttonEditCondition.Text = Report.Design.StiExpressionPacker.PackExpression(_params[0], report.Designer, false);
                                                }
                                                else
                                                {
                                                    this.comboBoxDataBand.Text = _params[0];
                                                }
                                            }
                                            else if (_params.Length == 2)
                                            {
                                                this.comboBoxDataBand.Text = _params[0];
                                                this.buttonEditCondition.Text = Report.Design.StiExpressionPacker.PackExpression(_params[1], report.Designer, false);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            #endregion

            #region Ищем переменные
            // Rebuilds the system variables tree. Each item's Tag holds the bare variable name,
            // which ParseSummaryFunction and btOk_Click read back. The icon is looked up by
            // "SystemVariable" plus that name.
            this.treeViewSystemVariables.Items.Clear();
            var list = Report.Dictionary.StiSystemVariablesHelper.GetSystemVariables(report);

            foreach (string st in list)
            {
                var tvi = new Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem
                {
                    Header = Stimulsoft.Report.Wpf.StiTreeViewHelper.GetNodeContent(st, Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Dictionary.GetSystemVariableByName("SystemVariable" + st)),
                    Tag = st
                };
                
                this.treeViewSystemVariables.Items.Add(tvi);

                // Only an exact match of the whole text, such as "{PageNumber}", selects the
                // variable. It also switches the local type to SystemVariables, which the final
                // tab chain below relies on.
                if ("{" + st + "}" == srcText)
                {
                    tvi.IsSelected = true;
                    this.TabControl.SelectedIndex = 2;
                    systemTextType = Stimulsoft.Report.Components.StiSystemTextType.SystemVariables;
                }
            }
            #endregion

            // Final tab choice. A data column match wins first, then system variables, then the
            // Totals type, and otherwise the expression tab. A text of type None that parsed as a
            // summary therefore still ends on the expression tab here, because only the Totals
            // type reaches index 3 in this chain.
            if (this.BuildDataColumn(systemText))
            {
                this.TabControl.SelectedIndex = 1;
            }
            else
            {
                if (systemTextType == Stimulsoft.Report.Components.StiSystemTextType.SystemVariables)
                {
                    this.TabControl.SelectedIndex = 2;
                }
                else if (systemTextType == Stimulsoft.Report.Components.StiSystemTextType.Totals)
                {
                    this.TabControl.SelectedIndex = 3;
                }
                else
                {
                    this.TabControl.SelectedIndex = 0;

                    this.codeEditorExpression.Focus();
                    // On the expression fallback, both editors receive the packed text again after
                    // the editor is focused.
                    text = Report.Design.StiExpressionPacker.PackExpression(srcText, report.Designer, true);

                    this.codeEditorExpression.Text = text;
                    this.codeEditorSummary.Text = text;
                }
            }
        }

        /// <summary>
        /// Reverse of GetSummaryText, called from codeEditorSummary_LostFocus after a hand edit of
        /// the summary string. The function, band and condition-enabled state are reset first, so a
        /// string that no longer parses leaves them blank. Unlike Build, it decides from the
        /// component's stored Type, does not switch tabs, and rescans only the existing
        /// system-variable items.
        /// </summary>
        private void ParseSummaryFunction(string text)
        {
            var systemTextType = this.systemText.Type;

            this.buttonEditCondition.IsEnabled = false;
            this.comboBoxSummaryFunction.Text = "";
            // Clearing the band selection here is needed for the SelectedIndex == -1 test below,
            // so that it reflects only what FillDataBandName matched in this parse.
            this.comboBoxDataBand.SelectedIndex = -1;
            this.comboBoxDataBand.Text = string.Empty;

            #region Parse Summary Function
            if (systemTextType == Stimulsoft.Report.Components.StiSystemTextType.Totals || systemTextType == Stimulsoft.Report.Components.StiSystemTextType.None)
            {
                if (text.Trim().StartsWith("{", StringComparison.InvariantCulture) && text.Trim().EndsWith("}", StringComparison.InvariantCulture))
                {
                    int index1 = text.IndexOf('(');
                    int index2 = text.LastIndexOf(')');
                    if ((index2 - index1) > 0)
                    {
                        string recuredParams = text.Substring(index1 + 1, index2 - index1 - 1);
                        string[] _params = Report.Export.StiExportUtils.SplitString(recuredParams, ',');

                        int bodyBeginIndex = text.IndexOf("{", StringComparison.InvariantCulture);
                        if (bodyBeginIndex != -1)
                        {
                            int bodyEndIndex = text.IndexOf("(", bodyBeginIndex, StringComparison.InvariantCulture);
                            if ((bodyEndIndex - bodyBeginIndex - 1) > 0)
                            {
                                string body = text.Substring(bodyBeginIndex + 1, bodyEndIndex - bodyBeginIndex - 1);

                                var services = from service in Report.StiOptions.Services.AggregateFunctions
                                               where service.ServiceEnabled
                                               select service;

                                foreach (var service in services)
                                {
                                    string searchStr = body;
                                    bool isFound = false;
                                    bool isPageFunc = false;
                                    bool isCondition = false;

                                    if (searchStr.EndsWith("If", StringComparison.InvariantCulture))
                                    {
                                        searchStr = searchStr.Substring(0, searchStr.Length - 2);
                                        isCondition = true;
                                    }

                                    if (searchStr.EndsWith("Running", StringComparison.InvariantCulture))
                                    {
                                        searchStr = searchStr.Substring(0, searchStr.Length - 7);
                                        isPageFunc = true;
                                    }

                                    if (searchStr.EndsWith("If", StringComparison.InvariantCulture))
                                    {
                                        searchStr = searchStr.Substring(0, searchStr.Length - 2);
                                        isCondition = true;
                                    }

                                    if (service.ServiceName == searchStr)
                                    {
                                        isFound = true;
                                    }

                                    if ("c" + service.ServiceName == searchStr)
                                    {
                                        isFound = true;
                                    }

                                    if ("col" + service.ServiceName == searchStr)
                                    {
                                        isFound = true;
                                    }

                                    if (isFound)
                                    {
                                        this.comboBoxSummaryFunction.Text = service.ServiceName;

                                        this.radioButtonColumn.IsChecked = text.IndexOf("col" + service.ServiceName, StringComparison.InvariantCulture) != -1;
                                        this.radioButtonPage.IsChecked = text.IndexOf("c" + service.ServiceName, StringComparison.InvariantCulture) != -1;
                                        this.checkBoxCondition.IsChecked = isCondition;
                                        this.checkBoxRunningTotal.IsChecked = isPageFunc;

                                        if (service.RecureParam)
                                        {
                                            int paramsCount = _params.Length;

                                            if (isCondition && paramsCount > 0)
                                            {
                                                // Same condition extraction as in Build: the last
                                                // parameter becomes the condition text, and the
                                                // count drops by one before the band and column are
                                                // assigned.
                                                this.buttonEditCondition.Text = Report.Design.StiExpressionPacker.PackExpression(_params[paramsCount - 1], report.Designer, false);
                                                this.buttonEditCondition.IsEnabled = true;
                                                paramsCount--;
                                            }

                                            if (searchStr == "Count")
                                            {
                                                if (paramsCount == 1)
                                                {
                                                    FillDataBandName(_params[0]);
                                                }
                                            }
                                            else
                                            {
                                                if (paramsCount == 1)
                                                {
                                                    FillDataBandName(_params[0]);
                                                    if (this.comboBoxDataBand.SelectedIndex == -1)
                                                    {
                                                        this.treeViewBoxDataColumn.Text = Report.Design.StiExpressionPacker.PackExpression(_params[0], report.Designer, false);
                                                    }
                                                }
                                                else if (paramsCount == 2)
                                                {
                                                    FillDataBandName(_params[0]);
                                                    this.treeViewBoxDataColumn.Text = Report.Design.StiExpressionPacker.PackExpression(_params[1], report.Designer, false);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (_params.Length == 1)
                                            {
                                                if (isCondition)
                                                {
                                                    this.buttonEditCondition.Text = Report.Design.StiExpressionPacker.PackExpression(_params[0], report.Designer, false);
                                                }
                                                else
                                                {
                                                    this.comboBoxDataBand.Text = _params[0];
                                                }
                                            }
                                            else if (_params.Length == 2)
                                            {
                                                this.comboBoxDataBand.Text = _params[0];
                                                this.buttonEditCondition.Text = Report.Design.StiExpressionPacker.PackExpression(_params[1], report.Designer, false);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            #endregion

            #region Ищем переменные
            // The previous variable selection is cleared first, then the first item whose braced
            // name equals the whole text is selected. The loop stops at that item.
            if (this.treeViewSystemVariables.SelectedItem != null)
                ((Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem)this.treeViewSystemVariables.SelectedItem).IsSelected = false;
            foreach (Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem tvi in this.treeViewSystemVariables.Items)
            {
                string st = (string)tvi.Tag;
                if ("{" + st + "}" == text)
                {
                    tvi.IsSelected = true;
                    systemTextType = Stimulsoft.Report.Components.StiSystemTextType.SystemVariables;

                    break;
                }
            }
            #endregion

            // BuildDataColumn reads the component's stored text, not the edited string passed in.
            // Its result, or a SystemVariables or Totals type, leaves the expression editor
            // untouched.
            if (this.BuildDataColumn(systemText))
            {
                return;
            }
            else if (systemTextType == Stimulsoft.Report.Components.StiSystemTextType.SystemVariables)
            {
                return;
            }
            else if (systemTextType == Stimulsoft.Report.Components.StiSystemTextType.Totals)
            {
                return;
            }
            else
            {
                // Any other text is copied unchanged into the expression editor.
                this.codeEditorExpression.Text = text;
            }
        }

        /// <summary>
        /// Находит и определяет заголовок данных
        /// </summary>
        private void FillDataBandName(string str)
        {
            // Selects the band item equal to the given name, either as written or in the form
            // produced by StiNameValidator.CorrectName, which GetSummaryText writes. The loop does
            // not stop at a match, so the last matching item wins. An empty name matches the empty
            // first entry at index 0.
            int index = 0;
            foreach (string n in this.comboBoxDataBand.Items)
            {
                if (n == str || Report.StiNameValidator.CorrectName(n, false) == str)
                {
                    this.comboBoxDataBand.SelectedIndex = index;
                }
                index++;
            }
        }

        /// <summary>
        /// Builds the summary string from the totals controls, and returns an empty string when no
        /// function is chosen. Example: Sum with page scope, condition and running total checked,
        /// band DataBand1, column Orders.Freight and condition "Orders.Freight &gt; 10" gives
        /// "{cSumIfRunning(DataBand1,Orders.Freight,Orders.Freight &gt; 10)}".
        /// </summary>
        private string GetSummaryText()
        {
            string summaryText = string.Empty;

            #region Отображаем строку в зависимости выбранных установок
            if (this.comboBoxSummaryFunction.Text != "")
            {
                string fn = this.comboBoxSummaryFunction.Text;
                // Page scope is tested first, so "c" wins if both scope radios report checked.
                // Report scope adds no prefix.
                if (this.radioButtonPage.IsChecked.GetValueOrDefault())
                    fn = "c" + fn;
                else if (this.radioButtonColumn.IsChecked.GetValueOrDefault())
                    fn = "col" + fn;

                // The suffixes are always written in the order If then Running. The parsers accept
                // either order.
                if (this.checkBoxCondition.IsChecked.GetValueOrDefault())
                    fn += "If";

                if (this.checkBoxRunningTotal.IsChecked.GetValueOrDefault())
                    fn += "Running";

                fn += "(";
                // For functions other than Count, the band, column and condition are each appended
                // only when present. Commas go only between the parts that are present, so with no
                // band the column comes first: "{Sum(Orders.Freight)}".
                if (this.comboBoxSummaryFunction.Text != "Count")
                {
                    bool comma = false;
                    if (this.comboBoxDataBand.Text.Length > 0)
                    {
                        // The band name passes through CorrectName here, and FillDataBandName
                        // accepts that form when parsing it back.
                        fn += Report.StiNameValidator.CorrectName(this.comboBoxDataBand.Text, false);
                        comma = true;
                    }

                    if (this.treeViewBoxDataColumn.Text.Length > 0)
                    {
                        fn = fn + (comma ? "," : "") + this.treeViewBoxDataColumn.Text;
                        comma = true;
                    }

                    if (this.checkBoxCondition.IsChecked.GetValueOrDefault())
                    {
                        fn = fn + (comma ? "," : "") + this.buttonEditCondition.Text;
                    }
                }
                else
                {
                    // Count never gets a column. It gets only the band and the optional condition,
                    // e.g. "{CountIf(DataBand1,Orders.Freight > 10)}".
                    bool comma = false;
                    if (this.comboBoxDataBand.Text.Length > 0)
                    {
                        fn += Report.StiNameValidator.CorrectName(this.comboBoxDataBand.Text, false);
                        comma = true;
                    }

                    if (this.checkBoxCondition.IsChecked.GetValueOrDefault())
                    {
                        fn = fn + (comma ? "," : "") + this.buttonEditCondition.Text;
                    }
                }
                fn += ")";

                summaryText = "{" + fn + "}";
            }
            #endregion

            return summaryText;
        }

        #endregion

        #region Expression

        /// <summary>
        /// Hides the error link. It is called on every expression edit so a stale message never
        /// describes newer text.
        /// </summary>
        private void ResetExpressionChecker()
        {
            this.SetExpressionCheckerMessage(null);
        }

        /// <summary>
        /// A null or whitespace message collapses the link. Any other message is shown with the
        /// localised word for Error in front of it.
        /// </summary>
        private void SetExpressionCheckerMessage(string message)
        {
            if (string.IsNullOrWhiteSpace(message))
            {
                this.hyperlinkCheck.Content = string.Empty;
                this.hyperlinkCheck.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                this.hyperlinkCheck.Content = Base.Localization.Loc.Get("Errors", "Error") + " " + message;
                this.hyperlinkCheck.Visibility = System.Windows.Visibility.Visible;
            }
        }

        /// <summary>
        /// Runs only while the expression tab is selected. The text is copied into
        /// expressionToCheck before the worker starts, because the worker must not read the editor.
        /// A request that arrives while the worker is busy is dropped, and the next edit restarts
        /// the timer. Exceptions from starting the worker are swallowed.
        /// </summary>
        private void RunExpressionChecker()
        {
            if (this.TabControl.SelectedItem != this.pageExpression)
                return;

            this.expressionToCheck = this.GetCurrentExpression();
            try
            {
                if (!this.workerChecker.IsBusy)
                {
                    this.workerChecker.RunWorkerAsync();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// On the expression tab this returns the expression editor's text, and on any other tab
        /// the summary editor's text.
        /// </summary>
        private string GetCurrentExpression()
        {
            if (this.TabControl.SelectedItem != this.pageExpression)
                return this.codeEditorSummary.editor.Text;

            return this.codeEditorExpression.editor.Text;
        }


        /// <summary>
        /// The timer is stopped only when the expression tab is selected. On any other tab it keeps
        /// ticking every second, so a pending check runs once the user returns to the expression
        /// tab.
        /// </summary>
        void timerRunExpressionChecker_Tick(object sender, EventArgs e)
        {
            if (this.TabControl.SelectedItem != this.pageExpression)
                return;

            this.timerRunExpressionChecker.Stop();
            this.RunExpressionChecker();
        }

        /// <summary>
        /// Selects the span of the last reported error in the expression editor, using the error's
        /// Position and Length. The span must end strictly before the end of the text. With a
        /// length of 10, an error at position 8 with length 2 gives 10 &lt; 10, which is false, so
        /// nothing is selected.
        /// </summary>
        private void buttonCheck_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            e.Handled = true;

            string expression = this.GetCurrentExpression();
            if (this.lastCheckException != null &&
                this.lastCheckException.Position > -1 &&
                this.lastCheckException.Position + this.lastCheckException.Length < expression.Length)
            {
                if (this.lastCheckException.Position > -1 &&
                    this.lastCheckException.Position + this.lastCheckException.Length < expression.Length)
                {
                    this.codeEditorExpression.editor.Focus();
                    this.codeEditorExpression.editor.Select(this.lastCheckException.Position, this.lastCheckException.Length);
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread. The result is ignored if the user has left the expression tab in
        /// the meantime. Otherwise the error's BaseMessage is shown, or a null result hides the
        /// link. Exceptions raised here are swallowed.
        /// </summary>
        void workerChecker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (this.TabControl.SelectedItem != this.pageExpression)
                    return;

                this.SetExpressionCheckerMessage(this.lastCheckException != null ? this.lastCheckException.BaseMessage : null);
            }
            catch
            { }
        }

        /// <summary>
        /// Runs on a worker thread. It only parses the captured expression against the component,
        /// and stores the outcome for the completion handler on the UI thread.
        /// </summary>
        void workerChecker_DoWork(object sender, DoWorkEventArgs e)
        {
            this.lastCheckException = Report.Engine.StiParser.CheckExpression(this.expressionToCheck, this.systemText, false);
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// The first node of the drop-down tree clears the column box. A node whose Tag is a data
        /// column writes its path. Any other node leaves the box unchanged. In every case the
        /// toggle is unchecked afterwards.
        /// </summary>
        void dropDownTreeView_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            var tvi = this.dropDownTreeView.SelectedItem as Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem;
            if (tvi != null && tvi == this.dropDownTreeView.Items[0])
            {
                this.treeViewBoxDataColumn.Text = string.Empty;
            }
            else
            {
                if (tvi != null && tvi.Tag is Report.Dictionary.StiDataColumn)
                    this.treeViewBoxDataColumn.Text = Stimulsoft.Report.WpfDesign.Dictionary.StiWpfDataBuilderEx.GetColumnPathFromNode(tvi, false);
            }

            this.treeViewBoxDataColumnRun.IsChecked = false;
        }

        /// <summary>
        /// Shows the selected variable's name in bold, then two line breaks, then its description.
        /// When no description is returned, the panel is made visible but keeps its previous
        /// content.
        /// </summary>
        private void treeViewSystemVariables_OnSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            this.information.Visibility = Visibility.Visible;

            var item = e.NewValue as Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem;

            if (item != null && item.Tag is string)
            {
                string st = item.Tag as string;
                var val = Report.Dictionary.StiSystemVariablesHelper.GetSystemVariableInfo(st);

                if (val != null)
                {
                    this.information.Inlines.Clear();
                    this.information.Inlines.Add(new Bold(new Run(st)));
                    this.information.Inlines.Add(new LineBreak());
                    this.information.Inlines.Add(new LineBreak());
                    this.information.Inlines.Add(new Run(val));
                }
            }
        }

        /// <summary>
        /// Escape closes the window without setting DialogResult, so nothing is written to the
        /// component.
        /// </summary>
        private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        /// <summary>
        /// Writes back only what the selected tab edits, then clears the designer's
        /// TextAliasesHash, copies the null-value text and refreshes the component in the designer.
        /// Setting DialogResult to true closes the modal window.
        /// </summary>
        private void btOk_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.TabControl.SelectedIndex == TabIndexTotals)
            {
                // The totals string is unpacked from display form before it is stored, and the
                // component is retyped as Totals.
                this.systemText.Text = Report.Design.StiExpressionPacker.UnPackExpression(GetSummaryText(), this.systemText.Report.Designer, false);
                this.systemText.Type = Stimulsoft.Report.Components.StiSystemTextType.Totals;
            }
            else if (this.TabControl.SelectedIndex == TabIndexDataColumn)
            {
                // The node whose text equals the localised "No" yields an empty column name. A
                // node whose Tag is a data column yields its path, and that path is stored in
                // braces, e.g. "{Orders.Freight}". With no selection, the text becomes empty.
                string colName = string.Empty;
                if (this.treeViewDataColumn.SelectedItem != null)
                {
                    if (Stimulsoft.Report.Wpf.StiTreeViewHelper.GetTextFromNode((Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem)this.treeViewDataColumn.SelectedItem) == Base.Localization.StiLocalization.Get("Report", "No"))
                    {
                        colName = string.Empty;
                    }
                    if (((Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem)this.treeViewDataColumn.SelectedItem).Tag is Report.Dictionary.StiDataColumn)
                    {
                        colName = Stimulsoft.Report.WpfDesign.Dictionary.StiWpfDataBuilderEx.GetColumnPathFromNode(this.treeViewDataColumn.SelectedItem as Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem, false);
                    }
                }
                if (colName.Length == 0)
                    this.systemText.Text = string.Empty;
                else
                    this.systemText.Text = "{" + colName + "}";

                this.systemText.Type = Stimulsoft.Report.Components.StiSystemTextType.DataColumn;
            }
            else if (this.TabControl.SelectedIndex == TabIndexSystemVariables)
            {
                // The selected item's Tag is accepted only if it is still among the report's
                // system variables. When nothing matches, the text is left as it was, but the type
                // is still set to SystemVariables.
                var list = Report.Dictionary.StiSystemVariablesHelper.GetSystemVariables(report);
                string sysName = ((Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem)this.treeViewSystemVariables.SelectedItem)?.Tag as string;

                foreach (string st in list)
                {
                    if (st == sysName)
                    {
                        this.systemText.Text.Value = ("{" + st + "}");
                        break;
                    }
                }
                this.systemText.Type = Stimulsoft.Report.Components.StiSystemTextType.SystemVariables;
            }
            else if (this.TabControl.SelectedIndex == TabIndexExpression)
            {
                // Expression text is unpacked with the same flag, true, that Build used to pack
                // it.
                this.systemText.Text.Value = Report.Design.StiExpressionPacker.UnPackExpression(this.codeEditorExpression.Text, this.systemText.Report.Designer, true);
                this.systemText.Type = Stimulsoft.Report.Components.StiSystemTextType.Expression;
            }

            this.report.Designer.TextAliasesHash.Clear();

            this.systemText.NullValue = this.comboBoxShowInsteadNullValues.Text;

            StiWpfDesignerUpdate.Update(this.report.Designer.DesignerControl as StiWpfDesignerControl, this.systemText);

            this.DialogResult = true;            
        }

        /// <summary>
        /// Saves the window's size and position with the same 650 x 500 default that the
        /// constructor used to restore it.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper.SaveStateWindow(this, new System.Drawing.Size(650, 500));
        }

        /// <summary>
        /// Opens the full code editor on the condition text. The result is kept only when that
        /// editor reports success, and the TextChanged handler then rebuilds the summary string.
        /// </summary>
        private void buttonEditConditionRun_Click(object sender, RoutedEventArgs e)
        {
            string text = this.buttonEditCondition.Text;
            if (StiWpfTextEditor.EditText(this.report, ref text, StiCodeEditorMode.EditorCode))
                this.buttonEditCondition.Text = text;
        }

        /// <summary>
        /// A double-click on the data column tree acts as OK, but only when the pointer lies within
        /// the selected item's width and height. A double-click on empty space past the item's
        /// right or bottom edge is ignored. The event is marked handled either way.
        /// </summary>
        private void treeViewDataColumn_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            var tvi = this.treeViewDataColumn.SelectedItem as Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem;
            if (tvi == null)
                return;

            var mousePos = e.GetPosition(tvi);
            if (mousePos.X > tvi.ActualWidth || mousePos.Y > tvi.ActualHeight)
                return;

            this.btOk_Click(sender, new RoutedEventArgs());
        }

        /// <summary>
        /// Same rule as the data column tree: a double-click inside the selected variable's bounds
        /// confirms the dialog.
        /// </summary>
        private void treeViewSystemVariables_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            var tvi = this.treeViewSystemVariables.SelectedItem as Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem;
            if (tvi == null)
                return;

            var mousePos = e.GetPosition(tvi);
            if (mousePos.X > tvi.ActualWidth || mousePos.Y > tvi.ActualHeight)
                return;

            this.btOk_Click(sender, new RoutedEventArgs());
        }

        /// <summary>
        /// The condition buttons follow the checkbox even while Lock is set, so the states Build
        /// assigns during construction enable them too. The summary string is rebuilt only after
        /// construction.
        /// </summary>
        private void checkBoxCondition_Checked(object sender, RoutedEventArgs e)
        {
            this.buttonEditCondition.IsEnabled = this.checkBoxCondition.IsChecked.GetValueOrDefault();
            this.buttonEditConditionRun.IsEnabled = this.checkBoxCondition.IsChecked.GetValueOrDefault();

            if (Lock)
                return;

            this.codeEditorSummary.Text = GetSummaryText();
        }

        /// <summary>
        /// Rebuilding is deferred by 50 ms through timerUpdateSummary, so the combo has finished
        /// applying the new selection when GetSummaryText reads its Text. Repeated changes within
        /// that window restart the same one-shot timer.
        /// </summary>
        private void comboBoxSummaryFunction_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (Lock)
                return;

            if (timerUpdateSummary == null)
            {
                timerUpdateSummary = new DispatcherTimer();
                timerUpdateSummary.Interval = TimeSpan.FromMilliseconds(50);
                timerUpdateSummary.Tick += new EventHandler(timerUpdateSummary_Tick);
            }

            timerUpdateSummary.Start();
        }

        /// <summary>
        /// One-shot timer: it stops before rebuilding, so each burst of combo changes produces a
        /// single update.
        /// </summary>
        void timerUpdateSummary_Tick(object sender, EventArgs e)
        {
            timerUpdateSummary.Stop();
            this.codeEditorSummary.Text = GetSummaryText();
        }

        /// <summary>
        /// Same 50 ms deferred rebuild as the function combo. Both handlers share one lazily
        /// created timer.
        /// </summary>
        private void comboBoxDataBand_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (Lock)
                return;

            if (timerUpdateSummary == null)
            {
                timerUpdateSummary = new DispatcherTimer();
                timerUpdateSummary.Interval = TimeSpan.FromMilliseconds(50);
                timerUpdateSummary.Tick += new EventHandler(timerUpdateSummary_Tick);
            }

            timerUpdateSummary.Start();
        }

        /// <summary>
        /// Текст в поле для ввода колонки данных
        /// </summary>
        private void treeViewBoxDataColumn_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // Typing or picking a column path rebuilds the summary string at once.
            if (Lock)
                return;

            this.codeEditorSummary.Text = GetSummaryText();
        }

        /// <summary>
        /// Changing the scope radio rebuilds the summary string at once, which switches the prefix
        /// between none, "c" and "col".
        /// </summary>
        private void radioButtons_Checked(object sender, RoutedEventArgs e)
        {
            if (Lock)
                return;

            this.codeEditorSummary.Text = GetSummaryText();
        }

        /// <summary>
        /// Toggling the running total adds or removes the Running suffix through a full rebuild of
        /// the summary string.
        /// </summary>
        private void checkBoxRunningTotal_Checked(object sender, RoutedEventArgs e)
        {
            if (Lock)
                return;

            this.codeEditorSummary.Text = GetSummaryText();

        }

        /// <summary>
        /// Editing the condition text rebuilds the summary string, but the text is only included
        /// while the condition checkbox is checked.
        /// </summary>
        private void buttonEditCondition_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            if (Lock)
                return;

            this.codeEditorSummary.Text = GetSummaryText();
        }

        /// <summary>
        /// Summary editor text as it was when the editor last gained focus, or when it was last
        /// parsed. It lets LostFocus tell a real hand edit from a plain focus change.
        /// </summary>
        private string lastCodeText;

        /// <summary>
        /// Taking the snapshot on focus means strings written by GetSummaryText before this point
        /// never count as user edits.
        /// </summary>
        private void codeEditorSummary_GotFocus(object sender, RoutedEventArgs e)
        {
            this.lastCodeText = this.codeEditorSummary.Text;
        }

        /// <summary>
        /// The text is parsed back into the controls only when it changed while focused, so
        /// clicking in and out leaves the controls as they were.
        /// </summary>
        private void codeEditorSummary_LostFocus(object sender, RoutedEventArgs e)
        {
            if (this.lastCodeText != this.codeEditorSummary.Text)
            {
                this.lastCodeText = this.codeEditorSummary.Text;
                this.ParseSummaryFunction(this.lastCodeText);
            }
        }

        /// <summary>
        /// Context menu commands act on the expression editor only. The click is marked handled so
        /// it goes no further.
        /// </summary>
        private void MenuItemCut_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.codeEditorExpression.editor.Cut();
        }

        private void MenuItemCopy_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.codeEditorExpression.editor.Copy();
        }

        private void MenuItemPaste_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.codeEditorExpression.editor.Paste();
        }

        /// <summary>
        /// Flips the check mark and stores the new state under "Editor" / "WordWrap". Settings are
        /// loaded before the value is set, so Save writes the stored settings with this single
        /// change. The expression editor then wraps to match.
        /// </summary>
        private void MenuItemWordWrap_Click(object sender, RoutedEventArgs e)
        {
            this.menuItemWordWrap.IsChecked = !this.menuItemWordWrap.IsChecked;

            Stimulsoft.Report.StiSettings.Load();
            Stimulsoft.Report.StiSettings.Set("Editor", "WordWrap", this.menuItemWordWrap.IsChecked);
            Stimulsoft.Report.StiSettings.Save();

            this.codeEditorExpression.editor.WordWrap = this.menuItemWordWrap.IsChecked;
        }

        #endregion
    }
}
