/*
 * Fills the designer ribbon's Insert panel with toolbox buttons. A button either arms the
 * designer's create tool with a component or starts dragging a new component onto the page. Init
 * hooks designer and ribbon events and builds once. BuildingToolbox then clears the panel and
 * calls one of four builders, chosen by the kind of the current page (form, screen, dashboard or
 * report page); each builder adds buttons through AddRibbon and ends with a toolbox setup button.
 * Click, mouse-down and double-click handlers set CreateTool.ComponentForCreating and make
 * CreateTool current, while a left-button mouse-move or a ribbon bar's StartDragDrop event leads
 * into RibbonBar_StartDragDrop. ResetTools runs before each tool change, so only the newly pressed
 * button stays checked, and the toolboxRibbonBar and shapePopup fields are rebuilt on each build
 * and shared by the handlers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Forms.Toolbox;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.App;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Maps;
using Stimulsoft.Report.BarCodes;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Chart.Design;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Report.Design.Tools;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Report.Gauge.Helpers;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Images;
using Stimulsoft.Report.Toolbox;

namespace Stimulsoft.Report.Design.Toolbars
{
    /// <summary>
    /// Acts as a StiToolbarService for the ribbon GUI. Nothing can be built until Init has run with
    /// a designer, because every build step reads Designer, its RibbonControl and the RibbonPanel
    /// found there.
    /// </summary>
    public class StiRibbonToolboxToolbarService : StiToolbarService
    {
        #region Fields
        /// <summary>
        /// Bar holding the individual component buttons of the latest build. SubButton_MouseMove
        /// and ShapeElementToolbox_MouseMove start drags through it, so BuildingComponentsToolbox
        /// creates a hidden one rather than leave it null.
        /// </summary>
        private RibbonBar toolboxRibbonBar;
        /// <summary>
        /// Home and Insert tabs are looked up by name in Init and can be null when the ribbon has
        /// no such tab; CheckRibbonTabVisible checks each for null before touching it.
        /// </summary>
        private RibbonTabItem ribbonTabItemHome;
        private RibbonTabItem ribbonTabItemInsert;

        /// <summary>
        /// Flag that determines the initial display state of the Insert tab.
        /// </summary>
        private bool showInsertTabDefault = true;

        /// <summary>
        /// Popup with the shape picker, replaced whenever a dashboard shape element or the report
        /// Shapes category is built and hidden by ResetTools. In the dashboard toolbox its Tag
        /// holds the shape element that shape clicks and drags configure.
        /// </summary>
        private StiPopup shapePopup;
        /// <summary>
        /// After double-clicking on the toolbox, the Click event fires first and then the DoubleClick event.
        /// So check that flag to skip additional calling.
        /// </summary>
        private bool skipAfterDoubleClick;
        #endregion

        #region Properties
        /// <summary>
        /// Panel of the ribbon's Insert tab that every build clears and refills; Init takes the
        /// first control named ribbonPanelInsert among the ribbon control's direct children.
        /// </summary>
        public RibbonPanel RibbonPanel { get; set; }

        /// <summary>
        /// True only when a designer and a report exist and the report's current page is a dialog
        /// form. BuildingToolbox tests this before IsScreen and IsDashboard, so it wins if a page
        /// reports more than one kind.
        /// </summary>
        public bool IsForm
        {
            get
            {
                return Designer != null && Report != null && Report.GetCurrentPage().IsForm;
            }
        }

        /// <summary>
        /// Same guards as IsForm; selects the screen toolbox when the current page is a screen and
        /// it is not a form.
        /// </summary>
        public bool IsScreen
        {
            get
            {
                return Designer != null && Report != null && Report.GetCurrentPage().IsScreen;
            }
        }

        /// <summary>
        /// Same guards; selects the dashboard toolbox when the page is neither a form nor a screen.
        /// </summary>
        private bool IsDashboard
        {
            get
            {
                return Designer != null && Report != null && Report.GetCurrentPage().IsDashboard;
            }
        }

        public override int Position
        {
            get
            {
                return 10;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Looks the service up without a designer, through the globally registered toolbars.
        /// </summary>
        public static StiRibbonToolboxToolbarService GetService()
        {
            return GetService(null);
        }

        /// <summary>
        /// With no designer, searches StiDesignerOptions.Toolbars for an object whose type is
        /// exactly this class, so a subclass is not found. With a designer, takes the first
        /// registered StiToolbarService that is this class or derives from it. Returns null when
        /// nothing matches.
        /// </summary>
        public static StiRibbonToolboxToolbarService GetService(StiDesignerControl designer)
        {
            if (designer == null)
                return StiDesignerOptions.Toolbars.FirstOrDefault(c => c.GetType() == typeof(StiRibbonToolboxToolbarService)) as StiRibbonToolboxToolbarService;

            return designer.Services.GetServices(typeof(StiToolbarService)).OfType<StiRibbonToolboxToolbarService>().FirstOrDefault();
        }

        /// <summary>
        /// Rebuilds after the base class localizes, because every caption and tooltip is read from
        /// StiLocalization only at build time.
        /// </summary>
        public override void Localize()
        {
            base.Localize();
            this.BuildingToolbox();
        }

        /// <summary>
        /// Subscribes to the designer's reset, build and refresh events and to ribbon type changes,
        /// then locates the Insert panel and the two tabs. The first build runs before
        /// CheckedChanged is hooked; after that, every change of the Insert tab's checked state
        /// rebuilds. Indexing [0] throws when no control named ribbonPanelInsert exists.
        /// </summary>
        public override void Init(StiDesignerControl designer)
        {
            base.Init(designer);
            this.Designer.ResetingToolbox += this.Designer_ResetingToolbox;
            this.Designer.BuidingToolbox += this.Designer_BuildingToolbox;
            this.Designer.RefreshDesigner += this.Designer_RefreshDesigner;
            this.Designer.RibbonControl.RibbonTypeChanged += this.RibbonControl_RibbonTypeChanged;
            
            this.RibbonPanel = this.Designer.RibbonControl.Controls.Find("ribbonPanelInsert", false)[0] as RibbonPanel;

            var items = this.Designer.RibbonControl.Items.OfType<RibbonTabItem>();
            this.ribbonTabItemHome = items.FirstOrDefault(x => x.Name == "ribbonTabHome");
            this.ribbonTabItemInsert = items.FirstOrDefault(x => x.Name == "ribbonTabInsert");

            this.BuildingToolbox();
            this.ribbonTabItemInsert.CheckedChanged += this.RibbonTabItemInsert_CheckedChanged;
        }

        /// <summary>
        /// Rebuilds the panel so every button fetches its image again.
        /// </summary>
        public void IconSetChanged()
        {
            this.BuildingToolbox();
        }

        /// <summary>
        /// Returns the toolbox to a neutral state before another tool is chosen: the shape popup is
        /// hidden, each StiToolService is reset, and every ButtonItem in every ribbon bar of the
        /// panel, nested sub-items included, is unchecked. When the designer has no services it
        /// returns right after hiding the popup.
        /// </summary>
        public void ResetTools()
        {
            this.shapePopup?.Hide();

            if (this.Designer.Services == null)
                return;

            var toolsServices = this.Designer.Services.GetServices(typeof(StiToolService));

            if (this.Designer.Services != null)
            {
                foreach (StiToolService toolService in toolsServices)
                {
                    toolService.Reset();
                }
            }

            // Only RibbonBar children are walked; any other control in the panel is left as it is.
            foreach (var ctrl in this.RibbonPanel.Controls)
            {
                var ribbonBar = ctrl as RibbonBar;
                if (ribbonBar != null)
                {
                    foreach (var item in ribbonBar.Items)
                    {
                        this.UnCheckedButtons(item);
                    }
                }
            }
        }

        /// <summary>
        /// Recurses into SubItems so buttons inside category popups (charts, barcodes, maps,
        /// filters) lose their checked state too; an item that is not a ButtonItem ends the
        /// recursion for its branch.
        /// </summary>
        private void UnCheckedButtons(object buttonObj)
        {
            var button = buttonObj as ButtonItem;
            if (button == null)
                return;

            button.Checked = false;

            foreach (var item in button.SubItems)
            {
                this.UnCheckedButtons(item);
            }
        }

        /// <summary>
        /// Builds toolbox tabs in ribbon editor.
        /// </summary>
        private void BuildingToolbox()
        {
            // Nothing is built while the Insert tab is hidden by settings, missing, or not the
            // selected tab; the CheckedChanged handler rebuilds once the tab is selected. Example:
            // with ShowInsertTab false, CheckRibbonTabVisible hides the tab and returns false, and
            // the panel keeps what it held.
            if (!this.CheckRibbonTabVisible() || this.ribbonTabItemInsert == null || !this.ribbonTabItemInsert.Checked)
                return;

            // Layout is suspended while bars are removed and added, so the panel lays out once at
            // ResumeLayout.
            this.RibbonPanel.SuspendLayout();

            // ToList takes a copy first because disposing a child control detaches it from the
            // Controls collection being enumerated; Clear then removes anything left.
            this.RibbonPanel.Controls.OfType<Control>().ToList().ForEach(c => c.Dispose());
            this.RibbonPanel.Controls.Clear();

            // The page kind picks the builder, tested in the order form, screen, dashboard; any
            // other page gets the report components toolbox.
            if (this.IsForm)
                this.BuildingDialogsToolbox();

            else if (this.IsScreen)
                this.BuildingComponentUIsToolbox();

            else if (this.IsDashboard)
                this.BuildingDashboardsToolbox();

            else
                this.BuildingComponentsToolbox();

            // Enabled state is applied after building because the new buttons are created enabled
            // whether or not a report is open.
            this.CheckStateRibbonPanel();
            this.RibbonPanel.ResumeLayout();
        }

        /// <summary>
        /// Builds UIs toolbox.
        /// </summary>
        private void BuildingComponentUIsToolbox()
        {
            // Builds the screen toolbox: the new-item bar, one button per enabled IStiElementUI
            // service except screens themselves, and a setup button.
            if (this.Designer == null)
                return;

            var list = new List<StiComponent>();
            StiSettings.Load();

            this.CreateNewItemRibbonBar();

            // Screens are excluded because they are the pages that hold these elements, not items
            // to place on them.
            var seviceUIs = StiOptions.Services.Components.Where(s => s.ServiceEnabled && s is IStiElementUI && !(s is IStiScreen));

            foreach (var component in seviceUIs)
            {
                var tp = component.GetType();
                var attrs = (StiToolboxAttribute[])tp.GetCustomAttributes(typeof(StiToolboxAttribute), true);
                // A component joins the list only when its type carries an enabled
                // StiToolboxAttribute and the component UI toolbox setup marks it visible; the
                // list keeps the service order.
                if (attrs.Length > 0 && attrs[0].Enable)
                {
                    if (StiToolboxSetup.ComponentUIs.IsComponentVisible(component))
                        list.Add(component);
                }
            }

            this.toolboxRibbonBar = this.CreateRibbonBar(StiLocalization.Get("Report", "Components"));
            // StartDragDrop is subscribed only when this code switches HotDragDrop on, so the
            // handler is never attached twice to one bar.
            if (!this.toolboxRibbonBar.HotDragDrop)
			{
			    this.toolboxRibbonBar.HotDragDrop = true;
			    this.toolboxRibbonBar.StartDragDrop += this.RibbonBar_StartDragDrop;
            }

            foreach (var component in list)
            {
                var groupAttr = component.GetType().GetCustomAttributes(typeof(StiToolboxGroupAttribute), true) as StiToolboxGroupAttribute[];
                // A StiToolboxGroupAttribute on the type makes this button begin a new group.
                // AddRibbon consumes and clears the flag, so it affects exactly this one button.
                this.AddSeparatorToNextItem = groupAttr != null && groupAttr.Length != 0;

                ButtonItem curHBButton = null;

                Image img = StiToolboxImageHelper.GetBigToolBoxImageType(this.Designer, component.GetType());
                Image imgSmall = StiToolboxImageHelper.GetToolBoxImageType(this.Designer, component.GetType());

                // AddRibbon fills curHBButton through ref. The Tag set next is what
                // ButtonToolbox_Click and the drag start read as the component prototype.
                this.AddRibbon(this.toolboxRibbonBar, ref curHBButton, img, imgSmall, component.ServiceName, this.ButtonToolbox_Click);

                curHBButton.Tag = component;
                this.Designer.SetComponentToolTip(curHBButton, component);

                // AutoCheckOnClick keeps the pressed button checked until ResetTools clears it at
                // the next tool change.
                curHBButton.AutoCheckOnClick = true;
            }

            // Activating the select tool after the rebuild leaves no component armed from the
            // previous set of buttons.
            this.Designer.SelectTool.Activate();

            this.AddSeparatorToNextItem = true;
            var textSetup = StiLocalization.Get("FormDesigner", "SetupToolbox");
            var imgSmllSetup = StiReportImages.Components.ToolBox(StiImageSize.Small);
            var imgSetup = StiReportImages.Components.ToolBox(StiImageSize.Large);
            ButtonItem curHSButton = null;
            this.AddRibbon(this.toolboxRibbonBar, ref curHSButton, imgSetup, imgSmllSetup, textSetup, this.ButtonComponentUIsSetup_Click);
            // The header-only tooltip with its help topic is attached only in ribbon GUI mode.
            if (this.Designer.IsRibbonGuiMode)
            {
                var gr = StiReport.GlobalMeasureGraphics;
                this.Designer.SetToolTipOnlyHeaderAutoSize(curHSButton, gr, textSetup, StiHelpProvider.Designer.ToolboxShortcutPanel);
            }
        }

        /// <summary>
        /// Builds dashboard toolbox.
        /// </summary>
        private void BuildingDashboardsToolbox()
        {
            // Builds the dashboard toolbox from enabled IStiElement services other than
            // dashboards. Shape, map and filter elements are collapsed into single buttons with
            // popups; every other element gets its own button.
            if (this.Designer == null)
                return;

            var list = new List<StiComponent>();
            StiSettings.Load();

            this.CreateNewItemRibbonBar();

            // The elements join the components when the dashboards' assembly is first asked for, which a dashboard read
            // from a file does not do.
            StiDashboardAssembly.LoadAssembly();
            // Disabled services and dashboards themselves are dropped; shape, map and filter
            // members are then handled separately in the loop below.
            var sevices = StiOptions.Services.Components.Where(s => s.ServiceEnabled && s is IStiElement && !(s is IStiDashboard));

            foreach (var component in sevices)
            {
                var tp = component.GetType();
                var attrs = (StiToolboxAttribute[])tp.GetCustomAttributes(typeof(StiToolboxAttribute), true);
                if (attrs.Length > 0 && attrs[0].Enable)
                {
                    if (StiToolboxSetup.Dashboards.IsComponentVisible(component))
                        list.Add(component);
                }
            }

            // These flags let only the first map element and the first filter element in the list
            // create their category button. FillMapElementItems and FillFilterElementItems read
            // every matching service themselves, so later members add nothing. Example: with a
            // region map and an online map both visible, the loop adds one Map button holding both
            // as sub-items.
            bool mapsFirstItem = true;
            bool filtersFirstItem = true;

            this.toolboxRibbonBar = this.CreateRibbonBar(StiLocalization.Get("Report", "Components"));
            if (!this.toolboxRibbonBar.HotDragDrop)
			{
                this.toolboxRibbonBar.HotDragDrop = true;
                this.toolboxRibbonBar.StartDragDrop += this.RibbonBar_StartDragDrop;
            }

            foreach (var component in list)
            {
                // Shape elements get one button whose click opens shapePopup. The popup's Tag
                // keeps the element, so ShapeElementToolbox_Click and
                // ShapeElementToolbox_MouseMove can set its ShapeType from the chosen shape.
                if (component is IStiShapeElement)
                {
                    var curButton = (ButtonItem)null;

                    var img = this.Designer.GetBigToolBoxImageType("StiShapeElement", typeof(StiComponent), true);
                    var imgSmall = this.Designer.GetToolBoxImageType("StiShapeElement", typeof(StiComponent), true);
                    this.AddRibbon(this.toolboxRibbonBar, ref curButton, img, imgSmall, component.ServiceName, this.CategoryShapeButton_Click);
                    curButton.ShowArrow = true;
                    curButton.RibbonWordWrap = false;
                    curButton.AutoExpandOnClick = true;

                    this.shapePopup = new StiPopup(new StiShapeToolboxControl(this.Designer, this.ShapeElementToolbox_Click, this.ShapeElementToolbox_MouseMove, false));
                    this.shapePopup.Tag = component;
                    // Closing the popup unchecks the button captured by the lambda, so the Shape
                    // button does not stay pressed after the picker closes.
                    this.shapePopup.Closing += (a, b) => curButton.Checked = false;

                    this.Designer.SetComponentToolTip(curButton, component);
                }
                else if (component is IStiRegionMapElement || component is IStiOnlineMapElement)
                {
                    if (mapsFirstItem)
                    {
                        var curButton = (ButtonItem)null;

                        mapsFirstItem = false;

                        var img = this.Designer.GetBigToolBoxImageType(typeof(StiMap), typeof(StiComponent));
                        var imgSmall = this.Designer.GetToolBoxImageType(typeof(StiMap), typeof(StiComponent));
                        // No click handler is passed; CategoryButton_Click is the mouse-down
                        // handler, which drops any armed component and returns to the select tool
                        // while the sub-items expand.
                        this.AddRibbon(this.toolboxRibbonBar, ref curButton, img, imgSmall, StiLocalization.Get("Components", "StiMap"), null, this.CategoryButton_Click);
                        this.FillMapElementItems(curButton);
                        curButton.ShowArrow = true;
                        curButton.AutoExpandOnClick = true;
                        curButton.PopupClose += (a, b) => curButton.Checked = false;
                        
                        this.Designer.SetComponentToolTip(curButton,
                            "StiMap",
                            StiLocalization.Get("PropertyMain", "Maps"),
                            StiLocalization.Get("HelpComponents", "StiMapCategory"),
                            null);
                    }
                }
                else if (component is IStiListBoxElement ||
                    component is IStiComboBoxElement ||
                    component is IStiTreeViewElement ||
                    component is IStiTreeViewBoxElement ||
                    component is IStiDatePickerElement ||
                    component is IStiNumberBoxElement ||
                    component is IStiRangeSelectorElement)
                {
                    if (filtersFirstItem)
                    {
                        var curFilterButton = (ButtonItem)null;

                        filtersFirstItem = false;

                        var img2 = this.Designer.GetBigToolBoxImageType("StiFilterElement", typeof(StiComponent), true);
                        var imgSmall2 = this.Designer.GetToolBoxImageType("StiFilterElement", typeof(StiComponent), true);
                        this.AddRibbon(this.toolboxRibbonBar, ref curFilterButton, img2, imgSmall2, StiLocalization.Get("PropertyMain", "Filter"), null, this.CategoryButton_Click);
                        this.FillFilterElementItems(curFilterButton);
                        curFilterButton.ShowArrow = true;
                        curFilterButton.AutoExpandOnClick = true;
                        // PopupClose unchecks the filter button so it does not stay pressed after
                        // its list closes.
                        curFilterButton.PopupClose += (a, b) => curFilterButton.Checked = false;
                        
                        this.Designer.SetComponentToolTip(curFilterButton,
                            "StiFilterElement",
                            StiLocalization.Get("PropertyMain", "Filter"),
                            StiLocalization.Get("HelpComponents", "StiFilterCategory"),
                            null);
                    }
                }
                else
                {
                    // Every other element gets its own button; double-clicking it places the
                    // element on the page at once through ButtonComponent_DoubleClick.
                    var curHBButton = (ButtonItem)null;
                    var img = this.Designer.GetBigToolBoxImageType(component.GetType(), typeof(StiComponent));
                    var imgSmall = this.Designer.GetToolBoxImageType(component.GetType(), typeof(StiComponent));
                    this.AddRibbon(this.toolboxRibbonBar, ref curHBButton, img, imgSmall, component.ServiceName, ButtonToolbox_Click);
                    curHBButton.DoubleClick += this.ButtonComponent_DoubleClick;

                    curHBButton.Tag = component;
                    this.Designer.SetComponentToolTip(curHBButton, component);

                    curHBButton.AutoCheckOnClick = true;
                }
            }

            this.Designer.SelectTool.Activate();

            this.AddSeparatorToNextItem = true;
            {
                var textSetup = StiLocalization.Get("FormDesigner", "SetupToolbox");
                var imgSetup = StiReportImages.Components.ToolBox(StiImageSize.Large);
                var imgSmallSetup = StiReportImages.Components.ToolBox(StiImageSize.Small);
                ButtonItem curButton = null;
                // showTextOneLineRibbon keeps the setup caption visible in the Office 2007 layout,
                // where AddRibbon otherwise leaves the text empty.
                this.AddRibbon(this.toolboxRibbonBar, ref curButton, imgSetup, imgSmallSetup, textSetup, this.ButtonDashboardsSetup_Click, showTextOneLineRibbon: true);
                if (this.Designer.IsRibbonGuiMode)
                {
                    var gr = StiReport.GlobalMeasureGraphics;
                    this.Designer.SetToolTipOnlyHeaderAutoSize(curButton, gr, textSetup, StiHelpProvider.Designer.ToolboxShortcutPanel);
                }
            }
        }

        /// <summary>
        /// Builds forms toolbox.
        /// </summary>
        private void BuildingDialogsToolbox()
        {
            // Builds the dialog form toolbox from enabled IStiReportControl services, followed by
            // the setup button; the components go into a local bar rather than toolboxRibbonBar.
            var list = new List<StiComponent>();
            if (this.Designer == null)
                return;

            StiSettings.Load();
            this.CreateNewItemRibbonBar();

            var sevices = StiOptions.Services.Components.Where(s => s.ServiceEnabled && s is IStiReportControl);

            foreach (var component in sevices)
            {
                var tp = component.GetType();
                var attrs = (StiToolboxAttribute[])tp.GetCustomAttributes(typeof(StiToolboxAttribute), true);
                if (attrs.Length > 0 && attrs[0].Enable)
                {
                    var attrsEngine = tp.GetCustomAttributes(typeof(StiEngineAttribute), true) as StiEngineAttribute[];
                    // A control is offered when it has no StiEngineAttribute, is marked for all
                    // engine versions, or matches the open report's engine version; without a
                    // report only the first two cases pass.
                    if (attrsEngine == null || attrsEngine.Length == 0 || attrsEngine[0].Version == StiEngineVersion.All ||
                        (this.Report != null && attrsEngine[0].Version == this.Report.EngineVersion))    //if version of component is equal to version of report
                    {
                        if (StiToolboxSetup.Dialogs.IsComponentVisible(component))
                            list.Add(component);
                    }
                }
            }

            var curRibbonBar = this.CreateRibbonBar(StiLocalization.Get("Report", "Components"));
            if (!curRibbonBar.HotDragDrop)
			{
                curRibbonBar.HotDragDrop = true;
                curRibbonBar.StartDragDrop += this.RibbonBar_StartDragDrop;
            }

            foreach (var component in list)
            {
                ButtonItem curButton = null;
                Image img = this.Designer.GetBigToolBoxImageType(component.GetType(), typeof(StiComponent));
                Image imgSmall = this.Designer.GetToolBoxImageType(component.GetType(), typeof(StiComponent));
                this.AddRibbon(curRibbonBar, ref curButton, img, imgSmall, component.ServiceName, ButtonToolbox_Click);
                // Dialog buttons are drawn with image and text, and their sub-item expand width is
                // 14 passed through StiScaleUI.XXI.
                curButton.PopupPositionAdjusted = false;
                curButton.SubItemsExpandWidth = StiScaleUI.XXI(14);
                curButton.ButtonStyle = eButtonStyle.ImageAndText;
                curButton.Tag = component;
                curButton.Text = component.ServiceName;
                this.Designer.SetComponentToolTip(curButton, component);

                curButton.Click += ButtonToolbox_Click;

                curButton.AutoCheckOnClick = true;
            }

            this.Designer.SelectTool.Activate();

            #region ButtonSetup
            this.AddSeparatorToNextItem = true;
            var textSetup = StiLocalization.Get("FormDesigner", "SetupToolbox");
            var imgSmllSetup = StiReportImages.Components.ToolBox(StiImageSize.Small);
            var imgSetup = StiReportImages.Components.ToolBox(StiImageSize.Large);
            ButtonItem curHSButton = null;
            this.AddRibbon(curRibbonBar, ref curHSButton, imgSetup, imgSmllSetup, textSetup, this.ButtonDialogsSetup_Click, showTextOneLineRibbon: true);
            if (this.Designer.IsRibbonGuiMode)
            {
                var gr = StiReport.GlobalMeasureGraphics;
                this.Designer.SetToolTipOnlyHeaderAutoSize(curHSButton, gr, textSetup, StiHelpProvider.Designer.ToolboxShortcutPanel);
            }
            #endregion
        }

        /// <summary>
        /// Enables the panel, and each top-level ButtonItem of its bars, only while a report is
        /// loaded; sub-items under category buttons are not touched. Runs after every build and on
        /// each designer refresh.
        /// </summary>
        private void CheckStateRibbonPanel()
        {
            if (this.RibbonPanel == null)
                return;

            var enabled = this.Report != null;

            this.RibbonPanel.Enabled = enabled;

            foreach (var ribbonBar in this.RibbonPanel.Controls.OfType<RibbonBar>().ToList())
            {
                foreach (var item in ribbonBar.Items.OfType<ButtonItem>().ToList())
                {
                    item.Enabled = enabled;
                }
            }
        }

        /// <summary>
        /// Creates a left-docked bar with the given title and adds it to the panel immediately, so
        /// callers only fill its Items.
        /// </summary>
        private RibbonBar CreateRibbonBar(string header)
        {
            var ribbonBar = new RibbonBar
            {
                AutoOverflowEnabled = true,
                ContainerControlProcessDialogKey = true,
                DialogLauncherVisible = false,
                Dock = System.Windows.Forms.DockStyle.Left,
                Text = header,
                AutoSizeItems = false
            };

            // Minimum width is the measured header width divided by StiScaleUI.Factor plus
            // StiScaleUI.I6. Example: a header measuring 150 pixels at factor 1.5 gives 100 plus
            // I6.
            var headerSize = TextRenderer.MeasureText(header, ribbonBar.Font);
            ribbonBar.MinimumSize = new System.Drawing.Size((int)(headerSize.Width / StiScaleUI.Factor) + StiScaleUI.I6, 0);

            // In ribbon type RibbonOffice2007, set the title visibility to False.
            if (this.Designer.RibbonControl.RibbonLayoutType == RibbonLayoutType.RibbonOffice2007)
            {
                ribbonBar.TitleVisible = false;
            }

            this.RibbonPanel.Controls.Add(ribbonBar);
            
            return ribbonBar;
        }

        /// <summary>
        /// Adds the New Item bar with page, dashboard, screen and form buttons, each gated by a
        /// TabsContextMenu option. Screens and dashboards also need their design assembly loaded,
        /// and forms need the ShowDialogFormsV1 setting, which defaults to false.
        /// </summary>
        private void CreateNewItemRibbonBar()
        {
            var showPage = StiOptions.Designer.TabsContextMenu.ShowPageNew;
            var showForm = StiSettings.GetBool("Designer", "ShowDialogFormsV1", false) && StiOptions.Designer.TabsContextMenu.ShowFormNew;
            var showScreen = StiOptions.Designer.TabsContextMenu.ShowScreenNew && StiAppDesignAssembly.IsAssemblyLoaded;
            var showDashboard = StiOptions.Designer.TabsContextMenu.ShowDashboardNew && StiDashboardDesignAssembly.IsAssemblyLoaded;

            // The bar is skipped only when page, form and dashboard are all off.
            if (!showPage && !showForm && !showDashboard)
                return;

            var ribbonBar = this.CreateRibbonBar(StiLocalization.Get("FormDictionaryDesigner", "NewItem"));

            //Page
            if (showPage)
            {
                var helpUrl = "https://help.example/en/documentation/online/user-manual/index.html?report_internals.htm";

                ButtonItem curButton = null;
                var img = this.Designer.GetBigToolBoxImageType(typeof(StiPage), typeof(StiComponent));
                var imgSmall = this.Designer.GetToolBoxImageType(typeof(StiPage), typeof(StiComponent));
                // The trailing true keeps the caption visible in the Office 2007 layout; null
                // leaves the button without a mouse-down handler.
                AddRibbon(ribbonBar, ref curButton, img, imgSmall, StiLocalization.Get("Components", "StiPage"), this.NewPage_Click, null, true);
                this.Designer.SetComponentToolTip(curButton,
                    "StiPage",
                    StiLocalization.Get("Components", "StiPage"),
                    StiLocalization.Get("HelpDesigner", "PageNew"),
                    helpUrl);
            }

            //Dashboard
            if (showDashboard)
            {
                var helpUrl = "https://help.example/en/documentation/online/user-manual/index.html?dashboards.htm";

                ButtonItem curButton = null;
                var img = StiReportImages.Components.Dashboard(StiImageSize.Large);
                var imgSmall = StiReportImages.Components.Dashboard(StiImageSize.Small);
                AddRibbon(ribbonBar, ref curButton, img, imgSmall, StiLocalization.Get("Components", "StiDashboard"), this.NewDashboard_Click, null, true);
                this.Designer.SetComponentToolTip(curButton,
                    "StiDashboard",
                    StiLocalization.Get("Components", "StiDashboard"),
                    StiLocalization.Get("Cloud", "LabelCreateNewDashboard"),
                    helpUrl);
            }

            //Screen
            if (showScreen)
            {
                ButtonItem curButton = null;
                var img = StiReportImages.Components.Screen(StiImageSize.Large);
                var imgSmall = StiReportImages.Components.Screen(StiImageSize.Small);
                AddRibbon(ribbonBar, ref curButton, img, imgSmall, StiLocalization.Get("Components", "StiScreen"), this.NewScreen_Click, null, true);
            }

            //Form
            if (showForm)
            {
                // The form caption is the localized form name followed by the localized obsolete
                // marker in parentheses.
                var text = $"{StiLocalization.Get("Dialogs", "StiForm")} ({StiLocalization.Get("Report", "Obsoleted")})";

                ButtonItem curButton = null;
                var img = this.Designer.GetBigToolBoxImageType(typeof(Stimulsoft.Report.Dialogs.StiForm), typeof(StiComponent));
                var imgSmall = this.Designer.GetToolBoxImageType(typeof(Stimulsoft.Report.Dialogs.StiForm), typeof(StiComponent));
                AddRibbon(ribbonBar, ref curButton, img, imgSmall, text, NewForm_Click, null, true);
            }
        }

        /// <summary>
        /// Builds the report page toolbox in two passes over enabled services that are not dialog
        /// controls, dashboard elements or screen elements. The first pass files each component
        /// under a category button in the Categories bar. The second adds plain buttons for the
        /// visible components to the Components bar, and a setup button follows in its own bar.
        /// </summary>
        private void BuildingComponentsToolbox()
        {
            var list = new List<StiComponent>();
            var gr = StiReport.GlobalMeasureGraphics;

            // Reset to null so the check after the loop can tell whether a Components bar was made
            // in this build.
            this.toolboxRibbonBar = null;
            var setupRibbonBar = (RibbonBar)null;

            if (this.Designer != null)
            {
                StiSettings.Load();

                this.CreateNewItemRibbonBar();
                
                // Maps a localized category name to its category button, so every component of one
                // category joins the same button; a category hidden by settings gets no entry.
                var hashTable = new Hashtable();

                // Dialog controls, dashboard elements and screen elements belong to the other
                // builders and are excluded here.
                var components = StiOptions.Services.Components.Where(s =>
                    s.ServiceEnabled &&
                    !(s is IStiReportControl) &&
                    !(s is IStiElement) &&
                    !(s is IStiElementUI));

                var curRibbonBar = this.CreateRibbonBar(StiLocalization.Get("PropertyMain", "Categories"));

                foreach (var component in components)
                {
                    // The hierarchical container, the line and rectangle primitives, pages, and
                    // Windows controls unless AllowUseWinControl is set, never get a button.
                    if (!(component is StiHierarchicalContainer) &&
                        !(component is StiVerticalLinePrimitive) &&
                        !(component is StiHorizontalLinePrimitive) &&
                        !(component is StiRoundedRectanglePrimitive) &&
                        !(component is StiRectanglePrimitive))
                    {
                        if (!(component is StiWinControl) || StiOptions.Designer.AllowUseWinControl)
                        {
                            if (!(component is StiPage))
                            {
                                var type = component.GetType();
                                var attrs = (StiToolboxAttribute[])type.GetCustomAttributes(typeof(StiToolboxAttribute), true);
                                if (attrs.Length > 0 && attrs[0].Enable)
                                {
                                    var attrsEngine = type.GetCustomAttributes(typeof(StiEngineAttribute), true) as StiEngineAttribute[];
                                    if (attrsEngine == null || attrsEngine.Length == 0 || attrsEngine[0].Version == StiEngineVersion.All ||
                                        (this.Report != null && attrsEngine[0].Version == this.Report.EngineVersion))     //if version of component is equal to version of report
                                    {
                                        // Each of these tests drops one component type when its
                                        // category is switched off in the report toolbox setup.
                                        // The tests compare exact types, except for signatures,
                                        // which also match derived types.
                                        if (!(component.GetType() == typeof(StiShape)) ||
                                            StiToolboxSetup.Reports.ShowShapesCategory)
                                        {
                                            if (!(component.GetType() == typeof(StiChart)) ||
                                                StiToolboxSetup.Reports.ShowChartCategory)
                                            {
                                                if (!(component.GetType() == typeof(StiGauge)) ||
                                                    StiToolboxSetup.Reports.ShowGaugeCategory)
                                                {
                                                    if (!(component.GetType() == typeof(StiMap)) ||
                                                        StiToolboxSetup.Reports.ShowMapCategory)
                                                    {
                                                        if (!(component is StiSignature) ||
                                                            StiToolboxSetup.Reports.ShowSignaturesCategory)
                                                        {
                                                            if (!(component.GetType() == typeof(StiBarCode)) ||
                                                                StiToolboxSetup.Reports.ShowBarCodesCategory)
                                                            {
                                                                var categoryLocName = component.LocalizedCategory;

                                                                // Barcodes are grouped under their localized
                                                                // component name rather than their category.
                                                                if (component is StiBarCode)
                                                                    categoryLocName = component.LocalizedName;

                                                                var categoryButton = (ButtonItem)hashTable[categoryLocName];
                                                                if (categoryButton == null)
                                                                {
                                                                    // image receives the small picture and imageSml the
                                                                    // large one; AddRibbon below takes them in the order
                                                                    // large first, small second.
                                                                    Image image, imageSml;
                                                                    var notVisible = false;
                                                                    
                                                                    #region Find and create image for category
                                                                    // Categories are recognised by comparing against the
                                                                    // current localization's strings, so matching
                                                                    // follows the active language. Only Components,
                                                                    // Bands and CrossBands can be hidden through
                                                                    // notVisible.
                                                                    if (categoryLocName == StiLocalization.Get("Report", "Components"))
                                                                    {
                                                                        notVisible = !StiToolboxSetup.Reports.ShowComponentsCategory;
                                                                        image = StiReportImages.Components.CatComponents(StiImageSize.Small);
                                                                        imageSml = StiReportImages.Components.CatComponents(StiImageSize.Large);
                                                                    }

                                                                    else if (categoryLocName == StiLocalization.Get("Report", "Bands"))
                                                                    {
                                                                        notVisible = !StiToolboxSetup.Reports.ShowBandsCategory;
                                                                        image = StiReportImages.Components.CatBands(StiImageSize.Small);
                                                                        imageSml = StiReportImages.Components.CatBands(StiImageSize.Large);
                                                                    }

                                                                    else if (categoryLocName == StiLocalization.Get("Report", "CrossBands"))
                                                                    {
                                                                        notVisible = !StiToolboxSetup.Reports.ShowCrossBandsCategory;
                                                                        image = StiReportImages.Components.CatCrossBands(StiImageSize.Small);
                                                                        imageSml = StiReportImages.Components.CatCrossBands(StiImageSize.Large);
                                                                    }

                                                                    else if (categoryLocName == StiLocalization.Get("Report", "Shapes"))
                                                                    {
                                                                        image = StiReportImages.Components.Shape(StiImageSize.Small);
                                                                        imageSml = StiReportImages.Components.Shape(StiImageSize.Large);
                                                                    }

                                                                    else if (categoryLocName == StiLocalization.Get("Components", "StiBarCode"))
                                                                    {
                                                                        image = StiReportImages.Components.BarCode(StiImageSize.Small);
                                                                        imageSml = StiReportImages.Components.BarCode(StiImageSize.Large);
                                                                    }

                                                                    else if (categoryLocName == StiLocalization.Get("Components", "StiChart"))
                                                                    {
                                                                        image = StiReportImages.Components.Chart(StiImageSize.Small);
                                                                        imageSml = StiReportImages.Components.Chart(StiImageSize.Large);
                                                                    }

                                                                    else if (categoryLocName == StiLocalization.Get("Components", "StiMap"))
                                                                    {
                                                                        image = StiReportImages.Components.Map(StiImageSize.Small);
                                                                        imageSml = StiReportImages.Components.Map(StiImageSize.Large);
                                                                    }

                                                                    else if (categoryLocName == StiLocalization.Get("Components", "StiGauge"))
                                                                    {
                                                                        image = StiReportImages.Components.Gauge(StiImageSize.Small);
                                                                        imageSml = StiReportImages.Components.Gauge(StiImageSize.Large);
                                                                    }

                                                                    else if (categoryLocName == StiLocalization.Get("Components", "StiSignature"))
                                                                    {
                                                                        image = StiReportImages.Components.CatSignatures(StiImageSize.Small);
                                                                        imageSml = StiReportImages.Components.CatSignatures(StiImageSize.Large);
                                                                    }
                                                                    
                                                                    else {
                                                                        // Any other category takes its images from the
                                                                        // component type's
                                                                        // StiServiceCategoryBitmapAttribute.
                                                                        var bitmapAttr = type.GetCustomAttributes(typeof(StiServiceCategoryBitmapAttribute), true).OfType<StiServiceCategoryBitmapAttribute>().FirstOrDefault();
                                                                        
                                                                        image = this.GetCategoryImageFromCategoryBitmapAttr(bitmapAttr);
                                                                        imageSml = this.GetCategoryBigImageFromCategoryBitmapAttr(bitmapAttr, image);
                                                                    }
                                                                    #endregion

                                                                    // A hidden category creates no button and no table
                                                                    // entry. The lookup below then returns null and the
                                                                    // component gets no sub-item, though it can still
                                                                    // reach the Components bar through list.
                                                                    if (!notVisible)
                                                                    {
                                                                        this.AddRibbon(curRibbonBar, ref categoryButton, imageSml, image, categoryLocName, null, this.CategoryButton_Click);
                                                                        categoryButton.RibbonWordWrap = true;
                                                                        categoryButton.AutoExpandOnClick = true;

                                                                        // The Map category shows the map component's
                                                                        // tooltip; other categories get a header-only
                                                                        // tooltip in ribbon GUI mode.
                                                                        if (type == typeof(StiMap))
                                                                            this.Designer.SetComponentToolTip(categoryButton, component);
                                                                        else if (this.Designer.IsRibbonGuiMode)
                                                                            this.Designer.SetToolTipOnlyHeaderAutoSize(categoryButton, gr, categoryLocName, StiHelpProvider.Designer.Toolbox);

                                                                        hashTable[categoryLocName] = categoryButton;
                                                                    }
                                                                }

                                                                var curCatButton = (ButtonItem)hashTable[categoryLocName];

                                                                // Sub-items depend on the component kind. Charts,
                                                                // barcodes and gauges add their whole item lists and
                                                                // signatures add theirs once; maps open a picker on
                                                                // click, shapes open a popup, and any other
                                                                // non-primitive becomes one sub-button.
                                                                if (curCatButton != null)
                                                                {
                                                                    #region Charts
                                                                    if (component is StiChart)
                                                                    {
                                                                        this.FillChartItems(curCatButton);
                                                                    }
                                                                    #endregion

                                                                    #region Maps
                                                                    else if (component is StiMap)
                                                                    {
                                                                        // Clicking the map category opens the map picker
                                                                        // through MapCategoryButton_Click; a left-button
                                                                        // drag starts dragging the map component kept in
                                                                        // Tag.
                                                                        categoryButton.Tag = component;
                                                                        categoryButton.Click += this.MapCategoryButton_Click;
                                                                        categoryButton.MouseMove += this.SubButton_MouseMove;
                                                                    }
                                                                    #endregion

                                                                    #region Gauge
                                                                    else if (component is StiGauge)
                                                                    {
                                                                        this.FillGaugeItems(categoryButton);
                                                                    }
                                                                    #endregion

                                                                    #region Signature
                                                                    else if (component is StiElectronicSignature || component is StiPdfDigitalSignature || component is StiPdfDigitalSignatureElement)
                                                                    {
                                                                        // When several signature types land on the same
                                                                        // category button, only the first to arrive fills
                                                                        // it; the next finds SubItems already populated.
                                                                        if (categoryButton.SubItems.Count == 0)
                                                                            this.FillSignatureItems(categoryButton);
                                                                    }
                                                                    #endregion

                                                                    #region BarCode
                                                                    else if (component is StiBarCode)
                                                                    {
                                                                        this.FillBarcodeItems(curCatButton);
                                                                    }
                                                                    #endregion

                                                                    #region Shape
                                                                    else if (component is StiShape)
                                                                    {
                                                                        categoryButton.ShowArrow = true;
                                                                        this.CreateShapeCategory(categoryButton);
                                                                    }
                                                                    #endregion
                                                                    
                                                                    #region Other
                                                                    else if (!(component is StiPrimitive))
                                                                    {
                                                                        #region Create button
                                                                        // Plain sub-button: a click arms this component for
                                                                        // creation and a drag starts with it, both reading
                                                                        // the prototype from Tag.
                                                                        var button = new StiRibbonItemX
                                                                        {
                                                                            Image = this.Designer.GetToolBoxImageType(type, typeof(StiComponent)),
                                                                            Text = component.ServiceName,
                                                                            Tag = component
                                                                        };
                                                                        button.Click += this.ButtonToolbox_Click;
                                                                        button.MouseMove += this.SubButton_MouseMove;
                                                                        #endregion
                                                                        
                                                                        this.Designer.SetComponentToolTip(button, component);

                                                                        curCatButton.SubItems.Add(button);
                                                                    }
                                                                    #endregion
                                                                }

                                                                // Visibility in the report toolbox setup decides
                                                                // only the second pass; the category sub-items above
                                                                // are added regardless.
                                                                var isAdd = StiToolboxSetup.Reports.IsComponentVisible(component);
                                                                if (isAdd)
                                                                    list.Add(component);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                if (list.Count > 0)
                {
                    this.toolboxRibbonBar = this.CreateRibbonBar(StiLocalization.Get("Report", "Components"));
                    if (!this.toolboxRibbonBar.HotDragDrop)
					{
						this.toolboxRibbonBar.HotDragDrop = true;
						this.toolboxRibbonBar.StartDragDrop += this.RibbonBar_StartDragDrop;
                    }

                    foreach (var component in list)
                    {
                        // Charts, maps, gauges, shapes, barcodes and the line and rectangle
                        // primitives appear only through their category buttons, so the second
                        // pass skips them.
                        if (!(component is StiChart) &&
                            !(component is StiMap) &&
                            !(component is StiGauge) &&
                            !(component is StiShape) &&
                            !(component is StiVerticalLinePrimitive) &&
                            !(component is StiHorizontalLinePrimitive) &&
                            !(component is StiRoundedRectanglePrimitive) &&
                            !(component is StiRectanglePrimitive) &&
                            !(component is StiBarCode))
                        {
                            var curButton = (ButtonItem)null;
                            var img = this.Designer.GetBigToolBoxImageType(component.GetType(), typeof(StiComponent));
                            var imgSmall = this.Designer.GetToolBoxImageType(component.GetType(), typeof(StiComponent));
                            // When a type has no big image, its small image fills both slots.
                            if (img == null && imgSmall != null)
                                img = imgSmall;
                            this.AddRibbon(this.toolboxRibbonBar, ref curButton, img, imgSmall, component.ServiceName, this.ButtonToolbox_Click);
                            curButton.Tag = component;
                            curButton.DoubleClick += this.ButtonComponent_DoubleClick;
                            this.Designer.SetComponentToolTip(curButton, component);

                            curButton.AutoCheckOnClick = true;
                        }
                    }
                }

                this.Designer.SelectTool.Activate();
            }

            // SubButton_MouseMove starts drags through toolboxRibbonBar, so an empty build still
            // creates a hidden bar instead of leaving the field null.
            if (this.toolboxRibbonBar == null)
            {
                this.toolboxRibbonBar = this.CreateRibbonBar(StiLocalization.Get("Report", "Components"));
                this.toolboxRibbonBar.Visible = false;
            }
            else
            {
                this.AddSeparatorToNextItem = true;
                this.toolboxRibbonBar.Visible = true;
            }

            // setupRibbonBar is declared null above, so the setup button goes into its own bar
            // with an empty header.
            if (setupRibbonBar == null)
            {
                setupRibbonBar = this.CreateRibbonBar("");
            }
            else
            {
                this.AddSeparatorToNextItem = true;
            }

            #region ButtonSetup
            {
                var textSetup = StiLocalization.Get("FormDesigner", "SetupToolbox");
                var imgSmllSetup = StiReportImages.Components.ToolBox(StiImageSize.Small);
                var imgSetup = StiReportImages.Components.ToolBox(StiImageSize.Large);
                ButtonItem curHSButton = null;
                this.AddRibbon(setupRibbonBar, ref curHSButton, imgSetup, imgSmllSetup, textSetup, this.ButtonReportsSetup_Click, showTextOneLineRibbon: true);
                if (this.Designer.IsRibbonGuiMode)
                    this.Designer.SetToolTipOnlyHeaderAutoSize(curHSButton, gr, textSetup, StiHelpProvider.Designer.ToolboxShortcutPanel);
            }
            #endregion
        }

        /// <summary>
        /// Fetches the category image for the current light or dark theme; in the 2010 ribbon
        /// layout both sides are resized through StiScaleUI.I.
        /// </summary>
        private Image GetCategoryImageFromCategoryBitmapAttr(StiServiceCategoryBitmapAttribute attr)
        {
            var img = attr.GetImage(StiUX.IsDark);
            if (this.Designer.RibbonControl.RibbonLayoutType == RibbonLayoutType.Ribbon2010)
                img = StiImageUtils.ResizeImage(img, StiScaleUI.I(img.Width), StiScaleUI.I(img.Height));

            return img;
        }

        /// <summary>
        /// Chooses the large category image. In the Office 2007 layout, a missing large image is
        /// replaced by the small one doubled. In other layouts, a given large image is resized
        /// through StiScaleUI.I, and a missing one is built from the small image, doubled below
        /// scale factor 2 and kept at its size from 2 upward. Example: at factor 1.25, a small
        /// image passed in at 16 by 16 becomes 32 by 32.
        /// </summary>
        private Image GetCategoryBigImageFromCategoryBitmapAttr(StiServiceCategoryBitmapAttribute attr, Image image)
        {
            var imageSml = attr.GetBigImage(StiUX.IsDark);
            
            if (this.Designer.RibbonControl.RibbonLayoutType == RibbonLayoutType.RibbonOffice2007)
            {
                if (imageSml == null)
                    imageSml = StiImageUtils.ResizeImage(image, image.Width * 2, image.Height * 2);

            }
            else if (imageSml != null)
            {
                imageSml = StiImageUtils.ResizeImage(imageSml, StiScaleUI.I(imageSml.Width), StiScaleUI.I(imageSml.Height));
            }
            else
            {
                var factor = StiScaleUI.Factor >= 2 ? 1 : 2;
                imageSml = StiImageUtils.ResizeImage(image, image.Width * factor, image.Height * factor);
            }

            return imageSml;
        }

        /// <summary>
        /// Creates a button and adds it to the ribbon bar.
        /// </summary>
        protected void AddRibbon(RibbonBar ribbonBar, ref ButtonItem button, Image image, Image imageSmall, string hint, EventHandler handler, MouseEventHandler mouseEvent = null, bool showTextOneLineRibbon = false)
        {
            if (this.Designer.RibbonControl.RibbonLayoutType == RibbonLayoutType.RibbonOffice2007)
            {
                button = new StiRibbonItemX
                {
                    Image = imageSmall,
                    ImageSmall = null,
                    BeginGroup = this.AddSeparatorToNextItem,
                    ImagePosition = eImagePosition.Left,
                    Text = showTextOneLineRibbon ? StiHint.CreateHint(hint) : string.Empty,
                    ButtonStyle = eButtonStyle.ImageAndText
                };
            }

            else
            {
                button = new StiRibbonItemX
                {
                    Image = image,
                    ImageSmall = imageSmall,
                    BeginGroup = this.AddSeparatorToNextItem,
                    ImagePosition = eImagePosition.Top,
                    Text = StiHint.CreateHint(hint)
                };
            }

            button.MouseDown += mouseEvent;
            button.Click += handler;
            this.AddSeparatorToNextItem = false;
            ribbonBar.Items.Add(button);
        }

        #region Categories
        /// <summary>
        /// Builds a two-level menu under the category: one parent per barcode group, each holding a
        /// button per barcode type service. A child's Tag is the service, and
        /// ButtonBarCode_MouseDown creates a fresh instance of that service's type.
        /// </summary>
        private void FillBarcodeItems(ButtonItem categoryButton)
        {
            var list = StiToolboxHelper.GetBarCodesToolboxItems();
            foreach (var infoCat in list)
            {
                //Parent
                var curButtonParent = new StiRibbonItemX
                {
                    Image = StiReportDesignImages.GetBarCodeImage(infoCat.Icon, StiImageSize.Small),
                    Text = infoCat.LocName,
                    AutoExpandOnClick = true
                };
                categoryButton.SubItems.Add(curButtonParent);

                //Child
                if (infoCat.Tag is List<StiBarCodeTypeService> list2)
                {
                    foreach (var service in list2)
                    {
                        Image img;
                        // A barcode type whose image lookup throws gets the Pharmacode picture
                        // instead.
                        try
                        {
                            img = StiReportDesignImages.GetBarCodeImage(service.GetType().Name, StiImageSize.Small);
                        }
                        catch
                        {
                            img = StiReportDesignImages.GetBarCodeImage(nameof(StiPharmacodeBarCodeType), StiImageSize.Small);
                        }
                        var curButtonChild = new StiRibbonItemX
                        {
                            Image = img,
                            Text = service.ServiceName,
                            Tag = service,
                            BeginGroup = infoCat.BeginGroup,

                        };

                        curButtonChild.MouseDown += this.ButtonBarCode_MouseDown;

                        curButtonChild.MouseMove += this.SubButton_MouseMove;
                        curButtonParent.SubItems.Add(curButtonChild);
                    }
                }
            }
        }
        
        /// <summary>
        /// Same two-level layout for charts. A child's Tag comes from the toolbox item and is cast
        /// to a series Type by ButtonChartSeries_MouseDown; a group whose Infos is null gets a
        /// parent without children.
        /// </summary>
        private void FillChartItems(ButtonItem categoryButton)
        {
            var list = StiToolboxHelper.GetChartToolboxItems();
            
            foreach (var infoCat in list)
            {
                //Parent
                var curButtonParent = new StiRibbonItemX
                {
                    Image = StiReportDesignImages.GetChartImage(infoCat.Icon, StiImageSize.Small),
                    Text = infoCat.LocName,
                    AutoExpandOnClick = true
                };
                categoryButton.SubItems.Add(curButtonParent);

                //Child
                if (infoCat.Infos != null)
                {
                    foreach (var infoChild in infoCat.Infos)
                    {
                        var curButtonChild = new StiRibbonItemX
                        {
                            Image = StiReportDesignImages.GetChartImage(infoChild.Icon, StiImageSize.Small),
                            Text = infoChild.LocName,
                            Tag = infoChild.Tag,
                            BeginGroup = infoCat.BeginGroup
                        };
                        curButtonChild.MouseDown += this.ButtonChartSeries_MouseDown;
                        curButtonChild.MouseMove += this.SubButton_MouseMove;
                        curButtonParent.SubItems.Add(curButtonChild);
                    }
                }
            }
        }

        /// <summary>
        /// Adds every enabled region and online map element visible in the dashboard toolbox setup
        /// as sub-buttons of the Map category, whichever map element led to the call. ResetTools
        /// runs first so no earlier button stays checked.
        /// </summary>
        private void FillMapElementItems(ButtonItem categoryButton)
        {
            this.ResetTools();
            var components = StiOptions.Services.Components.Where(s => s.ServiceEnabled && (s is IStiRegionMapElement || s is IStiOnlineMapElement)).ToList();

            foreach (var c in components)
            {
                if (StiToolboxSetup.Dashboards.IsComponentVisible(c))
                {
                    var curButton = (ButtonItem)null;
                    this.AddSub(ref curButton, categoryButton, null, c.ServiceName, this.ButtonToolbox_Click, this.SubButton_MouseMove);
                    curButton.Tag = c;
                    curButton.AutoCheckOnClick = true;
                    curButton.Text = c.ServiceName;
                    if (this.Designer.RibbonControl.RibbonLayoutType == RibbonLayoutType.RibbonOffice2007)
                    {
                        curButton.Image = this.Designer.GetToolBoxImageType(c.GetType(), typeof(StiComponent));
                        curButton.ImageSmall = null;
                    }
                    else
                    {
                        curButton.Image = this.Designer.GetBigToolBoxImageType(c.GetType(), typeof(StiComponent));
                        curButton.ImageSmall = this.Designer.GetToolBoxImageType(c.GetType(), typeof(StiComponent));
                    }
                    this.Designer.SetComponentToolTip(curButton, c);
                }
            }
        }

        /// <summary>
        /// Same as the map list but for filter elements, ordered by type name so the menu order
        /// does not follow service registration order.
        /// </summary>
        private void FillFilterElementItems(ButtonItem categoryButton)
        {
            this.ResetTools();
            var components = StiOptions.Services.Components.Where(s => s.ServiceEnabled && 
                (s is IStiListBoxElement || s is IStiComboBoxElement || s is IStiTreeViewElement || s is IStiTreeViewBoxElement || s is IStiDatePickerElement || s is IStiNumberBoxElement || s is IStiRangeSelectorElement)).ToList();

            foreach (var component in components.OrderBy(s => s.GetType().Name))
            {
                if (StiToolboxSetup.Dashboards.IsComponentVisible(component))
                {
                    var curButton = (ButtonItem)null;
                    this.AddSub(ref curButton, categoryButton, null, component.ServiceName, this.ButtonToolbox_Click, this.SubButton_MouseMove);
                    curButton.Tag = component;
                    curButton.Text = component.ServiceName;
                    curButton.AutoCheckOnClick = true;

                    if (this.Designer.RibbonControl.RibbonLayoutType == RibbonLayoutType.RibbonOffice2007)
                    {
                        curButton.Image = this.Designer.GetToolBoxImageType(component.GetType(), typeof(StiComponent));
                        curButton.ImageSmall = null;
                    }
                    else
                    {
                        curButton.Image = this.Designer.GetBigToolBoxImageType(component.GetType(), typeof(StiComponent));
                        curButton.ImageSmall = this.Designer.GetToolBoxImageType(component.GetType(), typeof(StiComponent));
                    }
                    this.Designer.SetComponentToolTip(curButton, component);
                }
            }
        }

        /// <summary>
        /// Flat list of gauge kinds; each child's Tag is what ButtonGaugeSeries_MouseDown tests for
        /// a StiGaugeType.
        /// </summary>
        private void FillGaugeItems(ButtonItem categoryButton)
        {
            //Child
            var list = StiToolboxHelper.GetAllGaugeToolboxItems(true);
            
            foreach (var infoChild in list)
            {
                var curButtonChild = new StiRibbonItemX
                {
                    Tag = infoChild.Tag,
                    Image = StiReportDesignImages.GetGaugeImage(infoChild.Icon, StiImageSize.Small),
                    Text = infoChild.LocName
                };
                curButtonChild.MouseDown += this.ButtonGaugeSeries_MouseDown;
                curButtonChild.MouseMove += this.SubButton_MouseMove;
                categoryButton.SubItems.Add(curButtonChild);
            }
        }

        /// <summary>
        /// Each child's tooltip is built from a newly created signature component of its Tag type,
        /// obtained through GetSignatureComponentByType.
        /// </summary>
        private void FillSignatureItems(ButtonItem categoryButton)
        {
            //Child
            var list = StiToolboxHelper.GetSignatureToolboxItems();
            
            foreach (var infoChild in list)
            {
                var curButtonChild = new StiRibbonItemX
                {
                    Tag = infoChild.Tag,
                    Image = StiReportImages.GetToolboxImage(infoChild.Icon, StiImageSize.Small, false),
                    Text = infoChild.LocName
                };

                var component = this.GetSignatureComponentByType(infoChild.Tag as Type);
                this.Designer.SetComponentToolTip(curButtonChild, component);

                curButtonChild.MouseDown += this.ButtonSignature_MouseDown;
                curButtonChild.MouseMove += this.SubButton_MouseMove;
                categoryButton.SubItems.Add(curButtonChild);
            }
        }

        /// <summary>
        /// For report shapes, the category click opens the shape popup, whose buttons use the
        /// regular toolbox click and drag handlers. The dashboard builder instead wires the element
        /// handlers and passes false.
        /// </summary>
        private void CreateShapeCategory(ButtonItem categoryButton)
        {
            categoryButton.Click += this.CategoryShapeButton_Click;
            this.shapePopup = new StiPopup(new StiShapeToolboxControl(this.Designer, this.ButtonToolbox_Click, this.SubButton_MouseMove, true));
        }
        #endregion

        /// <summary>
        /// Reads ShowInsertTab from settings, falling back to showInsertTabDefault. When the tab is
        /// to be hidden, Home is selected before Insert is hidden, so the ribbon is not left on an
        /// invisible tab. Returns the setting so callers can skip building.
        /// </summary>
        internal bool CheckRibbonTabVisible()
        {
            //need to show Insert tab ?
            bool showInsertTab = StiSettings.GetBool("CloudDesigner", "ShowInsertTab", this.showInsertTabDefault);

            if (this.ribbonTabItemHome != null && !showInsertTab)
            {
                this.ribbonTabItemHome.Select();
            }
            
            if (this.ribbonTabItemInsert != null)
            {
                this.ribbonTabItemInsert.Visible = showInsertTab;
            }

            return showInsertTab;
        }

        /// <summary>
        /// Maps a Type to a new signature component; any other type, null included, yields a
        /// StiPdfDigitalSignatureElement.
        /// </summary>
        private StiComponent GetSignatureComponentByType(Type type)
        {
            if (type == typeof(StiElectronicSignature))
                return new StiElectronicSignature();

            if (type == typeof(StiPdfDigitalSignature))
                return new StiPdfDigitalSignature();

            return new StiPdfDigitalSignatureElement();
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Opens the map picker as a form owned by the designer. Only OK with a non-empty MapID
        /// arms a StiMap carrying that MapIdent and checks the category button; exceptions are
        /// shown through StiExceptionProvider instead of propagating.
        /// </summary>
        private void MapCategoryButton_Click(object sender, EventArgs e)
        {
            try
            {
                using (var frm = new StiMapCategoriesForm(this.Report))
                {
                    this.Designer.AddOwnedForm(frm);

                    if (frm.ShowDialog() == DialogResult.OK && !string.IsNullOrEmpty(frm.MapID))
                    {
                        this.ResetTools();

                        var curCategoryButton = (ButtonItem)sender;
                        curCategoryButton.Checked = true;

                        var map = new StiMap { MapIdent = frm.MapID };
                        this.Designer.CreateTool.ComponentForCreating = map;
                        this.Designer.CurrentTool = this.Designer.CreateTool;
                        this.Designer.CreateTool.Action = StiCreateAction.CreateComponent;
                        curCategoryButton.Checked = true;
                        this.Designer.CreateTool.InvokeActivated(curCategoryButton, e);
                    }
                }
            }

            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }

        /// <summary>
        /// Starts dragging a toolbox item. A StiFormsToolboxItem tag creates its element and hands
        /// it to the forms drag helper. Otherwise the component is the sender itself (as
        /// ShapeElementToolbox_MouseMove passes it), a BaseItem's Tag or a StiToolboxButton's Tag;
        /// with none found, the drag starts without a component.
        /// </summary>
        private void RibbonBar_StartDragDrop(object sender, EventArgs e)
        {
            this.Designer.SelectTool.Activate();
            var fi = (sender as ButtonItem)?.Tag as StiFormsToolboxItem;
            if (fi != null)
            {
                var element = fi.CreateNewElement();
                StiFormsToolboxActions.DoDrag(element);
                
                return;
            }

            StiComponent drat = null;
            var component = sender as StiComponent;
            if (component != null)
            {
                drat = component;
            }
            else
            {
                var baseItem = sender as BaseItem;
                if (baseItem != null)
                {
                    drat = baseItem.Tag as StiComponent;
                }
                else
                {
                    var toolBtn = sender as StiToolboxButton;
                    if (toolBtn != null)
                    {
                        drat = toolBtn.Tag as StiComponent;
                    }
                }
            }

            // IsDragDropFromToolBox is true only for the duration of the StartDragDrop call.
            this.Designer.SelectTool.IsDragDropFromToolBox = true;
            if (drat != null)
            {
                StiDesignerDragDrop.StartDragDrop(this.Designer, drat, this.RibbonPanel);
            }
            else
            {
                StiDesignerDragDrop.StartDragDrop(this.Designer, this.RibbonPanel);
            }
            this.Designer.SelectTool.IsDragDropFromToolBox = false;
        }

        /// <summary>
        /// Only a left-button move starts a drag. It goes through toolboxRibbonBar's
        /// InvokeStartDragDrop with the sub-item as sender, and this class handles that bar's
        /// StartDragDrop event.
        /// </summary>
        private void SubButton_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.toolboxRibbonBar.InvokeStartDragDrop(sender);
            }
        }

        /// <summary>
        /// Rebuilds whenever the Insert tab's checked state changes; BuildingToolbox does nothing
        /// while the tab is unchecked.
        /// </summary>
        private void RibbonTabItemInsert_CheckedChanged(object sender, EventArgs e)
        {
            this.BuildingToolbox();
        }

        /// <summary>
        /// A designer refresh only updates the enabled state and does not rebuild.
        /// </summary>
        private void Designer_RefreshDesigner(object sender, EventArgs e)
        {
            this.CheckStateRibbonPanel();
        }

        private void Designer_ResetingToolbox(object sender, EventArgs e)
        {
            this.ResetTools();
        }

        /// <summary>
        /// Ignored while the preview tab is open or the Insert tab is hidden; otherwise rebuilds.
        /// </summary>
        private void Designer_BuildingToolbox(object s, EventArgs e)
        {
            if (this.Designer == null || this.Designer.TabControl.SelectedTabIndex == this.Designer.PagePreviewIndex)
                return;

            if (!CheckRibbonTabVisible())
                return;

            this.BuildingToolbox();
        }

        /// <summary>
        /// Mouse-down on a category button drops any armed component and returns to the select
        /// tool, so opening a category never leaves a create tool active.
        /// </summary>
        private void CategoryButton_Click(object sender, EventArgs e)
        {
            this.Designer.CreateTool.ComponentForCreating = null;
            this.Designer.SelectTool.Activate();
        }

        /// <summary>
        /// Opens the shape picker at the button's lower-left corner, dropping to the right.
        /// </summary>
        private void CategoryShapeButton_Click(object sender, EventArgs e)
        {
            this.Designer.CreateTool.ComponentForCreating = null;
            var button = sender as ButtonItem;
            this.shapePopup.Show(new Point(button.ScreenRectangle.Left, button.ScreenRectangle.Bottom), ToolStripDropDownDirection.Right);
        }

        /// <summary>
        /// The New Item buttons hand off to the main menu actions of the designer.
        /// </summary>
        private void NewPage_Click(object sender, EventArgs e)
        {
            StiActions.MainMenu.InvokePageNew(this.Designer);
        }

        private void NewDashboard_Click(object sender, EventArgs e)
        {
            StiActions.MainMenu.InvokeDashboardNew(this.Designer);
        }

        private void NewScreen_Click(object sender, EventArgs e)
        {
            StiActions.MainMenu.InvokeScreenNew(this.Designer);
        }

        private void NewForm_Click(object sender, EventArgs e)
        {
            StiActions.MainMenu.InvokeFormNew(this.Designer);
        }

        /// <summary>
        /// Creates a component in the center of the page and opens a component editor.
        /// </summary>
        private void ButtonComponent_DoubleClick(object sender, EventArgs e)
        {
            // Sets skipAfterDoubleClick so the following click is ignored, then switches to the
            // select tool and creates the component through its component designer. Size comes
            // from DefaultClientRectangle, converted by the page unit's ConvertFromHInches and
            // aligned to the page grid when the report aligns to grid. The parent is the selected
            // object only when its type is exactly StiPanel; otherwise it is the current page.
            this.skipAfterDoubleClick = true;
            var button = (ButtonItem)sender;
            var componentPrototype = (StiComponent)button.Tag;
            this.ResetTools();
            this.Designer.CreateTool.ComponentForCreating = null;
            this.Designer.CurrentTool = this.Designer.SelectTool;
            this.Designer.SelectTool.Action = StiAction.None;
            this.Designer.SelectTool.InvokeActivated(button, e);
            var designer = StiComponentDesigner.GetComponentDesigner(this.Designer, componentPrototype.GetType());
            var newComponent = designer.CreateComponent(componentPrototype.GetType(), RectangleD.Empty);
            var currentPage = this.CurrentPage;
            currentPage.OffsetRectangle = new RectangleD(0, 0, 0, 0);
            var rect = currentPage.Unit.ConvertFromHInches(newComponent.DefaultClientRectangle).AlignToGrid(currentPage.GridSize, this.Designer.Report.Info.AlignToGrid);

            var parentContainer = (StiContainer)currentPage;
            if (this.Designer.SelectedObject != null && this.Designer.SelectedObject.GetType() == typeof(Stimulsoft.Report.Components.StiPanel))
            {
                parentContainer = this.Designer.SelectedObject as Stimulsoft.Report.Components.StiPanel;
            }

            // The undo point is saved before StiToolboxDoubleClickHelper adds the component, so
            // undoing removes it.
            this.Designer.UndoRedoSave(Loc.GetMain("Create") + " " + newComponent.LocalizedName, true);

            StiToolboxDoubleClickHelper.Do(currentPage, parentContainer, newComponent, rect);
            // CheckSubreport runs while both creation flags are set, and both are cleared right
            // after it.
            this.Designer.SelectTool.IsDragDropComponent = true;
            this.Designer.SelectTool.IsCreatingComponent = true;
            this.Designer.SelectTool.CheckSubreport(newComponent);
            this.Designer.SelectTool.IsDragDropComponent = false;
            this.Designer.SelectTool.IsCreatingComponent = false;
            this.Designer.AddSelectedToPropertyGrid(newComponent);
            this.Designer.PageView.IsDrawSelection = false;
            this.Designer.Builder.Redraw();
            this.Designer.Refresh();

            // The component editor opens only when restrictions allow changing the new component,
            // with a second undo point saved before it.
            if (StiRestrictionsHelper.IsAllowChange(newComponent))
            {
                this.Designer.UndoRedoSave(newComponent.LocalizedName, true);
                designer.OnDoubleClick(newComponent);
            }
        }

        /// <summary>
        /// Arms the create tool with the component in the sender's Tag. A ButtonItem is checked and
        /// passed to InvokeActivated; any other sender is read as a StiToolboxButton from the shape
        /// popup, and InvokeActivated then gets null. A Tag that is a StiAction arms nothing, and a
        /// sender of neither kind arms a null component.
        /// </summary>
        private void ButtonToolbox_Click(object sender, EventArgs e)
        {
            Thread.Sleep(200); // fix flicker when clicking on the tab that was last opened
            
            // The one click after a double-click only resets tools and clears the flag.
            if (this.skipAfterDoubleClick)
            {
                this.ResetTools();
                this.skipAfterDoubleClick = false;
                return;
            }

            try
            {
                this.ResetTools();
                var tButton = sender as ButtonItem;
                if (tButton != null)
                {
                    tButton.Checked = true;
                    if (!(tButton.Tag is StiAction))
                    {
                        this.Designer.CreateTool.ComponentForCreating = tButton.Tag as StiComponent;
                        this.Designer.CurrentTool = this.Designer.CreateTool;
                        this.Designer.CreateTool.Action = StiCreateAction.CreateComponent;
                        tButton.Checked = true;
                        this.Designer.CreateTool.InvokeActivated(tButton, e);
                    }
                }

                else
                {
                    var tag = (object)null;
                    var toolboxButton = sender as StiToolboxButton;
                    if (toolboxButton != null)
                    {
                        tag = toolboxButton.Tag;
                    }

                    if (!(tag is StiAction))
                    {
                        this.Designer.CreateTool.ComponentForCreating = tag as StiComponent;
                        this.Designer.CurrentTool = this.Designer.CreateTool;
                        this.Designer.CreateTool.Action = StiCreateAction.CreateComponent;
                        this.Designer.CreateTool.InvokeActivated(tButton, e);
                    }
                }
            }

            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }

        /// <summary>
        /// During a left-button drag from the dashboard shape popup, the chosen shape's ShapeType
        /// is copied onto the element kept in shapePopup.Tag. The element then becomes the drag
        /// sender, which RibbonBar_StartDragDrop takes as the component. Errors are shown and the
        /// drag still starts with whatever sender is left; ComponentForCreating is cleared after
        /// the drag call.
        /// </summary>
        private void ShapeElementToolbox_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                try
                {
                    var shapeElement = this.shapePopup.Tag as IStiShapeElement;
                    var tag = (object)null;
                    var toolboxButton = sender as StiToolboxButton;
                    if (toolboxButton != null)
                    {
                        tag = toolboxButton.Tag;
                    }

                    if (!(tag is StiAction))
                    {
                        var shapeComponent = tag as StiShape;
                        shapeElement.ShapeType = shapeComponent.ShapeType;
                        sender = shapeElement;
                    }
                }

                catch (Exception ex)
                {
                    StiExceptionProvider.Show(ex);
                }

                this.toolboxRibbonBar.InvokeStartDragDrop(sender);
                this.Designer.CreateTool.ComponentForCreating = null;
            }
        }

        /// <summary>
        /// The single element instance held in shapePopup.Tag gets the chosen ShapeType, or null
        /// when the tag is not a StiShape, and is armed as ComponentForCreating itself, so every
        /// click reuses that one instance.
        /// </summary>
        private void ShapeElementToolbox_Click(object sender, EventArgs e)
        {
            try
            {
                this.ResetTools();
                var shapeElement = this.shapePopup.Tag as IStiShapeElement;
                var tag = (object)null;
                var toolboxButton = sender as StiToolboxButton;
                if (toolboxButton != null)
                {
                    tag = toolboxButton.Tag;
                }

                if (!(tag is StiAction))
                {
                    var shapeComponent = tag as StiShape;
                    shapeElement.ShapeType = shapeComponent?.ShapeType;
                    this.Designer.CreateTool.ComponentForCreating = shapeElement as StiComponent;
                    this.Designer.CurrentTool = this.Designer.CreateTool;
                    this.Designer.CreateTool.Action = StiCreateAction.CreateComponent;
                    this.Designer.CreateTool.InvokeActivated(null, e);
                }
            }

            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }

        /// <summary>
        /// Each setup button opens StiToolboxSetupHelper in its own mode; the builders read the
        /// matching StiToolboxSetup section through IsComponentVisible.
        /// </summary>
        private void ButtonDashboardsSetup_Click(object sender, EventArgs e)
        {
            StiToolboxSetupHelper.Show(StiToolboxMode.Dashboards, this.Designer);
        }

        private void ButtonComponentUIsSetup_Click(object sender, EventArgs e)
        {
            StiToolboxSetupHelper.Show(StiToolboxMode.ComponentUIs, this.Designer);
        }

        private void ButtonDialogsSetup_Click(object sender, EventArgs e)
        {
            StiToolboxSetupHelper.Show(StiToolboxMode.Dialogs, this.Designer);
        }

        private void ButtonReportsSetup_Click(object sender, EventArgs e)
        {
            StiToolboxSetupHelper.Show(StiToolboxMode.Report, this.Designer);
        }

        /// <summary>
        /// Arms a new StiBarCode whose BarCodeType is a fresh instance created from the type of the
        /// service in Tag, rather than the service object held by the button.
        /// </summary>
        private void ButtonBarCode_MouseDown(object sender, EventArgs e)
        {
            try
            {
                this.ResetTools();
                var hBButton = (ButtonItem)sender;

                hBButton.Checked = true;

                var barcode = new StiBarCode();
                barcode.BarCodeType = StiActivator.CreateObject(hBButton.Tag?.GetType()) as StiBarCodeTypeService;

                this.Designer.CreateTool.ComponentForCreating = barcode;
                this.Designer.CurrentTool = this.Designer.CreateTool;
                this.Designer.CreateTool.Action = StiCreateAction.CreateComponent;

                hBButton.Checked = true;
                this.Designer.CreateTool.InvokeActivated(hBButton, e);

            }

            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }

        private void ButtonChartSeries_MouseDown(object sender, EventArgs e)
        {
            try
            {
                this.ResetTools();
                var hBChartButton = (ButtonItem)sender;

                hBChartButton.Checked = true;

                var chart = new StiChart();
                // The tag holds a series type; the new chart starts with one series of that type,
                // the area that series is drawn in and the style's color for it.
                var series = (StiSeries)StiActivator.CreateObject((Type)hBChartButton.Tag);
                // PredefinedSeriesType is static state on StiChartDesigner, set here from the
                // chosen series.
                StiChartDesigner.PredefinedSeriesType = StiChartDesigner.ConvertSeriesToChartSeriesType(series);
                chart.Area = (IStiArea)StiActivator.CreateObject(series.GetDefaultAreaType());
                chart.Series.Add(series);
                // The series color comes from the chart style by series, passing the series core's
                // own SeriesColors.
                series.Core.ApplyStyle(chart.Style, chart.Style.Core.GetColorBySeries(series, series.Core?.SeriesColors));

                this.Designer.CreateTool.ComponentForCreating = chart;
                this.Designer.CurrentTool = this.Designer.CreateTool;
                this.Designer.CreateTool.Action = StiCreateAction.CreateComponent;

                hBChartButton.Checked = true;
                this.Designer.CreateTool.InvokeActivated(hBChartButton, e);
            }

            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }

        private void ButtonGaugeSeries_MouseDown(object sender, EventArgs e)
        {
            try
            {
                this.ResetTools();
                var hBChartButton = (ButtonItem)sender;

                hBChartButton.Checked = true;

                var gauge = new StiGauge();
                // Without a StiGaugeType in Tag the gauge keeps its default type and skips
                // StiGaugeV2InitHelper.
                if (hBChartButton.Tag is StiGaugeType gaugeType)
                {
                    gauge.Type = gaugeType;
                    StiGaugeV2InitHelper.Init(gauge, (StiGaugeType)hBChartButton.Tag);
                }

                this.Designer.CreateTool.ComponentForCreating = gauge;
                this.Designer.CurrentTool = this.Designer.CreateTool;
                this.Designer.CreateTool.Action = StiCreateAction.CreateComponent;

                hBChartButton.Checked = true;
                this.Designer.CreateTool.InvokeActivated(hBChartButton, e);
            }

            catch(Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }

        /// <summary>
        /// A Tag that is no known signature type, null included, arms a
        /// StiPdfDigitalSignatureElement, as GetSignatureComponentByType decides.
        /// </summary>
        private void ButtonSignature_MouseDown(object sender, EventArgs e)
        {
            try
            {
                this.ResetTools();
                var button = (ButtonItem)sender;

                button.Checked = true;

                var signature = this.GetSignatureComponentByType(button.Tag as Type);

                this.Designer.CreateTool.ComponentForCreating = signature;
                this.Designer.CurrentTool = this.Designer.CreateTool;
                this.Designer.CreateTool.Action = StiCreateAction.CreateComponent;

                button.Checked = true;
                this.Designer.CreateTool.InvokeActivated(button, e);
            }

            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }

        /// <summary>
        /// Switching ribbon layouts rebuilds, because AddRibbon and the image helpers shape every
        /// button by RibbonLayoutType.
        /// </summary>
        private void RibbonControl_RibbonTypeChanged(object sender, EventArgs e)
        {
            this.BuildingToolbox();
        }
        #endregion
    }
}
