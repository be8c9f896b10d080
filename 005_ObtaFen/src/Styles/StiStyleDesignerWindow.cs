/*
 * Runs a modal style editor for a report: on load it clones each report style into working lists,
 * shows them in a tree grouped by collection name, and lets the user add, remove, rename, reorder,
 * drag, copy, paste, filter, sort and search styles while the selected one is edited in the
 * designer's property grid. Two structures hold the working state: HashAllStyles is a flat list of
 * every style, and HashStyles maps each collection name to its ordered styles, with the
 * empty-string key holding ungrouped styles. Build recreates the whole tree from these structures,
 * while the edit methods patch single nodes and keep the lists in the same order. Build places
 * group nodes before ungrouped style nodes at the tree's root, and many index calculations rely on
 * that layout. Only ButtonOK_Click copies the working styles back into the report's Styles
 * collection and applies recorded renames to components.
 */
extern alias StiReportDesign;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Input;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using ObtaFen.PropertyGrid;
using Stimulsoft.Report;
using Stimulsoft.Report.Maps;
using Stimulsoft.Controls.Wpf.ControlsV3;
using System.Windows.Media.Imaging;
using Stimulsoft.Report.Components;
using ObtaFen.Images;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components.Table;
using ObtaFen.Helpers;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Windows.Shapes;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Gauge;
using System.Linq;
using StiChartStyle = Stimulsoft.Report.StiChartStyle;
using StiTableStyle = Stimulsoft.Report.StiTableStyle;
using StiStyleBasedHelper = StiReportDesign::Stimulsoft.Report.Design.Styles.StiStyleBasedHelper;

namespace ObtaFen.Styles
{
	public sealed partial class StiStyleDesignerWindow : StiWindow
	{
		#region Fields
		/// <summary>
		/// Large folder images for group headers: bitmapOpen is shown while a group is expanded and
		/// bitmapOpen1 while it is collapsed. Both are loaded in the constructor, and
		/// CreateNodeGroup and the expand and collapse handlers swap them.
		/// </summary>
		private BitmapImage bitmapOpen = null;
		private BitmapImage bitmapOpen1 = null;
        /// <summary>
        /// Panel lock state returned by designerControl.Lock in the constructor. This_Closed passes
        /// it back to Unlock, so it has to stay unchanged for the window's lifetime.
        /// </summary>
        private StiPanelsState windowState;
        /// <summary>
        /// Set while the tree is rebuilt or while nodes are removed, so that
        /// OnTvStylesSelectedItemChanged skips UpdateState for each intermediate selection. The
        /// code that sets it calls UpdateState once after clearing it.
        /// </summary>
        private bool LockUpdateState;
        private StiDesignerControl designerControl;
        private StiReport report = null;
        /// <summary>
        /// Marks that the working styles differ from what was loaded. CheckUndoRedo tests it so
        /// that only the first change saves an undo point, and Cancel resets it.
        /// </summary>
        internal bool Changed;
        private ObtaFen.Styles.Adorners.StiStylesDragDropAction dragDropAction;
        /// <summary>
        /// Flat list of every working style, grouped or not. It is used for name uniqueness checks,
        /// for the per-kind presence checks behind the filter menu, and for saving to a file, so it
        /// has to hold the same styles as all HashStyles lists together.
        /// </summary>
        internal List<StiBaseStyle> HashAllStyles { get; private set; } = [];
        /// <summary>
        /// Maps a collection name to its ordered styles. The empty-string key holds ungrouped
        /// styles and is created by PrepareStyles, ProcessStyleOpen and ProcessStylesCreate; many
        /// methods index it directly and expect it to exist. List order is the order written back
        /// to the report on OK and the order shown when sorting is off.
        /// </summary>
        internal Dictionary<string, List<StiBaseStyle>> HashStyles { get; private set; } = [];

        /// <summary>
        /// Tag of the node that was selected before Build cleared the tree. Build reselects the
        /// first rebuilt node whose tag equals it, then clears it.
        /// </summary>
        private object selectedNodeTag;

        /// <summary>
        /// Rename records (old name, current new name) that ButtonOK_Click applies to component
        /// style references. A chain of renames A to B to C is folded into one record A to C by
        /// updating the record whose NewName equals the name being replaced.
        /// </summary>
        private List<StiStyleDesignerChangeName> hashChangeName = [];
        /// <summary>
        /// Names of styles referenced anywhere in the report's components. It is filled once on
        /// load, and style nodes whose current name is in it get a marker circle.
        /// </summary>
        private List<string> hashUsedStylesInReport = [];
        /// <summary>
        /// Names of collections whose group nodes are expanded. CreateNodeGroup reads it, so
        /// expansion survives a full rebuild.
        /// </summary>
        private List<string> hashExpandedCollections = [];
        /// <summary>
        /// Sort order applied both to group names and to style names inside each list. It is
        /// restored from settings in the constructor and stored on close.
        /// </summary>
        private StiDictionarySortOrder sortType = StiDictionarySortOrder.None;
        /// <summary>
        /// Bit flags for the style kinds the tree shows. Each Show menu item adds or removes its
        /// own flag, and AllowShowingStyle tests them.
        /// </summary>
        private StiStyleType showStyles = StiStyleType.All;
        /// <summary>
        /// Current search text, or null when the search box is empty. A non-null value filters
        /// styles by case-insensitive name substring and adds match counts to group headers.
        /// </summary>
        private string findText = null;
        private bool showGetStylesButton = false;

        /// <summary>
        /// These types are compared with GetType() ==, so only exact types match. A subclass of one
        /// of these style classes is treated as a custom style, not as the base kind.
        /// </summary>
        private Type chartStyleType = typeof(StiChartStyle);
        private Type crossTabStyleType = typeof(StiCrossTabStyle);
        private Type dialogStyleType = typeof(StiDialogStyle);
        private Type indicatorStyleType = typeof(StiIndicatorStyle);
        private Type progressStyleType = typeof(StiProgressStyle);
        private Type gaugeStyleType = typeof(StiGaugeStyle);
        private Type mapStyleType = typeof(StiMapStyle);
        private Type componentStyleType = typeof(StiStyle);
        private Type tableStyleType = typeof(StiTableStyle);
        #endregion

        #region this
        /// <summary>
        /// Sets up icons, menu check states and captions, locks the designer's panels around the
        /// properties panel, and adds Add menu entries for custom style types that host code
        /// registers through the Opening event. Styles are not loaded here; This_Loaded does that
        /// once the window has been laid out.
        /// </summary>
        public StiStyleDesignerWindow(StiDesignerControl designerControl)
        {
            InitializeComponent();
            // In the visual designer only InitializeComponent runs, so no designer control or
            // report is touched.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            Icon = StiDesignerIconHelper.Get();
            HelpUrl = Stimulsoft.Report.Help.StiHelpProvider.Report.StyleDesigner;

            Name = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper.GetName(this);

            this.designerControl = designerControl;
            this.report = designerControl.Report;

            StiSettings.Load();
            // Only the sort order is restored from settings. The style kind filter and the search
            // start empty each time, which means everything is shown.
            sortType = (StiDictionarySortOrder)StiSettings.GetInt("StiStyleDesigner", "Sort", (int)StiDictionarySortOrder.None, false);

            Stimulsoft.Report.Wpf.StiTreeViewHelper.InitSelectionElementsOnRightButton(treeViewStyles);

            // The settings button's own context menu is removed, and settingsContextMenu is
            // anchored below the button, so OnSettingsClick can open it with a normal click.
            buttonSettings.ContextMenu = null;
            settingsContextMenu.Placement = PlacementMode.Bottom;
            settingsContextMenu.PlacementTarget = buttonSettings;

            // Checks the menu item for the restored sort order. A stored value outside these three
            // leaves all three items unchecked.
            switch (sortType)
            {
                case StiDictionarySortOrder.Asc:
                    miSortAsc.IsChecked = true;
                    break;

                case StiDictionarySortOrder.Desc:
                    miSortDesc.IsChecked = true;
                    break;

                case StiDictionarySortOrder.None:
                    miSortNone.IsChecked = true;
                    break;
            }

            // Because showStyles starts as All, each of these items ends up checked. They are set
            // before the Checked handlers are attached further down, so no handler runs and no
            // rebuild happens here.
            miShowComponentStyle.IsChecked = ((showStyles & StiStyleType.Component) == StiStyleType.Component);
            miShowCrossTabStyle.IsChecked = ((showStyles & StiStyleType.CrossTab) == StiStyleType.CrossTab);
            miShowTableStyle.IsChecked = ((showStyles & StiStyleType.Table) == StiStyleType.Table);
            miShowChartStyle.IsChecked = ((showStyles & StiStyleType.Chart) == StiStyleType.Chart);
            miShowGaugeStyle.IsChecked = ((showStyles & StiStyleType.Gauge) == StiStyleType.Gauge);
            miShowMapStyle.IsChecked = ((showStyles & StiStyleType.Map) == StiStyleType.Map);
            miShowIndicatorStyle.IsChecked = ((showStyles & StiStyleType.Indicator) == StiStyleType.Indicator);
            miShowProgressStyle.IsChecked = ((showStyles & StiStyleType.Progress) == StiStyleType.Progress);
            miShowDialogStyle.IsChecked = ((showStyles & StiStyleType.Dialog) == StiStyleType.Dialog);

            buttonClearFind.Content = StiControlsWpfImages.ToImage(StiControlsWpfImages.SystemParts.Remove());

            buttonSettings.Content = Panels.StiCloudDictionaryPanelService.GetSettingsContent();
            miShowComponentStyle.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Styles.Style());
            miShowChartStyle.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Toolbox.ChartElement());
            miShowGaugeStyle.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Toolbox.Gauge());
            miShowMapStyle.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Toolbox.Map());
            miShowCrossTabStyle.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Toolbox.PivotTableElement());
            miShowTableStyle.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Toolbox.Table());
            miShowDialogStyle.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Toolbox.ButtonElement());
            miShowIndicatorStyle.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Toolbox.IndicatorElement());
            miShowProgressStyle.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Toolbox.ProgressElement());

            miSortAsc.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.SortAZ());
            miSortDesc.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.SortZA());

            biStyleOpen.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Actions.OpenFile());
            biStyleSave.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.SaveFile());
            buttonStylesCreate.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.NewStyleCollection());
            buttonRemove.Content = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.Remove());
            buttonStyleGet.Content = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.GetStyle());

            biComponentStyle.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Styles.Style());
            biChartStyle.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Toolbox.ChartElement());
            biGaugeStyle.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Toolbox.Gauge());
            biMapStyle.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Toolbox.Map());
            biCrossTabStyle.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Toolbox.PivotTableElement());
            biTableStyle.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Toolbox.Table());
            biIndicatorStyle.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Toolbox.IndicatorElement());
            biProgressStyle.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Toolbox.ProgressElement());
            biDialogStyle.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Toolbox.ButtonElement());

            miAddStyle.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.NewStyle());
            miComponentStyle.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Styles.Style());
            miChartStyle.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Toolbox.ChartElement());
            miGaugeStyle.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Toolbox.Gauge());
            miMapStyle.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Toolbox.Map());
            miCrossTabStyle.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Toolbox.PivotTableElement());
            miTableStyle.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Toolbox.Table());
            miDialogStyle.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Toolbox.ButtonElement());
            miIndicatorStyle.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Toolbox.IndicatorElement());
            miProgressStyle.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Toolbox.ProgressElement());
            miRemove.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.Remove());
            miStyleDuplicate.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.Duplicate());
            miStyleCut.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Editor.ClipboardCut());
            miStyleCopy.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Editor.ClipboardCopy());
            miStylePaste.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Editor.ClipboardPaste());
            miStylesCreate.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.NewStyleCollection());

            // The Get Style button starts disabled and is enabled only if at least one non-page
            // component in the report is selected. The scan stops at the first match.
            buttonStyleGet.IsEnabled = false;
            foreach (StiComponent component in report.GetComponents())
            {
                if (!(component is StiPage) && component.IsSelected)
                {
                    buttonStyleGet.IsEnabled = true;
                    break;
                }
            }

            // Lock returns the previous panel state, which This_Closed restores. The shared
            // property grid is marked as not the main one until This_Closed sets the flag back.
            this.windowState = this.designerControl.Lock(false, true, StiLockPanelsState.Properties, StiLockSelectedPanel.Properties, true);
            this.designerControl.PropertiesPanelService.PropertyGridShell.IsMainPropertyGrid = false;

            bitmapOpen = StiControlsWpfImages.ToBitmapImage(StiDesignerWpfImages.Actions.FolderOpened(StiImageSize.Large));
            bitmapOpen1 = StiControlsWpfImages.ToBitmapImage(StiControlsWpfImages.Actions.Folder(StiImageSize.Large));

            Localize();

            // Attached only after the IsChecked values above are set, so initialization does not
            // fire them. Each pair points to one handler that updates showStyles and may rebuild
            // the tree.
            miShowComponentStyle.Checked += OnShowComponentStyleCheckedChanged;
            miShowComponentStyle.Unchecked += OnShowComponentStyleCheckedChanged;
            miShowChartStyle.Checked += OnShowChartStyleCheckedChanged;
            miShowChartStyle.Unchecked += OnShowChartStyleCheckedChanged;
            miShowGaugeStyle.Checked += OnShowGaugeStyleCheckedChanged;
            miShowGaugeStyle.Unchecked += OnShowGaugeStyleCheckedChanged;
            miShowMapStyle.Checked += OnShowMapStyleCheckedChanged;
            miShowMapStyle.Unchecked += OnShowMapStyleCheckedChanged;
            miShowCrossTabStyle.Checked += OnShowCrossTabStyleCheckedChanged;
            miShowCrossTabStyle.Unchecked += OnShowCrossTabStyleCheckedChanged;
            miShowTableStyle.Checked += OnShowTableStyleCheckedChanged;
            miShowTableStyle.Unchecked += OnShowTableStyleCheckedChanged;
            miShowDialogStyle.Checked += OnShowDialogStyleCheckedChanged;
            miShowDialogStyle.Unchecked += OnShowDialogStyleCheckedChanged;
            miShowCustomStyle.Checked += OnShowCustomStyleCheckedChanged;
            miShowCustomStyle.Unchecked += OnShowCustomStyleCheckedChanged;
            miShowIndicatorStyle.Checked += OnShowIndicatorStyleCheckedChanged;
            miShowIndicatorStyle.Unchecked += OnShowIndicatorStyleCheckedChanged;
            miShowProgressStyle.Checked += OnShowProgressStyleCheckedChanged;
            miShowProgressStyle.Unchecked += OnShowProgressStyleCheckedChanged;

            // Host code may fill CustomAddButtons in the Opening event. Each entry becomes two
            // menu items, one under menuStyleItemAdd with the 32-pixel icon and one under
            // miAddStyle with the 16-pixel icon, and both carry the style Type in Tag.
            var args = new Stimulsoft.Report.Events.StiStyleDesignerOpeningEventArgs();
            StiOptions.Designer.StyleDesigner.InvokeOpening(this, args);
            if (args.CustomAddButtons?.Count > 0)
            {
                foreach (var info in args.CustomAddButtons)
                {
                    Image image16 = null;
                    Image image32 = null;

                    // An icon may be supplied either as a ready Image or as a BitmapImage. A
                    // BitmapImage is wrapped unscaled at 16 by 16, and any other type leaves the
                    // item without an icon.
                    if (info.IconWpf16 != null)
                    {
                        if (info.IconWpf16 is Image)
                        {
                            image16 = (Image)info.IconWpf16;
                        }
                        else if (info.IconWpf16 is BitmapImage)
                        {
                            var bitmap = (BitmapImage)info.IconWpf16;
                            image16 = new Image
                            {
                                Width = 16,
                                Height = 16,
                                Source = bitmap,
                                Stretch = Stretch.None
                            };
                        }
                    }

                    // The same rule applies to the large icon, with a BitmapImage wrapped at 32 by
                    // 32 pixels.
                    if (info.IconWpf32 != null)
                    {
                        if (info.IconWpf32 is Image)
                        {
                            image32 = (Image)info.IconWpf32;
                        }
                        else if (info.IconWpf32 is BitmapImage)
                        {
                            image32 = new Image
                            {
                                Width = 32,
                                Height = 32,
                                Source = (BitmapImage)info.IconWpf32,
                                Stretch = Stretch.None
                            };
                        }
                    }

                    // Both new items end in ProcessNewCustomStyle with the Type taken from Tag.
                    var mi32 = new StiMenuItem { Icon = image32, Header = info.Text, Tag = info.StyleType };
                    mi32.Click += OnNewCustomStyleClick;
                    menuStyleItemAdd.Items.Add(mi32);

                    var mi = new StiMenuItem { Icon = image16, Header = info.Text, Tag = info.StyleType };
                    mi.Click += OnMiCustomButtonClick;
                    miAddStyle.Items.Add(mi);

                }
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// In-place name editor started by ProcessRenameNode. While it is not null, This_KeyDown
        /// sends Escape to its Collect instead of closing the window.
        /// </summary>
        internal ObtaFen.Styles.DragDrop.StiEditableStyleNodeAction EditableAction { get; set; }

        /// <summary>
        /// The setter also shows or collapses the Get Style button. Whether the button is enabled
        /// is decided separately in the constructor from the report's selection.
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
                buttonStyleGet.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Set to true only by ButtonOK_Click, just before the window closes.
        /// </summary>
        public bool ResDialogResult { get; set; }

        /// <summary>
        /// Manual reordering is allowed only when the tree shows every list in stored order: no
        /// sorting, every style kind shown and no search text. In any other state a node's tree
        /// position does not correspond to its list position.
        /// </summary>
        public bool AllowMoveStyles
        {
            get
            {
                return sortType == StiDictionarySortOrder.None && showStyles == StiStyleType.All && findText == null;
            }
        }

        /// <summary>
        /// Each ContainsXStyles property reports whether any working style has exactly that kind.
        /// The filter handlers use these checks to skip a rebuild when toggling a kind would not
        /// change the tree.
        /// </summary>
        private bool ContainsComponentStyles
        {
            get
            {
                return HashAllStyles.FirstOrDefault(x => x.GetType() == componentStyleType) != null;
            }
        }

        private bool ContainsChartStyles
        {
            get
            {
                return HashAllStyles.FirstOrDefault(x => x.GetType() == chartStyleType) != null;
            }
        }

        private bool ContainsGaugeStyles
        {
            get
            {
                return HashAllStyles.FirstOrDefault(x => x.GetType() == gaugeStyleType) != null;
            }
        }

        private bool ContainsMapStyles
        {
            get
            {
                return HashAllStyles.FirstOrDefault(x => x.GetType() == mapStyleType) != null;
            }
        }

        private bool ContainsCrossTabStyles
        {
            get
            {
                return HashAllStyles.FirstOrDefault(x => x.GetType() == crossTabStyleType) != null;
            }
        }

        private bool ContainsTableStyles
        {
            get
            {
                return HashAllStyles.FirstOrDefault(x => x.GetType() == tableStyleType) != null;
            }
        }

        private bool ContainsDialogStyles
        {
            get
            {
                return HashAllStyles.FirstOrDefault(x => x.GetType() == dialogStyleType) != null;
            }
        }

        private bool ContainsIndicatorStyles
        {
            get
            {
                return HashAllStyles.FirstOrDefault(x => x.GetType() == indicatorStyleType) != null;
            }
        }

        private bool ContainsProgressStyles
        {
            get
            {
                return HashAllStyles.FirstOrDefault(x => x.GetType() == progressStyleType) != null;
            }
        }

        /// <summary>
        /// True when some working style's type matches none of the built-in style types. It decides
        /// whether the Custom filter item is visible and whether toggling it rebuilds the tree.
        /// </summary>
        private bool ContainsCustomStyles
        {
            get
            {
                return HashAllStyles.FirstOrDefault(x =>
                    x.GetType() != dialogStyleType &&
                    x.GetType() != componentStyleType &&
                    x.GetType() != chartStyleType &&
                    x.GetType() != gaugeStyleType &&
                    x.GetType() != mapStyleType &&
                    x.GetType() != crossTabStyleType &&
                    x.GetType() != tableStyleType &&
                    x.GetType() != indicatorStyleType &&
                    x.GetType() != progressStyleType &&
                    x.GetType() != dialogStyleType) != null;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Fills every caption, tooltip and watermark from localization resources. Ampersand
        /// mnemonics and trailing colons are stripped from strings that are shared with other
        /// windows.
        /// </summary>
        public void Localize()
        {
            Title = StiLocalization.Get("FormStyleDesigner", "title");

            buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);

            labelActions.Text = StiLocalization.Get("FormDictionaryDesigner", "Actions").Replace(":", "");

            biStyleSave.Header = StiLocalization.Get("MainMenu", "menuFileSaveAs");
            biStyleOpen.Header = StiLocalization.Get("Buttons", "Open") + "...";
            buttonStylesCreate.Header = StiLocalization.Get("FormStyleDesigner", "CreateStyleCollection") + "...";
            miStylesCreate.Header = StiLocalization.Get("FormStyleDesigner", "CreateStyleCollection");

            labelStyleAdd.Text = StiLocalization.Get("FormStyleDesigner", "Add");
            miAddStyle.Header = StiLocalization.Get("Buttons", "Add");
            menuStyleItemAdd.ToolTip = StiLocalization.Get("FormStyleDesigner", "Add").Replace("&", string.Empty);
            buttonRemove.ToolTip = StiLocalization.Get("Buttons", "Remove");
            buttonStyleGet.ToolTip = StiHint.CreateHint(StiLocalization.Get("FormStyleDesigner", "GetStyle"));

            miStyleDuplicate.Header = StiLocalization.Get("FormStyleDesigner", "Duplicate").Replace("&", string.Empty);
            miStyleCopy.Header = StiLocalization.Get("MainMenu", "menuEditCopy").Replace("&", string.Empty);
            miStyleCut.Header = StiLocalization.Get("MainMenu", "menuEditCut").Replace("&", string.Empty);
            miStylePaste.Header = StiLocalization.Get("MainMenu", "menuEditPaste").Replace("&", string.Empty);

            biComponentStyle.Header = StiLocalization.Get("Components", "StiComponent");
            biCrossTabStyle.Header = StiLocalization.Get("Components", "StiCrossTab");
            biTableStyle.Header = StiLocalization.Get("Components", "StiTable");
            biChartStyle.Header = StiLocalization.Get("Components", "StiChart");
            biGaugeStyle.Header = StiLocalization.Get("Components", "StiGauge");
            biMapStyle.Header = StiLocalization.Get("Components", "StiMap");
            biIndicatorStyle.Header = StiLocalization.Get("Components", "StiIndicator");
            biProgressStyle.Header = StiLocalization.Get("Components", "StiProgress");
            // Dialog styles are captioned with the control property category text rather than a
            // component name, in the toolbar, the context menu and the filter menu alike.
            biDialogStyle.Header = StiLocalization.Get("PropertyCategory", "ControlCategory");

            miComponentStyle.Header = StiLocalization.Get("Components", "StiComponent");
            miCrossTabStyle.Header = StiLocalization.Get("Components", "StiCrossTab");
            miTableStyle.Header = StiLocalization.Get("Components", "StiTable");
            miChartStyle.Header = StiLocalization.Get("Components", "StiChart");
            miGaugeStyle.Header = StiLocalization.Get("Components", "StiGauge");
            miMapStyle.Header = StiLocalization.Get("Components", "StiMap");
            miIndicatorStyle.Header = StiLocalization.Get("Components", "StiIndicator");
            miProgressStyle.Header = StiLocalization.Get("Components", "StiProgress");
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
            miShowIndicatorStyle.Header = StiLocalization.Get("Components", "StiIndicator");
            miShowProgressStyle.Header = StiLocalization.Get("Components", "StiProgress");
            miShowCustomStyle.Header = StiLocalization.Get("FormColorBoxPopup", "Custom");

            textBoxFindComponent.Watermark = StiLocalization.Get("Editor", "Search").Replace(":", "");
        }

        /// <summary>
        /// Refreshes one node after a property edit. For a group node, the TextBlock that is the
        /// second child of the header's StackPanel gets the tag text. For a style node, the preview
        /// image at grid child 0 is redrawn, and a used-style marker at a later index stays in
        /// place.
        /// </summary>
        private void UpdateNodeContent(StiTreeViewItem node)
        {
            if (node == null) return;

            if (node.Tag is string)
            {
                var gridP = (Grid)node.Header;
                var stackP = (StackPanel)gridP.Children[0];
                var tb = (TextBlock)stackP.Children[1];
                tb.Text = (string)node.Tag;
            }
            else
            {
                var style = (StiBaseStyle)node.Tag;
                var grid = (Grid)node.Header;
                grid.Children.RemoveAt(0);
                // Ungrouped styles use the full-width preview and grouped styles a preview 48
                // pixels narrower, the same offsets CreateNodeStyleWithoutCollName and
                // CreateNodeStyle use.
                if (string.IsNullOrEmpty(style.CollectionName))
                {
                    var img1 = GetStyleItem(style, 0);
                    img1.Margin = new Thickness(0, 4, 0, 4);
                    grid.Children.Insert(0, img1);
                }
                else
                {
                    var img1 = GetStyleItem(style, 48);
                    img1.Margin = new Thickness(0, 4, 0, 4);
                    grid.Children.Insert(0, img1);
                }
            }
        }

        /// <summary>
        /// Renders a style preview with GDI+ into a bitmap as wide as the tree minus offset and 22
        /// pixels and 44 pixels high, scaled by the UI factor, then wraps it in a WPF Image sized
        /// in unscaled units. For example, tree width 300, offset 48 and factor 1.5 give a 230 by
        /// 44 image backed by a 345 by 66 bitmap.
        /// </summary>
        private Image GetStyleItem(StiBaseStyle baseStyle, double offset)
        {
            double width = (int)(this.treeViewStyles.ActualWidth - offset - 22);
            double height = 44;

            // The tree must be wider than offset plus 22 pixels, because System.Drawing.Bitmap
            // rejects a zero or negative width.
            int wi = (int)(width * StiScaleUI.Factor);
            int hi = (int)(height * StiScaleUI.Factor);

            using (var bmp = new System.Drawing.Bitmap(wi, hi))
            using (var g = System.Drawing.Graphics.FromImage(bmp))
            {
                StiBaseStyle.DrawStyle(g, new System.Drawing.Rectangle(0, 0, wi, hi), baseStyle, System.Windows.Forms.DrawItemState.None, true, true);

                // The conversion runs inside the using block, while the GDI+ bitmap and its
                // Graphics are still alive.
                var image = ConvertImageToWpfImage(bmp);
                // The preview is not hit-testable, so mouse clicks reach the tree item underneath
                // for selection and dragging.
                image.IsHitTestVisible = false;
                image.Width = width;
                image.Height = height;
                // At 100% scaling the bitmap already matches the Image size, so it is drawn
                // unstretched. At other scales Uniform fits the larger bitmap into the unscaled
                // size.
                image.Stretch = StiScaleUI.Id == SystemScaleID.x1 ? Stretch.None : Stretch.Uniform;
                return image;
            }
        }

        /// <summary>
        /// Returns null for a null bitmap; otherwise the bitmap becomes the Source of a new Image.
        /// </summary>
        private Image ConvertImageToWpfImage(System.Drawing.Bitmap bmp)
        {
            if (bmp == null) return null;

            var image = new Image { Source = Stimulsoft.Controls.Wpf.Helpers.StiWpfControlsImageHelper.GetWpfBitmapImageFromImage(bmp) };
            return image;
        }

        /// <summary>
        /// Saves one undo point in the designer the first time the style set changes. Later calls
        /// do nothing because Changed is then true. Other edit methods set Changed directly without
        /// saving, so after one of them this method no longer saves anything.
        /// </summary>
        private void CheckUndoRedo()
        {
            if (!Changed)
            {
                Changed = true;
                if (designerControl != null) designerControl.UndoRedoSave(StiLocalization.Get("FormStyleDesigner", "title"));
            }
        }

        /// <summary>
        /// Returns the collection a new style should join: the selected group's name, or the
        /// collection of the selected style. It returns the empty string (ungrouped) when nothing
        /// is selected or the selected style has no collection.
        /// </summary>
        private string GetCurrentSelectedGroup()
        {
            StiTreeViewItem currNode = treeViewStyles.SelectedItem as StiTreeViewItem;
            if (currNode != null)
            {
                if (currNode.Tag is string) return (string)currNode.Tag;
                var colName = ((StiBaseStyle)currNode.Tag).CollectionName;
                if (!string.IsNullOrEmpty(colName))
                    return colName;
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns the first free name of the form CollectionN, counting from 1. For example, with
        /// Collection1 and Collection2 taken it returns Collection3. The key lookup is
        /// case-sensitive, unlike FindGroupNode.
        /// </summary>
        private string GenerateNewCollectionName()
        {
            int index = 1;
            while (true)
            {
                string condName = $"Collection{index}";
                if (!HashStyles.ContainsKey(condName))
                    return condName;
                index++;
            }
        }

        /// <summary>
        /// Appends 1, 2 and so on to baseName until no working style has exactly that name. For
        /// example, baseName Style with Style1 already taken gives Style2. The check is
        /// case-sensitive, while InvokeRenameStyle compares names ignoring case.
        /// </summary>
        private string GenerateNewStyleName(string baseName)
        {
            int index = 1;
            while (true)
            {
                string condName = baseName + index;
                var style = HashAllStyles.FirstOrDefault(x => x.Name == condName);
                if (style == null)
                    return condName;
                index++;
            }
        }

        /// <summary>
        /// Adds a style to the working set and inserts its node without a full rebuild. When
        /// styleType has a style-based template, the user picks one in StiCreateStyleBasedWindow
        /// and its result replaces style; cancelling adds nothing. The style then gets a unique
        /// name, joins the collection of the current selection, makes its kind visible if it was
        /// hidden, and is placed after the selected style or at the end of its list.
        /// </summary>
        private void AddStyle(StiBaseStyle style, Type styleType, string baseName = null)
        {
            // Duplicate and paste pass the source name plus Copy as the base name. All other
            // callers fall back to the localized word for style.
            baseName ??= StiLocalization.Get("FormStyleDesigner", "Style");

            if (styleType != null)
            {
                // The template lookup depends on whether the current report page is a dashboard. A
                // null result keeps the style instance that was passed in.
                var info = StiStyleBasedHelper.GetInfo(styleType, designerControl.Report.GetCurrentPage().IsDashboard);
                if (info != null)
                {
                    var form = new StiCreateStyleBasedWindow(info) { Owner = this };
                    if (form.ShowDialog().GetValueOrDefault())
                        style = form.ResultStyle;
                    else
                        return;
                }
            }

            style.Name = GenerateNewStyleName(baseName);

            // The target group is read before any change, so it reflects the selection at the time
            // of the call.
            string currGroup = GetCurrentSelectedGroup();

            // The style enters HashAllStyles before its kind is checked. Checking a hidden kind's
            // filter item below raises its Checked handler, which sets the flag and rebuilds the
            // tree at once. Because the style is not yet in any HashStyles list at that point, the
            // rebuilt tree does not contain it, and its node is inserted further down like any
            // other.
            HashAllStyles.Add(style);
            var type = style.GetType();
            if (type == chartStyleType)
            {
                if ((showStyles & StiStyleType.Chart) == 0)
                    miShowChartStyle.IsChecked = true;
            }
            else if (type == crossTabStyleType)
            {
                if ((showStyles & StiStyleType.CrossTab) == 0)
                    miShowCrossTabStyle.IsChecked = true;
            }
            else if (type == dialogStyleType)
            {
                if ((showStyles & StiStyleType.Dialog) == 0)
                    miShowDialogStyle.IsChecked = true;
            }
            else if (type == gaugeStyleType)
            {
                if ((showStyles & StiStyleType.Gauge) == 0)
                    miShowGaugeStyle.IsChecked = true;
            }
            else if (type == mapStyleType)
            {
                if ((showStyles & StiStyleType.Map) == 0)
                    miShowMapStyle.IsChecked = true;
            }
            else if (type == componentStyleType)
            {
                if ((showStyles & StiStyleType.Component) == 0)
                    miShowComponentStyle.IsChecked = true;
            }
            else if (type == tableStyleType)
            {
                if ((showStyles & StiStyleType.Table) == 0)
                    miShowTableStyle.IsChecked = true;
            }
            else if (type == indicatorStyleType)
            {
                if ((showStyles & StiStyleType.Indicator) == 0)
                    miShowIndicatorStyle.IsChecked = true;
            }
            else if (type == progressStyleType)
            {
                if ((showStyles & StiStyleType.Progress) == 0)
                    miShowProgressStyle.IsChecked = true;
            }
            else 
            {
                if ((showStyles & StiStyleType.Custom) == 0)
                    miShowCustomStyle.IsChecked = true;
            }

            // With reordering allowed, the new style goes right after the selected style in that
            // style's list. A selected group, or no selection, appends it to the end of the
            // group's list.
            if (AllowMoveStyles)
            {
                style.CollectionName = currGroup;

                StiTreeViewItem currNode = treeViewStyles.SelectedItem as StiTreeViewItem;
                // With nothing selected, currGroup is the empty string, so the style is appended
                // to the ungrouped list.
                if (currNode == null || currNode.Tag is string)
                {
                    HashStyles[currGroup].Add(style);
                }
                else
                {
                    if (string.IsNullOrEmpty(((StiBaseStyle)currNode.Tag).CollectionName))
                    {
                        // Turns the selected node's root position into a position in the ungrouped
                        // list by subtracting one root item per named collection, then adds one to
                        // place the new style after it. Example: with two collections
                        // (HashStyles.Count 3) and the selected style at root index 4, the new
                        // style is inserted at list index 3.
                        var index = treeViewStyles.Items.IndexOf(currNode) - (HashStyles.Count - 1) + 1;
                        HashStyles[string.Empty].Insert(index, style);
                    }
                    else
                    {
                        // A grouped style's node is a child of its group node. While reordering is
                        // allowed, the group's item order matches its list order.
                        var groupNode = (StiTreeViewItem)currNode.Parent;
                        var index = groupNode.Items.IndexOf(currNode) + 1;
                        HashStyles[currGroup].Insert(index, style);
                    }
                }
            }
            else
            {
                // With sorting, a kind filter or search active, the style is simply appended. Its
                // tree position is then taken from the filtered and sorted list below.
                style.CollectionName = currGroup;
                HashStyles[currGroup].Add(style);
            }

            //insert node
            List<StiBaseStyle> filteredList = FilterStyles(HashStyles[currGroup]);
            // The node position comes from the same filtered and sorted list that Build would use,
            // so the tree order stays consistent. A style hidden by the current search is not in
            // that list (index -1), and the method returns without creating a node.
            var indx = filteredList.IndexOf(style);
            if (indx == -1) return;

            // Ungrouped style nodes come after the group nodes at the root, so the number of group
            // nodes shown is added to the list index.
            if (currGroup == string.Empty)
                indx += GetViewFolderItems();

            StiTreeViewItem newNode = currGroup == string.Empty ? CreateNodeStyleWithoutCollName(style) : CreateNodeStyle(style);
            // A grouped style goes into its collection's group node, which is looked up by name
            // among the root items.
            var container = currGroup == string.Empty ? this.treeViewStyles : (ItemsControl)FindGroupNode(currGroup);
            container.Items.Insert(indx, newNode);
            newNode.BringIntoView();
            newNode.IsSelected = true;

            // The Custom filter item is visible only while at least one custom style type exists.
            miShowCustomStyle.Visibility = ContainsCustomStyles ? Visibility.Visible : Visibility.Collapsed;

            Changed = true;
        }

        /// <summary>
        /// Counts the leading root items whose tag is a collection name, that is the group nodes
        /// shown before the first ungrouped style node. Unlike HashStyles.Count - 1, groups left
        /// out because of filtering are not counted.
        /// </summary>
        private int GetViewFolderItems()
        {
            int result = 0;
            foreach (StiTreeViewItem item in treeViewStyles.Items)
            {
                if (!(item.Tag is string))
                    break;

                result++;
            }

            return result;
        }

        /// <summary>
        /// Syncs the property grid and command availability with the selection. Nothing selected
        /// clears the grid and disables every command; a group clears the grid and allows only
        /// Remove; a style is shown in the grid and enables all style commands. Paste follows the
        /// selection only and does not look at the clipboard.
        /// </summary>
        private void UpdateState()
        {
            StiTreeViewItem currNode = treeViewStyles.SelectedItem as StiTreeViewItem;

            if (currNode == null)
            {
                designerControl.PropertiesPanelService.PropertyGridShell.SelectedObject = null;
                miRemove.IsEnabled = false;
                buttonRemove.IsEnabled = false;
                miStyleDuplicate.IsEnabled = false;
                miStyleCut.IsEnabled = false;
                miStyleCopy.IsEnabled = false;
                miStylePaste.IsEnabled = false;
            }
            else
            {
                if (!(currNode.Tag is StiBaseStyle))
                {
                    designerControl.PropertiesPanelService.PropertyGridShell.SelectedObject = null;
                    miRemove.IsEnabled = true;
                    buttonRemove.IsEnabled = true;
                    miStyleDuplicate.IsEnabled = false;
                    miStyleCut.IsEnabled = false;
                    miStyleCopy.IsEnabled = false;
                    miStylePaste.IsEnabled = false;
                }
                else
                {
                    designerControl.PropertiesPanelService.PropertyGridShell.SelectedObject = currNode.Tag;
                    buttonRemove.IsEnabled = true;
                    miRemove.IsEnabled = true;
                    miStyleDuplicate.IsEnabled = true;
                    miStyleCut.IsEnabled = true;
                    miStyleCopy.IsEnabled = true;
                    miStylePaste.IsEnabled = true;
                }
            }
        }

        /// <summary>
        /// Moves the selection to a neighbour before a node is removed: the next sibling, or the
        /// previous one when the node is last. For example, with siblings A, B, C and C selected, B
        /// is selected. In a group whose only child is this node, the group itself is selected; a
        /// lone root item leaves the selection unchanged.
        /// </summary>
        private void SelectNext(StiTreeViewItem node)
        {
            if (node.Parent is StiTreeView)
            {
                if (treeViewStyles.Items.Count > 1)
                {
                    int index = treeViewStyles.Items.IndexOf(node);
                    if (index + 1 <= treeViewStyles.Items.Count - 1)
                        index = index + 1;
                    else if (index > 0)
                        index = index - 1;
                    ((StiTreeViewItem)treeViewStyles.Items[index]).IsSelected = true;
                }
                return;
            }

            var groupNode = (StiTreeViewItem)node.Parent;
            if (groupNode.Items.Count > 1)
            {
                int index = groupNode.Items.IndexOf(node);
                if (index + 1 <= groupNode.Items.Count - 1)
                    index = index + 1;
                else if (index > 0)
                    index = index - 1;
                ((StiTreeViewItem)groupNode.Items[index]).IsSelected = true;
            }
            else
                groupNode.IsSelected = true;
        }

        /// <summary>
        /// Removes the selected style from both structures and from the tree. When it was the last
        /// style in its collection, the group node and the collection's HashStyles entry are
        /// removed as well. LockUpdateState suppresses the selection-driven refreshes caused by
        /// SelectNext, and UpdateState runs once at the end.
        /// </summary>
        private void RemoveStyle()
        {
            StiTreeViewItem currNode = treeViewStyles.SelectedItem as StiTreeViewItem;
            if (currNode == null || !(currNode.Tag is StiBaseStyle))
                return;

            LockUpdateState = true;

            var style = (StiBaseStyle)currNode.Tag;
            HashAllStyles.Remove(style);
            if (string.IsNullOrEmpty(style.CollectionName))
                HashStyles[string.Empty].Remove(style);
            else
                HashStyles[style.CollectionName].Remove(style);

            // The parent is read before the node is removed, since a removed node no longer has
            // one.
            var groupNode = currNode.Parent as StiTreeViewItem;
            SelectNext(currNode);
            if (currNode.Parent is StiTreeView)
                treeViewStyles.Items.Remove(currNode);
            else
                groupNode.Items.Remove(currNode);

            // SelectNext on the group moves the selection off a group that is about to disappear,
            // before the group node is removed.
            if (!string.IsNullOrEmpty(style.CollectionName) && HashStyles[style.CollectionName].Count == 0)
            {
                SelectNext(groupNode);
                treeViewStyles.Items.Remove(groupNode);
                HashStyles.Remove(style.CollectionName);
            }

            LockUpdateState = false;
            Changed = true;
            miShowCustomStyle.Visibility = ContainsCustomStyles ? Visibility.Visible : Visibility.Collapsed;
            UpdateState();
        }

        /// <summary>
        /// Deletes the selected group together with every style in it. Styles are removed from
        /// HashAllStyles with an index loop that advances only when nothing was removed, so
        /// adjacent matching styles are not skipped.
        /// </summary>
        private void RemoveStyleCollection()
        {
            StiTreeViewItem currNode = treeViewStyles.SelectedItem as StiTreeViewItem;
            if (currNode == null) return;
            if (!(currNode.Tag is string)) return;

            LockUpdateState = true;

            string collName = (string)currNode.Tag;

            SelectNext(currNode);
            this.treeViewStyles.Items.Remove(currNode);

            int index = 0;
            while (index < HashAllStyles.Count)
            {
                if (HashAllStyles[index].CollectionName == collName)
                    HashAllStyles.RemoveAt(index);
                else
                    index++;
            }

            HashStyles.Remove(collName);

            LockUpdateState = false;
            Changed = true;
            miShowCustomStyle.Visibility = ContainsCustomStyles ? Visibility.Visible : Visibility.Collapsed;
            UpdateState();
        }

        /// <summary>
        /// Sets the given flag bits. For example, Chart combined with Table gives Chart|Table.
        /// </summary>
        private static StiStyleType AddType(StiStyleType type, StiStyleType value)
        {
            return type | value;
        }

        /// <summary>
        /// Clears the given flag bits. For example, Chart|Table with Table removed leaves Chart,
        /// and removing an unset flag changes nothing.
        /// </summary>
        private static StiStyleType RemoveType(StiStyleType type, StiStyleType value)
        {
            return type & ~value;
        }

        /// <summary>
        /// Builds the working state from the report's styles. Each style is cloned, and the clones
        /// are what the window edits. The empty-string entry is created first, and the other
        /// collections are created in the order their first style appears in the report.
        /// </summary>
        private void PrepareStyles()
        {
            HashStyles.Clear();
            var nonCollHash = new List<StiBaseStyle>();

            HashStyles.Add(string.Empty, nonCollHash);

            foreach (StiBaseStyle style in report.Styles)
            {
                var temp = (StiBaseStyle)style.Clone();
                HashAllStyles.Add(temp);
                if (string.IsNullOrEmpty(temp.CollectionName))
                {
                    nonCollHash.Add(temp);
                }
                else
                {
                    List<StiBaseStyle> list;
                    HashStyles.TryGetValue(temp.CollectionName, out list);
                    if (list == null)
                    {
                        list = [];
                        HashStyles.Add(temp.CollectionName, list);
                    }
                    list.Add(temp);
                }
            }
        }

        /// <summary>
        /// Collects the style names referenced by report components, each name once. Sources are
        /// condition styles, cross-tab styles, chart and gauge custom style names, component styles
        /// and odd and even styles. Condition style names that both start and end with two hash
        /// signs are skipped.
        /// </summary>
        private void FillUsedStylesInReport()
        {
            hashUsedStylesInReport.Clear();

            var comps = report.GetComponents();

            foreach (StiComponent comp in comps)
            {
                foreach (var condition in comp.Conditions)
                {
                    var cond = condition as StiCondition;
                    if (cond != null && !string.IsNullOrEmpty(cond.Style))
                    {
                        var condStyle = cond.Style;
                        if (!(condStyle.StartsWith("##") && condStyle.EndsWith("##")))
                        {
                            if (!hashUsedStylesInReport.Contains(condStyle))
                            {
                                hashUsedStylesInReport.Add(condStyle);
                            }
                        }
                    }
                }

                if (comp is StiCrossTab)
                {
                    var cross = (StiCrossTab)comp;
                    if (!string.IsNullOrEmpty(cross.CrossTabStyle))
                    {
                        if (!hashUsedStylesInReport.Contains(cross.CrossTabStyle))
                        {
                            hashUsedStylesInReport.Add(cross.CrossTabStyle);
                        }
                    }
                }

                if (comp is StiGauge)
                {
                    var gauge = (StiGauge)comp;
                    if (!string.IsNullOrEmpty(gauge.CustomStyleName))
                    {
                        if (!hashUsedStylesInReport.Contains(gauge.CustomStyleName))
                        {
                            hashUsedStylesInReport.Add(gauge.CustomStyleName);
                        }
                    }
                }

                if (comp is StiChart)
                {
                    var chart = (StiChart)comp;
                    if (!string.IsNullOrEmpty(chart.CustomStyleName))
                    {
                        if (!hashUsedStylesInReport.Contains(chart.CustomStyleName))
                        {
                            hashUsedStylesInReport.Add(chart.CustomStyleName);
                        }
                    }
                }

                if (!string.IsNullOrEmpty(comp.ComponentStyle))
                {
                    if (!hashUsedStylesInReport.Contains(comp.ComponentStyle))
                    {
                        hashUsedStylesInReport.Add(comp.ComponentStyle);
                    }
                }

                var cOE = comp as IStiOddEvenStyles;
                if (cOE != null)
                {
                    if (!string.IsNullOrEmpty(cOE.OddStyle))
                    {
                        if (!hashUsedStylesInReport.Contains(cOE.OddStyle))
                        {
                            hashUsedStylesInReport.Add(cOE.OddStyle);
                        }
                    }

                    if (!string.IsNullOrEmpty(cOE.EvenStyle))
                    {
                        if (!hashUsedStylesInReport.Contains(cOE.EvenStyle))
                        {
                            hashUsedStylesInReport.Add(cOE.EvenStyle);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps a style's exact type to its filter flag and reports whether that flag is set. Any
        /// type not listed here falls under the Custom flag.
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
        /// Applies the kind filter, then a case-insensitive substring match on Name when findText
        /// is set, then the sort order. It always returns a new list, so indexes in it are tree
        /// positions, not positions in the stored list. For example, with search RE the names Red
        /// and Green match and Blue does not.
        /// </summary>
        private List<StiBaseStyle> FilterStyles(List<StiBaseStyle> list)
        {
            var result = list.Where(x => AllowShowingStyle(x));

            if (findText != null)
            {
                var lowerFindText = findText.ToLowerInvariant();
                result = result.Where(x => x.Name.ToLowerInvariant().Contains(lowerFindText));
            }

            switch (sortType)
            {
                case StiDictionarySortOrder.Asc:
                    return [.. result.OrderBy(x => x.Name)];

                case StiDictionarySortOrder.Desc:
                    return [.. result.OrderByDescending(x => x.Name)];

                default:
                    return [.. result];
            }
        }

        /// <summary>
        /// Returns the collection names without the empty key, either in the dictionary's
        /// enumeration order or sorted by the current sort order. The same order decides where
        /// Build and CreateNewGroupNode place group nodes.
        /// </summary>
        private List<string> GetSortCategories()
        {
            List<string> result = [.. HashStyles.Keys];
            result.Remove(string.Empty);

            switch (sortType)
            {
                case StiDictionarySortOrder.Asc:
                    return [.. result.OrderBy(x => x)];

                case StiDictionarySortOrder.Desc:
                    return [.. result.OrderByDescending(x => x)];

                default:
                    return result;
            }
        }

        /// <summary>
        /// Creates the node for a style inside a collection: a preview 48 pixels narrower than at
        /// the root, plus a right-aligned marker circle when the report uses the style's name.
        /// </summary>
        private StiTreeViewItem CreateNodeStyle(StiBaseStyle style)
        {
            var separator = GetStyleItem(style, 48);
            separator.Margin = new Thickness(0, 2, 0, 2);

            var grid = new Grid();
            grid.Children.Add(separator);

            // The style's current name is checked against names collected on load. A renamed style
            // therefore loses its marker, and a new style that takes a used name gains one.
            if (hashUsedStylesInReport.Contains(style.Name))
            {
                var ellipse = new Ellipse
                {
                    Width = 12,
                    Height = 12,
                    HorizontalAlignment = HorizontalAlignment.Right,
                    VerticalAlignment = VerticalAlignment.Center,
                    Margin = new Thickness(0, 0, 12, 0),
                    Stroke = Brushes.White,
                    StrokeThickness = 2,
                    IsHitTestVisible = false,
                    Fill = new SolidColorBrush(Color.FromRgb(34, 118, 213))
                };
                grid.Children.Add(ellipse);
            }

            return new StiTreeViewItem { Header = grid, Tag = style };
        }

        /// <summary>
        /// Same as CreateNodeStyle, but the preview is full width and the node has no expander
        /// column, for styles placed at the root.
        /// </summary>
        private StiTreeViewItem CreateNodeStyleWithoutCollName(StiBaseStyle style)
        {
            var separator = GetStyleItem(style, 0);
            separator.Margin = new Thickness(0, 2, 0, 2);

            var grid = new Grid();
            grid.Children.Add(separator);

            if (hashUsedStylesInReport.Contains(style.Name))
            {
                var ellipse = new Ellipse
                {
                    Width = 12,
                    Height = 12,
                    HorizontalAlignment = HorizontalAlignment.Right,
                    VerticalAlignment = VerticalAlignment.Center,
                    Margin = new Thickness(0, 0, 12, 0),
                    Stroke = Brushes.White,
                    StrokeThickness = 2,
                    IsHitTestVisible = false,
                    Fill = new SolidColorBrush(Color.FromRgb(34, 118, 213))
                };
                grid.Children.Add(ellipse);
            }

            return new StiTreeViewItem { Header = grid, Tag = style, HideColumnExpander = true };
        }

        /// <summary>
        /// Creates a group header: folder image and name in a non-hit-testable StackPanel inside a
        /// Grid, the layout that UpdateNodeContent, InvokeRenameGroup and the expand handlers index
        /// into. During a search the name shows the number of matching styles, for example
        /// Collection1 (3). Expansion is restored from hashExpandedCollections.
        /// </summary>
        private StiTreeViewItem CreateNodeGroup(string key, List<StiBaseStyle> filteredList)
        {
            var count = filteredList == null ? 0 : filteredList.Count;
            var formatedKey = findText == null ? key : $"{key} ({count})";
            var isExpanded = hashExpandedCollections.Contains(key);

            var img = new Image
            {
                Width = 32,
                Height = 32,
                Margin = new Thickness(0, 2, 0, 2),
                Stretch = StiScaleUI.Id == SystemScaleID.x1 ? Stretch.None : Stretch.Uniform,
                Source = isExpanded ? bitmapOpen : bitmapOpen1
            };

            var txt = new TextBlock
            {
                VerticalAlignment = VerticalAlignment.Center,
                Margin = new Thickness(4, 0, 1, 0),
                Text = formatedKey
            };

            var stack = new StackPanel { Orientation = Orientation.Horizontal, IsHitTestVisible = false };
            stack.Children.Add(img);
            stack.Children.Add(txt);

            var grid = new Grid();
            grid.Children.Add(stack);

            var nodeGroup = new StiTreeViewItem { IsExpanded = isExpanded, Header = grid, Tag = key };
            // These handlers keep hashExpandedCollections and the folder image in step with the
            // node's expanded state.
            nodeGroup.Expanded += OnNodeCategoryExpanded;
            nodeGroup.Collapsed += OnNodeCategoryCollapsed;

            return nodeGroup;
        }

        /// <summary>
        /// Recreates the whole tree from HashStyles. Group nodes come first in GetSortCategories
        /// order, each holding its filtered styles, followed by the ungrouped styles at the root;
        /// groups with no visible style are left out. The previously selected group or style is
        /// reselected by tag, and UpdateState runs once after LockUpdateState is released.
        /// </summary>
        private void Build()
        {
            LockUpdateState = true;

            if (treeViewStyles.SelectedItem != null)
                selectedNodeTag = ((StiTreeViewItem)treeViewStyles.SelectedItem).Tag;

            treeViewStyles.Items.Clear();

            var sortCat = GetSortCategories();

            if (sortCat.Count > 0)
            {
                foreach (string category in sortCat)
                {
                    List<StiBaseStyle> filteredList = FilterStyles(HashStyles[category]);
                    if (filteredList.Count > 0)
                    {
                        var nodeGroup = CreateNodeGroup(category, filteredList);
                        treeViewStyles.Items.Add(nodeGroup);

                        // The saved tag is compared with Equals against the group name here and
                        // against each style below, so the first matching node takes the
                        // selection.
                        if (selectedNodeTag != null && selectedNodeTag.Equals(category))
                        {
                            selectedNodeTag = null;
                            nodeGroup.IsSelected = true;
                        }

                        foreach (var style in filteredList)
                        {
                            var node = CreateNodeStyle(style);
                            nodeGroup.Items.Add(node);

                            if (selectedNodeTag != null && selectedNodeTag.Equals(style))
                            {
                                selectedNodeTag = null;
                                node.IsSelected = true;
                            }
                        }
                    }
                }
            }

            var arrayStyles = FilterStyles(HashStyles[string.Empty]);
            if (arrayStyles.Count > 0)
            {
                foreach (var style in arrayStyles)
                {
                    var node = CreateNodeStyleWithoutCollName(style);
                    treeViewStyles.Items.Add(node);

                    if (selectedNodeTag != null && selectedNodeTag.Equals(style))
                    {
                        selectedNodeTag = null;
                        node.IsSelected = true;
                    }
                }
            }

            miShowCustomStyle.Visibility = ContainsCustomStyles ? Visibility.Visible : Visibility.Collapsed;
            LockUpdateState = false;
            // Cleared so that a tag that matched no node is not carried into a later rebuild.
            selectedNodeTag = null;
            UpdateState();
        }

        /// <summary>
        /// Finds a root group node by name, ignoring case. It returns null when the group is not
        /// shown, for example when the current filter hides all of its styles.
        /// </summary>
        private StiTreeViewItem FindGroupNode(string key)
        {
            var formatedKey = key.ToLowerInvariant();
            foreach (StiTreeViewItem item in treeViewStyles.Items)
            {
                if (item.Tag is string && ((string)item.Tag).ToLowerInvariant() == formatedKey)
                    return item;
            }
            return null;
        }

        /// <summary>
        /// Inserts an expanded group node at its sorted position among the group nodes shown; groups
        /// hidden by the filter or search take no place. The key must already be in HashStyles.
        /// </summary>
        private StiTreeViewItem CreateNewGroupNode(string key, List<StiBaseStyle> filteredList = null)
        {
            var sortCat = GetSortCategories();
            var index = 0;
            // Advances past the shown group nodes whose names come before the key in the category
            // order. For example, shown groups A and C with key B give index 1.
            while (index < GetViewFolderItems() &&
                sortCat.IndexOf((string)((StiTreeViewItem)treeViewStyles.Items[index]).Tag) < sortCat.IndexOf(key))
                index++;

            StiTreeViewItem node = CreateNodeGroup(key, filteredList);
            node.IsExpanded = true;
            treeViewStyles.Items.Insert(index, node);

            return node;
        }

        /// <summary>
        /// Applies a drag-and-drop move of a style. The style is first taken out of its list; an
        /// emptied group and its entry are dropped unless the style is dropped on that same group.
        /// It is then placed at the root next to an ungrouped target style (or at the end when
        /// dropTo is null), at the end of a dropped-on group, or before or after a grouped target
        /// style depending on isUp.
        /// </summary>
        internal void ProcessDropStyleTo(StiTreeViewItem dragNode, StiTreeViewItem dropTo, bool isUp)
        {
            var style = (StiBaseStyle)dragNode.Tag;
            if (string.IsNullOrEmpty(style.CollectionName))
            {
                HashStyles[string.Empty].Remove(style);
            }
            else
            {
                var list = HashStyles[style.CollectionName];
                list.Remove(style);
                if (list.Count == 0)
                {
                    // Keeping the emptied entry when the drop target is the style's own group lets
                    // the style be added back to the still-existing list and group node below.
                    if (dropTo == null || !(dropTo.Tag is string && (string)dropTo.Tag == style.CollectionName))
                    {
                        StiTreeViewItem groupNode = FindGroupNode(style.CollectionName);
                        treeViewStyles.Items.Remove(groupNode);
                        HashStyles.Remove(style.CollectionName);
                    }
                }
            }

            // The collection is cleared first; the branches below set the target collection where
            // the target is a group or a grouped style.
            style.CollectionName = string.Empty;
            if (dropTo == null || (dropTo.Tag is StiBaseStyle && string.IsNullOrEmpty(((StiBaseStyle)dropTo.Tag).CollectionName)))
            {
                List<StiBaseStyle> listStyles = HashStyles[string.Empty];
                if (dropTo != null)
                {
                    int indexDropTo = listStyles.IndexOf((StiBaseStyle)dropTo.Tag);
                    // Dropping below the target places the style after it, dropping above places
                    // it at the target's old index.
                    if (!isUp) indexDropTo++;
                    listStyles.Insert(indexDropTo, style);
                }
                else
                {
                    listStyles.Add(style);
                }

                // The root position is the list position plus one per named collection, which the
                // code counts as the group nodes leading the root.
                int index = listStyles.IndexOf(style) + (HashStyles.Count - 1);

                var node = CreateNodeStyleWithoutCollName(style);
                treeViewStyles.Items.Insert(index, node);

                node.IsSelected = true;
                node.BringIntoView();
            }
            else if (dropTo.Tag is string)
            {
                var nodeName = (string)dropTo.Tag;

                var list = HashStyles[nodeName];
                list.Add(style);
                // The style was appended, so i is the last index and the node goes last in the
                // group.
                int i = list.IndexOf(style);

                style.CollectionName = nodeName;

                var groupNode = FindGroupNode(nodeName);
                var node = CreateNodeStyle(style);
                groupNode.Items.Insert(i, node);

                node.IsSelected = true;
                node.BringIntoView();
            }
            else
            {
                var style2 = (StiBaseStyle)dropTo.Tag;
                string currGroup = style2.CollectionName;
                var list = HashStyles[currGroup];

                int index = list.IndexOf(style2);
                if (!isUp) index++;

                style.CollectionName = currGroup;
                list.Insert(index, style);

                var node = CreateNodeStyle(style);
                var group = FindGroupNode(currGroup);
                group.Items.Insert(index, node);

                node.IsSelected = true;
                node.BringIntoView();
            }

            UpdateState();
        }

        /// <summary>
        /// Renames a collection; a new name that already exists with exactly the same spelling is
        /// ignored. The list moves to the new key, every style in it gets the new CollectionName,
        /// and the node is reinserted at the new name's index in GetSortCategories so the group
        /// order follows the sort.
        /// </summary>
        internal void InvokeRenameGroup(StiTreeViewItem node, string newName)
        {
            if (HashStyles.ContainsKey(newName))
                return;

            var grid = (Grid)node.Header;
            var stack = (Panel)grid.Children[0];
            var tb = (TextBlock)stack.Children[1];
            tb.Text = newName;

            string oldName = (string)node.Tag;
            List<StiBaseStyle> list = HashStyles[oldName];
            HashStyles.Remove(oldName);

            node.Tag = newName;
            HashStyles.Add(newName, list);

            treeViewStyles.Items.Remove(node);

            foreach (var style in list)
            {
                style.CollectionName = newName;
            }

            var sortCat = GetSortCategories();
            var index = sortCat.IndexOf(newName);

            treeViewStyles.Items.Insert(index, node);
            node.IsSelected = true;
            node.BringIntoView();

            Changed = true;
        }

        /// <summary>
        /// Renames a style from the in-place editor. It is rejected when any style, itself
        /// included, already has the name ignoring case, so a change of letter case alone is
        /// rejected too. The node is replaced by a fresh one so the preview and usage marker follow
        /// the new name, and the rename is recorded for OK.
        /// </summary>
        internal void InvokeRenameStyle(StiTreeViewItem node, string newName)
        {
            if (HashAllStyles.FirstOrDefault(x => x.Name.ToLowerInvariant() == newName.ToLowerInvariant()) != null)
                return;

            var style = (StiBaseStyle)node.Tag;

            var group = (ItemsControl)node.Parent;
            group.Items.Remove(node);

            var oldName = style.Name;
            style.Name = newName;

            // When the old name is the result of an earlier rename, that record is updated
            // instead. For example, A renamed to B and then to C is stored as A to C.
            var changeName = hashChangeName.FirstOrDefault(x => x.NewName == oldName);
            if (changeName != null)
                changeName.NewName = newName;
            else
                hashChangeName.Add(new StiStyleDesignerChangeName(oldName, newName));

            List<StiBaseStyle> filteredList = FilterStyles(HashStyles[style.CollectionName]);
            var index = filteredList.IndexOf(style);
            StiTreeViewItem nodeStyle = null;
            if (string.IsNullOrEmpty(style.CollectionName))
            {
                // Ungrouped style nodes follow the group nodes at the root, counted here as one
                // per named collection.
                index += (HashStyles.Count - 1);
                nodeStyle = CreateNodeStyleWithoutCollName(style);
            }
            else
            {
                nodeStyle = CreateNodeStyle(style);
            }
            group.Items.Insert(index, nodeStyle);
            nodeStyle.IsSelected = true;
            nodeStyle.BringIntoView();

            Changed = true;
        }

        /// <summary>
        /// Starts in-place editing of the selected node's name. The returned action is kept in
        /// EditableAction so that Escape can end it.
        /// </summary>
        private void ProcessRenameNode()
        {
            StiTreeViewItem node = treeViewStyles.SelectedItem as StiTreeViewItem;
            if (node == null) return;

            EditableAction = ObtaFen.Styles.DragDrop.StiEditableStyleNodeAction.Run(this, node);
        }

        /// <summary>
        /// Swaps the selected style with the one above it, in both the tree and its list, so the
        /// two keep the same order. It does nothing when the style is already first or when
        /// AllowMoveStyles is false.
        /// </summary>
        private void ProcessMoveUp()
        {
            if (!AllowMoveStyles) return;

            StiTreeViewItem currNode = treeViewStyles.SelectedItem as StiTreeViewItem;
            if (currNode == null || !(currNode.Tag is StiBaseStyle)) return;

            var style = (StiBaseStyle)currNode.Tag;

            if (currNode.Parent is StiTreeView)
            {
                // At the root, the first HashStyles.Count - 1 items are taken to be group nodes.
                // Example: with two collections and the style at root index 5, the list index is
                // 3; the node moves to root index 4 and the style to list index 2.
                int compsCount = HashStyles.Count - 1;
                int indx = treeViewStyles.Items.IndexOf(currNode) - compsCount;
                if (indx == 0) return;

                treeViewStyles.Items.Remove(currNode);
                treeViewStyles.Items.Insert(indx - 1 + compsCount, currNode);

                var list = HashStyles[string.Empty];
                list.RemoveAt(indx);
                list.Insert(indx - 1, style);

                currNode.IsSelected = true;
                currNode.BringIntoView();
            }
            else
            {
                var group = (StiTreeViewItem)currNode.Parent;
                string groupName = (string)group.Tag;

                int indx = group.Items.IndexOf(currNode);
                if (indx == 0) return;

                group.Items.Remove(currNode);
                group.Items.Insert(indx - 1, currNode);

                var list = HashStyles[groupName];
                list.RemoveAt(indx);
                list.Insert(indx - 1, style);

                currNode.IsSelected = true;
                currNode.BringIntoView();
            }
        }

        /// <summary>
        /// Mirror image of ProcessMoveUp: moves the selected style one place down and stops at the
        /// last position of its list.
        /// </summary>
        private void ProcessMoveDown()
        {
            if (!AllowMoveStyles) return;

            StiTreeViewItem currNode = treeViewStyles.SelectedItem as StiTreeViewItem;
            if (currNode == null || !(currNode.Tag is StiBaseStyle)) return;

            var style = (StiBaseStyle)currNode.Tag;

            if (currNode.Parent is StiTreeView)
            {
                int compsCount = (this.HashStyles.Count - 1);
                int indx = treeViewStyles.Items.IndexOf(currNode) - compsCount;

                var list = HashStyles[string.Empty];
                // The last position is judged against the full ungrouped list, which equals the
                // shown list because moving requires no filter or search.
                if (indx == list.Count - 1) return;

                treeViewStyles.Items.Remove(currNode);
                treeViewStyles.Items.Insert(indx + 1 + compsCount, currNode);

                list.RemoveAt(indx);
                list.Insert(indx + 1, style);

                currNode.IsSelected = true;
                currNode.BringIntoView();
            }
            else 
            {
                var group = (StiTreeViewItem)currNode.Parent;
                string groupName = (string)group.Tag;

                int indx = group.Items.IndexOf(currNode);
                var list = HashStyles[groupName];
                if (indx == list.Count - 1) return;

                group.Items.Remove(currNode);
                group.Items.Insert(indx + 1, currNode);

                list.RemoveAt(indx);
                list.Insert(indx + 1, style);

                currNode.IsSelected = true;
                currNode.BringIntoView();
            }
        }

        /// <summary>
        /// Clones the selected style and adds the copy through AddStyle, named from the source name
        /// plus Copy and a number. For example, Style1 becomes Style1Copy1.
        /// </summary>
        private void ProcessStyleDuplicate()
        {
            StiTreeViewItem currNode = this.treeViewStyles.SelectedItem as StiTreeViewItem;
            if (currNode == null || !(currNode.Tag is StiBaseStyle)) return;

            var style = (((StiBaseStyle)currNode.Tag).Clone() as StiBaseStyle);

            AddStyle(style, null, style.Name + "Copy");
            Changed = true;
        }

        /// <summary>
        /// Creates an empty collection named CollectionN and shows its node expanded and selected.
        /// Build leaves out groups with no visible style, so a later rebuild drops the node while
        /// the entry stays in HashStyles.
        /// </summary>
        private void ProcessNewGroup()
        {
            var colName = GenerateNewCollectionName();
            HashStyles.Add(colName, []);

            var sortCat = GetSortCategories();

            var node = CreateNewGroupNode(colName);
            node.IsSelected = true;
            node.BringIntoView();
        }

        /// <summary>
        /// Each built-in New... method passes the style's type so that AddStyle can offer the
        /// style-based template window for it.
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
        /// Custom style types are created through the activator and added without a template
        /// window. A type that yields no StiBaseStyle is ignored.
        /// </summary>
        private void ProcessNewCustomStyle(Type type)
        {
            var style = StiActivator.CreateObject(type) as StiBaseStyle;
            if (style != null)
                AddStyle(style, null);
        }

        /// <summary>
        /// Routes by the selected node's tag: a style tag removes the style, any other tag removes
        /// the whole collection.
        /// </summary>
        private void ProcessRemove()
        {
            StiTreeViewItem node = treeViewStyles.SelectedItem as StiTreeViewItem;
            if (node == null) return;

            if (node.Tag is StiBaseStyle)
            {
                RemoveStyle();
            }
            else
            {
                RemoveStyleCollection();
            }
        }

        /// <summary>
        /// Copy runs first because RemoveStyle changes the selection, and the copy reads the
        /// selected node.
        /// </summary>
        private void ProcessStyleCut()
        {
            ProcessStyleCopy();
            RemoveStyle();
        }

        /// <summary>
        /// Puts the selected style on the designer clipboard as JSON text saved in report mode, the
        /// form ProcessStylePaste reads back. It also sets Changed.
        /// </summary>
        private void ProcessStyleCopy()
        {
            StiTreeViewItem currNode = this.treeViewStyles.SelectedItem as StiTreeViewItem;
            if (currNode == null || !(currNode.Tag is StiBaseStyle)) return;

            this.Changed = true;
            var style = (StiBaseStyle)currNode.Tag;
            var jobject = style.SaveToJsonObject(StiJsonSaveMode.Report);
            var json = jobject.ToString();
            StiDesignerClipboard.Set(json);
        }

        /// <summary>
        /// Parses clipboard JSON into a style and adds it as a copy named from the source name plus
        /// Copy. An empty clipboard does nothing. Text that is not JSON, or JSON that is not an
        /// object and fails the JObject cast, lands in the catch and is shown to the user instead
        /// of propagating.
        /// </summary>
        private void ProcessStylePaste()
        {
            try
            {
                string json = StiDesignerClipboard.Get();
                if (string.IsNullOrEmpty(json))
                    return;

                var jobject = (JObject)JsonConvert.DeserializeObject(json);
                var style = StiStylesCollection.LoadStyleFromJObject(jobject);

                Changed = true;
                AddStyle(style, null, style.Name + "Copy");
            }
            catch (Exception e)
            {
                StiExceptionProvider.Show(e);
            }
        }

        /// <summary>
        /// Writes all working styles, unsaved edits included, in HashAllStyles order to a style
        /// sheet file the user chooses; the default extension is sts. Nothing happens when the
        /// dialog is cancelled or returns an empty file name.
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
                if ((sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK) && !string.IsNullOrEmpty(sfd.FileName))
                {
                    var dStylesCollection = new StiStylesCollection();
                    foreach (StiBaseStyle style in HashAllStyles)
                    {
                        dStylesCollection.Add(style);
                    }
                    var sheet = new StiStylesSheet(dStylesCollection);
                    sheet.Save(sfd.FileName);
                }
            }
        }

        /// <summary>
        /// Replaces the whole working set with the styles of a chosen file, then rebuilds the tree.
        /// The file is read as JSON when it is valid JSON and in the other sheet format otherwise.
        /// Styles keep their own collection names, and remembered group expansion is reset.
        /// </summary>
        private void ProcessStyleOpen()
        {
            using (var ofd = new System.Windows.Forms.OpenFileDialog())
            {
                ofd.Filter = StiLocalization.Get("FileFilters", "StylesFiles");
                ofd.Title = StiHint.CreateHint(StiLocalization.Get("FormStyleDesigner", "Open"));
                ofd.RestoreDirectory = true;

                if ((ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK) && !string.IsNullOrEmpty(ofd.FileName))
                {
                    Changed = true;
                    var dStylesCollection = new StiStylesSheet(new StiStylesCollection());

                    if (StiJsonChecker.IsValidJsonFile(ofd.FileName))
                        dStylesCollection.LoadFromJsonFile(ofd.FileName);
                    else
                        dStylesCollection.Load(ofd.FileName);

                    HashAllStyles.Clear();
                    HashStyles.Clear();
                    hashExpandedCollections.Clear();
                    HashStyles.Add(string.Empty, []);
                    foreach (StiBaseStyle style in dStylesCollection.Styles)
                    {
                        HashAllStyles.Add(style);
                        if (string.IsNullOrEmpty(style.CollectionName))
                        {
                            HashStyles[string.Empty].Add(style);
                        }
                        else
                        {
                            if (!HashStyles.ContainsKey(style.CollectionName))
                            {
                                HashStyles.Add(style.CollectionName, []);
                            }
                            HashStyles[style.CollectionName].Add(style);
                        }
                    }
                    Build();
                }
            }
        }

        /// <summary>
        /// Creates styles from the formatting of the selected components on the current page and
        /// their children. Charts, cross-tabs, gauges, maps, tables and sparklines get their
        /// matching style kind, and every other component gets a component style with alignment use
        /// switched off. Pages and table cells are skipped, and a style equal to one already
        /// gathered is dropped before the rest are added through AddStyle.
        /// </summary>
        private void ProcessStyleGet()
        {
            CheckUndoRedo();

            var styles = new List<StiBaseStyle>();
            var comps = report.GetCurrentPage().GetSelectedComponentsWithChilds();

            foreach (StiComponent comp in comps)
            {
                if ((comp is StiPage) || (comp is IStiTableCell)) continue;

                StiBaseStyle style = null;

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
                else if (comp is StiSparkline)
                {
                    style = new StiIndicatorStyle();
                    style.GetStyleFromComponent(comp, StiStyleElements.All);
                }
                else
                {
                    style = new StiStyle();
                    style.GetStyleFromComponent(comp, StiStyleElements.All);

                    ((StiStyle)style).AllowUseHorAlignment = false;
                    ((StiStyle)style).AllowUseVertAlignment = false;
                }

                style.Name = GenerateNewStyleName(comp.Name + "Style");
                style.Description = string.Format("Style based on formating of '{0}' component", comp.Name);

                // The two-flag Equals overload compares the new style with each one gathered so
                // far; a match keeps only the first of the two.
                bool flag = false;
                foreach (StiBaseStyle dst in styles)
                {
                    if (dst.Equals(style, false, false))
                    {
                        flag = true;
                        break;
                    }
                }

                if (!flag) styles.Add(style);
            }

            // This second call does nothing, because the first call at the start of the method
            // already set Changed.
            CheckUndoRedo();
            // Locking skips the selection-driven UpdateState calls while AddStyle inserts and
            // selects each style; one refresh follows the loop.
            LockUpdateState = true;

            foreach (StiBaseStyle style in styles)
            {
                AddStyle(style, null);
            }

            LockUpdateState = false;
            UpdateState();
        }

        /// <summary>
        /// Runs the style collection generator. On success its styles are added, optionally after
        /// clearing every existing style and the tree, and the tree is rebuilt with the first
        /// style's collection expanded and selected. Each generated style must be ungrouped or
        /// belong to that first collection, because only that entry is created here.
        /// </summary>
        private void ProcessStylesCreate()
        {
            var form = new StiStylesCreateWindow(designerControl, this, report) { Owner = this };
            form.ShowDialog();
            if (form.DialogResult == false) return;
            Changed = true;

            if (form.Styles != null && form.Styles.Count > 0)
            {
                if (form.checkBoxRemoveExistingStyles.IsChecked.GetValueOrDefault())
                {
                    HashAllStyles.Clear();
                    HashStyles.Clear();
                    hashExpandedCollections.Clear();
                    HashStyles.Add(string.Empty, []);
                    treeViewStyles.Items.Clear();
                }

                // When the first style is ungrouped, colName is empty: the ungrouped key is reused
                // and FindGroupNode finds no group to select.
                var colName = form.Styles[0].CollectionName;
                if (!HashStyles.ContainsKey(colName)) 
                    HashStyles.Add(colName, []);

                if (!hashExpandedCollections.Contains(colName))
                    hashExpandedCollections.Add(colName);
                
                foreach (var style in form.Styles)
                {
                    HashAllStyles.Add(style);
                    if (string.IsNullOrEmpty(style.CollectionName))
                    {
                        HashStyles[string.Empty].Add(style);
                    }
                    else
                    {
                        HashStyles[style.CollectionName].Add(style);
                    }
                }

                Build();
                var group = FindGroupNode(colName);
                if (group != null)
                    group.IsSelected = true;
            }
        }

        /// <summary>
        /// Copies the search box text into findText, using null for an empty box. It returns true
        /// only when the value changed, so only a real change triggers a rebuild.
        /// </summary>
        private bool ProcessFind()
        {
            if (textBoxFindComponent.Text.Length == 0)
            {
                if (findText != null)
                {
                    findText = null;
                    return true;
                }
            }
            else if (findText != textBoxFindComponent.Text)
            {
                findText = textBoxFindComponent.Text;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Clears the box and findText. Clearing the box raises TextChanged, which may already
        /// reset findText and rebuild; in that case this method finds findText null and returns
        /// false.
        /// </summary>
        private bool ProcessCleanFind()
        {
            textBoxFindComponent.Text = string.Empty;

            if (findText != null)
            {
                findText = null;
                return true;
            }

            return false;
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Runs once, because the handler detaches itself. It clears the property grid, subscribes
        /// to its value changes, collects used style names before cloning and building (the node
        /// factories read them), and publishes the drag-drop action through the static Current used
        /// by the drag code.
        /// </summary>
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.Loaded -= This_Loaded;
            designerControl.PropertiesPanelService.PropertyGridShell.SelectedObject = null;
            designerControl.PropertiesPanelService.PropertyGridShell.ValueChanged += OnPropertiesPropertyChanged;
            FillUsedStylesInReport();
            PrepareStyles();
            Build();
            dragDropAction = new ObtaFen.Styles.Adorners.StiStylesDragDropAction(this);
            ObtaFen.Styles.Adorners.StiStylesDragDropAction.Current = this.dragDropAction;
        }

        /// <summary>
        /// Runs however the window closes. It stores the sort order, detaches from the property
        /// grid, makes it the main grid again, unlocks the designer panels with the state saved in
        /// the constructor, and clears the static drag-drop action.
        /// </summary>
        private void This_Closed(object sender, EventArgs e)
        {
            StiSettings.Load();
            StiSettings.Set("StiStyleDesigner", "Sort", (int)sortType, false);
            StiSettings.Save();

            designerControl.PropertiesPanelService.PropertyGridShell.ValueChanged -= OnPropertiesPropertyChanged;
            designerControl.PropertiesPanelService.PropertyGridShell.IsMainPropertyGrid = true;
            designerControl.Unlock(windowState);
            ObtaFen.Styles.Adorners.StiStylesDragDropAction.Current = null;
        }

        /// <summary>
        /// Shift with Up or Down reorders and Shift+Insert pastes. Ctrl with C or Insert copies,
        /// Ctrl+V pastes and Ctrl+X cuts. Without modifiers, Escape ends an in-place edit or closes
        /// the window, Delete removes and F2 renames. Shift is tested first, so Ctrl+Shift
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
                        if (EditableAction != null)
                            EditableAction.Collect();
                        else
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

        /// <summary>
        /// Commits the edit: marks the report modified, saves an undo point, replaces the report's
        /// styles with the working ones, and applies recorded renames to component styles,
        /// condition styles and data band odd and even styles.
        /// </summary>
        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            if (designerControl.Report != null)
            {
                designerControl.Report.IsModified = true;
            }

            StiStylesCollection styles = report.Styles;
            designerControl.UndoRedoSave(StiLocalization.Get("PropertyMain", "Styles"));

            styles.Clear();

            // Styles of named collections are written first in dictionary order and ungrouped
            // styles last, whatever the order shown in the tree.
            foreach (KeyValuePair<string, List<StiBaseStyle>> entry in HashStyles)
            {
                if (entry.Key != string.Empty)
                {
                    foreach (StiBaseStyle style in entry.Value)
                    {
                        styles.Add(style);
                    }
                }
            }
            foreach (StiBaseStyle style in HashStyles[string.Empty])
            {
                styles.Add(style);
            }

            // Each rename record is applied to every component, and only exact name matches
            // change.
            if (hashChangeName.Count > 0)
            {
                var comps = report.GetComponents();

                foreach (var ch in hashChangeName)
                {
                    foreach (StiComponent comp in comps)
                    {
                        if (comp.ComponentStyle == ch.OldName)
                        {
                            comp.ComponentStyle = ch.NewName;
                        }

                        if ((comp.Conditions != null) && (comp.Conditions.Count > 0))
                        {
                            for (int index = 0; index < comp.Conditions.Count; index++)
                            {
                                var cond = comp.Conditions[index] as StiCondition;
                                if ((cond != null) && (cond.Style == ch.OldName))
                                {
                                    cond.Style = ch.NewName;
                                }
                            }
                        }

                        var dataBand = comp as StiDataBand;
                        if (dataBand != null)
                        {
                            if (dataBand.EvenStyle == ch.OldName) dataBand.EvenStyle = ch.NewName;
                            if (dataBand.OddStyle == ch.OldName) dataBand.OddStyle = ch.NewName;
                        }
                    }
                }
            }
            this.ResDialogResult = true;
            this.Close();
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            // Changed is reset and the window closes; nothing is copied back to the report.
            Changed = false;
            this.Close();
        }

        /// <summary>
        /// Selection changes caused by rebuilds, removals or an active drag are ignored, so the
        /// property grid follows only settled selections.
        /// </summary>
        private void OnTvStylesSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<Object> e)
        {
            e.Handled = true;
            if (LockUpdateState) return;

            if (dragDropAction.IsDragDropActive) return;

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

        private void OnSettingsClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            settingsContextMenu.IsOpen = true;
        }

        /// <summary>
        /// Both kinds of custom-style menu item carry the style Type in Tag, so this handler and
        /// the next one behave alike.
        /// </summary>
        private void OnNewCustomStyleClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            var mi = (StiMenuItem)sender;
            ProcessNewCustomStyle((Type)mi.Tag);
        }

        private void OnMiCustomButtonClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            var mi = (StiMenuItem)sender;
            ProcessNewCustomStyle((Type)mi.Tag);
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
        /// Keeps the tree and the rename records in step with edits made in the property grid to
        /// the selected style. A Name change to an empty name or to another style's exact name is
        /// undone by writing the old name back; a valid change is recorded for OK. A CollectionName
        /// change moves the style and its node to the matching group, creating the group when
        /// needed. The edited node's preview is redrawn afterwards.
        /// </summary>
        private void OnPropertiesPropertyChanged(object sender, PropertyGridValueArgs e)
        {
            var node = treeViewStyles.SelectedItem as StiTreeViewItem;
            if (node == null || !(node.Tag is StiBaseStyle)) return;

            var style = (StiBaseStyle)node.Tag;
            bool changes;

            switch (e.PropertyName)
            {
                case "Name":
                    {
                        changes = true;
                        var style1 = (StiBaseStyle)node.Tag;
                        var newName = e.NewValue as string;

                        if (string.IsNullOrEmpty(newName) || HashAllStyles.FirstOrDefault(x => x != style1 &&
                            x.Name == newName) != null)
                        {
                            changes = false;
                        }

                        if (changes)
                        {
                            var oldName = (string)e.OldValue;
                            var changeName = hashChangeName.FirstOrDefault(x => x.NewName == oldName);
                            // An earlier rename whose result was the old name is extended instead
                            // of adding a second record. This break leaves the switch, and
                            // UpdateNodeContent still runs.
                            if (changeName != null)
                            {
                                changeName.NewName = newName;
                                break;
                            }
                            hashChangeName.Add(new StiStyleDesignerChangeName(oldName, newName));
                        }
                        else
                        {
                            style1.Name = (string)e.OldValue;
                        }
                    }
                    break;

                case "CollectionName":
                    // The node is detached from its current parent before the style moves to
                    // another list.
                    var container = (ItemsControl)node.Parent;
                    container.Items.Remove(node);

                    // Removes the style from whichever list holds it. The loop breaks right after
                    // any HashStyles.Remove, before the enumeration continues. An emptied named
                    // group loses both its entry and its node, which is the old parent container.
                    foreach (var entry in HashStyles)
                    {
                        if (entry.Value.Contains(style))
                        {
                            entry.Value.Remove(style);
                            if (entry.Value.Count == 0 && entry.Key != string.Empty)
                            {
                                HashStyles.Remove(entry.Key);
                                treeViewStyles.Items.Remove(container);
                            }
                            break;
                        }
                    }

                    if (string.IsNullOrEmpty(style.CollectionName))
                    {
                        var list = HashStyles[string.Empty];
                        list.Add(style);
                        var filteredList = FilterStyles(list);
                        // The root position is the filtered index plus one per named collection,
                        // which are counted as the group nodes before ungrouped styles.
                        int indx = filteredList.IndexOf(style) + (HashStyles.Count - 1);

                        var newNode = CreateNodeStyleWithoutCollName(style);
                        treeViewStyles.Items.Insert(indx, newNode);

                        newNode.IsSelected = true;
                        newNode.BringIntoView();

                    }
                    else
                    {
                        // The typed collection name is matched against existing ones ignoring case
                        // and rewritten to the existing spelling, so collection1 joins
                        // Collection1.
                        List<StiBaseStyle> entry = null;
                        foreach (var item in HashStyles)
                        {
                            if (item.Key.ToLowerInvariant() == style.CollectionName.ToLowerInvariant())
                            {
                                style.CollectionName = item.Key;
                                entry = item.Value;
                                break;
                            }
                        }

                        // A name with no match creates an entry holding the style and a group node
                        // at its sorted position.
                        if (entry == null)
                        {
                            entry = [style];
                            HashStyles.Add(style.CollectionName, entry);
                            CreateNewGroupNode(style.CollectionName);
                        }
                        else
                        {
                            entry.Add(style);
                        }

                        var filteredList = FilterStyles(entry);
                        var index = filteredList.IndexOf(style);

                        var newNode = CreateNodeStyle(style);
                        var groupNode = FindGroupNode(style.CollectionName);
                        // A group hidden by filtering has no node yet, so one is created here from
                        // the filtered list.
                        if (groupNode == null)
                            groupNode = CreateNewGroupNode(style.CollectionName, filteredList);
                        groupNode.Items.Insert(index, newNode);

                        newNode.IsSelected = true;
                        newNode.BringIntoView();
                    }
                    break;
            }

            // Redraws the preview of the edited node, so formatting changes made in the grid show
            // up in the tree.
            UpdateNodeContent(node);
        }

        /// <summary>
        /// Each sort choice checks only its own menu item and rebuilds the tree. The choice is
        /// saved to settings when the window closes.
        /// </summary>
        private void OnSortAscClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            sortType = StiDictionarySortOrder.Asc;
            miSortAsc.IsChecked = true;
            miSortDesc.IsChecked = false;
            miSortNone.IsChecked = false;
            Build();
        }

        private void OnSortDescClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            sortType = StiDictionarySortOrder.Desc;
            miSortAsc.IsChecked = false;
            miSortDesc.IsChecked = true;
            miSortNone.IsChecked = false;
            Build();
        }

        private void OnSortNoneClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            sortType = StiDictionarySortOrder.None;
            miSortAsc.IsChecked = false;
            miSortDesc.IsChecked = false;
            miSortNone.IsChecked = true;
            Build();
        }

        /// <summary>
        /// Each Show handler sets or clears its kind's flag and rebuilds only when a style of that
        /// kind exists, since otherwise the tree would not change.
        /// </summary>
        private void OnShowCustomStyleCheckedChanged(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            showStyles = miShowCustomStyle.IsChecked
                    ? AddType(showStyles, StiStyleType.Custom)
                    : RemoveType(showStyles, StiStyleType.Custom);

            if (ContainsCustomStyles)
                Build();
        }

        private void OnShowDialogStyleCheckedChanged(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            showStyles = miShowDialogStyle.IsChecked
                    ? AddType(showStyles, StiStyleType.Dialog)
                    : RemoveType(showStyles, StiStyleType.Dialog);

            if (ContainsDialogStyles)
                Build();
        }

        private void OnShowProgressStyleCheckedChanged(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            showStyles = miShowProgressStyle.IsChecked
                    ? AddType(showStyles, StiStyleType.Progress)
                    : RemoveType(showStyles, StiStyleType.Progress);

            if (ContainsProgressStyles)
                Build();
        }

        private void OnShowIndicatorStyleCheckedChanged(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            showStyles = miShowIndicatorStyle.IsChecked
                    ? AddType(showStyles, StiStyleType.Indicator)
                    : RemoveType(showStyles, StiStyleType.Indicator);

            if (ContainsIndicatorStyles)
                Build();
        }

        private void OnShowTableStyleCheckedChanged(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            showStyles = miShowTableStyle.IsChecked
                    ? AddType(showStyles, StiStyleType.Table)
                    : RemoveType(showStyles, StiStyleType.Table);

            if (ContainsTableStyles)
                Build();
        }

        private void OnShowCrossTabStyleCheckedChanged(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            showStyles = miShowCrossTabStyle.IsChecked
                    ? AddType(showStyles, StiStyleType.CrossTab)
                    : RemoveType(showStyles, StiStyleType.CrossTab);

            if (ContainsCrossTabStyles)
                Build();
        }

        private void OnShowMapStyleCheckedChanged(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            showStyles = miShowMapStyle.IsChecked
                    ? AddType(showStyles, StiStyleType.Map)
                    : RemoveType(showStyles, StiStyleType.Map);

            if (ContainsMapStyles)
                Build();
        }

        private void OnShowGaugeStyleCheckedChanged(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            showStyles = miShowGaugeStyle.IsChecked
                    ? AddType(showStyles, StiStyleType.Gauge)
                    : RemoveType(showStyles, StiStyleType.Gauge);

            if (ContainsGaugeStyles)
                Build();
        }

        private void OnShowChartStyleCheckedChanged(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            showStyles = miShowChartStyle.IsChecked
                    ? AddType(showStyles, StiStyleType.Chart)
                    : RemoveType(showStyles, StiStyleType.Chart);

            if (ContainsChartStyles)
                Build();
        }

        private void OnShowComponentStyleCheckedChanged(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            showStyles = miShowComponentStyle.IsChecked
                    ? AddType(showStyles, StiStyleType.Component)
                    : RemoveType(showStyles, StiStyleType.Component);

            if (ContainsComponentStyles)
                Build();
        }

        /// <summary>
        /// Forgets the group's expanded state and shows the closed folder image, child 0 of the
        /// StackPanel in the header grid.
        /// </summary>
        private void OnNodeCategoryCollapsed(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            var nodeSource = (StiTreeViewItem)sender;
            string key = (string)nodeSource.Tag;
            if (hashExpandedCollections.Contains(key))
                hashExpandedCollections.Remove(key);

            var grid = (Grid)nodeSource.Header;
            var stack = (StackPanel)grid.Children[0];
            var image = (Image)stack.Children[0];
            image.Source = bitmapOpen1;
        }

        /// <summary>
        /// Remembers the group as expanded so the state survives Build, and shows the open folder
        /// image.
        /// </summary>
        private void OnNodeCategoryExpanded(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            var nodeSource = (StiTreeViewItem)sender;
            string key = (string)nodeSource.Tag;
            if (!hashExpandedCollections.Contains(key))
                hashExpandedCollections.Add(key);

            var grid = (Grid)nodeSource.Header;
            var stack = (StackPanel)grid.Children[0];
            var image = (Image)stack.Children[0];
            image.Source = bitmapOpen;
        }

        /// <summary>
        /// The clear button is hidden rather than collapsed, so it keeps its space in the layout.
        /// Build runs only when ProcessFind reports that the search value changed.
        /// </summary>
        private void OnFindComponentTextChanged(object sender, TextChangedEventArgs e)
        {
            buttonClearFind.Visibility = textBoxFindComponent.Text.Length > 0 
                ? Visibility.Visible 
                : Visibility.Hidden;

            if (ProcessFind())
            {
                Build();
            }
        }

        /// <summary>
        /// Enter is swallowed so it has no further effect; Escape clears the search and rebuilds
        /// when the filter was still active.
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
        /// Setting Text raises TextChanged, which normally resets findText and rebuilds already.
        /// ProcessCleanFind then rebuilds only if findText was still set.
        /// </summary>
        private void OnClearFindClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            textBoxFindComponent.Text = string.Empty;

            if (ProcessCleanFind())
            {
                Build();
            }
        }
        #endregion
    }
}
