/*
 * Sets up a modal editor for a report's style collection and tears its state down again. The
 * constructor stores the report, the styles collection and the designer's property grid. It reads
 * saved settings for sort order and for which style types are visible, then fills the style tree.
 * It then raises an opening event through which callers can add custom style types, each getting
 * filter and add menu items. The lists `supportedStyles` and `showStyles`, together with
 * `sortType` and `findText`, decide `AllowMoveStyles`, and `Collect` clears and nulls those lists
 * and the cached `Type` fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard.Styles;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Inplace;
using Stimulsoft.Report.Design.Panels;
using Stimulsoft.Report.Design.PropertyGrid;
using Stimulsoft.Report.Design.Styles;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Report.Design;

public partial class StiStyleDesigner : StiInplaceToolForm
{
    #region Fields
    /// <summary>
    /// Holds the designer's last undo key as it stood when the form was opened, captured in the
    /// constructor before any style is edited.
    /// </summary>
    private string cancelUndoRedoKey;

    private bool lockExpand;

    /// <summary>
    /// Starts as the twelve built-in style types listed in the constructor and gains one entry per
    /// custom button from the opening event. `AllowMoveStyles` compares its count with
    /// `showStyles`.
    /// </summary>
    private List<Type> supportedStyles;

    private StiNoStyleControl noStyleControl;

    private StiStylesDragDropAction dragDropAction;

    private bool lockUpdateState;

    private bool changed;

    private object selectedNodeTag;

    private string findText;

    private bool showGetStylesButton;

    /// <summary>
    /// The subset of supported style types whose saved "Show" setting is true. The filter menu
    /// items take their checked state from it.
    /// </summary>
    private List<Type> showStyles = new List<Type>();

    /// <summary>
    /// Filter menu items created for custom style types supplied by the opening event.
    /// </summary>
    private List<ButtonItem> customShowItems = new List<ButtonItem>();

    private List<StiStyleDesignerChangeName> hashChangeName = new List<StiStyleDesignerChangeName>();

    private List<string> hashUsedStylesInReport = new List<string>();

    private List<string> hashExpandedCollections = new List<string>();

    /// <summary>
    /// Replaced in the constructor by the sort order saved in settings, so this initial value only
    /// lasts until then.
    /// </summary>
    private StiDictionarySortOrder sortType = StiDictionarySortOrder.None;

    /// <summary>
    /// Cached style types; `Collect` sets every one of these to null.
    /// </summary>
    private Type chartStyleType = typeof(StiChartStyle);

    private Type indicatorStyleType = typeof(StiIndicatorStyle);

    private Type progressStyleType = typeof(StiProgressStyle);

    private Type crossTabStyleType = typeof(StiCrossTabStyle);

    private Type dialogStyleType = typeof(StiDialogStyle);

    private Type gaugeStyleType = typeof(StiGaugeStyle);

    private Type mapStyleType = typeof(StiMapStyle);

    private Type componentStyleType = typeof(StiStyle);

    private Type tableStyleType = typeof(StiTableStyle);

    private Type tableElementStyleType = typeof(StiCustomTableElementStyle);

    private Type cardsStyleType = typeof(StiCardsStyle);

    private Type watermarkStyleType = typeof(StiWatermarkStyle);

    private IContainer components;

    private StiButton btCancel;

    private StiButton btOk;

    private StiButtonPanel glButtons;

    private StiButtonX tbStyleAdd;

    private StiToolButtonX tbActions;

    private StiButtonItemX tbStyleOpen;

    private StiButtonItemX tbStyleSave;

    private StiButtonItemX tbStylesCreate;

    private ToolTip toolTip1;

    private StiToolButton tbStyleRemove;

    private StiStylesTreeView treeViewStyles;

    private StiButtonItemX biComponentStyle;

    private StiButtonItemX biMapStyle;

    private StiButtonItemX biTableStyle;

    private StiButtonItemX biCardsStyle;

    private StiButtonItemX biChartStyle;

    private StiButtonItemX biIndicatorStyle;

    private StiButtonItemX biProgressStyle;

    private StiButtonItemX biGaugeStyle;

    private StiButtonItemX biCrossTabStyle;

    private StiButtonItemX biDialogStyle;

    private StiButtonItemX biWatermarkStyle;

    private StiToolBar bar1;

    private StiToolButtonX btSettings;

    private StiButtonItemX miShowComponentStyle;

    private StiButtonItemX miShowChartStyle;

    private StiButtonItemX miShowIndicatorStyle;

    private StiButtonItemX miShowProgressStyle;

    private StiButtonItemX miShowGaugeStyle;

    private StiButtonItemX miShowMapStyle;

    private StiButtonItemX miShowCrossTabStyle;

    private StiButtonItemX miShowTableStyle;

    private StiButtonItemX miShowCardsStyle;

    private StiButtonItemX miShowDialogStyle;

    private StiButtonItemX miShowWatermarkStyle;

    private StiButtonItemX miSortAsc;

    private StiButtonItemX miSortDesc;

    private StiButtonItemX miSortNone;

    private StiSearchBox textBoxFindComponent;

    private StiLabelItemX miHeaderFilter;

    private StiLabelItemX miHeaderSort;

    public DotNetBarManager DotNetBarManager;

    public DockSite DockSiteBottom;

    public DockSite DockSiteLeft;

    public DockSite DockSiteRight;

    public DockSite DockSiteTop;

    private StiButtonItemX contextMenuStyles;

    private StiButtonItemX buttonItemAddStyle;

    private StiButtonItemX buttonItemDuplicate;

    private StiButtonItemX buttonItemCut;

    private StiButtonItemX buttonItemCopy;

    private StiButtonItemX buttonItemAddComponentStyle;

    private StiButtonItemX buttonItemAddChartStyle;

    private StiButtonItemX buttonItemAddCardsStyle;

    private StiButtonItemX buttonItemAddGaugeStyle;

    private StiButtonItemX buttonItemAddMapStyle;

    private StiButtonItemX buttonItemAddCrossTableStyle;

    private StiButtonItemX buttonItemAddTableStyle;

    private StiButtonItemX buttonItemAddIndicatorStyle;

    private StiButtonItemX buttonItemAddProgressStyle;

    private StiButtonItemX buttonItemAddDialogStyle;

    private StiButtonItemX buttonItemAddWatermarkStyle;

    private StiButtonItemX buttonItemPaste;

    private StiButtonItemX buttonItemDelete;

    private StiButtonItemX buttonItemCreateStyleCollection;

    private DockSite dockSite4;

    private DockSite dockSite1;

    private DockSite dockSite2;

    private DockSite dockSite3;

    private StiContextMenuBarX contextMenuBar;

    private StiToolButtonX tbStyleGet;

    private StiToolButton stiToolButton1;

    private StiToolButton stiToolButton2;

    private StiToolButton stiToolButton3;

    private StiToolButton separatorButtons;

    private StiGroupPanel stiGroupPanel1;

    private StiGroupPanel panelBottom;

    private StiGroupPanel stiGroupPanel3;

    private StiPanelBox panelContainer;

    #endregion

    #region Properties
    internal List<StiBaseStyle> HashAllStyles { get; } = new List<StiBaseStyle>();

    internal Dictionary<string, List<StiBaseStyle>> HashStyles { get; } = new Dictionary<string, List<StiBaseStyle>>();

    public override bool AllowResize => true;

    /// <summary>
    /// The object the editor was opened for; the constructor falls back to the report when no
    /// original is passed.
    /// </summary>
    private object Original { get; set; }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public StiReport Report { get; set; }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public StiStylesCollection Styles { get; set; }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    internal StiDesignerControl Designer { get; set; }

    private StiReportPropertyGrid PropertyGrid { get; set; }

    internal StiStylesTreeView TreeViewStyles => treeViewStyles;

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool ShowGetStylesButton
    {
        get
        {
            return showGetStylesButton;
        }
        set
        {
            // Only visibility is switched here; whether the button is enabled is decided
            // separately in the constructor from the current component selection.
            showGetStylesButton = value;
            tbStyleGet.Visible = value;
        }
    }

    /// <summary>
    /// Moving styles is allowed only with no sorting, no type filtered out and no search text. The
    /// filter check compares counts only: hiding chart styles leaves showStyles at 11 against 12
    /// supported types, so the property returns false.
    /// </summary>
    public bool AllowMoveStyles => sortType == StiDictionarySortOrder.None &&
                                   showStyles.Count == supportedStyles.Count && findText == null;
    #endregion

    /// <summary>
    /// Edits the report's own styles collection; `report` is dereferenced here, so it must not be
    /// null.
    /// </summary>
    public StiStyleDesigner(StiReport report, object original = null) : this(report, report.Styles, original)
    {
    }

    public StiStyleDesigner(StiReport report, StiStylesCollection styles, object original = null)
    {
        this.InitializeNetCoreFont();
        DoubleBuffered = true;
        InitializeComponent();

        // Inside the forms designer, setup stops right after `InitializeComponent`, so no report,
        // settings or tree are touched there.
        if (DesignMode) return;

        if (StiOptions.Appearance.ShowFormsHelp)
            HelpButton = true;
        ShowIcon = false;

        Report = report;
        Styles = styles;
        // A null original means the report itself is the object being edited.
        Original = original ?? report;
        Designer = Report?.Designer?.DesignerControl as StiDesignerControl;
        PropertyGrid = StiPropertiesPanelHelper.GetPropertyGrid(Designer);
        // Read before any editing starts, so it marks the undo position that existed when the form
        // opened.
        cancelUndoRedoKey = Designer.UndoRedo.GetLastUndoKey();

        DoScaling();
        Localize();
        // Settings must be loaded before the sort order and the per-type "Show" flags below are
        // read from them.
        StiSettings.Load();
        StiFormSettings.Load(this, true, false);
        sortType = (StiDictionarySortOrder)StiSettings.GetInt("StiStyleDesigner", "Sort", 2, false);
        supportedStyles = new List<Type>
        {
            typeof(StiIndicatorStyle),
            typeof(StiProgressStyle),
            typeof(StiCrossTabStyle),
            typeof(StiCardsStyle),
            typeof(StiTableStyle),
            typeof(StiCustomTableElementStyle),
            typeof(StiChartStyle),
            typeof(StiGaugeStyle),
            typeof(StiMapStyle),
            typeof(StiStyle),
            typeof(StiDialogStyle),
            typeof(StiWatermarkStyle)
        };
        miShowComponentStyle.Tag = typeof(StiStyle);
        miShowCrossTabStyle.Tag = typeof(StiCrossTabStyle);
        // One filter item covers two style types, so its tag is a `Type` array. `ContainsValues`
        // is therefore called with either a single `Type` or an array of them.
        miShowTableStyle.Tag = new Type[]
        {
            typeof(StiTableStyle),
            typeof(StiCustomTableElementStyle)
        };
        miShowCardsStyle.Tag = typeof(StiCardsStyle);
        miShowChartStyle.Tag = typeof(StiChartStyle);
        miShowIndicatorStyle.Tag = typeof(StiIndicatorStyle);
        miShowProgressStyle.Tag = typeof(StiProgressStyle);
        miShowGaugeStyle.Tag = typeof(StiGaugeStyle);
        miShowMapStyle.Tag = typeof(StiMapStyle);
        miShowDialogStyle.Tag = typeof(StiDialogStyle);
        miShowWatermarkStyle.Tag = typeof(StiWatermarkStyle);

        // Each type's flag is stored under "Show" plus the type's full name and defaults to true,
        // so with no saved settings every supported type is shown.
        foreach (Type styleType in supportedStyles)
        {
            if (StiSettings.GetBool("StiStyleDesigner", "Show" + styleType.FullName, true))
                showStyles.Add(styleType);
        }

        // These checked states are set before the `CheckedChanged` handlers are attached further
        // down, so initializing the menu does not run `MenuitemShowStyle_CheckedChanged`.
        miShowComponentStyle.Checked = ContainsValues(showStyles, miShowComponentStyle.Tag);
        miShowCrossTabStyle.Checked = ContainsValues(showStyles, miShowCrossTabStyle.Tag);
        miShowTableStyle.Checked = ContainsValues(showStyles, miShowTableStyle.Tag);
        miShowCardsStyle.Checked = ContainsValues(showStyles, miShowCardsStyle.Tag);
        miShowChartStyle.Checked = ContainsValues(showStyles, miShowChartStyle.Tag);
        miShowIndicatorStyle.Checked = ContainsValues(showStyles, miShowIndicatorStyle.Tag);
        miShowProgressStyle.Checked = ContainsValues(showStyles, miShowProgressStyle.Tag);
        miShowGaugeStyle.Checked = ContainsValues(showStyles, miShowGaugeStyle.Tag);
        miShowMapStyle.Checked = ContainsValues(showStyles, miShowMapStyle.Tag);
        miShowDialogStyle.Checked = ContainsValues(showStyles, miShowDialogStyle.Tag);
        miShowWatermarkStyle.Checked = ContainsValues(showStyles, miShowWatermarkStyle.Tag);

        // Marks the menu item matching the saved sort order; any other value leaves all three sort
        // items unchecked.
        switch (sortType)
        {
            case StiDictionarySortOrder.Asc:
                miSortAsc.Checked = true;
                break;
            case StiDictionarySortOrder.Desc:
                miSortDesc.Checked = true;
                break;
            case StiDictionarySortOrder.None:
                miSortNone.Checked = true;
                break;
            default:
                break;
        }

        // Order matters: the names of styles used in the report are gathered first, then the
        // styles are prepared and the tree is built, and only then can the first node be selected.
        FillUsedStylesInReport();
        PrepareStyles();
        Build();

        // `FirstOrDefault` yields null when the tree is empty, which leaves nothing selected.
        treeViewStyles.SelectedNode = treeViewStyles.Nodes.Cast<TreeNode>().FirstOrDefault();
        UpdateState();
        // Getting styles starts disabled and is enabled only if some selected component is not a
        // page; the loop stops at the first such component.
        tbStyleGet.Enabled = false;

        var components = Report.GetComponents();
        foreach (StiComponent comp in components)
        {
            if (!(comp is StiPage) && comp.IsSelected)
            {
                tbStyleGet.Enabled = true;
                break;
            }
        }

        // Handlers are attached only now, after the menus already reflect the saved state.
        miShowComponentStyle.CheckedChanged += new EventHandler(MenuitemShowStyle_CheckedChanged);
        miShowChartStyle.CheckedChanged += new EventHandler(MenuitemShowStyle_CheckedChanged);
        miShowCardsStyle.CheckedChanged += new EventHandler(MenuitemShowStyle_CheckedChanged);
        miShowIndicatorStyle.CheckedChanged += new EventHandler(MenuitemShowStyle_CheckedChanged);
        miShowProgressStyle.CheckedChanged += new EventHandler(MenuitemShowStyle_CheckedChanged);
        miShowGaugeStyle.CheckedChanged += new EventHandler(MenuitemShowStyle_CheckedChanged);
        miShowMapStyle.CheckedChanged += new EventHandler(MenuitemShowStyle_CheckedChanged);
        miShowCrossTabStyle.CheckedChanged += new EventHandler(MenuitemShowStyle_CheckedChanged);
        miShowTableStyle.CheckedChanged += new EventHandler(MenuitemShowStyle_CheckedChanged);
        miShowDialogStyle.CheckedChanged += new EventHandler(MenuitemShowStyle_CheckedChanged);
        miShowWatermarkStyle.CheckedChanged += new EventHandler(MenuitemShowStyle_CheckedChanged);
        miSortAsc.Click += new EventHandler(MenuItemSortAsc_Click);
        miSortDesc.Click += new EventHandler(MenuItemSortDesc_Click);
        miSortNone.Click += new EventHandler(MenuItemSortNone_Click);
        textBoxFindComponent.KeyDown += new KeyEventHandler(TextBoxFindComponent_KeyDown);
        textBoxFindComponent.TextChanged += new EventHandler(TextBoxFindComponent_TextChanged);
        textBoxFindComponent.GotFocus += new EventHandler(TextBoxFindComponent_GotFocus);
        textBoxFindComponent.LostFocus += new EventHandler(TextBoxFindComponent_LostFocus);
        // Created once the tree exists; `Collect` disposes it.
        this.dragDropAction = new StiStylesDragDropAction(this);
        var eventArgs = new StiStyleDesignerOpeningEventArgs();
        // Subscribers can fill `CustomAddButtons` on the event args; a null or empty list skips
        // all custom-style setup.
        StiOptions.Designer.StyleDesigner.InvokeOpening(this, eventArgs);
        if (eventArgs.CustomAddButtons != null && eventArgs.CustomAddButtons.Count > 0)
        {
            // Custom filter items go right after the dialog-style filter item, and `index` is
            // advanced after each insert so they keep the order of the event's list.
            var index = btSettings.SubItems.IndexOf(miShowDialogStyle) + 1;

            foreach (var customButton in eventArgs.CustomAddButtons)
            {
                // Registering the custom type here keeps `AllowMoveStyles` correct: its count test
                // against `showStyles` counts custom types too.
                supportedStyles.Add(customButton.StyleType);

                // Each custom type gets three items: a filter toggle that checks itself and keeps
                // the menu open, a toolbar add item using the large icon, and a context-menu add
                // item using the small icon.
                var subItem = new StiButtonItemX
                {
                    Image = customButton.Icon32,
                    Text = customButton.Text,
                    Tag = customButton.StyleType,
                    AutoCollapseOnClick = false,
                    AutoCheckOnClick = true
                };
                // Uses the same "Show" plus full type name key as the built-in types, defaulting
                // to shown.
                if (StiSettings.GetBool("StiStyleDesigner", "Show" + customButton.StyleType.FullName, true))
                {
                    subItem.Checked = true;
                    showStyles.Add(customButton.StyleType);
                }

                customShowItems.Add(subItem);
                // Wired to `Click`, unlike the built-in filter items, which reach the same handler
                // through `CheckedChanged`.
                subItem.Click += new EventHandler(MenuitemShowStyle_CheckedChanged);
                btSettings.SubItems.Insert(index, subItem);
                index++;

                subItem = new StiButtonItemX
                {
                    Image = customButton.Icon32,
                    Text = customButton.Text,
                    Tag = customButton.StyleType
                };
                subItem.Click += ButtonAddCustomStyle_Click;
                tbStyleAdd.SubItems.Add(subItem);

                subItem = new StiButtonItemX
                {
                    Image = customButton.Icon16,
                    Text = customButton.Text,
                    Tag = customButton.StyleType
                };
                subItem.Click += MenuItemAddCustomStyle_Click;
                buttonItemAddStyle.SubItems.Add(subItem);
            }
        }

        // The same styles context menu is attached to the tree, the no-style control and the form
        // itself.
        contextMenuBar.SetContextMenuEx(treeViewStyles, contextMenuStyles);
        contextMenuBar.SetContextMenuEx(noStyleControl, contextMenuStyles);
        contextMenuBar.SetContextMenuEx(this, contextMenuStyles);

        // Shows the selected node's tag in the properties panel, or null when no node is selected.
        StiPropertiesPanelHelper.ActivatePanel(Designer, treeViewStyles.SelectedNode?.Tag);
        PropertyGrid.PropertyValueChanged += new PropertyValueChangedEventHandler(PropertyGrid_PropertyValueChanged);
        // Property-change notifications are subscribed first, then refreshing of the properties
        // panel is locked for the designer.
        StiPropertiesPanelService.LockRefreshing(Designer);
    }

    /// <summary>
    /// Empties and nulls the lists, disposes the drag-drop helper and nulls the cached style types.
    /// Each list is null-checked, so a second call does nothing more. After it, members that read
    /// these fields, such as `AllowMoveStyles`, must not run.
    /// </summary>
    private void Collect()
    {
        if (supportedStyles != null)
        {
            supportedStyles.Clear();
            supportedStyles = null;
        }

        if (showStyles != null)
        {
            showStyles.Clear();
            showStyles = null;
        }

        if (customShowItems != null)
        {
            customShowItems.Clear();
            customShowItems = null;
        }

        if (dragDropAction != null)
        {
            dragDropAction.Dispose();
            dragDropAction = null;
        }

        if (hashChangeName != null)
        {
            hashChangeName.Clear();
            hashChangeName = null;
        }

        if (hashUsedStylesInReport != null)
        {
            hashUsedStylesInReport.Clear();
            hashUsedStylesInReport = null;
        }

        if (hashExpandedCollections != null)
        {
            hashExpandedCollections.Clear();
            hashExpandedCollections = null;
        }

        // Only the reference is dropped here; the control itself is not disposed by this method.
        noStyleControl = null;
        chartStyleType = null;
        indicatorStyleType = null;
        progressStyleType = null;
        crossTabStyleType = null;
        dialogStyleType = null;
        gaugeStyleType = null;
        mapStyleType = null;
        componentStyleType = null;
        tableStyleType = null;
        tableElementStyleType = null;
        cardsStyleType = null;
        watermarkStyleType = null;
    }
}
