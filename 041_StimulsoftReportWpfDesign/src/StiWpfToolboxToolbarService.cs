/*
 * Builds and runs the designer's vertical toolbox. It gathers tool services and enabled report
 * components into shared tables on Designer.Toolbox, then fills the toolbar with category buttons,
 * single-component buttons and a setup button. BuildingToolbox is the entry point, reached from
 * Init, Localize and the designer's BuidingToolbox event. It skips rebuilding when the stored
 * form, enabled, engine and culture state is unchanged, and it lets the builders call
 * PrepareToolbox only while the toolbox is not initialized. The click and menu handlers put the
 * chosen component into the create tool and make that tool current, while dragging a button starts
 * drag-and-drop instead. The handlers share the mouseMove counter and the shape popup, and
 * ResetTools unchecks every button before a new choice is applied.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.BarCodes;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Report.Gauge.Helpers;
using Stimulsoft.Report.Maps;
using Stimulsoft.Report.Toolbox;
using Stimulsoft.Report.WpfDesign.Images;
using Stimulsoft.Report.WpfDesign.Toolbars;
using MenuItem = System.Windows.Controls.MenuItem;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using DropDownArrow = Stimulsoft.Report.Wpf.ControlsV2.DropDownArrow;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiWpfToolboxToolbarService : StiWpfToolbarService
    {
        #region Fields
        /// <summary>
        /// Counts PreviewMouseMove events seen while the left button is held down.
        /// OnButtonMouseMove starts a drag only once this reaches four. The click handlers set it
        /// back to zero, so movement left over from before a click doesn't count toward a drag.
        /// </summary>
        private int mouseMove;
        /// <summary>
        /// Popup holding the shape picker. It is created on the first click of the shapes category
        /// button and reused after that. OnToolboxClick closes it when a shape inside it is chosen.
        /// </summary>
        private Popup popupPrimitives;
        #endregion

        #region Properties
        /// <summary>
        /// Read from localization each time, so the title follows the current culture.
        /// </summary>
        public override string ServiceName => StiLocalization.Get("Toolbox", "title");

        public override int Position => 8;

        public override int DefaultDockLine => 1;

        public override bool DefaultVisible => true;

        public override Dock DefaultDock => Dock.Left;
        #endregion

        #region Handlers
        /// <summary>
        /// Hooked to Designer.RefreshDesigner. A visible toolbar is disabled while no report is
        /// loaded and enabled once one is. A hidden or missing toolbar is left as it is.
        /// </summary>
        private void Refresh(object sender, EventArgs e)
        {
            if (this.ToolBar != null && this.ToolBar.Visibility == Visibility.Visible)
                this.ToolBar.IsEnabled = this.Report != null;
        }

        /// <summary>
        /// Hooked to Designer.ResetingToolbox, so the designer can clear the checked state of all
        /// toolbox buttons and tools.
        /// </summary>
        private void OnResetingToolbox(object sender, EventArgs e)
        {
            this.ResetTools();
        }

        /// <summary>
        /// Shared click handler for three kinds of sender: toolbar toggle buttons, menu items in
        /// category context menus, and buttons inside the shape popup, which reach the final branch
        /// through the ButtonBase cast. In every case, a Tag holding a component rather than an
        /// StiAction becomes the create tool's template, and the create tool becomes current.
        /// ResetTools runs first so that only the item just chosen stays checked.
        /// </summary>
        private void OnToolboxClick(object sender, RoutedEventArgs e)
        {
            ResetTools();
            this.mouseMove = 0;

            var toggleButton = sender as System.Windows.Controls.Primitives.ToggleButton;
            if (toggleButton != null)
            {
                // Checked after ResetTools has cleared every button, so the pressed button shows
                // as the active tool.
                toggleButton.IsChecked = true;

                // A Tag of type StiAction does not switch to the create tool. The button is still
                // left checked.
                if (!(toggleButton.Tag is StiAction))
                {
                    Designer.CreateTool.ComponentForCreating = toggleButton.Tag as StiComponent;
                    Designer.CurrentTool = Designer.CreateTool;
                    Designer.CreateTool.Action = StiCreateAction.CreateComponent;
                    toggleButton.IsChecked = true;

                    Designer.CreateTool.InvokeActivated(toggleButton, e);
                }
            }
            else
            {
                // Menu items come from the category context menus filled in
                // tbCategoryToolbox_Click. Each one carries its component in Tag.
                if (sender is Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem)
                {
                    var menuItem = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem)sender;
                    menuItem.IsChecked = true;

                    object tag = menuItem.Tag;
                    if (!(tag is StiAction))
                    {
                        Designer.CreateTool.ComponentForCreating = tag as StiComponent;
                        Designer.CurrentTool = Designer.CreateTool;
                        Designer.CreateTool.Action = StiCreateAction.CreateComponent;

                        Designer.CreateTool.InvokeActivated(toggleButton, e);
                    }
                }
                else
                {
                    // Any other sender is treated as a button from the shape popup. The popup is
                    // closed before the create tool takes over, so it doesn't stay open over the
                    // page.
                    var contextMenuButton = (ButtonBase)sender;

                    object tag = contextMenuButton.Tag;
                    if (this.popupPrimitives != null)
                        popupPrimitives.IsOpen = false;

                    if (!(tag is StiAction))
                    {
                        Designer.CreateTool.ComponentForCreating = tag as StiComponent;
                        Designer.CurrentTool = Designer.CreateTool;
                        Designer.CreateTool.Action = StiCreateAction.CreateComponent;

                        Designer.CreateTool.InvokeActivated(toggleButton, e);
                    }
                }
            }
        }

        /// <summary>
        /// Click handler for the category buttons, where the Tag picks the behaviour. An StiMap
        /// opens the map category dialog, and an StiShape toggles the shape popup. Otherwise the
        /// Tag is a category name, and the components of that category are listed in the button's
        /// context menu.
        /// </summary>
        private void tbCategoryToolbox_Click(object sender, RoutedEventArgs e)
        {
            var clickedButton = sender as System.Windows.Controls.Primitives.ButtonBase;
            if (clickedButton != null)
            {
                if (clickedButton.Tag is StiMap)
                {
                    // The map button is the single toggle button built in
                    // BuildingComponentsToolbox. It is unchecked at once so it doesn't stay
                    // pressed while the dialog is open or after the dialog is cancelled.
                    var button = (System.Windows.Controls.Primitives.ToggleButton)sender;
                    button.IsChecked = false;

                    try
                    {
                        var mapWindow = new StiMapCategoryWindow(this.Report);
                        mapWindow.Owner = StiWindowHelper.FindWindow(Designer);
                        // Only a confirmed dialog creates anything. The MapID chosen in the dialog
                        // becomes the MapIdent of a new StiMap, which is then used as the create
                        // tool's template.
                        if (mapWindow.ShowDialog() == true)
                        {
                            ResetTools();
                            mouseMove = 0;

                            var component = new StiMap { MapIdent = mapWindow.MapID };
                            Designer.CreateTool.ComponentForCreating = component;
                            Designer.CurrentTool = Designer.CreateTool;
                            Designer.CreateTool.Action = StiCreateAction.CreateComponent;

                            Designer.CreateTool.InvokeActivated(clickedButton, e);
                        }
                    }
                    catch (Exception exc)
                    {
                        // Errors from the dialog or from setting up the tool are shown to the user
                        // rather than left to escape the click handler.
                        StiExceptionProvider.Show(exc);
                    }
                }
                else if (clickedButton.Tag is StiShape)
                {
                    // The popup is built once, with PlacementTarget fixed to the button clicked
                    // the first time. StaysOpen is false, so clicking elsewhere closes it. Its
                    // child receives OnToolboxClick and OnButtonMouseMove, so picking or dragging
                    // a shape behaves like any toolbox button.
                    if (popupPrimitives == null)
                        popupPrimitives = new Popup
                        {
                            AllowsTransparency = true,
                            StaysOpen = false,
                            Placement = PlacementMode.Right,
                            PlacementTarget = clickedButton,
                            Child = new StiShapeToolboxControl(Designer, clickedButton, OnToolboxClick, OnButtonMouseMove, true, true)
                        };

                    // Toggling means a second click on the shapes button closes the popup.
                    popupPrimitives.IsOpen = !popupPrimitives.IsOpen;

                    return;
                }
                else
                {
                    // The component lists come from the tables filled by PrepareToolbox. A report
                    // using EngineV1 reads the V1 table; with no report, or with any other engine,
                    // the V2 table is read.
                    var categoryName = clickedButton.Tag as string;
                    var services = this.Report != null && this.Report.EngineVersion == Engine.StiEngineVersion.EngineV1
                        ? (List<StiService>)Designer.Toolbox.servicesInCategoryV1[categoryName]
                        : (List<StiService>)Designer.Toolbox.servicesInCategoryV2[categoryName];

                    // The menu is rebuilt from the current list on every click instead of being
                    // kept between clicks.
                    clickedButton.ContextMenu.Items.Clear();

                    foreach (StiComponent component in services)
                    {
                        // Charts and gauges don't get a plain item. Their nested menus come from
                        // FillChartItems and FillGaugeItems, and the icon column background is
                        // hidden for them.
                        if (component is StiChart)
                        {
                            ((Stimulsoft.Controls.Wpf.ControlsV3.OfficeContextMenu)(object)clickedButton.ContextMenu).IconBackgroundVisibility = System.Windows.Visibility.Collapsed;

                            FillChartItems((Stimulsoft.Controls.Wpf.ControlsV3.StiContextMenu)(object)clickedButton.ContextMenu);
                        }
                        else if (component is StiGauge)
                        {
                            ((Stimulsoft.Controls.Wpf.ControlsV3.OfficeContextMenu)(object)clickedButton.ContextMenu).IconBackgroundVisibility = System.Windows.Visibility.Collapsed;

                            FillGaugeItems((Stimulsoft.Controls.Wpf.ControlsV3.StiContextMenu)(object)clickedButton.ContextMenu);
                        }
                        else
                        {
                            // Every other component gets one item whose Tag is the component
                            // itself, so OnToolboxClick can use it directly as the create tool's
                            // template.
                            var image = Designer.GetScaleImage(component.GetType());
                            var item = new Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem();
                            item.Header = component.ServiceName;
                            item.Tag = component;
                            item.Icon = image;
                            
                            Designer.ToolTipService.SetToolboxToolTip(item, component);
                            item.Click += OnToolboxClick;
                            clickedButton.ContextMenu.Items.Add(item);
                        }
                    }

                    // Clears the items when the menu closes, so the next click starts again from
                    // an empty menu.
                    clickedButton.ContextMenu.Closed += (sender2, e2) => ((Stimulsoft.Controls.Wpf.ControlsV3.StiContextMenu)sender2).Items.Clear();
                    // Opens the menu to the right of its button, beside the left-docked toolbar.
                    clickedButton.ContextMenu.Placement = PlacementMode.Right;
                    clickedButton.ContextMenu.PlacementTarget = clickedButton;
                    clickedButton.ContextMenu.IsOpen = true;
                }
            }
        }

        /// <summary>
        /// Opens the toolbox setup window, in dialogs mode when the current page is a form and in
        /// reports mode otherwise. On OK, isInitialized is cleared before the designer's build
        /// event is raised. That pushes BuildingToolbox past its early return and makes the
        /// builders rerun PrepareToolbox with the new settings. Afterwards the flag is set again,
        /// designer parameters are saved and the designer is refreshed.
        /// </summary>
        private void OnSetupClick(object sender, EventArgs e)
        {
            var mode = StiToolboxMode.Reports;
            if (this.Report.GetCurrentPage() is Dialogs.StiForm)
                mode = StiToolboxMode.Dialogs;

            var window = new StiComponentsToolboxWindow(mode, Designer);
            window.Owner = StiWindowHelper.FindWindow(Designer);

            if (window.ShowDialog() == true)
            {
                Designer.Toolbox.isInitialized = false;
                Designer.InvokeBuidingToolbox();
                Designer.Toolbox.isInitialized = true;

                Designer.SaveDesignerParam();
                Designer.Refresh();
            }
        }

        /// <summary>
        /// Hooked to Designer.BuidingToolbox, so any code that raises that event rebuilds the
        /// toolbar through the usual checks.
        /// </summary>
        private void OnBuildingToolbox(object s, EventArgs e)
        {
            BuildingToolbox();
        }

        /// <summary>
        /// Turns a press-and-move on a toolbox button into drag-and-drop. Moves with the left
        /// button up, or while a drag is already active, are ignored. Example: the first three
        /// moves with the button held raise mouseMove to 1, 2 and 3 and return early; the fourth
        /// makes it 4 and starts the drag.
        /// </summary>
        private void OnButtonMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed && !Stimulsoft.Report.WpfDesign.Designer.StiWpfDesignerDragDrop.ActivateDragDrop)
            {
                mouseMove++;
                if (mouseMove < 4)
                    return;

                ResetTools();
                var button = (ButtonBase)sender;
                var component = button.Tag as StiComponent;

                if (component != null)
                {
                    // The toolbox-drag flag on the select tool is raised just around the
                    // StartDragDrop call and lowered right after it.
                    Designer.SelectTool.IsDragDropFromToolBox = true;

                    // The data-band drag flag is cleared before starting, because this drag
                    // carries a component taken from the toolbox.
                    Stimulsoft.Report.WpfDesign.Designer.StiWpfDesignerDragDrop.DragDropDataBand = false;
                    Stimulsoft.Report.WpfDesign.Designer.StiWpfDesignerDragDrop.StartDragDrop(Designer, component, ToolBar, StiGuiMode.Gdi);

                    Designer.SelectTool.IsDragDropFromToolBox = false;
                }

                // Reset so the next drag again needs four moves. This also runs when the button's
                // Tag holds no component.
                mouseMove = 0;
            }
        }

        /// <summary>
        /// Builds a new StiChart with one series whose type is the menu item's Tag, as set by
        /// FillChartItems. It then makes that chart the create tool's template. Marking the event
        /// handled stops the routed click from travelling further up the menu tree.
        /// </summary>
        private void OnChartSeriesClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            try
            {
                ResetTools();
                mouseMove = 0;

                var menuItem = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem)sender;
                var component = new StiChart();
                // The Tag holds a Type, and StiActivator creates an instance of it. A Tag that is
                // not a series type fails here and ends up in the catch below.
                var series = (StiSeries)StiActivator.CreateObject((Type)menuItem.Tag);
                component.Series.Add(series);
                // The series colour is taken from the chart's own style for this series, and that
                // style is applied, so the new chart starts out looking as its style defines.
                series.Core.ApplyStyle(component.Style, component.Style.Core.GetColorBySeries(series, series.Core.SeriesColors));

                Designer.CreateTool.ComponentForCreating = component;
                Designer.CurrentTool = Designer.CreateTool;
                Designer.CreateTool.Action = StiCreateAction.CreateComponent;

                Designer.CreateTool.InvokeActivated(sender, e);
            }
            catch (Exception exc)
            {
                StiExceptionProvider.Show(exc);
            }
        }

        /// <summary>
        /// Builds a new StiGauge from the Tag set by FillGaugeItems. An StiGaugeType goes through
        /// the V2 init helper. Otherwise the Tag is an StiGaugeElemenType: Linear gives a default
        /// linear gauge, and any other value gives a default radial gauge. The gauge then becomes
        /// the create tool's template.
        /// </summary>
        private void OnGaugeClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            try
            {
                ResetTools();
                mouseMove = 0;

                var menuItem = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem)sender;
                var component = new StiGauge();
                if (menuItem.Tag is StiGaugeType)
                {
                    component.Type = (StiGaugeType)menuItem.Tag;
                    StiGaugeV2InitHelper.Init(component, (StiGaugeType)menuItem.Tag, true, false);
                }
                else
                {
                    if ((StiGaugeElemenType)menuItem.Tag == StiGaugeElemenType.Linear)
                        StiGaugeHelper.DefaultLinearGauge(component, Designer.Report);
                    else
                        StiGaugeHelper.DefaultRadialGauge(component, Designer.Report);
                }

                Designer.CreateTool.ComponentForCreating = component;
                Designer.CurrentTool = Designer.CreateTool;
                Designer.CreateTool.Action = StiCreateAction.CreateComponent;

                Designer.CreateTool.InvokeActivated(sender, e);
            }
            catch (Exception exc)
            {
                StiExceptionProvider.Show(exc);
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// True only when a designer and report exist and the current page implements IStiForm.
        /// This makes the toolbox offer dialog controls instead of report components.
        /// </summary>
        private bool IsForm => Designer != null && Report != null && Report.GetCurrentPage() is Dialogs.IStiForm;
        #endregion

        #region Methods
        /// <summary>
        /// Looks the service up in the global designer options, as GetService(null) does.
        /// </summary>
        public static StiWpfToolboxToolbarService GetService()
        {
            return GetService(null);
        }

        /// <summary>
        /// Returns null when nothing matches. Without a designer, only an exact type match is
        /// accepted from StiWpfDesignerOptions.Toolbars. With a designer, OfType also accepts
        /// subclasses registered among that designer's toolbar services.
        /// </summary>
        public static StiWpfToolboxToolbarService GetService(StiWpfDesignerControl designer)
        {
            if (designer == null)
                return StiWpfDesignerOptions.Toolbars.FirstOrDefault(c => c.GetType() == typeof(StiWpfToolboxToolbarService)) as StiWpfToolboxToolbarService;

            return designer.Services.GetServices(typeof(StiWpfToolbarService)).OfType<StiWpfToolboxToolbarService>().FirstOrDefault();
        }

        /// <summary>
        /// Does nothing if the culture hasn't changed since the last call. Otherwise it rebuilds,
        /// and BuildingToolbox sees the new culture and clears isInitialized. That makes
        /// PrepareToolbox collect the localized category names again.
        /// </summary>
        public override void Localize()
        {
            if (this.loadedCultureName == StiLocalization.CultureName) return;
            this.loadedCultureName = StiLocalization.CultureName;
            base.Localize();

            this.BuildingToolbox();
        }

        /// <summary>
        /// The toolbar must exist before BuildingToolbox, which clears and fills ToolBar.Items. The
        /// events are hooked after the first build so later designer changes trigger rebuilds, and
        /// docking comes last.
        /// </summary>
        public override void Init(StiWpfDesignerControl designer)
        {
            base.Init(designer);
            CreateToolbar();

            BuildingToolbox();

            Designer.ResetingToolbox += OnResetingToolbox;
            Designer.BuidingToolbox += OnBuildingToolbox;
            Designer.RefreshDesigner += Refresh;

            AddToolbarToDockSite();
        }

        /// <summary>
        /// Resets every tool service registered with the designer. It then unchecks the toolbar's
        /// toggle buttons and the menu items in the context menus of its plain buttons. Other
        /// toolbar items, such as separators, are left alone.
        /// </summary>
        public void ResetTools()
        {
            StiServiceContainer container = Designer.Services.GetServices(typeof(StiWpfToolService));
            foreach (StiWpfToolService service in container)
            {
                service.Reset();
            }
            foreach (UIElement ob in ToolBar.Items)
            {
                var toggleButton = ob as ToggleButton;
                if (toggleButton != null)
                {
                    toggleButton.IsChecked = false;
                }
                else
                {
                    var button = ob as Button;
                    if (button != null && button.ContextMenu != null)
                    {
                        foreach (object element in button.ContextMenu.Items)
                        {
                            var menuItem = element as Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem;
                            if (menuItem != null)
                                menuItem.IsChecked = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the shared tables on Designer.Toolbox from scratch. It links tool services to
        /// the designer and lists those whose StiToolbox attribute is enabled. It then sorts the
        /// enabled components into dialog controls, per-engine component lists and per-engine
        /// category tables. isInitialized is set only at the end, so the builders call this again
        /// only after something has cleared the flag.
        /// </summary>
        private void PrepareToolbox()
        {
            if (Designer != null)
            {
                #region Reset toolbox
                // Every table is emptied first, so repeated calls don't collect duplicate entries.
                Designer.Toolbox.toolsList.Clear();
                Designer.Toolbox.controlsOnToolbox.Clear();
                Designer.Toolbox.componentsOnToolboxEngineV1.Clear();
                Designer.Toolbox.componentsOnToolboxEngineV2.Clear();
                Designer.Toolbox.servicesInCategoryV1.Clear();
                Designer.Toolbox.servicesInCategoryV2.Clear();
                Designer.Toolbox.categoriesToImage.Clear();
                Designer.Toolbox.categoryNamesListV1.Clear();
                Designer.Toolbox.categoryNamesListV2.Clear();
                #endregion

                #region Fill tools
                // Each tool service gets the designer, and the select, create and style tools are
                // also stored on it. BuildingComponentsToolbox's checks for a missing select or
                // create tool depend on this loop.
                StiServiceContainer container = Designer.Services.GetServices(typeof(StiWpfToolService));
                foreach (StiWpfToolService service in container)
                {
                    service.Designer = Designer;
                    
                    if (service is StiWpfSelectToolService)
                        Designer.SelectTool = service as StiWpfSelectToolService;
                    if (service is StiWpfCreateToolService)
                        Designer.CreateTool = service as StiWpfCreateToolService;
                    if (service is StiWpfStyleToolService)
                        Designer.StyleTool = service as StiWpfStyleToolService;

                    var atts = service.GetType().GetCustomAttributes(typeof(StiToolboxAttribute), true) as StiToolboxAttribute[];
                    if (atts != null && atts.Length > 0 && atts[0].Enable)
                        Designer.Toolbox.toolsList.Add(service);
                }
                #endregion

                // Settings are loaded before the per-component ToolBox visibility values are read
                // below.
                StiSettings.Load();

                #region Fill components
                var components = StiOptions.Services.Components.Where(s => s.ServiceEnabled);
                foreach (StiComponent component in components)
                {
                    // Hierarchical containers, math formulas, dashboard elements and pages are
                    // kept out of every table.
                    if (component is StiHierarchicalContainer) continue;

                    if (component is StiMathFormula)
                        continue;

                    var dashboardComponents = StiDashboardAssembly.LoadDashboardElements();
                    if (dashboardComponents != null && dashboardComponents.Contains(component))
                        continue;

                    if (component is StiPage) continue;

                    // Only types whose first StiToolbox attribute is enabled, and whose GUI-mode
                    // attribute (if any) is Gdi, go on.
                    var atts = component.GetType().GetCustomAttributes(typeof(StiToolboxAttribute), true) as StiToolboxAttribute[];
                    if (atts.Length == 0 || !atts[0].Enable)
                        continue;

                    var guiAtts = component.GetType().GetCustomAttributes(typeof(StiGuiModeAttribute), true) as StiGuiModeAttribute[];
                    if (guiAtts.Length > 0 && guiAtts[0].Mode != StiGuiMode.Gdi)
                        continue;

                    // A component without an StiEngine attribute counts as All and is filed for
                    // both engines.
                    var engineAtts = component.GetType().GetCustomAttributes(typeof(Engine.StiEngineAttribute), true) as Engine.StiEngineAttribute[];
                    Engine.StiEngineVersion engineVersion = Engine.StiEngineVersion.All;

                    if (engineAtts != null && engineAtts.Length > 0)
                    {
                        engineVersion = engineAtts[0].Version;
                    }

                    // Visibility is read from the ToolBox settings section under the type name,
                    // defaulting to PlaceOnToolbox. Charts, maps and gauges stay out of the flat
                    // lists even when visible.
                    bool visible = StiSettings.GetBool("ToolBox", component.GetType().Name, component.PlaceOnToolbox);

                    if (visible && !(component is StiChart || component is StiMap || component is StiGauge))
                    {
                        // Dialog controls go into controlsOnToolbox, which is what
                        // BuildingDialogsToolbox uses. Other components go into one or both engine
                        // lists. Example: EngineV2 adds only to the V2 list, and All adds to both.
                        if (component is Dialogs.IStiReportControl)
                        {
                            Designer.Toolbox.controlsOnToolbox.Add(component);
                        }
                        else
                        {
                            if (engineVersion == Engine.StiEngineVersion.EngineV1 || engineVersion == Engine.StiEngineVersion.All)
                                Designer.Toolbox.componentsOnToolboxEngineV1.Add(component);
                            if (engineVersion == Engine.StiEngineVersion.EngineV2 || engineVersion == Engine.StiEngineVersion.All)
                                Designer.Toolbox.componentsOnToolboxEngineV2.Add(component);
                        }
                    }

                    // Category tables take every non-dialog component, whatever its visibility
                    // setting. The first component of a category creates its list and appends the
                    // name, so the name lists keep the order of first appearance.
                    if (!(component is Dialogs.IStiReportControl))
                    {
                        string categoryName = component.LocalizedCategory;

                        if (engineVersion == Engine.StiEngineVersion.EngineV1 || engineVersion == Engine.StiEngineVersion.All)
                        {
                            var services = Designer.Toolbox.servicesInCategoryV1[categoryName] as List<StiService>;

                            if (services == null)
                            {
                                services = new List<StiService>();

                                Designer.Toolbox.servicesInCategoryV1[categoryName] = services;
                                Designer.Toolbox.categoryNamesListV1.Add(categoryName);
                            }

                            // A category's image is set while it is still empty, from a component
                            // that carries the category bitmap attribute. The Components, Bands
                            // and CrossBands categories are never given one here.
                            if (Designer.Toolbox.categoriesToImage[categoryName] == null &&
                                categoryName != StiLocalization.Get("Report", "Components") &&
                                categoryName != StiLocalization.Get("Report", "Bands") &&
                                categoryName != StiLocalization.Get("Report", "CrossBands"))
                            {
                                var serviceAtts = component.GetType().GetCustomAttributes(typeof(StiServiceCategoryBitmapAttribute), true) as StiServiceCategoryBitmapAttribute[];
                                if (serviceAtts != null)
                                    Designer.Toolbox.categoriesToImage[categoryName] = serviceAtts[0].GetImage(false);
                            }

                            services.Add(component);
                        }

                        // Mirrors the V1 pass into the V2 tables, so a component for All lands in
                        // both.
                        if (engineVersion == Engine.StiEngineVersion.EngineV2 || engineVersion == Engine.StiEngineVersion.All)
                        {
                            var services = Designer.Toolbox.servicesInCategoryV2[categoryName] as List<StiService>;

                            if (services == null)
                            {
                                services = new List<StiService>();

                                Designer.Toolbox.servicesInCategoryV2[categoryName] = services;
                                Designer.Toolbox.categoryNamesListV2.Add(categoryName);
                            }

                            if (Designer.Toolbox.categoriesToImage[categoryName] == null &&
                                categoryName != StiLocalization.Get("Report", "Components") &&
                                categoryName != StiLocalization.Get("Report", "Bands") &&
                                categoryName != StiLocalization.Get("Report", "CrossBands"))
                            {
                                var serviceAtts = component.GetType().GetCustomAttributes(typeof(StiServiceCategoryBitmapAttribute), true) as StiServiceCategoryBitmapAttribute[];
                                if (serviceAtts != null)
                                    Designer.Toolbox.categoriesToImage[categoryName] = serviceAtts[0].GetImage(false);
                            }

                            services.Add(component);
                        }
                    }
                }
                #endregion

                Designer.Toolbox.isInitialized = true;
            }
        }

        /// <summary>
        /// Entry point for every rebuild. The report's presence, its engine (EngineV2 when there is
        /// no report), IsForm and the culture are compared with the values stored at the last
        /// build. If they match and the tables are initialized, the toolbar is kept. Example:
        /// moving from a report page to a dialog form flips IsForm and forces a rebuild.
        /// </summary>
        private void BuildingToolbox()
        {
            var enabled = this.Report != null;
            var engineVersion = this.Report != null ? this.Report.EngineVersion : Engine.StiEngineVersion.EngineV2;

            if (Designer.Toolbox.isInitialized &&
                Designer.Toolbox.storedIsForm == IsForm &&
                Designer.Toolbox.storedEnabled == enabled &&
                Designer.Toolbox.storedEngineVersion == engineVersion &&
                Designer.Toolbox.storedLocalization == StiLocalization.CultureName)
            { 
                return; 
            }

            // Category names are localized and used as table keys, so a culture change invalidates
            // the tables.
            if (Designer.Toolbox.storedLocalization != StiLocalization.CultureName)
                Designer.Toolbox.isInitialized = false;

            // Stored before building, so the next call compares against the state this build
            // reflects.
            Designer.Toolbox.storedIsForm = IsForm;
            Designer.Toolbox.storedLocalization = StiLocalization.CultureName;
            Designer.Toolbox.storedEnabled = enabled;
            Designer.Toolbox.storedEngineVersion = engineVersion;

            // The toolbar is refilled from empty at a fixed width of 37 with no border.
            ToolBar.Items.Clear();

            ToolBar.Width = 37D;
            ToolBar.BorderThickness = new Thickness(0);

            if (Designer != null)
            {
                if (IsForm)
                    BuildingDialogsToolbox();
                else
                    BuildingComponentsToolbox();
            }
            return;
        }

        /// <summary>
        /// Toolbox for report pages. It adds one button for each category not hidden by setup, then
        /// a separator and a toggle button for each component that toolbox setup reports visible.
        /// It ends with a separator, the setup button and the base tool buttons. Components are
        /// read again from the global options, not from PrepareToolbox's tables.
        /// </summary>
        private void BuildingComponentsToolbox()
        {
            var index = 0;

            if (Designer != null)
            {
                #region Building components
                if (!Designer.Toolbox.isInitialized)
                    PrepareToolbox();

                // Every click handler needs the select and create tools. If either is missing, a
                // localized error is logged and thrown.
                if (Designer.SelectTool == null)
                {
                    var message = string.Format(StiLocalization.Get("Errors", "ServiceNotFound"), "StiSelectToolService");
                    StiLogService.Write(GetType(), message);
                    throw new Exception(message);
                }

                if (Designer.CreateTool == null)
                {
                    var message = string.Format(StiLocalization.Get("Errors", "ServiceNotFound"), "StiCreateToolService");
                    StiLogService.Write(GetType(), message);
                    throw new Exception(message);
                }

                var categories = new Hashtable();
                // Dialog controls and dashboard elements (IStiElement) are dropped before the
                // loop.
                var components = StiOptions.Services.Components.Where(s => s.ServiceEnabled && !(s is Dialogs.IStiReportControl) && !(s is IStiElement));
                var notShowComponents = new List<StiComponent>();

                foreach (StiComponent component in components)
                {
                    #region Exceptions
                    // These kinds never get a category or a button of their own here. WinControl
                    // components are skipped unless AllowUseWinControl is set.
                    if (component is StiHierarchicalContainer) continue;
                    if (component is StiVerticalLinePrimitive) continue;
                    if (component is StiHorizontalLinePrimitive) continue;
                    if (component is StiRoundedRectanglePrimitive) continue;
                    if (component is StiRectanglePrimitive) continue;
                    if (component is StiMathFormula) continue;
                    if (component is StiWinControl && !StiOptions.Designer.AllowUseWinControl) continue;
                    if (component is StiPage) continue;
                    #endregion

                    Type type = component.GetType();

                    var atts = type.GetCustomAttributes(typeof(StiToolboxAttribute), true) as StiToolboxAttribute[];
                    if (atts == null || atts.Length == 0 || !atts[0].Enable)
                        continue;

                    // A component tied to one engine is shown only when a loaded report uses that
                    // engine. Example: an EngineV1-only component is skipped for a V2 report or
                    // when no report is loaded.
                    var engineAtts = type.GetCustomAttributes(typeof(Engine.StiEngineAttribute), true) as Engine.StiEngineAttribute[];
                    if (engineAtts != null && engineAtts.Length != 0 && engineAtts[0].Version != Engine.StiEngineVersion.All &&
                        (this.Report == null || engineAtts[0].Version != this.Report.EngineVersion))
                    {
                        continue;
                    }

                    // Toolbox setup can hide these categories completely. A skipped component
                    // creates no category button and gets no button of its own.
                    if (type == typeof(StiShape) && !StiToolboxSetup.Reports.ShowShapesCategory) continue;
                    if (type == typeof(StiChart) && !StiToolboxSetup.Reports.ShowChartCategory) continue;
                    if (type == typeof(StiGauge) && !StiToolboxSetup.Reports.ShowGaugeCategory) continue;
                    if (type == typeof(StiMap) && !StiToolboxSetup.Reports.ShowMapCategory) continue;
                    if (type == typeof(StiBarCode) && !StiToolboxSetup.Reports.ShowBarCodesCategory) continue;

                    string categoryName = component.LocalizedCategory;
                    // Maps a category name to the button created for it during this build. Only
                    // the first component of a category gets past the null check and builds the
                    // button.
                    var button = categories[categoryName] as System.Windows.Controls.Button;

                    if (button == null)
                    {
                        StiScaleImage image = null;
                        var categoryIsHidden = false;
                        var singleButton = false;
                        var isShape = false;

                        // The localized category name selects the icon and flags. The map category
                        // gets a single toggle button that opens the map dialog. Shapes get a
                        // button tagged with the component, which toggles the popup. Other
                        // categories get a button tagged with the name, which opens the context
                        // menu. Unknown categories get a generic icon.
                        if (categoryName == StiLocalization.Get("Report", "Components"))
                        {
                            categoryIsHidden = !StiToolboxSetup.Reports.ShowComponentsCategory;
                            image = StiControlsWpfImages.Toolbox.catComponents(StiImageSize.Size16);
                        }
                        else if (categoryName == StiLocalization.Get("Report", "Bands"))
                        {
                            categoryIsHidden = !StiToolboxSetup.Reports.ShowBandsCategory;
                            image = StiControlsWpfImages.Toolbox.catBands(StiImageSize.Size16);
                        }
                        else if (categoryName == StiLocalization.Get("Report", "CrossBands"))
                        {
                            categoryIsHidden = !StiToolboxSetup.Reports.ShowCrossBandsCategory;
                            image = StiControlsWpfImages.Toolbox.catCrossBands(StiImageSize.Size16);
                        }
                        else if (categoryName == StiLocalization.Get("Report", "Shapes"))
                        {
                            image = StiControlsWpfImages.Toolbox.Shape(StiImageSize.Size16);
                            isShape = true;
                        }
                        else if (categoryName == StiLocalization.Get("Components", "StiChart"))
                        {
                            image = StiControlsWpfImages.Toolbox.Chart(StiImageSize.Size16);
                        }
                        else if (categoryName == StiLocalization.Get("Components", "StiGauge"))
                        {
                            image = StiControlsWpfImages.Toolbox.Gauge(StiImageSize.Size16);
                        }
                        else if (categoryName == StiLocalization.Get("Components", "StiMap"))
                        {
                            image = StiControlsWpfImages.Toolbox.Map(StiImageSize.Size16);
                            singleButton = true;
                        }
                        else if (categoryName == StiLocalization.Get("Components", "StiBarCode"))
                        {
                            image = StiControlsWpfImages.Toolbox.BarCode(StiImageSize.Size16);
                        }
                        else if (categoryName == StiLocalization.Get("Components", "StiSignature"))
                        {
                            image = StiControlsWpfImages.Toolbox.catSignatures(StiImageSize.Size16);
                            categoryIsHidden = !StiToolboxSetup.Reports.ShowSignaturesCategory;
                        }
                        else
                        {
                            image = StiControlsWpfImages.Toolbox.Component(StiImageSize.Size16);
                        }                                               

                        // A hidden category adds no button, but its components still reach the
                        // visibility check below.
                        if (!categoryIsHidden)
                        {
                            var winImage = image.ToImage();
                            winImage.Margin = new Thickness(0, 1, 0, 1);

                            var panel = new StackPanel();
                            panel.Children.Add(winImage);

                            // The drop arrow is rotated -90 degrees so it points right, where the
                            // menu or popup opens. The map button, which opens a dialog instead,
                            // has none.
                            if (!singleButton)
                            {
                                panel.Children.Add(new DropDownArrow
                                {
                                    RenderTransformOrigin = new Point(0.5, 0.5),
                                    RenderTransform = new RotateTransform(-90),
                                    Margin = new Thickness(0, 1, 0, 0)
                                });
                            }

                            if (singleButton)
                            {
                                var toggleButton = new StiToggleButton4
                                {
                                    Tag = component,
                                    Width = 26,
                                    ToolTip = StiToolTipHelper.Get(categoryName, PlacementMode.Right),
                                    Content = panel
                                };

                                toggleButton.Click += tbCategoryToolbox_Click;
                                toggleButton.PreviewMouseMove += OnButtonMouseMove;
                                ToolBar.Items.Add(toggleButton);
                            }
                            else if (isShape)
                            {
                                button = new StiButton3
                                {
                                    Tag = component,
                                    ToolTip = StiToolTipHelper.Get(categoryName, PlacementMode.Right),
                                    Width = 26,
                                    Content = panel,
                                    ContextMenu = new Stimulsoft.Controls.Wpf.ControlsV3.OfficeContextMenu()
                                };
                                button.Click += tbCategoryToolbox_Click;
                                categories.Add(categoryName, button);
                                ToolBar.Items.Add(button);
                            }
                            else
                            {
                                button = new StiButton3
                                {
                                    Tag = categoryName,
                                    ToolTip = StiToolTipHelper.Get(categoryName, PlacementMode.Right),
                                    Width = 26,
                                    Content = panel,
                                    ContextMenu = new Stimulsoft.Controls.Wpf.ControlsV3.OfficeContextMenu()
                                };
                                button.Click += tbCategoryToolbox_Click;
                                categories.Add(categoryName, button);
                                ToolBar.Items.Add(button);
                            }

                            // Counts the category buttons added, so the separator below appears
                            // only when at least one was added.
                            index++;
                        }
                    }

                    // Components for which toolbox setup reports true get a button of their own
                    // below.
                    var info = ((StiToolboxSetup.StiBaseInfo)StiToolboxSetup.Reports).IsComponentVisible(component);
                    if (info)
                    {
                        notShowComponents.Add(component);
                    }
                }

                if (index > 0)
                {
                    ToolBar.Items.Add(new StiHorizontalSeparator
                    {
                        Margin = new Thickness(0, 2, 0, 2)
                    });
                }

                foreach (var component in notShowComponents)
                {
                    // Charts, maps, gauges, shapes and line or rectangle primitives never get
                    // single buttons. They are offered only through their categories.
                    if (component is StiChart || component is StiMap || component is StiGauge || component is StiShape || component is StiVerticalLinePrimitive || component is StiHorizontalLinePrimitive || component is StiRoundedRectanglePrimitive || component is StiRectanglePrimitive)
                        continue;

                    StiToggleButton4 button = null;
                    // The base Add creates the toggle button and wires OnToolboxClick. Press mode
                    // runs that handler on mouse down, so mouseMove is reset before the move
                    // events that may start a drag.
                    Add(ref button, (StiScaleImage)null, (string)null, OnToolboxClick);

                    Designer.ToolTipService.SetToolboxToolTip(button, component);

                    button.ClickMode = ClickMode.Press;
                    button.Tag = component;
                    button.PreviewMouseMove += OnButtonMouseMove;
                    var winImage = Designer.GetScaleImage(component.GetType());

                    // With no report loaded, the icons are drawn at half opacity, matching the
                    // toolbar that Refresh disables.
                    if (this.Report == null)
                        winImage.Opacity = 0.5;

                    button.Content = winImage;
                }

                #region Select component
                // After a rebuild the select tool is active, so no create tool from before the
                // rebuild stays pending.
                Designer.SelectTool.Activate();
                #endregion
                #endregion
            }

            #region Setup
            // The setup button and base tool buttons are added even when Designer is null.
            ToolBar.Items.Add(new StiHorizontalSeparator());
            var setupButton = new Stimulsoft.Controls.Wpf.ControlsV3.StiButton3 { Width = 26, Content = StiControlsWpfImages.Toolbox.ToolBox(StiImageSize.Size16).ToImage() };
            setupButton.Click += OnSetupClick;
            ToolBar.Items.Add(setupButton);
            #endregion

            CreateToolButtons();
        }

        /// <summary>
        /// Toolbox for dialog form pages. It adds one toggle button for each control collected into
        /// controlsOnToolbox, without categories, setup-visibility checks or engine filtering. It
        /// then activates the select tool and adds the separator, the setup button and the base
        /// tool buttons.
        /// </summary>
        private void BuildingDialogsToolbox()
        {
            if (!Designer.Toolbox.isInitialized)
                PrepareToolbox();

            var components = Designer.Toolbox.controlsOnToolbox;
            foreach (StiComponent component in components)
            {
                StiToggleButton4 button = null;
                Add(ref button, (StiScaleImage)null, (string)null, OnToolboxClick);

                Designer.ToolTipService.SetToolboxToolTip(button, component);

                button.ClickMode = ClickMode.Press;
                button.Tag = component;
                var image = Designer.GetScaleImage(component.GetType());
                button.Content = image;
                button.PreviewMouseMove += OnButtonMouseMove;
            }

            #region Select tool
            Designer.SelectTool.Activate();
            #endregion

            #region Setup
            ToolBar.Items.Add(new StiHorizontalSeparator());
            var setupButton = new Stimulsoft.Controls.Wpf.ControlsV3.StiButton3 { Width = 26, Content = StiControlsWpfImages.Toolbox.ToolBox(StiImageSize.Size16).ToImage() };
            setupButton.Click += OnSetupClick;
            ToolBar.Items.Add(setupButton);
            #endregion

            CreateToolButtons();
        }

        /// <summary>
        /// Adds one top-level item per chart group from StiToolboxHelper, each with a nested item
        /// for every entry in its Infos. The nested Tag is the series type that OnChartSeriesClick
        /// creates. Top-level items have no click handler, so only nested items pick a chart.
        /// </summary>
        private void FillChartItems(Stimulsoft.Controls.Wpf.ControlsV3.StiContextMenu contextMenu)
        {
            var charts = StiToolboxHelper.GetChartToolboxItems();

            foreach (var chart in charts)
            {
                var contextMenuItem = new Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem();
                contextMenuItem.Header = chart.LocName;
                contextMenuItem.Icon = StiDesignerWpfImages.Charts.GetByName(chart.Icon, StiImageSize.Size16).ToImage();
                contextMenu.Items.Add(contextMenuItem);

                if (chart.Infos != null)
                {
                    foreach (var subItem in chart.Infos)
                    {
                        var innerContextMenuItem = new Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem();
                        innerContextMenuItem.Icon = StiDesignerWpfImages.Charts.GetByName(subItem.Icon, StiImageSize.Size16).ToImage();
                        innerContextMenuItem.Header = subItem.LocName;
                        innerContextMenuItem.Tag = subItem.Tag;
                        innerContextMenuItem.Click += OnChartSeriesClick;
                        contextMenuItem.Items.Add(innerContextMenuItem);
                    }
                }
            }
        }

        /// <summary>
        /// Adds a flat list of gauge items. Each Tag holds either an StiGaugeType or an
        /// StiGaugeElemenType, and OnGaugeClick branches on which one it is.
        /// </summary>
        private void FillGaugeItems(Stimulsoft.Controls.Wpf.ControlsV3.StiContextMenu contextMenu)
        {
            var gauges = StiToolboxHelper.GetAllGaugeToolboxItems(true);
            foreach (var gauge in gauges)
            {
                var contextMenuItem = new Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem();
                contextMenuItem.Tag = gauge.Tag;
                contextMenuItem.Header = gauge.LocName;
                contextMenuItem.Icon = StiDesignerWpfImages.Gauge.GetByName(gauge.Icon).ToImage();
                contextMenuItem.Click += OnGaugeClick;
                contextMenu.Items.Add(contextMenuItem);
            }
        }
        #endregion
    }
}
