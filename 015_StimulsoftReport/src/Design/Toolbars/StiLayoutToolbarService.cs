/*
 * Builds and runs the designer's Layout toolbar. Init creates an image list and one button per
 * Show flag that is true, wires each button to a click handler, places the toolbar in the
 * designer's toolbar panel and subscribes Refresh to the designer's RefreshDesigner event. Refresh
 * enables or disables groups of buttons from the number of editable selected components and the
 * number of components on the page, and it keeps the Lock and Link toggles in step with the
 * current page. Each click handler saves an undo point, applies one layout operation to the
 * current page, redraws the designer and raises the selection-changed notification. The public
 * Invoke methods call the same handlers without a click, and GetService finds the instance
 * registered either with a designer or with the global configuration.
 */
#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Controls;
using Stimulsoft.Report.Components;

#endregion

namespace Stimulsoft.Report.Design.Toolbars
{
    /// <summary>
    /// Represents the service for "Layout" toolbar.
    /// </summary>
    public class StiLayoutToolbarService : StiToolbarService
    {
        #region Properties

        /// <summary>
        /// Returns name of service.
        /// </summary>
        public override string ServiceName
        {
            // The name is looked up in the localization tables on every read, so it follows the
            // current UI language. Init and Localize use the same Toolbars/ToolbarLayout key for
            // the toolbar caption.
            get
            {
                return StiLocalization.Get("Toolbars", "ToolbarLayout");
            }
        }

        /// <summary>
        /// Gets service position.
        /// </summary>
        [Browsable(false)]
        public override int Position
        {
            get
            {
                // A fixed position value of 3 is reported to the base service. Nothing in this
                // class reads it.
                return 3;
            }
        }

        /// <summary>
        /// Each Show flag below defaults to true and is read only by Init, when the buttons are
        /// created. Changing a flag after Init neither adds nor removes a button. A false flag
        /// leaves the matching button field null, which is why Refresh, Localize and Dispose check
        /// every button field before use.
        /// </summary>
        private bool showAlignToGrid = true;
        /// <summary>
        /// Gets or sets a value indicates that showAlignToGrid button is visible.
        /// </summary>
        [StiServiceParam]
        [StiCategory("Parameters")]
        [Browsable(false)]
        [DefaultValue(true)]
        public bool ShowAlignToGrid
        {
            get
            {
                return showAlignToGrid;
            }
            set
            {
                showAlignToGrid = value;
            }
        }

        /// <summary>
        /// Left, center and right alignment share one group between two separators in Init. Those
        /// separators are added whatever these flags hold, so hiding all three buttons still adds
        /// both separators before CheckSeparators runs.
        /// </summary>
        private bool showAlignLeft = true;
        /// <summary>
        /// Gets or sets a value indicates that showAlignLeft button is visible.
        /// </summary>
        [StiServiceParam]
        [StiCategory("Parameters")]
        [Browsable(false)]
        [DefaultValue(true)]
        public bool ShowAlignLeft
        {
            get
            {
                return showAlignLeft;
            }
            set
            {
                showAlignLeft = value;
            }
        }

        private bool showAlignCenter = true;
        /// <summary>
        /// Gets or sets a value indicates that showAlignCenter button is visible.
        /// </summary>
        [StiServiceParam]
        [StiCategory("Parameters")]
        [Browsable(false)]
        [DefaultValue(true)]
        public bool ShowAlignCenter
        {
            get
            {
                return showAlignCenter;
            }
            set
            {
                showAlignCenter = value;
            }
        }

        private bool showAlignRight = true;
        /// <summary>
        /// Gets or sets a value indicates that showAlignRight button is visible.
        /// </summary>
        [StiServiceParam]
        [StiCategory("Parameters")]
        [Browsable(false)]
        [DefaultValue(true)]
        public bool ShowAlignRight
        {
            get
            {
                return showAlignRight;
            }
            set
            {
                showAlignRight = value;
            }
        }

        /// <summary>
        /// Top, middle and bottom alignment form the next group. Like the horizontal group, these
        /// buttons are enabled by Refresh only when at least two editable components are selected.
        /// </summary>
        private bool showAlignTop = true;
        /// <summary>
        /// Gets or sets a value indicates that showAlignTop button is visible.
        /// </summary>
        [StiServiceParam]
        [StiCategory("Parameters")]
        [Browsable(false)]
        [DefaultValue(true)]
        public bool ShowAlignTop
        {
            get
            {
                return showAlignTop;
            }
            set
            {
                showAlignTop = value;
            }
        }

        private bool showAlignMiddle = true;
        /// <summary>
        /// Gets or sets a value indicates that showAlignMiddle button is visible.
        /// </summary>
        [StiServiceParam]
        [StiCategory("Parameters")]
        [Browsable(false)]
        [DefaultValue(true)]
        public bool ShowAlignMiddle
        {
            get
            {
                return showAlignMiddle;
            }
            set
            {
                showAlignMiddle = value;
            }
        }

        private bool showAlignBottom = true;
        /// <summary>
        /// Gets or sets a value indicates that showAlignBottom button is visible.
        /// </summary>
        [StiServiceParam]
        [StiCategory("Parameters")]
        [Browsable(false)]
        [DefaultValue(true)]
        public bool ShowAlignBottom
        {
            get
            {
                return showAlignBottom;
            }
            set
            {
                showAlignBottom = value;
            }
        }

        /// <summary>
        /// When this flag is false, no MakeSameSize button exists. Refresh and Localize then skip
        /// its tooltip because of their null checks.
        /// </summary>
        private bool showMakeSameSize = true;
        /// <summary>
        /// Gets or sets a value indicates that MakeSameSize button is visible.
        /// </summary>
        [StiServiceParam]
        [StiCategory("Parameters")]
        [Browsable(false)]
        [DefaultValue(true)]
        public bool ShowMakeSameSize
        {
            get
            {
                return showMakeSameSize;
            }
            set
            {
                showMakeSameSize = value;
            }
        }

        private bool showMakeSameWidth = true;
        /// <summary>
        /// Gets or sets a value indicates that ShowMakeSameWidth button is visible.
        /// </summary>
        [StiServiceParam]
        [StiCategory("Parameters")]
        [Browsable(false)]
        [DefaultValue(true)]
        public bool ShowMakeSameWidth
        {
            get
            {
                return showMakeSameWidth;
            }
            set
            {
                showMakeSameWidth = value;
            }
        }

        private bool showMakeSameHeight = true;
        /// <summary>
        /// Gets or sets a value indicates that showMakeSameHeight button is visible.
        /// </summary>
        [StiServiceParam]
        [StiCategory("Parameters")]
        [Browsable(false)]
        [DefaultValue(true)]
        public bool ShowMakeSameHeight
        {
            get
            {
                return showMakeSameHeight;
            }
            set
            {
                showMakeSameHeight = value;
            }
        }

        /// <summary>
        /// The two spacing flags are independent of each other. Init adds the horizontal spacing
        /// button before the vertical one, whatever order the flags are declared in.
        /// </summary>
        private bool showMakeVerticalSpacingEqual = true;
        /// <summary>
        /// Gets or sets a value indicates that showMakeVerticalSpacingEqual button is visible.
        /// </summary>
        [StiServiceParam]
        [StiCategory("Parameters")]
        [Browsable(false)]
        [DefaultValue(true)]
        public bool ShowMakeVerticalSpacingEqual
        {
            get
            {
                return showMakeVerticalSpacingEqual;
            }
            set
            {
                showMakeVerticalSpacingEqual = value;
            }
        }

        private bool showMakeHorizontalSpacingEqual = true;
        /// <summary>
        /// Gets or sets a value indicates that showMakeHorizontalSpacingEqual button is visible.
        /// </summary>
        [StiServiceParam]
        [StiCategory("Parameters")]
        [Browsable(false)]
        [DefaultValue(true)]
        public bool ShowMakeHorizontalSpacingEqual
        {
            get
            {
                return showMakeHorizontalSpacingEqual;
            }
            set
            {
                showMakeHorizontalSpacingEqual = value;
            }
        }

        /// <summary>
        /// The centering buttons are enabled with a single editable selection, unlike the alignment
        /// buttons, which need two.
        /// </summary>
        private bool showCenterVertically = true;
        /// <summary>
        /// Gets or sets a value indicates that showCenterVertically button is visible.
        /// </summary>
        [StiServiceParam]
        [StiCategory("Parameters")]
        [Browsable(false)]
        [DefaultValue(true)]
        public bool ShowCenterVertically
        {
            get
            {
                return showCenterVertically;
            }
            set
            {
                showCenterVertically = value;
            }
        }

        private bool showCenterHorizontally = true;
        /// <summary>
        /// Gets or sets a value indicates that showCenterHorizontally button is visible.
        /// </summary>
        [StiServiceParam]
        [StiCategory("Parameters")]
        [Browsable(false)]
        [DefaultValue(true)]
        public bool ShowCenterHorizontally
        {
            get
            {
                return showCenterHorizontally;
            }
            set
            {
                showCenterHorizontally = value;
            }
        }

        /// <summary>
        /// The four z-order buttons controlled by this flag and the three that follow are enabled
        /// only while the page holds at least two components.
        /// </summary>
        private bool showBringToFront = true;
        /// <summary>
        /// Gets or sets a value indicates that showBringToFront button is visible.
        /// </summary>
        [StiServiceParam]
        [StiCategory("Parameters")]
        [Browsable(false)]
        [DefaultValue(true)]
        public bool ShowBringToFront
        {
            get
            {
                return showBringToFront;
            }
            set
            {
                showBringToFront = value;
            }
        }

        private bool showSendToBack = true;
        /// <summary>
        /// Gets or sets a value indicates that showSendToBack button is visible.
        /// </summary>
        [StiServiceParam]
        [StiCategory("Parameters")]
        [Browsable(false)]
        [DefaultValue(true)]
        public bool ShowSendToBack
        {
            get
            {
                return showSendToBack;
            }
            set
            {
                showSendToBack = value;
            }
        }

        private bool showMoveForward = true;
        /// <summary>
        /// Gets or sets a value indicates that showMoveForward button is visible.
        /// </summary>
        [StiServiceParam]
        [StiCategory("Parameters")]
        [Browsable(false)]
        [DefaultValue(true)]
        public bool ShowMoveForward
        {
            get
            {
                return showMoveForward;
            }
            set
            {
                showMoveForward = value;
            }
        }

        private bool showMoveBackward = true;
        /// <summary>
        /// Gets or sets a value indicates that ShowMoveBackward button is visible.
        /// </summary>
        [StiServiceParam]
        [StiCategory("Parameters")]
        [Browsable(false)]
        [DefaultValue(true)]
        public bool ShowMoveBackward
        {
            get
            {
                return showMoveBackward;
            }
            set
            {
                showMoveBackward = value;
            }
        }

        /// <summary>
        /// When this flag is true, Init gives the Lock button toggle style. Refresh then drives its
        /// Pushed state from the page's lock value.
        /// </summary>
        private bool showLock = true;
        /// <summary>
        /// Gets or sets a value indicates that showLock button is visible.
        /// </summary>
        [StiServiceParam]
        [StiCategory("Parameters")]
        [Browsable(false)]
        [DefaultValue(true)]
        public bool ShowLock
        {
            get
            {
                return showLock;
            }
            set
            {
                showLock = value;
            }
        }

        /// <summary>
        /// When this flag is true, Link is created as a toggle in the same way as Lock. Its Pushed
        /// state comes from the page's link value.
        /// </summary>
        private bool showLink = true;
        /// <summary>
        /// Gets or sets a value indicates that showLink button is visible.
        /// </summary>
        [StiServiceParam]
        [StiCategory("Parameters")]
        [Browsable(false)]
        [DefaultValue(true)]
        public bool ShowLink
        {
            get
            {
                return showLink;
            }
            set
            {
                showLink = value;
            }
        }

        #endregion

        #region Properties for external access
        /// <summary>
        /// Gets or sets value indicates of bring to front button is enable.
        /// </summary>
        public bool BringToFrontButtonEnabled
        {
            // Reads and writes tbBringToFront.Enabled directly. Refresh recomputes this state on
            // every RefreshDesigner event while the toolbar is visible, so a value set here can be
            // overwritten by the next refresh.
            get
            {
                return this.tbBringToFront.Enabled;
            }
            set
            {
                this.tbBringToFront.Enabled = value;
            }
        }

        /// <summary>
        /// Gets or sets value indicates of send to back button is enable.
        /// </summary>
        public bool SendToBackButtonEnabled
        {
            // Works like BringToFrontButtonEnabled, but for the send-to-back button. The value is
            // likewise subject to the next Refresh.
            get
            {
                return this.tbSendToBack.Enabled;
            }
            set
            {
                this.tbSendToBack.Enabled = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Handles the designer's RefreshDesigner event. It counts the selected components on the
        /// page that StiRestrictionsHelper allows to change, then sets three button groups by
        /// separate thresholds. The z-order buttons need one editable selection and at least two
        /// components on the page. Lock, Link, AlignToGrid and the two centering buttons need one
        /// editable selection and one component. The alignment, same-size and spacing buttons need
        /// two editable selections. Every group also requires a report.
        /// </summary>
        private void Refresh(object sender, System.EventArgs e)
        {
            // While the toolbar is hidden, all work is skipped, and button states stay as they
            // were until a refresh arrives after it is shown.
            if (!this.ToolBar.Visible) return;
            // Layout is suspended for the many Enabled and Pushed changes below and resumed at the
            // end of the method. The early return above comes before the suspension.
            this.ToolBar.SuspendLayout();

            // Only components that may be changed are counted. For example, a selection of three
            // in which one component is restricted gives a count of two, which is still enough to
            // enable the alignment group.
            var list = new ArrayList();
            foreach (StiComponent comp in this.Designer.SelectedComponentsOnPage)
            {
                if (StiRestrictionsHelper.IsAllowChange(comp))
                    list.Add(comp);
            }

            // With at least one editable selection and a report, the three MakeSame tooltips are
            // rebuilt to name a reference component.
            if (list.Count >= 1 && this.Report != null)
            {                
                // This collection uses the same restriction filter as the list above, so it holds
                // at least one item here and index 0 exists.
                var components = new StiComponentsCollection();
                foreach (StiComponent comp in this.Designer.SelectedComponentsOnPage)
                {
                    if (StiRestrictionsHelper.IsAllowChange(comp))
                        components.Add(comp);
                }
                // Sorting by selection tick follows the same rule the MakeSame click handlers use
                // to pick their reference, which is to sort and then take index 0. The tooltip
                // therefore names the component that rule selects.
                components.SortBySelectionTick();

                // The localized text is passed to string.Format with the component name as its
                // single argument. Localize sets these same tooltips without a name, and each
                // Refresh with an editable selection sets the named form again.
                if (this.tbMakeSameSize != null) this.Designer.ToolTip.SetToolTip(this.tbMakeSameSize, StiHint.CreateHint(string.Format(StiLocalization.Get("Toolbars", "MakeSameSize"), components[0].Name)));
                if (this.tbMakeSameWidth != null) this.Designer.ToolTip.SetToolTip(this.tbMakeSameWidth, StiHint.CreateHint(string.Format(StiLocalization.Get("Toolbars", "MakeSameWidth"), components[0].Name)));
                if (this.tbMakeSameHeight != null) this.Designer.ToolTip.SetToolTip(this.tbMakeSameHeight, StiHint.CreateHint(string.Format(StiLocalization.Get("Toolbars", "MakeSameHeight"), components[0].Name)));
            }

            // For example, one editable component selected on a page holding five components
            // enables the four z-order buttons. A page holding only that one component disables
            // them.
            if (list.Count >= 1 && this.Designer.ComponentsOnPage.Count >= 2 && this.Report != null)
            {
                // Each write is guarded by a null check, for buttons hidden by a Show flag, and by
                // a test of the current state. As a result, Enabled is assigned only when its
                // value actually changes.
                if (this.tbBringToFront != null && !this.tbBringToFront.Enabled) this.tbBringToFront.Enabled = true;
                if (this.tbSendToBack != null && !this.tbSendToBack.Enabled) this.tbSendToBack.Enabled = true;
                if (this.tbMoveForward != null && !this.tbMoveForward.Enabled) this.tbMoveForward.Enabled = true;
                if (this.tbMoveBackward != null && !this.tbMoveBackward.Enabled) this.tbMoveBackward.Enabled = true;
            }
            else
            {
                if (this.tbBringToFront != null && this.tbBringToFront.Enabled) this.tbBringToFront.Enabled = false;
                if (this.tbSendToBack != null && this.tbSendToBack.Enabled) this.tbSendToBack.Enabled = false;
                if (this.tbMoveForward != null && this.tbMoveForward.Enabled) this.tbMoveForward.Enabled = false;
                if (this.tbMoveBackward != null && this.tbMoveBackward.Enabled) this.tbMoveBackward.Enabled = false;
            }

            // This group uses a lower page threshold than the z-order group, so a single component
            // alone on the page can still be locked, linked, snapped to the grid or centered.
            if (list.Count >= 1 && this.Designer.ComponentsOnPage.Count >= 1 && this.Report != null)
            {
                if (this.tbLock != null && !this.tbLock.Enabled) this.tbLock.Enabled = true;
                if (this.tbLink != null && !this.tbLink.Enabled) this.tbLink.Enabled = true;

                // GetLock returns an object. Null releases the toggle; any other value is cast to
                // bool and copied to Pushed only when it differs. The value is read from the
                // current page of Designer.Report.
                object locked = this.Designer.Report.GetCurrentPage().GetLock();
                if (locked == null)
                {
                    if (this.tbLock != null && this.tbLock.Pushed) this.tbLock.Pushed = false;
                }
                else if(this.tbLock != null && this.tbLock.Pushed != (bool)locked)this.tbLock.Pushed = (bool)locked;

                // The link state follows the same rule as the lock state: null releases the
                // toggle, and a non-null value is cast to bool and applied when it differs.
                object linked = this.Designer.Report.GetCurrentPage().GetLink();
                if (linked == null)
                {
                    if (this.tbLink != null && this.tbLink.Pushed) this.tbLink.Pushed = false;
                }
                else if(this.tbLink != null && this.tbLink.Pushed != (bool)linked) this.tbLink.Pushed = (bool)linked;

                // AlignToGrid and the centering buttons are enabled here with a single editable
                // selection, unlike the edge-alignment buttons below.
                if (this.tbAlignToGrid != null && !this.tbAlignToGrid.Enabled) this.tbAlignToGrid.Enabled = true;
                if (this.tbCenterHorizontally != null && !this.tbCenterHorizontally.Enabled) this.tbCenterHorizontally.Enabled = true;
                if (this.tbCenterVertically != null && !this.tbCenterVertically.Enabled) this.tbCenterVertically.Enabled = true;
            }
            else
            {
                if (this.tbLock != null && this.tbLock.Enabled) this.tbLock.Enabled = false;
                if (this.tbLink != null && this.tbLink.Enabled) this.tbLink.Enabled = false;
                if (this.tbAlignToGrid != null && this.tbAlignToGrid.Enabled) this.tbAlignToGrid.Enabled = false;
                if (this.tbCenterHorizontally != null && this.tbCenterHorizontally.Enabled) this.tbCenterHorizontally.Enabled = false;
                if (this.tbCenterVertically != null && this.tbCenterVertically.Enabled) this.tbCenterVertically.Enabled = false;
            }

            // Aligning, matching sizes and equalizing spacing need at least two editable
            // selections. For example, with one editable component in a selection of three
            // restricted ones, this whole group is disabled.
            if (list.Count >= 2 && this.Report != null)
            {
                if (this.tbAlignLeft != null && !this.tbAlignLeft.Enabled) this.tbAlignLeft.Enabled = true;
                if (this.tbAlignCenter != null && !this.tbAlignCenter.Enabled) this.tbAlignCenter.Enabled = true;
                if (this.tbAlignRight != null && !this.tbAlignRight.Enabled) this.tbAlignRight.Enabled = true;
                if (this.tbAlignTop != null && !this.tbAlignTop.Enabled) this.tbAlignTop.Enabled = true;
                if (this.tbAlignMiddle != null && !this.tbAlignMiddle.Enabled) this.tbAlignMiddle.Enabled = true;
                if (this.tbAlignBottom != null && !this.tbAlignBottom.Enabled) this.tbAlignBottom.Enabled = true;
                if (this.tbMakeSameSize != null && !this.tbMakeSameSize.Enabled) this.tbMakeSameSize.Enabled = true;
                if (this.tbMakeSameWidth != null && !this.tbMakeSameWidth.Enabled) this.tbMakeSameWidth.Enabled = true;
                if (this.tbMakeSameHeight != null && !this.tbMakeSameHeight.Enabled) this.tbMakeSameHeight.Enabled = true;
                if (this.tbMakeHorizontalSpacingEqual != null && !this.tbMakeHorizontalSpacingEqual.Enabled) this.tbMakeHorizontalSpacingEqual.Enabled = true;
                if (this.tbMakeVerticalSpacingEqual != null && !this.tbMakeVerticalSpacingEqual.Enabled) this.tbMakeVerticalSpacingEqual.Enabled = true;
            }
            else
            {
                // The disable branch also covers a missing report, so with no report every button
                // in this group is turned off.
                if (this.tbAlignLeft != null && this.tbAlignLeft.Enabled) this.tbAlignLeft.Enabled = false;
                if (this.tbAlignCenter != null && this.tbAlignCenter.Enabled) this.tbAlignCenter.Enabled = false;
                if (this.tbAlignRight != null && this.tbAlignRight.Enabled) this.tbAlignRight.Enabled = false;
                if (this.tbAlignTop != null && this.tbAlignTop.Enabled) this.tbAlignTop.Enabled = false;
                if (this.tbAlignMiddle != null && this.tbAlignMiddle.Enabled) this.tbAlignMiddle.Enabled = false;
                if (this.tbAlignBottom != null && this.tbAlignBottom.Enabled) this.tbAlignBottom.Enabled = false;
                if (this.tbMakeSameSize != null && this.tbMakeSameSize.Enabled) this.tbMakeSameSize.Enabled = false;
                if (this.tbMakeSameWidth != null && this.tbMakeSameWidth.Enabled) this.tbMakeSameWidth.Enabled = false;
                if (this.tbMakeSameHeight != null && this.tbMakeSameHeight.Enabled) this.tbMakeSameHeight.Enabled = false;
                if (this.tbMakeHorizontalSpacingEqual != null && this.tbMakeHorizontalSpacingEqual.Enabled) this.tbMakeHorizontalSpacingEqual.Enabled = false;
                if (this.tbMakeVerticalSpacingEqual != null && this.tbMakeVerticalSpacingEqual.Enabled) this.tbMakeVerticalSpacingEqual.Enabled = false;
            }
            // Resumes the layout suspended at the top of the method, once all state changes are
            // done.
            this.ToolBar.ResumeLayout();
        }

        /// <summary>
        /// Occurs when button AlignToGrid is clicked.
        /// </summary>
        private void tbAlignToGrid_Click(object sender, System.EventArgs e)
        {           
            // The undo point is saved before the page is changed, labeled with the localized
            // command name. Every handler below keeps the same order: save, change the page,
            // Designer.Refresh, then InvokeSelectedObjectsChanged.
            this.Designer.UndoRedoSave(StiLocalization.Get("Toolbars", "AlignToGrid"));
            // AlignToGrid is called on the current page without a component list; which components
            // it moves is left to the page.
            this.Report.GetCurrentPage().AlignToGrid();
            this.Designer.Refresh();
            this.Designer.InvokeSelectedObjectsChanged();
        }

        /// <summary>
        /// Occurs when button AlignLeft is clicked.
        /// </summary>
        private void tbAlignLeft_Click(object sender, System.EventArgs e)
        {           
            this.Designer.UndoRedoSave(StiLocalization.Get("Toolbars", "AlignLeft"));
            // Only the alignment side is passed to the page's AlignTo; no component list or
            // reference is supplied from here.
            this.Report.GetCurrentPage().AlignTo(StiAligning.Left);
            this.Designer.Refresh();
            this.Designer.InvokeSelectedObjectsChanged();
        }

        /// <summary>
        /// Occurs when button AlignCenter is clicked.
        /// </summary>
        private void tbAlignCenter_Click(object sender, System.EventArgs e)
        {           
            // The undo label reuses the CenterHorizontally key rather than AlignCenter, so this
            // command carries the same label as tbCenterHorizontally_Click.
            this.Designer.UndoRedoSave(StiLocalization.Get("Toolbars", "CenterHorizontally"));
            this.Report.GetCurrentPage().AlignTo(StiAligning.Center);
            this.Designer.Refresh();
            this.Designer.InvokeSelectedObjectsChanged();
        }

        /// <summary>
        /// Occurs when button AlignRight is clicked.
        /// </summary>
        private void tbAlignRight_Click(object sender, System.EventArgs e)
        {           
            this.Designer.UndoRedoSave(StiLocalization.Get("Toolbars", "AlignRight"));
            // Right alignment differs from the left handler only in its label key and the
            // StiAligning value.
            this.Report.GetCurrentPage().AlignTo(StiAligning.Right);
            this.Designer.Refresh();
            this.Designer.InvokeSelectedObjectsChanged();
        }

        /// <summary>
        /// Occurs when button AlignTop is clicked.
        /// </summary>
        private void tbAlignTop_Click(object sender, System.EventArgs e)
        {            
            this.Designer.UndoRedoSave(StiLocalization.Get("Toolbars", "AlignTop"));
            this.Report.GetCurrentPage().AlignTo(StiAligning.Top);
            this.Designer.Refresh();
            this.Designer.InvokeSelectedObjectsChanged();
        }

        /// <summary>
        /// Occurs when button AlignMiddle is clicked.
        /// </summary>
        private void tbAlignMiddle_Click(object sender, System.EventArgs e)
        {           
            // The undo label reuses the CenterVertically key rather than AlignMiddle, so this
            // command carries the same label as tbCenterVertically_Click.
            this.Designer.UndoRedoSave(StiLocalization.Get("Toolbars", "CenterVertically"));
            this.Report.GetCurrentPage().AlignTo(StiAligning.Middle);
            this.Designer.Refresh();
            this.Designer.InvokeSelectedObjectsChanged();
        }

        /// <summary>
        /// Occurs when button AlignBottom is clicked.
        /// </summary>
        private void tbAlignBottom_Click(object sender, System.EventArgs e)
        {            
            this.Designer.UndoRedoSave(StiLocalization.Get("Toolbars", "AlignBottom"));
            this.Report.GetCurrentPage().AlignTo(StiAligning.Bottom);
            this.Designer.Refresh();
            this.Designer.InvokeSelectedObjectsChanged();
        }

        /// <summary>
        /// Occurs when button MakeSameSize is clicked.
        /// </summary>
        private void tbMakeSameSize_Click(object sender, System.EventArgs e)
        {            
            // The size source is the first component after the page's selected components are
            // sorted by selection tick. Its width and height are passed together as one SizeD to
            // the page's MakeSameSize.
            this.Designer.UndoRedoSave(StiLocalization.Get("Toolbars", "MakeSameSize"));
            // The page's GetSelectedComponents is used here without the StiRestrictionsHelper
            // filter that Refresh applies to its own collection.
            StiComponentsCollection components = this.Report.GetCurrentPage().GetSelectedComponents();
            components.SortBySelectionTick();
            // Indexing 0 needs at least one selected component. Refresh enables the button only
            // for two or more editable selections, but InvokeMakeSameSize reaches this line
            // without consulting Enabled.
            this.Report.GetCurrentPage().MakeSameSize(new SizeD(components[0].Width, components[0].Height));
            this.Designer.Refresh();
            this.Designer.InvokeSelectedObjectsChanged();
        }

        /// <summary>
        /// Occurs when button MakeSameWidth is clicked.
        /// </summary>
        private void tbMakeSameWidth_Click(object sender, System.EventArgs e)
        {            
            this.Designer.UndoRedoSave(StiLocalization.Get("Toolbars", "MakeSameWidth"));
            StiComponentsCollection components = this.Report.GetCurrentPage().GetSelectedComponents();
            components.SortBySelectionTick();
            // Only the width of the first component in selection-tick order is passed to the
            // page's MakeSameWidth.
            this.Report.GetCurrentPage().MakeSameWidth(components[0].Width);
            this.Designer.Refresh();
            this.Designer.InvokeSelectedObjectsChanged();
        }

        /// <summary>
        /// Occurs when button MakeSameHeight is clicked.
        /// </summary>
        private void tbMakeSameHeight_Click(object sender, System.EventArgs e)
        {           
            this.Designer.UndoRedoSave(StiLocalization.Get("Toolbars", "MakeSameHeight"));
            StiComponentsCollection components = this.Report.GetCurrentPage().GetSelectedComponents();
            components.SortBySelectionTick();
            // Only the height of the first component in selection-tick order is passed to the
            // page's MakeSameHeight.
            this.Report.GetCurrentPage().MakeSameHeight(components[0].Height);
            this.Designer.Refresh();
            this.Designer.InvokeSelectedObjectsChanged();
        }

        /// <summary>
        /// Occurs when button MakeHorizontalSpacingEqual is clicked.
        /// </summary>
        private void tbMakeHorizontalSpacingEqual_Click(object sender, System.EventArgs e)
        {            
            this.Designer.UndoRedoSave(StiLocalization.Get("Toolbars", "MakeHorizontalSpacingEqual"));
            // No reference component is chosen here. MakeHorizontalSpacingEqual takes no arguments
            // and leaves the spacing to the page.
            this.Report.GetCurrentPage().MakeHorizontalSpacingEqual();
            this.Designer.Refresh();
            this.Designer.InvokeSelectedObjectsChanged();
        }

        /// <summary>
        /// Occurs when button MakeVerticalSpacingEqual is clicked.
        /// </summary>
        private void tbMakeVerticalSpacingEqual_Click(object sender, System.EventArgs e)
        {            
            this.Designer.UndoRedoSave(StiLocalization.Get("Toolbars", "MakeVerticalSpacingEqual"));
            // Like the horizontal case, this passes nothing to the page; it only wraps the call in
            // undo, redraw and notification.
            this.Report.GetCurrentPage().MakeVerticalSpacingEqual();
            this.Designer.Refresh();
            this.Designer.InvokeSelectedObjectsChanged();
        }

        /// <summary>
        /// Occurs when button CenterVertically is clicked.
        /// </summary>
        private void tbCenterVertically_Click(object sender, System.EventArgs e)
        {            
            this.Designer.UndoRedoSave(StiLocalization.Get("Toolbars", "CenterVertically"));
            // SetCenterVertically is called on the page with no arguments. The undo label shares
            // the CenterVertically key with the AlignMiddle handler.
            this.Report.GetCurrentPage().SetCenterVertically();
            this.Designer.Refresh();
            this.Designer.InvokeSelectedObjectsChanged();
        }

        /// <summary>
        /// Occurs when button CenterHorizontally is clicked.
        /// </summary>
        private void tbCenterHorizontally_Click(object sender, System.EventArgs e)
        {           
            this.Designer.UndoRedoSave(StiLocalization.Get("Toolbars", "CenterHorizontally"));
            // SetCenterHorizontally is called with no arguments. The undo label shares the
            // CenterHorizontally key with the AlignCenter handler.
            this.Report.GetCurrentPage().SetCenterHorizontally();
            this.Designer.Refresh();
            this.Designer.InvokeSelectedObjectsChanged();
        }

        /// <summary>
        /// Occurs when button BringToFront is clicked.
        /// </summary>
        private void tbBringToFront_Click(object sender, System.EventArgs e)
        {            
            this.Designer.UndoRedoSave(StiLocalization.Get("Toolbars", "BringToFront"));
            // After reordering, Correct is called on the page before the designer is redrawn. All
            // four z-order handlers use this reorder-then-Correct sequence, which the other
            // commands do not.
            this.Report.GetCurrentPage().BringToFront();
            this.Report.GetCurrentPage().Correct();
            this.Designer.Refresh();
            this.Designer.InvokeSelectedObjectsChanged();
        }

        /// <summary>
        /// Occurs when button SendToBack is clicked.
        /// </summary>
        private void tbSendToBack_Click(object sender, System.EventArgs e)
        {            
            this.Designer.UndoRedoSave(StiLocalization.Get("Toolbars", "SendToBack"));
            // Same sequence as BringToFront: undo save, reorder, Correct, redraw, notify.
            this.Report.GetCurrentPage().SendToBack();
            this.Report.GetCurrentPage().Correct();
            this.Designer.Refresh();
            this.Designer.InvokeSelectedObjectsChanged();
        }

        /// <summary>
        /// Occurs when button MoveForward is clicked.
        /// </summary>
        private void tbMoveForward_Click(object sender, System.EventArgs e)
        {            
            this.Designer.UndoRedoSave(StiLocalization.Get("Toolbars", "MoveForward"));
            // MoveForward is followed by Correct, like the other z-order operations.
            this.Report.GetCurrentPage().MoveForward();
            this.Report.GetCurrentPage().Correct();
            this.Designer.Refresh();
            this.Designer.InvokeSelectedObjectsChanged();
        }

        /// <summary>
        /// Occurs when button MoveBackward is clicked.
        /// </summary>
        private void tbMoveBackward_Click(object sender, System.EventArgs e)
        {            
            this.Designer.UndoRedoSave(StiLocalization.Get("Toolbars", "MoveBackward"));
            // MoveBackward is followed by Correct before the redraw, completing the four z-order
            // handlers.
            this.Report.GetCurrentPage().MoveBackward();
            this.Report.GetCurrentPage().Correct();
            this.Designer.Refresh();
            this.Designer.InvokeSelectedObjectsChanged();
        }

        /// <summary>
        /// Occurs when button Lock is clicked.
        /// </summary>
        private void tbLock_Click(object sender, System.EventArgs e)
        {            
            this.Designer.UndoRedoSave(StiLocalization.Get("Toolbars", "Lock"));
            // Passes the button's current Pushed state to SetLock, so the page takes whatever
            // state the toggle shows when the handler runs. When called through InvokeLock the
            // toggle is not flipped first, so the state it already shows is applied again.
            this.Report.GetCurrentPage().SetLock(this.tbLock.Pushed);
            this.Designer.Refresh();
            this.Designer.InvokeSelectedObjectsChanged();
        }

        /// <summary>
        /// Occurs when button Link is clicked
        /// </summary>
        private void tbLink_Click(object sender, System.EventArgs e)
        {            
            this.Designer.UndoRedoSave(StiLocalization.Get("Toolbars", "Link"));
            // Passes tbLink.Pushed to SetLock's counterpart SetLink. As with Lock, a call through
            // InvokeLink applies the state the toggle already shows.
            this.Report.GetCurrentPage().SetLink(this.tbLink.Pushed);
            this.Designer.Refresh();
            this.Designer.InvokeSelectedObjectsChanged();
        }

        /// <summary>
        /// Calls the AlignToGrid handler directly with a null sender and empty arguments. This
        /// handler never touches its button, so it runs whether that button is enabled, disabled or
        /// absent. The other Invoke methods below use the same direct call.
        /// </summary>
        public void InvokeAlignToGrid()
        {
            this.tbAlignToGrid_Click(null, EventArgs.Empty);
        }

        public void InvokeAlignLeft()
        {
            this.tbAlignLeft_Click(null, EventArgs.Empty);
        }

        public void InvokeAlignCenter()
        {
            this.tbAlignCenter_Click(null, EventArgs.Empty);
        }

        public void InvokeAlignRight()
        {
            this.tbAlignRight_Click(null, EventArgs.Empty);
        }

        public void InvokeAlignTop()
        {
            this.tbAlignTop_Click(null, EventArgs.Empty);
        }

        public void InvokeAlignMiddle()
        {
            this.tbAlignMiddle_Click(null, EventArgs.Empty);
        }

        public void InvokeAlignBottom()
        {
            this.tbAlignBottom_Click(null, EventArgs.Empty);
        }

        /// <summary>
        /// The handler indexes the first selected component, so the current page must have at least
        /// one component selected when this is called.
        /// </summary>
        public void InvokeMakeSameSize()
        {
            this.tbMakeSameSize_Click(null, EventArgs.Empty);
        }

        /// <summary>
        /// The handler indexes 0 here as well, with the same non-empty selection requirement as
        /// InvokeMakeSameSize.
        /// </summary>
        public void InvokeMakeSameWidth()
        {
            this.tbMakeSameWidth_Click(null, EventArgs.Empty);
        }

        public void InvokeMakeSameHeight()
        {
            this.tbMakeSameHeight_Click(null, EventArgs.Empty);
        }

        public void InvokeMakeHorizontalSpacingEqual()
        {
            this.tbMakeHorizontalSpacingEqual_Click(null, EventArgs.Empty);
        }

        public void InvokeMakeVerticalSpacingEqual()
        {
            this.tbMakeVerticalSpacingEqual_Click(null, EventArgs.Empty);
        }

        public void InvokeCenterVertically()
        {
            this.tbCenterVertically_Click(null, EventArgs.Empty);
        }

        public void InvokeCenterHorizontally()
        {
            this.tbCenterHorizontally_Click(null, EventArgs.Empty);
        }

        /// <summary>
        /// Runs the full z-order sequence, including Correct, without checking whether the page
        /// holds two components.
        /// </summary>
        public void InvokeBringToFront()
        {
            this.tbBringToFront_Click(null, EventArgs.Empty);
        }

        public void InvokeSendToBack()
        {
            this.tbSendToBack_Click(null, EventArgs.Empty);
        }

        public void InvokeMoveForward()
        {
            this.tbMoveForward_Click(null, EventArgs.Empty);
        }

        public void InvokeMoveBackward()
        {
            this.tbMoveBackward_Click(null, EventArgs.Empty);
        }

        /// <summary>
        /// The handler reads tbLock.Pushed, so this path uses the button field that Init creates
        /// when ShowLock is true.
        /// </summary>
        public void InvokeLock()
        {
            this.tbLock_Click(null, EventArgs.Empty);
        }

        /// <summary>
        /// The handler reads tbLink.Pushed, so this path uses the button field that Init creates
        /// when ShowLink is true.
        /// </summary>
        public void InvokeLink()
        {
            this.tbLink_Click(null, EventArgs.Empty);
        }

        /// <summary>
        /// Passes a null designer, so the search runs over the global StiConfig.Services registry.
        /// </summary>
        public static StiLayoutToolbarService GetService()
        {
            return GetService(null);
        }

        /// <summary>
        /// Returns the first registered toolbar service whose runtime type is exactly
        /// StiLayoutToolbarService, or null when there is none.
        /// </summary>
        public static StiLayoutToolbarService GetService(StiDesigner designer)
        {
            ICollection services = null;
            // The designer's own service list is searched only when a designer is given. A miss
            // there does not fall back to the global registry.
            if (designer != null)
                services = designer.Services.GetServices(typeof(StiToolbarService), false);
            else
                services = StiConfig.Services.GetServices(typeof(StiToolbarService), false);

            foreach (StiToolbarService service in services)
            {
                // The comparison uses GetType equality, so a class derived from this one does not
                // match. When several exact matches exist, the first in enumeration order wins.
                if(service.GetType() == typeof(StiLayoutToolbarService))
                    return service as StiLayoutToolbarService;
            }
            return null;            
        }
        #endregion      

        #region Methods.Override
        /// <summary>
        /// Localizes the service.
        /// </summary>
        public override void Localize()
        {
            // Base localization runs first. Then the caption and the tooltip of every created
            // button are rebuilt from the same keys that Init uses as button text.
            base.Localize();
            if (this.ToolBar != null) this.ToolBar.Text = StiLocalization.Get("Toolbars", "ToolbarLayout");

            // Null checks skip buttons that were not created because their Show flag was false.
            // The MakeSame tooltips set below carry no component name; Refresh replaces them with
            // named ones while an editable selection exists.
            if (this.tbAlignToGrid != null) this.Designer.ToolTip.SetToolTip(this.tbAlignToGrid, StiHint.CreateHint(StiLocalization.Get("Toolbars", "AlignToGrid")));
            if (this.tbAlignLeft != null) this.Designer.ToolTip.SetToolTip(this.tbAlignLeft, StiHint.CreateHint(StiLocalization.Get("Toolbars", "AlignLeft")));
            if (this.tbAlignCenter != null) this.Designer.ToolTip.SetToolTip(this.tbAlignCenter, StiHint.CreateHint(StiLocalization.Get("Toolbars", "AlignCenter")));
            if (this.tbAlignRight != null) this.Designer.ToolTip.SetToolTip(this.tbAlignRight, StiHint.CreateHint(StiLocalization.Get("Toolbars", "AlignRight")));
            if (this.tbAlignTop != null) this.Designer.ToolTip.SetToolTip(this.tbAlignTop, StiHint.CreateHint(StiLocalization.Get("Toolbars", "AlignTop")));
            if (this.tbAlignMiddle != null) this.Designer.ToolTip.SetToolTip(this.tbAlignMiddle, StiHint.CreateHint(StiLocalization.Get("Toolbars", "AlignMiddle")));
            if (this.tbAlignBottom != null) this.Designer.ToolTip.SetToolTip(this.tbAlignBottom, StiHint.CreateHint(StiLocalization.Get("Toolbars", "AlignBottom")));
            if (this.tbMakeSameSize != null) this.Designer.ToolTip.SetToolTip(this.tbMakeSameSize, StiHint.CreateHint(StiLocalization.Get("Toolbars", "MakeSameSize")));
            if (this.tbMakeSameWidth != null) this.Designer.ToolTip.SetToolTip(this.tbMakeSameWidth, StiHint.CreateHint(StiLocalization.Get("Toolbars", "MakeSameWidth")));
            if (this.tbMakeSameHeight != null) this.Designer.ToolTip.SetToolTip(this.tbMakeSameHeight, StiHint.CreateHint(StiLocalization.Get("Toolbars", "MakeSameHeight")));
            if (this.tbMakeHorizontalSpacingEqual != null) this.Designer.ToolTip.SetToolTip(this.tbMakeHorizontalSpacingEqual, StiHint.CreateHint(StiLocalization.Get("Toolbars", "MakeHorizontalSpacingEqual")));
            if (this.tbMakeVerticalSpacingEqual != null) this.Designer.ToolTip.SetToolTip(this.tbMakeVerticalSpacingEqual, StiHint.CreateHint(StiLocalization.Get("Toolbars", "MakeVerticalSpacingEqual")));
            if (this.tbCenterVertically != null) this.Designer.ToolTip.SetToolTip(this.tbCenterVertically, StiHint.CreateHint(StiLocalization.Get("Toolbars", "CenterVertically")));
            if (this.tbCenterHorizontally != null) this.Designer.ToolTip.SetToolTip(this.tbCenterHorizontally, StiHint.CreateHint(StiLocalization.Get("Toolbars", "CenterHorizontally")));
            if (this.tbBringToFront != null) this.Designer.ToolTip.SetToolTip(this.tbBringToFront, StiHint.CreateHint(StiLocalization.Get("Toolbars", "BringToFront")));
            if (this.tbSendToBack != null) this.Designer.ToolTip.SetToolTip(this.tbSendToBack, StiHint.CreateHint(StiLocalization.Get("Toolbars", "SendToBack")));
            if (this.tbMoveForward != null) this.Designer.ToolTip.SetToolTip(this.tbMoveForward, StiHint.CreateHint(StiLocalization.Get("Toolbars", "MoveForward")));
            if (this.tbMoveBackward != null) this.Designer.ToolTip.SetToolTip(this.tbMoveBackward, StiHint.CreateHint(StiLocalization.Get("Toolbars", "MoveBackward")));
            if (this.tbLock != null) this.Designer.ToolTip.SetToolTip(this.tbLock, StiHint.CreateHint(StiLocalization.Get("Toolbars", "Lock")));
            if (this.tbLink != null) this.Designer.ToolTip.SetToolTip(this.tbLink, StiHint.CreateHint(StiLocalization.Get("Toolbars", "Link")));
        }
        /// <summary>
        /// Initialization service.
        /// </summary>
        public override void Init(StiDesigner designer)
        {
            // Base Init runs before anything else in this method.
            base.Init(designer);
            
            // Images are added in the order the Add calls below index them, from 0 to 19.
            // Inserting, removing or reordering an image shifts every later index used by those
            // calls.
            this.ilLayout = new ImageList();
            this.ilLayout.ColorDepth = ColorDepth.Depth32Bit;
            this.ilLayout.ImageSize = new Size(16, 16);
            this.ilLayout.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Layout.AlignToGrid.bmp"));
            this.ilLayout.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Layout.AlignLeft.bmp"));
            this.ilLayout.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Layout.AlignCenter.bmp"));
            this.ilLayout.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Layout.AlignRight.bmp"));
            this.ilLayout.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Layout.AlignTop.bmp"));
            this.ilLayout.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Layout.AlignMiddle.bmp"));
            this.ilLayout.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Layout.AlignBottom.bmp"));
            this.ilLayout.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Layout.MakeSameSize.bmp"));
            this.ilLayout.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Layout.MakeSameWidth.bmp"));
            this.ilLayout.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Layout.MakeSameHeight.bmp"));
            this.ilLayout.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Layout.MakeHorizontalSpacingEqual.bmp"));
            this.ilLayout.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Layout.MakeVerticalSpacingEqual.bmp"));
            this.ilLayout.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Layout.CenterHorizontally.bmp"));
            this.ilLayout.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Layout.CenterVertically.bmp"));
            this.ilLayout.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Layout.BringToFront.bmp"));
            this.ilLayout.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Layout.SendToBack.bmp"));
            this.ilLayout.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Layout.MoveForward.bmp"));
            this.ilLayout.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Layout.MoveBackward.bmp"));
            this.ilLayout.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Layout.Lock.bmp"));
            this.ilLayout.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Layout.Link.bmp"));

            // The toolbar is created here, and its layout stays suspended until every button and
            // separator has been added. After that it is resumed and auto-sized.
            this.ToolBar = new StiToolBar();
            this.ToolBar.SuspendLayout();
            this.ToolBar.Size = new System.Drawing.Size(28, 28);
            this.ToolBar.Text = StiLocalization.Get("Toolbars", "ToolbarLayout");
            
            // Add receives the field by ref and assigns the created button to it. A false Show
            // flag therefore leaves the field null, and every other method checks these fields for
            // null for that reason.
            if (this.ShowAlignToGrid)
            {
                // The third argument is the image index into ilLayout, and the localized text is
                // the same key that Localize later uses for the tooltip.
                this.Add(ref this.tbAlignToGrid, this.ilLayout, 0, StiLocalization.Get("Toolbars", "AlignToGrid"),
                    new EventHandler(this.tbAlignToGrid_Click));
            }
            // Separators are added whatever the Show flags hold, so a group whose buttons are all
            // hidden still leaves its separators. CheckSeparators is called only after every item
            // exists.
            this.AddToolButtonSeparator();

            if (this.ShowAlignLeft)
            {
                this.Add(ref this.tbAlignLeft, this.ilLayout, 1, StiLocalization.Get("Toolbars", "AlignLeft"),
                    new EventHandler(this.tbAlignLeft_Click));
            }
            if (this.ShowAlignCenter)
            {
                this.Add(ref this.tbAlignCenter, this.ilLayout, 2, StiLocalization.Get("Toolbars", "AlignCenter"),
                    new EventHandler(this.tbAlignCenter_Click));
            }
            if (this.ShowAlignRight)
            {
                this.Add(ref this.tbAlignRight, this.ilLayout, 3, StiLocalization.Get("Toolbars", "AlignRight"),
                    new EventHandler(this.tbAlignRight_Click));
            }
            // Closes the horizontal alignment group and opens the vertical one.
            this.AddToolButtonSeparator();

            if (this.ShowAlignTop)
            {
                this.Add(ref this.tbAlignTop, this.ilLayout, 4, StiLocalization.Get("Toolbars", "AlignTop"),
                    new EventHandler(this.tbAlignTop_Click));
            }
            if (this.ShowAlignMiddle)
            {
                this.Add(ref this.tbAlignMiddle, this.ilLayout, 5, StiLocalization.Get("Toolbars", "AlignMiddle"),
                    new EventHandler(this.tbAlignMiddle_Click));
            }
            if (this.ShowAlignBottom)
            {
                this.Add(ref this.tbAlignBottom, this.ilLayout, 6, StiLocalization.Get("Toolbars", "AlignBottom"),
                    new EventHandler(this.tbAlignBottom_Click));
            }
            // Closes the vertical alignment group before the three MakeSame buttons.
            this.AddToolButtonSeparator();

            if (this.ShowMakeSameSize)
            {
                this.Add(ref this.tbMakeSameSize, this.ilLayout, 7, StiLocalization.Get("Toolbars", "MakeSameSize"),
                    new EventHandler(this.tbMakeSameSize_Click));
            }
            if (this.ShowMakeSameWidth)
            {
                this.Add(ref this.tbMakeSameWidth, this.ilLayout, 8, StiLocalization.Get("Toolbars", "MakeSameWidth"),
                    new EventHandler(this.tbMakeSameWidth_Click));
            }
            if (this.ShowMakeSameHeight)
            {
                this.Add(ref this.tbMakeSameHeight, this.ilLayout, 9, StiLocalization.Get("Toolbars", "MakeSameHeight"),
                    new EventHandler(this.tbMakeSameHeight_Click));
            }
            // Separates the size group from the spacing group.
            this.AddToolButtonSeparator();

            if (this.ShowMakeHorizontalSpacingEqual)
            {
                this.Add(ref this.tbMakeHorizontalSpacingEqual, this.ilLayout, 10, StiLocalization.Get("Toolbars", "MakeHorizontalSpacingEqual"),
                    new EventHandler(this.tbMakeHorizontalSpacingEqual_Click));
            }

            if (this.ShowMakeVerticalSpacingEqual)
            {
                this.Add(ref this.tbMakeVerticalSpacingEqual, this.ilLayout, 11, StiLocalization.Get("Toolbars", "MakeVerticalSpacingEqual"),
                    new EventHandler(this.tbMakeVerticalSpacingEqual_Click));
            }
            // The two centering buttons follow in their own group.
            this.AddToolButtonSeparator();

            if (this.ShowCenterVertically)
            {
                this.Add(ref this.tbCenterVertically, this.ilLayout, 12, StiLocalization.Get("Toolbars", "CenterVertically"),
                    new EventHandler(this.tbCenterVertically_Click));
            }
            if (this.ShowCenterHorizontally)
            {
                this.Add(ref this.tbCenterHorizontally, this.ilLayout, 13, StiLocalization.Get("Toolbars", "CenterHorizontally"),
                    new EventHandler(this.tbCenterHorizontally_Click));
            }
            // The z-order section begins here with BringToFront and SendToBack.
            this.AddToolButtonSeparator();

            if (this.ShowBringToFront)
            {
                this.Add(ref this.tbBringToFront, this.ilLayout, 14, StiLocalization.Get("Toolbars", "BringToFront"),
                    new EventHandler(this.tbBringToFront_Click));
            }
            if (this.ShowSendToBack)
            {
                this.Add(ref this.tbSendToBack, this.ilLayout, 15, StiLocalization.Get("Toolbars", "SendToBack"),
                    new EventHandler(this.tbSendToBack_Click));
            }
            // MoveForward and MoveBackward form the second z-order group.
            this.AddToolButtonSeparator();

            if (this.ShowMoveForward)
            {
                this.Add(ref this.tbMoveForward, this.ilLayout, 16, StiLocalization.Get("Toolbars", "MoveForward"),
                    new EventHandler(this.tbMoveForward_Click));
            }
            if (this.ShowMoveBackward)
            {
                this.Add(ref this.tbMoveBackward, this.ilLayout, 17, StiLocalization.Get("Toolbars", "MoveBackward"),
                    new EventHandler(this.tbMoveBackward_Click));
            }
            // The last separator precedes the Lock and Link toggles; no separator follows them.
            this.AddToolButtonSeparator();

            if (this.ShowLock)
            {
                this.Add(ref this.tbLock, this.ilLayout, 18, StiLocalization.Get("Toolbars", "Lock"),
                    new EventHandler(this.tbLock_Click));
                // Setting Style to ToggleButton makes Lock a toggle whose Pushed state the click
                // handler reads. It must follow Add, because the field is only assigned inside
                // Add.
                this.tbLock.Style = ToolBarButtonStyle.ToggleButton;
            }
            if (this.ShowLink)
            {
                this.Add(ref this.tbLink, this.ilLayout, 19, StiLocalization.Get("Toolbars", "Link"),
                    new EventHandler(this.tbLink_Click));
                // Setting Style to ToggleButton makes Link a toggle as well. This likewise depends
                // on the field being assigned by Add just above.
                this.tbLink.Style = ToolBarButtonStyle.ToggleButton;
            }
            
            // CreateToolButtons is called once, after the last Add and before the toolbar is
            // placed into the designer's panel.
            this.CreateToolButtons();
            // The toolbar is attached to Designer.PanelToolBars before CheckSeparators,
            // ResumeLayout and DoAutoSize run on it.
            this.Designer.PanelToolBars.Controls.Add(this.ToolBar);

            this.ToolBar.CheckSeparators();
            this.ToolBar.ResumeLayout();
            this.ToolBar.DoAutoSize();

            // Refresh is subscribed last, on the designer passed in, so it runs for
            // RefreshDesigner events raised after the toolbar is fully built.
            designer.RefreshDesigner += new EventHandler(Refresh);
        }

        /// <summary>
        /// Releases all resources used by this service.
        /// </summary>
        public override void Dispose()
        {
            // Base disposal runs first. Then the image list and each button field are passed to
            // DisposeComponent and cleared to null, including fields for buttons that were never
            // created.
            base.Dispose();

            this.DisposeComponent(this.ilLayout); this.ilLayout = null;
            this.DisposeComponent(this.tbAlignToGrid); this.tbAlignToGrid = null;
            this.DisposeComponent(this.tbAlignLeft); this.tbAlignLeft = null;
            this.DisposeComponent(this.tbAlignCenter); this.tbAlignCenter = null;
            this.DisposeComponent(this.tbAlignRight); this.tbAlignRight = null;
            this.DisposeComponent(this.tbAlignTop); this.tbAlignTop = null;
            this.DisposeComponent(this.tbAlignMiddle); this.tbAlignMiddle = null;
            this.DisposeComponent(this.tbAlignBottom); this.tbAlignBottom = null;
            this.DisposeComponent(this.tbMakeSameSize); this.tbMakeSameSize = null;
            this.DisposeComponent(this.tbMakeSameWidth); this.tbMakeSameWidth = null;
            this.DisposeComponent(this.tbMakeSameHeight); this.tbMakeSameHeight = null;
            this.DisposeComponent(this.tbMakeVerticalSpacingEqual); this.tbMakeVerticalSpacingEqual = null;
            this.DisposeComponent(this.tbMakeHorizontalSpacingEqual); this.tbMakeHorizontalSpacingEqual = null;            
            this.DisposeComponent(this.tbCenterVertically); this.tbCenterVertically = null;
            this.DisposeComponent(this.tbCenterHorizontally); this.tbCenterHorizontally = null;
            this.DisposeComponent(this.tbBringToFront); this.tbBringToFront = null;
            this.DisposeComponent(this.tbSendToBack); this.tbSendToBack = null;
            this.DisposeComponent(this.tbMoveForward); this.tbMoveForward = null;
            this.DisposeComponent(this.tbMoveBackward); this.tbMoveBackward = null;
            this.DisposeComponent(this.tbLock); this.tbLock = null;
            this.DisposeComponent(this.tbLink); this.tbLink = null;
        } 
        #endregion

        #region Designer.
        /// <summary>
        /// Button fields are filled through Add in Init. Each stays null when its Show flag is
        /// false, and Dispose sets it back to null.
        /// </summary>
        private StiToolButton tbAlignToGrid;
        private StiToolButton tbAlignLeft;
        private StiToolButton tbAlignCenter;
        private StiToolButton tbAlignRight;
        private StiToolButton tbAlignTop;
        private StiToolButton tbAlignMiddle;
        private StiToolButton tbAlignBottom;
        private StiToolButton tbMakeSameSize;
        private StiToolButton tbMakeSameWidth;
        private StiToolButton tbMakeSameHeight;
        private StiToolButton tbMakeVerticalSpacingEqual;
        private StiToolButton tbMakeHorizontalSpacingEqual;        
        private StiToolButton tbCenterVertically;
        private StiToolButton tbCenterHorizontally;
        private StiToolButton tbBringToFront;
        private StiToolButton tbSendToBack;
        private StiToolButton tbMoveForward;
        private StiToolButton tbMoveBackward;
        /// <summary>
        /// Lock and Link are the only buttons Init sets to toggle style. Refresh writes their
        /// Pushed state, and their click handlers read it.
        /// </summary>
        private StiToolButton tbLock;
        private StiToolButton tbLink;

        /// <summary>
        /// Image list shared by all twenty buttons, holding images 0 to 19 in the order Init adds
        /// them. Dispose releases it along with the buttons.
        /// </summary>
        private ImageList ilLayout;        
        #endregion
    }
}
