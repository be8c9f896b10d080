/*
 * Builds, wires and shows or hides the small row of action buttons hosted by a dashboard element's
 * holder control. CreateActionButtons makes each button, stores it on the holder and adds it to
 * StackPanelActions in a fixed order; a creator returns null when global viewer options, the
 * element's layout interaction or the element's own capabilities rule that button out.
 * AttachEvents then hooks click and submenu handlers, skipping any button left null, so it must
 * run after CreateActionButtons. Every top-level button except the view-state buttons starts
 * Collapsed, and RefreshButtonsVisibility decides what shows from mouse-over, full-screen mode,
 * the holder's IsDrillSelectionActivated flag and the element's filters. The filter multi-option
 * toggle is kept in StiSettings per element key rather than on any control.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Dashboard.Components.Table;
using Stimulsoft.Dashboard.Interactions;
using Stimulsoft.Dashboard.Viewer.Wpf.Controls.Chart;
using Stimulsoft.Dashboard.Viewer.Wpf.Elements;
using Stimulsoft.Dashboard.Viewer.Wpf.Elements.Chart;
using Stimulsoft.Dashboard.Viewer.Wpf.Elements.Table;
using Stimulsoft.Dashboard.Viewer.Wpf.Helpers;
using Stimulsoft.Dashboard.Viewer.Wpf.Images;
using Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls;
using Stimulsoft.Dashboard.Drawing.Helpers;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Helpers;
using Stimulsoft.Report.Dashboard.Styles;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Controls.Helpers
{
    /// <summary>
    /// Holds no fields; every method works only on the holder, viewer and element passed in.
    /// </summary>
    internal static class StiWpfActionButtonsHelper
    {
        /// <summary>
        /// Each button is shown only while isMouseOver is true, so passing false collapses the
        /// whole row. Drill-selection mode splits the buttons into two groups: most are hidden
        /// while it is on, Cancel and DrillDownSelected appear only while it is on, and ViewData
        /// and the view-state buttons ignore it. Example: mouse over, not full screen, no drill
        /// selection, element with one user filter gives OpenFullScreen, RemoveFilter,
        /// FilterMultiOption, Save and ViewData visible, and CloseFullScreen collapsed.
        /// </summary>
        internal static void RefreshButtonsVisibility(StiWpfDashboardViewerControl viewer,
            StiWpfHolderElementControl actionButtons, IStiElement element, bool isMouseOver)
        {
            // Buttons that a creator left null are skipped one by one below.
            if (actionButtons == null) return;

            var renderHoverButtons = isMouseOver;
            var isDrillSelection = actionButtons.IsDrillSelectionActivated;

            // Open and close full screen are mutually exclusive through viewer.IsFullScreenMode,
            // so only one of the pair can be visible.
            if (actionButtons.OpenFullScreenButton != null)
                actionButtons.OpenFullScreenButton.Visibility = renderHoverButtons && !viewer.IsFullScreenMode &&
                                                                !isDrillSelection
                    ? Visibility.Visible
                    : Visibility.Collapsed;

            // RemoveFilter and FilterMultiOption use the same condition and appear together only
            // when the element has at least one user filter.
            if (actionButtons.RemoveFilterButton != null)
                actionButtons.RemoveFilterButton.Visibility = renderHoverButtons && IsFilterPresent(element) &&
                                                              !isDrillSelection
                    ? Visibility.Visible
                    : Visibility.Collapsed;

            if (actionButtons.FilterMultiOptionButton != null)
                actionButtons.FilterMultiOptionButton.Visibility = renderHoverButtons && IsFilterPresent(element) &&
                                                                   !isDrillSelection
                    ? Visibility.Visible
                    : Visibility.Collapsed;

            if (actionButtons.CloseFullScreenButton != null)
                actionButtons.CloseFullScreenButton.Visibility = renderHoverButtons && viewer.IsFullScreenMode &&
                                                                 !isDrillSelection
                    ? Visibility.Visible
                    : Visibility.Collapsed;

            if (actionButtons.SaveButton != null)
                actionButtons.SaveButton.Visibility = renderHoverButtons && !isDrillSelection
                    ? Visibility.Visible
                    : Visibility.Collapsed;

            // Unlike the other buttons, ViewData stays visible during drill selection.
            if (actionButtons.ViewDataButton != null)
                actionButtons.ViewDataButton.Visibility = renderHoverButtons ? Visibility.Visible : Visibility.Collapsed;

            // The drill buttons and Sort also need a non-null viewer, and each asks
            // StiDrillDownHelper whether the action applies to the element right now.
            if (actionButtons.DrillUpButton != null)
                actionButtons.DrillUpButton.Visibility =
                    viewer != null && renderHoverButtons && StiDrillDownHelper.IsDrillUpAvailable(element) &&
                    !isDrillSelection
                        ? Visibility.Visible
                        : Visibility.Collapsed;

            if (actionButtons.DrillDownButton != null)
                actionButtons.DrillDownButton.Visibility =
                    viewer != null && renderHoverButtons && StiDrillDownHelper.IsDrillDownAvailable(element) &&
                    !isDrillSelection
                        ? Visibility.Visible
                        : Visibility.Collapsed;

            // Cancel and DrillDownSelected share the same condition, so both appear together while
            // a drill selection is in progress.
            if (actionButtons.DrillDownCancelButton != null)
                actionButtons.DrillDownCancelButton.Visibility =
                    viewer != null && renderHoverButtons && StiDrillDownHelper.IsDrillAvailable(element) &&
                    isDrillSelection
                        ? Visibility.Visible
                        : Visibility.Collapsed;

            if (actionButtons.DrillDownSelectedButton != null)
                actionButtons.DrillDownSelectedButton.Visibility =
                    viewer != null && renderHoverButtons && StiDrillDownHelper.IsDrillAvailable(element) &&
                    isDrillSelection
                        ? Visibility.Visible
                        : Visibility.Collapsed;

            if (actionButtons.SortButton != null)
                actionButtons.SortButton.Visibility = viewer != null &&
                                                      renderHoverButtons
                                                      && !isDrillSelection
                                                      && StiSortMenuHelper.IsAllowUserSorting(element)
                    ? Visibility.Visible
                    : Visibility.Collapsed;

            // The column menu also requires the element to be the concrete StiTableElement type,
            // not just one that allows column selection.
            if (actionButtons.SelectColumnsMenu != null)
            {
                var table = element as StiTableElement;

                actionButtons.SelectColumnsMenu.Visibility =
                    viewer != null && renderHoverButtons
                                   && StiColumnSelectionMenuHelper.IsAllowUserColumnsSelection(element)
                                   && table != null
                        ? Visibility.Visible
                        : Visibility.Collapsed;
            }

            // All view-state buttons are shown or hidden together.
            if (actionButtons.ViewStateButtons != null)
            {
                foreach (var viewStateBtn in actionButtons.ViewStateButtons)
                {
                    viewStateBtn.Visibility = viewer != null &&
                                              renderHoverButtons
                        ? Visibility.Visible
                        : Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Returns null when the global ShowSaveButton option is off (an unset option counts as on)
        /// or no export format is enabled; data export only counts for table elements. Example:
        /// only ShowData enabled and a chart element gives null, while the same setting with a
        /// table element gives a menu.
        /// </summary>
        private static StiDbsMenu CreateSaveButton(StiWpfHolderElementControl actionButtons, IStiElement element)
        {
            var showSaveButton = StiOptions.Viewer.Windows.ShowSaveButton.GetValueOrDefault(true) &&
                                 (StiOptions.Viewer.Windows.Exports.ShowImage ||
                                  StiOptions.Viewer.Windows.Exports.ShowPdf ||
                                  StiOptions.Viewer.Windows.Exports.ShowExcel ||
                                  (StiOptions.Viewer.Windows.Exports.ShowData && element is IStiTableElement));

            if (!showSaveButton) return null;

            // An element without a layout interaction yields null here and is not restricted by
            // it.
            var interaction = (element as IStiElementInteraction)?.DashboardInteraction as IStiInteractionLayout;

            if (interaction != null && !interaction.ShowSaveButton) return null;

            // The menu starts empty; CreateActionButtons adds MenuItemButton to it, and Tag keeps
            // the holder.
            return new StiDbsMenu
            {
                Visibility = Visibility.Collapsed,
                Width = 22,
                Height = 22,
                Tag = actionButtons
            };
        }

        /// <summary>
        /// Outer menu for column selection; returns null when the element does not allow it, which
        /// also keeps the menu out of the panel.
        /// </summary>
        private static StiDbsMenu CreateSelectColumnsMenu(StiWpfHolderElementControl actionButtons,
            IStiElement element)
        {
            if (!StiColumnSelectionMenuHelper.IsAllowUserColumnsSelection(element)) return null;

            return new StiDbsMenu
            {
                Margin = new Thickness(0, 0, 4, 0),
                Visibility = Visibility.Collapsed,
                Width = 22,
                Height = 22,
                Tag = actionButtons
            };
        }

        /// <summary>
        /// Built for every element, even when CreateSaveButton returns null; it only reaches the
        /// screen once nested inside SaveButton.
        /// </summary>
        private static StiActionMenuItem CreateMenuItemButton(StiWpfHolderElementControl actionButtons,
            IStiElement element)
        {
            var menuItem = new StiActionMenuItem
            {
                Tag = actionButtons,
                Header = StiControlsWpfImages.ToImage(StiWpfDashboardViewerImages.Actions.Save(StiDashboardStyleHelper.IsDarkStyle(element))),
                ToolTip = StiDbsTooltopCreator.Get(Loc.Get("Buttons", "Save"), element)
            };

            // The single placeholder child gives the item a submenu, so SubmenuOpened can fire;
            // the real export items are built in that handler.
            menuItem.Items.Add(new StiDbsMenuItem());

            return menuItem;
        }

        /// <summary>
        /// Inner sort menu item; returns null under the same check CreateSortButton uses.
        /// </summary>
        private static StiActionMenuItem CreateSortMenuItemButton(StiWpfHolderElementControl actionButtons,
            IStiElement element)
        {
            if (!StiSortMenuHelper.IsAllowUserSorting(element)) return null;

            var menuItem = new StiActionMenuItem
            {
                Tag = actionButtons,
                Header = StiControlsWpfImages.ToImage(StiWpfDashboardViewerImages.Actions.Sort(StiDashboardStyleHelper.IsDarkStyle(element))),
                ToolTip = StiDbsTooltopCreator.Get(Loc.GetMain("Sort"), element)
            };

            // Placeholder child so the item acts as a submenu header; StiWpfSortMenu fills the
            // real items when it opens.
            menuItem.Items.Add(new StiDbsMenuItem());

            return menuItem;
        }

        /// <summary>
        /// Returns null when the element's layout interaction turns full screen off;
        /// AttachFullScreenButtonEvents later replaces Tag with the control passed to AttachEvents.
        /// </summary>
        private static StiActionButton CreateOpenFullScreenButton(StiWpfHolderElementControl actionButtons,
            IStiElement element)
        {
            var interaction = (element as IStiElementInteraction)?.DashboardInteraction as IStiInteractionLayout;

            if (interaction != null && !interaction.ShowFullScreenButton) return null;

            return new StiActionButton
            {
                Visibility = Visibility.Collapsed,
                Tag = actionButtons,
                Margin = new Thickness(0, 0, 4, 0),
                Width = 22,
                Height = 22,
                Content = StiControlsWpfImages.ToImage(StiWpfDashboardViewerImages.Actions.FullScreen(StiDashboardStyleHelper.IsDarkStyle(element))),
                ToolTip = StiDbsTooltopCreator.Get(Loc.Get("FormViewer", "FullScreen"), element)
            };
        }

        /// <summary>
        /// Returns null only when the layout interaction hides the view-data button; otherwise
        /// every element gets one.
        /// </summary>
        private static StiActionButton CreateViewDataButton(StiWpfHolderElementControl actionButtons,
            IStiElement element)
        {
            var interaction = (element as IStiElementInteraction)?.DashboardInteraction as IStiInteractionLayout;

            if (interaction != null && !interaction.ShowViewDataButton) return null;

            return new StiActionButton
            {
                Visibility = Visibility.Collapsed,
                Tag = actionButtons,
                Margin = new Thickness(0, 0, 4, 0),
                Width = 22,
                Height = 22,
                Content = StiControlsWpfImages.ToImage(StiWpfDashboardViewerImages.Actions.ViewData(StiDashboardStyleHelper.IsDarkStyle(element))),
                ToolTip = StiDbsTooltopCreator.Get(Loc.Get("FormTitles", "ViewDataForm"), element)
            };
        }

        /// <summary>
        /// Always created; whether drill up applies is checked only at refresh time through
        /// StiDrillDownHelper. The click wiring later replaces Tag with the element.
        /// </summary>
        private static StiActionButton CreateDrillUpButton(StiWpfHolderElementControl actionButtons, IStiElement element)
        {
            return new StiActionButton
            {
                Visibility = Visibility.Collapsed,
                Tag = actionButtons,
                Margin = new Thickness(0, 0, 4, 0),
                Width = 22,
                Height = 22,
                Content = StiControlsWpfImages.ToImage(StiWpfDashboardViewerImages.Actions.DrillUp(StiDashboardStyleHelper.IsDarkStyle(element))),
                ToolTip = StiDbsTooltopCreator.Get(Loc.GetCleaned("Dashboard", "DrillUp"), element)
            };
        }

        /// <summary>
        /// Always created; a click only enters drill-selection mode, and the actual drill happens
        /// through DrillDownSelected.
        /// </summary>
        private static StiActionButton CreateDrillDownButton(StiWpfHolderElementControl actionButtons, IStiElement element)
        {
            return new StiActionButton
            {
                Visibility = Visibility.Collapsed,
                Tag = actionButtons,
                Margin = new Thickness(0, 0, 4, 0),
                Width = 22,
                Height = 22,
                Content = StiControlsWpfImages.ToImage(StiWpfDashboardViewerImages.Actions.DrillDown(StiDashboardStyleHelper.IsDarkStyle(element))),
                ToolTip = StiDbsTooltopCreator.Get(Loc.GetCleaned("Dashboard", "DrillDown"), element)
            };
        }

        /// <summary>
        /// A NaN Width makes the button size to its text, with Padding giving side room, unlike the
        /// fixed 22-pixel icon buttons.
        /// </summary>
        private static StiActionButton CreateDrillDownCancelButton(StiWpfHolderElementControl actionButtons,
            IStiElement element)
        {
            return new StiActionButton
            {
                Visibility = Visibility.Collapsed,
                Tag = actionButtons,
                Margin = new Thickness(0, 0, 4, 0),
                Padding = new Thickness(4, 0, 4, 0),
                Width = double.NaN,
                Height = 22,
                Content = Loc.GetCleaned("Buttons", "Cancel"),
                ToolTip = StiDbsTooltopCreator.Get(Loc.GetCleaned("Buttons", "Cancel"), element)
            };
        }

        /// <summary>
        /// Text button that confirms the drill selection; it is sized to its text like Cancel.
        /// </summary>
        private static StiActionButton CreateDrillDownSelectedButton(StiWpfHolderElementControl actionButtons,
            IStiElement element)
        {
            return new StiActionButton
            {
                Visibility = Visibility.Collapsed,
                Tag = actionButtons,
                Margin = new Thickness(0, 0, 4, 0),
                Padding = new Thickness(4, 0, 4, 0),
                Width = double.NaN,
                Height = 22,
                Content = Loc.GetCleaned("Dashboard", "DrillDownSelected"),
                ToolTip = StiDbsTooltopCreator.Get(Loc.GetCleaned("Dashboard", "DrillDownSelected"), element)
            };
        }

        /// <summary>
        /// The localized caption has '&amp;' characters stripped before it is used as the tooltip.
        /// </summary>
        private static StiActionButton CreateRemoveFilterButton(StiWpfHolderElementControl actionButtons,
            IStiElement element)
        {
            return new StiActionButton
            {
                Visibility = Visibility.Collapsed,
                Tag = actionButtons,
                Margin = new Thickness(0, 0, 4, 0),
                Width = 22,
                Height = 22,
                Content = StiControlsWpfImages.ToImage(StiWpfDashboardViewerImages.Actions.RemoveFilter(StiDashboardStyleHelper.IsDarkStyle(element))),
                ToolTip = StiDbsTooltopCreator.Get(Loc.Get("Chart", "RemoveFilter").Replace("&", ""), element)
            };
        }

        /// <summary>
        /// Outer sort menu; CreateActionButtons nests SortMenuItemButton inside it when both exist.
        /// </summary>
        private static StiDbsMenu CreateSortButton(StiWpfHolderElementControl actionButtons, IStiElement element)
        {
            if (!StiSortMenuHelper.IsAllowUserSorting(element)) return null;

            return new StiDbsMenu
            {
                Visibility = Visibility.Collapsed,
                Margin = new Thickness(0, 0, 4, 0),
                Width = 22,
                Height = 22,
                Tag = actionButtons
            };
        }

        /// <summary>
        /// Never returns null: the list is empty unless the element allows changing view states and
        /// has more than one state. It creates one button per state in list order. Example: three
        /// states give three buttons, and index 2, the last, gets a right margin of 8 instead of 4
        /// to set the group apart from the next buttons.
        /// </summary>
        public static List<StiActionButton> CreateViewStateButtons(StiWpfHolderElementControl actionButtons, IStiElement element)
        {
            var res = new List<StiActionButton>();

            var elem = element as IStiUserViewStates;

            if (StiUserViewStatesMenuHelper.IsAllowUserViewStatesChanging(element))
            {
                if (elem?.UserViewStates != null && elem.UserViewStates.Count > 1)
                {
                    var items = elem.UserViewStates;

                    for (var index = 0; index < items.Count; index++)
                    {
                        var state = items[index];
                        var button = CreateViewStateButton(actionButtons, element, index);
                        // Tag is overwritten with the state and the holder moves to Tag1; the
                        // click handler in AttachViewStateButtonEvents reads both from these
                        // slots.
                        button.Tag = state;
                        button.Tag1 = actionButtons;
                        if (index == items.Count - 1)
                        {
                            button.Margin = new Thickness(0, 0, 8, 0);
                        }

                        res.Add(button);
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Called only from CreateViewStateButtons with an index inside the list, so the indexer is
        /// not range checked here. Visibility is left at its default rather than Collapsed, unlike
        /// the other buttons.
        /// </summary>
        private static StiActionButton CreateViewStateButton(StiWpfHolderElementControl actionButtons,
            IStiElement element, int index)
        {
            var items = (element as IStiUserViewStates)?.UserViewStates;
            var state = items[index];

            var isDarkStyle = StiDashboardStyleHelper.IsDarkStyle(element);

            var button = new StiActionButton
            {
                Tag = actionButtons,
                Margin = new Thickness(0, 0, 4, 0),
                Width = 22,
                Height = 22,
                Content = StiWpfDashboardViewerImages.Meters.ViewState(state, isDarkStyle),
                ToolTip = StiDbsTooltopCreator.Get(state.Name, element)
            };

            return button;
        }

        /// <summary>
        /// The check state and icon are read from the stored multi-option setting, so the checkbox
        /// starts in step with what InvertFilterMultiOption later toggles.
        /// </summary>
        private static StiActionCheckBox CreateFilterMultiOptionButton(StiWpfHolderElementControl actionButtons,
            IStiElement element)
        {
            return new StiActionCheckBox
            {
                Visibility = Visibility.Collapsed,
                Margin = new Thickness(0, 0, 4, 0),
                Tag = actionButtons,
                Width = 22,
                Height = 22,
                IsChecked = GetFilterMultiOption(element),
                Content = GetFilterMultiOptionImage(element),
                ToolTip = StiDbsTooltopCreator.Get(Loc.Get("PropertyMain", "FilterMode"), element)
            };
        }

        /// <summary>
        /// Returns null under the same layout check as the open button. Its content is an icon
        /// followed by the localized "Close" text, and it is sized to that content.
        /// </summary>
        private static StiActionButton CreateCloseFullScreenButton(StiWpfHolderElementControl actionButtons,
            IStiElement element)
        {
            var interaction = (element as IStiElementInteraction)?.DashboardInteraction as IStiInteractionLayout;

            if (interaction != null && !interaction.ShowFullScreenButton) return null;

            var text = new TextBlock
            {
                VerticalAlignment = VerticalAlignment.Center,
                Margin = new Thickness(6, 0, 0, 0),
                Text = Loc.Get("Buttons", "Close")
            };

            // With hit testing off, the icon and text inside the panel take no mouse input of
            // their own.
            var stackPanel = new StackPanel
            {
                IsHitTestVisible = false,
                Margin = new Thickness(4, 0, 4, 0),
                Orientation = Orientation.Horizontal,
            };

            stackPanel.Children.Add(StiControlsWpfImages.ToImage(StiWpfDashboardViewerImages.Actions.CloseFullScreen(StiDashboardStyleHelper.IsDarkStyle(element))));
            stackPanel.Children.Add(text);

            var button = new StiActionButton
            {
                Visibility = Visibility.Collapsed,
                Width = double.NaN,
                Height = 22,
                Margin = new Thickness(0, 0, 4, 0),
                Tag = actionButtons,
                Content = stackPanel,
                ToolTip = StiDbsTooltopCreator.Get(Loc.Get("FormViewer", "Close"), element)
            };

            return button;
        }

        /// <summary>
        /// Inner column-selection item; nested into SelectColumnsMenu only when both were created.
        /// </summary>
        private static StiActionMenuItem CreateSelectColumnsButton(StiWpfHolderElementControl actionButtons,
            IStiElement element)
        {
            if (!StiColumnSelectionMenuHelper.IsAllowUserColumnsSelection(element)) return null;

            var button = new StiActionMenuItem
            {
                Tag = actionButtons,
                Margin = new Thickness(0, 0, 4, 0),
                Width = 22,
                Height = 22,
                Header = StiControlsWpfImages.ToImage(StiWpfDashboardViewerImages.Actions.ColumnSelection(StiDashboardStyleHelper.IsDarkStyle(element))),
                ToolTip = StiDbsTooltopCreator.Get(Loc.Get("Wizards", "SelectColumns"), element)
            };

            // Placeholder child so SubmenuOpened fires; StiWpfColumnSelectionMenu builds the real
            // items there.
            button.Items.Add(new StiDbsMenuItem());

            return button;
        }

        /// <summary>
        /// Builds every button, stores it on the holder and fills StackPanelActions. A second call
        /// makes new button objects, so AttachEvents must be run again for their handlers. The
        /// order of the Children.Add calls below sets the order in which the buttons appear.
        /// </summary>
        internal static void CreateActionButtons(StiWpfHolderElementControl actionButtons, IStiElement element)
        {
            actionButtons.SortButton = CreateSortButton(actionButtons, element);

            actionButtons.SortMenuItemButton = CreateSortMenuItemButton(actionButtons, element);

            // The sort item is nested only when the outer sort menu exists; both come from the
            // same sorting check.
            if (actionButtons.SortButton != null)
                actionButtons.SortButton.Items.Add(actionButtons.SortMenuItemButton);

            actionButtons.SelectColumnsMenu = CreateSelectColumnsMenu(actionButtons, element);
            actionButtons.SelectColumnsButton = CreateSelectColumnsButton(actionButtons, element);
            actionButtons.ViewStateButtons = CreateViewStateButtons(actionButtons, element);
            actionButtons.FilterMultiOptionButton = CreateFilterMultiOptionButton(actionButtons, element);
            actionButtons.RemoveFilterButton = CreateRemoveFilterButton(actionButtons, element);
            actionButtons.CloseFullScreenButton = CreateCloseFullScreenButton(actionButtons, element);
            actionButtons.OpenFullScreenButton = CreateOpenFullScreenButton(actionButtons, element);
            actionButtons.DrillUpButton = CreateDrillUpButton(actionButtons, element);
            actionButtons.DrillDownButton = CreateDrillDownButton(actionButtons, element);
            actionButtons.DrillDownCancelButton = CreateDrillDownCancelButton(actionButtons, element);
            actionButtons.DrillDownSelectedButton = CreateDrillDownSelectedButton(actionButtons, element);
            actionButtons.SaveButton = CreateSaveButton(actionButtons, element);
            actionButtons.MenuItemButton = CreateMenuItemButton(actionButtons, element);
            actionButtons.ViewDataButton = CreateViewDataButton(actionButtons, element);

            // MenuItemButton is always built, but it is reachable only when SaveButton exists.
            if (actionButtons.SaveButton != null)
                actionButtons.SaveButton.Items.Add(actionButtons.MenuItemButton);

            // Clearing first stops a rebuild from leaving the old buttons in the panel next to the
            // new ones.
            actionButtons.StackPanelActions.Children.Clear();

            if (actionButtons.ViewStateButtons != null)
            {
                foreach (var viewStateButton in actionButtons.ViewStateButtons)
                {
                    actionButtons.StackPanelActions.Children.Add(viewStateButton);
                }
            }

            // Column selection is added only when both the outer menu and its inner item exist;
            // the item is nested after the menu joins the panel.
            if (actionButtons.SelectColumnsMenu != null &&
                actionButtons.SelectColumnsButton != null)
            {
                actionButtons.StackPanelActions.Children.Add(actionButtons.SelectColumnsMenu);
                actionButtons.SelectColumnsMenu.Items.Add(actionButtons.SelectColumnsButton);
            }

            if (actionButtons.SortButton != null)
                actionButtons.StackPanelActions.Children.Add(actionButtons.SortButton);

            if (actionButtons.CloseFullScreenButton != null)
                actionButtons.StackPanelActions.Children.Add(actionButtons.CloseFullScreenButton);

            if (actionButtons.FilterMultiOptionButton != null)
                actionButtons.StackPanelActions.Children.Add(actionButtons.FilterMultiOptionButton);

            if (actionButtons.RemoveFilterButton != null)
                actionButtons.StackPanelActions.Children.Add(actionButtons.RemoveFilterButton);

            if (actionButtons.DrillUpButton != null)
                actionButtons.StackPanelActions.Children.Add(actionButtons.DrillUpButton);

            if (actionButtons.DrillDownButton != null)
                actionButtons.StackPanelActions.Children.Add(actionButtons.DrillDownButton);

            if (actionButtons.DrillDownSelectedButton != null)
                actionButtons.StackPanelActions.Children.Add(actionButtons.DrillDownSelectedButton);

            if (actionButtons.DrillDownCancelButton != null)
                actionButtons.StackPanelActions.Children.Add(actionButtons.DrillDownCancelButton);

            if (actionButtons.OpenFullScreenButton != null)
                actionButtons.StackPanelActions.Children.Add(actionButtons.OpenFullScreenButton);

            if (actionButtons.ViewDataButton != null)
                actionButtons.StackPanelActions.Children.Add(actionButtons.ViewDataButton);

            if (actionButtons.SaveButton != null)
                actionButtons.StackPanelActions.Children.Add(actionButtons.SaveButton);
        }

        /// <summary>
        /// Does nothing unless control implements IStiActionButtons. Each Attach helper returns
        /// early when its button is null, so buttons the creators dropped get no handlers.
        /// </summary>
        internal static void AttachEvents(StiWpfDashboardViewerControl viewer, UIElement control, IStiElement element,
            StiMenuItem menuActions)
        {
            if (!(control is IStiActionButtons buttons)) return;

            AttachViewStateButtonEvents(viewer, buttons, element);

            AttachSortButtonEvents(buttons);

            AttachSelectColumnsButtonEvents(buttons, element);

            AttachMenuButtonEvents(viewer, buttons, element);

            AttachFullScreenButtonEvents(viewer, buttons, control);

            AttachDrillUpButtonEvents(viewer, buttons, element);

            AttachDrillDownButtonEvents(viewer, buttons, element);

            AttachDrillDownSelectedButtonEvents(viewer, buttons, element);

            AttachDrillCancelButtonEvents(viewer, buttons, element);

            AttachFilterMultiOptionButtonEvents(buttons, element);

            AttachRemoveFilterButtonEvents(viewer, buttons, element);

            AttachViewDataButtonEvents(viewer, buttons, element);

            AttachCloseFullScreenButtonEvents(viewer, buttons);
        }

        /// <summary>
        /// A click selects the state by key, rebuilds the atom child when the element reports
        /// IsDefined false, refreshes the child's status and then reapplies button visibility with
        /// the holder's current mouse-over state.
        /// </summary>
        private static void AttachViewStateButtonEvents(StiWpfDashboardViewerControl viewer, IStiActionButtons buttons,
            IStiElement element)
        {
            if (buttons.ViewStateButtons == null || buttons.ViewStateButtons.Count == 0) return;

            foreach (var button in buttons.ViewStateButtons)
            {
                button.Click += (sender, e) =>
                {
                    var btn = sender as StiActionButton;
                    // The state and holder come from Tag and Tag1, set in CreateViewStateButtons.
                    var state = btn.Tag as StiUserViewState;
                    var elem = element as IStiUserViewStates;

                    if (state != null && elem != null)
                    {
                        elem.SwitchSelectedViewState(state.Key);

                        var holder = btn.Tag1 as StiWpfHolderElementControl;

                        if (!element.IsDefined)
                        {
                            var atom = holder?.ElementChild as StiWpfAtomElementControl;
                            atom?.CreateChild();
                            atom?.InvalidateVisual();
                        }

                        holder?.ElementChild?.RefreshStatus(true);

                        RefreshButtonsVisibility(viewer, holder, element, holder.IsMouseOver);
                    }
                };
            }
        }

        /// <summary>
        /// Each time the submenu opens, a new StiWpfColumnSelectionMenu fills the item's entries,
        /// so the list follows the table's current columns. The cast requires the holder's child to
        /// be a table element control.
        /// </summary>
        private static void AttachSelectColumnsButtonEvents(IStiActionButtons buttons,
            IStiElement element)
        {
            if (buttons.SelectColumnsButton == null) return;

            buttons.SelectColumnsButton.SubmenuOpened += (sender, e) =>
            {
                var menuItem = (StiActionMenuItem)sender;
                var holder = (StiWpfHolderElementControl)menuItem.Tag;

                var columnsMenu = new StiWpfColumnSelectionMenu(menuItem,
                    (StiWpfTableElementControl)holder.Child);

                columnsMenu.CreateItems(element);
            };
        }

        /// <summary>
        /// The sort menu is rebuilt from holder.Element on each opening, and the holder is taken
        /// from the item's Tag.
        /// </summary>
        private static void AttachSortButtonEvents(IStiActionButtons buttons)
        {
            if (buttons.SortMenuItemButton == null) return;

            buttons.SortMenuItemButton.SubmenuOpened += (sender, e) =>
            {
                // Marking the routed event handled keeps it from bubbling to the parent menu.
                e.Handled = true;
                var menuItem = (StiActionMenuItem)sender;
                var holder = (StiWpfHolderElementControl)menuItem.Tag;

                var chartMenu = new StiWpfSortMenu(menuItem, holder, holder.Element);
                chartMenu.CreateItems(holder.Element);
            };
        }

        /// <summary>
        /// The guard checks SaveButton while the handler goes on MenuItemButton, because that item
        /// can only be opened through SaveButton.
        /// </summary>
        private static void AttachMenuButtonEvents(StiWpfDashboardViewerControl viewer, IStiActionButtons buttons,
            IStiElement element)
        {
            if (buttons.SaveButton == null) return;

            buttons.MenuItemButton.SubmenuOpened += (sender, e) =>
            {
                e.Handled = true;
                var menuItem = sender as StiActionMenuItem;

                var chartMenu = new StiWpfActionsMenu(viewer, menuItem, element);
                chartMenu.CreateItems(element);
            };
        }

        /// <summary>
        /// Tag is replaced by the control given to AttachEvents, and the handler casts it back to a
        /// holder, so that control must be a StiWpfHolderElementControl.
        /// </summary>
        private static void AttachFullScreenButtonEvents(StiWpfDashboardViewerControl viewer, IStiActionButtons buttons,
            UIElement control)
        {
            if (buttons.OpenFullScreenButton == null) return;

            buttons.OpenFullScreenButton.Tag = control;
            buttons.OpenFullScreenButton.Click += (sender, e) =>
            {
                e.Handled = true;
                var button = (StiActionButton)sender;
                var holder = (StiWpfHolderElementControl)button.Tag;

                viewer?.ShowControlInFullScreen(holder);
            };
        }

        /// <summary>
        /// Drills the element up one level, redraws the viewer and recomputes visibility, since
        /// drill up or drill down may have stopped applying.
        /// </summary>
        private static void AttachDrillUpButtonEvents(StiWpfDashboardViewerControl viewer, IStiActionButtons buttons,
            IStiElement element)
        {
            if (buttons.DrillUpButton == null) return;

            buttons.DrillUpButton.Tag = element;
            buttons.DrillUpButton.Click += (sender, e) =>
            {
                e.Handled = true;
                StiDrillDownHelper.DrillUp(element);
                var button = (StiActionButton)sender;
                var elem = (IStiElement)button.Tag;

                viewer.RefreshViewer();
                RefreshButtonsVisibility(viewer, buttons as StiWpfHolderElementControl, elem,
                    (buttons as StiWpfHolderElementControl)?.IsMouseOver ?? false);
            };
        }

        /// <summary>
        /// Does not drill by itself: it turns on drill-selection mode, which hides the normal
        /// buttons and shows Cancel and DrillDownSelected so the user can pick chart parts first.
        /// </summary>
        private static void AttachDrillDownButtonEvents(StiWpfDashboardViewerControl viewer, IStiActionButtons buttons,
            IStiElement element)
        {
            if (buttons.DrillDownButton == null) return;

            buttons.DrillDownButton.Tag = element;
            buttons.DrillDownButton.Click += (sender, e) =>
            {
                e.Handled = true;
                var button = (StiActionButton)sender;
                var elem = (IStiElement)button.Tag;

                var holder = buttons as StiWpfHolderElementControl;
                holder.IsDrillSelectionActivated = true;
                RefreshButtonsVisibility(viewer, holder, elem, holder.IsMouseOver);
            };
        }

        /// <summary>
        /// Works only for chart holders; for any other child the click returns without leaving
        /// selection mode. Filters are taken from the chart's current selection before the chart's
        /// filter is removed, then the drill runs, selection mode ends, and the viewer and buttons
        /// refresh.
        /// </summary>
        private static void AttachDrillDownSelectedButtonEvents(StiWpfDashboardViewerControl viewer,
            IStiActionButtons buttons, IStiElement element)
        {
            if (buttons.DrillDownSelectedButton == null) return;

            buttons.DrillDownSelectedButton.Tag = element;
            buttons.DrillDownSelectedButton.Click += (sender, e) =>
            {
                e.Handled = true;
                var button = (StiActionButton)sender;
                var elem = (IStiElement)button.Tag;

                var holder = buttons as StiWpfHolderElementControl;

                var chartControl = holder?.Child as StiWpfChartElementControl;
                if (chartControl == null)
                    return;

                // The chart geometry cache is reset before the filters are read from the chart.
                StiChartElementInteractionHelper.ResetChartGeomCache();

                var filters = chartControl.GetFilters(true);

                StiDrillDownHelper.DrillDown(chartControl.ChartElement, filters);

                holder.IsDrillSelectionActivated = false;
                chartControl.RemoveFilter();

                viewer.RefreshViewer();
                RefreshButtonsVisibility(viewer, holder, elem, holder.IsMouseOver);
            };
        }

        /// <summary>
        /// Leaves drill-selection mode without drilling, clearing the chart's selected geometry
        /// when the child is a chart.
        /// </summary>
        private static void AttachDrillCancelButtonEvents(StiWpfDashboardViewerControl viewer, IStiActionButtons buttons,
            IStiElement element)
        {
            if (buttons.DrillDownCancelButton == null) return;

            buttons.DrillDownCancelButton.Tag = element;
            buttons.DrillDownCancelButton.Click += (sender, e) =>
            {
                e.Handled = true;
                var button = (StiActionButton)sender;
                var elem = (IStiElement)button.Tag;

                var holder = buttons as StiWpfHolderElementControl;
                if (holder == null)
                    return;

                if (holder.Child is StiWpfChartElementControl chartControl) 
                    chartControl.ResetGeomSelection();

                holder.IsDrillSelectionActivated = false;
                RefreshButtonsVisibility(viewer, holder, elem, holder.IsMouseOver);
            };
        }

        /// <summary>
        /// False when the element does not support user filters or its filter list is null or
        /// empty.
        /// </summary>
        internal static bool IsFilterPresent(IStiElement element)
        {
            if (!(element is IStiUserFilters elem)) return false;

            return elem.UserFilters != null && elem.UserFilters.Count > 0;
        }

        /// <summary>
        /// The handler flips the stored setting rather than reading the checkbox, so the two stay
        /// in step only because the checkbox starts from that same setting. The icon is then
        /// reloaded and the holder switches its multi-option mode.
        /// </summary>
        private static void AttachFilterMultiOptionButtonEvents(IStiActionButtons buttons, IStiElement element)
        {
            if (buttons.FilterMultiOptionButton == null) return;

            buttons.FilterMultiOptionButton.CheckedChanged += (sender, e) =>
            {
                var checkBox = sender as Control;
                var holder = checkBox.Tag;

                InvertFilterMultiOption(element);

                buttons.FilterMultiOptionButton.Content = GetFilterMultiOptionImage(element);
                (holder as StiWpfHolderElementControl)?.SwitchFilterMultiOption();
            };
        }

        /// <summary>
        /// First hides every button (isMouseOver false) after the holder drops its filter, then has
        /// the viewer remove the element's filter, redraws the child, and refreshes again with
        /// isMouseOver true. Example: with one filter removed, IsFilterPresent becomes false, so
        /// the second refresh shows the hover buttons again but leaves RemoveFilter and
        /// FilterMultiOption collapsed.
        /// </summary>
        private static void AttachRemoveFilterButtonEvents(StiWpfDashboardViewerControl viewer, IStiActionButtons buttons,
            IStiElement element)
        {
            if (buttons.RemoveFilterButton == null) return;

            buttons.RemoveFilterButton.Click += (sender, e) =>
            {
                e.Handled = true;
                var button = sender as Control;
                var holder = button.Parent;

                var holderElement = button.Tag as StiWpfHolderElementControl;
                holderElement?.RemoveFilter();
                RefreshButtonsVisibility(holderElement.Viewer, holderElement, holderElement.Element, false);

                viewer.RemoveFilter(element);
                holderElement?.ElementChild?.InvalidateVisual();

                RefreshButtonsVisibility(viewer, holderElement, element, true);
            };
        }

        private static void AttachCloseFullScreenButtonEvents(StiWpfDashboardViewerControl viewer,
            IStiActionButtons buttons)
        {
            if (buttons.CloseFullScreenButton == null) return;

            buttons.CloseFullScreenButton.Click += (sender, e) =>
            {
                e.Handled = true;
                var button = sender as Control;
                var grid = button.Parent;

                viewer?.CloseControlInFullScreen();
            };
        }

        /// <summary>
        /// Opens the data window non-modally with the viewer's window as owner, so the dashboard
        /// stays usable and each click opens another window.
        /// </summary>
        private static void AttachViewDataButtonEvents(StiWpfDashboardViewerControl viewer,
            IStiActionButtons buttons, IStiElement element)
        {
            if (buttons.ViewDataButton == null) return;

            buttons.ViewDataButton.Click += (sender, e) =>
            {
                e.Handled = true;
                var form = new StiViewDataWindow(element)
                {
                    Owner = StiWpfDashboardViewerHelper.FindWindowViewer(viewer)
                };
                form.Show();
            };
        }

        /// <summary>
        /// Reloads the stored settings on every call, then reads the flag stored under the
        /// element's key.
        /// </summary>
        public static bool GetFilterMultiOption(IStiElement element)
        {
            StiSettings.Load();
            return StiSettings.GetBool("DashboardViewer-FilterMultiOption", element.GetKey());
        }

        /// <summary>
        /// Reads, negates, stores and saves the flag. Example: a stored false becomes true and is
        /// saved at once, so it survives a restart.
        /// </summary>
        private static void InvertFilterMultiOption(IStiElement element)
        {
            var newValue = !GetFilterMultiOption(element);
            StiSettings.Set("DashboardViewer-FilterMultiOption", element.GetKey(), newValue);
            StiSettings.Save();
        }

        /// <summary>
        /// The icon follows the stored flag and the dashboard's dark or light style.
        /// </summary>
        private static Image GetFilterMultiOptionImage(IStiElement element)
        {
            var isDarkStyle = StiDashboardStyleHelper.IsDarkStyle(element);

            if (!GetFilterMultiOption(element))
                return StiControlsWpfImages.ToImage(StiWpfDashboardViewerImages.Actions.FilterMultiOptionOff(isDarkStyle));

            return StiControlsWpfImages.ToImage(StiWpfDashboardViewerImages.Actions.FilterMultiOptionOn(isDarkStyle));
        }
    }
}
