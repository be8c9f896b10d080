/*
 * Runs a modal style editor for a report. It works on clones of the report's styles and writes
 * them back only when OK is pressed. The styles live in two shared structures: a flat list, and a
 * dictionary keyed by collection name in which the empty key holds ungrouped styles. The tree view
 * mirrors them, with collection nodes first at the root and ungrouped style nodes after them.
 * Build redraws the whole tree through the current kind filter, search text and sort order, while
 * add, remove, move, rename and drag-drop edit the data and patch single nodes in place. While
 * open, the window locks the designer's panels and uses its property grid; closing releases both,
 * and recorded renames let OK repoint components to new style names.
 */
extern alias StiReportDesign;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using Stimulsoft.Base;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using ObtaFen.Images;
using ObtaFen.PropertyGrid;
using ObtaFen.Styles.DragDrop;
using Stimulsoft.Report;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Report.Maps;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using StiChartStyle = Stimulsoft.Report.StiChartStyle;
using StiTableStyle = Stimulsoft.Report.StiTableStyle;
using StiStyleBasedHelper = StiReportDesign::Stimulsoft.Report.Design.Styles.StiStyleBasedHelper;

namespace ObtaFen.Styles
{
    public sealed partial class StiCloudStyleDesignerWindow
        : StiWindow
    {
        #region Fields

        /// <summary>
        /// Icon for an expanded collection node; bitmapOpen1 is the icon shown while the node is
        /// collapsed, as CreateNodeGroup and the expand/collapse handlers choose.
        /// </summary>
        BitmapImage bitmapOpen;
        BitmapImage bitmapOpen1;

        /// <summary>
        /// Panel state returned by designerControl.Lock in the constructor and handed back to
        /// Unlock in This_Closed, so the designer returns to the layout it had before the window
        /// opened.
        /// </summary>
        private StiPanelsState windowState;

        /// <summary>
        /// While true, tree selection changes do not run UpdateState. Batch edits such as Build,
        /// RemoveStyle and ProcessStyleGet set it so the toolbar and property grid are refreshed
        /// once at the end rather than for every intermediate selection.
        /// </summary>
        private bool LockUpdateState = false;

        private StiDesignerControl designerControl;
        private StiReport report;
        /// <summary>
        /// Set by edits; CheckUndoRedo saves a designer undo step only while it is still false, and
        /// Cancel resets it.
        /// </summary>
        internal bool Changed = false;
        StiStylesDragDropAction dragDropAction;
        /// <summary>
        /// Every edited style in one flat list. The same objects also sit in the lists of
        /// HashStyles, so each addition or removal has to update both.
        /// </summary>
        internal List<StiBaseStyle> HashAllStyles { get; private set; } = new List<StiBaseStyle>();
        /// <summary>
        /// Styles keyed by collection name. The empty-string key holds styles with no collection
        /// and is expected to exist at all times, since many methods index it directly; every other
        /// key is shown as a group node at the root while it has visible styles.
        /// </summary>
        internal Dictionary<string, List<StiBaseStyle>> HashStyles { get; private set; } = new Dictionary<string, List<StiBaseStyle>>();
        /// <summary>
        /// Renames made in this session as old/new pairs. Chained renames are folded into one entry
        /// so that OK can repoint components from the name stored in the report to the final name.
        /// </summary>
        private List<StiStyleDesignerChangeName> hashChangeName = new List<StiStyleDesignerChangeName>();
        /// <summary>
        /// Names of styles referenced by report components, filled once on load; style nodes with
        /// such a name get a small round marker.
        /// </summary>
        private List<string> hashUsedStylesInReport = new List<string>();
        /// <summary>
        /// Collections whose node is expanded; CreateNodeGroup reads this list so the expansion
        /// survives a full rebuild.
        /// </summary>
        private List<string> hashExpandedCollections = new List<string>();
        /// <summary>
        /// Tag of the node that was selected before Build cleared the tree. Build reselects the
        /// first new node whose tag equals it and then resets it to null.
        /// </summary>
        object selectedNodeTag = null;
        /// <summary>
        /// sortType, showStyles and findText together decide what Build shows: the name sort order,
        /// a bit mask of the style kinds shown, and a search string where null means no search.
        /// </summary>
        StiDictionarySortOrder sortType = StiDictionarySortOrder.None;
        StiStyleType showStyles = StiStyleType.All;
        private string findText = null;

        private bool showGetStylesButton;

        /// <summary>
        /// Set only through ResDialogResult, whose setter also closes the window.
        /// </summary>
        private bool resDialogResult = false;

        /// <summary>
        /// These are exact types compared with GetType() ==. A style whose type derives from one of
        /// them matches none of them and is treated as a custom style.
        /// </summary>
        private System.Type chartStyleType = typeof(StiChartStyle);
        private System.Type crossTabStyleType = typeof(StiCrossTabStyle);
        private System.Type dialogStyleType = typeof(StiDialogStyle);
        private System.Type indicatorStyleType = typeof(StiIndicatorStyle);
        private System.Type progressStyleType = typeof(StiProgressStyle);
        private System.Type gaugeStyleType = typeof(StiGaugeStyle);
        private System.Type mapStyleType = typeof(StiMapStyle);
        private System.Type componentStyleType = typeof(StiStyle);
        private System.Type tableStyleType = typeof(StiTableStyle);

        /// <summary>
        /// Inline rename in progress, if any; Escape ends it through Collect instead of closing the
        /// window.
        /// </summary>
        internal StiEditableStyleNodeAction EditableAction { get; set; }

        #endregion

        #region Properties

        /// <summary>
        /// Shows or collapses the toolbar button that turns selected components into styles.
        /// </summary>
        public bool ShowGetStylesButton
        {
            get
            {
                return showGetStylesButton;
            }
            set
            {
                showGetStylesButton = value;
                this.buttonStyleGet.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Setting this stores the result and closes the window at once, so it has to be the last
        /// step of a handler such as ButtonOK_Click.
        /// </summary>
        public bool ResDialogResult
        {
            get
            {
                return resDialogResult;
            }
            set
            {
                resDialogResult = value;
                this.Close();
            }
        }

        /// <summary>
        /// Manual placement is allowed only with no sort, showStyles equal to All, and no search.
        /// Only then does the order of the nodes under a parent equal the order of the backing
        /// list, which the index arithmetic in AddStyle and the move methods depends on.
        /// </summary>
        public bool AllowMoveStyles => sortType == StiDictionarySortOrder.None && showStyles == StiStyleType.All && findText == null;

        /// <summary>
        /// Gets value indicating that specified styles collection contains styles allowed for showing.
        /// </summary>
        bool ContainsComponentStyles => HashAllStyles.FirstOrDefault(x => x.GetType() == componentStyleType) != null;
        /// <summary>
        /// Gets value indicating that specified styles collection contains styles allowed for showing.
        /// </summary>
        bool ContainsChartStyles => HashAllStyles.FirstOrDefault(x => x.GetType() == chartStyleType) != null;
        /// <summary>
        /// Gets value indicating that specified styles collection contains styles allowed for showing.
        /// </summary>
        bool ContainsGaugeStyles => HashAllStyles.FirstOrDefault(x => x.GetType() == gaugeStyleType) != null;
        /// <summary>
        /// Gets value indicating that specified styles collection contains styles allowed for showing.
        /// </summary>
        bool ContainsMapStyles => HashAllStyles.FirstOrDefault(x => x.GetType() == mapStyleType) != null;
        /// <summary>
        /// Gets value indicating that specified styles collection contains styles allowed for showing.
        /// </summary>
        bool ContainsCrossTabStyles => HashAllStyles.FirstOrDefault(x => x.GetType() == crossTabStyleType) != null;
        /// <summary>
        /// Gets value indicating that specified styles collection contains styles allowed for showing.
        /// </summary>
        bool ContainsTableStyles => HashAllStyles.FirstOrDefault(x => x.GetType() == tableStyleType) != null;
        /// <summary>
        /// Gets value indicating that specified styles collection contains styles allowed for showing.
        /// </summary>
        bool ContainsDialogStyles => HashAllStyles.FirstOrDefault(x => x.GetType() == dialogStyleType) != null;
        /// <summary>
        /// Gets value indicating that specified styles collection contains styles allowed for showing.
        /// </summary>
        bool ContainsIndicatorStyles => HashAllStyles.FirstOrDefault(x => x.GetType() == indicatorStyleType) != null;
        /// <summary>
        /// Gets value indicating that specified styles collection contains styles allowed for showing.
        /// </summary>
        bool ContainsProgressStyles => HashAllStyles.FirstOrDefault(x => x.GetType() == progressStyleType) != null;
        /// <summary>
        /// Gets value indicating that specified styles collection contains styles allowed for showing.
        /// </summary>
        bool ContainsCustomStyles => HashAllStyles.FirstOrDefault(x => x.GetType() != dialogStyleType &&
                                                                       x.GetType() != componentStyleType &&
                                                                       x.GetType() != chartStyleType &&
                                                                       x.GetType() != gaugeStyleType &&
                                                                       x.GetType() != mapStyleType &&
                                                                       x.GetType() != crossTabStyleType &&
                                                                       x.GetType() != tableStyleType &&
                                                                       x.GetType() != indicatorStyleType &&
                                                                       x.GetType() != progressStyleType &&
                                                                       x.GetType() != dialogStyleType) != null;
        #endregion

        /// <summary>
        /// Sets up menus, icons and custom add buttons and locks the designer panels. The tree
        /// itself is filled in This_Loaded; GetStyleItem sizes its previews from the tree's
        /// ActualWidth, which WPF only sets after layout.
        /// </summary>
        public StiCloudStyleDesignerWindow(StiDesignerControl designerControl)
        {
            InitializeComponent();

            // In the XAML designer there is no designer control to work with, so everything past
            // component setup is skipped.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.HelpUrl = "user-manual/report_internals_appearance_style_designer.htm";
            this.Name = StiWindowHelper.GetName(this);

            #region Init fields
            this.designerControl = designerControl;
            this.report = designerControl.Report;
            #endregion

            StiSettings.Load();
            // Restores the sort order that This_Closed saved. The third argument is the default
            // that is returned when nothing is stored.
            sortType = (StiDictionarySortOrder)StiSettings.GetInt("StiStyleDesigner", "Sort", 2, false);
            StiTreeViewHelper.InitSelectionElementsOnRightButton(this.treeViewStyles);

            #region Init Menus
            this.buttonSettings.ContextMenu = null;
            this.settingsContextMenu.Placement = PlacementMode.Bottom;
            this.settingsContextMenu.PlacementTarget = this.buttonSettings;
            // Checks the sort menu entry that matches the restored order; a value outside these
            // three cases leaves every entry unchecked.
            switch (sortType)
            {
                case StiDictionarySortOrder.Asc:
                    this.miSortAsc.IsChecked = true;
                    break;

                case StiDictionarySortOrder.Desc:
                    this.miSortDesc.IsChecked = true;
                    break;

                case StiDictionarySortOrder.None:
                    this.miSortNone.IsChecked = true;
                    break;
            }
            // Mirrors each bit of showStyles into its filter menu entry. This runs before the
            // Checked/Unchecked handlers are attached further down, so these assignments cannot
            // trigger Build on a window that has no styles yet.
            this.miShowComponentStyle.IsChecked = (showStyles & StiStyleType.Component) == StiStyleType.Component;
            this.miShowCrossTabStyle.IsChecked = (showStyles & StiStyleType.CrossTab) == StiStyleType.CrossTab;
            this.miShowTableStyle.IsChecked = (showStyles & StiStyleType.Table) == StiStyleType.Table;
            this.miShowChartStyle.IsChecked = (showStyles & StiStyleType.Chart) == StiStyleType.Chart;
            this.miShowGaugeStyle.IsChecked = (showStyles & StiStyleType.Gauge) == StiStyleType.Gauge;
            this.miShowMapStyle.IsChecked = (showStyles & StiStyleType.Map) == StiStyleType.Map;
            this.miShowIndicatorStyle.IsChecked = (showStyles & StiStyleType.Indicator) == StiStyleType.Indicator;
            this.miShowProgressStyle.IsChecked = (showStyles & StiStyleType.Progress) == StiStyleType.Progress;
            this.miShowDialogStyle.IsChecked = (showStyles & StiStyleType.Dialog) == StiStyleType.Dialog;

            this.buttonClearFind.Content = StiDesignerWpfImages.Actions.CancelSearch().ToDesignerImage();
            this.buttonSettings.Content = Panels.StiCloudDictionaryPanelService.GetSettingsContent();

            this.miShowComponentStyle.Icon = StiDesignerWpfImages.Styles.Style().ToDesignerImage();
            this.miShowChartStyle.Icon = StiDesignerWpfImages.Styles.StyleChart().ToDesignerImage();
            this.miShowGaugeStyle.Icon = StiDesignerWpfImages.Styles.StyleGauge().ToDesignerImage();
            this.miShowMapStyle.Icon = StiDesignerWpfImages.Styles.StyleMap().ToDesignerImage();
            this.miShowCrossTabStyle.Icon = StiDesignerWpfImages.Styles.StyleCrossTab().ToDesignerImage();
            this.miShowTableStyle.Icon = StiDesignerWpfImages.Toolbox16.GetByName("StiTable").ToDesignerImage();
            this.miShowDialogStyle.Icon = StiDesignerWpfImages.Styles.StyleDialog().ToDesignerImage();
            this.miShowIndicatorStyle.Icon = StiDesignerWpfImages.Styles.StyleIndicator().ToDesignerImage();
            this.miShowProgressStyle.Icon = StiDesignerWpfImages.Styles.StyleProgress().ToDesignerImage();
            this.miSortAsc.Icon = StiDesignerWpfImages.Actions.SortAZ().ToDesignerImage();
            this.miSortDesc.Icon = StiDesignerWpfImages.Actions.SortZA().ToDesignerImage();

            StiDesignerWpfImages.InitImage(imageStyleAdd, StiDesignerWpfImages.Styles.StyleAdd(), false);
            this.biStyleOpen.Icon = StiDesignerWpfImages.Actions.Open().ToDesignerImage();
            this.biStyleSave.Icon = StiDesignerWpfImages.Actions.Save().ToDesignerImage();
            this.buttonStylesCreate.Icon = StiDesignerWpfImages.Styles.StylesCreate().ToDesignerImage();
            this.buttonRemove.Content = StiDesignerWpfImages.Actions.Delete().ToDesignerImage();
            this.buttonStyleGet.Content = StiDesignerWpfImages.Styles.StyleGet().ToDesignerImage();

            this.biComponentStyle.Icon = StiDesignerWpfImages.Styles.Style().ToDesignerImage();
            this.biChartStyle.Icon = StiDesignerWpfImages.Styles.StyleChart().ToDesignerImage();
            this.biGaugeStyle.Icon = StiDesignerWpfImages.Styles.StyleGauge().ToDesignerImage();
            this.biMapStyle.Icon = StiDesignerWpfImages.Styles.StyleMap().ToDesignerImage();
            this.biCrossTabStyle.Icon = StiDesignerWpfImages.Styles.StyleCrossTab().ToDesignerImage();
            this.biTableStyle.Icon = StiDesignerWpfImages.Styles.StyleTable().ToDesignerImage();
            this.biIndicatorStyle.Icon = StiDesignerWpfImages.Styles.StyleIndicator().ToDesignerImage();
            this.biProgressStyle.Icon = StiDesignerWpfImages.Styles.StyleProgress().ToDesignerImage();
            this.biDialogStyle.Icon = StiDesignerWpfImages.Styles.StyleDialog().ToDesignerImage();

            this.miAddStyle.Icon = StiDesignerWpfImages.Styles.StyleAdd().ToDesignerImage();
            this.miComponentStyle.Icon = StiDesignerWpfImages.Styles.Style().ToDesignerImage();
            this.miChartStyle.Icon = StiDesignerWpfImages.Styles.StyleChart().ToDesignerImage();
            this.miGaugeStyle.Icon = StiDesignerWpfImages.Styles.StyleGauge().ToDesignerImage();
            this.miMapStyle.Icon = StiDesignerWpfImages.Styles.StyleMap().ToDesignerImage();
            this.miCrossTabStyle.Icon = StiDesignerWpfImages.Styles.StyleCrossTab().ToDesignerImage();
            this.miTableStyle.Icon = StiDesignerWpfImages.Styles.StyleTable().ToDesignerImage();
            this.miDialogStyle.Icon = StiDesignerWpfImages.Styles.StyleDialog().ToDesignerImage();
            this.miIndicatorStyle.Icon = StiDesignerWpfImages.Styles.StyleIndicator().ToDesignerImage();
            this.miProgressStyle.Icon = StiDesignerWpfImages.Styles.StyleProgress().ToDesignerImage();
            this.miRemove.Icon = StiDesignerWpfImages.Actions.Delete().ToDesignerImage();
            this.miStyleDuplicate.Icon = StiDesignerWpfImages.Styles.StyleDuplicate().ToDesignerImage();
            this.miStyleCut.Icon = StiDesignerWpfImages.Actions.Cut().ToDesignerImage();
            this.miStyleCopy.Icon = StiDesignerWpfImages.Actions.Copy().ToDesignerImage();
            this.miStylePaste.Icon = StiDesignerWpfImages.Actions.Paste().ToDesignerImage();
            this.miStylesCreate.Icon = StiDesignerWpfImages.Styles.StylesCreate().ToDesignerImage();

            // The get-styles button starts disabled and is enabled as soon as one component other
            // than a page is found selected in the report.
            this.buttonStyleGet.IsEnabled = false;
            var comps = this.report.GetComponents();
            foreach (StiComponent comp in comps)
            {
                if ((!(comp is StiPage)) && comp.IsSelected)
                {
                    this.buttonStyleGet.IsEnabled = true;
                    break;
                }
            }
            #endregion

            // Locks the designer panels and keeps the returned state for This_Closed. It also
            // marks the designer's property grid as not the main one while this window shows
            // styles in it; This_Closed sets it back.
            this.windowState = this.designerControl.Lock(false, true, StiLockPanelsState.Properties, StiLockSelectedPanel.Properties);
            this.designerControl.PropertiesPanelService.propertyGridShell.IsMainPropertyGrid = false;

            #region Init icons
            bitmapOpen = StiDesignerWpfImages.Actions.BigOpen().ToDesignerBitmapImage();
            bitmapOpen1 = StiDesignerWpfImages.Actions.BigOpen1().ToDesignerBitmapImage();
            #endregion

            Localize();

            #region Handlers
            // Each filter entry drives one bit of showStyles through its handler, on check and on
            // uncheck alike.
            this.miShowComponentStyle.Checked += OnShowComponentStyleCheckedChanged;
            this.miShowComponentStyle.Unchecked += OnShowComponentStyleCheckedChanged;
            this.miShowChartStyle.Checked += OnShowChartStyleCheckedChanged;
            this.miShowChartStyle.Unchecked += OnShowChartStyleCheckedChanged;
            this.miShowGaugeStyle.Checked += OnShowGaugeStyleCheckedChanged;
            this.miShowGaugeStyle.Unchecked += OnShowGaugeStyleCheckedChanged;
            this.miShowMapStyle.Checked += OnShowMapStyleCheckedChanged;
            this.miShowMapStyle.Unchecked += OnShowMapStyleCheckedChanged;
            this.miShowCrossTabStyle.Checked += OnShowCrossTabStyleCheckedChanged;
            this.miShowCrossTabStyle.Unchecked += OnShowCrossTabStyleCheckedChanged;
            this.miShowTableStyle.Checked += OnShowTableStyleCheckedChanged;
            this.miShowTableStyle.Unchecked += OnShowTableStyleCheckedChanged;
            this.miShowDialogStyle.Checked += OnShowDialogStyleCheckedChanged;
            this.miShowDialogStyle.Unchecked += OnShowDialogStyleCheckedChanged;
            this.miShowCustomStyle.Checked += OnShowCustomStyleCheckedChanged;
            this.miShowCustomStyle.Unchecked += OnShowCustomStyleCheckedChanged;
            this.miShowIndicatorStyle.Checked += OnShowIndicatorStyleCheckedChanged;
            this.miShowIndicatorStyle.Unchecked += OnShowIndicatorStyleCheckedChanged;
            this.miShowProgressStyle.Checked += OnShowProgressStyleCheckedChanged;
            this.miShowProgressStyle.Unchecked += OnShowProgressStyleCheckedChanged;
            #endregion

            #region Custom Style Button
            // Lets StiOptions subscribers add buttons for their own style types. Each button
            // yields two menu items: one with the 32-pixel icon in the add menu, and one with the
            // 16-pixel icon in the context menu. Both keep the style type in Tag for
            // ProcessNewCustomStyle.
            var opened = new StiStyleDesignerOpeningEventArgs();
            StiOptions.Designer.StyleDesigner.InvokeOpening(this, opened);
            if (opened.CustomAddButtons != null && opened.CustomAddButtons.Count > 0)
            {
                foreach (StiCustomStyleButtonInfo sb in opened.CustomAddButtons)
                {
                    Image img16 = null;
                    Image img32 = null;
                    // An icon given as an Image is used as it is, and a BitmapImage is wrapped in
                    // a fixed-size Image. Any other value leaves that icon empty.
                    if (sb.IconWpf16 != null)
                    {
                            if (sb.IconWpf16 is Image)
                                img16 = (Image)sb.IconWpf16;
                            else if (sb.IconWpf16 is BitmapImage)
                            {
                                BitmapImage bm = (BitmapImage)sb.IconWpf16;
                                img16 = new Image()
                                {
                                    Width = 16,
                                    Height = 16,
                                    Source = bm,
                                    Stretch = Stretch.None
                                };
                            }
                    }
                    if(sb.IconWpf32 != null)
                    {
                        if(sb.IconWpf32 is Image)
                            img32 = (Image)sb.IconWpf32;
                        else if(sb.IconWpf32 is BitmapImage)
                        {
                            BitmapImage bm32 = (BitmapImage)sb.IconWpf32;
                            img32 = new Image()
                            {
                                Width = 32,
                                Height = 32,
                                Source = bm32,
                                Stretch = Stretch.None
                            };
                        }
                    }

                    StiMenuItem menuItem = new StiMenuItem()
                    {
                        Icon = img32,
                        Header = sb.Text,
                        Tag = sb.StyleType
                    };
                    StiMenuItem buttonAdd = menuItem;
                    buttonAdd.Click += OnNewCustomStyleClick;
                    this.menuStyleItemAdd.Items.Add(buttonAdd);

                    StiMenuItem menuItem1 = new StiMenuItem()
                    {
                        Icon = img16,
                        Header = sb.Text,
                        Tag = sb.StyleType
                    };
                    StiMenuItem buttonAdd1 = menuItem1;
                    buttonAdd1.Click += OnMiCustomButtonClick;
                    this.miAddStyle.Items.Add(buttonAdd1);
                }
            }
            #endregion
        }

        #region Methods
        /// <summary>
        /// Fills captions from the localization tables. '&amp;' accelerator markers and trailing
        /// ':' characters are stripped where the control shows the text on its own.
        /// </summary>
        public void Localize()
        {
            this.Title = StiLocalization.Get("FormStyleDesigner", "title");

            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
            this.labelActions.Text = StiLocalization.Get("FormDictionaryDesigner", "Actions").Replace(":", "");

            this.biStyleSave.Header = StiLocalization.Get("MainMenu", "menuFileSaveAs");
            this.biStyleOpen.Header = StiLocalization.Get("Buttons", "Open") + "...";
            this.buttonStylesCreate.Header = StiLocalization.Get("FormStyleDesigner", "CreateStyleCollection") + "...";

            this.miStylesCreate.Header = StiLocalization.Get("FormStyleDesigner", "CreateStyleCollection");

            this.labelStyleAdd.Text = StiLocalization.Get("Buttons", "Add").Replace(":", "");
            this.miAddStyle.Header = StiLocalization.Get("Buttons", "Add");
            this.menuStyleAdd.ToolTip = StiLocalization.Get("FormStyleDesigner", "Add").Replace("&", string.Empty);

            this.buttonRemove.ToolTip = StiLocalization.Get("Buttons", "Remove");
            this.buttonStyleGet.ToolTip = StiHint.CreateHint(StiLocalization.Get("FormStyleDesigner", "GetStyle"));

            this.miStyleDuplicate.Header = StiLocalization.Get("FormStyleDesigner", "Duplicate").Replace("&", string.Empty);
            this.miStyleCopy.Header = StiLocalization.Get("MainMenu", "menuEditCopy").Replace("&", string.Empty);
            this.miStyleCut.Header = StiLocalization.Get("MainMenu", "menuEditCut").Replace("&", string.Empty);
            this.miStylePaste.Header = StiLocalization.Get("MainMenu", "menuEditPaste").Replace("&", string.Empty);

            this.biComponentStyle.Header = StiLocalization.Get("Components", "StiComponent");
            this.biCrossTabStyle.Header = StiLocalization.Get("Components", "StiCrossTab");
            this.biTableStyle.Header = StiLocalization.Get("Components", "StiTable");
            this.biChartStyle.Header = StiLocalization.Get("Components", "StiChart");
            this.biGaugeStyle.Header = StiLocalization.Get("Components", "StiGauge");
            this.biMapStyle.Header = StiLocalization.Get("Components", "StiMap");
            this.biIndicatorStyle.Header = StiLocalization.Get("Components", "StiIndicator");
            this.biProgressStyle.Header = StiLocalization.Get("Components", "StiProgress");
            this.biDialogStyle.Header = StiLocalization.Get("PropertyCategory", "ControlCategory");

            this.miComponentStyle.Header = StiLocalization.Get("Components", "StiComponent");
            this.miCrossTabStyle.Header = StiLocalization.Get("Components", "StiCrossTab");
            this.miTableStyle.Header = StiLocalization.Get("Components", "StiTable");
            this.miChartStyle.Header = StiLocalization.Get("Components", "StiChart");
            this.miGaugeStyle.Header = StiLocalization.Get("Components", "StiGauge");
            this.miMapStyle.Header = StiLocalization.Get("Components", "StiMap");
            this.miIndicatorStyle.Header = StiLocalization.Get("Components", "StiIndicator");
            this.miProgressStyle.Header = StiLocalization.Get("Components", "StiProgress");
            this.miDialogStyle.Header = StiLocalization.Get("PropertyCategory", "ControlCategory");

            this.miRemove.Header = StiLocalization.Get("Buttons", "Remove");

            this.miHeaderSort.Header = StiLocalization.Get("PropertyMain", "Sort");
            this.miSortAsc.Header = StiLocalization.Get("FormBand", "Ascending");
            this.miSortDesc.Header = StiLocalization.Get("FormBand", "Descending");
            this.miSortNone.Header = StiLocalization.Get("FormBand", "NoSort");

            this.miHeaderFilter.Header = StiLocalization.Get("PropertyMain", "Filter");
            this.miShowComponentStyle.Header = StiLocalization.Get("Components", "StiComponent");
            this.miShowCrossTabStyle.Header = StiLocalization.Get("Components", "StiCrossTab");
            this.miShowTableStyle.Header = StiLocalization.Get("Components", "StiTable");
            this.miShowChartStyle.Header = StiLocalization.Get("Components", "StiChart");
            this.miShowGaugeStyle.Header = StiLocalization.Get("Components", "StiGauge");
            this.miShowMapStyle.Header = StiLocalization.Get("Components", "StiMap");
            this.miShowDialogStyle.Header = StiLocalization.Get("PropertyCategory", "ControlCategory");
            this.miShowIndicatorStyle.Header = StiLocalization.Get("Components", "StiIndicator");
            this.miShowProgressStyle.Header = StiLocalization.Get("Components", "StiProgress");
            this.miShowCustomStyle.Header = StiLocalization.Get("FormColorBoxPopup", "Custom");

            this.labelSearch.Text = StiLocalization.Get("Editor", "Search").Replace(":", "");
        }

        /// <summary>
        /// Refreshes a node after its data changed. A group node takes its label from its Tag,
        /// while a style node gets a freshly drawn preview in place of the first child of its
        /// header. It depends on the header layout built by CreateNodeGroup and the CreateNodeStyle
        /// methods; a null node is ignored.
        /// </summary>
        private void UpdateNodeContent(StiTreeViewItem node)
        {
            if (node == null) return;
            if (node.Tag is string)
            {
                var content = node.Header as Grid;
                var panel = content.Children[0] as StackPanel;
                var textBlock = panel.Children[1] as TextBlock;
                textBlock.Text = (string)node.Tag;
            }
            else
            {
                StiBaseStyle baseStyle = (StiBaseStyle)node.Tag;
                var content = (Grid)node.Header;
                content.Children.RemoveAt(0);
                // Ungrouped styles use offset 0 and grouped ones offset 48, matching
                // CreateNodeStyleWithoutCollName and CreateNodeStyle, so the redrawn preview has
                // the width the node was created with.
                if (string.IsNullOrEmpty(baseStyle.CollectionName))
                {
                    Image image = GetStyleItem(baseStyle, 0);
                    image.Margin = new Thickness(0, 4, 0, 4);
                    content.Children.Insert(0, image);
                }
                else
                {
                    Image image = GetStyleItem(baseStyle, 48);
                    image.Margin = new Thickness(0, 4, 0, 4);
                    content.Children.Insert(0, image);
                }
            }
        }

        /// <summary>
        /// Gets theme preview image.
        /// </summary>
        private Image GetStyleItem(StiBaseStyle baseStyle, double offset)
        {
            // The preview width follows the tree width, less the node offset and 24 more units; a
            // 300-wide tree with offset 48 gives 228. The result has to be positive, because the
            // Bitmap constructor rejects zero or negative sizes.
            var width = (int)(treeViewStyles.ActualWidth - offset - 24);
            var height = 44;
            int widthDpi;
            int heightDpi;

            // With a non-default scale, the bitmap is drawn at twice the pixel size and shrunk
            // back with Stretch.Uniform to the same logical size; for example, 456x88 pixels are
            // shown in 228x44.
            if (StiScale.Id != 0)
            {
                widthDpi = (int)(width * 2);
                heightDpi = (int)(height * 2);
            }
            else
            {
                widthDpi = (int)(width);
                heightDpi = (int)(height);
            }

            using (var bmp = new System.Drawing.Bitmap(widthDpi, heightDpi))
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmp))
            {
                // StiBaseStyle.DrawStyle paints the style sample into the bitmap, and the bitmap
                // becomes the Source of a WPF Image. IsHitTestVisible is false so that clicks
                // reach the tree item underneath.
                StiBaseStyle.DrawStyle(g, new System.Drawing.Rectangle(0, 0, widthDpi, heightDpi), baseStyle, System.Windows.Forms.DrawItemState.None, true, true);
                var image = ConvertImageToWpfImage(bmp);
                image.IsHitTestVisible = false;
                image.Width = width;
                image.Height = height;
                image.Stretch = StiScale.Id == 0 ? Stretch.None : Stretch.Uniform;

                return image;
            }
        }

        /// <summary>
        /// Converts drawing image to the wpf image.
        /// </summary>
        private Image ConvertImageToWpfImage(System.Drawing.Bitmap bmp)
        {
            // GetStyleItem always creates its bitmap, so the null branch is not reached from this
            // class.
            if (bmp == null) return null;

            return new Image
            {
                Source = Stimulsoft.Controls.Wpf.Helpers.StiWpfControlsImageHelper.GetWpfBitmapImageFromImage(bmp)
            };
        }

        /// <summary>
        /// Saves one undo step in the designer before the first change; later calls do nothing
        /// because Changed is already set.
        /// </summary>
        private void CheckUndoRedo()
        {
            if (!this.Changed)
            {
                this.Changed = true;
                if (this.designerControl != null) this.designerControl.UndoRedoSave(StiLocalization.Get("FormStyleDesigner", "title"));
            }
        }

        /// <summary>
        /// Returns the collection a new style joins: the selected group's name, or the selected
        /// style's collection. It returns the empty string (ungrouped) when nothing is selected or
        /// the selected style has no collection.
        /// </summary>
        private string GetCurrentSelectedGroup()
        {
            var node = this.treeViewStyles.SelectedItem as StiTreeViewItem;
            if (node != null)
            {
                if (node.Tag is string)
                    return (string)node.Tag;
                string groupName = ((StiBaseStyle)node.Tag).CollectionName;
                if (!string.IsNullOrEmpty(groupName))
                    return groupName;
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns the first free name of the form Collection1, Collection2 and so on. The check is
        /// against the HashStyles keys, so it is case-sensitive.
        /// </summary>
        private string GenerateNewCollectionName()
        {
            var i = 1;
            while (true)
            {
                var name = "Collection" + i;
                if (!this.HashStyles.ContainsKey(name)) return name;
                i++;
            }
        }

        /// <summary>
        /// Appends 1, 2 and so on to baseName until no style has that exact name; with Style1 and
        /// Style2 taken, 'Style' gives Style3.
        /// </summary>
        private string GenerateNewStyleName(string baseName)
        {
            var i = 1;
            while (true)
            {
                var name = baseName + i;
                var style = this.HashAllStyles.FirstOrDefault(x => x.Name == name);
                if (style == null) return name;
                i++;
            }
        }

        /// <summary>
        /// Adds a style to both HashAllStyles and HashStyles and inserts its node without a full
        /// rebuild. A non-null styleType first asks StiStyleBasedHelper for style info; if there is
        /// some, the user builds the style in a dialog whose result replaces the passed object, and
        /// cancelling adds nothing. The name is always regenerated from baseName, which defaults to
        /// the localized word for style.
        /// </summary>
        private void AddStyle(StiBaseStyle style, Type styleType, string baseName = null)
        {
            if (baseName == null)
                baseName = StiLocalization.Get("FormStyleDesigner", "Style");
            
            if (styleType != null)
            {
                var styleInfo = StiStyleBasedHelper.GetInfo(styleType, false);
                if (styleInfo != null)
                {
                    var window = new StiCreateStyleBasedWindow(styleInfo) {Owner = this};

                    if (window.ShowDialog() == true)
                        style = window.ResultStyle;
                    else
                        return;
                }
            }

            style.Name = GenerateNewStyleName(baseName);
            var group = GetCurrentSelectedGroup();
            this.HashAllStyles.Add(style);

            var type = style.GetType();

            // If the new style's kind is hidden, its filter entry is checked. That fires the
            // Checked handler, which sets the bit in showStyles and, because the style is already
            // in HashAllStyles, runs Build. Build reselects the node selected before, so the
            // selection read below still points at the same place.
            if (type == chartStyleType)
            {
                if ((this.showStyles & StiStyleType.Chart) == 0) this.miShowChartStyle.IsChecked = true;
            }
            else if (type == crossTabStyleType)
            {
                if ((this.showStyles & StiStyleType.CrossTab) == 0) this.miShowCrossTabStyle.IsChecked = true;
            }
            else if (type == dialogStyleType)
            {
                if ((this.showStyles & StiStyleType.Dialog) == 0) this.miShowDialogStyle.IsChecked = true;
            }
            else if (type == gaugeStyleType)
            {
                if ((this.showStyles & StiStyleType.Gauge) == 0) this.miShowGaugeStyle.IsChecked = true;
            }
            else if (type == mapStyleType)
            {
                if ((this.showStyles & StiStyleType.Map) == 0) this.miShowMapStyle.IsChecked = true;
            }
            else if (type == componentStyleType)
            {
                if ((this.showStyles & StiStyleType.Component) == 0) this.miShowComponentStyle.IsChecked = true;
            }
            else if (type == tableStyleType)
            {
                if ((this.showStyles & StiStyleType.Table) == 0) this.miShowTableStyle.IsChecked = true;
            }
            else if (type == indicatorStyleType)
            {
                if ((this.showStyles & StiStyleType.Indicator) == 0) this.miShowIndicatorStyle.IsChecked = true;
            }
            else if (type == progressStyleType)
            {
                if ((this.showStyles & StiStyleType.Progress) == 0) this.miShowProgressStyle.IsChecked = true;
            }
            else
            {
                if ((this.showStyles & StiStyleType.Custom) == 0) this.miShowCustomStyle.IsChecked = true;
            }


            // With no sort, filter or search, the style goes right after the selected style, or at
            // the end of the selected group. Otherwise it is simply appended to its group's list,
            // because the visible order no longer matches the list.
            if (this.AllowMoveStyles)
            {
                style.CollectionName = group;

                var node = this.treeViewStyles.SelectedItem as StiTreeViewItem;
                if (node == null || node.Tag is string)
                {
                    this.HashStyles[group].Add(style);
                }
                else
                {
                    var rd = (StiBaseStyle)node.Tag;
                    if (string.IsNullOrEmpty(rd.CollectionName))
                    {
                        // Root index minus the group nodes ahead of the ungrouped styles gives the
                        // selected style's list position, and adding one places the new style
                        // after it. With two collections (HashStyles.Count 3) and the selected
                        // node at root index 4, this gives 4 - 2 + 1 = 3.
                        var index = this.treeViewStyles.Items.IndexOf(node) - (this.HashStyles.Count - 1) + 1;
                        this.HashStyles[string.Empty].Insert(index, style);
                    }
                    else
                    {
                        // Inside a group, node order equals list order here, so the new style goes
                        // one past the selected node.
                        StiTreeViewItem parentNode = (StiTreeViewItem)node.Parent;
                        var index = parentNode.Items.IndexOf(node) + 1;
                        this.HashStyles[group].Insert(index, style);
                    }
                }
            }
            else
            {
                style.CollectionName = group;
                this.HashStyles[group].Add(style);
            }
            

            // The node position comes from the filtered, sorted view. When the search text hides
            // the new style, the style stays in the data, gets no node, and the method returns
            // here.
            var filteredList = FilterStyles(this.HashStyles[group]);
            var index2 = filteredList.IndexOf(style);
            if (index2 == -1) return;
            // Ungrouped styles follow the group nodes at the root, so their view index is shifted
            // by the number of group nodes actually present.
            if (group == string.Empty)
                index2 += GetViewFolderItems();
            StiTreeViewItem node2 = group == string.Empty ? CreateNodeStyleWithoutCollName(style) : CreateNodeStyle(style);

            ItemsControl collectionNode;
            if (group != string.Empty)
                collectionNode = FindGroupNode(group);
            else
                collectionNode = this.treeViewStyles;

            collectionNode.Items.Insert(index2, node2);
            node2.BringIntoView();
            node2.IsSelected = true;

            // The custom filter entry is visible only while some style of a type outside the nine
            // known kinds exists.
            this.miShowCustomStyle.Visibility = ContainsCustomStyles ? Visibility.Visible : Visibility.Collapsed;

            this.Changed = true;
        }

        /// <summary>
        /// Gets number of view items created for the first view folder.
        /// </summary>
        private int GetViewFolderItems()
        {
            var count = 0;
            // Group nodes always come before style nodes at the root, so counting stops at the
            // first node whose Tag is not a string.
            foreach (StiTreeViewItem item in this.treeViewStyles.Items)
            {
                if (!(item.Tag is string))
                    break;
                else
                    count++;
            }
            return count;
        }

        /// <summary>
        /// Syncs the property grid and commands with the selection. A selected style is shown in
        /// the grid and enables every command; a selected group enables only removal; no selection
        /// clears the grid and disables everything.
        /// </summary>
        private void UpdateState()
        {
            var node = this.treeViewStyles.SelectedItem as StiTreeViewItem;
            if (node == null)
            {
                this.designerControl.PropertiesPanelService.propertyGridShell.SelectedObject = null;
                this.miRemove.IsEnabled = false;
                this.buttonRemove.IsEnabled = false;
                this.miStyleDuplicate.IsEnabled = false; 
                this.miStyleCut.IsEnabled = false; 
                this.miStyleCopy.IsEnabled = false; 
                this.miStylePaste.IsEnabled = false;
            }
            else
            {
                if (node.Tag is StiBaseStyle)
                {
                    this.designerControl.PropertiesPanelService.propertyGridShell.SelectedObject = node.Tag;
                    this.buttonRemove.IsEnabled = true;
                    this.miRemove.IsEnabled = true;
                    this.miStyleDuplicate.IsEnabled = true;
                    this.miStyleCut.IsEnabled = true;
                    this.miStyleCopy.IsEnabled = true;
                    this.miStylePaste.IsEnabled = true;
                }
                else
                {
                    this.designerControl.PropertiesPanelService.propertyGridShell.SelectedObject = null;
                    this.miRemove.IsEnabled = true;
                    this.buttonRemove.IsEnabled = true;
                    this.miStyleDuplicate.IsEnabled = false;
                    this.miStyleCut.IsEnabled = false;
                    this.miStyleCopy.IsEnabled = false;
                    this.miStylePaste.IsEnabled = false;
                }
            }
        }            

        /// <summary>
        /// Moves the selection to the next sibling, or to the previous one when the node is last. A
        /// node alone in its group passes the selection to the group node, while a lone root node
        /// keeps it. Callers run this before detaching the node, while its index is still known.
        /// </summary>
        private void SelectNext(StiTreeViewItem node)
        {
            if (node.Parent is StiTreeView)
            {
                if (this.treeViewStyles.Items.Count > 1)
                {
                    var index = this.treeViewStyles.Items.IndexOf(node);
                    if (index + 1 <= this.treeViewStyles.Items.Count - 1)
                        index++;
                    else if (index > 0)
                        index--;
                    ((StiTreeViewItem)this.treeViewStyles.Items[index]).IsSelected = true;
                }
            }
            else
            {
                var node1 = (StiTreeViewItem)node.Parent;
                if (node1.Items.Count > 1)
                {
                    var index = node1.Items.IndexOf(node);
                    if (index + 1 <= node1.Items.Count - 1)
                        index++;
                    else if (index > 0)
                        index--;

                    ((StiTreeViewItem)node1.Items[index]).IsSelected = true;
                }
                else
                {
                    node1.IsSelected = true;
                }
            }
        }

        /// <summary>
        /// Deletes the selected style from both collections and from the tree, and drops its
        /// collection when that was the last style. LockUpdateState keeps the selection changes
        /// made by SelectNext from refreshing the state midway; UpdateState runs once at the end.
        /// </summary>
        private void RemoveStyle()
        {
            var node = this.treeViewStyles.SelectedItem as StiTreeViewItem;
            if (node == null || !(node.Tag is StiBaseStyle)) return;

            LockUpdateState = true;

            var rd = (StiBaseStyle)node.Tag;

            this.HashAllStyles.Remove(rd);
            if (string.IsNullOrEmpty(rd.CollectionName))
                this.HashStyles[string.Empty].Remove(rd);
            else
                this.HashStyles[rd.CollectionName].Remove(rd);

            #region Remove node
            // The parent is read first because removing the node from its items clears its logical
            // parent.
            var parentNode = node.Parent as StiTreeViewItem;
            SelectNext(node);
            if (node.Parent is StiTreeView)
            {
                this.treeViewStyles.Items.Remove(node);
            }
            else
            {
                parentNode.Items.Remove(node);
            }

            // An emptied collection disappears: the selection moves off its group node, then the
            // node and its dictionary key are removed.
            if (!string.IsNullOrEmpty(rd.CollectionName) && this.HashStyles[rd.CollectionName].Count == 0)
            {
                SelectNext(parentNode);
                this.treeViewStyles.Items.Remove(parentNode);
                this.HashStyles.Remove(rd.CollectionName);
            }
            #endregion

            LockUpdateState = false;
            this.Changed = true;
            
            this.miShowCustomStyle.Visibility = ContainsCustomStyles ? Visibility.Visible : Visibility.Collapsed;

            UpdateState();

        }

        /// <summary>
        /// Deletes the selected collection node, every style whose CollectionName equals its key,
        /// and then the key itself. Selection is moved first, with state refreshes locked as in
        /// RemoveStyle.
        /// </summary>
        private void RemoveStyleCollection()
        {
            var node = this.treeViewStyles.SelectedItem as StiTreeViewItem;
            if (node == null) return;
            if (!(node.Tag is string)) return;

            LockUpdateState = true;

            string rd = (string) node.Tag;

            SelectNext(node);
            this.treeViewStyles.Items.Remove(node);

            // The index advances only when nothing was removed, because RemoveAt shifts the later
            // items down one place.
            var i = 0;
            while (i < this.HashAllStyles.Count)
            {
                if (this.HashAllStyles[i].CollectionName == rd)
                {
                    this.HashAllStyles.RemoveAt(i);
                }
                else
                {
                    i++;
                }
            }
            this.HashStyles.Remove((string)node.Tag);
            
            LockUpdateState = false;
            this.Changed = true;

            this.miShowCustomStyle.Visibility = ContainsCustomStyles ? Visibility.Visible : Visibility.Collapsed;

            UpdateState();
        }

        /// <summary>
        /// Sets the given bits; for example, AddType(Chart, Map) yields Chart | Map.
        /// </summary>
        private static StiStyleType AddType(StiStyleType type, StiStyleType value)
        {
            return type | value;
        }

        /// <summary>
        /// Clears the given bits and keeps the rest; removing Chart from Chart | Map leaves Map.
        /// </summary>
        private static StiStyleType RemoveType(StiStyleType type, StiStyleType value)
        {
            return type & ~value;

        }

        /// <summary>
        /// Builds the editing copies. Each report style is cloned, so report.Styles stays untouched
        /// until OK. Clones go into HashAllStyles and into the list for their collection; the empty
        /// key is created first to hold ungrouped styles.
        /// </summary>
        private void PrepareStyles()
        {
            this.HashStyles.Clear();
            var noCollStyles = new List<StiBaseStyle>();
            this.HashStyles.Add(string.Empty, noCollStyles);

            foreach (StiBaseStyle style in this.report.Styles)
            {
                StiBaseStyle st = (StiBaseStyle)style.Clone();
                this.HashAllStyles.Add(st);
                if (string.IsNullOrEmpty(st.CollectionName))
                {
                    noCollStyles.Add(st);
                }
                else
                {
                    List<StiBaseStyle> hashStylesByGroup;
                    this.HashStyles.TryGetValue(st.CollectionName, out hashStylesByGroup);
                    if (hashStylesByGroup == null)
                    {
                        hashStylesByGroup = new List<StiBaseStyle>();
                        this.HashStyles.Add(st.CollectionName, hashStylesByGroup);
                    }
                    hashStylesByGroup.Add(st);
                }
            }
        }

        /// <summary>
        /// Collects each style name that a component references: condition styles, cross-tab, gauge
        /// and chart style names, ComponentStyle, and the odd/even styles of IStiOddEvenStyles
        /// components. Each name is added once.
        /// </summary>
        private void FillUsedStylesInReport()
        {
            this.hashUsedStylesInReport.Clear();
            StiComponentsCollection comp = this.report.GetComponents();
            foreach (StiComponent comps in comp)
            {
                foreach (var cond in comps.Conditions)
                {
                    var c = cond as StiCondition;
                    if (c != null && !string.IsNullOrEmpty(c.Style))
                    {
                        // Condition style values that both start and end with '##' are skipped; a
                        // value with '##' at only one end is still recorded.
                        if ((!c.Style.StartsWith("##")) || (!c.Style.EndsWith("##")))
                        {
                            if (!this.hashUsedStylesInReport.Contains(c.Style))
                            {
                                this.hashUsedStylesInReport.Add(c.Style);
                            }
                        }
                    }
                }

                if (comps is StiCrossTab)
                {
                    var crossTab = (StiCrossTab)comps;
                    if (!string.IsNullOrEmpty(crossTab.CrossTabStyle) && !this.hashUsedStylesInReport.Contains(crossTab.CrossTabStyle))
                        this.hashUsedStylesInReport.Add(crossTab.CrossTabStyle);
                }

                if (comps is StiGauge)
                {
                    var gauge = (StiGauge)comps;
                    if (!string.IsNullOrEmpty(gauge.CustomStyleName) && !this.hashUsedStylesInReport.Contains(gauge.CustomStyleName))
                        this.hashUsedStylesInReport.Add(gauge.CustomStyleName);
                }

                if (comps is StiChart)
                {
                    var chart = (StiChart)comps;
                    if (!string.IsNullOrEmpty(chart.CustomStyleName) && !this.hashUsedStylesInReport.Contains(chart.CustomStyleName))
                        this.hashUsedStylesInReport.Add(chart.CustomStyleName);
                }

                if (!string.IsNullOrEmpty(comps.ComponentStyle) && !this.hashUsedStylesInReport.Contains(comps.ComponentStyle))
                    this.hashUsedStylesInReport.Add(comps.ComponentStyle);

                var compWithOddEven = (comps as IStiOddEvenStyles);
                if (compWithOddEven != null)
                {
                    if (!string.IsNullOrEmpty(compWithOddEven.OddStyle) && !this.hashUsedStylesInReport.Contains(compWithOddEven.OddStyle))
                        this.hashUsedStylesInReport.Add(compWithOddEven.OddStyle);

                    if (!string.IsNullOrEmpty(compWithOddEven.EvenStyle) && !this.hashUsedStylesInReport.Contains(compWithOddEven.EvenStyle))
                        this.hashUsedStylesInReport.Add(compWithOddEven.EvenStyle);
                }
            }
        }

        /// <summary>
        /// Gets value indicating that it is allowed to show the style.
        /// </summary>
        private bool AllowShowingStyle(StiBaseStyle style)
        {
            // The exact runtime type decides the kind, and each kind is shown only when its bit is
            // set. Every type outside the nine listed ones counts as Custom.
            var type = style.GetType();

            if (type == tableStyleType)
                return (showStyles & StiStyleType.Table) == StiStyleType.Table;

            if (type == chartStyleType)
                return (showStyles & StiStyleType.Chart) == StiStyleType.Chart;

            if (type == crossTabStyleType)
                return (showStyles & StiStyleType.CrossTab) == StiStyleType.CrossTab;

            if (type == dialogStyleType)
                return (showStyles & StiStyleType.Dialog) == StiStyleType.Dialog;

            if (type == gaugeStyleType)
                return (showStyles & StiStyleType.Gauge) == StiStyleType.Gauge;

            if (type == mapStyleType)
                return (showStyles & StiStyleType.Map) == StiStyleType.Map;

            if (type == indicatorStyleType)
                return (showStyles & StiStyleType.Indicator) == StiStyleType.Indicator;

            if (type == progressStyleType)
                return (showStyles & StiStyleType.Progress) == StiStyleType.Progress;

            if (type == componentStyleType)
                return (showStyles & StiStyleType.Component) == StiStyleType.Component;

            return (showStyles & StiStyleType.Custom) == StiStyleType.Custom;
        }

        /// <summary>
        /// Applies the kind filter, then the search as a case-insensitive substring match on the
        /// name, then the name sort. With no sort the list order is kept, which the manual move
        /// methods rely on.
        /// </summary>
        private List<StiBaseStyle> FilterStyles(List<StiBaseStyle> list)
        {
            var query = list.Where(x => AllowShowingStyle(x));

            if (this.findText != null)
            {
                var lowerFindText = this.findText.ToLowerInvariant();
                query = query.Where(x => x.Name.ToLowerInvariant().Contains(lowerFindText));
            }

            switch (this.sortType)
            {
                case StiDictionarySortOrder.Asc:
                    return query.OrderBy(x => x.Name).ToList();

                case StiDictionarySortOrder.Desc:
                    return query.OrderByDescending(x => x.Name).ToList();

                default:
                    return query.ToList();
            }
        }

        /// <summary>
        /// Collection names for the group nodes, without the empty key. With no sort they come in
        /// the dictionary's enumeration order.
        /// </summary>
        private List<string> GetSortCategories()
        {
            var list = HashStyles.Keys.ToList();
            list.Remove(string.Empty);

            switch (this.sortType)
            {
                case StiDictionarySortOrder.Asc:
                    return list.OrderBy(x => x).ToList();

                case StiDictionarySortOrder.Desc:
                    return list.OrderByDescending(x => x).ToList();

                default:
                    return list;
            }
        }

        /// <summary>
        /// Creates style node.
        /// </summary>
        /// <param name="style">Style.</param>
        /// <returns>New style node.</returns>
        private StiTreeViewItem CreateNodeStyle(StiBaseStyle style)
        {
            // Grouped styles get the narrower preview, offset 48, matching UpdateNodeContent.
            Image img = GetStyleItem(style, 48);
            img.Margin = new Thickness(0, 4, 0, 4);

            Grid grid = new Grid();
            grid.Children.Add(img);

            // A style named by some report component gets a blue dot at the right edge of its
            // preview. Hit testing is off so that clicks reach the item.
            if (hashUsedStylesInReport.Contains(style.Name))
            {
                Ellipse border = new Ellipse
                {
                    Width = 12,
                    Height = 12,
                    HorizontalAlignment = HorizontalAlignment.Right,
                    VerticalAlignment = VerticalAlignment.Center,
                    Margin = new Thickness(0, 0, 12, 0),
                    Stroke = System.Windows.Media.Brushes.White,
                    StrokeThickness = 2,
                    IsHitTestVisible = false,
                    Fill = new SolidColorBrush(System.Windows.Media.Color.FromRgb(34, 118, 213))
                };
                grid.Children.Add(border);
            }

            return new StiTreeViewItem { Header = grid, Tag = style };
        }

        /// <summary>
        /// Creates style node without collection name.
        /// </summary>
        /// <param name="style">Style.</param>
        /// <returns>New style node.</returns>
        private StiTreeViewItem CreateNodeStyleWithoutCollName(StiBaseStyle style)
        {
            // Same as CreateNodeStyle, but with a full-width preview and no expander column, for
            // styles shown directly at the root.
            Image img = GetStyleItem(style, 0);
            img.Margin = new Thickness(0, 4, 0, 4);

            Grid grid = new Grid();
            grid.Children.Add(img);

            if (hashUsedStylesInReport.Contains(style.Name))
            {
                Ellipse border = new Ellipse
                {
                    Width = 12,
                    Height = 12,
                    HorizontalAlignment = HorizontalAlignment.Right,
                    VerticalAlignment = VerticalAlignment.Center,
                    Margin = new Thickness(0, 0, 12, 0),
                    Stroke = System.Windows.Media.Brushes.White,
                    StrokeThickness = 2,
                    IsHitTestVisible = false,
                    Fill = new SolidColorBrush(System.Windows.Media.Color.FromRgb(34, 118, 213))
                };
                grid.Children.Add(border);
            }

            return new StiTreeViewItem { HideColumnExpander = true, Header = grid, Tag = style };
        }

        /// <summary>
        /// Builds a group node whose Tag is the collection name. The header is a Grid holding a
        /// StackPanel with an icon and then a label; other methods index into this layout. While a
        /// search is active the label adds the count of matching styles, for example 'Collection1
        /// (3)'. The expansion state and icon come from hashExpandedCollections, and the handlers
        /// attached here keep that list current.
        /// </summary>
        private StiTreeViewItem CreateNodeGroup(string key, List<StiBaseStyle> filteredList)
        {
            var styleCount = filteredList == null ? 0 : filteredList.Count;
            var text = this.findText == null ? key : string.Format("{0} ({1})", key, styleCount);

            bool expanded = hashExpandedCollections.Contains(key);

            Image image = new Image
            {
                Width = 32,
                Height = 32,
                Margin = new Thickness(0, 2, 0, 2),
                Stretch = StiScale.Id == 0 ? Stretch.None : Stretch.Uniform,
                Source = expanded ? this.bitmapOpen : this.bitmapOpen1
            };

            var label = new TextBlock
            {
                VerticalAlignment = VerticalAlignment.Center,
                Margin = new Thickness(4, 0, 1, 0),
                Text = text
            };

            StackPanel panel = new StackPanel
            {
                IsHitTestVisible = false,
                Orientation = Orientation.Horizontal
            };
            panel.Children.Add(image);
            panel.Children.Add(label);

            Grid grid = new Grid();
            grid.Children.Add(panel);

            var node = new StiTreeViewItem
            {
                IsExpanded = expanded,
                Header = grid,
                Tag = key
            };

            node.Expanded += OnNodeCategoryExpanded;
            node.Collapsed += OnNodeCategoryCollapsed;

            return node;
        }

        /// <summary>
        /// Rebuilds the whole tree. Group nodes come first in category order, each only if it has
        /// visible styles, followed by ungrouped styles at the root. The previous selection is
        /// found again by tag equality, and LockUpdateState keeps the many selection changes from
        /// running UpdateState before the single call at the end.
        /// </summary>
        private void Build()
        {
            LockUpdateState = true;
            if (this.treeViewStyles.SelectedItem != null)
            {
                this.selectedNodeTag = ((StiTreeViewItem)this.treeViewStyles.SelectedItem).Tag;
            }
            this.treeViewStyles.Items.Clear();
            List<string> list = GetSortCategories();
            if (list.Count > 0)
            {
                foreach (string key in list)
                {
                    var filteredList = FilterStyles(this.HashStyles[key]);
                    // Empty or fully filtered collections get no node, so the number of group
                    // nodes can be lower than HashStyles.Count - 1.
                    if (filteredList.Count > 0)
                    {
                        var node = CreateNodeGroup((string) key, filteredList);
                        this.treeViewStyles.Items.Add(node);

                        // A group node can be reselected as well, because its tag is the
                        // collection name.
                        if (selectedNodeTag != null && selectedNodeTag.Equals(key))
                        {
                            selectedNodeTag = null;
                            node.IsSelected = true;
                        }

                        foreach (StiBaseStyle style in filteredList)
                        {
                            var child = CreateNodeStyle(style);
                            node.Items.Add(child);
                            if (selectedNodeTag != null && selectedNodeTag.Equals(style))
                            {
                                selectedNodeTag = null;
                                child.IsSelected = true;
                            }
                        }
                    }
                }
            }

            // Ungrouped styles are appended after all group nodes, in filtered order.
            var noCollSt = FilterStyles(this.HashStyles[string.Empty]);
            if (noCollSt.Count > 0)
            {
                foreach (StiBaseStyle style in noCollSt)
                {
                    var child = CreateNodeStyleWithoutCollName(style);
                    this.treeViewStyles.Items.Add(child);
                    if (selectedNodeTag != null && selectedNodeTag.Equals(style))
                    {
                        selectedNodeTag = null;
                        child.IsSelected = true;
                    }
                }
            }
            this.miShowCustomStyle.Visibility = ContainsCustomStyles ? Visibility.Visible : Visibility.Collapsed;
            LockUpdateState = false;
            selectedNodeTag = null;
            UpdateState();
        }

        /// <summary>
        /// Looks up a group node by name, ignoring case. Returns null when the collection has no
        /// node, for instance when all its styles are filtered out.
        /// </summary>
        private StiTreeViewItem FindGroupNode(string key)
        {
            var keyLower = key.ToLowerInvariant();
            foreach (StiTreeViewItem node in this.treeViewStyles.Items)
            {
                if ((node.Tag is string) && ((string) node.Tag).ToLowerInvariant() == keyLower)
                    return node;
            }
            return null;
        }

        /// <summary>
        /// Inserts an expanded node for a collection among the existing group nodes, in category
        /// order; the key has to be in HashStyles already. Setting IsExpanded after CreateNodeGroup
        /// fires the Expanded handler, which records the collection and switches its icon.
        /// </summary>
        private StiTreeViewItem CreateNewGroupNode(string key, List<StiBaseStyle> filteredList = null)
        {
            List<string> list = GetSortCategories();

            // The index counts the group nodes shown at the top of the root that sort before the
            // key; groups hidden by the filter or search have no node and take no place.
            var index = 0;
            // For example, with categories [A, C, D], nodes for A and D, and key C: A sorts before
            // C and D does not, so the new node goes to index 1.
            while (index < GetViewFolderItems() &&
                list.IndexOf((string)((StiTreeViewItem)this.treeViewStyles.Items[index]).Tag) < list.IndexOf(key))
                index++;

            var node = CreateNodeGroup(key, filteredList);
            node.IsExpanded = true;
            this.treeViewStyles.Items.Insert(index, node);
            return node;
        }
        #endregion

        #region Methods.DragDrop

        /// <summary>
        /// Moves a dragged style to a drop target. A null target or an ungrouped style makes it
        /// ungrouped; a group node appends it to that group; a grouped style places it before or
        /// after that style, depending on isUp. The style leaves its old list first.
        /// </summary>
        internal void ProcessDropStyleTo(StiTreeViewItem dragNode, StiTreeViewItem dropTo, bool isUp)
        {
            var rd = (StiBaseStyle)dragNode.Tag;

            #region Remove
            if (string.IsNullOrEmpty(rd.CollectionName))
            {
                HashStyles[string.Empty].Remove(rd);
            }
            else
            {
                var list1 = HashStyles[rd.CollectionName];
                list1.Remove(rd);

                if (list1.Count == 0)
                {
                    // A collection left empty loses its node and key, unless the drop target is
                    // that same group node, which takes the style straight back.
                    if (!(dropTo.Tag is string && (string)dropTo.Tag == rd.CollectionName))
                    {
                        var collectionNode = FindGroupNode(rd.CollectionName);
                        this.treeViewStyles.Items.Remove(collectionNode);
                        HashStyles.Remove(rd.CollectionName);
                    }
                }
            }
            #endregion

            // The collection name is cleared here and set again below when the target is inside a
            // group.
            rd.CollectionName = string.Empty;

            if (dropTo == null || (dropTo.Tag is StiBaseStyle && string.IsNullOrEmpty(((StiBaseStyle)dropTo.Tag).CollectionName)))
            {
                var list = HashStyles[string.Empty];
                if (dropTo != null)
                {
                    // With isUp false the style goes after the target; a target at list index 1
                    // gives index 2.
                    var index = list.IndexOf((StiBaseStyle)dropTo.Tag);
                    if (!isUp)
                        index++;

                    list.Insert(index, rd);
                }
                else
                {
                    list.Add(rd);
                }

                // The root position is the list position plus the number of named collections,
                // which are taken to sit as group nodes before the ungrouped styles. List index 2
                // with two collections gives root index 4.
                var index2 = list.IndexOf(rd) + (HashStyles.Count - 1);

                var node3 = CreateNodeStyleWithoutCollName(rd);
                this.treeViewStyles.Items.Insert(index2, node3);
                node3.IsSelected = true;
                node3.BringIntoView();
            }
            else if (dropTo.Tag is string)
            {
                var group = (string)dropTo.Tag;
                var list = HashStyles[group];
                list.Add(rd);
                // Appending to the list also puts the node last among the group's children, as
                // long as the group's nodes mirror its list.
                var index = list.IndexOf(rd);

                rd.CollectionName = group;

                var groupNode = FindGroupNode(group);

                var node3 = CreateNodeStyle(rd);
                groupNode.Items.Insert(index, node3);
                node3.IsSelected = true;
                node3.BringIntoView();
            }
            else
            {
                // With isUp false the style is inserted after the target, so index 3 becomes 4.
                // The same index is used for the list and for the group's children.
                var rdDrop = (StiBaseStyle)dropTo.Tag;
                var group = rdDrop.CollectionName;
                var list = HashStyles[group];
                var index = list.IndexOf(rdDrop);
                if (!isUp)
                    index++;

                rd.CollectionName = group;

                list.Insert(index, rd);

                var node3 = CreateNodeStyle(rd);
                var groupNode = FindGroupNode(group);
                groupNode.Items.Insert(index, node3);
                node3.IsSelected = true;
                node3.BringIntoView();
            }

            #region UpdateState
            UpdateState();
            #endregion
        }

        /// <summary>
        /// Renames a collection after an inline edit. It does nothing if the name is already a key
        /// (the check is case-sensitive). Otherwise it relabels the node, moves the list to the new
        /// key, updates CollectionName on every style in it, and reinserts the node at its sorted
        /// category position.
        /// </summary>
        internal void InvokeRenameGroup(StiTreeViewItem node, string newName)
        {
            if (this.HashStyles.ContainsKey(newName)) return;

            Grid grid = (Grid)node.Header;
            Panel panel = (Panel)grid.Children[0];
            TextBlock label = (TextBlock)panel.Children[1];
            label.Text = newName;

            #region Update list
            string oldName = (string)node.Tag;

            var list = this.HashStyles[oldName];
            this.HashStyles.Remove(oldName);
            node.Tag = newName;
            this.HashStyles.Add(newName, list);

            #endregion

            #region Update Node
            this.treeViewStyles.Items.Remove(node);
            foreach (var style in list)
            {
                style.CollectionName = newName;
            }

            var categories = GetSortCategories();
            // The category position equals the root index only when every collection has a node,
            // since all group nodes come before the ungrouped styles.
            var index = categories.IndexOf(newName);
            this.treeViewStyles.Items.Insert(index, node);
            node.IsSelected = true;
            node.BringIntoView();
            #endregion

            this.Changed = true;
        }

        /// <summary>
        /// Renames a style after an inline edit, unless another style already has that name
        /// (compared without case). The node is removed, rebuilt with the new name and put back at
        /// the style's filtered position, because sorting by name can move it.
        /// </summary>
        internal void InvokeRenameStyle(StiTreeViewItem node, string newName)
        {
            if (this.HashAllStyles.FirstOrDefault(x => x.Name.ToLowerInvariant() == newName.ToLowerInvariant()) != null) return;

            #region Update Data
            var style = (StiBaseStyle)node.Tag;
            var parentNode = (ItemsControl)node.Parent;

            parentNode.Items.Remove(node);

            var oldName = style.Name;
            style.Name = newName;

            // Chained renames become one entry: if A was renamed to B, renaming B to C turns the
            // entry into A to C. OK then maps components from the name in the report straight to
            // the current one.
            var changeItem = this.hashChangeName.FirstOrDefault(x => x.NewName == oldName);
            if (changeItem != null)
                changeItem.NewName = newName;
            else
                this.hashChangeName.Add(new StiStyleDesignerChangeName(oldName, newName));

            #endregion

            #region Update Node
            var list = FilterStyles(HashStyles[style.CollectionName]);
            var index = list.IndexOf(style);

            StiTreeViewItem node3 = null;
            if (string.IsNullOrEmpty(style.CollectionName))
            {
                // Ungrouped styles come after the group nodes, counted here as HashStyles.Count -
                // 1.
                index += (this.HashStyles.Count - 1);
                node3 = CreateNodeStyleWithoutCollName(style);
            }
            else
            {
                node3 = CreateNodeStyle(style);
            }
            parentNode.Items.Insert(index, node3);
            node3.IsSelected = true;
            node3.BringIntoView();

            #endregion

            this.Changed = true;
        }
        #endregion

        #region Methods.CommandHandlers
        /// <summary>
        /// Starts inline editing of the selected node's name. The returned action is kept so that
        /// Escape can end it.
        /// </summary>
        private void ProcessRenameNode()
        {
            var node = this.treeViewStyles.SelectedItem as StiTreeViewItem;
            if (node == null) return;

            this.EditableAction = StiEditableStyleNodeAction.Run(this, node);
        }

        /// <summary>
        /// Swaps the selected style with the one above it, in both the tree and its list. It runs
        /// only while AllowMoveStyles holds, so node positions equal list positions. At the root
        /// the group nodes are subtracted first: with two collections, a style at root index 3 is
        /// list index 1 and moves to list index 0, root index 2.
        /// </summary>
        private void ProcessMoveUp()
        {
            if (!this.AllowMoveStyles) return;

            var node = this.treeViewStyles.SelectedItem as StiTreeViewItem;
            if (node == null || !(node.Tag is StiBaseStyle)) return;

            var rd = (StiBaseStyle)node.Tag;

            if (node.Parent is StiTreeView)
            {
                var offset = this.HashStyles.Count - 1;
                var index = this.treeViewStyles.Items.IndexOf(node) - offset;
                // The first style in its list cannot move up; for a root style this also keeps it
                // from passing the group nodes.
                if (index == 0) return;

                this.treeViewStyles.Items.Remove(node);
                this.treeViewStyles.Items.Insert(index - 1 + offset, node);

                var list = this.HashStyles[string.Empty];
                list.RemoveAt(index);
                list.Insert(index - 1, rd);
            }
            else
            {
                var parentNode = (StiTreeViewItem)node.Parent;
                var group = (string)parentNode.Tag;

                var index = parentNode.Items.IndexOf(node);
                if (index == 0) return;

                parentNode.Items.Remove(node);
                parentNode.Items.Insert(index - 1, node);

                var list = this.HashStyles[group];
                list.RemoveAt(index);
                list.Insert(index - 1, rd);
            }

            node.IsSelected = true;
            node.BringIntoView();
        }

        /// <summary>
        /// Mirror of ProcessMoveUp, with the same root offset; the last style in its list cannot
        /// move down.
        /// </summary>
        private void ProcessMoveDown()
        {
            if (!this.AllowMoveStyles) return;

            var node = this.treeViewStyles.SelectedItem as StiTreeViewItem;
            if (node == null || !(node.Tag is StiBaseStyle)) return;

            var rd = (StiBaseStyle)node.Tag;

            if (node.Parent is StiTreeView)
            {
                var offset = this.HashStyles.Count - 1;
                var index = this.treeViewStyles.Items.IndexOf(node) - offset;
                var list = this.HashStyles[string.Empty];
                if (index == list.Count - 1) return;

                this.treeViewStyles.Items.Remove(node);
                this.treeViewStyles.Items.Insert(index + 1 + offset, node);

                list.RemoveAt(index);
                list.Insert(index + 1, rd);
            }
            else
            {
                var parentNode = (StiTreeViewItem)node.Parent;
                var group = (string)parentNode.Tag;

                var index = parentNode.Items.IndexOf(node);
                var list = this.HashStyles[group];
                if (index == list.Count - 1) return;

                parentNode.Items.Remove(node);
                parentNode.Items.Insert(index + 1, node);

                list.RemoveAt(index);
                list.Insert(index + 1, rd);
            }

            node.IsSelected = true;
            node.BringIntoView();
        }

        /// <summary>
        /// Adds a clone of the selected style. AddStyle names it from the old name plus 'Copy' and
        /// a number, so Style1 becomes Style1Copy1, and places it right after the original when
        /// moves are allowed.
        /// </summary>
        private void ProcessStyleDuplicate()
        {
            var node = this.treeViewStyles.SelectedItem as StiTreeViewItem;
            if (node == null || !(node.Tag is StiBaseStyle)) return;

            var curStyle = ((StiBaseStyle)node.Tag).Clone() as StiBaseStyle;

            AddStyle(curStyle, null, curStyle.Name + "Copy");
            this.Changed = true;
        }

        /// <summary>
        /// Creates an empty collection with the next free CollectionN name and shows its node
        /// expanded and selected. Build skips groups with no visible styles, so the empty
        /// collection loses its node on the next rebuild, though its key stays.
        /// </summary>
        private void ProcessNewGroup()
        {
            var group = GenerateNewCollectionName();
            this.HashStyles.Add((string)group, new List<StiBaseStyle>());

            List<string> list = GetSortCategories();

            var node = CreateNewGroupNode(group);
            node.IsSelected = true;
            node.BringIntoView();
        }

        /// <summary>
        /// Each New*Style method passes the style type so that AddStyle can offer the style-based
        /// creation dialog for it.
        /// </summary>
        private void ProcessNewCrossTabStyle()
        {
            AddStyle(new StiCrossTabStyle(), typeof(StiCrossTabStyle));
        }

        private void ProcessNewTableStyle()
        {
            AddStyle(new StiTableStyle(), typeof(StiTableStyle));
        }

        private void ProcessNewIndicatorStyle()
        {
            AddStyle(new StiIndicatorStyle(), typeof(StiIndicatorStyle));
        }

        private void ProcessNewProgressStyle()
        {
            AddStyle(new StiProgressStyle(), typeof(StiProgressStyle));
        }

        private void ProcessNewChartStyle()
        {
            AddStyle(new StiChartStyle(), typeof(StiChartStyle));
        }

        private void ProcessNewGaugeStyle()
        {
            AddStyle(new StiGaugeStyle(), typeof(StiGaugeStyle));
        }

        private void ProcessNewMapStyle()
        {
            AddStyle(new StiMapStyle(), typeof(StiMapStyle));
        }

        private void ProcessNewComponentStyle()
        {
            AddStyle(new StiStyle(), typeof(StiStyle));
        }

        private void ProcessNewDialogStyle()
        {
            AddStyle(new StiDialogStyle(), typeof(StiDialogStyle));
        }

        /// <summary>
        /// Creates a style of a type registered by a custom add button. If the created object is
        /// not a StiBaseStyle, nothing happens; no type is passed on, so AddStyle shows no creation
        /// dialog.
        /// </summary>
        private void ProcessNewCustomStyle(System.Type type)
        {
            var curStyle = StiActivator.CreateObject(type) as StiBaseStyle;
            if (curStyle != null)
            {
                AddStyle(curStyle, null);
            }
        }

        /// <summary>
        /// Removes the selected style or, when a group is selected, the whole collection with its
        /// styles.
        /// </summary>
        private void ProcessRemove()
        {
            var node = this.treeViewStyles.SelectedItem as StiTreeViewItem;
            if (node == null) return;

            if (node.Tag is StiBaseStyle) 
                RemoveStyle();
            else 
                RemoveStyleCollection();
        }

        /// <summary>
        /// Puts the style on the clipboard, then deletes it.
        /// </summary>
        private void ProcessStyleCut()
        {
            ProcessStyleCopy();
            RemoveStyle();
        }

        /// <summary>
        /// Serializes the selected style to JSON in report save mode and places the text on
        /// StiCloudClipboard, where ProcessStylePaste reads it back.
        /// </summary>
        private void ProcessStyleCopy()
        {
            var node = this.treeViewStyles.SelectedItem as StiTreeViewItem;
            if (node == null || !(node.Tag is StiBaseStyle)) return;

            this.Changed = true;

            var style = (StiBaseStyle)node.Tag;

            var styleJson = style.SaveToJsonObject(StiJsonSaveMode.Report).ToString();
            StiCloudClipboard.Set(styleJson);
        }

        /// <summary>
        /// Reads clipboard text as a JSON object, loads a style from it, and adds the style under a
        /// new name built from the stored name plus 'Copy'. An empty clipboard does nothing. Text
        /// that is not a JSON object, or not a loadable style, ends in the catch, which reports the
        /// error instead of throwing.
        /// </summary>
        private void ProcessStylePaste()
        {
            try
            {
                var content = StiCloudClipboard.Get();
                if (string.IsNullOrEmpty(content))
                    return;

                var styleParsed = (JObject)JsonConvert.DeserializeObject(content);
                var style = StiStylesCollection.LoadStyleFromJObject(styleParsed);
                
                this.Changed = true;
                AddStyle(style, null, style.Name + "Copy");
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }

        /// <summary>
        /// Writes every edited style, grouped or not, to a style sheet file the user chooses; the
        /// dialog suggests the .sts extension. The window's own data is left unchanged.
        /// </summary>
        private void ProcessStyleSave()
        {
            using (var sfd = new System.Windows.Forms.SaveFileDialog())
            {
                sfd.Filter = StiLocalization.Get("FileFilters", "StylesFiles");
                sfd.RestoreDirectory = true;
                sfd.Title = StiHint.CreateHint(StiLocalization.Get("FormStyleDesigner", "Save"));
                sfd.FileName = StiLocalization.Get("PropertyMain", "Styles");
                sfd.DefaultExt = "sts";

                if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    if (!string.IsNullOrEmpty(sfd.FileName))
                    {
                        var styles = new StiStylesCollection();
                        foreach (var style in this.HashAllStyles)
                        {
                            styles.Add(style);
                        }
                        var sheet = new StiStylesSheet(styles);
                        sheet.Save(sfd.FileName);
                    }
                }
            }
        }

        /// <summary>
        /// Replaces all edited styles with those of a chosen file. The file is read as JSON when it
        /// checks as JSON, and with the other sheet loader otherwise. The maps are refilled as in
        /// PrepareStyles, the expansion memory is cleared, and Build redraws the tree.
        /// </summary>
        private void ProcessStyleOpen()
        {
            using (System.Windows.Forms.OpenFileDialog ofDialog = new System.Windows.Forms.OpenFileDialog())
            {
                ofDialog.Filter = StiLocalization.Get("FileFilters", "StylesFiles");
                ofDialog.Title = StiHint.CreateHint(StiLocalization.Get("FormStyleDesigner", "Open"));
                ofDialog.RestoreDirectory = true;

                if (ofDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    if (!string.IsNullOrEmpty(ofDialog.FileName))
                    {
                        Changed = true;
                        StiStylesSheet sheet = new StiStylesSheet(new StiStylesCollection());
                        if (StiJsonChecker.IsValidJsonFile(ofDialog.FileName))
                            sheet.LoadFromJsonFile(ofDialog.FileName);
                        else
                            sheet.Load(ofDialog.FileName);

                        this.HashAllStyles.Clear();
                        this.HashStyles.Clear();
                        this.hashExpandedCollections.Clear();
                        this.HashStyles.Add(string.Empty, new List<StiBaseStyle>());
                        foreach (StiBaseStyle style in sheet.Styles)
                        {
                            this.HashAllStyles.Add(style);
                            if (string.IsNullOrEmpty(style.CollectionName))
                            {
                                this.HashStyles[string.Empty].Add(style);
                            }
                            else
                            {
                                if (!HashStyles.ContainsKey(style.CollectionName))
                                {
                                    this.HashStyles.Add(style.CollectionName, new List<StiBaseStyle>());
                                }
                                this.HashStyles[style.CollectionName].Add(style);
                            }
                        }
                        Build();
                    }
                }
            }
        }

        /// <summary>
        /// Gets styles by selected components.
        /// </summary>
        private void ProcessStyleGet()
        {
            // Turns each selected component on the current page (children included, pages and
            // table cells excluded) into a style of the matching kind, taken from its formatting.
            // Duplicates are dropped and the rest are added. CheckUndoRedo records an undo step
            // before the first change; the second call does nothing once Changed is set.
            CheckUndoRedo();

            var listStyles = new List<StiBaseStyle>();
            var savedComps = this.report.GetCurrentPage().GetSelectedComponentsWithChilds();
            foreach (StiComponent comp in savedComps)
            {
                if (!(comp is StiPage || comp is IStiTableCell))
                {
                    StiBaseStyle st = null;
                    // The component class picks the style kind. Sparklines get an indicator style,
                    // and anything unlisted gets a plain component style with horizontal and
                    // vertical alignment use turned off.
                    if (comp is StiChart)
                    {
                        st = new StiChartStyle();
                        st.GetStyleFromComponent(comp, StiStyleElements.All);
                    }
                    else if (comp is StiCrossTab)
                    {
                        st = new StiCrossTabStyle();
                        st.GetStyleFromComponent(comp, StiStyleElements.All);
                    }
                    else if (comp is StiGauge)
                    {
                        st = new StiGaugeStyle();
                        st.GetStyleFromComponent(comp, StiStyleElements.All);
                    }
                    else if (comp is StiMap)
                    {
                        st = new StiMapStyle();
                        st.GetStyleFromComponent(comp, StiStyleElements.All);
                    }
                    else if (comp is StiTable)
                    {
                        st = new StiTableStyle();
                        st.GetStyleFromComponent(comp, StiStyleElements.All);
                    }
                    else if (comp is StiSparkline)
                    {
                        st = new StiIndicatorStyle();
                        st.GetStyleFromComponent(comp, StiStyleElements.All);
                    }
                    else
                    {
                        st = new StiStyle();
                        st.GetStyleFromComponent(comp, StiStyleElements.All);
                        ((StiStyle)st).AllowUseHorAlignment = false;
                        ((StiStyle)st).AllowUseVertAlignment = false;
                    }
                    // This name is provisional: AddStyle below assigns a new name from the
                    // localized base.
                    st.Name = GenerateNewStyleName(comp.Name + "Style");
                    st.Description = string.Format("Style based on formating of '{0}' component", comp.Name);

                    bool exists = false;
                    foreach (StiBaseStyle st1 in listStyles)
                    {
                        // A style equal to one already gathered, as judged by Equals(st, false,
                        // false), is not added again, so identically formatted components yield a
                        // single style.
                        if (st1.Equals(st, false, false))
                        {
                            exists = true;
                            break;
                        }
                    }
                    if (!exists)
                    {
                        listStyles.Add(st);
                    }
                }
            }
            CheckUndoRedo();

            // Locked so that the selection change in each AddStyle call does not run UpdateState;
            // a single call follows the loop.
            LockUpdateState = true;
            foreach (StiBaseStyle st in listStyles)
            {
                AddStyle(st, null);
            }
            LockUpdateState = false;
            UpdateState();
        }

        /// <summary>
        /// Opens the generator window for a new collection of styles; only a DialogResult of false
        /// cancels. With the remove option checked, all current styles and nodes are dropped first.
        /// The new styles go into the maps, the first style's collection is marked expanded, Build
        /// redraws the tree, and that group is selected if it has a node.
        /// </summary>
        private void ProcessStylesCreate()
        {
            var editor = new StiCloudStylesCreateWindow(this.designerControl, this, this.report) {Owner = this};

            editor.ShowDialog();
            if (editor.DialogResult == false) return;

            Changed = true;
            if (editor.Styles != null && editor.Styles.Count > 0)
            {
                if (editor.checkBoxRemoveExistingStyles.IsChecked == true)
                {
                    HashAllStyles.Clear();
                    HashStyles.Clear();
                    hashExpandedCollections.Clear();
                    HashStyles.Add(string.Empty, new List<StiBaseStyle>());
                    treeViewStyles.Items.Clear();
                }
                var group = editor.Styles[0].CollectionName;

                if (!this.HashStyles.ContainsKey(group))
                    this.HashStyles.Add(group, new List<StiBaseStyle>());

                if (!this.hashExpandedCollections.Contains(group))
                    this.hashExpandedCollections.Add(group);

                foreach (StiBaseStyle st in editor.Styles)
                {
                    HashAllStyles.Add(st);
                    if (string.IsNullOrEmpty(st.CollectionName))
                    {
                        this.HashStyles[string.Empty].Add(st);
                    }
                    else
                    {
                        this.HashStyles[st.CollectionName].Add(st);
                    }
                }

                Build();

                var collectionNode = FindGroupNode(group);
                if (collectionNode != null)
                    collectionNode.IsSelected = true;
            }

        }

        /// <summary>
        /// Copies the search box into findText and reports whether it changed, so callers rebuild
        /// only then. Empty text maps to null, meaning no search.
        /// </summary>
        private bool ProcessFind()
        {
            if (this.textBoxFindComponent.Text.Length == 0)
            {
                if (this.findText != null)
                {
                    this.findText = null;
                    return true;
                }
            }
            else if (this.findText != this.textBoxFindComponent.Text)
            {
                this.findText = this.textBoxFindComponent.Text;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Empties the search box and findText, and returns true only if a search was active.
        /// </summary>
        private bool ProcessCleanFind()
        {
            this.textBoxFindComponent.Text = string.Empty;

            if (this.findText != null)
            {
                this.findText = null;
                return true;
            }
            return false;
        }
        #endregion

        #region Events.This
        /// <summary>
        /// Runs once, because the handler removes itself. It clears the property grid, listens for
        /// property edits, collects used style names before any node is built (the markers need
        /// them), clones the report styles and builds the tree. The drag-drop action is created
        /// last; during Build the selection handler returns early on LockUpdateState and never
        /// reaches it.
        /// </summary>
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.Loaded -= This_Loaded;

            this.designerControl.PropertiesPanelService.propertyGridShell.SelectedObject = null;
            this.designerControl.PropertiesPanelService.propertyGridShell.ValueChanged += OnPropertiesPropertyChanged;

            FillUsedStylesInReport();
            PrepareStyles();
            Build();

            this.dragDropAction = new StiStylesDragDropAction(this);
        }

        /// <summary>
        /// Saves the sort order for the next opening, detaches from the property grid and gives it
        /// back its main role, then unlocks the designer with the state saved by the constructor.
        /// </summary>
        private void This_Closed(object sender, EventArgs e)
        {
            StiSettings.Load();
            StiSettings.Set("StiStyleDesigner", "Sort", (int)sortType, false);
            StiSettings.Save();

            designerControl.PropertiesPanelService.propertyGridShell.ValueChanged -= OnPropertiesPropertyChanged;
            designerControl.PropertiesPanelService.propertyGridShell.IsMainPropertyGrid = true;

            designerControl.Unlock(this.windowState);
        }

        /// <summary>
        /// Window shortcuts: Shift+Up/Down moves a style and Shift+Insert pastes; Ctrl+Insert or
        /// Ctrl+C copies, Ctrl+V pastes and Ctrl+X cuts; Delete removes, F2 renames, and Escape
        /// ends an open inline edit or else closes the window. Shift is tested first, so Shift+Ctrl
        /// combinations go to the Shift branch.
        /// </summary>
        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if ((Keyboard.Modifiers & ModifierKeys.Shift) > 0)
            {
                switch (e.Key)
                {
                    case Key.Up:
                        e.Handled = true;
                        ProcessMoveUp();
                        break;

                    case Key.Down:
                        e.Handled = true;
                        ProcessMoveDown();
                        break;

                    case Key.Insert:
                        e.Handled = true;
                        ProcessStylePaste();
                        break;
                }
            }
            else if ((Keyboard.Modifiers & ModifierKeys.Control) > 0)
            {
                switch (e.Key)
                {
                    case Key.Insert:
                        e.Handled = true;
                        ProcessStyleCopy();
                        break;

                    case Key.C:
                        e.Handled = true;
                        ProcessStyleCopy();
                        break;

                    case Key.V:
                        e.Handled = true;
                        ProcessStylePaste();
                        break;

                    case Key.X:
                        e.Handled = true;
                        ProcessStyleCut();
                        break;
                }
            }
            else
            {
                switch (e.Key)
                {
                    case Key.Escape:
                        e.Handled = true;
                        if (this.EditableAction != null)
                        {
                            this.EditableAction.Collect();
                            break;
                        }
                        this.Close();
                        break;

                    case Key.Delete:
                        e.Handled = true;
                        ProcessRemove();
                        break;
                    
                    case Key.F2:
                        e.Handled = true;
                        ProcessRenameNode();
                        break;
                }
            }
        }
        #endregion

        #region Events.bOk/bCancel
        /// <summary>
        /// Commits the edits: marks the report modified, saves an undo step, and refills
        /// report.Styles with the edited objects, named collections first and ungrouped styles
        /// last. It then repoints components that used renamed styles; setting ResDialogResult
        /// closes the window.
        /// </summary>
        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            if (this.designerControl.Report != null) 
                this.designerControl.Report.IsModified = true;

            var styles = this.report.Styles;
            this.designerControl.UndoRedoSave(StiLocalization.Get("PropertyMain", "Styles"));

            // The report's collection is emptied and refilled rather than replaced, and the
            // objects added are the window's clones.
            styles.Clear();
                
            foreach (KeyValuePair<string, List<StiBaseStyle>> para in this.HashStyles)
            {
                if (para.Key != string.Empty)
                {
                    foreach (StiBaseStyle style in para.Value)
                    {
                        styles.Add(style);
                    }
                }
            }

            foreach (StiBaseStyle style in this.HashStyles[string.Empty])
            {
                styles.Add(style);
            }

            // Each recorded rename updates ComponentStyle, condition styles, and data band
            // odd/even styles that still hold the old name.
            if (this.hashChangeName.Count > 0)
            {
                StiComponentsCollection stiComp = this.report.GetComponents();
                foreach (StiStyleDesignerChangeName change in this.hashChangeName)
                {
                    foreach (StiComponent comp in stiComp)
                    {
                        if (comp.ComponentStyle == change.OldName)
                        {
                            comp.ComponentStyle = change.NewName;
                        }

                        if (comp.Conditions != null && comp.Conditions.Count > 0)
                        {
                            for (int index = 0; index < comp.Conditions.Count; index++)
                            {
                                var condition = comp.Conditions[index] as StiCondition;
                                if (condition != null && condition.Style == change.OldName)
                                {
                                    condition.Style = change.NewName;
                                }
                            }
                        }

                        var dataBand = comp as StiDataBand;
                        if (dataBand != null)
                        {
                            if (dataBand.EvenStyle == change.OldName)
                            {
                                dataBand.EvenStyle = change.NewName;
                            }
                            if (dataBand.OddStyle == change.OldName)
                            {
                                dataBand.OddStyle = change.NewName;
                            }
                        }
                    }
                }
            }

            ResDialogResult = true;
        }

        /// <summary>
        /// Discards the edits. report.Styles was never touched, because the window worked on
        /// clones.
        /// </summary>
        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Changed = false;
            this.Close();
        }
        #endregion 

        #region Events.TreeView.Styles

        /// <summary>
        /// Refreshes commands and the property grid when the selection changes, except during batch
        /// edits (LockUpdateState) and while a drag is in progress.
        /// </summary>
        private void OnTvStylesSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            e.Handled = true;

            if (LockUpdateState) return;
            if (this.dragDropAction.IsDragDropActive) return;

            UpdateState();
        }

        private void OnStyleSaveClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            ProcessStyleSave();
        }

        private void OnStyleOpenClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            ProcessStyleOpen();
        }

        private void OnStyleGetClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            ProcessStyleGet();
        }
        /// <summary>
        /// The settings menu is opened in code, below the button, as the constructor placed it.
        /// </summary>
        private void OnSettingsClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.settingsContextMenu.IsOpen = true;
        }

        /// <summary>
        /// Both custom-button menus keep the style type in Tag, set in the constructor.
        /// </summary>
        private void OnNewCustomStyleClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            StiMenuItem item = (StiMenuItem)sender;
            ProcessNewCustomStyle((System.Type)item.Tag);
        }

        private void OnMiCustomButtonClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            StiMenuItem item = (StiMenuItem)sender;
            ProcessNewCustomStyle((System.Type)item.Tag);
        }

        private void OnNewCrossTabStyleClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            ProcessNewCrossTabStyle();
        }     

        private void OnTableStyleClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            ProcessNewTableStyle();
        }

        private void OnIndicatorStyleClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            ProcessNewIndicatorStyle();
        }

        private void OnProgressStyleClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            ProcessNewProgressStyle();
        }

        private void OnChartStyleClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            ProcessNewChartStyle();
        }

        private void OnGaugeStyleClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            ProcessNewGaugeStyle();
        }

        private void OnMapStyleClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            ProcessNewMapStyle();
        }

        private void OnComponentStyleClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            ProcessNewComponentStyle();
        }

        private void OnDialogStyleClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            ProcessNewDialogStyle();
        }
        private void OnRemoveClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            ProcessRemove();
        }

        private void OnStyleCutClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            ProcessStyleCut();
        }

        private void OnStyleCopyClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            ProcessStyleCopy();
        }

        private void OnStylePasteClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            ProcessStylePaste();
        }

        private void OnStyleDuplicateClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            ProcessStyleDuplicate();
        }

        private void OnStylesCreateClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            ProcessStylesCreate();
        }

        /// <summary>
        /// Reacts to property grid edits on the selected style. Name changes are checked and
        /// recorded for OK, and a change of CollectionName moves the node to its new place. The
        /// node's preview is redrawn afterwards.
        /// </summary>
        private void OnPropertiesPropertyChanged(object sender, PropertyGridValueArgs e)
        {
            var node = this.treeViewStyles.SelectedItem as StiTreeViewItem;
            if (node == null || !(node.Tag is StiBaseStyle)) return;

            var style = (StiBaseStyle)node.Tag;
            switch (e.PropertyName)
            {
                case "Name":
                    {
                        var isNameValid = true;
                        
                        var currentStyle = (StiBaseStyle)node.Tag;
                        var newName = e.NewValue as string;
                        // A name is rejected when it is empty or when another style already has it
                        // (case-sensitive); the style then gets its old name back.
                        if (string.IsNullOrEmpty(newName) || this.HashAllStyles.FirstOrDefault(x => x != currentStyle && x.Name == newName) != null)
                        {
                            isNameValid = false;
                        }

                        if (isNameValid)
                        {
                            var oldName = (string)e.OldValue;
                            // Chained renames fold into one entry, as in InvokeRenameStyle.
                            var item = this.hashChangeName.FirstOrDefault(x => x.NewName == oldName);
                            if (item != null)
                            {
                                item.NewName = newName;
                            }
                            else
                            {
                                this.hashChangeName.Add(new StiStyleDesignerChangeName(oldName, newName));
                            }
                        }
                        else
                        {
                            currentStyle.Name = (string)e.OldValue;
                        }
                    }
                    break;

                case "CollectionName":
                    var parentNode = (ItemsControl)node.Parent;
                    parentNode.Items.Remove(node);

                    // The style is taken out of whichever list holds it, and a named collection
                    // left empty loses its key and its node. The loop breaks right after the
                    // dictionary is changed, so enumeration never continues over the modified
                    // dictionary.
                    foreach (var p in this.HashStyles)
                    {
                        if (p.Value.Contains(style))
                        {
                            p.Value.Remove(style);
                            if (p.Value.Count == 0 && p.Key != string.Empty)
                            {
                                this.HashStyles.Remove(p.Key);
                                this.treeViewStyles.Items.Remove(parentNode);
                            }
                            break;
                        }
                    }

                    // An empty collection name moves the style to the root, after the
                    // HashStyles.Count - 1 group nodes, at its filtered position among the
                    // ungrouped styles.
                    if (string.IsNullOrEmpty(style.CollectionName))
                    {
                        var viewStyles = this.HashStyles[string.Empty];
                        viewStyles.Add(style);
                        var list2 = FilterStyles(viewStyles);
                        var index = list2.IndexOf(style) + (this.HashStyles.Count - 1);
                        var node3 = CreateNodeStyleWithoutCollName((StiBaseStyle)node.Tag);
                        this.treeViewStyles.Items.Insert(index, node3);
                        node3.IsSelected = true;
                        node3.BringIntoView();
                    }
                    else
                    {
                        List<StiBaseStyle> styleList = null;
                        // An existing collection whose name matches without case is reused and its
                        // spelling adopted, so 'collection1' joins 'Collection1'.
                        foreach (var p in this.HashStyles)
                        {
                            if (p.Key.ToLowerInvariant() == style.CollectionName.ToLowerInvariant())
                            {
                                style.CollectionName = p.Key;
                                styleList = p.Value;
                                break;
                            }
                        }

                        // A new name creates the list and its group node, and FindGroupNode then
                        // finds that node below.
                        if (styleList == null)
                        {
                            styleList = new List<StiBaseStyle>();
                            styleList.Add(style);
                            this.HashStyles.Add(style.CollectionName, styleList);
                            CreateNewGroupNode(style.CollectionName);
                        }
                        else
                        {
                            styleList.Add(style);
                        }


                        var list2 = FilterStyles(styleList);
                        var index = list2.IndexOf(style);
                        var node3 = CreateNodeStyle((StiBaseStyle)node.Tag);

                        var groupNode = FindGroupNode(style.CollectionName);
                        // An existing collection can have no node when all its styles were
                        // filtered out; in that case one is created here.
                        if (groupNode == null)
                            groupNode = CreateNewGroupNode(style.CollectionName, list2);
                        groupNode.Items.Insert(index, node3);
                        node3.IsSelected = true;
                        node3.BringIntoView();
                    }
                    break;
            }

            UpdateNodeContent(node);
        }

        /// <summary>
        /// Each sort handler sets the order, updates the three check marks and rebuilds; the chosen
        /// order is saved on close.
        /// </summary>
        private void OnSortAscClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            sortType = StiDictionarySortOrder.Asc;
            this.miSortAsc.IsChecked = true;
            this.miSortDesc.IsChecked = false;
            this.miSortNone.IsChecked = false;
            Build();
        }

        private void OnSortDescClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            sortType = StiDictionarySortOrder.Desc;
            this.miSortAsc.IsChecked = false;
            this.miSortDesc.IsChecked = true;
            this.miSortNone.IsChecked = false;
            Build();
        }

        private void OnSortNoneClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            sortType = StiDictionarySortOrder.None;
            this.miSortAsc.IsChecked = false;
            this.miSortDesc.IsChecked = false;
            this.miSortNone.IsChecked = true;
            Build();
        }

        /// <summary>
        /// Custom style.
        /// </summary>
        private void OnShowCustomStyleCheckedChanged(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // Sets or clears the bit to follow the check mark. The tree is rebuilt only when
            // styles of that kind exist, because otherwise nothing visible changes; the other
            // filter handlers follow the same pattern.
            showStyles = this.miShowCustomStyle.IsChecked == true ? AddType(showStyles, StiStyleType.Custom) : RemoveType(showStyles, StiStyleType.Custom);
            if (ContainsCustomStyles)
                Build();
        }

        /// <summary>
        /// Dialog style.
        /// </summary>
        private void OnShowDialogStyleCheckedChanged(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            showStyles = this.miShowDialogStyle.IsChecked == true ? AddType(showStyles, StiStyleType.Dialog) : RemoveType(showStyles, StiStyleType.Dialog);
            if (ContainsDialogStyles)
                Build();
        }

        /// <summary>
        /// Progress style.
        /// </summary>
        private void OnShowProgressStyleCheckedChanged(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            showStyles = this.miShowProgressStyle.IsChecked == true ? AddType(showStyles, StiStyleType.Progress) : RemoveType(showStyles, StiStyleType.Progress);
            if (ContainsProgressStyles)
                Build();
        }

        /// <summary>
        /// Indicator style.
        /// </summary>
        private void OnShowIndicatorStyleCheckedChanged(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            showStyles = this.miShowIndicatorStyle.IsChecked == true ? AddType(showStyles, StiStyleType.Indicator) : RemoveType(showStyles, StiStyleType.Indicator);
            if (ContainsIndicatorStyles)
                Build();
        }

        /// <summary>
        /// Table style.
        /// </summary>
        private void OnShowTableStyleCheckedChanged(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            showStyles = this.miShowTableStyle.IsChecked == true ? AddType(showStyles, StiStyleType.Table) : RemoveType(showStyles, StiStyleType.Table);
            if (ContainsTableStyles)
                Build();
        }

        /// <summary>
        /// CrossTab style.
        /// </summary>
        private void OnShowCrossTabStyleCheckedChanged(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            showStyles = this.miShowCrossTabStyle.IsChecked == true ? AddType(showStyles, StiStyleType.CrossTab) : RemoveType(showStyles, StiStyleType.CrossTab);
            if (ContainsCrossTabStyles)
                Build();
        }

        /// <summary>
        /// Map style.
        /// </summary>
        private void OnShowMapStyleCheckedChanged(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            showStyles = this.miShowMapStyle.IsChecked == true ? AddType(showStyles, StiStyleType.Map) : RemoveType(showStyles, StiStyleType.Map);
            if (ContainsMapStyles)
                Build();
        }

        /// <summary>
        /// Gauge style.
        /// </summary>
        private void OnShowGaugeStyleCheckedChanged(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            showStyles = this.miShowGaugeStyle.IsChecked == true ? AddType(showStyles, StiStyleType.Gauge) : RemoveType(showStyles, StiStyleType.Gauge);
            if (ContainsGaugeStyles)
                Build();
        }

        /// <summary>
        /// Chart style.
        /// </summary>
        private void OnShowChartStyleCheckedChanged(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            showStyles = this.miShowChartStyle.IsChecked == true ? AddType(showStyles, StiStyleType.Chart) : RemoveType(showStyles, StiStyleType.Chart);
            if (ContainsChartStyles)
                Build();
        }

        /// <summary>
        /// Component style.
        /// </summary>
        private void OnShowComponentStyleCheckedChanged(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // AddStyle checks filter entries in code when it adds a hidden kind, and that also
            // runs these handlers.
            showStyles = this.miShowComponentStyle.IsChecked == true ? AddType(showStyles, StiStyleType.Component) : RemoveType(showStyles, StiStyleType.Component);
            if (ContainsComponentStyles)
                Build();
        }

        /// <summary>
        /// Forgets the collection's expanded state and shows the collapsed icon. The icon is
        /// reached through the header layout built by CreateNodeGroup.
        /// </summary>
        private void OnNodeCategoryCollapsed(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            StiTreeViewItem node = (StiTreeViewItem)sender;

            var category = (string)node.Tag;
            if (hashExpandedCollections.Contains(category))
                hashExpandedCollections.Remove(category);

            var grid = (Grid)node.Header;
            var panel = (StackPanel)grid.Children[0];
            var image = (Image)panel.Children[0];
            image.Source = this.bitmapOpen1;
        }

        /// <summary>
        /// Records the expanded state so that Build keeps it, and shows the open icon.
        /// </summary>
        private void OnNodeCategoryExpanded(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            StiTreeViewItem node = (StiTreeViewItem)sender;

            var category = (string)node.Tag;
            if (!hashExpandedCollections.Contains(category))
                hashExpandedCollections.Add(category);

            var grid = (Grid)node.Header;
            var panel = (StackPanel)grid.Children[0];
            var image = (Image)panel.Children[0];
            image.Source = this.bitmapOpen;
        }

        /// <summary>
        /// Shows the clear button and hides the placeholder label while there is text. Each change
        /// of the search text rebuilds the tree, so the search runs as the user types.
        /// </summary>
        private void OnFindComponentTextChanged(object sender, TextChangedEventArgs e)
        {
            this.buttonClearFind.Visibility = this.textBoxFindComponent.Text.Length > 0 ? Visibility.Visible : Visibility.Hidden;
            this.labelSearch.Visibility = this.textBoxFindComponent.Text.Length > 0 ? Visibility.Hidden : Visibility.Visible;

            if (ProcessFind())
            {
                Build();
            }
        }

        /// <summary>
        /// Enter is swallowed; Escape clears the search and rebuilds only if a search was active.
        /// </summary>
        private void OnTextBoxFindComponentKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                e.Handled = true;
                return;
            }

            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                if (ProcessCleanFind())
                {
                    Build();
                }
            }
        }

        /// <summary>
        /// Clears the search from the button, the same way Escape does in the box.
        /// </summary>
        private void OnClearFindClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            this.textBoxFindComponent.Text = string.Empty;
            if (ProcessCleanFind())
            {
                Build();
            }
        }
        #endregion

    }
}
