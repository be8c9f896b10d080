/*
 * Draws a dashboard check or radio button element and keeps its checked state in step with the
 * element. A click flips IsChecked; each real change, unless locked, is written to the element's
 * Checked property and followed by the element's click handler under viewer refresh processing.
 * For radio buttons, checking one unchecks the sibling controls that share its parent component
 * and trimmed group name, found through the viewer's element-to-control map.
 */
using System;
using System.Linq;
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
    public class StiWpfCheckButtonElementControl : Control, IStiSkipApplyPadding, IStiRefreshControl
    {
        #region IStiRefreshControl
        public void RefreshControl(object sender, StiReportControlUpdateEventArgs e)
        {
            // Also resynchronises whenever the element's Checked value differs from the control,
            // whoever sent the update; because the assignment goes through IsChecked, a changed
            // value also runs OnCheckedChanged and the element's click handler.
            if (sender == this.ButtonElement || this.IsChecked != this.ButtonElement.Checked)
            {
                this.IsChecked = this.ButtonElement.Checked;
                this.InvalidateVisual();
            }
        }
        #endregion

        #region Properties
        public IStiElement Element { get; set; }

        public StiButtonElement ButtonElement => this.Element as StiButtonElement;

        private StiWpfDashboardViewerControl Viewer { get; set; }

        /// <summary>
        /// When true, OnCheckedChanged forces the value back to true, so a control with this flag
        /// cannot be switched off by a click; the group logic sets it on each sibling it unchecks.
        /// </summary>
        private bool AlwaysTrueOnChecked { get; set; }

        public bool IsChecked
        {
            get
            {
                return this.isChecked;
            }
            set
            {
                // Only a real change notifies and repaints; assigning the current value does
                // nothing.
                if (this.isChecked != value)
                {
                    this.isChecked = value;
                    this.OnCheckedChanged();
                    this.InvalidateVisual();
                }
            }
        }

        protected bool IsRadioButton { get; set; }
        #endregion

        private bool isMouseOver;
        public bool isPressed;
        private bool isChecked;

        /// <summary>
        /// While this is set, OnCheckedChanged returns at once, so the element is not touched and
        /// no siblings are affected.
        /// </summary>
        private bool lockCheckedChanged;

        //------------------------------------------- Constructors -----------------------------------------------------
        public StiWpfCheckButtonElementControl(StiWpfDashboardViewerControl viewer, IStiElement element, bool isRadioButton = false)
        {
            this.Element = element;
            this.Viewer = viewer;

            this.Background = Brushes.Transparent;

            var buttonElement = element as StiButtonElement;

            this.IsRadioButton = isRadioButton;

            // The initial state is copied under the lock, so building the control fires no click
            // and unchecks no siblings.
            this.lockCheckedChanged = true;
            this.IsChecked = buttonElement.IsChecked;
            this.lockCheckedChanged = false;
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

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);

            this.IsChecked = !this.IsChecked;
        }

        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);

            var rect = new Rect(0, 0, this.ActualWidth, this.ActualHeight);
            var visualState = this.GetVisualState();

            StiButtonElementWpfPainter.PaintButton(dc, rect, this.Element, visualState, this.IsChecked);
        }

        private void OnCheckedChanged()
        {
            if (this.lockCheckedChanged)
                return;

            // A switch-off with the flag on is undone here: the nested assignment re-enters this
            // method with true, so the element ends up with Checked set to true.
            if (this.AlwaysTrueOnChecked)
                this.IsChecked = true;

            if (this.ButtonElement != null)
            {
                this.ButtonElement.Checked = this.IsChecked;

                try
                {
                    StiWpfDashboardViewerHelper.EnableRefreshViewerProcessing(this.Viewer);
                    this.ButtonElement?.InvokeClick(this.ButtonElement, EventArgs.Empty);
                }
                finally
                {
                    StiWpfDashboardViewerHelper.DisableRefreshViewerProcessing(this.Viewer);
                }
            }

            // Group clearing runs only when this control has just become checked, is a radio
            // button, sits in a visual parent and has an element.
            if (!this.IsChecked || !this.IsRadioButton || this.Parent == null || this.Element == null)
                return;

            var parentComp = (this.Element as StiComponent)?.Parent;
            if (parentComp == null)
                return;

            // Groups are compared after trimming, with null treated as empty: " A " and "A" are
            // one group, and an unnamed button matches every other unnamed one.
            var group = this.SimplifyGroup(this.ButtonElement.Group);

            var siblingElements = parentComp.Components.ToList()
                .Where(c => c != this.Element && c is StiButtonElement)
                .Where(c => c.Parent == parentComp)
                .Cast<StiButtonElement>()
                .Where(c => c.Type == StiButtonType.RadioButton && this.SimplifyGroup(c.Group) == group);

            // Only siblings whose viewer control is a holder wrapping a check button control are
            // changed.
            siblingElements
                .Select(c => this.Viewer.ElementToControl[c])
                .Where(c => c is StiWpfHolderElementControl && (c as StiWpfHolderElementControl)?.Child is StiWpfCheckButtonElementControl)
                .Cast<StiWpfHolderElementControl>()
                .ToList()
                .ForEach(c =>
                {
                    var control = c.Child as StiWpfCheckButtonElementControl;
                    control.AlwaysTrueOnChecked = false;
                    // Clearing the flag first lets this uncheck stick; the sibling then writes
                    // false to its element, invokes its click, and skips the group logic because
                    // it is no longer checked.
                    control.IsChecked = false;
                    control.AlwaysTrueOnChecked = true;
                });
        }

        /// <summary>
        /// Pressed takes priority over hover, hover over checked, and checked over the default
        /// look, so a checked button still shows hover feedback.
        /// </summary>
        private StiButtonVisualState GetVisualState()
        {
            if (this.isPressed)
                return this.ButtonElement.GetPressed();

            if (this.isMouseOver)
                return this.ButtonElement.GetHovered();

            if (this.IsChecked)
                return this.ButtonElement.GetChecked();

            return this.ButtonElement.GetDefault();
        }

        private string SimplifyGroup(string group)
        {
            if (group == null) 
                return string.Empty;

            return group.Trim();
        }
    }
}
