/*
 * Builds and drives the vertical toolbox on the left side of a WPF report designer. Category
 * buttons open context menus, a popup or a map dialog; these are followed by toggle buttons for
 * single components and a setup button. Choosing an item puts a prepared StiComponent into
 * Designer.CreateTool and makes that the current tool, so the user then draws the component on the
 * page. Holding the left button and moving over an item for four move events starts drag-and-drop
 * instead, and double-clicking a toggle button inserts the component straight onto the page. Init
 * has to run first: it creates ToolBar, fills it, subscribes to the designer events that rebuild,
 * reset or enable it, and docks it. The mouseMove counter and the skipAfterDoubleClick flag are
 * shared by the click, mouse-move and double-click handlers.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using ObtaFen.Visuals;
using Stimulsoft.Report;
using Stimulsoft.Report.BarCodes;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Report.Gauge.Helpers;
using Stimulsoft.Report.Maps;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.Report.Wpf.Designer;
using ObtaFen.Images;
using Stimulsoft.Report.Design;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Stimulsoft.Report.Toolbox;
using StiCheckBox = Stimulsoft.Report.Components.StiCheckBox;
using StiToolBar = Stimulsoft.Controls.Wpf.ControlsV3.StiToolBar;

namespace ObtaFen.Toolbars
{
    /// <summary>
    /// Toolbox service that owns one StiToolBar and rebuilds its contents whenever the designer
    /// asks for the toolbox to be rebuilt.
    /// </summary>
    public class StiCloudToolboxStandardToolbarService : StiCloudToolbarService
    {
        /// <summary>
        /// Stays null until CreateToolbar runs. ResetTools, Refresh and AddToolbarToDockSite check
        /// for null, but BuildToolbox and Localize use it directly, so they need CreateToolbar to
        /// have run first.
        /// </summary>
        public StiToolBar ToolBar;

	    /// <summary>
	    /// Counts PreviewMouseMove events received while the left button is down. A drag starts on
	    /// the fourth event. Clicks, and the end of each drag attempt, set it back to 0.
	    /// </summary>
	    private int mouseMove;
        /// <summary>
        /// Set by Button_MouseDoubleClick. The next buttonToolboxClick then only unchecks the
        /// tools, does not arm CreateTool, and clears the flag.
        /// </summary>
        private bool skipAfterDoubleClick;

	    /// <summary>
	    /// Category buttons are recreated on every BuildToolbox. Their handlers use these fields as
	    /// the target for placing each context menu.
	    /// </summary>
	    private StiButton groupBandButton;
	    private StiButton groupCrossBandButton;
	    private StiButton groupComponensButton;
	    private StiButton groupBarCodesButton;
	    private StiButton groupPrimitivesButton;
	    private StiButton groupChartButton;
	    private StiButton groupGaugeButton;
	    /// <summary>
	    /// Unlike the other category buttons, this one carries a StiMap in its Tag, so
	    /// ButtonMouseMove can drag it like a component.
	    /// </summary>
	    private StiButton mapButton;

	    #region Methods.EventHandlers
	    /// <summary>
	    /// Handles the designer's BuidingToolbox event by rebuilding the whole toolbar from the
	    /// current settings.
	    /// </summary>
	    private void OnBuidingToolbox(object sender, EventArgs e)
        {
			BuildToolbox();
        }

        /// <summary>
        /// Handles RefreshDesigner. The toolbar is enabled only while a report is loaded; a toolbar
        /// that is collapsed or not yet created is left as it is.
        /// </summary>
        private void Refresh(object sender, EventArgs e)
        {
            if (this.ToolBar != null && (this.ToolBar.Visibility == Visibility.Visible))
            {
                this.ToolBar.IsEnabled = Report != null;
            }
        }

        /// <summary>
        /// Handles the designer's ResetingToolbox event by unchecking every tool.
        /// </summary>
        private void OnResetingToolbox(object sender, EventArgs e)
        {
            ResetTools();
        }

        /// <summary>
        /// Shared click handler for component toggle buttons, the items in category context menus
        /// and the shape popup control. It unchecks all tools and resets the drag counter, then
        /// arms CreateTool with the component taken from the sender's Tag.
        /// </summary>
        private void buttonToolboxClick(object sender, RoutedEventArgs e)
        {
            ResetTools();
            this.mouseMove = 0;

            // After a double-click the component has already been inserted, so this click must not
            // arm the create tool again.
            if (this.skipAfterDoubleClick)
            {
                this.skipAfterDoubleClick = false;
                return;
            }

            if (sender is ToggleButton toggleButton)
            {
                // ResetTools has just unchecked every button, including this one, so it is checked
                // again to show the active tool.
                toggleButton.IsChecked = true;
                // A Tag that is an StiAction leaves the current tool unchanged. Any other Tag arms
                // the create tool; a Tag that is not a StiComponent gives a null component.
                if (!(toggleButton.Tag is StiAction))
                {
                    Designer.CreateTool.ComponentForCreating = toggleButton.Tag as StiComponent;
                    Designer.CurrentTool = Designer.CreateTool;
                    Designer.CreateTool.Action = StiCreateAction.CreateComponent;
                    toggleButton.IsChecked = true;

                    Designer.CreateTool.InvokeActivated(sender, e);
                }
            }
            else
            {
                // Senders that are not toggle buttons, such as menu items, end up here. A sender
                // that is not a FrameworkElement makes this cast throw.
                var btn = (FrameworkElement)sender;
                var tag = btn.Tag;

                // Infographics items describe a chart or gauge to build, not a ready component.
                // For an ItemType other than Chart or Gauge, comp stays null and null is handed to
                // CreateTool.
                if (tag is StiInfographicsToolboxInfo info)
                {
                    StiComponent comp = null;
                    switch (info.ItemType)
                    {
                        case StiInfographicsItemType.Chart:
                            StiChart stiChart = new StiChart();
                            comp = stiChart;

                            // For charts, info.Tag holds the series Type. One series of that type
                            // is created, added to a new chart and given a colour taken from the
                            // chart's style.
                            var curSeries = (StiSeries)StiActivator.CreateObject((Type)info.Tag);
                            stiChart.Series.Add(curSeries);
                            curSeries.Core.ApplyStyle(stiChart.Style, stiChart.Style.Core.GetColorBySeries(curSeries, curSeries.Core.SeriesColors));
                            break;
                        case StiInfographicsItemType.Gauge:
                            StiGauge gauge = new StiGauge();
                            comp = gauge;
                            // A gauge Tag is either a StiGaugeType, which is initialised through
                            // the V2 helper, or a StiGaugeElemenType. With the latter, Linear
                            // gives a default linear gauge and any other value gives a radial one.
                            if (info.Tag is StiGaugeType)
                            {
                                gauge.Type = (StiGaugeType)info.Tag;
                                StiGaugeV2InitHelper.Init(gauge, (StiGaugeType)info.Tag);
                            }
                            else
                            {
                                if ((StiGaugeElemenType)info.Tag == StiGaugeElemenType.Linear)
                                {
                                    StiGaugeHelper.DefaultLinearGauge(gauge, Designer.Report);
                                }
                                else
                                {
                                    StiGaugeHelper.DefaultRadialGauge(gauge, Designer.Report);
                                }
                            }
                            break;
                    }
                    Designer.CreateTool.ComponentForCreating = comp;
                    Designer.CurrentTool = Designer.CreateTool;
                    Designer.CreateTool.Action = StiCreateAction.CreateComponent;

                    Designer.CreateTool.InvokeActivated(sender, e);
                }
                else if (!(tag is StiAction))
                {
                    Designer.CreateTool.ComponentForCreating = tag as StiComponent;
                    Designer.CurrentTool = Designer.CreateTool;
                    Designer.CreateTool.Action = StiCreateAction.CreateComponent;

                    Designer.CreateTool.InvokeActivated(sender, e);
                }
            }
        }
        
        /// <summary>
        /// Starts a toolbox drag once the left button has been held over an item for four move
        /// events while no drag is in progress. For example, events 1 to 3 only increase the
        /// counter and return; event 4 unchecks all tools and starts the drag.
        /// </summary>
        private void ButtonMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed && !StiWpfDesignerDragDrop.ActivateDragDrop)
            {
                this.mouseMove++;
                // The threshold keeps small jitter during a click from turning into a drag.
                if (this.mouseMove < 4) return;
                // Toggle buttons use ClickMode.Press, so pressing the button has already armed
                // CreateTool. Unchecking here drops that armed state before the drag begins.
                ResetTools();

                var btn = sender as FrameworkElement;
                // Items whose Tag is not a StiComponent, such as bar code or chart menu entries,
                // never start a drag. The counter is still reset below, so counting starts again.
                if (btn.Tag is StiComponent)
                {
	                #region Fix DragDrop

                    // The designer's select tool is told the drag comes from the toolbox only for
                    // the length of the StartDragDrop call, and the flag is cleared right after.
                    Designer.SelectToolService.IsDragDropFromToolBox = true;

                    // Drags started here are flagged as not being data-band drags before they
                    // start.
                    StiWpfDesignerDragDrop.DragDropDataBand = false;
                    StiWpfDesignerDragDrop.StartDragDrop(Designer, btn.Tag as StiComponent, ToolBar, null, null, null, StiGuiMode.Wpf);

                    Designer.SelectToolService.IsDragDropFromToolBox = false;

                    #endregion
                }

                // Resetting here means every further drag needs another four move events.
                this.mouseMove = 0;
            }
        }

        /// <summary>
        /// Arms CreateTool with a new StiBarCode. Its BarCodeType is a fresh instance of the same
        /// class as the menu item's Tag, so the barcode does not share the menu's type object. Any
        /// exception is caught and discarded without a message.
        /// </summary>
        private void ButtonBarCode_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ResetTools();
                this.mouseMove = 0;

                // The sender is assumed to be a StiToolboxMenuItemV2, which FillBarCodeItems
                // creates for each barcode type.
                var btn = (StiToolboxMenuItemV2)sender;
                var barCode = new StiBarCode { BarCodeType = StiActivator.CreateObject(btn.Tag.GetType()) as StiBarCodeTypeService };

                Designer.CreateTool.ComponentForCreating = barCode;
                Designer.CurrentTool = Designer.CreateTool;
                Designer.CreateTool.Action = StiCreateAction.CreateComponent;

                Designer.CreateTool.InvokeActivated(sender, e);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Arms CreateTool with a new chart holding one series of the Type stored in the menu
        /// item's Tag. Errors are shown through StiExceptionProvider.
        /// </summary>
        private void OnChartSeriesClick(object sender, RoutedEventArgs e)
        {
            // Marks the routed Click as handled so it does not bubble up to the parent group item
            // in the nested menu.
            e.Handled = true;
            try {
                ResetTools();
                this.mouseMove = 0;

                var btn = (MenuItem)sender;
                var stiChart = new StiChart();

                var curSeries = (StiSeries)StiActivator.CreateObject((Type)btn.Tag);
                stiChart.Series.Add(curSeries);

                // The series gets the colour the chart style assigns to it, so the new chart looks
                // the same as one built elsewhere with that style.
                curSeries.Core.ApplyStyle(stiChart.Style, stiChart.Style.Core.GetColorBySeries(curSeries, curSeries.Core.SeriesColors));

                Designer.CreateTool.ComponentForCreating = stiChart;
                Designer.CurrentTool = Designer.CreateTool;
                Designer.CreateTool.Action = StiCreateAction.CreateComponent;

                Designer.CreateTool.InvokeActivated(sender, e);
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }

        /// <summary>
        /// Builds a gauge from a gauge menu item and arms CreateTool with it. The Tag rules match
        /// the infographics branch of buttonToolboxClick.
        /// </summary>
        private void OnGaugeClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            try
            {
                ResetTools();
                this.mouseMove = 0;

                var item = (StiMenuItem)sender;
                var gauge = new StiGauge();
                if (item.Tag is StiGaugeType)
                {
                    gauge.Type = (StiGaugeType)item.Tag;
                    StiGaugeV2InitHelper.Init(gauge, (StiGaugeType)item.Tag);
                }
                else
                {
                    // Any StiGaugeElemenType other than Linear gives a radial gauge.
                    if ((StiGaugeElemenType)item.Tag == StiGaugeElemenType.Linear)
                    {
                        StiGaugeHelper.DefaultLinearGauge(gauge, Designer.Report);
                    }
                    else
                    {
                        StiGaugeHelper.DefaultRadialGauge(gauge, Designer.Report);
                    }
                }
                Designer.CreateTool.ComponentForCreating = gauge;
                Designer.CurrentTool = Designer.CreateTool;
                Designer.CreateTool.Action = StiCreateAction.CreateComponent;

                Designer.CreateTool.InvokeActivated(sender, e);
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }

        /// <summary>
        /// Opens the toolbox setup window as a dialog owned by the designer's window.
        /// </summary>
        private void OnSetupClick(object sender, EventArgs e)
        {
            var form = new StiComponentsToolboxWindow(this.Designer)
            {
                Owner = StiWindowHelper.FindWindow(this.Designer)
            };

            var result = form.ShowDialog();
            // ShowDialog returns a nullable bool. A null result is treated as cancel, and the
            // toolbox is rebuilt only when the user accepts.
            if (result ?? false)
            {
                // The rebuild goes through the services registered on the Designer, not through
                // this instance's own methods.
                this.Designer.ToolboxToolbarService.BuildMainComponents();
                this.Designer.ToolboxToolbarService.LocalizeMainComponents();
                this.Designer.ToolboxStandardToolbarService.BuildToolbox();
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// The order matters. base.Init sets Designer, which everything else uses. CreateToolbar
        /// must come before BuildToolbox, which fills ToolBar. Docking comes last, once the toolbar
        /// has its items.
        /// </summary>
        public override void Init(StiDesignerControl designer)
        {
            base.Init(designer);

            CreateToolbar();
            BuildToolbox();

            this.Designer.ResetingToolbox += OnResetingToolbox;
            this.Designer.RefreshDesigner += Refresh;
            this.Designer.BuidingToolbox += OnBuidingToolbox;

            AddToolbarToDockSite();
        }

        /// <summary>
        /// Applies tooltips to the component toggle buttons again. Each ToggleButton's Tag is cast
        /// to StiComponent, so this call throws if a toggle button carries any other kind of tag.
        /// </summary>
        public override void Localize()
        {
	        foreach (var btn in ToolBar.Items.OfType<ToggleButton>())
	        {
		        var component = (StiComponent)btn.Tag;
		        this.Designer.ToolTipService.SetCloudToolboxToolTip(btn, component, btn, false);
	        }
        }

        /// <summary>
        /// Creates the empty StiToolBar in band 1 of the tray. The left border is zero in both
        /// branches. On Windows 11 only the right corners are rounded and the other borders follow
        /// the display scale; elsewhere they are 1 pixel.
        /// </summary>
        protected void CreateToolbar()
        {
            this.ToolBar = new StiToolBar
            {
                MinWidth = 32,
                MinHeight = 32,
                Margin = new Thickness(0, 2, 0, 0)
            };
            this.ToolBar.Band = 1;

            if (StiOSVersion.IsWindows11())
            {
                ToolBar.CornerRadius = new CornerRadius(0, 3, 3, 0);
                ToolBar.BorderThickness = new Thickness(0, StiScale.ScaleThickness, StiScale.ScaleThickness, StiScale.ScaleThickness);
            }
            else
            {
                ToolBar.BorderThickness = new Thickness(0, 1, 1, 1);
            }
        }

        /// <summary>
        /// Unchecks every toggle button and every StiMenuItem in a Button's context menu. It
        /// returns quietly when the toolbar or its item list does not exist yet.
        /// </summary>
        public void ResetTools()
        {
            if (ToolBar == null || ToolBar.Items == null) return;

            foreach (UIElement item in ToolBar.Items)
            {
                if (item is ToggleButton toggleButton)
                {
                    toggleButton.IsChecked = false;
                }
                else if (item is Button btn && btn.ContextMenu != null)
                {
                    foreach (var citem in btn.ContextMenu.Items)
                    {
                        if (citem is StiMenuItem menuItem)
                        {
                            menuItem.IsChecked = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reloads settings and rebuilds the toolbar from scratch on every call. The result is
        /// eight category buttons in fixed order, then a separator with component toggle buttons,
        /// then a separator with the setup button.
        /// </summary>
        public void BuildToolbox()
        {
            StiSettings.Load();
            var showToolboxLeft = StiSettings.GetBool("CloudDesigner", "ShowStandardToolbox", true);
            ToolBar.Visibility = showToolboxLeft ? Visibility.Visible : Visibility.Collapsed;
            // When the standard toolbox is turned off, the toolbar is collapsed and also emptied,
            // so no stale buttons remain.
            if (!showToolboxLeft)
            {
                ToolBar.Items.Clear();
                return;
            }

            // Stores, in the inherited loadedCultureName field, the culture the labels below are
            // built with.
            this.loadedCultureName = StiLocalization.CultureName;
            ToolBar.Items.Clear();

            #region groupBandButton
            // Passing true gives the button an empty CloudContextMenu, which its Click handler
            // fills each time it opens. A category hidden through StiToolboxSetup still adds its
            // button to the toolbar, but collapsed.
            this.groupBandButton = CreateButton(
                "catBands",
                StiLocalization.Get("Report", "Bands"),
                true);
            groupBandButton.Visibility = StiToolboxSetup.Reports.ShowBandsCategory ? Visibility.Visible : Visibility.Collapsed;
            groupBandButton.Click += GroupBandButton_Opened;
            #endregion

            #region groupCrossBandButton
            this.groupCrossBandButton = CreateButton(
                "catCrossBands",
                StiLocalization.Get("Report", "CrossBands"),
                true);
            groupCrossBandButton.Visibility = StiToolboxSetup.Reports.ShowCrossBandsCategory ? Visibility.Visible : Visibility.Collapsed;
            groupCrossBandButton.Click += GroupCrossBandButton_Opened;
            #endregion

            #region groupComponensButton
            this.groupComponensButton = CreateButton(
                "catComponents",
                StiLocalization.Get("Report", "Components"),
                true);
            groupComponensButton.Visibility = StiToolboxSetup.Reports.ShowComponentsCategory ? Visibility.Visible : Visibility.Collapsed;
            groupComponensButton.Click += GroupComponensButton_Opened;
            #endregion

            #region groupBarCodesButton
            this.groupBarCodesButton = CreateButton(
                "StiBarCode",
                StiLocalization.Get("Components", "StiBarCode"),
                true);
            groupBarCodesButton.Visibility = StiToolboxSetup.Reports.ShowBarCodesCategory ? Visibility.Visible : Visibility.Collapsed;
            groupBarCodesButton.Click += GroupBarCodeButton_Opened;
            #endregion

            #region groupPrimitivesButton
            // Shapes open a Popup instead of a context menu, so this button gets none.
            this.groupPrimitivesButton = CreateButton(
                "StiShape",
                StiLocalization.Get("Report", "Shapes"),
                false);
            groupPrimitivesButton.Visibility = StiToolboxSetup.Reports.ShowShapesCategory ? Visibility.Visible : Visibility.Collapsed;
            groupPrimitivesButton.Click += GroupPrimitivesButton_Opened;
            #endregion

            #region groupChartButton
            this.groupChartButton = CreateButton(
                "StiChart",
                StiLocalization.Get("Components", "StiChart"),
                true);
            groupChartButton.Visibility = StiToolboxSetup.Reports.ShowChartCategory ? Visibility.Visible : Visibility.Collapsed;
            groupChartButton.Click += GroupChartButton_Opened;
            #endregion

            #region groupGaugeButton
            this.groupGaugeButton = CreateButton(
                "StiGauge",
                StiLocalization.Get("Components", "StiGauge"),
                true);
            groupGaugeButton.Visibility = StiToolboxSetup.Reports.ShowGaugeCategory ? Visibility.Visible : Visibility.Collapsed;
            groupGaugeButton.Click += GroupGaugeButton_Opened;
            #endregion

            #region mapButton
            // The map button has no context menu and no arrow, because clicking it opens a dialog
            // instead.
            mapButton = CreateButton(
                "StiMap",
                StiLocalization.Get("Components", "StiMap"),
                false,
                false);
            mapButton.Tag = new StiMap();
            mapButton.Visibility = StiToolboxSetup.Reports.ShowMapCategory ? Visibility.Visible : Visibility.Collapsed;
            mapButton.Click += GroupMapButton_Click;
            mapButton.PreviewMouseMove += ButtonMouseMove;
            #endregion

            // Items are added in this order, which is the order they appear top to bottom.
            ToolBar.Items.Add(groupBandButton);
            ToolBar.Items.Add(groupCrossBandButton);
            ToolBar.Items.Add(groupComponensButton);
            ToolBar.Items.Add(groupBarCodesButton);
            ToolBar.Items.Add(groupPrimitivesButton);
            ToolBar.Items.Add(groupChartButton);
            ToolBar.Items.Add(groupGaugeButton);
            ToolBar.Items.Add(mapButton);

            BuildMainComponents();
            BuildToolboxSetup();
        }

        /// <summary>
        /// Adds toggle buttons for the enabled component services that have no category button of
        /// their own. A component must carry an enabled StiToolbox attribute, be visible in the
        /// toolbox setup, not be a type handled by a category button or a report control, and be
        /// marked for Gdi mode or have no mode attribute. It must also target EngineV2 or All.
        /// </summary>
        public void BuildMainComponents()
        {
            var listComponents = new List<StiComponent>();

            // The registered service instances themselves become the buttons' Tags, and
            // buttonToolboxClick later hands that same instance to CreateTool.
            var comps = StiOptions.Services.Components.Where(s => s.ServiceEnabled);
            foreach (StiComponent comp in comps)
            {
                var type = comp.GetType();
                var toolboxAttrs = (StiToolboxAttribute[])type.GetCustomAttributes(typeof(StiToolboxAttribute), true);

                // Only the first StiToolbox attribute is considered. A type without one is
                // skipped.
                if (toolboxAttrs.Length == 0) continue;
                if (!toolboxAttrs[0].Enable) continue;

                if (!StiToolboxSetup.Reports.IsComponentVisible(comp)) continue;

                if (comp is StiPage) continue;
                if (comp is StiChart) continue;
                if (comp is StiBarCode) continue;
                if (comp is StiMap) continue;
                if (comp is StiGauge) continue;
                if (comp is StiShape) continue;
                if (comp is StiVerticalLinePrimitive) continue;
                if (comp is StiHorizontalLinePrimitive) continue;
                if (comp is StiRoundedRectanglePrimitive) continue;
                if (comp is StiRectanglePrimitive) continue;
                if (comp is IStiReportControl) continue;

                // GetCustomAttributes with an attribute type returns an array of that type, so the
                // as-cast gives an array, which may be empty.
                var guiModeAttrs = type.GetCustomAttributes(typeof(StiGuiModeAttribute), true) as StiGuiModeAttribute[];

                if (guiModeAttrs.Length != 0 && guiModeAttrs[0].Mode != StiGuiMode.Gdi) continue;

                var engineAttrs = type.GetCustomAttributes(typeof(StiEngineAttribute), true) as StiEngineAttribute[];
                // A component without an engine attribute counts as working with every engine.
                var engineVersion = StiEngineVersion.All;
                if (engineAttrs != null && engineAttrs.Length != 0)
                {
                    engineVersion = engineAttrs[0].Version;
                }

                if (engineVersion != StiEngineVersion.EngineV2 && engineVersion != StiEngineVersion.All) continue;

                listComponents.Add(comp);
            }
            #region BuildCategory

            // Buttons are grouped by category in this order. A component whose category is not
            // listed here gets no button.
            var listCategory = new[]
            {
                StiToolboxCategory.Bands,
                StiToolboxCategory.Cross,
                StiToolboxCategory.Components,
                StiToolboxCategory.Shapes,
            };

            this.ToolBar.Items.Add(new StiHorizontalDotSeparator());

            // Each pass moves the components of one category from the list to the toolbar. With [A
            // Bands, B Bands, C Components], pass 0 adds A and removes it, and i-- brings i back
            // to 0 so B, now at index 0, is not skipped.
            for (var p = 0; p < 4; p++)
            {
                var tb = listCategory[p];

                for (var i = 0; i < listComponents.Count; i++)
                {
                    var comp = listComponents[i];
                    if (comp.ToolboxCategory != tb) continue;

                    var tButton = CreateComponentToggleButton(comp);
                    tButton.MouseDoubleClick += Button_MouseDoubleClick;

                    ToolBar.Items.Add(tButton);
                    listComponents.RemoveAt(i);
                    i--;
                }
                // Stops early once every component has been placed.
                if (listComponents.Count == 0) break;
            }
            // Anything left here belongs to a category not listed above and is discarded.
            listComponents.Clear();
            listComponents = null;

            #endregion
        }

        /// <summary>
        /// Inserts the double-clicked component onto the page at its default size, with no drawing
        /// needed. It returns to the select tool, records undo steps and calls the component
        /// designer's double-click action when restrictions allow.
        /// </summary>
        private void Button_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Tells the next buttonToolboxClick not to arm the create tool again.
            skipAfterDoubleClick = true;

            var button = (StiToggleButton) sender;
            var comp = (StiComponent) button.Tag;

            ResetTools();

            Designer.CreateTool.ComponentForCreating = null;
            Designer.CurrentTool = Designer.SelectToolService;
            Designer.SelectToolService.Action = StiAction.None;

            Designer.SelectToolService.InvokeActivated(button, e);

            // The Tag instance is used only for its type. A new component is created through the
            // component designer for that type.
            var interactionDesigner = StiComponentDesigner.GetComponentDesigner(Designer, comp.GetType(), StiGuiMode.Wpf);
            var currentComponent = interactionDesigner.CreateComponent(comp.GetType(), RectangleD.Empty);

            // The page's OffsetRectangle is cleared before the default rectangle is worked out.
            var currentPage = Designer.Report.GetCurrentPage();
            currentPage.OffsetRectangle = new RectangleD(0, 0, 0, 0);
            // DefaultClientRectangle is converted to the page's unit with ConvertFromHInches. It
            // is then passed through AlignToGrid with the page grid size and the report's
            // AlignToGrid setting.
            var rect = currentPage.Unit.ConvertFromHInches(currentComponent.DefaultClientRectangle)
                .AlignToGrid(currentPage.GridSize, Designer.Report.Info.AlignToGrid);

            StiContainer cont = currentPage;
            // The component goes into the selected object only when that object is exactly a
            // StiPanel; subclasses of StiPanel and every other case fall back to the current page.
            if (Designer.SelectedObject != null && Designer.SelectedObject.GetType() == typeof(StiPanel))
            {
                cont = Designer.SelectedObject as StiPanel;
            }
            // Takes an undo snapshot before insertion, labelled with the localized "Create" text
            // followed by the component's name.
            Designer.UndoRedoSave(Loc.GetMain("Create") + " " + currentComponent.LocalizedName);
            StiToolboxDoubleClickHelper.Do(currentPage, cont, currentComponent, rect);

            // Both select-tool flags are raised only around CheckSubreport and lowered right after
            // it.
            Designer.SelectToolService.IsDragDropComponent = true;
            Designer.SelectToolService.IsCreatingComponent = true;
            Designer.SelectToolService.CheckSubreport(currentComponent);
            Designer.SelectToolService.IsDragDropComponent = false;
            Designer.SelectToolService.IsCreatingComponent = false;
            Designer.AddSelectedToPropertyGrid();

            // Selection drawing is switched off before the visual update and redraw, so the new
            // component is shown at once.
            Designer.PageView.IsDrawSelection = false;
            StiVisualUpdater.Update(Designer, false);
            Designer.Refresh();

            // When the component may be changed, a second undo step is saved before the component
            // designer's double-click action runs.
            if (StiRestrictionsHelper.IsAllowChange(currentComponent))
            {
                Designer.UndoRedoSave(currentComponent.LocalizedName);
                interactionDesigner.OnDoubleClick(currentComponent);
            }
        }

        /// <summary>
        /// Adds a separator and the button that opens the toolbox setup window through
        /// OnSetupClick.
        /// </summary>
        private void BuildToolboxSetup()
        {
            #region Groups

            this.ToolBar.Items.Add(new StiHorizontalDotSeparator());

            var setupToolboxButton = new StiButton
            {
                Content = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Toolbox16.ToolBox()),
                ToolTip = StiToolTipHelper.Get(StiLocalization.Get("FormDesigner", "SetupToolbox"), PlacementMode.Right)
            };
            setupToolboxButton.Click += OnSetupClick;

            ToolBar.Items.Add(setupToolboxButton);

            #endregion
        }

        /// <summary>
        /// Fills a category button's context menu with one item per component and opens it to the
        /// right of the button. Clicks arm the create tool, and mouse moves can start a drag.
        /// </summary>
        private void RefreshGroupComponents(Button groupButton, List<StiComponent> listComponents)
        {
            // Clearing first stops items from an earlier opening from being repeated.
            groupButton.ContextMenu.Items.Clear();

            foreach (StiComponent comp in listComponents)
            {
                var menuItem = new StiMenuItem
                {
                    Header = comp.ServiceName,
                    Tag = comp,
                    Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Toolbox16.GetByName(comp.GetType().Name))
                };
                menuItem.Click += buttonToolboxClick;
                menuItem.PreviewMouseMove += ButtonMouseMove;

                groupButton.ContextMenu.Items.Add(menuItem);
            }

            // Emptying the menu on close means it is rebuilt from fresh component instances each
            // time it opens. A new Closed handler is attached on every opening, and each one only
            // clears the items.
            groupButton.ContextMenu.Closed += (sender2, e2) =>
            {
                var ctx = (StiContextMenu) sender2;
                ctx.Items.Clear();
            };

            groupButton.ContextMenu.Placement = PlacementMode.Right;
            groupButton.ContextMenu.PlacementTarget = groupButton;
            groupButton.ContextMenu.IsOpen = true;
        }

        protected void AddToolbarToDockSite()
        {
            if (ToolBar != null)
            {
                this.Designer.toolBarTrayLeft.ToolBars.Add(ToolBar);
            }
        }

        /// <summary>
        /// Lists the report bands on a fresh list at each opening. The electronic signature is
        /// added only when AllowSignature is set.
        /// </summary>
        private void GroupBandButton_Opened(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            var listComponents = new List<StiComponent>
            {
                new StiReportTitleBand(),
                new StiReportSummaryBand(),
                new StiPageHeaderBand(),
                new StiPageFooterBand(),
                new StiGroupHeaderBand(),
                new StiGroupFooterBand(),
                new StiHeaderBand(),
                new StiFooterBand(),
                new StiColumnHeaderBand(),
                new StiColumnFooterBand(),
                new StiDataBand(),
                new StiHierarchicalBand(),
                new StiChildBand(),
                new StiEmptyBand(),
                new StiOverlayBand(),
                new StiTableOfContents(),
            };

            if (StiOptions.Services.AllowSignature)
            {
                listComponents.Add(new StiElectronicSignature());
            }

            RefreshGroupComponents(groupBandButton, listComponents);
        }

        /// <summary>
        /// Lists the cross bands, built fresh at each opening.
        /// </summary>
        private void GroupCrossBandButton_Opened(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            var listComponents = new List<StiComponent>
            {
                new StiCrossGroupHeaderBand(),
                new StiCrossGroupFooterBand(),
                new StiCrossDataBand(),
                new StiCrossHeaderBand(),
                new StiCrossFooterBand()
            };

            RefreshGroupComponents(groupCrossBandButton, listComponents);
        }

        /// <summary>
        /// Lists the general report components, built fresh at each opening.
        /// </summary>
        private void GroupComponensButton_Opened(object sender, RoutedEventArgs e)
        {
	        e.Handled = true;

            var listComponents = new List<StiComponent>
            {
                new StiText(),
                new StiRichText(),
                new StiTextInCells(),
                new StiImage(),
                new StiSubReport(),
                new StiPanel(),
                new StiClone(),
                new StiCheckBox(),
                new StiBarCode(),
                new StiZipCode(),
                new StiTable(),
                new StiCrossTab(),
                new StiSparkline(),
                new StiMathFormula(),
                new StiElectronicSignature()
            };
            RefreshGroupComponents(groupComponensButton, listComponents);
        }

        /// <summary>
        /// Opens the barcode menu. Unlike FillChartItems, FillBarCodeItems does not clear the menu
        /// first, so the Closed handler attached here is what keeps items from being repeated.
        /// </summary>
        private void GroupBarCodeButton_Opened(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            FillBarCodeItems((StiContextMenu)this.groupBarCodesButton.ContextMenu);

            #region Process Contexr Menu

            this.groupBarCodesButton.ContextMenu.Closed += (sender2, e2) =>
            {
                var ctx = (StiContextMenu)sender2;
                ctx.Items.Clear();
            };

            groupBarCodesButton.ContextMenu.Placement = PlacementMode.Right;
            groupBarCodesButton.ContextMenu.PlacementTarget = groupBarCodesButton;
            groupBarCodesButton.ContextMenu.IsOpen = true;

            #endregion
        }

        /// <summary>
        /// Created once when first needed and kept, so the shape control inside it is reused
        /// between openings.
        /// </summary>
        private Popup popupPrimitives;

        private void GroupPrimitivesButton_Opened(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            // StaysOpen is false, so a click outside closes the popup. The shape control is given
            // the same click and mouse-move handlers as the other toolbox items.
            if (popupPrimitives == null)
            {
                this.popupPrimitives = new Popup
                {
                    AllowsTransparency = true,
                    StaysOpen = false,
                    Placement = PlacementMode.Right,
                    PlacementTarget = groupPrimitivesButton,
                    Child = new StiDropShadowDecorator
                    {
                        Child = new Border
                        {
                            Background = Brushes.White,
                            BorderThickness = new Thickness(1),
                            BorderBrush = new SolidColorBrush(System.Windows.Media.Color.FromRgb(182, 182, 182)),
                            Child = new StiCloudShapeToolboxControl(this.Designer,
                                groupPrimitivesButton,
                                buttonToolboxClick,
                                ButtonMouseMove,
                                true)
                        }
                    }
                };
            }
            // Clicking the button again closes the popup if it is open.
            popupPrimitives.IsOpen = !popupPrimitives.IsOpen;
        }

        private void GroupChartButton_Opened(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            FillChartItems((StiContextMenu)this.groupChartButton.ContextMenu);

            #region Process Contexr Menu

            this.groupChartButton.ContextMenu.Closed += (sender2, e2) =>
            {
                var ctx = (StiContextMenu)sender2;
                ctx.Items.Clear();
            };

            groupChartButton.ContextMenu.Placement = PlacementMode.Right;
            groupChartButton.ContextMenu.PlacementTarget = groupChartButton;
            groupChartButton.ContextMenu.IsOpen = true;
            #endregion
        }

        /// <summary>
        /// Opens the map selection dialog. Only when the user accepts and a MapID is set does it
        /// arm CreateTool with a new map of that ident. Errors are shown through
        /// StiExceptionProvider.
        /// </summary>
        private void GroupMapButton_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            try
            {
                var dialog = new StiCloudMapCategoryWindow(this.Report)
                {
                    Owner = StiWindowHelper.FindWindow(this.Designer)
                };

                var result = dialog.ShowDialog();
                if ((result == true) && (dialog.MapID != null))
                {
                    ResetTools();
                    this.mouseMove = 0;

                    var map = new StiMap { MapIdent = dialog.MapID };

                    Designer.CreateTool.ComponentForCreating = map;
                    Designer.CurrentTool = Designer.CreateTool;
                    Designer.CreateTool.Action = StiCreateAction.CreateComponent;

                    // The map button, not the routed sender, is passed to InvokeActivated.
                    Designer.CreateTool.InvokeActivated(this.mapButton, e);
                }
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }

        /// <summary>
        /// Opens the gauge menu to the right of its button, filled fresh and emptied again on
        /// close.
        /// </summary>
        private void GroupGaugeButton_Opened(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            CreateGaugeItem((StiContextMenu)this.groupGaugeButton.ContextMenu);

            #region Process Contexr Menu

            this.groupGaugeButton.ContextMenu.Closed += (sender2, e2) =>
            {
                var ctx = (StiContextMenu)sender2;
                ctx.Items.Clear();
            };

            this.groupGaugeButton.ContextMenu.Placement = PlacementMode.Right;
            this.groupGaugeButton.ContextMenu.PlacementTarget = groupGaugeButton;
            this.groupGaugeButton.ContextMenu.IsOpen = true;
            #endregion
        }
        #endregion

        #region Create Items
        /// <summary>
        /// Makes a 24 by 32 category button with its image above an optional right arrow, and a
        /// tooltip placed to the right. isContextMenu decides whether it gets an empty
        /// CloudContextMenu.
        /// </summary>
        private StiButton CreateButton(string imageName, string categoryName, bool isContextMenu, bool showArrow = true)
        {
            var panel = new StackPanel();
            panel.Children.Add(StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Toolbox16.GetByName(imageName)));
            if (showArrow)
            {
                panel.Children.Add(new SmallDropDownRightArrow { Margin = new Thickness(0, 2, 0, 0) });
            }
            
            var btn = new StiButton
            {
                ToolTip = StiToolTipHelper.Get(categoryName, PlacementMode.Right),
                Width = 24,
                MinHeight = 32,
                Height = 32,
                Content = panel,
                ContextMenu = isContextMenu ? new CloudContextMenu() : null
            };

            return btn;
        }

        /// <summary>
        /// Makes a toggle button whose Tag is the component. ClickMode.Press fires Click on mouse
        /// down, so the create tool is armed before any drag; ButtonMouseMove unchecks it again if
        /// a drag follows.
        /// </summary>
        private StiToggleButton CreateComponentToggleButton(StiComponent service)
        {
            var button = new StiToggleButton
            {
                Content = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Toolbox16.GetByName(service.GetType().Name)),
				ClickMode = ClickMode.Press,
                Tag = service
            };
            button.Click += buttonToolboxClick;
            button.PreviewMouseMove += ButtonMouseMove;

            Designer.ToolTipService.SetCloudToolboxToolTip(button, service, null, false);

            return button;
        }

        /// <summary>
        /// Builds a two-level barcode menu. Group items have no click handler. Their subitems each
        /// carry a barcode type service in Tag and create a barcode through ButtonBarCode_Click.
        /// </summary>
        private void FillBarCodeItems(StiContextMenu contextMenu)
        {
			var infos = StiToolboxHelper.GetBarCodesToolboxItems();

            foreach (var mainItem in infos)
            {
                var mnuMainItem = new StiToolboxMenuItemV2()
                {
                    Header = mainItem.LocName,
                    SubHeader = mainItem.LocName,
                    Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.BarCode.GetByName(mainItem.Icon)),
                    MinHeight = 24,
                    MinWidth = 200
                };
                contextMenu.Items.Add(mnuMainItem);

                // A group whose Tag is not a List of barcode types stays empty.
                var barCodeTypes = mainItem.Tag as List<StiBarCodeTypeService>;
                if (barCodeTypes != null)
                {
                    foreach (var barCodeType in barCodeTypes)
                    {
                        var menuItem = new StiToolboxMenuItemV2 
                        { 
                            Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.BarCode.GetByName(barCodeType.GetType().Name)),
                            Header = barCodeType.ServiceName,
                            Tag = barCodeType,
                            MinHeight = 24
                        };
                        menuItem.Click += ButtonBarCode_Click;

                        mnuMainItem.Items.Add(menuItem);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a two-level chart menu whose leaf items hold a series Type in Tag for
        /// OnChartSeriesClick. The menu is cleared first.
        /// </summary>
        private void FillChartItems(StiContextMenu contextMenu)
        {
            contextMenu.Items.Clear();

			var infos = StiToolboxHelper.GetChartToolboxItems();

            foreach (var mainItem in infos)
            {
                var mnuMainItem = new StiToolboxMenuItemV2
                {
                    Header = mainItem.LocName,
                    SubHeader = mainItem.LocName,
                    Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Chart16.GetByName(mainItem.Icon)),
                    MinHeight = 24
                };
                contextMenu.Items.Add(mnuMainItem);

                // Groups with no Infos get no subitems.
                if (mainItem.Infos != null)
                {
                    foreach (var item in mainItem.Infos)
                    {
                        var menuItem = new StiToolboxMenuItemV2
                        {
                            Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Chart16.GetByName(item.Icon)),
                            Header = item.LocName,
                            Tag = item.Tag,
                            MinHeight = 24
                        };
                        menuItem.Click += OnChartSeriesClick;

                        mnuMainItem.Items.Add(menuItem);
                    }
                }
            }
        }

        /// <summary>
        /// Adds one flat menu item per gauge toolbox entry, each carrying the entry's Tag for
        /// OnGaugeClick.
        /// </summary>
        private void CreateGaugeItem(StiContextMenu contextMenu)
        {
			var infos = StiToolboxHelper.GetAllGaugeToolboxItems(true).ToArray();

            foreach (var info in infos)
            {
                var item = new RibbonMainMenuItem
                {
                    Header = info.LocName,
                    Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.GetByName(info.Icon)),
                    MinHeight = 24,
                    Tag = info.Tag
                };

                item.Click += OnGaugeClick;
                contextMenu.Items.Add(item);
            }
        }
        #endregion
    }
}
