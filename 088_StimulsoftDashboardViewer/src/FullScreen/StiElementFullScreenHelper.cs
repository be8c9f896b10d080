/*
 * Puts one dashboard element into full screen inside the viewer and later puts it back. Show docks
 * the element to fill and moves it from its parent into the viewer's elements panel. It also hides
 * the toolbar and the element's shadow and adds scaled padding, saving the parent, child index,
 * shadow state and selected tab in properties. Close reads those properties to undo each step. The
 * base IsActivated flag makes a second Show, or a Close without Show, do nothing.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Viewer.Controls.Helpers;
using Stimulsoft.Dashboard.Viewer.Elements;
using Stimulsoft.Dashboard.Viewer.Elements.Table;
using Stimulsoft.Report.Components;
using System.Windows.Forms;

namespace Stimulsoft.Dashboard.Viewer.FullScreen
{
    public class StiElementFullScreenHelper : StiFullScreenHelper
    {
        #region Properties

        /// <summary>
        /// Parent at Show time; Close re-adds the control here when it is not null.
        /// </summary>
        internal Control StoredParent { get; set; }

        internal int StoredIndex { get; set; }

        internal Control CurrentControl { get; set; }

        /// <summary>
        /// Whether the shadow was visible before Show hid it; Close re-shows it only when this is
        /// true.
        /// </summary>
        internal bool CurrentControlShadowVisibility { get; set; }

        /// <summary>
        /// Tab selected at Show time, checked again by Close after ResetAllTabs.
        /// </summary>
        internal CheckBox CurrentTab { get; set; }

        #endregion

        #region Methods

        public void Show(Control elementControl)
        {
            if (IsActivated) return;

            // Maximize the element control
            elementControl.Dock = DockStyle.Fill;
            this.CurrentControl = elementControl;
            this.CurrentTab = this.Viewer.GetSelectedTab();

            // Add padding
            this.Viewer.Padding = new Padding((int)(10d * StiScaleUI.Factor));

            // Check if element control is a StiTableElementControl
            var taleVisibleElementControl = elementControl as StiHolderElementControl;
            // Only a holder control whose Child is a table element control counts as a table here.
            // Its all-columns-invisible flag is read before the move, and HideAllColumns is called
            // afterwards when the flag was set.
            var tableElementControl = taleVisibleElementControl?.Child as StiTableElementControl;

            var isAllColumnsInvisible = tableElementControl != null && tableElementControl.IsAllColumnsInvisible;

            // Get current shadow state
            var shadow = GetShadow(elementControl);
            this.CurrentControlShadowVisibility = shadow != null && shadow.Visible;
            if (shadow != null) shadow.Visible = false;

            this.StoredParent = elementControl.Parent;
            // The element must already have a parent. The index is taken before removal so that
            // Close can put the control back at the same position.
            this.StoredIndex = elementControl.Parent.Controls.IndexOf(elementControl);

            // Reparent the element control
            this.StoredParent.Controls.Remove(elementControl);
            this.Viewer.GetElementsPanel().Controls.Add(elementControl);

            this.Viewer.GetToolBarPanel().Visible = false;

            if (tableElementControl != null && isAllColumnsInvisible)
                tableElementControl.HideAllColumns();

            this.IsActivated = true;
            Stimulsoft.Dashboard.Viewer.Controls.Helpers.StiActionButtonsHelper.RefreshButtonsVisibility(elementControl as Controls.IStiActionButtons, this.Viewer.GetElementFromControl(elementControl));
            elementControl.BringToFront();
        }

        public void Close()
        {
            if (!this.IsActivated || this.CurrentControl == null) return;

            // Check if element control is a StiTableElementControl
            var taleVisibleElementControl = this.CurrentControl as StiHolderElementControl;
            var tableElementControl = taleVisibleElementControl?.Child as StiTableElementControl;

            var isAllColumnsInvisible = tableElementControl != null && tableElementControl.IsAllColumnsInvisible;

            // Restore the previous state of the shadow
            if (this.CurrentControlShadowVisibility)
            {
                // The shadow is fetched again rather than stored; the flag can only be true if a
                // shadow existed at Show time.
                var shadow = GetShadow(this.CurrentControl);
                shadow.Visible = true;
            }

            var control = this.CurrentControl;
            control.Dock = DockStyle.None;
            this.CurrentControl = null;

            // Remove padding
            this.Viewer.Padding = new Padding(0);

            if (this.StoredParent != null)
            {
                this.Viewer.GetElementsPanel().Controls.Remove(control);
                this.StoredParent.Controls.Add(control);
                // Add appends at the end, so SetChildIndex moves the control back to the index
                // saved in Show.
                this.StoredParent.Controls.SetChildIndex(control, this.StoredIndex);
            }

            if (tableElementControl != null && isAllColumnsInvisible)
                tableElementControl.HideAllColumns();

            // The toolbar follows the report's main-toolbar setting instead of simply becoming
            // visible again.
            this.Viewer.GetToolBarPanel().Visible = this.Viewer.GetMainToolbarVisibility(this.Viewer.Report);

            this.IsActivated = false;
            Stimulsoft.Dashboard.Viewer.Controls.Helpers.StiActionButtonsHelper.RefreshButtonsVisibility(control as Controls.IStiActionButtons, this.Viewer.GetElementFromControl(control));
            this.Viewer.ResetAllTabs();

            if (this.CurrentTab != null)
                this.CurrentTab.Checked = true;
        }

        /// <summary>
        /// Returns null unless the control is a holder whose Child is an element control whose
        /// Element implements IStiSimpleShadow. Otherwise it returns that element's Shadow, which
        /// may itself be null.
        /// </summary>
        private static StiSimpleShadow GetShadow(Control control)
        {
            var taleHolderVisibleElementControl = control as StiHolderElementControl;
            if (taleHolderVisibleElementControl == null) return null;

            var tableElementControl = taleHolderVisibleElementControl?.Child as Elements.IStiElementControl;
            if (tableElementControl == null) return null;

            return (tableElementControl.Element as IStiSimpleShadow)?.Shadow;
        }

        #endregion

        public StiElementFullScreenHelper(StiDashboardViewerControl viewer) :
            base(viewer)
        {
        }
    }
}
