/*
 * Builds, lays out, shows or hides, and wires up the row of small action buttons in the top-right
 * corner of a dashboard element's host control. CreateActionButtons makes each button whose
 * factory returns non-null and adds it to the host, placing the buttons right to left. It stores
 * them on the IStiActionButtons host, and AttachEvents later subscribes click handlers to
 * whichever buttons exist. RefreshButtonsVisibility decides each button's visibility from cursor
 * hover, full-screen state, drill-selection mode and element settings, then packs the visible ones
 * against the right edge again. The filter multi-option flag is kept per element key in
 * StiSettings and drives both the checkbox state and its image.
 */
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Menu;
using Stimulsoft.Dashboard.Components.Chart;
using Stimulsoft.Dashboard.Components.PivotTable;
using Stimulsoft.Dashboard.Components.Table;
using Stimulsoft.Dashboard.Interactions;
using Stimulsoft.Dashboard.Viewer.Controls.Table;
using Stimulsoft.Dashboard.Viewer.Elements;
using Stimulsoft.Dashboard.Viewer.Elements.Chart;
using Stimulsoft.Dashboard.Viewer.Elements.PivotTable;
using Stimulsoft.Dashboard.Viewer.Elements.Table;
using Stimulsoft.Dashboard.Viewer.Images;
using Stimulsoft.Data;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Helpers;
using Stimulsoft.Report.Dashboard.Styles;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Painters.Context.Animation;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Dashboard.Viewer.Controls.Helpers
{
    internal static class StiActionButtonsHelper
    {
        #region RefreshButtonsVisibility
        /// <summary>
        /// Hides or shows every existing button and repositions the visible ones. The if blocks run
        /// in the same order as CreateActionButtons, so Save ends up rightmost and the view-state
        /// buttons leftmost. Each placed button moves the shared emptyButtonSpaceRight edge further
        /// left, and a hidden button normally takes no space, so the visible buttons close up.
        /// Click handlers in this class call it again after changing drill or view state.
        /// </summary>
        internal static void RefreshButtonsVisibility(IStiActionButtons actionButtons, IStiElement element)
        {
            if (actionButtons == null)
                return;

            // The IStiActionButtons implementation is also the WinForms control that owns the
            // buttons; its size, coordinates and child list are used below.
            var actionButtonsControl = actionButtons as Control;

            // The viewer supplies the full-screen state; when no viewer is found, nothing is
            // changed.
            var viewer = StiDashboardViewerHelper.FindViewer(actionButtonsControl);
            if (viewer == null)
                return;

            // Cursor.Position is in screen coordinates, so it is converted to the host's client
            // coordinates before the hover test. Almost every button is shown only while the
            // cursor is inside the host.
            var position = actionButtonsControl.PointToClient(Cursor.Position);
            var isMouseInsideRect = actionButtonsControl.ClientRectangle.Contains(position);
            bool isFullScreen = viewer.ElementFullScreen.IsActivated;

            // While drill selection is active most buttons are hidden, and only the drill cancel
            // and apply buttons can appear.
            var isDrillSelectionActivated = actionButtons is StiHolderElementControl &&
                                            (actionButtons as StiHolderElementControl).IsDrillSelectionActivated;

            // emptyButtonSpaceRight is the x coordinate of the right edge of the next free slot.
            // For example, a 300-pixel host at 100% scale starts it at 296; a 24-pixel button is
            // then placed at Left 272, and the edge moves to 268.
            int emptyButtonSpaceRight = actionButtonsControl.Width - GetHorDistance();

            // A visible table scrollbar moves the starting edge further left.
            emptyButtonSpaceRight = CorrectPositionForVerticalScrollBar(actionButtonsControl, emptyButtonSpaceRight);

            // A rounded top-right corner pushes the buttons left by the radius, scaled by report
            // zoom and then by UI scaling. For example, a radius of 8 at zoom 1.5 gives 12 before
            // UI scaling.
            var cornerRadius = (element as IStiCornerRadius)?.CornerRadius;
            // The element is cast to StiComponent and dereferenced without a null check.
            var zoom = (element as StiComponent).Report.Info.Zoom;
            if (cornerRadius != null && cornerRadius.TopRight > 0)
            {
                emptyButtonSpaceRight -= StiScaleUI.I(cornerRadius.TopRight * zoom);
            }

            // Collects whether any button changed visibility or position, so the host is
            // invalidated at most once.
            bool isRepaintRequired = false;

            if (actionButtons.SaveButton != null)
            {
                // Save stays available outside drill selection, in and out of full screen.
                bool isVisible = isMouseInsideRect && !isDrillSelectionActivated;
                isRepaintRequired |= UpdateActionButtonControl(ref emptyButtonSpaceRight, actionButtons.SaveButton,
                    isVisible);
            }

            if (actionButtons.CollapseAllButton != null)
            {
                bool isVisible = isMouseInsideRect;
                isRepaintRequired |= UpdateActionButtonControl(ref emptyButtonSpaceRight,
                    actionButtons.CollapseAllButton, isVisible);
            }

            if (actionButtons.ExpandAllButton != null)
            {
                bool isVisible = isMouseInsideRect;
                isRepaintRequired |= UpdateActionButtonControl(ref emptyButtonSpaceRight,
                    actionButtons.ExpandAllButton, isVisible);
            }

            if (actionButtons.ViewDataButton != null)
            {
                bool isVisible = isMouseInsideRect;
                isRepaintRequired |= UpdateActionButtonControl(ref emptyButtonSpaceRight,
                    actionButtons.ViewDataButton,     isVisible);
            }

            if (actionButtons.CloseFullScreenButton != null)
            {
                // Close and Open full screen have opposite full-screen conditions, so at most one
                // of them is visible and they share the same slot.
                bool isVisible = isMouseInsideRect && isFullScreen && !isDrillSelectionActivated;
                isRepaintRequired |= UpdateActionButtonControl(ref emptyButtonSpaceRight,
                    actionButtons.CloseFullScreenButton, isVisible);
            }

            if (actionButtons.OpenFullScreenButton != null)
            {
                bool isVisible = isMouseInsideRect && !isFullScreen && !isDrillSelectionActivated;
                isRepaintRequired |= UpdateActionButtonControl(ref emptyButtonSpaceRight,
                    actionButtons.OpenFullScreenButton, isVisible);
            }

            if (actionButtons.DrillUpButton != null)
            {
                // Drill up and drill down depend on StiDrillDownHelper as well as on not being in
                // selection mode.
                bool isVisible = isMouseInsideRect &&
                                 StiDrillDownHelper.IsDrillUpAvailable(element) &&
                                 !isDrillSelectionActivated;
                isRepaintRequired |= UpdateActionButtonControl(ref emptyButtonSpaceRight, actionButtons.DrillUpButton,
                    isVisible);
            }

            if (actionButtons.DrillDownButton != null)
            {
                bool isVisible = isMouseInsideRect &&
                                 StiDrillDownHelper.IsDrillDownAvailable(element) &&
                                 !isDrillSelectionActivated;
                isRepaintRequired |= UpdateActionButtonControl(ref emptyButtonSpaceRight, actionButtons.DrillDownButton,
                    isVisible);
            }

            if (actionButtons.DrillDownCancelButton != null)
            {
                // Cancel and apply share one condition and are visible only during drill
                // selection, which is the reverse of most other buttons.
                bool isVisible = isMouseInsideRect &&
                                 StiDrillDownHelper.IsDrillAvailable(element) &&
                                 isDrillSelectionActivated;
                isRepaintRequired |= UpdateActionButtonControl(ref emptyButtonSpaceRight,
                    actionButtons.DrillDownCancelButton, isVisible);
            }

            if (actionButtons.DrillDownSelectedButton != null)
            {
                bool isVisible = isMouseInsideRect &&
                                 StiDrillDownHelper.IsDrillAvailable(element) &&
                                 isDrillSelectionActivated;
                isRepaintRequired |= UpdateActionButtonControl(ref emptyButtonSpaceRight,
                    actionButtons.DrillDownSelectedButton, isVisible);
            }

            if (actionButtons.RemoveFilterButton != null)
            {
                // Filter buttons are hidden in full screen and appear only when the element
                // currently has a user filter.
                bool isVisible = isMouseInsideRect && !isFullScreen &&
                                 StiUserFiltersHelper.IsFilterPresent(element) &&
                                 !isDrillSelectionActivated;
                isRepaintRequired |= UpdateActionButtonControl(ref emptyButtonSpaceRight,
                    actionButtons.RemoveFilterButton, isVisible);
            }

            if (actionButtons.FilterMultiOptionButton != null)
            {
                // The multi-option checkbox follows the remove-filter rule but is never shown for
                // table elements.
                bool isVisible = isMouseInsideRect && !isFullScreen &&
                                 StiUserFiltersHelper.IsFilterPresent(element) &&
                                 !(element is StiTableElement) &&
                                 !isDrillSelectionActivated;
                isRepaintRequired |= UpdateActionButtonControl(ref emptyButtonSpaceRight,
                    actionButtons.FilterMultiOptionButton, isVisible);
            }

            if (actionButtons.SortButton != null)
            {
                // Sorting visibility is rechecked here, although CreateSortButton already used the
                // same test to decide whether the button exists.
                bool isVisible = isMouseInsideRect &&
                                 !isDrillSelectionActivated &&
                                 StiSortMenuHelper.IsAllowUserSorting(element);

                isRepaintRequired |= UpdateActionButtonControl(ref emptyButtonSpaceRight, actionButtons.SortButton,
                    isVisible);
            }

            if (actionButtons.SelectColumnsButton != null)
            {
                var tableElement = element as StiTableElement;
                // Needs a table element with at least one column that
                // StiTableColumnVisibilityHelper reports visible; Any returns false on an empty
                // column list, so a table with no columns hides the button.
                bool isVisible = isMouseInsideRect &&
                                 StiColumnSelectionMenuHelper.IsAllowUserColumnsSelection(element) &&
                                 tableElement != null &&
                                 tableElement.Columns.Any(c =>
                                     StiTableColumnVisibilityHelper.GetVisible(c,
                                         (tableElement as StiComponent).Report));

                isRepaintRequired |= UpdateActionButtonControl(ref emptyButtonSpaceRight,
                    actionButtons.SelectColumnsButton, isVisible);
            }

            if (actionButtons.ViewStateButtons != null)
            {
                // In one-state chart mode the view-state buttons stay visible even without hover.
                bool oneStateButtonVisible = (element as StiChartElement)?.DashboardInteraction is
                                                 StiChartDashboardInteraction chartInteraction &&
                                             chartInteraction.ViewsState == StiInteractionViewsState.OneStateChart;
                for (int i = 0; i < actionButtons.ViewStateButtons.Count; i++)
                {
                    var button = actionButtons.ViewStateButtons[i];

                    bool isVisible = isMouseInsideRect || oneStateButtonVisible;

                    // An extra gap is taken once before the first view-state button, which
                    // separates that group from the buttons to its right.
                    if (i == 0)
                    {
                        emptyButtonSpaceRight -= GetHorDistance();
                    }

                    // alwaysUpdatePosition is true, so a hidden view-state button still receives a
                    // position and takes up its slot.
                    isRepaintRequired |= UpdateActionButtonControl(ref emptyButtonSpaceRight, button, isVisible, true);
                }
            }

            // The host is invalidated only on a real change, which avoids repainting on calls
            // where nothing moved or toggled.
            if (isRepaintRequired)
            {
                (actionButtons as Control)?.Invalidate();
            }
        }

        /// <summary>
        /// Sets the button's visibility and, when it is visible or forced, puts its right edge on
        /// the current edge and moves the edge left by the button's width plus one gap. It returns
        /// true when either Visible or Left changed.
        /// </summary>
        private static bool UpdateActionButtonControl(
            ref int emptyButtonSpaceRight,
            Control actionButton,
            bool shouldBeVisible,
            bool alwaysUpdatePosition = false)
        {
            bool isRepaintRequired = false;

            // The comparison runs before the assignment below so the change can still be detected.
            if (actionButton.Visible != shouldBeVisible)
            {
                isRepaintRequired = true;
            }

            actionButton.Visible = shouldBeVisible;

            if (actionButton.Visible || alwaysUpdatePosition)
            {
                // For example, an edge at 268 and a button 24 wide give Left 244, and the new edge
                // becomes 240 at a 4-pixel gap.
                var updatedLeft = emptyButtonSpaceRight - actionButton.Width;

                if (actionButton.Left != updatedLeft)
                {
                    isRepaintRequired = true;
                }

                actionButton.Left = updatedLeft;
                // Uses the Left just assigned, so the next button starts one gap to the left of
                // this one.
                emptyButtonSpaceRight = actionButton.Left - GetHorDistance();
            }

            return isRepaintRequired;
        }

        /// <summary>
        /// Returns position unchanged unless the host is a holder whose child is a table control
        /// with no visible title and a visible VScrollBarAdv. In that case it subtracts the system
        /// scrollbar width plus 4 scaled pixels.
        /// </summary>
        private static int CorrectPositionForVerticalScrollBar(Control parent, int position)
        {
            var holder = parent as StiHolderElementControl;
            if (holder == null)
                return position;

            var tableElementControl = holder.Child as StiTableElementControl;
            if (tableElementControl == null)
                return position;

            if ((tableElementControl.Element as IStiTitleElement)?.Title != null &&
                (tableElementControl.Element as IStiTitleElement).Title.Visible)
                return position;

            var view = tableElementControl.TableViewControl;
            if (view == null)
                return position;

            // Only direct children of the table view are searched, and the first VScrollBarAdv
            // found is used.
            var scrollBar = view.Controls.OfType<Stimulsoft.Controls.Win.DotNetBar.ScrollBar.VScrollBarAdv>().FirstOrDefault();
            if (scrollBar != null && scrollBar.Visible)
            {
                position -= SystemInformation.VerticalScrollBarWidth + StiScaleUI.I4;
            }

            return position;
        }

        #endregion

        /// <summary>
        /// Creates the initial set of buttons and stores them on the host. Each button is created
        /// at the current position, added to the host's Controls and brought to the front, and the
        /// next position becomes its Left minus one gap. Y stays at the fixed top margin.
        /// AttachEvents reads these properties, so it must run after this method for any handler to
        /// be attached.
        /// </summary>
        internal static void CreateActionButtons(IStiActionButtons actionButtons, IStiElement element)
        {
            var parent = actionButtons as Control;
            // The first button's right edge starts one horizontal gap inside the host's right
            // edge.
            var position = new Point(parent.Width - GetHorDistance(), GetVertDistance());

            actionButtons.SaveButton = CreateSaveButton(element, position);
            if (actionButtons.SaveButton != null)
            {
                // The next button is placed to the left of this one, one gap away.
                position.X = actionButtons.SaveButton.Left - GetHorDistance();
                parent.Controls.Add(actionButtons.SaveButton);
                // BringToFront puts the button at the top of the host's z-order, so it draws over
                // the element content that shares the same parent.
                actionButtons.SaveButton?.BringToFront();
            }

            actionButtons.CollapseAllButton = CreateCollapseAllButton(element, position);
            if (actionButtons.CollapseAllButton != null)
            {
                position.X = actionButtons.CollapseAllButton.Left - GetHorDistance();
                parent.Controls.Add(actionButtons.CollapseAllButton);
                actionButtons.CollapseAllButton?.BringToFront();
            }

            actionButtons.ExpandAllButton = CreateExpandAllButton(element, position);
            if (actionButtons.ExpandAllButton != null)
            {
                position.X = actionButtons.ExpandAllButton.Left - GetHorDistance();
                parent.Controls.Add(actionButtons.ExpandAllButton);
                actionButtons.ExpandAllButton?.BringToFront();
            }

            actionButtons.ViewDataButton = CreateViewDataButton(element, position);
            if (actionButtons.ViewDataButton != null)
            {
                position.X = actionButtons.ViewDataButton.Left - GetHorDistance();
                parent.Controls.Add(actionButtons.ViewDataButton);
                actionButtons.ViewDataButton?.BringToFront();
            }

            // Close full screen does not move the position, so Open full screen is created in the
            // same slot; only one of them is shown at a time.
            actionButtons.CloseFullScreenButton = CreateCloseFullScreenButton(element, position);
            if (actionButtons.CloseFullScreenButton != null)
            {
                parent.Controls.Add(actionButtons.CloseFullScreenButton);
                actionButtons.CloseFullScreenButton.BringToFront();
            }

            actionButtons.OpenFullScreenButton = CreateOpenFullScreenButton(element, position);
            if (actionButtons.OpenFullScreenButton != null)
            {
                position.X = actionButtons.OpenFullScreenButton.Left - GetHorDistance();
                parent.Controls.Add(actionButtons.OpenFullScreenButton);
                actionButtons.OpenFullScreenButton?.BringToFront();
            }

            actionButtons.DrillUpButton = CreateDrillUpButton(element, position);
            if (actionButtons.DrillUpButton != null)
            {
                position.X = actionButtons.DrillUpButton.Left - GetHorDistance();
                parent.Controls.Add(actionButtons.DrillUpButton);
                actionButtons.DrillUpButton?.BringToFront();
            }

            actionButtons.DrillDownButton = CreateDrillDownButton(element, position);
            if (actionButtons.DrillDownButton != null)
            {
                position.X = actionButtons.DrillDownButton.Left - GetHorDistance();
                parent.Controls.Add(actionButtons.DrillDownButton);
                actionButtons.DrillDownButton?.BringToFront();
            }

            actionButtons.DrillDownCancelButton = CreateDrillCancelButton(element, position);
            if (actionButtons.DrillDownCancelButton != null)
            {
                position.X = actionButtons.DrillDownCancelButton.Left - GetHorDistance();
                parent.Controls.Add(actionButtons.DrillDownCancelButton);
                actionButtons.DrillDownCancelButton?.BringToFront();
            }

            actionButtons.DrillDownSelectedButton = CreateDrillApplyButton(element, position);
            if (actionButtons.DrillDownSelectedButton != null)
            {
                position.X = actionButtons.DrillDownSelectedButton.Left - GetHorDistance();
                parent.Controls.Add(actionButtons.DrillDownSelectedButton);
                actionButtons.DrillDownSelectedButton?.BringToFront();
            }

            actionButtons.RemoveFilterButton = CreateRemoveFilterButton(element, position);
            if (actionButtons.RemoveFilterButton != null)
            {
                position.X = actionButtons.RemoveFilterButton.Left - GetHorDistance();
                parent.Controls.Add(actionButtons.RemoveFilterButton);
                actionButtons.RemoveFilterButton?.BringToFront();
            }

            actionButtons.FilterMultiOptionButton = CreateFilterMultiOptionButton(element, position);
            if (actionButtons.FilterMultiOptionButton != null)
            {
                position.X = actionButtons.FilterMultiOptionButton.Left - GetHorDistance();
                parent.Controls.Add(actionButtons.FilterMultiOptionButton);
                actionButtons.FilterMultiOptionButton.BringToFront();
            }

            actionButtons.SortButton = CreateSortButton(element, position);
            if (actionButtons.SortButton != null)
            {
                position.X = actionButtons.SortButton.Left - GetHorDistance();
                parent.Controls.Add(actionButtons.SortButton);
                actionButtons.SortButton?.BringToFront();
            }

            actionButtons.SelectColumnsButton = CreateSelectColumnsButton(element, position);
            if (actionButtons.SelectColumnsButton != null)
            {
                position.X = actionButtons.SelectColumnsButton.Left - GetHorDistance();
                parent.Controls.Add(actionButtons.SelectColumnsButton);
                actionButtons.SelectColumnsButton?.BringToFront();
            }

            // View-state buttons exist only when user view-state changing is allowed and the
            // element has more than one state.
            var userViewStates = element as IStiUserViewStates;

            if (StiUserViewStatesMenuHelper.IsAllowUserViewStatesChanging(element))
            {
                if (userViewStates?.UserViewStates != null && userViewStates?.UserViewStates.Count > 1)
                {
                    actionButtons.ViewStateButtons = new List<StiViewStateActionButton>();

                    var stateList = userViewStates.UserViewStates;
                    // Buttons are created right to left, so the states are walked in reverse; the
                    // second Reverse after the loop restores the element's order.
                    // CreateViewStateButton indexes this same collection with the loop index, so
                    // it must see the same reversed order as the foreach.
                    stateList.Reverse();
                    int index = 0;
                    foreach (var userViewState in stateList)
                    {
                        var button = CreateViewStateButton(element, position, index);
                        // The click handler reads the state back from Tag, so Tag must stay the
                        // StiUserViewState.
                        button.Tag = userViewState;
                        actionButtons.ViewStateButtons.Add(button);

                        position.X = button.Left - GetHorDistance();
                        parent.Controls.Add(button);
                        button?.BringToFront();
                        index++;
                    }

                    stateList.Reverse();
                }
            }
        }

        #region Create Action Buttons
        /// <summary>
        /// Returns null when the save button is turned off globally or when no export format is
        /// enabled; a null ShowSaveButton option counts as on. Data export counts only for table
        /// elements. A layout interaction can also turn the button off, while a missing interaction
        /// leaves it on.
        /// </summary>
        private static StiSaveActionButton CreateSaveButton(IStiElement element, Point position)
        {
            bool showSaveMenu = (StiOptions.Viewer.Windows.ShowSaveButton ?? true) &&
                                (StiOptions.Viewer.Windows.Exports.ShowImage ||
                                 StiOptions.Viewer.Windows.Exports.ShowPdf ||
                                 StiOptions.Viewer.Windows.Exports.ShowExcel ||
                                 (StiOptions.Viewer.Windows.Exports.ShowData && element is IStiTableElement));

            if (!showSaveMenu)
                return null;

            // The view-data, full-screen and save factories treat a missing interaction as
            // permission to create the button.
            var interaction = (element as IStiElementInteraction)?.DashboardInteraction as IStiInteractionLayout;
            if (interaction != null && !interaction.ShowSaveButton)
                return null;

            return new StiSaveActionButton(StiControlColorCollection.GetActionColors(element), position);
        }

        private static StiViewDataActionButton CreateViewDataButton(IStiElement element, Point position)
        {
            var interaction = (element as IStiElementInteraction)?.DashboardInteraction as IStiInteractionLayout;
            if (interaction != null && !interaction.ShowViewDataButton)
                return null;

            return new StiViewDataActionButton(StiControlColorCollection.GetActionColors(element), position);
        }

        private static StiExpandAllActionButton CreateExpandAllButton(IStiElement element, Point position)
        {
            // && binds tighter than ||, so the button is omitted for non-pivot elements and for
            // pivots with at most one column and at most one row. For example, 1 column and 3 rows
            // still creates it.
            var pivotTableElement = element as StiPivotTableElement;
            if (pivotTableElement == null || pivotTableElement.Columns.Count <= 1 && pivotTableElement.Rows.Count <= 1)
                return null;

            // Unlike the layout buttons, expand and collapse also require a pivot interaction that
            // explicitly enables them; a null interaction gives no button.
            var interaction = (element as IStiElementInteraction)?.DashboardInteraction as IStiInteractionPivotLayout;
            if (interaction == null || !interaction.ShowExpandAllButton)
                return null;

            return new StiExpandAllActionButton(StiControlColorCollection.GetActionColors(element), position) { };
        }

        private static StiCollapseAllActionButton CreateCollapseAllButton(IStiElement element, Point position)
        {
            var pivotTableElement = element as StiPivotTableElement;
            if (pivotTableElement == null || pivotTableElement.Columns.Count <= 1 && pivotTableElement.Rows.Count <= 1)
                return null;

            var interaction = (element as IStiElementInteraction)?.DashboardInteraction as IStiInteractionPivotLayout;
            if (interaction == null || !interaction.ShowCollapseAllButton)
                return null;

            return new StiCollapseAllActionButton(StiControlColorCollection.GetActionColors(element), position) { };
        }

        /// <summary>
        /// Takes the state at the given index from the element's collection and passes the
        /// element's dark-style flag so the button can draw to match.
        /// </summary>
        private static StiViewStateActionButton CreateViewStateButton(IStiElement element, Point position, int index)
        {
            var interaction = element as IStiUserViewStates;
            var userViewStates = interaction?.UserViewStates;

            var userViewState = userViewStates[index];
            bool isDarkStyle = StiDashboardStyleHelper.IsDarkStyle(element);

            var button = new StiViewStateActionButton(StiControlColorCollection.GetActionColors(element), position,
                isDarkStyle, userViewState) { };

            return button;
        }

        private static StiOpenFullScreenActionButton CreateOpenFullScreenButton(IStiElement element, Point position)
        {
            var interaction = (element as IStiElementInteraction)?.DashboardInteraction as IStiInteractionLayout;
            if (interaction != null && !interaction.ShowFullScreenButton)
                return null;

            return new StiOpenFullScreenActionButton(StiControlColorCollection.GetActionColors(element), position);
        }

        /// <summary>
        /// Sorting and column selection are decided once here by their helpers, and
        /// RefreshButtonsVisibility rechecks them later.
        /// </summary>
        private static StiSortActionButton CreateSortButton(IStiElement element, Point position)
        {
            if (!StiSortMenuHelper.IsAllowUserSorting(element))
                return null;

            return new StiSortActionButton(StiControlColorCollection.GetActionColors(element), position) { };
        }

        private static StiColumnSelectionActionButton CreateSelectColumnsButton(IStiElement element, Point position)
        {
            if (!StiColumnSelectionMenuHelper.IsAllowUserColumnsSelection(element))
                return null;

            return new StiColumnSelectionActionButton(StiControlColorCollection.GetActionColors(element), position);
        }

        /// <summary>
        /// Drill and remove-filter buttons are always created; RefreshButtonsVisibility alone
        /// decides whether they appear.
        /// </summary>
        private static StiDrillUpActionButton CreateDrillUpButton(IStiElement element, Point position)
        {
            return new StiDrillUpActionButton(StiControlColorCollection.GetActionColors(element), position);
        }

        private static StiDrillDownActionButton CreateDrillDownButton(IStiElement element, Point position)
        {
            return new StiDrillDownActionButton(StiControlColorCollection.GetActionColors(element), position);
        }

        /// <summary>
        /// Sizes the apply button to its localized text. For example, at 100% scale text 60 pixels
        /// wide gives buttonWidth 64, Width 86 and Left X−90, leaving a 4-pixel gap on the right.
        /// </summary>
        private static StiDrillDownSelectedActionButton CreateDrillApplyButton(IStiElement element, Point position)
        {
            var btn = new StiDrillDownSelectedActionButton(StiControlColorCollection.GetActionColors(element),
                position);

            var text = Loc.GetCleaned("Dashboard", "DrillDownSelected");
            var textSize = TextRenderer.MeasureText(text, btn.Font);

            int buttonWidth = textSize.Width + (int)Math.Ceiling(StiScaleUI.XX(4));
            btn.Left = position.X - (int)StiScaleUI.XX(22 + buttonWidth + 4);
            btn.Width = (int)StiScaleUI.XX(22 + buttonWidth);

            return btn;
        }

        /// <summary>
        /// The cancel button has a minimum text area of 40 scaled pixels. For example, at 100%
        /// scale a 30-pixel text gives max(40, 34) = 40, Width 62 and Left X−66.
        /// </summary>
        private static StiDrillDownCancelActionButton CreateDrillCancelButton(IStiElement element, Point position)
        {
            var btn = new StiDrillDownCancelActionButton(StiControlColorCollection.GetActionColors(element), position);

            var text = Loc.GetCleaned("Buttons", "Cancel");
            var textSize = TextRenderer.MeasureText(text, btn.Font);

            double buttonWidth = Math.Max(StiScaleUI.XX(40), (textSize.Width + (int)Math.Ceiling(StiScaleUI.XX(4))));
            btn.Left = position.X - (int)StiScaleUI.XX(22 + buttonWidth + 4);
            btn.Width = (int)StiScaleUI.XX(22 + buttonWidth);

            return btn;
        }

        private static StiRemoveFilterActionButton CreateRemoveFilterButton(IStiElement element, Point position)
        {
            return new StiRemoveFilterActionButton(StiControlColorCollection.GetActionColors(element), position);
        }

        /// <summary>
        /// The checkbox starts in the persisted multi-option state, and its icon, image and tooltip
        /// are set to match before it is shown.
        /// </summary>
        private static StiFilterMultiOptionActionCheckBox CreateFilterMultiOptionButton(IStiElement element,
            Point position)
        {
            var btn = new StiFilterMultiOptionActionCheckBox(StiControlColorCollection.GetActionColors(element),
                position);
            btn.Checked = GetFilterMultiOption(element);
            btn.SetImageOrIcon(GetFilterMultiOptionIcon(element), GetFilterMultiOptionImage(element));
            btn.RefreshToolTip();

            return btn;
        }

        /// <summary>
        /// Width grows with the measured localized close text plus 8 pixels of padding.
        /// RefreshButtonsVisibility recalculates Left from Width whenever the button becomes
        /// visible.
        /// </summary>
        private static StiCloseFullScreenActionButton CreateCloseFullScreenButton(IStiElement element, Point position)
        {
            var interaction = (element as IStiElementInteraction)?.DashboardInteraction as IStiInteractionLayout;
            if (interaction != null && !interaction.ShowFullScreenButton)
                return null;

            var btn = new StiCloseFullScreenActionButton(StiControlColorCollection.GetActionColors(element),
                position);

            var text = Loc.Get("Buttons", "Close");
            var textSize = TextRenderer.MeasureText(text, btn.Font);
            var textWidth = textSize.Width + 8;

            btn.Left = position.X - (int)StiScaleUI.XX(22) + textWidth + StiScaleUI.I10;
            btn.Width = (int)StiScaleUI.XX(22) + textWidth + StiScaleUI.I10;

            return btn;
        }
        #endregion

        /// <summary>
        /// Subscribes handlers only for buttons that CreateActionButtons actually created; each
        /// attach method returns early for a missing button. Every call adds another handler, so a
        /// second call would make each click run twice.
        /// </summary>
        internal static void AttachEvents(Control control, IStiElement element, StiContextMenu menuActions)
        {
            var actionButtons = control as IStiActionButtons;
            if (actionButtons == null)
                return;

            AttachViewStateButtonEvents(actionButtons, control, element, menuActions);
            AttachSortButtonEvents(actionButtons, control, element, menuActions);
            AttachSelectColumnsButtonEvents(actionButtons, control, element, menuActions);
            AttachSaveButtonEvents(actionButtons, control, element, menuActions);
            AttachExpandAllButtonEvents(actionButtons, control, element, menuActions);
            AttachCollapseAllButtonEvents(actionButtons, control, element, menuActions);
            AttachViewDataButtonEvents(actionButtons, control, element, menuActions);
            AttachOpenFullScreenButtonEvents(actionButtons);
            AttachDrillUpButtonEvents(actionButtons, element);
            AttachDrillDownButtonEvents(actionButtons, element);
            AttachDrillDownSelectedButtonEvents(actionButtons, element);
            AttachDrillCancelButtonEvents(actionButtons, element);
            AttachFilterMultiOptionButtonEvents(actionButtons, element);
            AttachRemoveFilterButtonEvents(actionButtons, element);
            AttachCloseFullScreenButtonEvents(actionButtons);
        }

        /// <summary>
        /// Each click switches the element to the state stored in the button's Tag. When the state
        /// changes and the child has an animation engine, the click is ignored while an animation
        /// runs; otherwise a reverse animation starts with the value 0.3 before the switch. After
        /// the switch, the child is rebuilt if the element is not defined, the view-state buttons,
        /// child status and holder are refreshed, and the buttons are laid out again.
        /// </summary>
        private static void AttachViewStateButtonEvents(IStiActionButtons buttons, Control control,
            IStiElement element, StiContextMenu menuActions)
        {
            if (buttons.ViewStateButtons == null || buttons.ViewStateButtons.Count == 0)
                return;

            foreach (var btn in buttons.ViewStateButtons)
            {
                btn.Click += (sender, e) =>
                {
                    var button = sender as StiViewStateActionButton;
                    var userViewState = button.Tag as StiUserViewState;
                    var userViewStates = element as IStiUserViewStates;

                    if (userViewState != null && userViewStates != null)
                    {
                        var holder = button.Parent as StiHolderElementControl;
                        if (userViewStates.SelectedViewStateKey != userViewState.Key)
                        {
                            var engine = holder?.ElementChild?.AnimationEngine;
                            if (engine != null)
                            {
                                // Returning here drops the click completely, so the selected state
                                // never changes in the middle of an animation.
                                if (engine.IsRunning(null))
                                    return;

                                engine.StartReverse(0.3);
                            }
                        }

                        userViewStates.SwitchSelectedViewState(userViewState.Key);

                        // An element that is not defined after the switch gets its child rebuilt,
                        // instead of only repainting the old one.
                        if (!element.IsDefined)
                        {
                            var child = holder?.ElementChild as StiAtomElementControl;
                            child?.CreateChild();
                            child?.Invalidate();
                        }

                        holder?.ViewStateButtons?.ForEach(c => c.Invalidate());

                        holder?.ElementChild?.RefreshStatus(true);
                        holder?.Invalidate();

                        // Layout is redone because one-state chart mode can keep view-state
                        // buttons visible without hover.
                        RefreshButtonsVisibility(buttons, element);
                    }
                };
            }
        }

        /// <summary>
        /// Opens the sort menu under the button. The button's Bounds are in host coordinates, which
        /// is why the host's PointToScreen converts them; anchoring at the bottom-right and opening
        /// BelowLeft lines up the menu's right edge with the button.
        /// </summary>
        private static void AttachSortButtonEvents(IStiActionButtons buttons, Control control,
            IStiElement element, StiContextMenu menuActions)
        {
            if (buttons.SortButton == null)
                return;

            buttons.SortButton.Click += (sender, e) =>
            {
                var btn = sender as Control;

                var sortMenu = new StiSortMenu(menuActions, control, element);
                sortMenu.CreateItems(element);

                var location = new Point(btn.Bounds.Right, btn.Bounds.Bottom + StiScaleUI.I1);
                location = control.PointToScreen(location);
                menuActions.Show(location, ToolStripDropDownDirection.BelowLeft);
            };
        }

        /// <summary>
        /// Column selection anchors at the button's bottom-left and opens BelowRight, so the menu
        /// extends to the right of the button.
        /// </summary>
        private static void AttachSelectColumnsButtonEvents(IStiActionButtons buttons, Control control,
            IStiElement element, StiContextMenu menuActions)
        {
            if (buttons.SelectColumnsButton == null)
                return;

            buttons.SelectColumnsButton.Click += (sender, e) =>
            {
                var btn = sender as Control;

                var sortMenu = new StiColumnSelectionMenu(menuActions, control, element);
                sortMenu.CreateItems(element);

                var location = new Point(btn.Bounds.Left, btn.Bounds.Bottom + StiScaleUI.I1);
                location = control.PointToScreen(location);
                menuActions.Show(location, ToolStripDropDownDirection.BelowRight);
            };
        }

        /// <summary>
        /// The save button opens StiActionsMenu at the same bottom-right anchor used by sorting.
        /// </summary>
        private static void AttachSaveButtonEvents(IStiActionButtons buttons, Control control,
            IStiElement element, StiContextMenu menuActions)
        {
            if (buttons.SaveButton == null)
                return;

            buttons.SaveButton.Click += (sender, e) =>
            {
                var btn = sender as Control;

                var sortMenu = new StiActionsMenu(menuActions, control, element);
                sortMenu.CreateItems(element);

                var location = new Point(btn.Bounds.Right, btn.Bounds.Bottom + StiScaleUI.I1);
                location = control.PointToScreen(location);
                menuActions.Show(location, ToolStripDropDownDirection.BelowLeft);
            };
        }

        /// <summary>
        /// Expand and collapse expect the host to be a holder whose child is a pivot table control,
        /// and call its ExpandCollapse with true or false.
        /// </summary>
        private static void AttachExpandAllButtonEvents(IStiActionButtons buttons, Control control,
            IStiElement element, StiContextMenu menuActions)
        {
            if (buttons.ExpandAllButton == null)
                return;

            buttons.ExpandAllButton.Click += (sender, e) =>
            {
                var btn = sender as Control;

                var holder = control as StiHolderElementControl;
                var element_ = holder?.Child as StiPivotTableElementControl;

                element_.ExpandCollapse(true);
            };
        }

        private static void AttachCollapseAllButtonEvents(IStiActionButtons buttons, Control control,
            IStiElement element, StiContextMenu menuActions)
        {
            if (buttons.CollapseAllButton == null)
                return;

            buttons.CollapseAllButton.Click += (sender, e) =>
            {
                var btn = sender as Control;

                var holder = control as StiHolderElementControl;
                var element_ = holder?.Child as StiPivotTableElementControl;

                element_.ExpandCollapse(false);
            };
        }

        /// <summary>
        /// The data form is shown with the viewer's form as owner when a viewer is found.
        /// </summary>
        private static void AttachViewDataButtonEvents(IStiActionButtons buttons, Control control,
            IStiElement element, StiContextMenu menuActions)
        {
            if (buttons.ViewDataButton == null)
                return;

            buttons.ViewDataButton.Click += (sender, e) =>
            {
                var btn = sender as Control;
                StiViewDataForm form = new StiViewDataForm(element);
                form.Show(StiDashboardViewerHelper.FindViewer(control)?.FindForm());
            };
        }

        /// <summary>
        /// The button's parent, which is the element host, is passed to the viewer's full-screen
        /// display.
        /// </summary>
        private static void AttachOpenFullScreenButtonEvents(IStiActionButtons buttons)
        {
            if (buttons.OpenFullScreenButton == null)
                return;

            buttons.OpenFullScreenButton.Click += (sender, e) =>
            {
                var control = (sender as Control)?.Parent;
                StiDashboardViewerHelper.FindViewer(control)?.ElementFullScreen.Show(control);
            };
        }

        /// <summary>
        /// Drills up only for drill-down elements, refreshes the whole viewer, then relays the
        /// buttons because drill-up availability may have changed.
        /// </summary>
        private static void AttachDrillUpButtonEvents(IStiActionButtons buttons, IStiElement element)
        {
            if (buttons.DrillUpButton == null)
                return;

            buttons.DrillUpButton.Click += (sender, e) =>
            {
                if (element is IStiDrillDownElement)
                {
                    StiDrillDownHelper.DrillUp(element);

                    var control = (sender as Control)?.Parent;
                    RefreshViewer(control);
                    RefreshButtonsVisibility(buttons, element);
                }
            };
        }

        /// <summary>
        /// Drilling down happens in two steps: this click only turns on selection mode on the
        /// holder, which swaps the visible buttons to cancel and apply.
        /// </summary>
        private static void AttachDrillDownButtonEvents(IStiActionButtons buttons, IStiElement element)
        {
            if (buttons.DrillDownButton == null)
                return;

            buttons.DrillDownButton.Click += (sender, e) =>
            {
                var holder = (sender as Control)?.Parent as StiHolderElementControl;
                if (holder == null)
                    return;

                holder.IsDrillSelectionActivated = true;

                RefreshButtonsVisibility(buttons, element);
            };
        }

        /// <summary>
        /// Applies drill-down for chart children only. Filters are taken from the chart before
        /// DrillDown uses them; then selection mode ends, the chart's user filters are removed, and
        /// the viewer and buttons are refreshed. Filters must be read before RemoveFilter, because
        /// that call clears them.
        /// </summary>
        private static void AttachDrillDownSelectedButtonEvents(IStiActionButtons buttons, IStiElement element)
        {
            if (buttons.DrillDownSelectedButton == null)
                return;

            buttons.DrillDownSelectedButton.Click += (sender, e) =>
            {
                var holder = (sender as Control)?.Parent as StiHolderElementControl;
                if (holder == null)
                    return;

                if (!(holder.Child is StiChartElementControl chartElementControl))
                    return;

                var filters = chartElementControl.GetFilters(true);

                StiDrillDownHelper.DrillDown(chartElementControl.ChartElement, filters);

                holder.IsDrillSelectionActivated = false;
                holder.Child.Invalidate();

                //Remove current user filters
                chartElementControl.RemoveFilter();

                RefreshViewer(chartElementControl);
                RefreshButtonsVisibility(buttons, element);
            };
        }

        /// <summary>
        /// Cancel clears any chart geometry selection and leaves selection mode without drilling.
        /// </summary>
        private static void AttachDrillCancelButtonEvents(IStiActionButtons buttons, IStiElement element)
        {
            if (buttons.DrillDownCancelButton == null)
                return;

            buttons.DrillDownCancelButton.Click += (sender, e) =>
            {
                var holder=  (sender as Control)?.Parent as StiHolderElementControl;
                if (holder == null)
                    return;

                (holder.Child as StiChartElementControl)?.ResetGeomSelection();

                holder.IsDrillSelectionActivated = false;
                holder.Child.Invalidate();

                RefreshButtonsVisibility(buttons, element);
            };
        }

        /// <summary>
        /// Each CheckedChanged flips the persisted setting instead of reading Checked, so the saved
        /// value and the checkbox stay in step only while every change goes through this handler.
        /// The image, tooltip and holder are then updated to the new value.
        /// </summary>
        private static void AttachFilterMultiOptionButtonEvents(IStiActionButtons buttons, IStiElement element)
        {
            if (buttons.FilterMultiOptionButton == null)
                return;

            buttons.FilterMultiOptionButton.CheckedChanged += (sender, e) =>
            {
                var refreshParams = (sender as Control)?.Parent;

                InvertFilterMultiOption(element);

                buttons.FilterMultiOptionButton.SetImageOrIcon(GetFilterMultiOptionIcon(element),
                    GetFilterMultiOptionImage(element));
                buttons.FilterMultiOptionButton.RefreshToolTip();

                (refreshParams as StiHolderElementControl)?.SwitchFilterMultiOption();
            };
        }

        /// <summary>
        /// Clears filters in both the holder and the viewer, then hides both filter buttons at once
        /// instead of waiting for the next layout pass.
        /// </summary>
        private static void AttachRemoveFilterButtonEvents(IStiActionButtons buttons, IStiElement element)
        {
            if (buttons.RemoveFilterButton == null)
                return;

            buttons.RemoveFilterButton.Click += (sender, e) =>
            {
                var refreshParams = (sender as Control)?.Parent;
                (refreshParams as StiHolderElementControl)?.RemoveFilter();
                StiDashboardViewerHelper.FindViewer(refreshParams)?.RemoveFilter(element);

                if (buttons.RemoveFilterButton != null)
                    buttons.RemoveFilterButton.Visible = false;

                if (buttons.FilterMultiOptionButton != null)
                    buttons.FilterMultiOptionButton.Visible = false;
            };
        }

        /// <summary>
        /// After closing full screen the viewer's buttons are refreshed for its report.
        /// </summary>
        private static void AttachCloseFullScreenButtonEvents(IStiActionButtons buttons)
        {
            if (buttons.CloseFullScreenButton == null)
                return;

            buttons.CloseFullScreenButton.Click += (sender, e) =>
            {
                var control = (sender as Control)?.Parent;
                var viewer = StiDashboardViewerHelper.FindViewer(control);
                if (viewer != null)
                {
                    viewer.ElementFullScreen.Close();
                    viewer.RefreshViewerButtons(viewer.Report);
                }
            };
        }

        /// <summary>
        /// Reloads StiSettings on every call and reads the flag stored under the element's key, so
        /// each element keeps its own multi-option setting.
        /// </summary>
        public static bool GetFilterMultiOption(IStiElement element)
        {
            StiSettings.Load();
            return StiSettings.GetBool("DashboardViewer-FilterMultiOption", element.GetKey());
        }

        /// <summary>
        /// Reads the current value, which reloads the settings, then stores its negation and saves,
        /// so each call toggles the persisted flag once.
        /// </summary>
        private static void InvertFilterMultiOption(IStiElement element)
        {
            StiSettings.Set("DashboardViewer-FilterMultiOption", element.GetKey(), !GetFilterMultiOption(element));
            StiSettings.Save();
        }

        /// <summary>
        /// The image set comes from the report's preview options, with Monoline when none is set,
        /// and the theme follows the element's dark style. The flag chooses the On or Off image.
        /// </summary>
        private static Image GetFilterMultiOptionImage(IStiElement element)
        {
            StiDashboardViewerUIIconSet iconSet = element.Report.PreviewToolBarOptions.DashboardIconSet ?? StiDashboardViewerUIIconSet.Monoline;
            StiControlTheme theme = StiDashboardStyleHelper.IsDarkStyle(element)
                ? StiControlTheme.Dark
                : StiControlTheme.Light;
            return GetFilterMultiOption(element)
                ? StiDashboardViewerImages.Actions.FilterMultiOptionOn(iconSet, theme)
                : StiDashboardViewerImages.Actions.FilterMultiOptionOff(iconSet, theme);
        }

        private static StiSymbolIcon GetFilterMultiOptionIcon(IStiElement element)
        {
            return GetFilterMultiOption(element) ? StiSymbolIcon.FilterOn : StiSymbolIcon.FilterOff;
        }

        /// <summary>
        /// Does nothing when no viewer is found above the control.
        /// </summary>
        private static void RefreshViewer(Control control)
        {
            StiDashboardViewerHelper.FindViewer(control)?.RefreshViewer();
        }

        /// <summary>
        /// Horizontal gap of 4 logical pixels scaled to the UI; it is used for the right margin,
        /// the space between buttons and the separator before the view-state group.
        /// </summary>
        private static int GetHorDistance()
        {
            return StiScaleUI.XXI(4);
        }

        /// <summary>
        /// Top margin of 4 logical pixels scaled vertically; it is the fixed Y for all buttons
        /// created.
        /// </summary>
        private static int GetVertDistance()
        {
            return StiScaleUI.YYI(4);
        }
    }
}
