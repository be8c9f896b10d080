/*
 * Edits the text of a report text component through four tabbed modes: free expression, data
 * column, system variable and summary (totals). When the window loads, Build parses the
 * component's current text to fill the summary controls, the system variable list and the data
 * column tree, and to pick the starting tab. Summary controls rebuild the summary expression
 * through GetSummaryText, and hand edits to that expression are parsed back into the controls by
 * ParseSummaryFunction when focus leaves it. The constructor locks designer panels and This_Closed
 * restores them, while tab changes switch between the window's own panel state and locking all
 * panels. ButtonOK_Click writes the text and the matching type back according to the selected tab.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using ObtaFen.Animation;
using ObtaFen.Designer;
using ObtaFen.Dictionary;
using ObtaFen.Helpers;
using ObtaFen.Images;
using ObtaFen.Panels;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Editor.Wpf.Indentation.CSharp;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Wpf;
using ColumnDefinition = System.Windows.Controls.ColumnDefinition;
using StiPanel = Stimulsoft.Controls.Wpf.ControlsV3.StiPanel;
using StiWindowHelper = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper;
using StiTreeViewItem = Stimulsoft.Report.Wpf.ControlsV2.StiTreeViewItem;

namespace ObtaFen.Editors
{
    public sealed partial class StiSystemTextEditorWindow : StiWindow
    {
        #region Consts
        /// <summary>
        /// Page positions in the tab control. Build and This_Loaded select pages by these values,
        /// and ButtonOK_Click compares SelectedIndex with the same numbers written as literals, so
        /// the page order in the markup has to stay 0..3 as listed here.
        /// </summary>
        private const int TabIndexExpression = 0;
        private const int TabIndexDataColumn = 1;
        private const int TabIndexSystemVariables = 2;
        private const int TabIndexTotals = 3;
        #endregion

        #region Fields
        /// <summary>
        /// True only while the constructor runs. The summary-control handlers return early while it
        /// is set, so initial values assigned in the constructor do not rebuild the summary text.
        /// Build runs later, from Loaded, when this is already false.
        /// </summary>
        private bool Lock;
        /// <summary>
        /// One-shot 50 ms timer. The two combo box selection handlers start it, and its tick stops
        /// it and then regenerates EditorSummary from the controls.
        /// </summary>
        private DispatcherTimer timerUpdate;
        /// <summary>
        /// Panel state returned by designerControl.Lock when the window opens. This_Closed passes
        /// it back to Unlock to restore the designer.
        /// </summary>
        private StiPanelsState windowState;
        /// <summary>
        /// Copy of windowState with HTML format tags shown, the dictionary panel as the selected
        /// docking item and the ribbon disabled. TabControl_SelectionChanged applies it while the
        /// Expression or Summary page is active.
        /// </summary>
        private StiPanelsState internalWindowState;
        private StiText systemText;
        private StiReport report;
        private StiDesignerControl designerControl;
        /// <summary>
        /// Fills both the data column tree and the drop-down column tree from the report
        /// dictionary.
        /// </summary>
        private StiCloudDataBuilderEx dataBuilder;
        /// <summary>
        /// Snapshot of the expression taken on the UI thread in RunExpressionChecker just before
        /// the worker starts, so WorkerChecker_DoWork never reads editor controls from its
        /// background thread.
        /// </summary>
        private string expressionToCheck;
        /// <summary>
        /// Debounce timer for the background check. Every edit in Editor restarts it, so the check
        /// fires one second after the last change.
        /// </summary>
        private DispatcherTimer timerRunExpressionChecker;
        /// <summary>
        /// Result of the background check written by WorkerChecker_DoWork; null means the
        /// expression parsed without an exception.
        /// </summary>
        private StiParser.StiParserException lastCheckException;
        private System.ComponentModel.BackgroundWorker workerChecker;
        /// <summary>
        /// Result of the synchronous check run by the Check button, used to build that button's
        /// popup.
        /// </summary>
        private StiParser.StiParserException lastCheckerException;
        private bool resDialogResult;
        /// <summary>
        /// Last pointer position seen during drag-over. Character index lookups are skipped while
        /// the pointer has not moved.
        /// </summary>
        private Point codeEditorOldCurrentPosition;
        /// <summary>
        /// Expression text produced from the dragged dictionary node at drop time.
        /// WindowDragDrop_Complete resets it to null.
        /// </summary>
        private string textDrag;
        /// <summary>
        /// Vertical marker drawn over a text box during a drag to show where a drop would insert.
        /// It is created lazily by SetIndexChar and removed by StringDragAnimationStop.
        /// </summary>
        private StiStringAdorner stringAdorner;
        /// <summary>
        /// EditorSummary text captured on GotFocus. LostFocus compares against it so that the text
        /// is parsed back into the controls only when it actually changed.
        /// </summary>
        private string lastCodeText;
        /// <summary>
        /// Drop insertion index for text boxes. -99 means no drag-over has computed an index since
        /// the last completed drag, and Editor_PreviewDrop ignores drops onto text boxes in that
        /// state. -1 means the pointer is not over a character, because GetCharacterIndexFromPoint
        /// is called with snapToText false. Any other value is a character index.
        /// </summary>
        private int indexChar = -99;
        #endregion

        /// <summary>
        /// Stores the designer, report and component, locks designer panels and wires the timers,
        /// the worker and drag/drop. Filling the controls is deferred to This_Loaded, so nothing
        /// reads the component's text here except its NullValue.
        /// </summary>
        public StiSystemTextEditorWindow(StiDesignerControl designerControl, StiReport report, StiText systemText)
        {
            // Suppresses the summary handlers until construction finishes, because assigning
            // initial control values can raise their change events.
            this.Lock = true;

            this.InitializeComponent();

            // Inside the XAML designer there is no designer control or report, so everything after
            // InitializeComponent is skipped.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this)) return;

            this.Icon = StiDesignerIconHelper.Get();
            this.Name = StiWindowHelper.GetName(this);
            // Restores the saved window placement with 700x550 as the default size. This_Closed
            // saves with the same size so both calls refer to the same stored entry.
            StiWindowHelper.LoadStateWindow(this, new System.Drawing.Size(700, 550), true);

            this.designerControl = designerControl;
            this.dataBuilder = new StiCloudDataBuilderEx();
            this.report = report;
            this.systemText = systemText;

            this.comboBoxShowInsteadNullValues.Text = systemText.NullValue;

            // Locks the designer while keeping the dictionary panel usable, so items can be
            // double-clicked or dragged into the editors. The returned state is what This_Closed
            // restores.
            this.windowState = this.designerControl.Lock(false, false, StiLockPanelsState.Dictionary, StiLockSelectedPanel.Dictionary, false, true);
            this.internalWindowState = new StiPanelsState(this.windowState)
            {
                ShowFormatsHtmlTags = true,
                TabControlPanelsSelectedItem = designerControl.DictionaryPanelService.DockingItem,
                RibbonTabControlInabled = false
            };

            this.timerRunExpressionChecker = new DispatcherTimer
            {
                Interval = TimeSpan.FromSeconds(1)
            };
            // The tick only runs the check when the Expression page is selected; on other pages
            // the timer keeps ticking each second, since the tick returns before stopping it.
            this.timerRunExpressionChecker.Tick += this.TimerRunExpressionChecker_Tick;
            this.workerChecker = new System.ComponentModel.BackgroundWorker();
            // DoWork runs on a thread pool thread, which is why the expression is handed over
            // through expressionToCheck rather than read from the editor.
            this.workerChecker.DoWork += this.WorkerChecker_DoWork;

            // Applies C#-style automatic indentation to the expression editor.
            this.Editor.TextArea.IndentationStrategy = new CSharpIndentationStrategy(this.Editor.Options);
            // Stop followed by Start resets the interval. Continuous typing therefore keeps
            // postponing the check until a one-second pause.
            this.Editor.TextChanged += (a, b) =>
            {
                this.timerRunExpressionChecker.Stop();
                this.timerRunExpressionChecker.Start();
            };

            this.timerUpdate = new DispatcherTimer
            {
                Interval = TimeSpan.FromMilliseconds(50)
            };
            // TimerUpdate_Tick stops the timer first, so each Start from a selection change yields
            // exactly one regeneration.
            this.timerUpdate.Tick += this.TimerUpdate_Tick;

            this.DoScaling();
            this.Localize();

            // Both editors share the same handlers. PreviewDragEnter is routed to the drag-over
            // handler so the insertion marker appears as soon as a drag enters. This_Closed
            // detaches all six subscriptions.
            this.Editor.PreviewDragOver += this.Editor_PreviewDragOver;
            this.Editor.PreviewDragEnter += this.Editor_PreviewDragOver;
            this.Editor.PreviewDrop += this.Editor_PreviewDrop;

            this.EditorSummary.PreviewDragOver += this.Editor_PreviewDragOver;
            this.EditorSummary.PreviewDragEnter += this.Editor_PreviewDragOver;
            this.EditorSummary.PreviewDrop += this.Editor_PreviewDrop;

            // Settings are loaded before reading the word-wrap flag, which defaults to false when
            // nothing was saved. MenuItemWordWrap_Click writes the same Editor/WordWrap key.
            StiSettings.Load();
            this.menuItemWordWrap.IsChecked = StiSettings.GetBool("Editor", "WordWrap", false);
            this.Editor.WordWrap = this.menuItemWordWrap.IsChecked;

            // From here on the summary-control handlers rebuild EditorSummary on every change.
            this.Lock = false;
        }

        /// <summary>
        /// Assigning a value stores it and closes the window, so ButtonOK_Click ends the dialog by
        /// setting it to true. Every other way of closing leaves it false, and callers read it
        /// after the window has closed.
        /// </summary>
        public bool ResDialogResult
        {
            set
            {
                this.resDialogResult = value;
                this.Close();
            }

            get
            {
                return resDialogResult;
            }
        }

        /// <summary>
        /// Pulls all captions from the localization tables. The ampersand access-key markers are
        /// stripped from button and menu captions, and trailing colons are stripped from the label
        /// texts because the labels are laid out without them.
        /// </summary>
        public void Localize()
        {
            this.Title = StiLocalization.Get("Components", "StiText");

            buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);

            menuItemCut.Header = StiLocalization.Get("MainMenu", "menuEditCut").Replace("&", string.Empty);
            menuItemCopy.Header = StiLocalization.Get("MainMenu", "menuEditCopy").Replace("&", string.Empty);
            menuItemPaste.Header = StiLocalization.Get("MainMenu", "menuEditPaste").Replace("&", string.Empty);

            menuItemWordWrap.Header = StiLocalization.Get("PropertyMain", "WordWrap");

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

            buttonCheck.ToolTip = StiLocalization.Get("Editor", "GotoLine").Replace("&", "");
        }

        /// <summary>
        /// Assigns the clipboard menu icons and the four tab-header images.
        /// </summary>
        private void DoScaling()
        {
            this.menuItemCut.Icon = StiControlsWpfImages.Editor.ClipboardCut().ToImage();
            this.menuItemCopy.Icon = StiControlsWpfImages.Editor.ClipboardCopy().ToImage();
            this.menuItemPaste.Icon = StiControlsWpfImages.Editor.ClipboardPaste().ToImage();

            StiDesignerWpfImages.Tasks.TextExpression().InitImage(iconPageExpression);
            StiDesignerWpfImages.Tasks.TextDataColumn().InitImage(iconPageDataColumn);
            StiDesignerWpfImages.Tasks.TextSystemVariable().InitImage(iconPageSystemVariables);
            StiDesignerWpfImages.Tasks.TextSummary().InitImage(iconPageSummary);
        }

        /// <summary>
        /// Turns the component text into a bare column path by removing spaces and braces, then
        /// builds the data column tree with that path, for example "{ Customers.Name }" becomes
        /// "Customers.Name". Build and ParseSummaryFunction treat a true result as a reason to show
        /// or keep the Data Column page. Because spaces are removed everywhere, a path containing
        /// spaces will not be passed intact.
        /// </summary>
        private bool BuildDataColumn(StiText systemText)
        {
            string varName = systemText.Text.Value.Replace(" ", string.Empty);
            varName = varName.Replace("{", string.Empty);
            varName = varName.Replace("}", string.Empty);
            return this.dataBuilder.BuildTreeView(systemText.Report, this.treeViewDataColumn, varName);
        }

        /// <summary>
        /// Fills every page from the component's current text and type, then chooses the starting
        /// page. Parsing a summary may select the Totals page, and matching a system variable may
        /// select that page. The final block then decides by precedence: a data column tree match,
        /// then a system variable, then Totals type, otherwise Expression. Because it runs last, a
        /// data column match overrides the earlier choices.
        /// </summary>
        private void Build(StiReport report, StiText systemText)
        {
            string text = systemText.Text.Value;

            var stiSystemTextType = systemText.Type;

            // Both editors start with the packed form of the text, so the Summary page shows the
            // current expression even when it is not a summary call.
            this.Editor.Text = StiExpressionPacker.PackExpression(text, report.Designer, true);
            this.EditorSummary.Text = StiExpressionPacker.PackExpression(text, report.Designer, true);

            // The list is rebuilt from scratch with an empty first entry meaning no band, followed
            // by the names of every data band and group header band on the current page.
            this.comboBoxDataBand.Items.Clear();
            this.comboBoxDataBand.Text = string.Empty;
            this.comboBoxDataBand.Items.Add(string.Empty);
            StiComponentsCollection comps = report.GetCurrentPage().GetComponents();
            foreach (StiComponent comp in comps)
            {
                if (comp is StiDataBand || comp is StiGroupHeaderBand)
                    this.comboBoxDataBand.Items.Add(comp.Name);
            }

            // The condition editors stay disabled until the parse below finds an If variant, or
            // the condition checkbox handler enables them.
            this.buttonEditCondition.IsEnabled = false;
            this.buttonEditConditionRun.IsEnabled = false;

            // summary functions
            this.comboBoxSummaryFunction.Text = string.Empty;
            this.comboBoxSummaryFunction.Items.Clear();
            // Only enabled aggregate services are offered. The parse loop below uses the same
            // filter, so any name it recognizes is also present in this list.
            foreach (StiAggregateFunctionService func in StiOptions.Services.AggregateFunctions.Where(s => s.ServiceEnabled))
            {
                this.comboBoxSummaryFunction.Items.Add(func.ServiceName);
            }

            // Summary parsing is attempted only for components typed as Totals or not typed at
            // all.
            if (stiSystemTextType == StiSystemTextType.Totals || stiSystemTextType == StiSystemTextType.None)
            {
                // Only text wrapped in braces after trimming can be a summary call, for example
                // "{Sum(DataBand1,Orders.Price)}".
                if (text.Trim().StartsWith("{") && text.Trim().EndsWith("}"))
                {
                    #region summary
                    // The parameters lie between the first '(' and the last ')'. In
                    // "{SumIf(DataBand1,Orders.Price,Orders.Price > 0)}", strParams is
                    // "DataBand1,Orders.Price,Orders.Price > 0" and splitting on commas gives
                    // three options.
                    int first = text.IndexOf('(');
                    int last = text.LastIndexOf(')');
                    if (last - first > 0)
                    {
                        string strParams = text.Substring(first + 1, last - first - 1);
                        string[] options = StiExportUtils.SplitString(strParams, ',');

                        // The function name is what lies between the first '{' and the first '('
                        // after it, for example "cSumIfRunning". A brace immediately followed by
                        // '(' gives a zero-length name and is skipped.
                        int firstBrace = text.IndexOf("{");
                        if (firstBrace != -1)
                        {
                            int bracket = text.IndexOf("(", firstBrace);
                            if (bracket - firstBrace - 1 > 0)
                            {
                                string summaryFuncName = text.Substring(firstBrace + 1, bracket - firstBrace - 1);

                                // Each enabled service is tested against the same name, so if more
                                // than one service matched, the last one would win the control
                                // values.
                                foreach (StiAggregateFunctionService func in StiOptions.Services.AggregateFunctions.Where(s => s.ServiceEnabled))
                                {
                                    string str = summaryFuncName;

                                    bool isFunc = false;
                                    bool isRunning = false;
                                    bool isIf = false;

                                    // Suffixes are stripped as If, then Running, then If again,
                                    // which accepts both "IfRunning" and "RunningIf" orders.
                                    // Example: "colCountIfRunning" has no trailing If, loses
                                    // "Running" to become "colCountIf", then loses "If" to become
                                    // "colCount", with both isRunning and isIf set.
                                    if (str.EndsWith("If"))
                                    {
                                        str = str.Substring(0, str.Length - 2);
                                        isIf = true;
                                    }

                                    if (str.EndsWith("Running"))
                                    {
                                        str = str.Substring(0, str.Length - 7);
                                        isRunning = true;
                                    }

                                    if (str.EndsWith("If"))
                                    {
                                        str = str.Substring(0, str.Length - 2);
                                        isIf = true;
                                    }

                                    // A bare name means running by report, "c" means by page and
                                    // "col" means by column, matching the prefixes GetSummaryText
                                    // writes. For example "colCount" matches the Count service
                                    // through the third test.
                                    if (func.ServiceName == str) isFunc = true;
                                    if ("c" + func.ServiceName == str) isFunc = true;
                                    if ("col" + func.ServiceName == str) isFunc = true;

                                    if (isFunc)
                                    {
                                        this.comboBoxSummaryFunction.Text = func.ServiceName;

                                        // In Build a recognized summary function selects the
                                        // Totals page immediately, while ParseSummaryFunction
                                        // leaves the page as it is.
                                        this.tabControl.SelectedIndex = TabIndexTotals;
                                        // The scope radio buttons are set by searching the whole
                                        // text for the prefixed name. "colSum" does not contain
                                        // "cSum", so the two tests cannot both be true for the
                                        // same call.
                                        this.radioButtonColumn.IsChecked = text.IndexOf("col" + func.ServiceName) != -1;
                                        this.radioButtonPage.IsChecked = text.IndexOf("c" + func.ServiceName) != -1;

                                        this.checkBoxCondition.IsChecked = isIf;
                                        this.checkBoxRunningTotal.IsChecked = isRunning;

                                        // For RecureParam services the condition, when present, is
                                        // the last parameter, and what remains is [band] for
                                        // Count, and [band], [column] or [band, column] otherwise.
                                        // With "SumIf(DataBand1,Orders.Price,Orders.Price > 0)",
                                        // numParams drops from 3 to 2, giving band DataBand1 and
                                        // column Orders.Price.
                                        if (func.RecureParam)
                                        {
                                            int numParams = options.Length;

                                            if (isIf && numParams > 0)
                                            {
                                                this.buttonEditCondition.Text = StiExpressionPacker.PackExpression(options[numParams - 1], report.Designer, false);
                                                this.buttonEditCondition.IsEnabled = true;
                                                numParams--;
                                            }

                                            if (str == "Count")
                                            {
                                                if (numParams == 1)
                                                    this.FillDataBandName(options[0]);
                                            }
                                            else
                                            {
                                                // A single remaining parameter is first tried as a
                                                // band name. If FillDataBandName finds no matching
                                                // entry, the selection stays at -1 and the parameter
                                                // is shown as the data column instead.
                                                if (numParams == 1)
                                                {
                                                    this.FillDataBandName(options[0]);

                                                    if (this.comboBoxDataBand.SelectedIndex == -1)
                                                        this.treeViewBoxDataColumn.Text = StiExpressionPacker.PackExpression(options[0], report.Designer, false);
                                                }

                                                else if (numParams == 2)
                                                {
                                                    this.FillDataBandName(options[0]);
                                                    this.treeViewBoxDataColumn.Text = StiExpressionPacker.PackExpression(options[1], report.Designer, false);
                                                }
                                            }
                                        }
                                        else if (options.Length == 1)
                                        {
                                            if (isIf)
                                                this.buttonEditCondition.Text = StiExpressionPacker.PackExpression(options[0], report.Designer, false);
                                            else
                                                this.comboBoxDataBand.Text = options[0];
                                        }

                                        else if (options.Length == 2)
                                        {
                                            this.comboBoxDataBand.Text = options[0];
                                            this.buttonEditCondition.Text = StiExpressionPacker.PackExpression(options[1], report.Designer, false);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    #endregion
                }
            }

            #region Check for System Variables
            // Builds one tree item per system variable, with its icon looked up by the name
            // prefixed with "SystemVariable". An item is selected when its braced name equals the
            // whole text exactly, for example "{PageNumber}". Build runs only once because the
            // Loaded handler detaches itself, so the list is filled without being cleared.
            var systemVars = StiSystemVariablesHelper.GetSystemVariables(report);
            foreach (string var in systemVars)
            {
                var pageItem = new StiTreeViewItem
                {
                    Header = StiTreeViewContentCreator.GetNodeBoldContent(null, var, null, StiControlsWpfImages.Dictionary.GetSystemVariableByName("SystemVariable" + var).ToImage()),
                    Tag = var
                };

                this.treeViewSystemVariables.Items.Add(pageItem);

                if ("{" + var + "}" == text)
                {
                    pageItem.IsSelected = true;
                    pageItem.BringIntoView();

                    this.tabControl.SelectedIndex = TabIndexSystemVariables;
                    // Setting the local type lets the precedence block below keep the System
                    // Variables page even when the component's stored type differs.
                    stiSystemTextType = StiSystemTextType.SystemVariables;
                }
            }

            #endregion

            #region DataBand&DataColumn
            // Tab precedence: a data column tree match wins, then a system variable, then the
            // Totals type, and the Expression page is the fallback.
            if (BuildDataColumn(systemText))
            {
                this.tabControl.SelectedIndex = TabIndexDataColumn;
            }
            else if (stiSystemTextType == StiSystemTextType.SystemVariables)
                this.tabControl.SelectedIndex = TabIndexSystemVariables;
            else if (stiSystemTextType == StiSystemTextType.Totals)
            {
                this.tabControl.SelectedIndex = TabIndexTotals;
            }
            else
            {
                this.tabControl.SelectedIndex = TabIndexExpression;
                this.Editor.Focus();
                // The Expression fallback refills Editor with the packed text and gives it focus.
                this.Editor.Text = StiExpressionPacker.PackExpression(text, report.Designer, true);
            }
            #endregion
        }

        /// <summary>
        /// Selects the band entry whose name equals str, either as stored or after CorrectName, so
        /// a call written with a corrected identifier still finds its band. With several matches
        /// the last one stays selected. With no match the selection is left unchanged, which
        /// callers detect through SelectedIndex -1 only because ParseSummaryFunction resets it
        /// beforehand.
        /// </summary>
        private void FillDataBandName(string str)
        {
            int index = 0;
            foreach (string item in this.comboBoxDataBand.Items)
            {
                if (item == str || (StiNameValidator.CorrectName(item, false) == str))
                {
                    this.comboBoxDataBand.SelectedIndex = index;
                }

                index++;
            }
        }

        /// <summary>
        /// Re-parses summary text typed into EditorSummary back into the Summary page controls,
        /// using the same rules as the summary part of Build. It clears the function and band first
        /// but does not rebuild any list or change the page. The column and condition texts keep
        /// their previous values unless the parse sets them. The type tested is the component's
        /// stored type, not the page currently shown.
        /// </summary>
        private void ParseSummaryFunction(string text)
        {
            var stiSystemTextType = this.systemText.Type;

            //summary functions
            this.buttonEditCondition.IsEnabled = false;
            this.comboBoxSummaryFunction.Text = "";
            // Resetting SelectedIndex to -1 before parsing lets the numParams == 1 branch tell
            // whether FillDataBandName found a band.
            this.comboBoxDataBand.SelectedIndex = -1;
            this.comboBoxDataBand.Text = string.Empty;

            if (stiSystemTextType == StiSystemTextType.Totals || stiSystemTextType == StiSystemTextType.None)
            {
                if (text.Trim().StartsWith("{") && text.Trim().EndsWith("}"))
                {
                    #region summary
                    int first = text.IndexOf('(');
                    int last = text.LastIndexOf(')');
                    if (last - first > 0)
                    {
                        string strParams = text.Substring(first + 1, last - first - 1);
                        string[] options = StiExportUtils.SplitString(strParams, ',');

                        int firstBrace = text.IndexOf("{");
                        if (firstBrace != -1)
                        {
                            int iterator = text.IndexOf("(", firstBrace);
                            if (iterator - firstBrace - 1 > 0)
                            {
                                string summaryFuncName = text.Substring(firstBrace + 1, iterator - firstBrace - 1);

                                foreach (StiAggregateFunctionService func in StiOptions.Services.AggregateFunctions.Where(s => s.ServiceEnabled))
                                {
                                    string str = summaryFuncName;

                                    bool isFunc = false;
                                    bool isRunning = false;
                                    bool isIf = false;

                                    if (str.EndsWith("If"))
                                    {
                                        str = str.Substring(0, str.Length - 2);
                                        isIf = true;
                                    }

                                    if (str.EndsWith("Running"))
                                    {
                                        str = str.Substring(0, str.Length - 7);
                                        isRunning = true;
                                    }

                                    if (str.EndsWith("If"))
                                    {
                                        str = str.Substring(0, str.Length - 2);
                                        isIf = true;
                                    }

                                    if (func.ServiceName == str) isFunc = true;
                                    if ("c" + func.ServiceName == str) isFunc = true;
                                    if ("col" + func.ServiceName == str) isFunc = true;

                                    if (isFunc)
                                    {
                                        this.comboBoxSummaryFunction.Text = func.ServiceName;

                                        this.radioButtonColumn.IsChecked = text.IndexOf("col" + func.ServiceName) != -1;
                                        this.radioButtonPage.IsChecked = text.IndexOf("c" + func.ServiceName) != -1;

                                        this.checkBoxCondition.IsChecked = isIf;
                                        this.checkBoxRunningTotal.IsChecked = isRunning;

                                        if (func.RecureParam)
                                        {
                                            int numParams = options.Length;

                                            if (isIf && numParams > 0)
                                            {
                                                this.buttonEditCondition.Text = StiExpressionPacker.PackExpression(options[numParams - 1], report.Designer, false);
                                                this.buttonEditCondition.IsEnabled = true;
                                                numParams--;
                                            }

                                            if (str == "Count")
                                            {
                                                if (numParams == 1)
                                                    this.FillDataBandName(options[0]);
                                            }
                                            else
                                            {
                                                if (numParams == 1)
                                                {
                                                    this.FillDataBandName(options[0]);

                                                    if (this.comboBoxDataBand.SelectedIndex == -1)
                                                        this.treeViewBoxDataColumn.Text = StiExpressionPacker.PackExpression(options[0], report.Designer, false);
                                                }

                                                else if (numParams == 2)
                                                {
                                                    this.FillDataBandName(options[0]);
                                                    this.treeViewBoxDataColumn.Text = StiExpressionPacker.PackExpression(options[1], report.Designer, false);
                                                }
                                            }
                                        }
                                        else if (options.Length == 1)
                                        {
                                            if (isIf)
                                                this.buttonEditCondition.Text = StiExpressionPacker.PackExpression(options[0], report.Designer, false);
                                            else
                                                this.comboBoxDataBand.Text = options[0];
                                        }

                                        else if (options.Length == 2)
                                        {
                                            this.comboBoxDataBand.Text = options[0];
                                            this.buttonEditCondition.Text = StiExpressionPacker.PackExpression(options[1], report.Designer, false);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    #endregion
                }
            }

            #region Check for System Variables
            // Clears the previous system variable selection, then selects the first item whose
            // braced name equals the text exactly.
            if (this.treeViewSystemVariables.SelectedItem != null)
            {
                ((StiTreeViewItem)this.treeViewSystemVariables.SelectedItem).IsSelected = false;
            }

            foreach (StiTreeViewItem item in this.treeViewSystemVariables.Items)
            {
                string var = (string)item.Tag;
                if ("{" + var + "}" == text)
                {
                    item.IsSelected = true;
                    stiSystemTextType = StiSystemTextType.SystemVariables;
                    break;
                }
            }
            #endregion

            #region DataBand&DataColumn
            // BuildDataColumn reads the component's stored text rather than the edited text. When
            // it succeeds, or when the type resolved to SystemVariables or Totals, the expression
            // editor is left alone. Otherwise the edited text is copied into Editor as it stands.
            if (BuildDataColumn(systemText)) return;

            if (stiSystemTextType == StiSystemTextType.SystemVariables) return;
            if (stiSystemTextType == StiSystemTextType.Totals) return;
            #endregion

            this.Editor.Text = text;
        }

        /// <summary>
        /// Composes the summary call from the controls as prefix, name, If, Running, then arguments
        /// in parentheses, all wrapped in braces. With Sum, Page, condition and running checked,
        /// band DataBand1, column Orders.Price and condition "Orders.Price &gt; 0", the result is
        /// "{cSumIfRunning(DataBand1,Orders.Price,Orders.Price &gt; 0)}". Count never takes a
        /// column argument. With no function chosen, the result is an empty string.
        /// </summary>
        private string GetSummaryText()
        {
            string text = string.Empty;

            if (!string.IsNullOrEmpty(this.comboBoxSummaryFunction.Text))
            {
                string func = this.comboBoxSummaryFunction.Text;

                // The Report radio button adds no prefix, so only Page and Column are tested here.
                if (this.radioButtonPage.IsChecked.GetValueOrDefault())
                {
                    func = "c" + func;
                }
                else if (this.radioButtonColumn.IsChecked.GetValueOrDefault())
                {
                    func = "col" + func;
                }

                if (this.checkBoxCondition.IsChecked.GetValueOrDefault())
                {
                    func += "If";
                }

                if (this.checkBoxRunningTotal.IsChecked.GetValueOrDefault())
                {
                    func += "Running";
                }

                func += "(";

                if (this.comboBoxSummaryFunction.Text != "Count")
                {
                    bool isComma = false;

                    if (this.comboBoxDataBand.Text.Length > 0)
                    {
                        // The band name passes through CorrectName so that FillDataBandName can
                        // match it again on the way back.
                        func += StiNameValidator.CorrectName(this.comboBoxDataBand.Text, false);
                        isComma = true;
                    }

                    if (this.treeViewBoxDataColumn.Text.Length > 0)
                    {
                        // isComma inserts a separator only after an argument has already been
                        // written, so empty band or column fields leave no leading comma.
                        func += (isComma ? "," : string.Empty);
                        func += this.treeViewBoxDataColumn.Text;
                        isComma = true;
                    }

                    if (this.checkBoxCondition.IsChecked.GetValueOrDefault())
                    {
                        func += (isComma ? "," : string.Empty);
                        func += this.buttonEditCondition.Text;
                    }
                }
                else
                {
                    bool isComma = false;

                    if (this.comboBoxDataBand.Text.Length > 0)
                    {
                        func += StiNameValidator.CorrectName(this.comboBoxDataBand.Text, false);
                        isComma = true;
                    }

                    if (this.checkBoxCondition.IsChecked.GetValueOrDefault())
                    {
                        func += (isComma ? "," : string.Empty);
                        func += this.buttonEditCondition.Text;
                    }
                }

                func += ")";

                text = "{" + func + "}";
            }

            return text;
        }

        /// <summary>
        /// Runs only on the Expression page. If the worker is still busy, this request is dropped
        /// rather than queued, and the next text change will start the timer again. Any exception
        /// from starting the worker is ignored.
        /// </summary>
        private void RunExpressionChecker()
        {
            if (this.tabControl.SelectedItem != this.pageExpression) return;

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
        /// Editor holds the expression on the Expression page, while every other page, including
        /// Data Column and System Variables, reports EditorSummary's text.
        /// </summary>
        private string GetCurrentExpression()
        {
            return this.tabControl.SelectedItem != this.pageExpression
                ? this.EditorSummary.Text
                : this.Editor.Text;
        }

        #region Handlers
        /// <summary>
        /// Detaches itself so this setup runs once. Build runs before SelectionChanged is
        /// subscribed, so the page selections made while parsing do not lock or unlock panels. The
        /// handler is then invoked once by hand to apply the panel state for the starting page. An
        /// empty component text always starts on the Expression page, and "Sum" is preselected when
        /// parsing recognized no function.
        /// </summary>
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= this.This_Loaded;

            this.dropDownTreeView.MouseDoubleClick += this.DropDownTreeView_MouseDoubleClick;

            this.Build(this.report, this.systemText);

            this.dataBuilder.BuildTreeView(this.report, this.dropDownTreeView, string.Empty);
            if (string.IsNullOrEmpty(this.systemText.Text.Value))
            {
                this.tabControl.SelectedIndex = 0;
            }

            if (this.comboBoxSummaryFunction.Text.Length == 0)
            {
                this.comboBoxSummaryFunction.Text = "Sum";
            }

            this.tabControl.SelectionChanged += this.TabControl_SelectionChanged;
            this.TabControl_SelectionChanged(null, null);

            // Both the dictionary double-click and the designer's drag-complete subscriptions are
            // removed in This_Closed, so they must stay paired with it.
            this.designerControl.DictionaryPanelService.DoubleClick += this.DictionaryPanelService_DoubleClick;

            this.treeViewDataColumn.InitSelectionElementsOnRightButton();
            this.treeViewSystemVariables.InitSelectionElementsOnRightButton();
            this.dropDownTreeView.InitSelectionElementsOnRightButton();

            Stimulsoft.Report.Wpf.Designer.StiWpfDesignerDragDrop.DragDropComplete += this.WindowDragDrop_Complete;
        }

        /// <summary>
        /// Saves placement, detaches every external handler and editor drag handler, stops the
        /// checker timer and restores the designer panels captured by the constructor. It runs for
        /// OK, Cancel and Escape alike.
        /// </summary>
        private void This_Closed(object sender, EventArgs e)
        {
            StiWindowHelper.SaveStateWindow(this, new System.Drawing.Size(700, 550));

            this.designerControl.DictionaryPanelService.DoubleClick -= this.DictionaryPanelService_DoubleClick;

            Stimulsoft.Report.Wpf.Designer.StiWpfDesignerDragDrop.DragDropComplete -= this.WindowDragDrop_Complete;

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
        /// Escape closes without writing anything back, so ResDialogResult stays false.
        /// </summary>
        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void TimerRunExpressionChecker_Tick(object sender, EventArgs e)
        {
            if (this.tabControl.SelectedItem != this.pageExpression) return;

            this.timerRunExpressionChecker.Stop();
            this.RunExpressionChecker();
        }

        /// <summary>
        /// Checks the current expression synchronously on the UI thread, using aliases only when
        /// the report and its designer exist and have aliases enabled. The result is shown in a
        /// popup above the button, with an error icon and the parser's message, or an information
        /// icon and "OK!". StaysOpen false makes it close on the next click elsewhere, and the grid
        /// is not hit-testable so it never takes input.
        /// </summary>
        private void ButtonCheck_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            string expression = this.GetCurrentExpression();

            bool useAliases = this.report != null && this.report.Designer != null && this.report.Designer.UseAliases;

            this.lastCheckerException = StiParser.CheckExpression(expression, this.systemText, useAliases, null, null);

            bool error = this.lastCheckerException != null;

            var grid = new Grid
            {
                Margin = new Thickness(6),
                MinWidth = 120,
                IsHitTestVisible = false,
                ColumnDefinitions =
                {
                    new ColumnDefinition{ Width = new GridLength(48, GridUnitType.Pixel) },
                    new ColumnDefinition{ Width = new GridLength(1, GridUnitType.Star) },
                }
            };
            var panel = new StiPanel
            {
                Content = grid
            };

            var image = error
                ? StiControlsWpfImages.Actions.Error().ToImage()
                : StiControlsWpfImages.Actions.Information().ToImage();
            image.VerticalAlignment = VerticalAlignment.Center;
            image.HorizontalAlignment = HorizontalAlignment.Center;

            var text = new TextBlock
            {
                MaxWidth = 250,
                TextWrapping = TextWrapping.Wrap,
                VerticalAlignment = VerticalAlignment.Center,
                HorizontalAlignment = HorizontalAlignment.Left,
                Text = this.lastCheckerException != null
                    ? this.lastCheckerException.BaseMessage
                    : "OK!"
            };
            text.SetValue(Grid.ColumnProperty, 1);

            grid.Children.Add(image);
            grid.Children.Add(text);

            var popup = new System.Windows.Controls.Primitives.Popup()
            {
                AllowsTransparency = true,
                VerticalOffset = -6,
                PlacementTarget = this.buttonCheck,
                Placement = System.Windows.Controls.Primitives.PlacementMode.Top,
                StaysOpen = false,
                Child = panel
            };
            popup.IsOpen = true;
        }

        /// <summary>
        /// Runs on the worker thread using the snapshot made by RunExpressionChecker. Aliases are
        /// always off for this check, unlike the Check button.
        /// </summary>
        private void WorkerChecker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            this.lastCheckException = StiParser.CheckExpression(this.expressionToCheck, this.systemText, false, null, null);
        }

        /// <summary>
        /// The checked state is flipped here, then saved under Editor/WordWrap and applied to
        /// Editor; EditorSummary's wrapping is not changed.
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
        /// Double-clicking the first item of the drop-down tree clears the column, a data column
        /// node writes its path, and any other node leaves the text unchanged. The drop-down toggle
        /// is unchecked in every case.
        /// </summary>
        private void DropDownTreeView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var item = this.dropDownTreeView.SelectedItem as StiTreeViewItem;
            if (item != null && item == this.dropDownTreeView.Items[0])
                this.treeViewBoxDataColumn.Text = string.Empty;
            else if (item?.Tag is StiDataColumn)
                this.treeViewBoxDataColumn.Text = StiCloudDataBuilderEx.GetColumnPathFromNode(item, false);
            this.treeViewBoxDataColumnRun.IsChecked = false;
        }

        /// <summary>
        /// Makes the information box visible and, when the new item carries a variable name with a
        /// description, replaces its content with the bold name, a blank line and the description.
        /// When no description is returned, the previous content stays.
        /// </summary>
        private void TreeViewSystemVariables_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            this.groupBoxInformation.Visibility = Visibility.Visible;
            string varName = (e.NewValue as StiTreeViewItem)?.Tag as string;
            if (varName != null)
            {
                string info = StiSystemVariablesHelper.GetSystemVariableInfo(varName);
                if (info != null)
                {
                    this.information.Inlines.Clear();
                    this.information.Inlines.Add(new Bold(new Run(varName)));
                    this.information.Inlines.Add(new LineBreak());
                    this.information.Inlines.Add(new LineBreak());
                    this.information.Inlines.Add(new Run(info));
                }
            }
        }

        /// <summary>
        /// Writes the result according to the selected page. Summary stores the unpacked
        /// GetSummaryText result with type Totals. Data Column stores "{path}" for a data column
        /// node and an empty text otherwise. System Variables stores "{name}" only when the
        /// selected name is still a report system variable, though the type is set either way.
        /// Expression stores the unpacked Editor text. Afterwards it clears the designer's alias
        /// cache, stores the null-value text and redraws before closing through ResDialogResult.
        /// </summary>
        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            if (this.designerControl.Report != null)
            {
                this.designerControl.Report.IsModified = true;
            }

            //summary
            if (this.tabControl.SelectedIndex == 3)
            {
                this.systemText.Text = StiExpressionPacker.UnPackExpression(this.GetSummaryText(), this.systemText.Report.Designer, false);
                this.systemText.Type = StiSystemTextType.Totals;
            }
            //dataColumn
            else if (this.tabControl.SelectedIndex == 1)
            {
                string strText = string.Empty;
                if (this.treeViewDataColumn.SelectedItem != null)
                {
                    // A node whose text equals the localized "No" entry yields an empty text,
                    // which clears the component.
                    if (((StiTreeViewItem)this.treeViewDataColumn.SelectedItem).GetTextFromNode() == StiLocalization.Get("Report", "No"))
                        strText = string.Empty;
                    if (((StiTreeViewItem)this.treeViewDataColumn.SelectedItem).Tag is StiDataColumn)
                        strText = StiCloudDataBuilderEx.GetColumnPathFromNode(this.treeViewDataColumn.SelectedItem as StiTreeViewItem, false);
                }

                if (strText.Length == 0) this.systemText.Text = string.Empty;
                else this.systemText.Text = "{" + strText + "}";
                this.systemText.Type = StiSystemTextType.DataColumn;
            }
            //systemVariables  
            else if (this.tabControl.SelectedIndex == 2)
            {
                var systemVars = StiSystemVariablesHelper.GetSystemVariables(this.report);
                string propName = this.treeViewSystemVariables.SelectedItem != null
                    ? (((StiTreeViewItem)this.treeViewSystemVariables.SelectedItem).Tag as string)
                    : string.Empty;
                foreach (string var in systemVars)
                {
                    if (var == propName)
                    {
                        this.systemText.Text.Value = "{" + var + "}";
                        break;
                    }
                }
                this.systemText.Type = StiSystemTextType.SystemVariables;
            }
            //expression
            else if (this.tabControl.SelectedIndex == 0)
            {
                this.systemText.Text.Value = StiExpressionPacker.UnPackExpression(this.Editor.Text, this.systemText.Report.Designer, true);
                this.systemText.Type = StiSystemTextType.Expression;
            }

            // Cleared after any change of text, so cached alias lookups are rebuilt for the new
            // text.
            this.report.Designer.TextAliasesHash.Clear();

            this.systemText.NullValue = this.comboBoxShowInsteadNullValues.Text;

            this.designerControl.SimpleRedraw();
            this.ResDialogResult = true;
        }

        /// <summary>
        /// Closes without writing anything back; This_Closed still restores the designer panels.
        /// </summary>
        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Hides rather than closes this window, so its state survives and This_Closed does not run
        /// while the nested condition editor is open.
        /// </summary>
        private void ButtonEditConditionRun_Click(object sender, RoutedEventArgs e)
        {
            this.Hide();
            StiModalDialogLauncher.RunTextEditorWindow(this.designerControl, this.report, this.buttonEditCondition.Text, StiCodeEditorMode.EditorCode, null, this.ButtonEditCondition_WindowClosed, null, Visibility.Collapsed);
        }

        /// <summary>
        /// Copies the condition back only when the nested editor was confirmed, and shows this
        /// window again in either case.
        /// </summary>
        private void ButtonEditCondition_WindowClosed(object sender, EventArgs e)
        {
            var window = (StiTextEditorWindow)sender;
            if (window.ResDialogResult)
            {
                this.buttonEditCondition.Text = window.TextValue;
            }
            this.Show();
        }

        /// <summary>
        /// Double-clicking a column confirms the dialog with the current page. ButtonOK_Click
        /// ignores its arguments, so nulls are passed.
        /// </summary>
        private void TreeViewDataColumn_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ButtonOK_Click(null, null);
        }

        private void TreeViewSystemVariables_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ButtonOK_Click(null, null);
        }

        /// <summary>
        /// Handles dictionary double-clicks only on the Expression page and only when no earlier
        /// listener has handled the event; it marks the event handled so later listeners skip it.
        /// The generated text replaces any selection or is inserted at the caret, or appended when
        /// there is no caret position, and the caret ends up just after it. Example: "A + " with
        /// the caret at 4 and text "{Orders.Price}" becomes "A + {Orders.Price}" with the caret at
        /// 18.
        /// </summary>
        private void DictionaryPanelService_DoubleClick(object sender, StiDictionaryDoubleClickArgs e)
        {
            if (e.Handled) return;

            if (this.pageExpression.IsSelected)
            {
                e.Handled = true;

                string text = this.GetDragDropText(e.Node);
                if (string.IsNullOrEmpty(text))
                {
                    return;
                }

                if (this.Editor.SelectionLength == 0)
                {
                    if (this.Editor.SelectionStart == -1)
                    {
                        this.Editor.Text += text;
                        this.Editor.Select(this.Editor.Text.Length, 0);
                    }
                    else
                    {
                        int start = this.Editor.SelectionStart;
                        this.Editor.Text = this.Editor.Text.Insert(start, text);
                        this.Editor.Select(start + text.Length, 0);
                    }
                }
                else
                {
                    var oldText = this.Editor.Text.Remove(this.Editor.SelectionStart, this.Editor.SelectionLength);
                    int start = this.Editor.SelectionStart;
                    this.Editor.Text = oldText.Insert(start, text);
                    this.Editor.Select(start + text.Length, 0);
                }
            }
        }

        /// <summary>
        /// SelectionChanged is a bubbling routed event, so selection changes in combo boxes inside
        /// the pages also reach this handler. It only reads which page is selected, so repeated
        /// calls reapply the same state. Expression and Summary restore the internal state with the
        /// dictionary usable, and the other pages lock every designer panel.
        /// </summary>
        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.pageExpression.IsSelected || this.pageSummary.IsSelected)
            {
                this.designerControl.Unlock(this.internalWindowState, true);
            }
            else
            {
                this.designerControl.LockAll(true);
            }
        }

        #region DragDrop
        /// <summary>
        /// Removes the marker from the layer it was added to and clears the field, so the next
        /// SetIndexChar creates a fresh one.
        /// </summary>
        private void StringDragAnimationStop()
        {
            if (this.stringAdorner != null)
            {
                var layer = AdornerLayer.GetAdornerLayer(this.stringAdorner.AdornedElement);
                if (layer != null)
                {
                    layer.Remove(this.stringAdorner);
                }
                this.stringAdorner = null;
            }
        }

        /// <summary>
        /// Records the index and moves the marker to that character's rectangle. For -1 it uses the
        /// position after the last character, and for empty text the origin with zero height. The
        /// marker's height is fixed by the first call of a drag; later calls only move it.
        /// Subtracting 1 from X draws the line just left of the character edge.
        /// </summary>
        private void SetIndexChar(TextBox editor, int index)
        {
            this.indexChar = index;

            Rect charRect;
            if (index != -1)
            {
                charRect = editor.GetRectFromCharacterIndex(index);
            }
            else if (editor.Text.Length > 0)
            {
                charRect = editor.GetRectFromCharacterIndex(editor.Text.Length);
            }
            else
            {
                charRect = new Rect(0, 0, 0, 0);
            }

            if (this.stringAdorner == null)
                this.StringDragAnimationStarted(editor, charRect.Height);

            this.stringAdorner.SetOffsets(charRect.X - 1, charRect.Y);
        }

        /// <summary>
        /// The adorner is not hit-testable, so it never intercepts the drag events arriving at the
        /// editor underneath it.
        /// </summary>
        private void StringDragAnimationStarted(TextBox editor, double height)
        {
            this.stringAdorner = new StiStringAdorner(editor, height)
            {
                IsHitTestVisible = false
            };
            var layer = AdornerLayer.GetAdornerLayer(editor);

            layer.Add(this.stringAdorner);
        }

        /// <summary>
        /// Maps a dictionary node to expression text by its tag type. Functions get one comma per
        /// argument after the first, so three arguments give "Name(,,)". Formats become a Format
        /// call with an empty value. Resource hyperlinks are returned unchanged. Any text without a
        /// '{' has "IDENT" removed and is wrapped in braces, so an aggregate node gives "{Sum()}".
        /// Unknown tags give an empty string.
        /// </summary>
        private string GetDragDropText(StiTreeViewItem treeItem)
        {
            string text = null;

            if (treeItem.Tag is string)
            {
                text = treeItem.Tag.ToString();
            }

            if (treeItem.Tag is StiDataColumn)
            {
                text = "{" + StiCloudDataBuilderEx.GetColumnPathFromNode(treeItem, false) + "}";
            }

            if (treeItem.Tag is StiDataParameter)
            {
                text = StiCloudDataBuilderEx.GetParameterPathFromNode(treeItem);
            }

            if (treeItem.Tag is System.Reflection.PropertyInfo)
            {
                text = StiCloudDataBuilderEx.GetPropertyInfoPathFromNode(treeItem);
            }

            if (treeItem.Tag is StiAggregateFunctionService)
            {
                text = ((StiAggregateFunctionService)treeItem.Tag).ServiceName + "()";
            }

            if (treeItem.Tag is StiVariable)
            {
                text = StiVariable.GetExpressionString((StiVariable)treeItem.Tag);
            }

            if (treeItem.Tag is StiFunction)
            {
                var func = (StiFunction)treeItem.Tag;

                text = string.Format("{0}({1})", func.FunctionName, func.ArgumentNames == null || func.ArgumentNames.Length == 0 ? string.Empty : new string(',', func.ArgumentNames.Length - 1));
            }

            if (treeItem.Tag is StiFormatService)
            {
                text = "Format(\"" + ((StiFormatService)treeItem.Tag).NativeFormatString + "\", \"\")";
            }

            if (treeItem.Tag is StiResource)
            {
                text = StiHyperlinkProcessor.CreateResourceName(((StiResource)treeItem.Tag).Name);
            }

            if (string.IsNullOrEmpty(text)) return string.Empty;
            if (StiHyperlinkProcessor.IsResourceHyperlink(text)) return text;

            if (text.IndexOf("{") == -1)
                text = "{" + text.Replace("IDENT", "") + "}";

            return text;
        }

        /// <summary>
        /// Scans backwards from the end of the text left of the drop point and returns true when
        /// the nearest brace is '{', meaning the point is inside an open expression. "A + {Orders."
        /// gives true, "{A} + " gives false, and text without braces or empty text gives false.
        /// </summary>
        private bool CheckedLeftString(string str)
        {

            if (str.Length == 0)
            {
                return false;
            }

            var chars = str.ToCharArray();

            for (int a = chars.Length - 1; a >= 0; a--)
            {
                if (chars[a] == '}')
                {
                    return false;
                }

                if (chars[a] == '{')
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Forward counterpart of CheckedLeftString: returns true when the nearest brace to the
        /// right is '}'. Both must hold for the drop point to be inside braces, for example index 7
        /// in "{Orders.}" has "{Orders." on the left and "}" on the right.
        /// </summary>
        private bool CheckedRightString(string str)
        {

            if (str.Length == 0)
            {
                return false;
            }

            var chars = str.ToCharArray();

            for (int a = 0; a < chars.Length; a++)
            {
                if (chars[a] == '{')
                {
                    return false;
                }

                if (chars[a] == '}')
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Raised by the designer when any drag ends. It removes the marker and resets textDrag and
        /// the index to -99, so the next drop onto a text box requires a fresh drag-over.
        /// </summary>
        private void WindowDragDrop_Complete(object sender, EventArgs e)
        {
            this.StringDragAnimationStop();

            this.textDrag = null;
            this.indexChar = -99;
        }

        /// <summary>
        /// Always reports Move and marks the event handled so the editor's own drag logic does not
        /// run. For text boxes the index is looked up only when the pointer moved, and the marker
        /// is updated only when the index changed. For the code editor control only the position is
        /// recorded.
        /// </summary>
        private void Editor_PreviewDragOver(object sender, DragEventArgs e)
        {
            e.Effects = DragDropEffects.Move;
            e.Handled = true;

            if (sender is TextBox editor)
            {
                var pos = e.GetPosition(editor);
                if (pos != this.codeEditorOldCurrentPosition)
                {
                    this.codeEditorOldCurrentPosition = pos;
                    int index = editor.GetCharacterIndexFromPoint(pos, false);
                    if (index != this.indexChar)
                    {
                        this.SetIndexChar(editor, index);
                    }
                }
            }

            if (sender is Stimulsoft.Editor.Wpf.TextEditor viewEditor)
            {
                var pos = e.GetPosition(viewEditor);
                if (pos != this.codeEditorOldCurrentPosition)
                {
                    this.codeEditorOldCurrentPosition = pos;
                }
            }
        }

        /// <summary>
        /// Ignored unless the designer's drag/drop is active. For text boxes, -1 or the last index
        /// appends, 0 prepends, and any other index inserts at that character; inside an existing
        /// {...} the dragged text loses its braces to avoid nesting. Example: dropping "{Name}" at
        /// index 7 of "{Orders.}" gives "{Orders.Name}". For the code editor control the text is
        /// always appended, wherever the pointer is.
        /// </summary>
        internal void Editor_PreviewDrop(object sender, DragEventArgs e)
        {
            if (!Stimulsoft.Report.Wpf.Designer.StiWpfDesignerDragDrop.ActivateDragDrop) return;
            e.Handled = true;

            if (sender is TextBox textBox)
            {
                if (this.indexChar == -99)
                {
                    return;
                }

                this.textDrag = GetDragDropText(Stimulsoft.Report.Wpf.Designer.StiWpfDesignerDragDrop.DragDropNode);
                if (this.textDrag == null)
                {
                    return;
                }

                if (this.indexChar == -1 || this.indexChar == textBox.Text.Length - 1)
                {
                    textBox.Text += this.textDrag;
                }
                else if (this.indexChar == 0)
                {
                    textBox.Text = this.textDrag + textBox.Text;
                }
                else
                {
                    string str1 = textBox.Text.Substring(0, this.indexChar);
                    string str2 = textBox.Text.Substring(this.indexChar, textBox.Text.Length - this.indexChar);
                    bool leftExp = this.CheckedLeftString(str1);
                    bool rightExp = this.CheckedRightString(str2);
                    if (leftExp & rightExp)
                    {
                        string text = this.textDrag.Replace("{", string.Empty);
                        text = text.Replace("}", string.Empty);
                        textBox.Text = textBox.Text.Insert(this.indexChar, text);
                    }
                    else
                    {
                        textBox.Text = textBox.Text.Insert(this.indexChar, this.textDrag);
                    }
                }
            }

            if (sender is Stimulsoft.Editor.Wpf.TextEditor viewEditor)
            {
                this.textDrag = GetDragDropText(Stimulsoft.Report.Wpf.Designer.StiWpfDesignerDragDrop.DragDropNode);
                if (this.textDrag == null)
                {
                    return;
                }

                viewEditor.Text = viewEditor.Text + this.textDrag;
            }
        }
        #endregion

        /// <summary>
        /// Stops first so the timer acts as a one-shot, then rebuilds the summary text.
        /// </summary>
        private void TimerUpdate_Tick(object sender, EventArgs e)
        {
            this.timerUpdate.Stop();

            this.EditorSummary.Text = this.GetSummaryText();
        }

        /// <summary>
        /// GetSummaryText reads the combo box Text, which WPF has not yet updated when
        /// SelectionChanged fires. The 50 ms delay lets the rebuild see the new selection, whereas
        /// text and checkbox handlers rebuild immediately.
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
        /// The condition editors are enabled before the Lock check, so their state always follows
        /// the checkbox, even during construction.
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
        /// Remembers the text on entry so LostFocus can tell whether the user changed it.
        /// </summary>
        private void EditorSummary_GotFocus(object sender, RoutedEventArgs e)
        {
            this.lastCodeText = this.EditorSummary.Text;
        }

        /// <summary>
        /// Parses only changed text, so merely focusing and leaving EditorSummary does not reset
        /// the summary controls.
        /// </summary>
        private void EditorSummary_LostFocus(object sender, RoutedEventArgs e)
        {
            if (this.lastCodeText != this.EditorSummary.Text)
            {
                this.lastCodeText = this.EditorSummary.Text;
                this.ParseSummaryFunction(this.lastCodeText);
            }
        }
        #endregion Handlers
    }
}
