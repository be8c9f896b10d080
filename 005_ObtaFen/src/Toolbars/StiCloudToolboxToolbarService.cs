/*
 * Builds and drives the Insert tab of the WPF report designer's ribbon. It makes a row of toggle
 * buttons for the ordinary toolbox components and drop-down groups for bands, cross bands,
 * components, bar codes, shapes, charts, gauges and maps, plus new-page, toolbox-setup and
 * report-setup buttons. Init hooks the designer's build and reset events, and BuildToolbox creates
 * the controls once until the build event clears isInit. Each group fills its menu lazily on first
 * open and then unhooks itself. A click resets all tools and arms the designer's create tool with
 * a component, a held-button mouse move starts a drag-drop instead, and a double click on a main
 * button inserts the component at once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.BarCodes;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Report.Gauge.Helpers;
using Stimulsoft.Report.Maps;
using Stimulsoft.Report.Toolbox;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.Report.Wpf.Designer;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.Chart;
using ObtaFen.Images;
using ObtaFen.Visuals;
using StiCheckBox = Stimulsoft.Report.Components.StiCheckBox;
using DropDownArrow = Stimulsoft.Report.Wpf.ControlsV2.DropDownArrow;

namespace ObtaFen.Toolbars
{
	/// <summary>
	/// Holds the insert ribbon's controls in fields so that the build, localize and reset methods
	/// can all reach them. Designer and loadedCultureName are not declared here and come from the
	/// StiCloudToolbarService base.
	/// </summary>
	public sealed class StiCloudToolboxToolbarService : StiCloudToolbarService
	{
        #region Fields

        /// <summary>
        /// Counts PreviewMouseMove events seen while the left button is held over a toolbox button
        /// or menu item, and one counter is shared by all of them. A drag-drop starts when it
        /// reaches 4. A click, an accepted map pick or a reached threshold sets it back to 0.
        /// </summary>
        private int mouseMove;

        /// <summary>
        /// True once BuildToolbox has created the controls. It stops a second build and makes
        /// Localize do nothing until the controls exist. The designer's building event clears it to
        /// force a rebuild.
        /// </summary>
        private bool isInit;
        /// <summary>
        /// Read from the designer options in Init. When it is false, BuildToolbox creates no
        /// new-page button and newPageToolboxButton stays null.
        /// </summary>
        private bool isShowNewPage;
        /// <summary>
        /// Set by a double click on a main component button. OnButtonToolboxClick then ignores the
        /// Click that WPF raises when the second press is released, instead of arming the create
        /// tool.
        /// </summary>
        private bool skipAfterDoubleClick;

        #endregion

		#region Buttons
		/// <summary>
		/// All group controls stay null until BuildToolbox runs, and the null checks in
		/// LocalizeToolbox and ResetTools rely on that.
		/// </summary>
		private RibbonBigButton newPageToolboxButton = null;
        private RibbonBigButton setupToolboxButton = null;
        private RibbonMenuItem groupBandButton = null;
        private RibbonMenuItem groupCrossBandButton = null;
        private RibbonMenuItem groupComponensButton = null;
        private RibbonMenuItem groupBarCodesButton = null;
        /// <summary>
        /// Created on the first drop-down open of the shapes button, not in BuildToolbox. The
        /// previous instance, if any, is passed to the new control's constructor.
        /// </summary>
        private StiCloudShapeToolboxControl groupPrimitivesControl = null;
	    private StiBigDropDownButtonV2 groupPrimitivesButton;
        private RibbonMainMenuItem groupChartButton = null;
        private RibbonMainMenuItem mapButton = null;
        private RibbonMainMenuItem groupGaugeButton = null;

		#endregion

        public override void Localize()
        {
            // Skips relabelling when the culture has not changed since the last build or relabel,
            // and also before BuildToolbox has created any controls. The culture is recorded
            // before the work, so a repeated call in the same culture returns early.
            if (loadedCultureName == StiLocalization.CultureName || !isInit) return;
            loadedCultureName = StiLocalization.CultureName;

            base.Localize();

            LocalizeToolbox();
        }

        /// <summary>
        /// Must run before BuildToolbox, which reads isShowNewPage and the Designer set here. The
        /// base initialisation runs first, so Designer exists before the events are hooked.
        /// </summary>
        public override void Init(StiDesignerControl designer)
        {
            base.Init(designer);

            // The option is captured once here, so a later change has no effect until Init runs
            // again.
            isShowNewPage = StiOptions.Designer.TabsContextMenu.ShowPageNew;
            // Resetting the toolbox unchecks every button. Building it clears isInit and recreates
            // the controls.
            Designer.ResetingToolbox += new EventHandler(OnResetingToolbox);
            Designer.BuidingToolbox += new EventHandler(OnBuidingToolbox);
        }

        /// <summary>
        /// Sets every group header's text for the current culture. For bands, cross bands,
        /// components, charts and gauges it also empties the submenu back to a Loading placeholder
        /// and re-arms its one-shot SubmenuOpened handler, so the next open rebuilds the entries
        /// with names in the new language. The label is always the TextBlock at index 1 of the
        /// header panel, after the image at index 0, as the Create helpers build it.
        /// </summary>
        internal void LocalizeToolbox()
        {
            if (setupToolboxButton != null)
            {
                Designer.TextToTextBlock(((StackPanel)setupToolboxButton.Content).Children[1] as TextBlock, StiLocalization.Get("FormDesigner", "SetupToolbox"));
                setupToolboxButton.ToolTip = StiLocalization.Get("FormDesigner", "SetupToolbox");
            }

            if (newPageToolboxButton != null)
            {
                Designer.TextToTextBlock(((StackPanel)newPageToolboxButton.Content).Children[1] as TextBlock, StiLocalization.Get("Components", "StiPage"));
                newPageToolboxButton.ToolTip = StiLocalization.Get("Components", "StiPage");
            }

            if (groupBandButton != null)
            {
                ((TextBlock)((StackPanel)groupBandButton.Header).Children[1]).Text = StiLocalization.Get("Report", "Bands");
            }
            groupBandButton.Items.Clear();
            // The placeholder keeps the item non-empty so that it still opens a submenu, which
            // raises SubmenuOpened and triggers the real fill.
            groupBandButton.Items.Add("Loading");
            // Removing before adding keeps exactly one subscription, whether or not the handler
            // already ran and unhooked itself. Removing a handler that is not attached does
            // nothing.
            groupBandButton.SubmenuOpened -= new RoutedEventHandler(OnGroupBandButtonOpened);
            groupBandButton.SubmenuOpened += new RoutedEventHandler(OnGroupBandButtonOpened);

            if (groupCrossBandButton != null)
            {
                ((TextBlock)((StackPanel)groupCrossBandButton.Header).Children[1]).Text = StiLocalization.Get("Report", "CrossBands");
            }
            groupCrossBandButton.Items.Clear();
            groupCrossBandButton.Items.Add("Loading");
            groupCrossBandButton.SubmenuOpened -= new RoutedEventHandler(OnGroupCrossBandButtonOpened);
            groupCrossBandButton.SubmenuOpened += new RoutedEventHandler(OnGroupCrossBandButtonOpened);

            if (groupComponensButton != null)
            {
                ((TextBlock)((StackPanel)groupComponensButton.Header).Children[1]).Text = StiLocalization.Get("Report", "Components");
            }
            groupComponensButton.Items.Clear();
            groupComponensButton.Items.Add("Loading");
            groupComponensButton.SubmenuOpened -= new RoutedEventHandler(OnGroupComponensButtonOpened);
            groupComponensButton.SubmenuOpened += new RoutedEventHandler(OnGroupComponensButtonOpened);

            if (groupBarCodesButton != null)
                ((TextBlock)((StackPanel)groupBarCodesButton.Header).Children[1]).Text = StiLocalization.Get("Components", "StiBarCode");

            if (groupPrimitivesButton != null)
            {
                Designer.TextToTextBlock(((StackPanel)groupPrimitivesButton.Header).Children[1] as TextBlock, StiLocalization.Get("Services", "categoryShapes"));
            }

            if (groupChartButton != null)
            {
                Designer.TextToTextBlock(((StackPanel)groupChartButton.Header).Children[1] as TextBlock, StiLocalization.Get("Components", "StiChart"));
                groupChartButton.Items.Clear();
                groupChartButton.Items.Add("Loading");
                groupChartButton.SubmenuOpened -= new RoutedEventHandler(OnGroupChartButtonOpened);
                groupChartButton.SubmenuOpened += new RoutedEventHandler(OnGroupChartButtonOpened);
            }

            if (mapButton != null)
            {
                Designer.TextToTextBlock(((StackPanel)mapButton.Header).Children[1] as TextBlock, StiLocalization.Get("Components", "StiMap"));
            }

            if (groupGaugeButton != null)
            {
                Designer.TextToTextBlock(((StackPanel)groupGaugeButton.Header).Children[1] as TextBlock, StiLocalization.Get("Components", "StiGauge"));
                groupGaugeButton.Items.Clear();
                groupGaugeButton.Items.Add("Loading");
                groupGaugeButton.SubmenuOpened -= new RoutedEventHandler(OnGroupGaugeButtonOpened);
                groupGaugeButton.SubmenuOpened += new RoutedEventHandler(OnGroupGaugeButtonOpened);
            }

            // The main toggle buttons are relabelled last, from the components stored in their
            // tags.
            LocalizeMainComponents();
        }

        /// <summary>
        /// Walks the insert main panel, skipping its separators. For each toggle button it reads
        /// the component in the button's Tag to set the label from the component's localized name
        /// and the tooltip through the designer's tooltip service. It relies on BuildMainComponents
        /// having filled the panel; on an empty panel it does nothing.
        /// </summary>
        public void LocalizeMainComponents()
        {
            var tooltipService = Designer.ToolTipService;
            foreach (var element in Designer.RibbonMenu.ribbonBarInsertMainPanel.Children)
            {
                var clickableButton = element as RibbonBigToggleButton;
                if (clickableButton == null) continue;

                // The cast expects every toggle button in this panel to have been made by
                // CreateComponentToggleButton with a component tag.
                var component = (StiComponent)clickableButton.Tag;
                var textBlock = ((StackPanel)clickableButton.Content).Children[1] as TextBlock;

                Designer.TextToTextBlock(textBlock, component.LocalizedName);

                tooltipService.SetCloudToolboxToolTip(clickableButton, component);
            }
        }

        /// <summary>
        /// Creates the Insert tab's controls once, wires their lazy-fill handlers, labels them and
        /// adds them to the designer's ribbon panels.
        /// </summary>
        public void BuildToolbox()
        {
            if (isInit) return;
            isInit = true;
            // Recording the culture here makes a following Localize in the same culture return
            // early, because LocalizeToolbox below already applies it.
            loadedCultureName = StiLocalization.CultureName;

            if (isShowNewPage)
            {
                newPageToolboxButton = CreateNewItemToolboxButton("StiPage", NewPageButton_Click);
            }
            setupToolboxButton = CreateSetupToolboxButton();
            groupBandButton = CreateBigMenuItem("Bands");
            // Each group fills its entries only on its first open, and the handler then unhooks
            // itself.
            groupBandButton.SubmenuOpened += new RoutedEventHandler(OnGroupBandButtonOpened);

            groupCrossBandButton = CreateBigMenuItem("CrossBands");
            groupCrossBandButton.SubmenuOpened += new RoutedEventHandler(OnGroupCrossBandButtonOpened);

            groupComponensButton = CreateBigMenuItem("Components");
            // Group visibility is read from the toolbox setup only at build time.
            groupComponensButton.Visibility = StiToolboxSetup.Reports.ShowComponentsCategory ? Visibility.Visible : Visibility.Collapsed;
            groupComponensButton.SubmenuOpened += new RoutedEventHandler(OnGroupComponensButtonOpened);

            groupBarCodesButton = CreateBigMenuItem("StiBarCode");
            groupBarCodesButton.Visibility = StiToolboxSetup.Reports.ShowBarCodesCategory ? Visibility.Visible : Visibility.Collapsed;
            groupBarCodesButton.SubmenuOpened += new RoutedEventHandler(OnGroupBarCodesButtonOpened);

            groupPrimitivesButton = CreateBigDropDownButton("StiShape");
            groupPrimitivesButton.Visibility = StiToolboxSetup.Reports.ShowShapesCategory ? Visibility.Visible : Visibility.Collapsed;
            groupPrimitivesButton.Opened += new RoutedEventHandler(OnGroupPrimitivesButtonOpened);

            groupChartButton = CreateRibbonMainMenuItem("StiChart");
            groupChartButton.Visibility = StiToolboxSetup.Reports.ShowChartCategory ? Visibility.Visible : Visibility.Collapsed;
            groupChartButton.SubmenuOpened += new RoutedEventHandler(OnGroupChartButtonOpened);

            groupGaugeButton = CreateRibbonMainMenuItem("StiGauge");
            groupGaugeButton.Visibility = StiToolboxSetup.Reports.ShowGaugeCategory ? Visibility.Visible : Visibility.Collapsed;
            groupGaugeButton.SubmenuOpened += new RoutedEventHandler(OnGroupGaugeButtonOpened);
            
            // The map group gets no arrow and no placeholder item, so it acts as a plain button:
            // its Click opens the map picker instead of a submenu.
            mapButton = CreateRibbonMainMenuItem("StiMap", false);
            // The tag holds a StiMap, so a drag handled by OnMenuItemMouseMove has a component to
            // start dragging.
            mapButton.Tag = new StiMap();
            mapButton.Visibility = StiToolboxSetup.Reports.ShowMapCategory ? Visibility.Visible : Visibility.Collapsed;
            mapButton.Click += new RoutedEventHandler(GroupMapButton_Click);
            mapButton.PreviewMouseMove += new MouseEventHandler(OnMenuItemMouseMove);

            // The main buttons must exist before LocalizeToolbox runs, because it ends by
            // relabelling them.
            BuildMainComponents();
			LocalizeToolbox();

            if (newPageToolboxButton != null)
            {
                Designer.RibbonMenu.ribbonBarNewItemPanel.Children.Add(newPageToolboxButton);
            }
            // Each group is wrapped in its own RibbonBigMenu, except chart, gauge and map, which
            // share one. The order of the Add calls below is the order on the ribbon, with the
            // shapes drop-down between bar codes and the chart group.
            var menu = new RibbonBigMenu();
            menu.Items.Add(groupBandButton);
            var menu2 = new RibbonBigMenu();
            menu2.Items.Add(groupCrossBandButton);
            var menu3 = new RibbonBigMenu();
            menu3.Items.Add(groupComponensButton);
            var menu4 = new RibbonBigMenu();
            menu4.Items.Add(groupBarCodesButton);
            var menu5 = new RibbonBigMenu();
            menu5.Items.Add(groupChartButton);
            menu5.Items.Add(groupGaugeButton);
            menu5.Items.Add(mapButton);
            Designer.RibbonMenu.ribbonBarInsertGroupsMenu.Children.Add(menu);
			Designer.RibbonMenu.ribbonBarInsertGroupsMenu.Children.Add(menu2);
			Designer.RibbonMenu.ribbonBarInsertGroupsMenu.Children.Add(menu3);
            Designer.RibbonMenu.ribbonBarInsertGroupsMenu.Children.Add(menu4);
            Designer.RibbonMenu.ribbonBarInsertGroupsMenu.Children.Add(groupPrimitivesButton);
            Designer.RibbonMenu.ribbonBarInsertGroupsMenu.Children.Add(menu5);

            Designer.RibbonMenu.ribbonBarOtherGroupsPanel.Children.Add(setupToolboxButton);
        }

        /// <summary>
        /// Builds a big ribbon menu item whose header stacks an image, a label at index 1 (filled
        /// later by LocalizeToolbox) and, optionally, a drop-down arrow. The header panel is not
        /// hit-testable, so mouse input reaches the menu item itself. With showArrow false the item
        /// also gets no Loading placeholder and behaves as a button.
        /// </summary>
        private RibbonMainMenuItem CreateRibbonMainMenuItem(string imageName, bool showArrow = true)
        {
            var headerPanel = new StackPanel
            {
                Height = 70,
                VerticalAlignment = VerticalAlignment.Top,
                Margin = new Thickness(2, 0, 2, 0),
                IsHitTestVisible = false
            };

            var image = StiDesignerWpfImages.Toolbox32.GetByName(imageName).ToDesignerImage();
            image.HorizontalAlignment = HorizontalAlignment.Center;
            image.Margin = new Thickness(0, 2, 0, 0);
            var text = new TextBlock { TextAlignment = TextAlignment.Center };

            headerPanel.Children.Add(image);
            headerPanel.Children.Add(text);

            if (showArrow)
            {
                var arrow = new DropDownArrow { Margin = new Thickness(0, 2, 0, 0) };
                headerPanel.Children.Add(arrow);
            }

            var menuItem = new RibbonMainMenuItem
            {
                Padding = new Thickness(2, 0, 2, 0),
                PlacementMode = PlacementMode.Bottom,
                ShowSubHeader = Visibility.Collapsed,
                Header = headerPanel,
                Height = 67
            };

            if (showArrow)
            {
                menuItem.Items.Add("Loading");
            }
            return menuItem;
        }

        /// <summary>
        /// Uses the same header layout as CreateRibbonMainMenuItem, but always adds an arrow and a
        /// Loading placeholder. When isDropDownItem is true, the header is moved up by 3 units and
        /// gains a 2-unit bottom margin.
        /// </summary>
        private RibbonMenuItem CreateBigMenuItem(string imageName, bool isDropDownItem = false)
        {
            var headerPanel = new StackPanel
            {
                Height = 70,
                VerticalAlignment = VerticalAlignment.Top,
                Margin = new Thickness(2, 0, 2, 0),
                IsHitTestVisible = false
            };

            if (isDropDownItem)
            {
                headerPanel.Margin = new Thickness(2, -3, 2, 2);
            }

            var image = StiDesignerWpfImages.Toolbox32.GetByName(imageName).ToDesignerImage();
            image.HorizontalAlignment = HorizontalAlignment.Center;
            image.Margin = new Thickness(0, 2, 0, 0);
            var text = new TextBlock { TextAlignment = TextAlignment.Center };

            var arrow = new DropDownArrow { Margin = new Thickness(0, 2, 0, 0) };

            headerPanel.Children.Add(image);
            headerPanel.Children.Add(text);
            headerPanel.Children.Add(arrow);

            var menuItem = new RibbonMenuItem
            {
                Header = headerPanel,
                Height = 67
            };

            menuItem.Items.Add("Loading");

            return menuItem;
        }

        /// <summary>
        /// Builds the shapes drop-down button with the same image, label and arrow header. It gets
        /// no items. Its content is set later from the Opened handler, when the shape palette is
        /// created.
        /// </summary>
        private StiBigDropDownButtonV2 CreateBigDropDownButton(string imageName, bool isDropDownItem = false)
        {
            var headerPanel = new StackPanel
            {
                Height = 70,
                VerticalAlignment = VerticalAlignment.Top,
                Margin = new Thickness(2, 0, 2, 0),
                IsHitTestVisible = false
            };

            if (isDropDownItem)
            {
                headerPanel.Margin = new Thickness(2, -3, 2, 2);
            }

            var image = StiDesignerWpfImages.Toolbox32.GetByName(imageName).ToDesignerImage();
            image.HorizontalAlignment = HorizontalAlignment.Center;
            image.Margin = new Thickness(0, 2, 0, 0);
            var text = new TextBlock { TextAlignment = TextAlignment.Center };

            var arrow = new DropDownArrow { Margin = new Thickness(0, 2, 0, 0) };

            headerPanel.Children.Add(image);
            headerPanel.Children.Add(text);
            headerPanel.Children.Add(arrow);

            var dropDownButton = new StiBigDropDownButtonV2
            {
                Header = headerPanel,
                Margin = new Thickness(0, -3, 0, -2),
                Height = 67
            };

            return dropDownButton;
        }

        /// <summary>
        /// Rebuilds the insert main panel from scratch. It first gathers the component services
        /// that qualify for a top-level button, then lays them out grouped by toolbox category,
        /// with a separator after each category that produced buttons.
        /// </summary>
        public void BuildMainComponents()
        {
            Designer.RibbonMenu.ribbonBarInsertGroups.Visibility = Visibility.Visible;
            var ribbonButtonsCollection = Designer.RibbonMenu.ribbonBarInsertMainPanel.Children;

            ribbonButtonsCollection.Clear();

            List<StiComponent> components = new List<StiComponent>();
            StiSettings.Load();
            // Only enabled services are considered. A service qualifies when its first StiToolbox
            // attribute is enabled and the toolbox setup shows it. It must also not be a page,
            // chart, gauge, map, shape, line or rectangle primitive, or an IStiReportControl. Its
            // first GUI-mode attribute must be absent or Gdi, and its first engine attribute
            // absent, EngineV2 or All.
            foreach (StiComponent service in StiOptions.Services.Components.Where(s => s.ServiceEnabled))
            {
                Type type = service.GetType();
                var attribs = (StiToolboxAttribute[])type.GetCustomAttributes(typeof(StiToolboxAttribute), true);

                bool isToolbox = attribs.Length > 0 && attribs[0].Enable;

                if (isToolbox && StiToolboxSetup.Reports.IsComponentVisible(service) &&
                    !(
                    service is StiPage ||
                    service is StiChart ||
                    service is StiGauge ||
                    service is StiMap ||
                    service is StiShape ||
                    service is StiVerticalLinePrimitive ||
                    service is StiHorizontalLinePrimitive ||
                    service is StiRoundedRectanglePrimitive ||
                    service is StiRectanglePrimitive ||
                    service is IStiReportControl
                    ))
                {
                    var gui = type.GetCustomAttributes(typeof(StiGuiModeAttribute), true) as StiGuiModeAttribute[];
                    if (gui.Length == 0 || gui[0].Mode == StiGuiMode.Gdi)
                    {
                        var versionAttrs = type.GetCustomAttributes(typeof(Stimulsoft.Report.Engine.StiEngineAttribute), true) as Stimulsoft.Report.Engine.StiEngineAttribute[];
                        var engineVersion = Stimulsoft.Report.Engine.StiEngineVersion.All;
                        if (versionAttrs != null && versionAttrs.Length > 0)
                        {
                            engineVersion = versionAttrs[0].Version;
                        }

                        if (engineVersion == Stimulsoft.Report.Engine.StiEngineVersion.EngineV2 || engineVersion == Stimulsoft.Report.Engine.StiEngineVersion.All)
                            components.Add(service);
                    }
                }
            }

            // Only these four categories get buttons, in this order. A qualifying component in any
            // other category stays in the list and is never shown.
            var categories = new StiToolboxCategory[] {StiToolboxCategory.Text, StiToolboxCategory.DataAndCharts, StiToolboxCategory.Infographics, StiToolboxCategory.Shapes};
            // Counts the buttons added since the last separator, so a separator is placed only
            // after a category that produced at least one button.
            int statusProperty = 0;
            // Take text components A and B, nothing for data and charts, and infographic C. Pass 0
            // adds A and B, leaving the count at 2. Pass 1 adds a separator and resets the count
            // to 0 but finds nothing. Pass 2 adds C, the count becomes 1, the list is now empty so
            // the loop breaks, and the final check adds a trailing separator, giving A B | C |.
            for (int indexCategory = 0; indexCategory < 4; indexCategory++)
            {
                if (statusProperty > 0)
                {
                    RibbonGroupSeparator separator = new RibbonGroupSeparator()
                    {
                        Margin = new Thickness(2, 0, 4, 0)
                    };
                    ribbonButtonsCollection.Add(separator);
                    statusProperty = 0;
                }

                var category = categories[indexCategory];
                // The index advances only when the current component is kept. A matched component
                // is removed, so the next one slides into the same index. Later categories
                // therefore scan only the unplaced components, and the loop can stop early once
                // the list is empty.
                for (int index = 0; index < components.Count; )
                {
                    StiComponent component = components[index];
                    if (component.ToolboxCategory == category)
                    {
                        var button = CreateComponentToggleButton(component);
                        ribbonButtonsCollection.Add(button);
                        // A click arms the create tool, a mouse move with the button held can
                        // start a drag, and a double click inserts the component straight away.
                        button.Click += new RoutedEventHandler(OnButtonToolboxClick);
                        button.PreviewMouseMove += new MouseEventHandler(OnButtonMouseMove);
                        button.MouseDoubleClick += new MouseButtonEventHandler(Button_MouseDoubleClick);
                        statusProperty++;
                        components.RemoveAt(index);
                    }
                    else
                    {
                        index++;
                    }
                }

                if (components.Count == 0) break;
            }
            if (statusProperty > 0)
            {
                RibbonGroupSeparator separator = new RibbonGroupSeparator()
                {
                    Margin = new Thickness(2, 0, 4, 0)
                };
                ribbonButtonsCollection.Add(separator);
            }
            components.Clear();
            components = null;
        }

        /// <summary>
        /// Returns the designer to a neutral state before a new tool is armed. The select and style
        /// tools are reset and every group and main button is unchecked, so after a click only the
        /// button that the handler re-checks stays checked. The null checks let it run before
        /// BuildToolbox.
        /// </summary>
        public void ResetTools()
        {
            Designer.SelectToolService.Reset();
            Designer.StyleToolService.Reset();

            if (groupBarCodesButton != null)
                groupBarCodesButton.IsChecked = false;

            if (groupPrimitivesButton != null)
                groupPrimitivesButton.IsChecked = false;

            if (groupComponensButton != null)
                groupComponensButton.IsChecked = false;

            if (groupCrossBandButton != null)
                groupCrossBandButton.IsChecked = false;

            if (groupBandButton != null)
                groupBandButton.IsChecked = false;

            if (groupChartButton != null)
                groupChartButton.IsChecked = false;

            if (mapButton != null)
                mapButton.IsChecked = false;

            if (groupGaugeButton != null)
                groupGaugeButton.IsChecked = false;
            
            foreach (var element in Designer.RibbonMenu.ribbonBarInsertMainPanel.Children)
            {
                var button = element as RibbonBigToggleButton;
                if (button != null)
                    button.IsChecked = false;
            }
        }

        /// <summary>
        /// One-shot fill of the bands submenu. It unhooks itself, drops the Loading placeholder and
        /// passes fresh band instances, in this order, to StiCloudListToolboxHelper.FillSmall
        /// together with this service and the designer. Marking the routed event handled keeps it
        /// from reaching handlers on the enclosing menus.
        /// </summary>
        private void OnGroupBandButtonOpened(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            groupBandButton.SubmenuOpened -= new RoutedEventHandler(OnGroupBandButtonOpened);

            groupBandButton.Items.Clear();

            var components = new List<StiComponent>();

            components.Add(new StiReportTitleBand());
            components.Add(new StiReportSummaryBand());
            
            components.Add(new StiPageHeaderBand());
            components.Add(new StiPageFooterBand());

            components.Add(new StiGroupHeaderBand());
            components.Add(new StiGroupFooterBand());
            
            components.Add(new StiHeaderBand());
            components.Add(new StiFooterBand());

            components.Add(new StiColumnHeaderBand());
            components.Add(new StiColumnFooterBand());

            components.Add(new StiDataBand());
            components.Add(new StiHierarchicalBand());
            components.Add(new StiChildBand());
            components.Add(new StiEmptyBand());
            components.Add(new StiOverlayBand());
            components.Add(new StiTableOfContents());

            StiCloudListToolboxHelper.FillSmall(groupBandButton, this, components, Designer, groupBandButton);
        }

        /// <summary>
        /// Same one-shot fill for the cross bands: unhook, clear the placeholder, then pass new
        /// instances to FillSmall in the listed order.
        /// </summary>
        private void OnGroupCrossBandButtonOpened(object sender, RoutedEventArgs e)
        {
            groupCrossBandButton.SubmenuOpened -= new RoutedEventHandler(OnGroupCrossBandButtonOpened);
            groupCrossBandButton.Items.Clear();

            var components = new List<StiComponent>();

            components.Add(new StiCrossGroupHeaderBand());
            components.Add(new StiCrossGroupFooterBand());

            components.Add(new StiCrossDataBand());

            components.Add(new StiCrossHeaderBand());
            components.Add(new StiCrossFooterBand());

            StiCloudListToolboxHelper.FillSmall(groupCrossBandButton, this, components, Designer, groupCrossBandButton);
        }

        /// <summary>
        /// Same one-shot fill for the general components. The electronic signature entry is added
        /// only when the services options allow signatures, and that option is read at the moment
        /// of the first open.
        /// </summary>
        private void OnGroupComponensButtonOpened(object sender, RoutedEventArgs e)
        {
            groupComponensButton.SubmenuOpened -= new RoutedEventHandler(OnGroupComponensButtonOpened);
            groupComponensButton.Items.Clear();

            var components = new List<StiComponent>();

            components.Add(new StiText());
            components.Add(new StiRichText());
            components.Add(new StiTextInCells());
            components.Add(new StiImage());
            components.Add(new StiSubReport());
            components.Add(new StiPanel());
            components.Add(new StiClone());
            components.Add(new StiCheckBox());
            components.Add(new StiBarCode());
            components.Add(new StiZipCode());
            components.Add(new StiTable());
            components.Add(new Stimulsoft.Report.CrossTab.StiCrossTab());
            components.Add(new StiSparkline());
            components.Add(new StiMathFormula());

            if (StiOptions.Services.AllowSignature)
                components.Add(new StiElectronicSignature());

            StiCloudListToolboxHelper.FillSmall(groupComponensButton, this, components, Designer, groupComponensButton);
        }

        /// <summary>
        /// Builds a two-level bar code menu. It adds one item per category returned by the toolbox
        /// helper, and each item holds one entry per bar code type service in that category's tag
        /// list. A category whose tag is not such a list is still added, with no entries. Clicking
        /// an entry builds a StiBarCode of that type.
        /// </summary>
        private void OnGroupBarCodesButtonOpened(object sender, RoutedEventArgs e)
        {
            groupBarCodesButton.SubmenuOpened -= new RoutedEventHandler(OnGroupBarCodesButtonOpened);

            groupBarCodesButton.Items.Clear();

            StiInfographicsToolboxInfo[] infosMenu = StiToolboxHelper.GetBarCodesToolboxItems();
            foreach (StiInfographicsToolboxInfo infoItem in infosMenu)
            {
                var item = new StiMenuItem
                {
                    Icon = StiDesignerWpfImages.BarCode.GetByName(infoItem.Icon).ToDesignerImage(),
                    Header = infoItem.LocName
                };

                var list = infoItem.Tag as List<StiBarCodeTypeService>;
                if (list != null)
                {
                    foreach (var service in list)
                    {
                        var button = CreateBarCodeButton(new StiInfographicsToolboxInfo(service, service.ServiceName, service.GetType().Name));

                        button.Click += new RoutedEventHandler(OnMenuItemBarCodeClick);
                        button.PreviewMouseMove += new MouseEventHandler(OnButtonMouseMove);

                        item.Items.Add(button);
                    }
                }
                groupBarCodesButton.Items.Add(item);
            }
        }

		/// <summary>
		/// Creates the shape palette on the first drop-down open and unhooks itself. The palette
		/// receives this service's click and mouse-move handlers, so its buttons arm the create
		/// tool or start a drag the same way the main buttons do.
		/// </summary>
		private void OnGroupPrimitivesButtonOpened(object sender, RoutedEventArgs e)
        {
            groupPrimitivesButton.Opened -= new RoutedEventHandler(OnGroupPrimitivesButtonOpened);

            groupPrimitivesControl = new StiCloudShapeToolboxControl(Designer, groupPrimitivesControl, new RoutedEventHandler(OnButtonToolboxClick), new MouseEventHandler(OnButtonMouseMove), true);

            groupPrimitivesButton.DropDownContent = groupPrimitivesControl;
        }

        /// <summary>
        /// One-shot fill of the chart submenu, adding FillChart's category items in order.
        /// </summary>
        private void OnGroupChartButtonOpened(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            groupChartButton.SubmenuOpened -= new RoutedEventHandler(OnGroupChartButtonOpened);

            groupChartButton.Items.Clear();

            var listButtons = new List<UIElement>();
            FillChart(ref listButtons);

            foreach (UIElement button in listButtons)
            {
                groupChartButton.Items.Add(button);
            }
        }

        /// <summary>
        /// Opens the map picker as a modal dialog owned by the designer's window. A StiMap with the
        /// chosen id is armed in the create tool only when the dialog returns true with a map id.
        /// Cancelling leaves the current tools untouched.
        /// </summary>
        private void GroupMapButton_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            StiCloudMapCategoryWindow form = new StiCloudMapCategoryWindow(Report)
                                        {
                                            Owner = Stimulsoft.Report.Wpf.StiWindowHelper.FindWindow(Designer)
                                        };
            bool? result = form.ShowDialog();
            if (result == true && form.MapID != null)
            {
                ResetTools();
                mouseMove = 0;
                StiMap map = new StiMap();
                map.MapIdent = form.MapID;
                // This is the same arming order every handler uses: set the component, make the
                // create tool current, choose the create action, then raise its activation.
                Designer.CreateTool.ComponentForCreating = map;
                Designer.CurrentTool = Designer.CreateTool;
                Designer.CreateTool.Action = StiCreateAction.CreateComponent;
                Designer.CreateTool.InvokeActivated(sender, e);
            }
        }

        /// <summary>
        /// One-shot fill of the gauge submenu, with one flat item per gauge entry. Each item is
        /// tagged with its info, so OnButtonToolboxClick or a drag can build the matching gauge.
        /// </summary>
        private void OnGroupGaugeButtonOpened(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            groupGaugeButton.SubmenuOpened -= new RoutedEventHandler(OnGroupGaugeButtonOpened);

            groupGaugeButton.Items.Clear();

            StiInfographicsToolboxInfo[] infosMenu = StiToolboxHelper.GetAllGaugeToolboxItems(true).ToArray();
            foreach (StiInfographicsToolboxInfo infoItem in infosMenu)
            {
                RibbonMainMenuItem backgroundColorMenuItem = new RibbonMainMenuItem
                {
                    Icon = StiDesignerWpfImages.Gauge16.GetByName(infoItem.Icon).ToDesignerImage(),
                    Header = infoItem.LocName,
                    Tag = infoItem,
                    MinHeight = 24
                };
                backgroundColorMenuItem.Click += new RoutedEventHandler(OnButtonToolboxClick);
                backgroundColorMenuItem.PreviewMouseMove += new MouseEventHandler(OnButtonMouseMove);
                groupGaugeButton.Items.Add(backgroundColorMenuItem);
            }
        }

        /// <summary>
        /// Fills the ribbon's report tab (built when the tab is first shown): its report setup group gets the button that
        /// opens the report setup window.
        /// </summary>
        public void BuildReportToolbox()
        {
            reportSetupButton = CreateNewItemToolboxButton("StiReport", (sender, e) => StiCloudActions.MainMenu.InvokeReportSetup(Designer));
            LocalizeReportToolbox();
            Designer.RibbonMenu.ribbonBarReportSetUpPanel.Children.Add(reportSetupButton);
        }

        /// <summary>
        /// Created by BuildReportToolbox. LocalizeReportToolbox does nothing while it is null.
        /// </summary>
        private RibbonBigButton reportSetupButton;

        /// <summary>Relabels the report tab's setup button (after the toolbox setup window).</summary>
        public void LocalizeReportToolbox()
        {
            if (reportSetupButton != null)
                ((TextBlock)((StackPanel)reportSetupButton.Content).Children[1]).Text = StiLocalization.GetCleaned("MainMenu", "menuFileReportSetup");
        }

        /// <summary>
        /// Builds a big push button with the named image from the Toolbox32 set over an empty label
        /// at index 1, which the matching localize method fills in. The caller's handler is
        /// attached to Click. It is used for the new-page and report-setup buttons.
        /// </summary>
        private RibbonBigButton CreateNewItemToolboxButton(string item, RoutedEventHandler click)
        {
            var imageBtn = new StackPanel();
            var newPage = StiDesignerWpfImages.Toolbox32.GetByName(item).ToDesignerImage();
            imageBtn.Margin = new Thickness(2, 0, 2, 1);
            imageBtn.Height = 70;
            imageBtn.IsHitTestVisible = false;
            newPage.HorizontalAlignment = HorizontalAlignment.Center;
            newPage.VerticalAlignment = VerticalAlignment.Top;
            newPage.Margin = new Thickness(0, 2, 0, 0);
            var text = new TextBlock 
            { 
                TextAlignment = TextAlignment.Center,
                FontWeight = FontWeights.Normal
            };
            imageBtn.Children.Add(newPage);
            imageBtn.Children.Add(text);

            var toolButton = new RibbonBigButton
            {
                UseLayoutRounding = true,
                MinWidth = 50,
                Content = imageBtn
            };
            toolButton.Click += click;

            return toolButton;
        }

        /// <summary>
        /// Uses the same layout as CreateNewItemToolboxButton with the Toolbox image, except the
        /// image keeps no top margin. Its Click opens the toolbox setup window.
        /// </summary>
        private RibbonBigButton CreateSetupToolboxButton()
        {
            var imageBtn = new StackPanel();
            var newPage = StiDesignerWpfImages.Toolbox32.GetByName("Toolbox").ToDesignerImage();
            imageBtn.Margin = new Thickness(2, 0, 2, 1);
            imageBtn.Height = 70;
            imageBtn.IsHitTestVisible = false;
            newPage.HorizontalAlignment = HorizontalAlignment.Center;
            newPage.VerticalAlignment = VerticalAlignment.Top;
            var text = new TextBlock
            {
                TextAlignment = TextAlignment.Center,
                FontWeight = FontWeights.Normal
            };
            imageBtn.Children.Add(newPage);
            imageBtn.Children.Add(text);

            var toolButton = new RibbonBigButton
            {
                UseLayoutRounding = true,
                MinWidth = 50,
                Content = imageBtn
            };
            toolButton.Click += new RoutedEventHandler(ToolboxButton_Click);

            return toolButton;
        }

        /// <summary>
        /// Makes a main toggle button whose image is looked up by the component's type name. Its
        /// Tag holds the service component itself, and the click, drag and tooltip code all read
        /// the component back from that Tag. The label stays empty until LocalizeMainComponents
        /// runs.
        /// </summary>
        private RibbonBigToggleButton CreateComponentToggleButton(StiComponent service)
        {
            var imageBtn = new StackPanel();
            var newPage = StiDesignerWpfImages.Toolbox32.GetByName(service.GetType().Name).ToDesignerImage();
            imageBtn.Margin = new Thickness(2, 0, 2, 1);
            imageBtn.Height = 70;
            imageBtn.IsHitTestVisible = false;
            newPage.HorizontalAlignment = HorizontalAlignment.Center;
            newPage.VerticalAlignment = VerticalAlignment.Top;
            var text = new TextBlock
            {
                TextAlignment = TextAlignment.Center,
                FontWeight = FontWeights.Normal
            };
            imageBtn.Children.Add(newPage);
            imageBtn.Children.Add(text);

            var toolButton = new RibbonBigToggleButton
            {
                UseLayoutRounding = true,
                MinWidth = 50,
                Tag = service,
                Content = imageBtn
            };

            return toolButton;
        }

        /// <summary>
        /// The entry's tag is the info's tag, whose type OnMenuItemBarCodeClick instantiates when
        /// the entry is clicked.
        /// </summary>
        private StiMenuItem CreateBarCodeButton(StiInfographicsToolboxInfo info)
        {
            var menuItem = new StiMenuItem
            {
                Icon = StiDesignerWpfImages.BarCode.GetByName(info.Icon).ToDesignerImage(),
                Header = info.LocName,
                Tag = info.Tag
            };

            return menuItem;
        }

        /// <summary>
        /// Builds the chart menu as categories that contain series entries. Each top-level item
        /// carries only a label and a submenu. Only its child items, tagged with their info, get
        /// the click and drag handlers. The list passed in is appended to, not replaced.
        /// </summary>
        private void FillChart(ref List<UIElement> listButtons)
        {
            StiInfographicsToolboxInfo[] infosMenu = StiToolboxHelper.GetChartToolboxItems();

            foreach (StiInfographicsToolboxInfo infoItem in infosMenu)
            {
                RibbonMainMenuItem backgroundColorMenuItem = new RibbonMainMenuItem
                {
                    Icon = StiDesignerWpfImages.Chart16.GetByName(infoItem.Icon).ToDesignerImage(),
                    Header = infoItem.LocName,
                    Tag = infoItem,
                    SubHeader = infoItem.LocName,
                    MinHeight = 24
                };
                listButtons.Add(backgroundColorMenuItem);

                foreach (StiInfographicsToolboxInfo child in infoItem.Infos)
                {
                    var newMenu = new RibbonMainMenuItem
                    {
                        Icon = StiDesignerWpfImages.Chart16.GetByName(child.Icon).ToDesignerImage(),
                        Header = child.LocName,
                        Tag = child,
                        MinHeight = 24
                    };
                    newMenu.Click += new RoutedEventHandler(OnButtonToolboxClick);
                    newMenu.PreviewMouseMove += new MouseEventHandler(OnButtonMouseMove);
                    backgroundColorMenuItem.Items.Add(newMenu);
                }
            }
        }

        /// <summary>
        /// Clearing isInit first is needed, because BuildToolbox returns at once while it is set.
        /// </summary>
        private void OnBuidingToolbox(object sender, EventArgs e)
        {
            isInit = false;
            BuildToolbox();
        }

        private void NewPageButton_Click(object sender, RoutedEventArgs e)
        {
            StiCloudActions.MainMenu.InvokePageNew(Designer);
        }

        /// <summary>
        /// Shows the toolbox setup window modally. On OK, the main component buttons are rebuilt
        /// and relabelled through the designer's toolbox toolbar service, and the designer's
        /// standard toolbar service rebuilds its toolbox. Cancelling changes nothing.
        /// </summary>
        private void ToolboxButton_Click(object sender, RoutedEventArgs e)
        {
			var form = new StiComponentsToolboxWindow(Designer) { Owner = Stimulsoft.Report.Wpf.StiWindowHelper.FindWindow(Designer) };
            var result = form.ShowDialog();
			if (result == true)
            {
                Designer.ToolboxToolbarService.BuildMainComponents();
                Designer.ToolboxToolbarService.LocalizeMainComponents();
                Designer.ToolboxStandardToolbarService.BuildToolbox();
            }
        }

        private void OnResetingToolbox(object sender, EventArgs e)
        {
            ResetTools();
        }

        /// <summary>
        /// Arms the create tool with a new StiBarCode whose BarCodeType is a fresh instance of the
        /// clicked entry's tag type, so each placed bar code gets its own type object. Any
        /// exception raised while doing so is caught and dropped, which leaves the tools only
        /// reset.
        /// </summary>
        private void OnMenuItemBarCodeClick(object sender, RoutedEventArgs e)
        {
            ResetTools();

            try
            {
                var component = sender as StiMenuItem;
                var result = new StiBarCode();
                result.BarCodeType = StiActivator.CreateObject(component.Tag.GetType()) as StiBarCodeTypeService;

                Designer.CreateTool.ComponentForCreating = result;
                Designer.CurrentTool = Designer.CreateTool;
                Designer.CreateTool.Action = StiCreateAction.CreateComponent;
                Designer.CreateTool.InvokeActivated(sender, e);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Inserts the clicked component at once instead of arming a tool. The flag set first makes
        /// OnButtonToolboxClick skip the Click that follows the double click. The select tool is
        /// then made current, and a new component of the button's type is created by its component
        /// designer. It is sized from its default rectangle in the page's unit and snapped to the
        /// grid when the report aligns to grid.
        /// </summary>
        void Button_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            skipAfterDoubleClick = true;

            var button = (RibbonBigToggleButton)sender;
            var component = (StiComponent)button.Tag;

            ResetTools();

            Designer.CreateTool.ComponentForCreating = null;
            Designer.CurrentTool = Designer.SelectToolService;
            Designer.SelectToolService.Action = StiAction.None;
            Designer.SelectToolService.InvokeActivated(button, e);

            StiComponentDesigner cDesigner = StiComponentDesigner.GetComponentDesigner(Designer, component.GetType(), StiGuiMode.Wpf);
            StiComponent newComp = cDesigner.CreateComponent(component.GetType(), RectangleD.Empty);

            var pg = Designer.Report.GetCurrentPage();
            pg.OffsetRectangle = new RectangleD(0, 0, 0, 0);
            var componentRect = pg.Unit.ConvertFromHInches(newComp.DefaultClientRectangle).AlignToGrid(pg.GridSize, Designer.Report.Info.AlignToGrid);

            StiContainer container = pg;
            // Only the exact StiPanel type becomes the target. A subclass of StiPanel, any other
            // selected object or no selection leaves the page as the container.
            if (Designer.SelectedObject != null && Designer.SelectedObject.GetType() == typeof(StiPanel))
                container = Designer.SelectedObject as StiPanel;

            // An undo point is saved before the component is added, so undoing removes the
            // insertion.
            Designer.UndoRedoSave(Stimulsoft.Base.Localization.Loc.GetMain("Create") + " " + newComp.LocalizedName, true);

            StiToolboxDoubleClickHelper.Do(pg, container, newComp, componentRect);

            // The drag and creating flags are raised only around CheckSubreport and cleared right
            // after it.
            Designer.SelectToolService.IsDragDropComponent = true;
            Designer.SelectToolService.IsCreatingComponent = true;

            Designer.SelectToolService.CheckSubreport(newComp);
            Designer.SelectToolService.IsDragDropComponent = false;
            Designer.SelectToolService.IsCreatingComponent = false;

            Designer.AddSelectedToPropertyGrid();
            Designer.PageView.IsDrawSelection = false;
            StiVisualUpdater.Update(Designer, removeReportParts: false);
            Designer.Refresh();

            // When the component may be changed, a second undo point is saved and the component
            // designer's double-click action runs on it.
            if (StiRestrictionsHelper.IsAllowChange(newComp))
            {
                Designer.UndoRedoSave(newComp.LocalizedName, true);
                cDesigner.OnDoubleClick(newComp);
            }
        }

        /// <summary>
        /// Handles clicks from the main toggle buttons, the shape palette and the gauge and chart
        /// menu entries. Tools are reset first, then a clicked toggle is re-checked so it alone
        /// shows as active. A StiAction tag leaves the create tool untouched, a StiComponent tag is
        /// armed as it is, and an infographics info is first turned into a new chart, gauge or map.
        /// </summary>
        internal void OnButtonToolboxClick(object sender, RoutedEventArgs e)
        {
            ResetTools();
            mouseMove = 0;

            // Consumes the Click raised by the second press of a double click, after the
            // double-click handler has already inserted the component.
            if (skipAfterDoubleClick)
            {
                skipAfterDoubleClick = false;
                return;
            }

            var componentControl = sender as ToggleButton;
            if (componentControl != null)
            {
                componentControl.IsChecked = true;

                if (!(componentControl.Tag is StiAction))
                {
                    Designer.CreateTool.ComponentForCreating = componentControl.Tag as StiComponent;
                    Designer.CurrentTool = Designer.CreateTool;
                    Designer.CreateTool.Action = StiCreateAction.CreateComponent;
                    componentControl.IsChecked = true;
                    Designer.CreateTool.InvokeActivated(sender, e);
                }
            }
            else
            {
                var button = (FrameworkElement)sender;
                var buttonTag = button.Tag;

                if (buttonTag is StiInfographicsToolboxInfo)
                {
                    var item = (StiInfographicsToolboxInfo)buttonTag;
                    StiComponent component = null;
                    // For a chart, the tag is a Type: a new chart gets one series of that type,
                    // styled with the chart's colour for it. For a gauge, the tag is either a
                    // StiGaugeType, set up by the V2 helper, or a StiGaugeElemenType, where Linear
                    // gives the default linear gauge and anything else the radial one. For a map,
                    // the tag is the map id string.
                    switch (item.ItemType)
                    {
                        case StiInfographicsItemType.Chart:
                            var chart = new StiChart();
                            component = chart;
                            var series = (StiSeries)StiActivator.CreateObject(item.Tag as Type);
                            chart.Series.Add(series);
                            series.Core.ApplyStyle(chart.Style, chart.Style.Core.GetColorBySeries(series, series.Core.SeriesColors));
                            break;

                        case StiInfographicsItemType.Gauge:
                            var gauge = new StiGauge();
                            component = gauge;
                            if (item.Tag is StiGaugeType)
                            {
                                gauge.Type = (StiGaugeType)item.Tag;
                                StiGaugeV2InitHelper.Init(gauge, (StiGaugeType)item.Tag, true);
                            }
                            else if ((StiGaugeElemenType)item.Tag == StiGaugeElemenType.Linear)
                                StiGaugeHelper.DefaultLinearGauge(gauge, Designer.Report);
                            else
                                StiGaugeHelper.DefaultRadialGauge(gauge, Designer.Report);
                            break;

                        case StiInfographicsItemType.Map:
                            var map = new StiMap();
                            map.MapIdent = (string)item.Tag;
                            component = map;
                            break;
                    }
                    Designer.CreateTool.ComponentForCreating = component;
                    Designer.CurrentTool = Designer.CreateTool;
                    Designer.CreateTool.Action = StiCreateAction.CreateComponent;
                    Designer.CreateTool.InvokeActivated(sender, e);
                }
                else if (!(buttonTag is StiAction))
                {
                    Designer.CreateTool.ComponentForCreating = buttonTag as StiComponent;
                    Designer.CurrentTool = Designer.CreateTool;
                    Designer.CreateTool.Action = StiCreateAction.CreateComponent;
                    Designer.CreateTool.InvokeActivated(sender, e);
                }
            }
        }

        /// <summary>
        /// Starts a toolbox drag-drop once the left button has been held through 4 mouse-move
        /// events while no drag is active. For example, a press followed by moves gives counts 1, 2
        /// and 3, each of which only returns. On the 4th the tools are reset, the drag starts and
        /// the count goes back to 0. A StiComponent tag is dragged as it is, and an infographics
        /// tag is first built into a chart, gauge or map as in OnButtonToolboxClick.
        /// </summary>
        internal void OnButtonMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed && !StiWpfDesignerDragDrop.ActivateDragDrop)
            {
                mouseMove += 1;
                if (mouseMove < 4) return;

                // ResetTools runs before the drag, so no button stays checked while dragging.
                ResetTools();

                var button = sender as ButtonBase;

                if (button != null)
                {
                    if (button.Tag is StiComponent)
                    {
                        var component = (StiComponent)button.Tag;

                        // The toolbox drag flag is true only for the duration of the StartDragDrop
                        // call, and the data-band drag mode is switched off for a component drag.
                        Designer.SelectToolService.IsDragDropFromToolBox = true;
                        StiWpfDesignerDragDrop.DragDropDataBand = false;
                        StiWpfDesignerDragDrop.StartDragDrop(Designer, component, Designer.ribbonTabControl, StiGuiMode.Wpf);
                        Designer.SelectToolService.IsDragDropFromToolBox = false;
                    }
                    else if (button.Tag is StiInfographicsToolboxInfo)
                    {
                        StiComponent component = null;
                        var info = (StiInfographicsToolboxInfo)button.Tag;
                        if (info.ItemType == StiInfographicsItemType.Chart)
                        {
                            var chart = new StiChart();
                            var series = (StiSeries)StiActivator.CreateObject(info.Tag as Type);
                            chart.Series.Add(series);
                            series.Core.ApplyStyle(chart.Style, chart.Style.Core.GetColorBySeries(series, series.Core.SeriesColors));
                            component = chart;
                        }
                        else if (info.ItemType == StiInfographicsItemType.Gauge)
                        {
                            var gauge = new StiGauge();
                            if (info.Tag is StiGaugeType)
                            {
                                gauge.Type = (StiGaugeType)info.Tag;
                                StiGaugeV2InitHelper.Init(gauge, (StiGaugeType)info.Tag, true);
                            }
                            else if ((StiGaugeElemenType)info.Tag == StiGaugeElemenType.Linear)
                                StiGaugeHelper.DefaultLinearGauge(gauge, Designer.Report);
                            else
                                StiGaugeHelper.DefaultRadialGauge(gauge, Designer.Report);
                            component = gauge;
                        }
                        else if (info.ItemType == StiInfographicsItemType.Map)
                        {
                            var map = new StiMap();
                            map.MapIdent = (string)info.Tag;
                            component = map;
                        }

                        // An item type other than chart, gauge or map builds nothing, so no drag
                        // starts.
                        if (component != null)
                        {
                            Designer.SelectToolService.IsDragDropFromToolBox = true;
                            StiWpfDesignerDragDrop.DragDropDataBand = false;
                            StiWpfDesignerDragDrop.StartDragDrop(Designer, component, Designer.ribbonTabControl, StiGuiMode.Wpf);
                            Designer.SelectToolService.IsDragDropFromToolBox = false;
                        }
                    }
                }
                // The counter resets after every threshold hit, even when the sender or its tag
                // produced no drag.
                mouseMove = 0;
            }
        }

        /// <summary>
        /// Uses the same 4-event drag threshold and the same component building as
        /// OnButtonMouseMove, but for senders that are StiMenuItem rather than ButtonBase. It
        /// shares the mouseMove counter with that handler, so moves over both kinds of item add to
        /// one count.
        /// </summary>
        internal void OnMenuItemMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed && !StiWpfDesignerDragDrop.ActivateDragDrop)
            {
                mouseMove += 1;
                if (mouseMove < 4) return;

                ResetTools();

                var button = sender as StiMenuItem;

                if (button != null)
                {
                    if (button.Tag is StiComponent)
                    {
                        var component = (StiComponent)button.Tag;

                        Designer.SelectToolService.IsDragDropFromToolBox = true;
                        StiWpfDesignerDragDrop.DragDropDataBand = false;
                        StiWpfDesignerDragDrop.StartDragDrop(Designer, component, Designer.ribbonTabControl, StiGuiMode.Wpf);
                        Designer.SelectToolService.IsDragDropFromToolBox = false;
                    }
                    else if (button.Tag is StiInfographicsToolboxInfo)
                    {
                        StiComponent component = null;
                        var info = (StiInfographicsToolboxInfo)button.Tag;
                        if (info.ItemType == StiInfographicsItemType.Chart)
                        {
                            var chart = new StiChart();
                            var series = (StiSeries)StiActivator.CreateObject(info.Tag as Type);
                            chart.Series.Add(series);
                            series.Core.ApplyStyle(chart.Style, chart.Style.Core.GetColorBySeries(series, series.Core.SeriesColors));
                            component = chart;
                        }
                        else if (info.ItemType == StiInfographicsItemType.Gauge)
                        {
                            var gauge = new StiGauge();
                            if (info.Tag is StiGaugeType)
                            {
                                gauge.Type = (StiGaugeType)info.Tag;
                                StiGaugeV2InitHelper.Init(gauge, (StiGaugeType)info.Tag, true);
                            }
                            else if ((StiGaugeElemenType)info.Tag == StiGaugeElemenType.Linear)
                                StiGaugeHelper.DefaultLinearGauge(gauge, Designer.Report);
                            else
                                StiGaugeHelper.DefaultRadialGauge(gauge, Designer.Report);
                            component = gauge;
                        }
                        else if (info.ItemType == StiInfographicsItemType.Map)
                        {
                            var map = new StiMap();
                            map.MapIdent = (string)info.Tag;
                            component = map;
                        }

                        if (component != null)
                        {
                            Designer.SelectToolService.IsDragDropFromToolBox = true;
                            StiWpfDesignerDragDrop.DragDropDataBand = false;
                            StiWpfDesignerDragDrop.StartDragDrop(Designer, component, Designer.ribbonTabControl, StiGuiMode.Wpf);
                            Designer.SelectToolService.IsDragDropFromToolBox = false;
                        }
                    }
                }
                mouseMove = 0;
            }
        }
    }
}
