/*
 * Draws a dashboard button element and turns mouse input into its click. Hover and pressed flags
 * choose the visual state that is passed to StiButtonElementWpfPainter on each render, and every
 * mouse event invalidates the control so the new state shows at once. A left click runs the
 * element's click handler while the viewer's refresh processing is switched on.
 */
using Stimulsoft.Dashboard.Components.Button;
using Stimulsoft.Dashboard.Drawing.Wpf.Painters;
using Stimulsoft.Dashboard.Viewer.Wpf.Helpers;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Events;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Elements.Buttons
{
    public class StiWpfButtonElementControl : Control, IStiSkipApplyPadding, IStiRefreshControl
    {
        #region IStiRefreshControl
        /// <summary>
        /// Repaints only when the update comes from this control's own element; updates from other
        /// elements are ignored.
        /// </summary>
        public void RefreshControl(object sender, StiReportControlUpdateEventArgs e)
        {
            if (sender == this.Element) 
                this.InvalidateVisual();
        }
        #endregion

        #region Properties
        public StiButtonElement ButtonElement => this.Element as StiButtonElement;

        private StiWpfDashboardViewerControl Viewer { get; set; }

        public IStiElement Element { get; set; }
        #endregion

        private bool isMouseOver;

        private bool isPressed;

        //------------------------------------------- Constructors -----------------------------------------------------
        public StiWpfButtonElementControl(StiWpfDashboardViewerControl viewer, IStiElement element)
        {
            this.Element = element;
            this.Viewer = viewer;

            this.Background = Brushes.Transparent;
        }

        //-------------------------------------------- EventHandlers ---------------------------------------------------
        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);

            this.isMouseOver = true;
            this.InvalidateVisual();
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);

            this.isMouseOver = false;
            // Leaving also clears the pressed flag, so a press dragged off the button is not left
            // drawn as pressed.
            this.isPressed = false;
            this.InvalidateVisual();
        }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);

            this.isPressed = true;
            this.InvalidateVisual();
        }

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);

            this.isPressed = false;
            this.InvalidateVisual();
        }

        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);

            var rect = new Rect(0, 0, this.ActualWidth, this.ActualHeight);
            var visualState = this.GetVisualState();

            // False is passed as the checked flag because a plain button has no checked state.
            StiButtonElementWpfPainter.PaintButton(dc, rect, this.Element, visualState, false);
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // Marked handled before the base call, so the routed event does not bubble on to
            // containing elements.
            e.Handled = true;

            base.OnMouseLeftButtonDown(e);

            // Turns on viewer refresh processing for the click so the viewer can react to changes
            // made by the click action; it is switched off again even if the click throws.
            StiWpfDashboardViewerHelper.EnableRefreshViewerProcessing(this.Viewer);
            try
            {
                // The element is passed as the sender together with the mouse arguments; nothing
                // is invoked when Element is not a StiButtonElement.
                this.ButtonElement?.InvokeClick(this.ButtonElement, e);
            }
            finally
            {
                StiWpfDashboardViewerHelper.DisableRefreshViewerProcessing(this.Viewer);
            }
        }

        /// <summary>
        /// Pressed takes priority over hover, and hover over the default look.
        /// </summary>
        private StiButtonVisualState GetVisualState()
        {
            if (this.isPressed)
                return this.ButtonElement.GetPressed();

            if (this.isMouseOver)
                return this.ButtonElement.GetHovered();

            return this.ButtonElement.GetDefault();
        }
    }
}
