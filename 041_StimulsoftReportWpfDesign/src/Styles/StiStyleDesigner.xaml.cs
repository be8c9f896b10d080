/*
 * Edits a working copy of a report's styles in a modal WPF window and writes the result back only
 * when OK is pressed. After the window loads, the report's styles are cloned into a flat list
 * (HashAllStyles) and into a dictionary of lists keyed by collection name, where the empty key
 * holds styles that belong to no collection. These two structures are the model, and
 * treeViewStyles is a view of them: one group node for each collection that has a visible style,
 * followed by the ungrouped style nodes at root level. Most edits (add, remove, move, rename, drag
 * and drop, property changes) update the model and patch the tree in place, while sorting, type
 * filters, search and whole-set loads rebuild it with Build. Renames are recorded as old/new pairs
 * so OK can update style references in components, and LockUpdateState keeps selection events from
 * refreshing the property grid while code is changing the tree.
 */
using Stimulsoft.Base;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Maps;
using Stimulsoft.Report.Events;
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
using Stimulsoft.Report.WpfDesign.Images;
using Stimulsoft.Report.WpfDesign.Styles.DragDrop;
using StiStyleDesignerChangeName = Stimulsoft.Report.Design.Styles.StiStyleDesignerChangeName;

namespace Stimulsoft.Report.WpfDesign.Styles
{
    public partial class StiStyleDesigner : StiWindow
    {
        #region Fields
        /// <summary>
        /// Secondary property grid hosted in propertiesPresenter that shows the selected style; its
        /// PropertyChanged event feeds OnPropertiesPropertyChanged, which keeps the tree and the
        /// model in step with Name and CollectionName edits.
        /// </summary>
        private StiPropertyGrid properties;
        /// <summary>
        /// Folder images for group nodes: bitmapOpen is shown on expanded groups and bitmapOpen1 on
        /// collapsed ones, both by CreateNodeGroup and by the expand and collapse handlers.
        /// </summary>
        private BitmapImage bitmapOpen;
        private BitmapImage bitmapOpen1;
        /// <summary>
        /// While true, OnTvStylesSelectedItemChanged returns at once, so the many selection changes
        /// caused by clearing, removing or inserting tree nodes do not each refresh the grid and
        /// the command states. Callers set it, change the tree, clear it and then call UpdateState
        /// themselves.
        /// </summary>
        private bool LockUpdateState;
        private StiWpfDesignerControl designerControl;
        private StiReport report;
        /// <summary>
        /// Set by edits and reset by Cancel; internal so code outside the window can read whether
        /// anything was modified. CheckUndoRedo also tests it, so it records its undo point only
        /// while this is still false.
        /// </summary>
        internal bool Changed;
        /// <summary>
        /// Target collection passed to the constructor; it is cleared and refilled only in
        /// OnOKClick.
        /// </summary>
        private StiStylesCollection styles;
        /// <summary>
        /// Created at the end of OnWindowLoaded, after the first Build, and null before that.
        /// </summary>
        private StiStylesDragDropAction dragDropAction;
        /// <summary>
        /// Holds the Tag of the node that was selected when Build started, so the node with an
        /// equal Tag can be reselected once the tree is recreated; Build resets it to null when it
        /// finishes.
        /// </summary>
        private object selectedNodeTag;
        /// <summary>
        /// Current search text. Null means no search is active; ProcessFind and ProcessCleanFind
        /// turn an empty search box into null, so AllowMoveStyles only has to test for null.
        /// </summary>
        private string findText;
        #endregion

        #region Properties
        /// <summary>
        /// Flat list of every style being edited, in insertion order. It is the set checked for
        /// unique names, the set saved by ProcessStyleSave and the set scanned by the Contains*
        /// properties.
        /// </summary>
        internal List<StiBaseStyle> HashAllStyles { get; set; } = new List<StiBaseStyle>();
        /// <summary>
        /// The same styles grouped by CollectionName. The empty-string key holds ungrouped styles
        /// and is kept for as long as styles are loaded, because every removal path skips it. A
        /// non-empty key is removed when its list becomes empty.
        /// </summary>
        internal Dictionary<string, List<StiBaseStyle>> HashStyles { get; set; } = new Dictionary<string, List<StiBaseStyle>>();
        /// <summary>
        /// Old/new name pairs for renamed styles. Chained renames are folded into one entry (A to
        /// B, then B to C, leaves a single A to C), and OnOKClick applies the pairs to the report's
        /// components.
        /// </summary>
        List<StiStyleDesignerChangeName> hashChangeName = new List<StiStyleDesignerChangeName>();
        /// <summary>
        /// Names of styles that the report's components reference, filled once on load. A style
        /// node whose name is listed here gets a blue dot in its header.
        /// </summary>
        List<string> hashUsedStylesInReport = new List<string>();
        /// <summary>
        /// Keys of the collections the user has expanded. CreateNodeGroup restores IsExpanded from
        /// this list, so groups stay open across rebuilds.
        /// </summary>
        List<string> hashExpandedCollections = new List<string>();

        /// <summary>
        /// Inline rename session started by ProcessRenameNode. While it is set, Escape calls its
        /// Collect method instead of closing the window.
        /// </summary>
        internal StiEditableStyleNodeAction EditableAction { get; set; }

        /// <summary>
        /// Sort order applied both to collection names and to the styles inside each list. It is
        /// read from settings in the constructor and written back when the window closes.
        /// </summary>
        StiDictionarySortOrder sortType = StiDictionarySortOrder.None;
        /// <summary>
        /// Bit flags for the style kinds shown in the tree. Each filter menu item adds or removes
        /// its own flag; the value starts as All.
        /// </summary>
        StiStyleType showStyles = StiStyleType.All;

        /// <summary>
        /// Exact types used to classify styles. Every comparison against them uses GetType(), so a
        /// subclass of one of these types counts as a custom style.
        /// </summary>
        private Type chartStyleType = typeof(StiChartStyle);
        private Type crossTabStyleType = typeof(StiCrossTabStyle);
        private Type dialogStyleType = typeof(StiDialogStyle);
        private Type gaugeStyleType = typeof(StiGaugeStyle);
        private Type mapStyleType = typeof(StiMapStyle);
        private Type componentStyleType = typeof(StiStyle);
        private Type tableStyleType = typeof(StiTableStyle);
        private Type indicatorStyleType = typeof(StiIndicatorStyle);
        private Type progressStyleType = typeof(StiProgressStyle);

        private bool showGetStylesButton;
        /// <summary>
        /// The setter also shows or collapses buttonStyleGet, so it can be set only after
        /// InitializeComponent has created the button.
        /// </summary>
        public bool ShowGetStylesButton
        {
            get
            {
                return showGetStylesButton;
            }
            set
            {
                this.showGetStylesButton = value;
                this.buttonStyleGet.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// True only when the tree shows every style in stored list order: no sorting, every kind
        /// shown and no search. Only then does a node's position match its list index, which
        /// ProcessMoveUp, ProcessMoveDown and the insert-after-selection branch of AddStyle rely
        /// on.
        /// </summary>
        public bool AllowMoveStyles
        {
            get
            {
                return this.sortType == StiDictionarySortOrder.None && this.showStyles == StiStyleType.All && this.findText == null;
            }
        }

        /// <summary>
        /// Each Contains* property reports whether HashAllStyles holds at least one style of
        /// exactly that type, and all of them are false on an empty list. The filter handlers use
        /// them to skip a rebuild when the toggled kind has no styles.
        /// </summary>
        private bool ContainsComponentStyles
        {
            get
            {
                return HashAllStyles.FirstOrDefault(x => x.GetType() == this.componentStyleType) != null;
            }
        }

        private bool ContainsChartStyles
        {
            get
            {
                return HashAllStyles.FirstOrDefault(x => x.GetType() == this.chartStyleType) != null;
            }
        }

        private bool ContainsGaugeStyles
        {
            get
            {
                return HashAllStyles.FirstOrDefault(x => x.GetType() == this.gaugeStyleType) != null;
            }
        }

        private bool ContainsMapStyles
        {
            get
            {
                return HashAllStyles.FirstOrDefault(x => x.GetType() == this.mapStyleType) != null;
            }
        }

        private bool ContainsCrossTabStyles
        {
            get
            {
                return HashAllStyles.FirstOrDefault(x => x.GetType() == this.crossTabStyleType) != null;
            }
        }

        private bool ContainsTableStyles
        {
            get
            {
                return HashAllStyles.FirstOrDefault(x => x.GetType() == this.tableStyleType) != null;
            }
        }

        private bool ContainsIndicatorStyles
        {
            get
            {
                return HashAllStyles.FirstOrDefault(x => x.GetType() == this.indicatorStyleType) != null;
            }
        }

        private bool ContainsProgressStyles
        {
            get
            {
                return HashAllStyles.FirstOrDefault(x => x.GetType() == this.progressStyleType) != null;
            }
        }

        private bool ContainsDialogStyles
        {
            get
            {
                return HashAllStyles.FirstOrDefault(x => x.GetType() == this.dialogStyleType) != null;
            }
        }

        /// <summary>
        /// True when some style's exact type is none of the nine known types; this decides whether
        /// miShowCustomStyle is visible.
        /// </summary>
        private bool ContainsCustomStyles
        {
            get
            {
                return HashAllStyles.FirstOrDefault(x =>
                         x.GetType() != this.dialogStyleType &&
                         x.GetType() != this.componentStyleType &&
                         x.GetType() != this.chartStyleType &&
                         x.GetType() != this.gaugeStyleType &&
                         x.GetType() != this.mapStyleType &&
                         x.GetType() != this.crossTabStyleType &&
                         x.GetType() != this.tableStyleType &&
                         x.GetType() != this.indicatorStyleType &&
                         x.GetType() != this.progressStyleType &&
                         x.GetType() != this.dialogStyleType) != null;
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Keeps references to the designer, the report and the target collection but loads no
        /// styles. Cloning and the first Build wait for OnWindowLoaded, when the tree has a real
        /// width for the previews.
        /// </summary>
        public StiStyleDesigner(StiWpfDesignerControl designer, StiReport report, StiStylesCollection styles)
        {
            InitializeComponent();

            // In design mode the window is only drawn, so setup stops here and the fields stay
            // null.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            HelpUrl = StiHelpProvider.Report.StyleDesigner;

            this.styles = styles;
            this.designerControl = designer;
            this.report = report;

            this.properties = new StiPropertyGrid(designer)
            {
                IsMainPropertyGrid = false
            };
            // Every edit made in the grid passes through OnPropertiesPropertyChanged, which
            // handles renames and moves between collections.
            this.properties.PropertyChanged += OnPropertiesPropertyChanged;
            this.propertiesPresenter.Content = this.properties;

            // Settings are loaded before the saved sort order is read. A missing value falls back
            // to 2, which is cast to StiDictionarySortOrder.
            StiSettings.Load();
            this.sortType = (StiDictionarySortOrder)StiSettings.GetInt("StiStyleDesigner", "Sort", 2);

            Stimulsoft.Report.Wpf.StiTreeViewHelper.InitSelectionElementsOnRightButton(this.treeViewStyles);

            // The button's own ContextMenu is detached. OnSettingsClick opens settingsContextMenu
            // instead, and it appears below the button because of the placement set here.
            this.buttonSettings.ContextMenu = null;
            this.settingsContextMenu.Placement = PlacementMode.Bottom;
            this.settingsContextMenu.PlacementTarget = this.buttonSettings;

            // Checks the menu item that matches the loaded sort order.
            switch (this.sortType)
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

            // The filter items are checked from showStyles before their Checked and Unchecked
            // handlers are attached further down, so this initial state does not trigger a Build.
            this.miShowComponentStyle.IsChecked = (this.showStyles & StiStyleType.Component) == StiStyleType.Component;
            this.miShowCrossTabStyle.IsChecked = (this.showStyles & StiStyleType.CrossTab) == StiStyleType.CrossTab;
            this.miShowTableStyle.IsChecked = (this.showStyles & StiStyleType.Table) == StiStyleType.Table;
            this.miShowChartStyle.IsChecked = (this.showStyles & StiStyleType.Chart) == StiStyleType.Chart;
            this.miShowGaugeStyle.IsChecked = (this.showStyles & StiStyleType.Gauge) == StiStyleType.Gauge;
            this.miShowMapStyle.IsChecked = (this.showStyles & StiStyleType.Map) == StiStyleType.Map;
            this.miShowDialogStyle.IsChecked = (this.showStyles & StiStyleType.Dialog) == StiStyleType.Dialog;
            this.miShowIndicatorStyle.IsChecked = (this.showStyles & StiStyleType.Indicator) == StiStyleType.Indicator;
            this.miShowProgressStyle.IsChecked = (this.showStyles & StiStyleType.Progress) == StiStyleType.Progress;

            this.buttonSettings.Content = StiWpfDictionaryPanelService.GetScaleDropIcon(StiDesignerWpfImages.Actions.Settings());
            this.buttonClearFind.Content = StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.Close());
            this.miSortAsc.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.SortAZ());
            this.miSortDesc.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.SortZA());

            this.miShowComponentStyle.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Toolbox.Component(StiImageSize.Normal));
            this.miShowChartStyle.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Toolbox.Chart(StiImageSize.Normal));
            this.miShowGaugeStyle.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Toolbox.Gauge(StiImageSize.Normal));
            this.miShowMapStyle.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Toolbox.Map(StiImageSize.Normal));
            this.miShowCrossTabStyle.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Toolbox.CrossTab(StiImageSize.Normal));
            this.miShowTableStyle.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Toolbox.Table(StiImageSize.Normal));
            this.miShowIndicatorStyle.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Toolbox.IndicatorElement(StiImageSize.Normal));
            this.miShowProgressStyle.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Toolbox.ProgressElement(StiImageSize.Normal));
            this.miShowDialogStyle.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Toolbox.ButtonElement(StiImageSize.Normal));

            this.biStyleOpen.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Actions.OpenFile());
            this.biStyleSave.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.SaveFile());
            this.buttonStylesCreate.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.NewStyleCollection());
            this.buttonRemove.Content = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.Remove());
            this.buttonStyleGet.Content = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.GetStyle());

            this.biComponentStyle.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Styles.Style());
            this.biChartStyle.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Toolbox.ChartElement(StiImageSize.Normal));
            this.biGaugeStyle.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Toolbox.Gauge(StiImageSize.Normal));
            this.biMapStyle.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Toolbox.Map(StiImageSize.Normal));
            this.biCrossTabStyle.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Toolbox.PivotTableElement(StiImageSize.Normal));
            this.biTableStyle.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Toolbox.Table(StiImageSize.Normal));
            this.biIndicatorStyle.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Toolbox.IndicatorElement(StiImageSize.Normal));
            this.biProgressStyle.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Toolbox.ProgressElement(StiImageSize.Normal));
            this.biDialogStyle.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Toolbox.ButtonElement(StiImageSize.Normal));

            this.miAddStyle.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.NewStyle());
            this.miComponentStyle.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Styles.Style());
            this.miChartStyle.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Toolbox.ChartElement(StiImageSize.Normal));
            this.miGaugeStyle.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Toolbox.Gauge(StiImageSize.Normal));
            this.miMapStyle.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Toolbox.Map(StiImageSize.Normal));
            this.miCrossTabStyle.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Toolbox.PivotTableElement(StiImageSize.Normal));
            this.miTableStyle.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Toolbox.Table(StiImageSize.Normal));
            this.miDialogStyle.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Toolbox.ButtonElement(StiImageSize.Normal));
            this.miRemove.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.Remove());
            this.miStyleDuplicate.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.Duplicate());
            this.miStyleCut.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Editor.ClipboardCut());
            this.miStyleCopy.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Editor.ClipboardCopy());
            this.miStylePaste.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Editor.ClipboardPaste(StiImageSize.Normal));
            this.miStylesCreate.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.NewStyleCollection());

            // Get Style is enabled only if the report has at least one selected component that is
            // not a page; the loop stops at the first such component.
            this.buttonStyleGet.IsEnabled = false;
            var components = report.GetComponents();
            foreach (StiComponent comp in components)
            {
                if (!(comp is StiPage) && comp.IsSelected)
                {
                    this.buttonStyleGet.IsEnabled = true;
                    break;
                }
            }

            Localize();

            // Checked and Unchecked share one handler per kind, and that handler reads IsChecked
            // to decide whether to add or remove the flag.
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
            this.miShowIndicatorStyle.Checked += OnShowIndicatorStyleCheckedChanged;
            this.miShowIndicatorStyle.Unchecked += OnShowIndicatorStyleCheckedChanged;
            this.miShowProgressStyle.Checked += OnShowProgressStyleCheckedChanged;
            this.miShowProgressStyle.Unchecked += OnShowProgressStyleCheckedChanged;
            this.miShowDialogStyle.Checked += OnShowDialogStyleCheckedChanged;
            this.miShowDialogStyle.Unchecked += OnShowDialogStyleCheckedChanged;
            this.miShowCustomStyle.Checked += OnShowCustomStyleCheckedChanged;
            this.miShowCustomStyle.Unchecked += OnShowCustomStyleCheckedChanged;

            // Expanded and collapsed folder images for group nodes, created at double size.
            // CreateNodeGroup shows them at 32x32, unstretched at 1x scale and stretched uniformly
            // otherwise.
            this.bitmapOpen = StiControlsWpfImages.ToBitmapImage(StiDesignerWpfImages.Actions.FolderOpened(StiImageSize.Double));
            this.bitmapOpen1 = StiControlsWpfImages.ToBitmapImage(StiControlsWpfImages.Actions.Folder(StiImageSize.Double));

            // The opening event lets host code add buttons for its own style types through
            // CustomAddButtons. When that list is null or empty, no extra items are added.
            var openingArgs = new StiStyleDesignerOpeningEventArgs();
            StiOptions.Designer.StyleDesigner.InvokeOpening(this, openingArgs);

            if (openingArgs.CustomAddButtons != null && openingArgs.CustomAddButtons.Count > 0)
            {
                foreach (StiCustomStyleButtonInfo info in openingArgs.CustomAddButtons)
                {
                    Image image16 = null;
                    Image image32 = null;

                    // An icon may be given as a ready Image, which is used as it is, or as a
                    // BitmapImage, which is wrapped in an unstretched Image of the nominal size.
                    // Any other value leaves the icon empty.
                    if (info.IconWpf16 != null)
                    {
                        if (info.IconWpf16 is Image)
                        {
                            image16 = (Image)(object)info.IconWpf16;
                        }
                        else if (info.IconWpf16 is BitmapImage)
                        {
                            image16 = new Image
                            {
                                Width = 16,
                                Height = 16,
                                Source = (BitmapImage)(object)info.IconWpf16,
                                Stretch = Stretch.None
                            };
                        }
                    }

                    if (info.IconWpf32 != null)
                    {
                        if (info.IconWpf32 is Image)
                        {
                            image32 = (Image)(object)info.IconWpf32;
                        }
                        else if (info.IconWpf32 is BitmapImage)
                        {
                            image32 = new Image
                            {
                                Width = 32,
                                Height = 32,
                                Source = (BitmapImage)(object)info.IconWpf32,
                                Stretch = Stretch.None
                            };
                        }
                    }

                    // Each entry gets two items, both tagged with the style Type that
                    // ProcessNewCustomStyle instantiates. The toolbar add menu uses the 32-pixel
                    // icon and the context add menu uses the 16-pixel one.
                    var buttonItem = new StiMenuItem
                    {
                        Icon = image32,
                        Header = info.Text,
                        Tag = info.StyleType
                    };
                    buttonItem.Click += OnNewCustomStyleClick;
                    this.menuStyleItemAdd.Items.Add(buttonItem);

                    var menuItem = new StiMenuItem
                    {
                        Icon = image16,
                        Header = info.Text,
                        Tag = info.StyleType
                    };
                    menuItem.Click += OnMiCustomButtonClick;
                    this.miAddStyle.Items.Add(menuItem);
                }
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Sets every caption and tooltip from StiLocalization. For most strings every '&amp;'
        /// character is removed before display. The constructor calls it once.
        /// </summary>
        public void Localize()
        {
            Title = StiLocalization.Get("FormStyleDesigner", "title");

            buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);

            labelActions.Text = StiLocalization.Get("FormDictionaryDesigner", "Actions");
            miStylesCreate.Header = StiLocalization.Get("FormStyleDesigner", "CreateStyleCollection");
            labelStyleAdd.Text = StiLocalization.Get("Buttons", "Add");
            miAddStyle.Header = StiLocalization.Get("Buttons", "Add");
            menuStyleAdd.ToolTip = StiLocalization.Get("FormStyleDesigner", "Add").Replace("&", string.Empty);
            buttonRemove.ToolTip = StiLocalization.Get("Buttons", "Remove");

            biStyleSave.Header = StiLocalization.Get("MainMenu", "menuFileSaveAs");
            // The Open, Create collection and Save As items lead to dialogs, and the first two
            // captions get a trailing ellipsis.
            biStyleOpen.Header = StiLocalization.Get("Buttons", "Open") + "...";
            buttonStylesCreate.Header = StiLocalization.Get("FormStyleDesigner", "CreateStyleCollection") + "...";

            buttonStyleGet.ToolTip = StiHint.CreateHint(StiLocalization.Get("FormStyleDesigner", "GetStyle"));

            miStyleDuplicate.Header = StiLocalization.Get("FormStyleDesigner", "Duplicate").Replace("&", string.Empty);
            miStyleCopy.Header = StiLocalization.Get("MainMenu", "menuEditCopy").Replace("&", string.Empty);
            miStyleCut.Header = StiLocalization.Get("MainMenu", "menuEditCut").Replace("&", string.Empty);
            miStylePaste.Header = StiLocalization.Get("MainMenu", "menuEditPaste").Replace("&", string.Empty);
            biComponentStyle.Header = StiLocalization.Get("Components", "StiComponent");
            biCrossTabStyle.Header = StiLocalization.Get("Components", "StiCrossTab");
            biIndicatorStyle.Header = StiLocalization.Get("Components", "StiIndicator");
            biProgressStyle.Header = StiLocalization.Get("Components", "StiProgress");
            biTableStyle.Header = StiLocalization.Get("Components", "StiTable");
            biChartStyle.Header = StiLocalization.Get("Components", "StiChart");
            biGaugeStyle.Header = StiLocalization.Get("Components", "StiGauge");
            biMapStyle.Header = StiLocalization.Get("Components", "StiMap");
            biDialogStyle.Header = StiLocalization.Get("PropertyCategory", "ControlCategory");
            miComponentStyle.Header = StiLocalization.Get("Components", "StiComponent");
            miCrossTabStyle.Header = StiLocalization.Get("Components", "StiCrossTab");
            miTableStyle.Header = StiLocalization.Get("Components", "StiTable");
            miChartStyle.Header = StiLocalization.Get("Components", "StiChart");
            miGaugeStyle.Header = StiLocalization.Get("Components", "StiGauge");
            miMapStyle.Header = StiLocalization.Get("Components", "StiMap");
            miDialogStyle.Header = StiLocalization.Get("PropertyCategory", "ControlCategory");
            miRemove.Header = StiLocalization.Get("Buttons", "Remove");
            miHeaderSort.Header = StiLocalization.Get("PropertyMain", "Sort");
            miSortAsc.Header = StiLocalization.Get("FormBand", "Ascending");
            miSortDesc.Header = StiLocalization.Get("FormBand", "Descending");
            miSortNone.Header = StiLocalization.Get("FormBand", "NoSort");
            
            miHeaderFilter.Header = StiLocalization.Get("PropertyMain", "Filter");
            miShowComponentStyle.Header = StiLocalization.Get("Components", "StiComponent");
            miShowCrossTabStyle.Header = StiLocalization.Get("Components", "StiCrossTab");
            miShowTableStyle.Header = StiLocalization.Get("Components", "StiTable");
            miShowChartStyle.Header = StiLocalization.Get("Components", "StiChart");
            miShowGaugeStyle.Header = StiLocalization.Get("Components", "StiGauge");
            miShowMapStyle.Header = StiLocalization.Get("Components", "StiMap");
            miShowDialogStyle.Header = StiLocalization.Get("PropertyCategory", "ControlCategory");
            miShowCustomStyle.Header = StiLocalization.Get("FormColorBoxPopup", "Custom");

            textBoxFindComponent.Watermark = StiLocalization.Get("Editor", "Search");
        }

        /// <summary>
        /// Refreshes a node after its style has changed. For a group node it rewrites the name
        /// text. For a style node it replaces the preview at header child 0 and leaves any
        /// used-style dot in place. It relies on the header layouts built by CreateNodeGroup and
        /// CreateNodeStyle*.
        /// </summary>
        private void UpdateNodeContent(StiTreeViewItem node)
        {
            if (node == null) return;

            if (node.Tag is string)
            {
                var headerGrid = (Grid)node.Header;
                var stackPanel = (StackPanel)headerGrid.Children[0];
                var textBlock = (TextBlock)stackPanel.Children[1];

                textBlock.Text = (string)node.Tag;

                return;
            }

            var style = (StiBaseStyle)node.Tag;
            var headGrid = (Grid)node.Header;

            // The old preview is always child 0 of the header grid; the dot, when present, is
            // child 1 and is left in place.
            headGrid.Children.RemoveAt(0);

            // The preview follows the node kind: ungrouped styles use offset 45 and a 9-pixel left
            // margin, and grouped styles use offset 70, matching the node factories.
            if (string.IsNullOrEmpty(style.CollectionName))
            {
                var image = GetStyleItem(style, 45);
                image.Margin = new Thickness(9, 4, 0, 4);

                headGrid.Children.Insert(0, image);
            }
            else
            {
                var image = GetStyleItem(style, 70);
                image.Margin = new Thickness(0, 4, 0, 4);

                headGrid.Children.Insert(0, image);
            }
        }

        /// <summary>
        /// Draws the style with System.Drawing and wraps the drawing in a WPF Image that ignores
        /// hit tests, so clicks reach the tree item. The width is the tree's ActualWidth minus
        /// offset. Example: with a tree 300 wide and offset 70, at 1x scale a 230x44 bitmap is
        /// shown unstretched. At any other scale the height becomes 28 and a 460x56 bitmap is drawn
        /// and shown uniformly scaled into 230x28, so the preview has twice the pixels of its
        /// layout size.
        /// </summary>
        private System.Windows.Controls.Image GetStyleItem(StiBaseStyle baseStyle, double offset)
        {
            var width = (int)(this.treeViewStyles.ActualWidth - offset);
            var height = 44;

            int w, h;
            if (Base.StiScaleUI.Id != Base.SystemScaleID.x1)
            {
                height = 28;
                w = width * 2;
                h = height * 2;
            }
            else
            {
                w = width;
                h = height;
            }

            // The bitmap and its Graphics are disposed when this block ends, after the drawing has
            // been handed to ConvertImageToWpfImage.
            using (var bmp = new System.Drawing.Bitmap(w, h))
            {
                using (var g = System.Drawing.Graphics.FromImage(bmp))
                {
                    StiBaseStyle.DrawStyle(g, new System.Drawing.Rectangle(0, 0, w, h), baseStyle);
                    var image = ConvertImageToWpfImage(bmp);
                    image.IsHitTestVisible = false;
                    image.Width = width;
                    image.Height = height;
                    image.Stretch = Base.StiScaleUI.Id != Base.SystemScaleID.x1 ? System.Windows.Media.Stretch.Uniform : System.Windows.Media.Stretch.None;

                    return image;
                }
            }
        }

        /// <summary>
        /// Returns null for a null bitmap; otherwise it wraps the WPF bitmap made from it in a new
        /// Image.
        /// </summary>
        private System.Windows.Controls.Image ConvertImageToWpfImage(System.Drawing.Bitmap bmp)
        {
            if (bmp == null) return null;

            return new System.Windows.Controls.Image
            {
                Source = Stimulsoft.Controls.Wpf.Helpers.StiWpfControlsImageHelper.GetWpfBitmapImageFromImage(bmp)
            };
        }

        /// <summary>
        /// Records one undo point in the designer and then sets Changed. Any later call while
        /// Changed is still true does nothing.
        /// </summary>
        private void CheckUndoRedo()
        {
            if (!Changed)
            {
                Changed = true;
                designerControl?.UndoRedoSave(StiLocalization.Get("FormStyleDesigner", "title"));
            }
        }

        /// <summary>
        /// Returns the collection that new styles go to: the selected group's key, the collection
        /// of the selected style, or the empty key when nothing is selected or the selected style
        /// is ungrouped.
        /// </summary>
        private string GetCurrentSelectedGroup()
        {
            var selectedNode = treeViewStyles.SelectedItem as StiTreeViewItem;
            if (selectedNode != null)
            {
                if (selectedNode.Tag is string)
                    return (string)selectedNode.Tag;

                var selectedStyle = (StiBaseStyle)selectedNode.Tag;
                if (!string.IsNullOrEmpty(selectedStyle.CollectionName))
                    return selectedStyle.CollectionName;
            }

            return string.Empty;
        }

        /// <summary>
        /// Appends 1, 2, 3 and so on to baseName and returns the first result that no style uses,
        /// compared case-sensitively. Example: with Style1 and Style2 present, 'Style' yields
        /// Style3.
        /// </summary>
        private string GenerateNewStyleName(string baseName)
        {
            int index = 1;
            while (true)
            {
                var name = baseName + index;
                var style = HashAllStyles.FirstOrDefault(x => x.Name == name);
                if (style == null)
                    return name;

                index++;
            }
        }

        /// <summary>
        /// Adds a style to the model and inserts its node without rebuilding the tree. When
        /// styleType is given and a based-on info exists for it (which depends on whether the
        /// current page is a dashboard), the user picks a base in StiCreateStyleBasedWindow. That
        /// window's result replaces the passed style, and cancelling adds nothing. The style then
        /// gets a fresh name from baseName and joins the currently selected collection.
        /// </summary>
        private void AddStyle(StiBaseStyle style, Type styleType, string baseName = null)
        {
            if (baseName == null)
                baseName = StiLocalization.Get("FormStyleDesigner", "Style");

            if (styleType != null)
            {
                var styleInfo = Stimulsoft.Report.Design.Styles.StiStyleBasedHelper.GetInfo(styleType, this.designerControl.Report.GetCurrentPage().IsDashboard);
                if (styleInfo != null)
                {
                    var window = new StiCreateStyleBasedWindow(styleInfo) { Owner = this };
                    if (window.ShowDialog() == true)
                    {
                        style = window.ResultStyle;
                    }
                    else
                        return;
                }
            }

            // Any name already on the style is overwritten here.
            style.Name = GenerateNewStyleName(baseName);

            var @group = GetCurrentSelectedGroup();

            // The style is added to HashAllStyles before the filter items below are checked, so
            // the Contains* test in a filter handler already counts it.
            HashAllStyles.Add(style);

            // If the new style's kind is hidden, its filter item is checked so the style becomes
            // visible. Checking it fires the filter handler, which can rebuild the tree before the
            // style is placed in HashStyles. Every type not named in this chain turns on the
            // custom filter.
            var styletype = style.GetType();
            if (styletype == this.chartStyleType)
            {
                if ((this.showStyles & StiStyleType.Chart) == 0)
                    this.miShowChartStyle.IsChecked = true;
            }
            else if (styletype == this.crossTabStyleType)
            {
                if ((this.showStyles & StiStyleType.CrossTab) == 0)
                    this.miShowCrossTabStyle.IsChecked = true;
            }
            else if (styletype == this.dialogStyleType)
            {
                if ((this.showStyles & StiStyleType.Dialog) == 0)
                    this.miShowDialogStyle.IsChecked = true;
            }
            else if (styletype == this.gaugeStyleType)
            {
                if ((this.showStyles & StiStyleType.Gauge) == 0)
                    this.miShowGaugeStyle.IsChecked = true;
            }
            else if (styletype == this.mapStyleType)
            {
                if ((this.showStyles & StiStyleType.Map) == 0)
                    this.miShowMapStyle.IsChecked = true;
            }
            else if (styletype == this.componentStyleType)
            {
                if ((this.showStyles & StiStyleType.Component) == 0)
                    this.miShowComponentStyle.IsChecked = true;
            }
            else if (styletype == this.tableStyleType)
            {
                if ((this.showStyles & StiStyleType.Table) == 0)
                    this.miShowTableStyle.IsChecked = true;
            }
            else
            {
                if ((this.showStyles & StiStyleType.Custom) == 0)
                    this.miShowCustomStyle.IsChecked = true;
            }

            // In the unsorted, unfiltered view the style is placed right after the selected node;
            // otherwise it is appended to the end of its collection's list.
            if (this.AllowMoveStyles)
            {
                style.CollectionName = @group;

                var selectedNode = this.treeViewStyles.SelectedItem as StiTreeViewItem;

                if (selectedNode == null || selectedNode.Tag is string)
                {
                    HashStyles[@group].Add(style);
                }
                else
                {
                    var node = (StiBaseStyle)selectedNode.Tag;
                    if (string.IsNullOrEmpty(node.CollectionName))
                    {
                        // Turns the tree index into a list index: ungrouped nodes follow
                        // HashStyles.Count - 1 group nodes, and the +1 places the new style after
                        // the selected one. Example: with two collections and the selected node at
                        // tree index 4, the list index is 2 and the style is inserted at 3.
                        int index = this.treeViewStyles.Items.IndexOf(selectedNode) - (HashStyles.Count - 1) + 1;
                        HashStyles[string.Empty].Insert(index, style);
                    }
                    else
                    {
                        var parentNode = (StiTreeViewItem)selectedNode.Parent;
                        int index = parentNode.Items.IndexOf(selectedNode) + 1;

                        HashStyles[@group].Insert(index, style);
                    }
                }
            }
            else
            {
                style.CollectionName = @group;
                HashStyles[@group].Add(style);
            }

            // The node's position is the style's index in the filtered, sorted list. A result of
            // -1 means the search hides the style, so it stays in the model without a node.
            var list = this.FilterStyles(HashStyles[@group]);
            int insIndex = list.IndexOf(style);
            if (insIndex == -1)
                return;

            // Ungrouped nodes come after the group nodes actually shown, which GetViewFolderItems
            // counts.
            if (@group == string.Empty)
                insIndex += GetViewFolderItems();

            var node2 = @group == string.Empty ? CreateNodeStyleWithoutCollName(style) : CreateNodeStyle(style);
            ItemsControl item2 = (@group != string.Empty) ? FindGroupNode(@group) : this.treeViewStyles;
            item2.Items.Insert(insIndex, node2);

            node2.BringIntoView();
            node2.IsSelected = true;

            // A custom style may have been added, so the custom filter item's visibility is
            // refreshed.
            this.miShowCustomStyle.Visibility = ContainsCustomStyles ? Visibility.Visible : Visibility.Collapsed;

            Changed = true;
        }

        /// <summary>
        /// Counts the group nodes at the top of the tree and stops at the first style node. A
        /// collection with no visible style gets no node, so the count can be lower than the number
        /// of collection keys.
        /// </summary>
        private int GetViewFolderItems()
        {
            int count = 0;

            foreach (StiTreeViewItem node in treeViewStyles.Items)
            {
                if (node.Tag is string)
                {
                    count++;
                }
                else
                {
                    break;
                }
            }

            return count;
        }

        /// <summary>
        /// Syncs the property grid and the remove and clipboard commands with the selection. With
        /// nothing selected, all of them are disabled. A group node clears the grid and enables
        /// only removal. A style node is shown in the grid and enables everything.
        /// </summary>
        private void UpdateState()
        {
            var node = treeViewStyles.SelectedItem as StiTreeViewItem;
            if (node == null)
            {
                properties.SelectedObjects = null;

                buttonRemove.IsEnabled = false;
                miRemove.IsEnabled = false;

                miStyleDuplicate.IsEnabled = false;
                miStyleCut.IsEnabled = false;
                miStyleCopy.IsEnabled = false;
                miStylePaste.IsEnabled = false;
            }
            else
            {
                if ((node.Tag is StiBaseStyle) == false)
                {
                    properties.SelectedObjects = null;

                    buttonRemove.IsEnabled = true;
                    miRemove.IsEnabled = true;

                    miStyleDuplicate.IsEnabled = false;
                    miStyleCut.IsEnabled = false;
                    miStyleCopy.IsEnabled = false;
                    miStylePaste.IsEnabled = false;

                    return;
                }

                properties.SelectedObjects = new object[1] { node.Tag };

                buttonRemove.IsEnabled = true;
                miRemove.IsEnabled = true;

                miStyleDuplicate.IsEnabled = true;
                miStyleCut.IsEnabled = true;
                miStyleCopy.IsEnabled = true;
                miStylePaste.IsEnabled = true;
            }
        }

        /// <summary>
        /// Moves the selection to the sibling after node, or to the one before if node is last,
        /// among either the root items or its group's items. When node is the only child of a
        /// group, the group is selected instead; when node is the only root item, the selection is
        /// left as it is. Callers run it before removing node.
        /// </summary>
        private void SelectNext(StiTreeViewItem node)
        {
            if (node.Parent is StiTreeView)
            {
                if (treeViewStyles.Items.Count > 1)
                {
                    int index = treeViewStyles.Items.IndexOf(node);
                    if (index + 1 <= (treeViewStyles.Items.Count - 1))
                        index++;
                    else if (index > 0)
                        index--;

                    ((StiTreeViewItem)this.treeViewStyles.Items[index]).IsSelected = true;
                }
            }
            else
            {
                var parent = (StiTreeViewItem)node.Parent;
                if (parent.Items.Count > 1)
                {
                    int index = parent.Items.IndexOf(node);
                    if (index + 1 <= (parent.Items.Count - 1))
                        index++;
                    else if (index > 0)
                        index--;

                    ((StiTreeViewItem)parent.Items[index]).IsSelected = true;
                }
                else
                {
                    if (parent != null)
                        parent.IsSelected = true;
                }
            }
        }

        /// <summary>
        /// Deletes the selected style from both model structures and removes its node from the
        /// tree. If that empties a collection, the group node and its key are removed too, after
        /// the selection has moved off the group. LockUpdateState is held throughout, and
        /// UpdateState runs once at the end.
        /// </summary>
        private void RemoveStyle()
        {
            var node = this.treeViewStyles.SelectedItem as StiTreeViewItem;
            if (node == null || !(node.Tag is StiBaseStyle))
                return;

            this.LockUpdateState = true;

            var style = (StiBaseStyle)node.Tag;
            this.HashAllStyles.Remove(style);
            if (string.IsNullOrEmpty(style.CollectionName))
                this.HashStyles[string.Empty].Remove(style);
            else
                this.HashStyles[style.CollectionName].Remove(style);

            // The parent has to be read while the node is still in the tree; once it is removed
            // from Items, its Parent is cleared.
            var parentNode = node.Parent as StiTreeViewItem;

            SelectNext(node);

            if (node.Parent is StiTreeView)
                this.treeViewStyles.Items.Remove(node);
            else
                parentNode.Items.Remove(node);

            // Ungrouped styles are skipped here, so the empty key is never removed.
            if (!string.IsNullOrEmpty(style.CollectionName))
            {
                if (this.HashStyles[style.CollectionName].Count == 0)
                {
                    SelectNext(parentNode);

                    this.treeViewStyles.Items.Remove(parentNode);
                    this.HashStyles.Remove(style.CollectionName);
                }
            }

            this.LockUpdateState = false;
            Changed = true;

            this.miShowCustomStyle.Visibility = ContainsCustomStyles ? Visibility.Visible : Visibility.Collapsed;

            UpdateState();
        }

        /// <summary>
        /// Deletes the selected group node, every style whose CollectionName equals its key, and
        /// the key itself. A style node does nothing here, since only group nodes carry a string
        /// Tag.
        /// </summary>
        private void RemoveStyleCollection()
        {
            var node = treeViewStyles.SelectedItem as StiTreeViewItem;
            if (node == null)
                return;

            if (!(node.Tag is string))
                return;

            this.LockUpdateState = true;

            var name = (string)node.Tag;

            this.SelectNext(node);
            treeViewStyles.Items.Remove(node);

            // Index-based loop so that items can be removed while scanning; the index advances
            // only when nothing was removed at that position.
            var index = 0;
            while (index < this.HashAllStyles.Count)
            {
                if (this.HashAllStyles[index].CollectionName == name)
                    this.HashAllStyles.RemoveAt(index);
                else
                    index++;
            }

            HashStyles.Remove(name);

            this.LockUpdateState = false;
            Changed = true;

            this.miShowCustomStyle.Visibility = ContainsCustomStyles ? Visibility.Visible : Visibility.Collapsed;

            UpdateState();
        }

        /// <summary>
        /// Flag helpers: AddType sets the bits of value and RemoveType clears them. Example:
        /// RemoveType(Chart | Map, Map) leaves Chart.
        /// </summary>
        private static StiStyleType AddType(StiStyleType type, StiStyleType value)
        {
            return type | value;
        }

        private static StiStyleType RemoveType(StiStyleType type, StiStyleType value)
        {
            return type & ~value;
        }

        /// <summary>
        /// Fills the model with clones of the report's styles, so edits reach the report only if OK
        /// copies them back. The empty key is added first because the rest of the window looks it
        /// up directly. Other keys are created on first use, in report order. It is called only
        /// from OnWindowLoaded; a second call would throw on the duplicate empty key.
        /// </summary>
        private void PrepareStyles()
        {
            var hashDefault = new List<StiBaseStyle>();
            HashStyles.Add(string.Empty, hashDefault);

            foreach (StiBaseStyle oldStyle in this.report.Styles)
            {
                var style = (StiBaseStyle)oldStyle.Clone();
                this.HashAllStyles.Add(style);
                if (string.IsNullOrEmpty(style.CollectionName))
                    hashDefault.Add(style);
                else
                {
                    List<StiBaseStyle> styles;
                    this.HashStyles.TryGetValue(style.CollectionName, out styles);
                    if (styles == null)
                    {
                        styles = new List<StiBaseStyle>();
                        this.HashStyles.Add(style.CollectionName, styles);
                    }

                    styles.Add(style);
                }
            }
        }

        /// <summary>
        /// Collects, without duplicates, the style names that any component references: condition
        /// styles, cross-tab styles, chart and gauge custom styles, component styles, and odd and
        /// even styles.
        /// </summary>
        private void FillUsedStylesInReport()
        {
            var components = report.GetComponents();
            foreach (StiComponent component in components)
            {
                foreach (object obItem in component.Conditions)
                {
                    var condition = obItem as StiCondition;
                    if (condition != null && condition.Style != null && condition.Style != string.Empty)
                    {
                        // Condition styles that both start and end with '##' are not counted.
                        if (!(condition.Style.StartsWith("##") && condition.Style.EndsWith("##")))
                        {
                            if (!this.hashUsedStylesInReport.Contains(condition.Style))
                                this.hashUsedStylesInReport.Add(condition.Style);
                        }
                    }
                }

                if (component is StiCrossTab)
                {
                    var crossTab = (StiCrossTab)component;
                    if (!string.IsNullOrEmpty(crossTab.CrossTabStyle) && !this.hashUsedStylesInReport.Contains(crossTab.CrossTabStyle))
                        this.hashUsedStylesInReport.Add(crossTab.CrossTabStyle);
                }

                if (component is StiGauge)
                {
                    var gauge = (StiGauge)component;
                    if (!string.IsNullOrEmpty(gauge.CustomStyleName) && !this.hashUsedStylesInReport.Contains(gauge.CustomStyleName))
                        this.hashUsedStylesInReport.Add(gauge.CustomStyleName);
                }

                if (component is StiChart)
                {
                    var chart = (StiChart)component;
                    if (!string.IsNullOrEmpty(chart.CustomStyleName) && !this.hashUsedStylesInReport.Contains(chart.CustomStyleName))
                        this.hashUsedStylesInReport.Add(chart.CustomStyleName);
                }

                if (!string.IsNullOrEmpty(component.ComponentStyle) && !this.hashUsedStylesInReport.Contains(component.ComponentStyle))
                    this.hashUsedStylesInReport.Add(component.ComponentStyle);

                var odd = component as IStiOddEvenStyles;
                if (odd != null)
                {
                    if (!string.IsNullOrEmpty(odd.OddStyle) && !this.hashUsedStylesInReport.Contains(odd.OddStyle))
                        this.hashUsedStylesInReport.Add(odd.OddStyle);

                    if (!string.IsNullOrEmpty(odd.EvenStyle) && !this.hashUsedStylesInReport.Contains(odd.EvenStyle))
                        this.hashUsedStylesInReport.Add(odd.EvenStyle);
                }
            }
        }

        /// <summary>
        /// Maps the style's exact type to its StiStyleType flag and tests that flag against
        /// showStyles. Any type that is not listed falls under the Custom flag.
        /// </summary>
        private bool AllowShowingStyle(StiBaseStyle style)
        {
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
        /// Builds the visible sequence for one list. It applies the type filter, then a
        /// case-insensitive substring match on Name while a search is active, then ordering by Name
        /// for Asc or Desc. With no sort the stored order is kept, which is what gives manual moves
        /// their meaning. A new list is returned, so IndexOf on it gives a node's display position.
        /// </summary>
        private List<StiBaseStyle> FilterStyles(List<StiBaseStyle> list)
        {
            var enumerable = list.Where(x => AllowShowingStyle(x));

            if (this.findText != null)
            {
                var lowerFindText = this.findText.ToLowerInvariant();
                enumerable = enumerable.Where(x => x.Name.ToLowerInvariant().Contains(lowerFindText));
            }

            switch (this.sortType)
            {
                case StiDictionarySortOrder.Asc:
                    {
                        return enumerable.OrderBy(x => x.Name).ToList();
                    }
                case StiDictionarySortOrder.Desc:
                    {
                        return enumerable.OrderByDescending(x => x.Name).ToList();
                    }
            }

            return enumerable.ToList();
        }

        /// <summary>
        /// Returns the collection keys without the empty key, sorted by name for Asc or Desc and in
        /// dictionary enumeration order otherwise. Group nodes appear in the tree in this order.
        /// </summary>
        private List<string> GetSortCategories()
        {
            List<string> result = this.HashStyles.Keys.ToList();
            result.Remove(string.Empty);

            switch (sortType)
            {
                case StiDictionarySortOrder.Asc:
                    return result.OrderBy(x => x).ToList();
                case StiDictionarySortOrder.Desc:
                    return result.OrderByDescending(x => x).ToList();
            }

            return result;
        }

        /// <summary>
        /// Creates the node for a style inside a collection: a header grid with the preview as
        /// child 0 and, if the report uses the style's name, a 12-pixel blue dot on the right. Tag
        /// is the style object itself, which Build uses to restore the selection.
        /// </summary>
        private StiTreeViewItem CreateNodeStyle(StiBaseStyle style)
        {
            var image = GetStyleItem(style, 70);
            image.Margin = new Thickness(0, 4, 0, 4);
            var headerGrid = new Grid();
            headerGrid.Children.Add(image);

            if (hashUsedStylesInReport.Contains(style.Name))
            {
                var e = new System.Windows.Shapes.Ellipse
                {
                    Width = 12,
                    Height = 12,
                    HorizontalAlignment = System.Windows.HorizontalAlignment.Right,
                    VerticalAlignment = System.Windows.VerticalAlignment.Center,
                    Margin = new Thickness(0, 0, 12, 0)
                };

                e.Stroke = System.Windows.Media.Brushes.White;
                e.StrokeThickness = 2;
                e.IsHitTestVisible = false;
                e.Fill = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(34, 118, 213));
                headerGrid.Children.Add(e);
            }

            var item = new StiTreeViewItem();
            item.Header = headerGrid;
            item.Tag = style;

            return item;
        }

        /// <summary>
        /// Same layout for an ungrouped style, with the smaller preview offset, a 9-pixel left
        /// margin and the expander column hidden.
        /// </summary>
        private StiTreeViewItem CreateNodeStyleWithoutCollName(StiBaseStyle style)
        {
            var image = GetStyleItem(style, 45);
            image.Margin = new Thickness(9, 4, 0, 4);
            var headerGrid = new Grid();
            headerGrid.Children.Add(image);

            if (hashUsedStylesInReport.Contains(style.Name))
            {
                var e = new System.Windows.Shapes.Ellipse
                {
                    Width = 12,
                    Height = 12,
                    HorizontalAlignment = System.Windows.HorizontalAlignment.Right,
                    VerticalAlignment = System.Windows.VerticalAlignment.Center,
                    Margin = new Thickness(0, 0, 12, 0)
                };

                e.Stroke = System.Windows.Media.Brushes.White;
                e.StrokeThickness = 2;
                e.IsHitTestVisible = false;
                e.Fill = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(34, 118, 213));
                headerGrid.Children.Add(e);
            }

            var item = new StiTreeViewItem
            {
                HideColumnExpander = true
            };

            item.Header = headerGrid;
            item.Tag = style;

            return item;
        }

        /// <summary>
        /// Creates a group node: header grid, then a horizontal StackPanel holding the folder Image
        /// and the TextBlock. UpdateNodeContent, InvokeRenameGroup and the expand handlers index
        /// into this exact layout. Tag is the collection key.
        /// </summary>
        private StiTreeViewItem CreateNodeGroup(string key, List<StiBaseStyle> filteredList)
        {
            bool isExpanded = this.hashExpandedCollections.Contains(key);

            int count = filteredList == null ? 0 : filteredList.Count();
            // The match count is shown only during a search. Example: 'Headers (3)' when three
            // styles in Headers match.
            string group = findText == null ? key : $"{key} ({count})";

            var image = new Image()
            {
                Width = 32,
                Height = 32,
                Margin = new Thickness(0, 2, 0, 2),
                Source = isExpanded ? this.bitmapOpen : this.bitmapOpen1,
                Stretch = Base.StiScaleUI.Id == Base.SystemScaleID.x1 ? System.Windows.Media.Stretch.None : System.Windows.Media.Stretch.Uniform
            };

            var tb = new TextBlock
            {
                VerticalAlignment = System.Windows.VerticalAlignment.Center,
                Margin = new Thickness(4, 0, 1, 0),
                Text = group
            };

            var sp = new StackPanel
            {
                Orientation = Orientation.Horizontal,
                IsHitTestVisible = false
            };

            sp.Children.Add(image);
            sp.Children.Add(tb);

            var grid = new Grid();
            grid.Children.Add(sp);

            var item = new StiTreeViewItem
            {
                IsExpanded = isExpanded,
                Header = grid,
                Tag = key
            };

            // The expand and collapse handlers swap the folder image and record the key in
            // hashExpandedCollections.
            item.Expanded += OnNodeCategoryExpanded;
            item.Collapsed += OnNodeCategoryCollapsed;

            return item;
        }

        /// <summary>
        /// Recreates the whole tree from the model. It adds a group node for each collection that
        /// has at least one visible style, in GetSortCategories order and filled with its filtered
        /// styles, and then adds the filtered ungrouped styles at root level. LockUpdateState stays
        /// on during the rebuild, and UpdateState runs once at the end.
        /// </summary>
        private void Build()
        {
            LockUpdateState = true;

            // The selected Tag is saved before Clear because clearing the tree loses the
            // selection. The node whose Tag equals it is reselected as it is created.
            if (this.treeViewStyles.SelectedItem != null)
                this.selectedNodeTag = ((StiTreeViewItem)this.treeViewStyles.SelectedItem).Tag;

            this.treeViewStyles.Items.Clear();

            var list = GetSortCategories();
            if (list.Count > 0)
            {
                foreach (var key in list)
                {
                    var filteredList = this.FilterStyles(this.HashStyles[key]);

                    // A collection with no visible style gets no node, which is why
                    // GetViewFolderItems and FindGroupNode have to cope with missing groups.
                    if (filteredList.Count > 0)
                    {
                        StiTreeViewItem parentNode = CreateNodeGroup(key, filteredList);
                        this.treeViewStyles.Items.Add(parentNode);
                        if (this.selectedNodeTag != null && this.selectedNodeTag.Equals(key))
                        {
                            this.selectedNodeTag = null;
                            parentNode.IsSelected = true;
                        }

                        foreach (var style in filteredList)
                        {
                            var cNode = CreateNodeStyle(style);
                            parentNode.Items.Add(cNode);
                            if (this.selectedNodeTag != null && this.selectedNodeTag.Equals(style))
                            {
                                this.selectedNodeTag = null;
                                cNode.IsSelected = true;
                            }
                        }
                    }
                }
            }

            // Ungrouped styles are added after all group nodes, at root level.
            var defFilteredList = this.FilterStyles(this.HashStyles[string.Empty]);

            if (defFilteredList.Count > 0)
            {
                foreach (var style in defFilteredList)
                {
                    var cNode = this.CreateNodeStyleWithoutCollName(style);
                    this.treeViewStyles.Items.Add(cNode);
                    if (this.selectedNodeTag != null && this.selectedNodeTag.Equals(style))
                    {
                        this.selectedNodeTag = null;
                        cNode.IsSelected = true;
                    }
                }
            }

            this.miShowCustomStyle.Visibility = ContainsCustomStyles ? Visibility.Visible : Visibility.Collapsed;

            LockUpdateState = false;

            // Clears a saved Tag that matched no node, for example a style that is now hidden, so
            // it cannot affect a later rebuild.
            this.selectedNodeTag = null;
            UpdateState();
        }

        /// <summary>
        /// Searches only the top-level nodes and compares keys case-insensitively. It returns null
        /// when the collection has no node, for example when all of its styles are hidden.
        /// </summary>
        private StiTreeViewItem FindGroupNode(string key)
        {
            var tempKey = key.ToLowerInvariant();
            foreach (StiTreeViewItem node in this.treeViewStyles.Items)
            {
                if (node.Tag is string && ((string)node.Tag).ToLowerInvariant() == tempKey)
                    return node;
            }

            return null;
        }

        /// <summary>
        /// The key must already be in HashStyles, so that its sorted position exists. The node goes
        /// before the first shown group node that sorts after it; groups hidden by a filter have no node.
        /// </summary>
        private StiTreeViewItem CreateNewGroupNode(string key, List<StiBaseStyle> filteredList = null)
        {
            var sortCategories = this.GetSortCategories();
            int index = 0;
            // Example: categories [A, C, D], shown groups A and D, and key C. A's position 0 is
            // less than 1, so index advances; D's position 2 is not, so the node goes in at 1.
            while (index < this.GetViewFolderItems() &&
                sortCategories.IndexOf((string)((StiTreeViewItem)this.treeViewStyles.Items[index]).Tag) < sortCategories.IndexOf(key))
                index++;

            var parentNode = this.CreateNodeGroup(key, filteredList);
            // A newly created group starts expanded, so the style inserted into it is visible. It
            // is not added to hashExpandedCollections here.
            parentNode.IsExpanded = true;

            this.treeViewStyles.Items.Insert(index, parentNode);

            return parentNode;
        }

        /// <summary>
        /// Moves a dragged style in the model and inserts a new node for it where it was dropped.
        /// dropTo null means the empty area of the tree, and isUp means before the target style
        /// rather than after it.
        /// </summary>
        internal void ProcessDropStyleTo(StiTreeViewItem dragNode, StiTreeViewItem dropTo, bool isUp)
        {
            var dragStyle = (StiBaseStyle)dragNode.Tag;
            // The style is first taken out of its old list. A collection left empty loses its key
            // and group node, unless the drop target is that same group node, which needs both to
            // stay.
            if (string.IsNullOrEmpty(dragStyle.CollectionName))
            {
                HashStyles[string.Empty].Remove(dragStyle);
            }
            else
            {
                var styles = HashStyles[dragStyle.CollectionName];
                styles.Remove(dragStyle);

                if (styles.Count == 0)
                {
                    if (!(dropTo?.Tag is string && (string)dropTo.Tag == dragStyle.CollectionName))
                    {
                        var oldGroupNode = FindGroupNode(dragStyle.CollectionName);
                        this.treeViewStyles.Items.Remove(oldGroupNode);

                        HashStyles.Remove(dragStyle.CollectionName);
                    }
                }
            }

            // The style is treated as ungrouped until one of the branches below assigns the target
            // collection.
            dragStyle.CollectionName = string.Empty;
            // Dropped on empty space or on an ungrouped style: the style becomes ungrouped and is
            // placed before or after the target, or at the end.
            if (dropTo == null || (dropTo.Tag is StiBaseStyle && string.IsNullOrEmpty(((StiBaseStyle)dropTo.Tag).CollectionName)))
            {
                var list = HashStyles[string.Empty];

                if (dropTo != null)
                {
                    int index = list.IndexOf((StiBaseStyle)dropTo.Tag);
                    // Since the dragged style has already been removed, this index is relative to
                    // the remaining items.
                    if (!isUp) index++;

                    list.Insert(index, dragStyle);
                }
                else
                    list.Add(dragStyle);

                // Tree index is the list index plus the number of collection keys. Example: with
                // two collections, list index 0 gives tree index 2.
                var index2 = list.IndexOf(dragStyle) + (HashStyles.Count - 1);
                var node = CreateNodeStyleWithoutCollName(dragStyle);
                this.treeViewStyles.Items.Insert(index2, node);
                node.IsSelected = true;

                node.BringIntoView();
            }
            else if (dropTo.Tag is string)
            {
                var groupKey = (string)dropTo.Tag;
                var list = HashStyles[groupKey];
                list.Add(dragStyle);

                var index = list.IndexOf(dragStyle);
                dragStyle.CollectionName = groupKey;
                var groupNode = FindGroupNode(groupKey);
                var node = CreateNodeStyle(dragStyle);
                groupNode.Items.Insert(index, node);

                node.IsSelected = true;
                node.BringIntoView();
            }
            else
            {
                var dropStyle = (StiBaseStyle)dropTo.Tag;
                var groupKey = dropStyle.CollectionName;

                var groupList = HashStyles[groupKey];

                var index = groupList.IndexOf(dropStyle);

                if (!isUp) index++;

                dragStyle.CollectionName = groupKey;
                groupList.Insert(index, dragStyle);

                var node = CreateNodeStyle(dragStyle);
                var groupNode = FindGroupNode(groupKey);
                groupNode.Items.Insert(index, node);

                node.IsSelected = true;
                node.BringIntoView();
            }
            // Refreshes the grid and commands for the newly selected node.
            UpdateState();
        }

        /// <summary>
        /// Renames a collection; nothing happens if a key exactly equal to newName already exists,
        /// which also blocks renaming to the empty key. It rewrites the caption, re-keys the list,
        /// sets every member's CollectionName and moves the node to the new name's position in
        /// GetSortCategories.
        /// </summary>
        internal void InvokeRenameGroup(StiTreeViewItem node, string newName)
        {
            if (HashStyles.ContainsKey(newName))
                return;

            var headerGrid = (Grid)node.Header;

            var panel = (Panel)headerGrid.Children[0];
            var textBlok = (TextBlock)panel.Children[1];

            textBlok.Text = newName;

            var oldName = (string)node.Tag;
            var list = HashStyles[oldName];

            HashStyles.Remove(oldName);

            // Tag is the key, so it changes together with the dictionary entry; FindGroupNode and
            // Build find the group through it.
            node.Tag = newName;

            HashStyles.Add(newName, list);

            this.treeViewStyles.Items.Remove(node);
            foreach (var style in list)
            {
                style.CollectionName = newName;
            }

            // The node is removed above and reinserted at the new name's index among the sorted
            // categories.
            var sortList = this.GetSortCategories();
            var index = sortList.IndexOf(newName);
            this.treeViewStyles.Items.Insert(index, node);

            node.IsSelected = true;
            node.BringIntoView();

            Changed = true;
        }

        /// <summary>
        /// Applies an inline rename. It is rejected if any style, including this one, already has
        /// newName when case is ignored. The node is removed, the name and the rename record are
        /// updated, and a new node is inserted where the renamed style now falls in the filtered,
        /// sorted list.
        /// </summary>
        internal void InvokeRenameStyle(StiTreeViewItem node, string newName)
        {
            if (HashAllStyles.FirstOrDefault(x => x.Name.ToLowerInvariant() == newName.ToLowerInvariant()) != null)
                return;

            var dragStyle = (StiBaseStyle)node.Tag;

            // The parent is either the tree itself or a group node; both are ItemsControls, so the
            // new node goes back into the same container.
            var colNode = (ItemsControl)node.Parent;
            colNode.Items.Remove(node);

            var oldName = dragStyle.Name;
            dragStyle.Name = newName;

            // If this style was already renamed in this session, its record is updated so OK maps
            // the first old name straight to the latest one. Example: Title to Head and then Head
            // to Caption leave one record, Title to Caption.
            var data = this.hashChangeName.FirstOrDefault(x => x.NewName == oldName);
            if (data != null)
                data.NewName = newName;
            else
                this.hashChangeName.Add(new StiStyleDesignerChangeName(oldName, newName));

            var filteredList = this.FilterStyles(this.HashStyles[dragStyle.CollectionName]);
            var index = filteredList.IndexOf(dragStyle);

            StiTreeViewItem node2 = null;
            if (string.IsNullOrEmpty(dragStyle.CollectionName))
            {
                // Ungrouped nodes sit after HashStyles.Count - 1 group nodes.
                index = index + (this.HashStyles.Count - 1);
                node2 = CreateNodeStyleWithoutCollName(dragStyle);
            }
            else
            {
                node2 = CreateNodeStyle(dragStyle);
            }

            colNode.Items.Insert(index, node2);

            node2.IsSelected = true;
            node2.BringIntoView();

            Changed = true;
        }

        private void ProcessRenameNode()
        {
            var prop = this.treeViewStyles.SelectedItem as StiTreeViewItem;
            if (prop == null)
                return;

            // Starts an inline edit on the selected node, which can be a style or a group. Escape
            // in OnWindowKeyDown calls Collect on the stored action.
            this.EditableAction = StiEditableStyleNodeAction.Run(this, prop);
        }

        /// <summary>
        /// Swaps the selected style with the previous one in both the tree and its list. It runs
        /// only while AllowMoveStyles holds, so node positions equal list positions. The first item
        /// in a list does not move.
        /// </summary>
        private void ProcessMoveUp()
        {
            if (!this.AllowMoveStyles)
                return;

            var node = this.treeViewStyles.SelectedItem as StiTreeViewItem;
            if (node == null || !(node.Tag is StiBaseStyle))
                return;

            var style = (StiBaseStyle)node.Tag;
            if (node.Parent is StiTreeView)
            {
                // For a root-level style, the group count is subtracted to get its list index.
                // Example: with two collections, the node at tree index 3 is list item 1; it moves
                // to list 0 and tree index 2.
                int count = this.HashStyles.Count - 1;
                int index = this.treeViewStyles.Items.IndexOf(node) - count;
                if (index == 0)
                    return;

                this.treeViewStyles.Items.Remove(node);
                this.treeViewStyles.Items.Insert((index - 1) + count, node);

                var list = this.HashStyles[string.Empty];
                list.RemoveAt(index);
                list.Insert(index - 1, style);
            }
            else
            {
                var parent = (StiTreeViewItem)node.Parent;
                var groupKey = (string)parent.Tag;

                var index = parent.Items.IndexOf(node);
                if (index == 0)
                    return;

                parent.Items.Remove(node);
                parent.Items.Insert(index - 1, node);

                var list = this.HashStyles[groupKey];
                list.RemoveAt(index);
                list.Insert(index - 1, style);
            }

            node.IsSelected = true;
            node.BringIntoView();
        }

        /// <summary>
        /// Mirror of ProcessMoveUp: it swaps the selected style with the next one, and the last
        /// item in a list does not move.
        /// </summary>
        private void ProcessMoveDown()
        {
            if (!this.AllowMoveStyles)
                return;

            var node = this.treeViewStyles.SelectedItem as StiTreeViewItem;
            if (node == null || !(node.Tag is StiBaseStyle))
                return;

            var style = (StiBaseStyle)node.Tag;
            if (node.Parent is StiTreeView)
            {
                int count = this.HashStyles.Count - 1;
                int index = this.treeViewStyles.Items.IndexOf(node) - count;

                var list = this.HashStyles[string.Empty];
                // For the last ungrouped item the list index equals Count - 1, so it stays in
                // place.
                if (index == list.Count - 1)
                    return;

                this.treeViewStyles.Items.Remove(node);
                this.treeViewStyles.Items.Insert((index + 1) + count, node);

                list.RemoveAt(index);
                list.Insert(index + 1, style);
            }
            else
            {
                var parent = (StiTreeViewItem)node.Parent;
                var groupKey = (string)parent.Tag;

                var index = parent.Items.IndexOf(node);

                var list = this.HashStyles[groupKey];

                if (index == list.Count - 1)
                    return;

                parent.Items.Remove(node);
                parent.Items.Insert(index + 1, node);

                list.RemoveAt(index);
                list.Insert(index + 1, style);
            }

            node.IsSelected = true;
            node.BringIntoView();
        }

        /// <summary>
        /// Adds a clone of the selected style next to it through AddStyle, which replaces the name.
        /// For a style named Header, the clone's name becomes HeaderCopy, the baseName becomes
        /// HeaderCopyCopy, and the added style is named HeaderCopyCopy1.
        /// </summary>
        private void ProcessStyleDuplicate()
        {
            var node = this.treeViewStyles.SelectedItem as StiTreeViewItem;
            if (node == null || !(node.Tag is StiBaseStyle))
                return;

            var newStyle = ((StiBaseStyle)node.Tag).Clone() as StiBaseStyle;
            newStyle.Name += "Copy";

            this.AddStyle(newStyle, null, $"{newStyle.Name}Copy");

            Changed = true;
        }

        /// <summary>
        /// Each of these New handlers passes a fresh default style together with its type, so
        /// AddStyle can offer the based-on dialog for that type.
        /// </summary>
        private void ProcessNewCrossTabStyle()
        {
            this.AddStyle(new StiCrossTabStyle(), typeof(StiCrossTabStyle));
        }

        private void ProcessNewTableStyle()
        {
            this.AddStyle(new StiTableStyle(), typeof(StiTableStyle));
        }

        private void ProcessNewIndicatorStyle()
        {
            this.AddStyle(new StiIndicatorStyle(), typeof(StiIndicatorStyle));
        }

        private void ProcessNewProgressStyle()
        {
            this.AddStyle(new StiProgressStyle(), typeof(StiProgressStyle));
        }

        private void ProcessNewChartStyle()
        {
            this.AddStyle(new StiChartStyle(), typeof(StiChartStyle));
        }

        private void ProcessNewGaugeStyle()
        {
            this.AddStyle(new StiGaugeStyle(), typeof(StiGaugeStyle));
        }

        private void ProcessNewMapStyle()
        {
            this.AddStyle(new StiMapStyle(), typeof(StiMapStyle));
        }

        /// <summary>
        /// Component and dialog styles pass no styleType, so no based-on dialog is shown for them.
        /// </summary>
        private void ProcessNewComponentStyle()
        {
            this.AddStyle(new StiStyle(), null);
        }

        private void ProcessNewDialogStyle()
        {
            this.AddStyle(new StiDialogStyle(), null);
        }

        /// <summary>
        /// Creates an instance of a type supplied by the host; a type that does not yield a
        /// StiBaseStyle is ignored.
        /// </summary>
        private void ProcessNewCustomStyle(Type type)
        {
            var style = StiActivator.CreateObject(type) as StiBaseStyle;
            if (style != null)
                this.AddStyle(style, null);
        }

        /// <summary>
        /// Delete command: a style node removes the style, and any other node removes the whole
        /// collection.
        /// </summary>
        private void ProcessRemove()
        {
            var node = this.treeViewStyles.SelectedItem as StiTreeViewItem;
            if (node == null)
                return;

            if (node.Tag is StiBaseStyle)
            {
                this.RemoveStyle();
            }
            else
            {
                this.RemoveStyleCollection();
            }
        }

        /// <summary>
        /// Copy runs before the removal because RemoveStyle changes the selection.
        /// </summary>
        private void ProcessStyleCut()
        {
            ProcessStyleCopy();

            RemoveStyle();
        }

        /// <summary>
        /// Puts the selected style on the clipboard as JSON text in report save mode;
        /// ProcessStylePaste reads that text back.
        /// </summary>
        private void ProcessStyleCopy()
        {
            var node = this.treeViewStyles.SelectedItem as StiTreeViewItem;
            if (node == null || !(node.Tag is StiBaseStyle))
                return;

            Changed = true;

            var style = (StiBaseStyle)node.Tag;
            var str = style.SaveToJsonObject(StiJsonSaveMode.Report).ToString();

            StiWpfClipboard.Set(str);
        }

        /// <summary>
        /// Reads JSON text from the clipboard and adds the style it describes under a fresh name. A
        /// copied style named Header is pasted as HeaderCopy1. Text that does not parse as a JSON
        /// object ends up in the catch and is shown to the user.
        /// </summary>
        private void ProcessStylePaste()
        {
            try
            {
                var str = StiWpfClipboard.Get();
                if (string.IsNullOrEmpty(str))
                    return;

                var jObject = (JObject)JsonConvert.DeserializeObject(str);
                var style = StiStylesCollection.LoadStyleFromJObject(jObject);

                Changed = true;
                this.AddStyle(style, null, $"{style.Name}Copy");
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }

        /// <summary>
        /// Writes all edited styles, in HashAllStyles order, to a style sheet file; the report
        /// itself is not changed.
        /// </summary>
        private void ProcessStyleSave()
        {
            using (var dialog = new System.Windows.Forms.SaveFileDialog())
            {
                dialog.Filter = StiLocalization.Get("FileFilters", "StylesFiles");
                dialog.RestoreDirectory = true;
                dialog.Title = StiHint.CreateHint(StiLocalization.Get("FormStyleDesigner", "Save"));
                dialog.FileName = StiLocalization.Get("PropertyMain", "Styles");
                dialog.DefaultExt = "sts";

                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK &&
                    !string.IsNullOrEmpty(dialog.FileName))
                {
                    // Styles are written in HashAllStyles order, so the file records each style's
                    // CollectionName rather than the tree layout.
                    var col = new StiStylesCollection();
                    foreach (StiBaseStyle style in this.HashAllStyles)
                    {
                        col.Add(style);
                    }

                    var file = new StiStylesSheet(col);
                    file.Save(dialog.FileName);
                }
            }
        }

        /// <summary>
        /// Replaces the whole working set with the styles from a chosen file. The file is read as
        /// JSON when it checks as a JSON file, and with the other loader otherwise. Both model
        /// structures and the expanded-group list are reset, the empty key is recreated, and the
        /// tree is rebuilt.
        /// </summary>
        private void ProcessStyleOpen()
        {
            using (var dialog = new System.Windows.Forms.OpenFileDialog())
            {
                dialog.Filter = StiLocalization.Get("FileFilters", "StylesFiles");
                dialog.Title = StiHint.CreateHint(StiLocalization.Get("FormStyleDesigner", "Open"));
                dialog.RestoreDirectory = true;

                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    if (!string.IsNullOrEmpty(dialog.FileName))
                    {
                        this.Changed = true;

                        var file = new StiStylesSheet(new StiStylesCollection());

                        if (StiJsonChecker.IsValidJsonFile(dialog.FileName))
                            file.LoadFromJsonFile(dialog.FileName);
                        else
                            file.Load(dialog.FileName);

                        this.HashAllStyles.Clear();
                        this.HashStyles.Clear();
                        this.hashExpandedCollections.Clear();

                        // The empty key is recreated before the loop because ungrouped styles are
                        // added to it directly.
                        this.HashStyles.Add(string.Empty, new List<StiBaseStyle>());
                        foreach (StiBaseStyle style in file.Styles)
                        {
                            this.HashAllStyles.Add(style);

                            if (string.IsNullOrEmpty(style.CollectionName))
                            {
                                this.HashStyles[string.Empty].Add(style);
                            }
                            else
                            {
                                if (!this.HashStyles.ContainsKey(style.CollectionName))
                                {
                                    this.HashStyles.Add(style.CollectionName, new List<StiBaseStyle>());
                                }
                                this.HashStyles[style.CollectionName].Add(style);
                            }
                        }

                        this.Build();
                    }
                }
            }
        }

        /// <summary>
        /// Creates styles from the formatting of the selected components, including their children,
        /// on the current page. Pages and table cells are skipped. The style kind follows the first
        /// component type that matches, and any other component gets a plain component style with
        /// both alignment options turned off. A style identical to one already gathered is added
        /// only once.
        /// </summary>
        private void ProcessStyleGet()
        {
            // The undo point is recorded before anything changes; the second call further down
            // does nothing because Changed is already set.
            this.CheckUndoRedo();

            var list = new List<StiBaseStyle>();
            var components = report.GetCurrentPage().GetSelectedComponentsWithChilds();
            foreach (StiComponent comp in components)
            {
                if (comp is StiPage || comp is IStiTableCell)
                    continue;

                StiBaseStyle style;
                if (comp is StiChart)
                {
                    style = new StiChartStyle();
                    style.GetStyleFromComponent(comp, StiStyleElements.All);
                }
                else if (comp is StiCrossTab)
                {
                    style = new StiCrossTabStyle();
                    style.GetStyleFromComponent(comp, StiStyleElements.All);
                }
                else if (comp is StiSparkline)
                {
                    style = new StiIndicatorStyle();
                    style.GetStyleFromComponent(comp, StiStyleElements.All);
                }
                else if (comp is IStiProgressElement)
                {
                    style = new StiProgressStyle();
                    style.GetStyleFromComponent(comp, StiStyleElements.All);
                }
                else if (comp is StiGauge)
                {
                    style = new StiGaugeStyle();
                    style.GetStyleFromComponent(comp, StiStyleElements.All);
                }
                else if (comp is StiMap)
                {
                    style = new StiMapStyle();
                    style.GetStyleFromComponent(comp, StiStyleElements.All);
                }
                else if (comp is StiTable)
                {
                    style = new StiTableStyle();
                    style.GetStyleFromComponent(comp, StiStyleElements.All);
                }
                else
                {
                    style = new StiStyle();
                    style.GetStyleFromComponent(comp, StiStyleElements.All);

                    ((StiStyle)style).AllowUseHorAlignment = false;
                    ((StiStyle)style).AllowUseVertAlignment = false;
                }

                // Example: a component named Text1 gives Text1Style1 if no style has that name
                // yet.
                style.Name = GenerateNewStyleName(comp.Name + "Style");
                style.Description = string.Format("Style based on formating of '{0}' component", comp.Name);

                // The new style is compared only with styles gathered in this call, not with
                // styles already in the designer.
                bool exists = false;
                foreach (var item in list)
                {
                    if (item.Equals(style, false, false))
                    {
                        exists = true;
                        break;
                    }
                }

                if (!exists)
                    list.Add(style);
            }

            this.CheckUndoRedo();
            // Each AddStyle inserts and selects a node. The lock keeps those selections from
            // refreshing the grid, and UpdateState runs once afterwards.
            this.LockUpdateState = true;
            foreach (var style in list)
            {
                this.AddStyle(style, null);
            }
            this.LockUpdateState = false;

            this.UpdateState();
        }

        /// <summary>
        /// Adds a generated set of styles from StiStylesCreateWindow. Changed is set even when the
        /// set turns out to be empty. With the remove-existing option checked, the model and the
        /// tree are cleared first.
        /// </summary>
        private void ProcessStylesCreate()
        {
            var style = new StiStylesCreateWindow(this, this.report) { Owner = this };
            style.ShowDialog();
            if (style.DialogResult == false) return;

            this.Changed = true;

            if (style.Styles == null || style.Styles.Count <= 0)
                return;

            if (style.checkBoxRemoveExistingStyles.IsChecked == true)
            {
                this.HashAllStyles.Clear();
                this.HashStyles.Clear();
                this.hashExpandedCollections.Clear();

                this.HashStyles.Add(string.Empty, new List<StiBaseStyle>());
                this.treeViewStyles.Items.Clear();
            }

            // A key is created here only for the first style's collection, and that collection is
            // marked expanded so its group opens after Build.
            var key = style.Styles[0].CollectionName;
            if (!this.HashStyles.ContainsKey(key))
            {
                this.HashStyles.Add(key, new List<StiBaseStyle>());
            }

            if (!this.hashExpandedCollections.Contains(key))
            {
                this.hashExpandedCollections.Add(key);
            }

            // Each style joins the list of its own CollectionName, or the empty key's list when it
            // has none.
            foreach (StiBaseStyle st in style.Styles)
            {
                this.HashAllStyles.Add(st);

                if (string.IsNullOrEmpty(st.CollectionName))
                {
                    this.HashStyles[string.Empty].Add(st);
                }
                else
                {
                    this.HashStyles[st.CollectionName].Add(st);
                }
            }

            // The tree is rebuilt once for the whole set, and then the first style's group is
            // selected if it has a node.
            this.Build();

            var item = this.FindGroupNode(key);
            if (item != null)
                item.IsSelected = true;
        }

        /// <summary>
        /// Copies the search box into findText, turning empty text into null, and returns true only
        /// when the value changed, so callers rebuild only then.
        /// </summary>
        private bool ProcessFind()
        {
            if (this.textBoxFindComponent.Text.Length == 0)
            {
                if (findText != null)
                {
                    findText = null;
                    return true;
                }
            }
            else
            {
                if (findText != this.textBoxFindComponent.Text)
                {
                    findText = this.textBoxFindComponent.Text;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Empties the search box and clears findText; returns true if a search had been active.
        /// </summary>
        private bool ProcessCleanFind()
        {
            this.textBoxFindComponent.Text = string.Empty;

            if (findText != null)
            {
                findText = null;
                return true;
            }

            return false;
        }
        #endregion

        #region Events
        /// <summary>
        /// Runs once, because it unsubscribes itself. Used names are gathered first because node
        /// creation reads them for the dot, and PrepareStyles has to fill the model before Build
        /// reads it. dragDropAction is created last; the selection handler does not reach it during
        /// this first Build because LockUpdateState is set.
        /// </summary>
        private void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.Loaded -= this.OnWindowLoaded;
            this.FillUsedStylesInReport();
            this.PrepareStyles();
            this.Build();
            this.dragDropAction = new StiStylesDragDropAction(this);
        }

        /// <summary>
        /// Only the sort order is persisted; filters and search are not saved.
        /// </summary>
        private void OnWindowClosed(object sender, EventArgs e)
        {
            StiSettings.Load();
            StiSettings.Set("StiStyleDesigner", "Sort", (int) this.sortType);
            StiSettings.Save();
        }

        /// <summary>
        /// Keyboard shortcuts. Shift is tested first, so a combination that includes both Shift and
        /// Control takes the Shift branch. Shift+Up or Shift+Down moves the style and Shift+Insert
        /// pastes. Ctrl+Insert or Ctrl+C copies, Ctrl+V pastes and Ctrl+X cuts. Otherwise Escape
        /// ends an inline edit or closes the window, Delete removes, and F2 starts a rename.
        /// </summary>
        private void OnWindowKeyDown(object sender, KeyEventArgs e)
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
                            EditableAction.Collect();
                        }
                        else
                        {
                            this.Close();
                        }
                        break;

                    case Key.Delete:
                        e.Handled = true;
                        this.ProcessRemove();
                        break;

                    case Key.F2:
                        e.Handled = true;
                        ProcessRenameNode();
                        break;
                }
            }
        }

        /// <summary>
        /// Commits the working set. It marks the report modified, records an undo point, and
        /// refills the target collection with the styles of every collection followed by the
        /// ungrouped ones. It then rewrites style references for each recorded rename and closes
        /// the dialog with a true result.
        /// </summary>
        private void OnOKClick(object sender, RoutedEventArgs e)
        {
            if (this.designerControl.Report != null)
                this.designerControl.Report.IsModified = true;

            this.designerControl.UndoRedoSave(StiLocalization.Get("PropertyMain", "Styles"));

            this.styles.Clear();

            // Grouped styles are added first, in dictionary order; the ungrouped list is appended
            // afterwards.
            foreach (var styleStr in this.HashStyles)
            {
                if (styleStr.Key != string.Empty)
                {
                    foreach (var style in styleStr.Value)
                    {
                        this.styles.Add(style);
                    }
                }
            }

            foreach (var style in this.HashStyles[string.Empty])
            {
                this.styles.Add(style);
            }

            // For each rename record, every component is checked: its ComponentStyle, each
            // condition's style, and the even and odd styles of data bands.
            if (this.hashChangeName.Count > 0)
            {
                StiComponentsCollection components = this.report.GetComponents();

                foreach (StiStyleDesignerChangeName resItem in this.hashChangeName)
                {
                    foreach (StiComponent comp in components)
                    {
                        if (comp.ComponentStyle == resItem.OldName)
                        {
                            comp.ComponentStyle = resItem.NewName;
                        }

                        if (comp.Conditions != null && comp.Conditions.Count > 0)
                        {
                            for (int index1 = 0; index1 < comp.Conditions.Count; index1++)
                            {
                                StiCondition condition = comp.Conditions[index1] as StiCondition;
                                if (condition != null && condition.Style == resItem.OldName)
                                {
                                    condition.Style = resItem.NewName;
                                }
                            }
                        }

                        var databand = comp as StiDataBand;
                        if (databand != null)
                        {
                            if (databand.EvenStyle == resItem.OldName)
                            {
                                databand.EvenStyle = resItem.NewName;
                            }
                            if (databand.OddStyle == resItem.OldName)
                            {
                                databand.OddStyle = resItem.NewName;
                            }
                        }
                    }
                }
            }

            this.DialogResult = true;
        }

        /// <summary>
        /// Discards the edits: only clones were changed, so closing is enough. Changed is reset so
        /// the window reports no modification.
        /// </summary>
        private void OnCancelClick(object sender, RoutedEventArgs e)
        {
            this.Changed = false;

            this.Close();
        }

        /// <summary>
        /// Ignored while code is changing the tree (LockUpdateState) and while a drag and drop is
        /// active.
        /// </summary>
        private void OnTvStylesSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            e.Handled = true;

            if (this.LockUpdateState) return;
            if (this.dragDropAction.IsDragDropActive) return;

            UpdateState();
        }

        private void OnStyleSaveClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.ProcessStyleSave();
        }

        private void OnStyleOpenClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.ProcessStyleOpen();
        }

        private void OnStyleGetClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.ProcessStyleGet();
        }

        private void OnSettingsClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            // Opens the settings menu at the placement set in the constructor, below
            // buttonSettings.
            this.settingsContextMenu.IsOpen = true;
        }
        #region AddMenu.Event
        /// <summary>
        /// Both custom add handlers read the style Type that the constructor stored in the menu
        /// item's Tag.
        /// </summary>
        private void OnNewCustomStyleClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            var mi = (StiMenuItem)sender;
            this.ProcessNewCustomStyle((Type)mi.Tag);
        }

        private void OnMiCustomButtonClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            var mi = (StiMenuItem)sender;
            this.ProcessNewCustomStyle((Type)mi.Tag);
        }

        private void OnNewCrossTabStyleClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            this.ProcessNewCrossTabStyle();
        }

        private void OnTableStyleClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            this.ProcessNewTableStyle();
        }

        private void OnIndicatorStyleClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            this.ProcessNewIndicatorStyle();
        }

        private void OnProgressStyleClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            this.ProcessNewProgressStyle();
        }

        private void OnChartStyleClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            this.ProcessNewChartStyle();
        }

        private void OnGaugeStyleClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            this.ProcessNewGaugeStyle();
        }

        private void OnMapStyleClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            this.ProcessNewMapStyle();
        }

        private void OnComponentStyleClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            this.ProcessNewComponentStyle();
        }

        private void OnDialogStyleClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            this.ProcessNewDialogStyle();
        }


        #endregion

        #region ContextMenu.Event
        private void OnRemoveClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.ProcessRemove();
        }
        private void OnStyleCutClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            this.ProcessStyleCut();
        }
        private void OnStyleCopyClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            this.ProcessStyleCopy();
        }
        private void OnStylePasteClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            this.ProcessStylePaste();
        }
        private void OnStyleDuplicateClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            this.ProcessStyleDuplicate();
        }
        private void OnStylesCreateClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            this.ProcessStylesCreate();
        }
        #endregion

        /// <summary>
        /// Reacts to property-grid edits of the selected style. It validates renames and moves the
        /// node when CollectionName changes, and then refreshes the node's content through
        /// UpdateNodeContent in every case.
        /// </summary>
        private void OnPropertiesPropertyChanged(object sender, StiPropertyChangedEventArgs e)
        {
            StiTreeViewItem node = this.treeViewStyles.SelectedItem as StiTreeViewItem;
            if (node == null || !(node.Tag is StiBaseStyle))
            {
                return;
            }

            var style = (StiBaseStyle)node.Tag;

            switch (e.PropertyName)
            {
                case "Name":
                    {
                        bool allow = true;
                        
                        var changedStyle = (StiBaseStyle)node.Tag;
                        var newName = e.NewValue as string;

                        // A rename is refused when the new name is empty or another style has
                        // exactly the same name, compared case-sensitively unlike
                        // InvokeRenameStyle. The old name is then put back on the style.
                        if (string.IsNullOrEmpty(newName) ||
                            this.HashAllStyles.FirstOrDefault(x => x != changedStyle && x.Name == newName) != null)
                        {
                            allow = false;
                        }

                        if (allow)
                        {
                            var oldName = (string)e.OldValue;

                            // Same chaining as in InvokeRenameStyle: an earlier record that ends
                            // at oldName is extended instead of a new one being added.
                            var data = this.hashChangeName.FirstOrDefault(x => x.NewName == oldName);
                            if (data != null)
                            {
                                data.NewName = newName;
                            }
                            else
                            {
                                this.hashChangeName.Add(new StiStyleDesignerChangeName(oldName, newName));
                            }
                        }
                        else
                        {
                            changedStyle.Name = (string)e.OldValue;
                        }
                    }
                    break;

                // CollectionName already holds the new value here, so the style's old list is
                // found by its contents rather than by key.
                case "CollectionName":
                    {
                        // Removes the style's node. For a grouped style cNode is its group node,
                        // and that same node is removed below if the collection becomes empty.
                        var cNode = (ItemsControl)node.Parent;
                        cNode.Items.Remove(node);

                        foreach (var pair in HashStyles)
                        {
                            if (pair.Value.Contains(style))
                            {
                                pair.Value.Remove(style);
                                if (pair.Value.Count == 0 && pair.Key != string.Empty)
                                {
                                    this.HashStyles.Remove(pair.Key);
                                    this.treeViewStyles.Items.Remove(cNode);
                                }
                                // The loop ends right after the match, so enumeration does not
                                // continue over a dictionary that may just have been changed.
                                break;
                            }
                        }

                        if (string.IsNullOrEmpty(style.CollectionName))
                        {
                            // For an ungrouped style, the style is appended to the empty key's
                            // list, and its node is placed after the group count at its filtered
                            // index.
                            var specList = this.HashStyles[string.Empty];
                            specList.Add(style);

                            var filteredList = this.FilterStyles(specList);
                            var insIndex = filteredList.IndexOf(style) + (this.HashStyles.Count - 1);

                            var item = this.CreateNodeStyleWithoutCollName(style);
                            this.treeViewStyles.Items.Insert(insIndex, item);
                            item.IsSelected = true;
                            item.BringIntoView();
                        }
                        else
                        {
                            List<StiBaseStyle> list = null;
                            foreach (var pair in this.HashStyles)
                            {
                                // Collection names match case-insensitively, and the style takes
                                // the existing key's spelling. Example: typing 'headers' while
                                // 'Headers' exists moves the style into Headers.
                                if (pair.Key.ToLowerInvariant() == style.CollectionName.ToLowerInvariant())
                                {
                                    style.CollectionName = pair.Key;
                                    list = pair.Value;
                                    break;
                                }
                            }

                            // For a new collection, the key and list are created first, because
                            // CreateNewGroupNode needs the key to be among the sort categories.
                            if (list == null)
                            {
                                list = new List<StiBaseStyle>();
                                list.Add(style);
                                this.HashStyles.Add(style.CollectionName, list);

                                this.CreateNewGroupNode(style.CollectionName);
                            }
                            else
                            {
                                list.Add(style);
                            }

                            var filteredList = this.FilterStyles(list);
                            var index = filteredList.IndexOf(style);

                            var item = this.CreateNodeStyle(style);
                            var groupNode = this.FindGroupNode(style.CollectionName);
                            // An existing collection may have no node when all of its styles were
                            // hidden; a group node is created for it then.
                            if (groupNode == null)
                                groupNode = this.CreateNewGroupNode(style.CollectionName, filteredList);
                            groupNode.Items.Insert(index, item);
                            item.IsSelected = true;
                            item.BringIntoView();
                        }
                    }
                    break;
            }

            // node is the original node. After a CollectionName move it is already out of the
            // tree; for other properties its preview is redrawn to show the change.
            this.UpdateNodeContent(node);
        }

        /// <summary>
        /// Each sort handler stores the order, checks its own menu item, unchecks the other two and
        /// rebuilds. The order is saved to settings when the window closes.
        /// </summary>
        private void OnSortAscClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.sortType = StiDictionarySortOrder.Asc;

            this.miSortAsc.IsChecked = true;
            this.miSortDesc.IsChecked = false;
            this.miSortNone.IsChecked = false;

            this.Build();
        }

        private void OnSortDescClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.sortType = StiDictionarySortOrder.Desc;

            this.miSortAsc.IsChecked = false;
            this.miSortDesc.IsChecked = true;
            this.miSortNone.IsChecked = false;

            this.Build();
        }

        private void OnSortNoneClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.sortType = StiDictionarySortOrder.None;

            this.miSortAsc.IsChecked = false;
            this.miSortDesc.IsChecked = false;
            this.miSortNone.IsChecked = true;

            this.Build();
        }

        /// <summary>
        /// Each filter handler sets or clears its flag in showStyles from the menu item's check
        /// state. It rebuilds only if styles of that kind exist, since otherwise the tree would not
        /// change.
        /// </summary>
        private void OnShowCustomStyleCheckedChanged(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.showStyles = this.miShowCustomStyle.IsChecked ? AddType(this.showStyles, StiStyleType.Custom) : RemoveType(this.showStyles, StiStyleType.Custom);

            if (this.ContainsCustomStyles)
                this.Build();
        }

        private void OnShowDialogStyleCheckedChanged(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.showStyles = this.miShowDialogStyle.IsChecked ? AddType(this.showStyles, StiStyleType.Dialog) : RemoveType(this.showStyles, StiStyleType.Dialog);

            if (this.ContainsDialogStyles)
                this.Build();
        }

        private void OnShowTableStyleCheckedChanged(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.showStyles = this.miShowTableStyle.IsChecked ? AddType(this.showStyles, StiStyleType.Table) : RemoveType(this.showStyles, StiStyleType.Table);

            if (this.ContainsTableStyles)
                this.Build();
        }

        private void OnShowIndicatorStyleCheckedChanged(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.showStyles = this.miShowIndicatorStyle.IsChecked ? AddType(this.showStyles, StiStyleType.Indicator) : RemoveType(this.showStyles, StiStyleType.Indicator);

            if (this.ContainsIndicatorStyles)
                this.Build();
        }

        private void OnShowProgressStyleCheckedChanged(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.showStyles = this.miShowProgressStyle.IsChecked ? AddType(this.showStyles, StiStyleType.Progress) : RemoveType(this.showStyles, StiStyleType.Progress);

            if (this.ContainsProgressStyles)
                this.Build();
        }

        private void OnShowCrossTabStyleCheckedChanged(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.showStyles = this.miShowCrossTabStyle.IsChecked ? AddType(this.showStyles, StiStyleType.CrossTab) : RemoveType(this.showStyles, StiStyleType.CrossTab);

            if (this.ContainsCrossTabStyles)
                this.Build();
        }

        private void OnShowMapStyleCheckedChanged(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.showStyles = this.miShowMapStyle.IsChecked ? AddType(this.showStyles, StiStyleType.Map) : RemoveType(this.showStyles, StiStyleType.Map);

            if (this.ContainsMapStyles)
                this.Build();
        }

        private void OnShowGaugeStyleCheckedChanged(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.showStyles = this.miShowGaugeStyle.IsChecked ? AddType(this.showStyles, StiStyleType.Gauge) : RemoveType(this.showStyles, StiStyleType.Gauge);

            if (this.ContainsGaugeStyles)
                this.Build();
        }

        private void OnShowChartStyleCheckedChanged(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.showStyles = this.miShowChartStyle.IsChecked ? AddType(this.showStyles, StiStyleType.Chart) : RemoveType(this.showStyles, StiStyleType.Chart);

            if (this.ContainsChartStyles)
                this.Build();
        }

        private void OnShowComponentStyleCheckedChanged(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.showStyles = this.miShowComponentStyle.IsChecked ? AddType(this.showStyles, StiStyleType.Component) : RemoveType(this.showStyles, StiStyleType.Component);

            if (this.ContainsComponentStyles)
                this.Build();
        }

        /// <summary>
        /// The collapse and expand handlers keep hashExpandedCollections in step with the user's
        /// choice and swap the folder image in the group header. Marking the event handled stops it
        /// from reaching parent items.
        /// </summary>
        private void OnNodeCategoryCollapsed(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            var item = (StiTreeViewItem)sender;
            string groupName = (string)item.Tag;

            if (this.hashExpandedCollections.Contains(groupName))
                this.hashExpandedCollections.Remove(groupName);

            var headerGrid = (Grid)item.Header;
            var stackPanel = (StackPanel)headerGrid.Children[0];
            var logo = (Image)stackPanel.Children[0];
            logo.Source = this.bitmapOpen1;
        }

        private void OnNodeCategoryExpanded(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            var item = (StiTreeViewItem)sender;
            string groupName = (string)item.Tag;

            if (!this.hashExpandedCollections.Contains(groupName))
                this.hashExpandedCollections.Add(groupName);

            var headerGrid = (Grid)item.Header;
            var stackPanel = (StackPanel)headerGrid.Children[0];
            var logo = (Image)stackPanel.Children[0];
            logo.Source = this.bitmapOpen;
        }

        /// <summary>
        /// Shows the clear button while there is text, and rebuilds only when the effective search
        /// value has changed.
        /// </summary>
        private void OnFindComponentTextChanged(object sender, TextChangedEventArgs e)
        {
            this.buttonClearFind.Visibility = this.textBoxFindComponent.Text.Length > 0 ? Visibility.Visible : Visibility.Hidden;
            if (ProcessFind())
                Build();
        }

        /// <summary>
        /// Enter is marked handled and does nothing else; Escape clears an active search and
        /// rebuilds.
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
                    Build();
            }
        }

        /// <summary>
        /// Empties the box and rebuilds only if a search had been active.
        /// </summary>
        private void OnClearFindClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            this.textBoxFindComponent.Text = string.Empty;
            if (ProcessCleanFind())
                Build();
        }
        #endregion
    }
}
