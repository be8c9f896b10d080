/*
 * Builds and drives a layout toolbar for the WPF report designer, with buttons to align, size,
 * space, center, reorder, lock and link the selected components. Init reads each Show option once
 * and creates only the buttons whose option is true, storing them in the fields. It then docks the
 * toolbar, sets the tooltips and subscribes Refresh to the designer's refresh event. Refresh
 * enables or disables button groups from the number of selected components the restrictions helper
 * allows changing, and copies the current page's lock and link state into the two toggles. Each
 * click handler, and the public Invoke method that calls it, forwards the Designer to the matching
 * StiActions.Layout action.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.WpfDesign.Images;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Designer, Report, ToolBar, loadedCultureName and the toolbar-building helpers
    /// (CreateToolbar, Add, AddToolButtonSeparator, AddToolbarToDockSite) are not declared in this
    /// non-partial class, so they come from StiWpfToolbarService.
    /// </summary>
    public class StiWpfLayoutToolbarService : StiWpfToolbarService
    {
        #region Fields
        /// <summary>
        /// Each button field stays null when its Show option is false or the designer has no
        /// toolbars, so Refresh and LocalizeSuperToolTip check every field for null before touching
        /// it.
        /// </summary>
        private StiButton3 tbAlignToGrid;
        private StiButton3 tbAlignLeft;
        private StiButton3 tbAlignCenter;
        private StiButton3 tbAlignRight;
        private StiButton3 tbAlignTop;
        private StiButton3 tbAlignMiddle;
        private StiButton3 tbAlignBottom;
        private StiButton3 tbMakeSameSize;
        private StiButton3 tbMakeSameWidth;
        private StiButton3 tbMakeSameHeight;
        private StiButton3 tbMakeVerticalSpacingEqual;
        private StiButton3 tbMakeHorizontalSpacingEqual;
        private StiButton3 tbCenterVertically;
        private StiButton3 tbCenterHorizontally;
        private StiButton3 tbBringToFront;
        private StiButton3 tbSendToBack;
        private StiButton3 tbMoveForward;
        private StiButton3 tbMoveBackward;
        /// <summary>
        /// The two toggles' IsChecked both shows the current page state (written by Refresh) and is
        /// read by the lock and link click handlers as the value to apply.
        /// </summary>
        private StiToggleButton4 tbLock;
        private StiToggleButton4 tbLink;
        #endregion

        #region Properties
        /// <summary>
        /// Looked up on every read, so the name follows the current localization culture.
        /// </summary>
        public override string ServiceName
        {
            get
            {
                return StiLocalization.Get("Toolbars", "ToolbarLayout");
            }
        }

        /// <summary>
        /// Fixed values for the Position, DefaultDockLine and DefaultDock overrides; nothing in
        /// this class reads them, so they take effect only through code that consumes the
        /// overrides.
        /// </summary>
        public override int Position
        {
            get
            {
                return 5;
            }
        }

        public override int DefaultDockLine
        {
            get
            {
                return 1;
            }
        }

        public override Dock DefaultDock
        {
            get
            {
                return Dock.Top;
            }
        }
        #endregion

        #region Parameters

        /// <summary>
        /// Every Show parameter reads and writes a static option under
        /// StiOptions.Designer.Toolbars.LayoutToolbar, so a value set through one instance applies
        /// to all designers. Init reads the option only once, so it must be set before Init to add
        /// or omit the button. DefaultValue(true) is attribute metadata only and does not assign
        /// the option.
        /// </summary>
        [StiServiceParam, Browsable(false), DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Internal)]
        public bool ShowAlignToGrid
        {
            get
            {
                return StiOptions.Designer.Toolbars.LayoutToolbar.ShowAlignToGrid;
            }
            set
            {
                StiOptions.Designer.Toolbars.LayoutToolbar.ShowAlignToGrid = value;
            }
        }

        /// <summary>
        /// When false, tbAlignLeft is never created; the left, center and right buttons sit between
        /// the same two separators.
        /// </summary>
        [StiServiceParam, Browsable(false), DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Internal)]
        public bool ShowAlignLeft
        {
            get
            {
                return StiOptions.Designer.Toolbars.LayoutToolbar.ShowAlignLeft;
            }
            set
            {
                StiOptions.Designer.Toolbars.LayoutToolbar.ShowAlignLeft = value;
            }
        }

        [StiServiceParam, Browsable(false), DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Internal)]
        public bool ShowAlignCenter
        {
            get
            {
                return StiOptions.Designer.Toolbars.LayoutToolbar.ShowAlignCenter;
            }
            set
            {
                StiOptions.Designer.Toolbars.LayoutToolbar.ShowAlignCenter = value;
            }
        }

        [StiServiceParam, Browsable(false), DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Internal)]
        public bool ShowAlignRight
        {
            get
            {
                return StiOptions.Designer.Toolbars.LayoutToolbar.ShowAlignRight;
            }
            set
            {
                StiOptions.Designer.Toolbars.LayoutToolbar.ShowAlignRight = value;
            }
        }

        /// <summary>
        /// When false, tbAlignTop is never created; the top, middle and bottom buttons share one
        /// separator group.
        /// </summary>
        [StiServiceParam, Browsable(false), DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Internal)]
        public bool ShowAlignTop
        {
            get
            {
                return StiOptions.Designer.Toolbars.LayoutToolbar.ShowAlignTop;
            }
            set
            {
                StiOptions.Designer.Toolbars.LayoutToolbar.ShowAlignTop = value;
            }
        }

        [StiServiceParam, Browsable(false), DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Internal)]
        public bool ShowAlignMiddle
        {
            get
            {
                return StiOptions.Designer.Toolbars.LayoutToolbar.ShowAlignMiddle;
            }
            set
            {
                StiOptions.Designer.Toolbars.LayoutToolbar.ShowAlignMiddle = value;
            }
        }

        [StiServiceParam, Browsable(false), DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Internal)]
        public bool ShowAlignBottom
        {
            get
            {
                return StiOptions.Designer.Toolbars.LayoutToolbar.ShowAlignBottom;
            }
            set
            {
                StiOptions.Designer.Toolbars.LayoutToolbar.ShowAlignBottom = value;
            }
        }

        /// <summary>
        /// When false, tbMakeSameSize stays null, so Refresh neither enables it nor writes its
        /// selection-based hint.
        /// </summary>
        [StiServiceParam, Browsable(false), DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Internal)]
        public bool ShowMakeSameSize
        {
            get
            {
                return StiOptions.Designer.Toolbars.LayoutToolbar.ShowMakeSameSize;
            }
            set
            {
                StiOptions.Designer.Toolbars.LayoutToolbar.ShowMakeSameSize = value;
            }
        }

        [StiServiceParam, Browsable(false), DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Internal)]
        public bool ShowMakeSameWidth
        {
            get
            {
                return StiOptions.Designer.Toolbars.LayoutToolbar.ShowMakeSameWidth;
            }
            set
            {
                StiOptions.Designer.Toolbars.LayoutToolbar.ShowMakeSameWidth = value;
            }
        }

        [StiServiceParam, Browsable(false), DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Internal)]
        public bool ShowMakeSameHeight
        {
            get
            {
                return StiOptions.Designer.Toolbars.LayoutToolbar.ShowMakeSameHeight;
            }
            set
            {
                StiOptions.Designer.Toolbars.LayoutToolbar.ShowMakeSameHeight = value;
            }
        }

        /// <summary>
        /// Init adds the horizontal spacing button before the vertical one, regardless of the order
        /// in which these two properties are declared.
        /// </summary>
        [StiServiceParam, Browsable(false), DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Internal)]
        public bool ShowMakeVerticalSpacingEqual
        {
            get
            {
                return StiOptions.Designer.Toolbars.LayoutToolbar.ShowMakeVerticalSpacingEqual;
            }
            set
            {
                StiOptions.Designer.Toolbars.LayoutToolbar.ShowMakeVerticalSpacingEqual = value;
            }
        }

        [StiServiceParam, Browsable(false), DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Internal)]
        public bool ShowMakeHorizontalSpacingEqual
        {
            get
            {
                return StiOptions.Designer.Toolbars.LayoutToolbar.ShowMakeHorizontalSpacingEqual;
            }
            set
            {
                StiOptions.Designer.Toolbars.LayoutToolbar.ShowMakeHorizontalSpacingEqual = value;
            }
        }

        [StiServiceParam, Browsable(false), DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Internal)]
        public bool ShowCenterVertically
        {
            get
            {
                return StiOptions.Designer.Toolbars.LayoutToolbar.ShowCenterVertically;
            }
            set
            {
                StiOptions.Designer.Toolbars.LayoutToolbar.ShowCenterVertically = value;
            }
        }

        [StiServiceParam, Browsable(false), DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Internal)]
        public bool ShowCenterHorizontally
        {
            get
            {
                return StiOptions.Designer.Toolbars.LayoutToolbar.ShowCenterHorizontally;
            }
            set
            {
                StiOptions.Designer.Toolbars.LayoutToolbar.ShowCenterHorizontally = value;
            }
        }

        /// <summary>
        /// When false, tbBringToFront stays null, and the BringToFrontButtonEnabled property below
        /// reads that field directly.
        /// </summary>
        [StiServiceParam, Browsable(false), DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Internal)]
        public bool ShowBringToFront
        {
            get
            {
                return StiOptions.Designer.Toolbars.LayoutToolbar.ShowBringToFront;
            }
            set
            {
                StiOptions.Designer.Toolbars.LayoutToolbar.ShowBringToFront = value;
            }
        }

        [StiServiceParam, Browsable(false), DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Internal)]
        public bool ShowSendToBack
        {
            get
            {
                return StiOptions.Designer.Toolbars.LayoutToolbar.ShowSendToBack;
            }
            set
            {
                StiOptions.Designer.Toolbars.LayoutToolbar.ShowSendToBack = value;
            }
        }

        [StiServiceParam, Browsable(false), DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Internal)]
        public bool ShowMoveForward
        {
            get
            {
                return StiOptions.Designer.Toolbars.LayoutToolbar.ShowMoveForward;
            }
            set
            {
                StiOptions.Designer.Toolbars.LayoutToolbar.ShowMoveForward = value;
            }
        }

        [StiServiceParam, Browsable(false), DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Internal)]
        public bool ShowMoveBackward
        {
            get
            {
                return StiOptions.Designer.Toolbars.LayoutToolbar.ShowMoveBackward;
            }
            set
            {
                StiOptions.Designer.Toolbars.LayoutToolbar.ShowMoveBackward = value;
            }
        }

        /// <summary>
        /// When false, tbLock stays null, and Refresh skips writing the page's lock state into it.
        /// </summary>
        [StiServiceParam, Browsable(false), DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Internal)]
        public bool ShowLock
        {
            get
            {
                return StiOptions.Designer.Toolbars.LayoutToolbar.ShowLock;
            }
            set
            {
                StiOptions.Designer.Toolbars.LayoutToolbar.ShowLock = value;
            }
        }

        [StiServiceParam, Browsable(false), DefaultValue(true)]
        [StiCategory("Parameters", StiCategorySource.Internal)]
        public bool ShowLink
        {
            get
            {
                return StiOptions.Designer.Toolbars.LayoutToolbar.ShowLink;
            }
            set
            {
                StiOptions.Designer.Toolbars.LayoutToolbar.ShowLink = value;
            }
        }
        #endregion

        /// <summary>
        /// Reads and writes the button's IsEnabled directly. Refresh rewrites it on each designer
        /// refresh whenever its rule disagrees, so a value set here lasts only until the next
        /// refresh while the toolbar is visible.
        /// </summary>
        public bool BringToFrontButtonEnabled
        {
            get
            {
                return tbBringToFront.IsEnabled;
            }
            set
            {
                tbBringToFront.IsEnabled = value;
            }
        }

        /// <summary>
        /// Same as BringToFrontButtonEnabled, for the send-to-back button; Refresh overrides it
        /// under the same z-order rule.
        /// </summary>
        public bool SendToBackButtonEnabled
        {
            get
            {
                return tbSendToBack.IsEnabled;
            }
            set
            {
                tbSendToBack.IsEnabled = value;
            }
        }

        /// <summary>
        /// Recomputes button states on each designer refresh event. It takes the selected
        /// components the user may change, then applies three independent rules: z-order buttons,
        /// then lock/link/grid/center buttons, then align/size/spacing buttons. Each write happens
        /// only when the current IsEnabled differs, so an unchanged state causes no property
        /// change.
        /// </summary>
        private void Refresh(object sender, EventArgs e)
        {
            // With no toolbars, Init returned before creating anything and never subscribed this
            // handler, so this guard matters only if the handler is attached some other way.
            if (!Designer.IsToolBarsPresent) return;

            // A hidden toolbar keeps its old states; they are recomputed on the first refresh
            // after it becomes visible.
            if (ToolBar.Visibility == Visibility.Visible)
            {
                // Only selected components that StiRestrictionsHelper.IsAllowChange accepts are
                // counted. For example, two selected components with one restricted give a count
                // of 1, which disables the align and same-size buttons further down.
                var components = new StiComponentsCollection();
                foreach (StiComponent comp in Designer.SelectedComponentsOnPage)
                {

                    if (StiRestrictionsHelper.IsAllowChange(comp)) //restriction
                        components.Add(comp);
                }

                if (components.Count >= 1 && Report != null)
                {
                    // After sorting by selection tick, the component at index 0 is the one whose
                    // name is put into the three same-size hints.
                    components.SortBySelectionTick();

                    if (tbMakeSameSize != null)
                    {
                        // These three buttons get their hint here rather than in
                        // LocalizeSuperToolTip, because the text includes a component name. When
                        // no allowed component is selected, the previous hint is left in place.
                        tbMakeSameSize.ToolTip = StiHint.CreateHint(string.Format(StiLocalization.Get("Toolbars", "MakeSameSize"), components[0].Name));
                    }
                    if (tbMakeSameWidth != null)
                    {
                        tbMakeSameWidth.ToolTip = StiHint.CreateHint(string.Format(StiLocalization.Get("Toolbars", "MakeSameWidth"), components[0].Name));
                    }
                    if (tbMakeSameHeight != null)
                    {
                        tbMakeSameHeight.ToolTip = StiHint.CreateHint(string.Format(StiLocalization.Get("Toolbars", "MakeSameHeight"), components[0].Name));
                    }
                }

                // Z-order buttons need at least one allowed selected component and at least two
                // components on the page. For example, one selected out of three gives enabled
                // buttons, while a page holding a single component keeps them disabled even when
                // that component is selected.
                if (components.Count >= 1 && Designer.ComponentsOnPage.Count >= 2 && Report != null)
                {
                    // Checking IsEnabled first means the property is written only on an actual
                    // change; the same pattern repeats through the rest of Refresh.
                    if (tbBringToFront != null && !tbBringToFront.IsEnabled) tbBringToFront.IsEnabled = true;
                    if (tbSendToBack != null && !tbSendToBack.IsEnabled) tbSendToBack.IsEnabled = true;
                    if (tbMoveForward != null && !tbMoveForward.IsEnabled) tbMoveForward.IsEnabled = true;
                    if (tbMoveBackward != null && !tbMoveBackward.IsEnabled) tbMoveBackward.IsEnabled = true;
                }
                else
                {
                    if (tbBringToFront != null && tbBringToFront.IsEnabled) tbBringToFront.IsEnabled = false;
                    if (tbSendToBack != null && tbSendToBack.IsEnabled) tbSendToBack.IsEnabled = false;
                    if (tbMoveForward != null && tbMoveForward.IsEnabled) tbMoveForward.IsEnabled = false;
                    if (tbMoveBackward != null && tbMoveBackward.IsEnabled) tbMoveBackward.IsEnabled = false;
                }

                // Lock, link, align-to-grid and the two centering buttons need only one allowed
                // selected component on a page that has at least one component.
                if (components.Count >= 1 && Designer.ComponentsOnPage.Count >= 1 && Report != null)
                {
                    if (tbLock != null && !tbLock.IsEnabled) tbLock.IsEnabled = true;
                    if (tbLink != null && !tbLink.IsEnabled) tbLink.IsEnabled = true;

                    object value;
                    // The lock state is read from the current page cast to StiContainer. GetLock
                    // returns an object: null leaves the toggle unchecked, otherwise the value is
                    // unboxed as bool.
                    value = ((StiContainer)Designer.Report.GetCurrentPage()).GetLock();
                    if (value == null) { if (tbLock != null) tbLock.IsChecked = false; }
                    else { if (tbLock != null) tbLock.IsChecked = (bool)value; }

                    // The link toggle follows the same rule, using the page's GetLink result.
                    value = ((StiContainer)Designer.Report.GetCurrentPage()).GetLink();
                    if (value == null) { if (tbLink != null) tbLink.IsChecked = false; }
                    else { if (tbLink != null) tbLink.IsChecked = (bool)value; }

                    // These three act on a single component, so they share the lock/link threshold
                    // rather than the two-component rule below.
                    if (tbAlignToGrid != null && !tbAlignToGrid.IsEnabled) tbAlignToGrid.IsEnabled = true;
                    if (tbCenterHorizontally != null && !tbCenterHorizontally.IsEnabled) tbCenterHorizontally.IsEnabled = true;
                    if (tbCenterVertically != null && !tbCenterVertically.IsEnabled) tbCenterVertically.IsEnabled = true;
                }
                else
                {
                    if (tbLock != null && tbLock.IsEnabled) tbLock.IsEnabled = false;
                    if (tbLink != null && tbLink.IsEnabled) tbLink.IsEnabled = false;
                    if (tbAlignToGrid != null && tbAlignToGrid.IsEnabled) tbAlignToGrid.IsEnabled = false;
                    if (tbCenterHorizontally != null && tbCenterHorizontally.IsEnabled) tbCenterHorizontally.IsEnabled = false;
                    if (tbCenterVertically != null && tbCenterVertically.IsEnabled) tbCenterVertically.IsEnabled = false;
                }

                // Align, same-size and equal-spacing buttons need at least two allowed components.
                // One selection disables them all, two or more enable them all, and a null Report
                // disables them regardless of the count.
                if (components.Count < 2 || Report == null)
                {
                    if (tbAlignLeft != null && tbAlignLeft.IsEnabled) tbAlignLeft.IsEnabled = false;
                    if (tbAlignCenter != null && tbAlignCenter.IsEnabled) tbAlignCenter.IsEnabled = false;
                    if (tbAlignRight != null && tbAlignRight.IsEnabled) tbAlignRight.IsEnabled = false;
                    if (tbAlignTop != null && tbAlignTop.IsEnabled) tbAlignTop.IsEnabled = false;
                    if (tbAlignMiddle != null && tbAlignMiddle.IsEnabled) tbAlignMiddle.IsEnabled = false;
                    if (tbAlignBottom != null && tbAlignBottom.IsEnabled) tbAlignBottom.IsEnabled = false;
                    if (tbMakeSameSize != null && tbMakeSameSize.IsEnabled) tbMakeSameSize.IsEnabled = false;
                    if (tbMakeSameWidth != null && tbMakeSameWidth.IsEnabled) tbMakeSameWidth.IsEnabled = false;
                    if (tbMakeSameHeight != null && tbMakeSameHeight.IsEnabled) tbMakeSameHeight.IsEnabled = false;
                    if (tbMakeHorizontalSpacingEqual != null && tbMakeHorizontalSpacingEqual.IsEnabled) tbMakeHorizontalSpacingEqual.IsEnabled = false;
                    if (tbMakeVerticalSpacingEqual != null && tbMakeVerticalSpacingEqual.IsEnabled) tbMakeVerticalSpacingEqual.IsEnabled = false;
                }
                else
                {
                    if (tbAlignLeft != null && !tbAlignLeft.IsEnabled) tbAlignLeft.IsEnabled = true;
                    if (tbAlignCenter != null && !tbAlignCenter.IsEnabled) tbAlignCenter.IsEnabled = true;
                    if (tbAlignRight != null && !tbAlignRight.IsEnabled) tbAlignRight.IsEnabled = true;
                    if (tbAlignTop != null && !tbAlignTop.IsEnabled) tbAlignTop.IsEnabled = true;
                    if (tbAlignMiddle != null && !tbAlignMiddle.IsEnabled) tbAlignMiddle.IsEnabled = true;
                    if (tbAlignBottom != null && !tbAlignBottom.IsEnabled) tbAlignBottom.IsEnabled = true;
                    if (tbMakeSameSize != null && !tbMakeSameSize.IsEnabled) tbMakeSameSize.IsEnabled = true;
                    if (tbMakeSameWidth != null && !tbMakeSameWidth.IsEnabled) tbMakeSameWidth.IsEnabled = true;
                    if (tbMakeSameHeight != null && !tbMakeSameHeight.IsEnabled) tbMakeSameHeight.IsEnabled = true;
                    if (tbMakeHorizontalSpacingEqual != null && !tbMakeHorizontalSpacingEqual.IsEnabled) tbMakeHorizontalSpacingEqual.IsEnabled = true;
                    if (tbMakeVerticalSpacingEqual != null && !tbMakeVerticalSpacingEqual.IsEnabled) tbMakeVerticalSpacingEqual.IsEnabled = true;
                }
            }
        }
        #region Events
        /// <summary>
        /// The handlers ignore sender and e, which is what lets the Invoke methods below call them
        /// with null and EventArgs.Empty.
        /// </summary>
        private void tbAlignToGrid_Click(object sender, EventArgs e)
        {
            StiActions.Layout.InvokeAlignToGrid(Designer);
        }

        private void tbAlignLeft_Click(object sender, EventArgs e)
        {
            StiActions.Layout.InvokeAlignLeft(Designer);
        }

        private void tbAlignCenter_Click(object sender, EventArgs e)
        {
            StiActions.Layout.InvokeAlignCenter(Designer);
        }

        private void tbAlignRight_Click(object sender, EventArgs e)
        {
            StiActions.Layout.InvokeAlignRight(Designer);
        }

        private void tbAlignTop_Click(object sender, EventArgs e)
        {
            StiActions.Layout.InvokeAlignTop(Designer);
        }

        private void tbAlignMiddle_Click(object sender, EventArgs e)
        {
            StiActions.Layout.InvokeAlignMiddle(Designer);
        }

        private void tbAlignBottom_Click(object sender, EventArgs e)
        {
            StiActions.Layout.InvokeAlignBottom(Designer);
        }

        private void tbMakeSameSize_Click(object sender, EventArgs e)
        {
            StiActions.Layout.InvokeMakeSameSize(Designer);
        }

        private void tbMakeSameWidth_Click(object sender, EventArgs e)
        {
            StiActions.Layout.InvokeMakeSameWidth(Designer);
        }

        private void tbMakeSameHeight_Click(object sender, EventArgs e)
        {
            StiActions.Layout.InvokeMakeSameHeight(Designer);
        }

        private void tbMakeHorizontalSpacingEqual_Click(object sender, EventArgs e)
        {
            StiActions.Layout.InvokeMakeHorizontalSpacingEqual(Designer);
        }

        private void tbMakeVerticalSpacingEqual_Click(object sender, EventArgs e)
        {
            StiActions.Layout.InvokeMakeVerticalSpacingEqual(Designer);
        }

        private void tbCenterVertically_Click(object sender, EventArgs e)
        {
            StiActions.Layout.InvokeCenterVertically(Designer);
        }

        private void tbCenterHorizontally_Click(object sender, EventArgs e)
        {
            StiActions.Layout.InvokeCenterHorizontally(Designer);
        }

        private void tbBringToFront_Click(object sender, EventArgs e)
        {
            StiActions.Layout.InvokeBringToFront(Designer);
        }

        private void tbSendToBack_Click(object sender, EventArgs e)
        {
            StiActions.Layout.InvokeSendToBack(Designer);
        }

        private void tbMoveForward_Click(object sender, EventArgs e)
        {
            StiActions.Layout.InvokeMoveForward(Designer);
        }

        private void tbMoveBackward_Click(object sender, EventArgs e)
        {
            StiActions.Layout.InvokeMoveBackward(Designer);
        }

        /// <summary>
        /// Passes the toggle's IsChecked as the value to apply, with a null IsChecked read as
        /// false.
        /// </summary>
        private void tbLock_Click(object sender, EventArgs e)
        {
            StiActions.Layout.InvokeLock(Designer, tbLock.IsChecked.GetValueOrDefault());
        }

        /// <summary>
        /// Same as the lock handler: the link toggle's IsChecked, null read as false, is passed to
        /// InvokeLink.
        /// </summary>
        private void tbLink_Click(object sender, EventArgs e)
        {
            StiActions.Layout.InvokeLink(Designer, tbLink.IsChecked.GetValueOrDefault());
        }

        /// <summary>
        /// Each public Invoke method runs the same action as clicking its button, by calling the
        /// private handler directly.
        /// </summary>
        public void InvokeAlignToGrid()
        {
            tbAlignToGrid_Click(null, EventArgs.Empty);
        }

        public void InvokeAlignLeft()
        {
            tbAlignLeft_Click(null, EventArgs.Empty);
        }

        public void InvokeAlignCenter()
        {
            tbAlignCenter_Click(null, EventArgs.Empty);
        }

        public void InvokeAlignRight()
        {
            tbAlignRight_Click(null, EventArgs.Empty);
        }

        public void InvokeAlignTop()
        {
            tbAlignTop_Click(null, EventArgs.Empty);
        }

        public void InvokeAlignMiddle()
        {
            tbAlignMiddle_Click(null, EventArgs.Empty);
        }

        public void InvokeAlignBottom()
        {
            tbAlignBottom_Click(null, EventArgs.Empty);
        }

        public void InvokeMakeSameSize()
        {
            tbMakeSameSize_Click(null, EventArgs.Empty);
        }

        public void InvokeMakeSameWidth()
        {
            tbMakeSameWidth_Click(null, EventArgs.Empty);
        }

        public void InvokeMakeSameHeight()
        {
            tbMakeSameHeight_Click(null, EventArgs.Empty);
        }

        public void InvokeMakeHorizontalSpacingEqual()
        {
            tbMakeHorizontalSpacingEqual_Click(null, EventArgs.Empty);
        }

        public void InvokeMakeVerticalSpacingEqual()
        {
            tbMakeVerticalSpacingEqual_Click(null, EventArgs.Empty);
        }

        public void InvokeCenterVertically()
        {
            tbCenterVertically_Click(null, EventArgs.Empty);
        }

        public void InvokeCenterHorizontally()
        {
            tbCenterHorizontally_Click(null, EventArgs.Empty);
        }

        public void InvokeBringToFront()
        {
            tbBringToFront_Click(null, EventArgs.Empty);
        }

        public void InvokeSendToBack()
        {
            tbSendToBack_Click(null, EventArgs.Empty);
        }

        public void InvokeMoveForward()
        {
            tbMoveForward_Click(null, EventArgs.Empty);
        }

        public void InvokeMoveBackward()
        {
            tbMoveBackward_Click(null, EventArgs.Empty);
        }

        /// <summary>
        /// Does not flip the toggle; it applies whatever tbLock currently shows, so callers that
        /// want a change must set IsChecked first.
        /// </summary>
        public void InvokeLock()
        {
            tbLock_Click(null, EventArgs.Empty);
        }

        /// <summary>
        /// Like InvokeLock, this applies the link toggle's current IsChecked rather than inverting
        /// it.
        /// </summary>
        public void InvokeLink()
        {
            tbLink_Click(null, EventArgs.Empty);
        }
        #endregion

        /// <summary>
        /// Without a designer, the search falls back to the global toolbar list in
        /// StiWpfDesignerOptions.
        /// </summary>
        public static StiWpfLayoutToolbarService GetService()
        {
            return GetService(null);
        }

        /// <summary>
        /// With a null designer, StiWpfDesignerOptions.Toolbars is searched for an exact type
        /// match, so a subclass is not found. Otherwise the designer's registered
        /// StiWpfToolbarService services are filtered with OfType, which also matches subclasses.
        /// Both paths return null when nothing matches.
        /// </summary>
        public static StiWpfLayoutToolbarService GetService(StiWpfDesignerControl designer)
        {
            if (designer == null)
            {
                return StiWpfDesignerOptions.Toolbars.FirstOrDefault(c => c.GetType() == typeof(StiWpfLayoutToolbarService)) as StiWpfLayoutToolbarService;
            }
            else
            {
                return designer.Services.GetServices(typeof(StiWpfToolbarService)).OfType<StiWpfLayoutToolbarService>().FirstOrDefault();
            }            
        }

        /// <summary>
        /// The base class is localized first, then the designer tooltips are refreshed for the
        /// current culture.
        /// </summary>
        public override void Localize()
        {
            base.Localize();
            LocalizeSuperToolTip();
        }

        /// <summary>
        /// Returns at once when the culture has not changed since the last run, so repeated calls
        /// cost nothing. Recording the culture before building the tooltips means a second call
        /// with the same culture is skipped. The three same-size buttons are not handled here;
        /// Refresh sets their hints instead.
        /// </summary>
        private void LocalizeSuperToolTip()
        {
            if (loadedCultureName == StiLocalization.CultureName) return;
            loadedCultureName = StiLocalization.CultureName;

            // Every button's tooltip uses this same help link.
            string href = StiHelpProvider.Designer.RibbonTabLayoutArrange;

            // Passes the button, the toolbar, the localized title, and a separate key string that
            // does not always match the localization key ("AlignLeft" next to "AlignComponentLeft"
            // below). Both must be kept in step when a button is renamed.
            if (tbAlignToGrid != null)
                Designer.ToolTipService.SetDesignerToolTip(
                    tbAlignToGrid,
                    ToolBar,
                    StiLocalization.Get("Toolbars", "AlignToGrid"),
                    null,
                    "AlignToGrid",
                    null,
                    href);

            // Here the localization key and the key string differ, unlike the align-to-grid entry
            // above.
            if (tbAlignLeft != null)
                Designer.ToolTipService.SetDesignerToolTip(
                    tbAlignLeft,
                    ToolBar,
                    StiLocalization.Get("Toolbars", "AlignLeft"),
                    null,
                    "AlignComponentLeft",
                    null,
                    href);

            if (tbAlignCenter != null)
                Designer.ToolTipService.SetDesignerToolTip(
                    tbAlignCenter,
                    ToolBar,
                    StiLocalization.Get("Toolbars", "AlignCenter"),
                    null,
                    "AlignComponentCenter",
                    null,
                    href);

            if (tbAlignRight != null)
                Designer.ToolTipService.SetDesignerToolTip(
                    tbAlignRight,
                    ToolBar,
                    StiLocalization.Get("Toolbars", "AlignRight"),
                    null,
                    "AlignComponentRight",
                    null,
                    href);

            if (tbAlignTop != null)
                Designer.ToolTipService.SetDesignerToolTip(
                    tbAlignTop,
                    ToolBar,
                    StiLocalization.Get("Toolbars", "AlignTop"),
                    null,
                    "AlignComponentTop",
                    null,
                    href);

            if (tbAlignMiddle != null)
                Designer.ToolTipService.SetDesignerToolTip(
                    tbAlignMiddle,
                    ToolBar,
                    StiLocalization.Get("Toolbars", "AlignMiddle"),
                    null,
                   "AlignComponentMiddle",
                    null,
                    href);

            if (tbAlignBottom != null)
                Designer.ToolTipService.SetDesignerToolTip(
                    tbAlignBottom,
                    ToolBar,
                    StiLocalization.Get("Toolbars", "AlignBottom"),
                    null,
                    "AlignComponentBottom",
                    null,
                    href);

            if (tbMakeHorizontalSpacingEqual != null)
                Designer.ToolTipService.SetDesignerToolTip(
                    tbMakeHorizontalSpacingEqual,
                    ToolBar,
                    StiLocalization.Get("Toolbars", "MakeHorizontalSpacingEqual"),
                    null,
                    "MakeHorizontalSpacingEqual",
                    null,
                    href);

            if (tbMakeVerticalSpacingEqual != null)
                Designer.ToolTipService.SetDesignerToolTip(
                    tbMakeVerticalSpacingEqual,
                    ToolBar,
                    StiLocalization.Get("Toolbars", "MakeVerticalSpacingEqual"),
                    null,
                    "MakeVerticalSpacingEqual",
                    null,
                    href);

            if (tbCenterVertically != null)
                Designer.ToolTipService.SetDesignerToolTip(
                    tbCenterVertically,
                    ToolBar,
                    StiLocalization.Get("Toolbars", "CenterVertically"),
                    null,
                    "CenterVertically",
                    null,
                    href);

            if (tbCenterHorizontally != null)
                Designer.ToolTipService.SetDesignerToolTip(
                    tbCenterHorizontally,
                    ToolBar,
                    StiLocalization.Get("Toolbars", "CenterHorizontally"),
                    null,
                    "CenterHorizontally",
                    null,
                    href);

            if (tbBringToFront != null)
                Designer.ToolTipService.SetDesignerToolTip(
                    tbBringToFront,
                    ToolBar,
                    StiLocalization.Get("Toolbars", "BringToFront"),
                    null,
                   "BringToFront",
                    null,
                    href);

            if (tbSendToBack != null)
                Designer.ToolTipService.SetDesignerToolTip(
                    tbSendToBack,
                    ToolBar,
                    StiLocalization.Get("Toolbars", "SendToBack"),
                    null,
                    "SendToBack",
                    null,
                    href);

            if (tbMoveForward != null)
                Designer.ToolTipService.SetDesignerToolTip(
                    tbMoveForward,
                    ToolBar,
                    StiLocalization.Get("Toolbars", "MoveForward"),
                    null,
                   "MoveForward",
                    null,
                    href);

            if (tbMoveBackward != null)
                Designer.ToolTipService.SetDesignerToolTip(
                    tbMoveBackward,
                    ToolBar,
                    StiLocalization.Get("Toolbars", "MoveBackward"),
                    null,
                   "MoveBackward",
                    null,
                    href);

            // Lock and link use the same string for the localization key and the key argument.
            if (tbLock != null)
                Designer.ToolTipService.SetDesignerToolTip(
                    tbLock,
                    ToolBar,
                    StiLocalization.Get("Toolbars", "Lock"),
                    null,
                    "Lock",
                    null,
                    href);

            if (tbLink != null)
                Designer.ToolTipService.SetDesignerToolTip(
                    tbLink,
                    ToolBar,
                    StiLocalization.Get("Toolbars", "Link"),
                    null,
                    "Link",
                    null,
                    href);
        }

        /// <summary>
        /// The order matters: base.Init, the toolbar check, CreateToolbar, the buttons and
        /// separators, docking, tooltips, and finally the refresh subscription. Returning early
        /// when toolbars are absent leaves every field null and Refresh unsubscribed.
        /// </summary>
        public override void Init(StiWpfDesignerControl designer)
        {
            // base.Init runs first because the next line reads Designer.
            base.Init(designer);
            if (!Designer.IsToolBarsPresent) return;

            // The toolbar must exist before any Add or AddToolButtonSeparator call places content
            // in it.
            CreateToolbar();

            #region Align buttons
            if (ShowAlignToGrid)
            {
                // The field is passed by ref so Add can store the new button in it; the Name
                // assignment on the next line depends on that.
                Add(ref tbAlignToGrid, StiDesignerWpfImages.Layout.AlignToGrid(), null, tbAlignToGrid_Click);
                tbAlignToGrid.Name = "tbAlignToGrid";
            }

            // Separators are added whatever the Show options say, so hiding a whole group still
            // leaves the separators around it.
            AddToolButtonSeparator();

            if (ShowAlignLeft)
            {
                Add(ref tbAlignLeft, StiDesignerWpfImages.Editor.AlignLeft(), null, tbAlignLeft_Click);
                tbAlignLeft.Name = "tbAlignLeft";
            }
            if (ShowAlignCenter)
            {
                Add(ref tbAlignCenter, StiDesignerWpfImages.Editor.AlignCenter(), null, tbAlignCenter_Click);
                tbAlignCenter.Name = "tbAlignCenter";
            }
            if (ShowAlignRight)
            {
                Add(ref tbAlignRight, StiDesignerWpfImages.Editor.AlignRight(), null, tbAlignRight_Click);
                tbAlignRight.Name = "tbAlignRight";
            }

            AddToolButtonSeparator();

            if (ShowAlignTop)
            {
                Add(ref tbAlignTop, StiDesignerWpfImages.Editor.AlignTop(), null, tbAlignTop_Click);
                tbAlignTop.Name = "tbAlignTop";
            }
            if (ShowAlignMiddle)
            {
                Add(ref tbAlignMiddle, StiDesignerWpfImages.Editor.AlignMiddle(), null, tbAlignMiddle_Click);
                tbAlignMiddle.Name = "tbAlignMiddle";
            }
            if (ShowAlignBottom)
            {
                Add(ref tbAlignBottom, StiDesignerWpfImages.Editor.AlignBottom(), null, tbAlignBottom_Click);
                tbAlignBottom.Name = "tbAlignBottom";
            }

            AddToolButtonSeparator();

            if (ShowMakeSameSize)
            {
                Add(ref tbMakeSameSize, StiDesignerWpfImages.Layout.MakeSameSizeAs(), null, tbMakeSameSize_Click);
                tbMakeSameSize.Name = "tbMakeSameSize";
            }

            if (ShowMakeSameWidth)
            {
                Add(ref tbMakeSameWidth, StiDesignerWpfImages.Layout.MakeSameWidthAs(), null, tbMakeSameWidth_Click);
                tbMakeSameWidth.Name = "tbMakeSameWidth";
            }
            if (ShowMakeSameHeight)
            {
                Add(ref tbMakeSameHeight, StiDesignerWpfImages.Layout.MakeSameHeightAs(), null, tbMakeSameHeight_Click);
                tbMakeSameHeight.Name = "tbMakeSameHeight";
            }

            AddToolButtonSeparator();

            if (ShowMakeHorizontalSpacingEqual)
            {
                Add(ref tbMakeHorizontalSpacingEqual, StiDesignerWpfImages.Layout.MakeHorizontalSpacingEqual(), null, tbMakeHorizontalSpacingEqual_Click);
                tbMakeHorizontalSpacingEqual.Name = "tbMakeHorizontalSpacingEqual";
            }

            if (ShowMakeVerticalSpacingEqual)
            {
                Add(ref tbMakeVerticalSpacingEqual, StiDesignerWpfImages.Layout.MakeVerticalSpacingEqual(), null, tbMakeVerticalSpacingEqual_Click);
                tbMakeVerticalSpacingEqual.Name = "tbMakeVerticalSpacingEqual";
            }

            AddToolButtonSeparator();

            // Horizontal centering is added before vertical, which is the reverse of the field and
            // parameter order.
            if (ShowCenterHorizontally)
            {
                Add(ref tbCenterHorizontally, StiDesignerWpfImages.Layout.CenterHorizontally(), null, tbCenterHorizontally_Click);
                tbCenterHorizontally.Name = "tbCenterHorizontally";
            }
            if (ShowCenterVertically)
            {
                Add(ref tbCenterVertically, StiDesignerWpfImages.Layout.CenterVertically(), null, tbCenterVertically_Click);
                tbCenterVertically.Name = "tbCenterVertically";
            }

            AddToolButtonSeparator();

            if (ShowBringToFront)
            {
                Add(ref tbBringToFront, StiDesignerWpfImages.Layout.BringToFront(), null, tbBringToFront_Click);
                tbBringToFront.Name = "tbBringToFront";
            }
            if (ShowSendToBack)
            {
                Add(ref tbSendToBack, StiDesignerWpfImages.Layout.SendToBack(), null, tbSendToBack_Click);
                tbSendToBack.Name = "tbSendToBack";
            }

            AddToolButtonSeparator();

            if (ShowMoveForward)
            {
                Add(ref tbMoveForward, StiDesignerWpfImages.Layout.MoveForward(), null, tbMoveForward_Click);
                tbMoveForward.Name = "tbMoveForward";
            }
            if (ShowMoveBackward)
            {
                Add(ref tbMoveBackward, StiDesignerWpfImages.Layout.MoveBackward(), null, tbMoveBackward_Click);
                tbMoveBackward.Name = "tbMoveBackward";
            }

            AddToolButtonSeparator();

            // Lock and link are StiToggleButton4 fields, and Add is called the same way for them
            // as for the StiButton3 buttons.
            if (ShowLock)
            {
                Add(ref tbLock, StiDesignerWpfImages.Layout.Lock(), null, tbLock_Click);
                tbLock.Name = "tbLock";
            }
            if (ShowLink)
            {
                Add(ref tbLink, StiDesignerWpfImages.Layout.Link(), null, tbLink_Click);
                tbLink.Name = "tbLink";
            }
            #endregion

            // The toolbar is docked only after all buttons exist. LocalizeSuperToolTip runs after
            // them because it skips null fields, and it records the culture so a later Localize
            // with the same culture does nothing.
            AddToolbarToDockSite();
            LocalizeSuperToolTip();

            // Subscribing last means the first Refresh sees a fully built toolbar; the handler is
            // attached to the designer passed in.
            designer.RefreshDesigner += Refresh;
        }

        /// <summary>
        /// The base class is disposed first, then every button reference is cleared. After this,
        /// the null checks in Refresh and LocalizeSuperToolTip skip every button.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            tbAlignToGrid = null;
            tbAlignLeft = null;
            tbAlignCenter = null;
            tbAlignRight = null;
            tbAlignTop = null;
            tbAlignMiddle = null;
            tbAlignBottom = null;
            tbMakeSameSize = null;
            tbMakeSameWidth = null;
            tbMakeSameHeight = null;
            tbMakeVerticalSpacingEqual = null;
            tbMakeHorizontalSpacingEqual = null;
            tbCenterVertically = null;
            tbCenterHorizontally = null;
            tbBringToFront = null;
            tbSendToBack = null;
            tbMoveForward = null;
            tbMoveBackward = null;
            tbLock = null;
            tbLink = null;
        }
    }
}
