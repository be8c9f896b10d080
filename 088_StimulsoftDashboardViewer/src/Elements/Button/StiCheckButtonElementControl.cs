/*
 * CheckBox in button appearance that renders a dashboard button element as a toggle or radio
 * button. Painting goes through StiButtonElementGdiPainter with the current Checked value and a
 * state picked, in order, from pressed, hover, checked and default. Each change of Checked after
 * construction is written back to the element and runs the element's click action with viewer
 * refresh processing switched on around it. For radio buttons, a newly checked control then
 * unchecks the sibling radio controls under the same parent component whose trimmed group matches.
 * RefreshControl copies Checked back from the element when the viewer reports a change to it.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Components.Button;
using Stimulsoft.Dashboard.Drawing.Painters;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Events;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Stimulsoft.Dashboard.Viewer.Elements.Button
{
    [ToolboxItem(false)]
    public class StiCheckButtonElementControl : CheckBox, IStiRefreshControl, IStiElementControl
    {
        #region IStiRefreshControl
        public void RefreshControl(object sender, StiReportControlUpdateEventArgs e)
        {
            if (sender == ButtonElement)
            {
                // If the element's value differs from the current one, this assignment raises
                // OnCheckedChanged, which writes the value back to the element and runs its click
                // action.
                Checked = ButtonElement.Checked;
                Invalidate();
            }
        }
        #endregion

        #region IStiElementControl
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IStiElement Element { get; set; }

        /// <summary>
        /// Starts false and is set to true only on controls that a checked sibling has just
        /// unchecked; while it is true, OnCheckedChanged forces Checked back to true.
        /// </summary>
        private bool AlwaysTrueOnChecked { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsMouseOver => ClientRectangle.Contains(PointToClient(Cursor.Position));

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsPressed
        {
            get
            {
                return isPressed;
            }
            set
            {
                if (isPressed != value)
                {
                    isPressed = value;
                    Invalidate();
                }
            }
        }

        protected bool IsRadioButton { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiButtonElement ButtonElement
        {
            get
            {
                return Element as StiButtonElement;
            }
        }
        #endregion

        #region Events
        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            base.OnMouseDown(mevent);

            IsPressed = true;
        }

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            base.OnMouseUp(mevent);

            IsPressed = false;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            var g = e.Graphics;
            var rect = new RectangleD(0, 0, Width - 1, Height - 1);
            var visualState = GetVisualState();

            // Passes Checked so the painter can draw the toggled look.
            StiButtonElementGdiPainter.PaintButton(g, rect, Element, visualState, Checked);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            // The finally block switches refresh processing off even when the element is missing
            // or InvokeClick throws, so each enable call is paired with a disable call.
            try
            {
                var viewerHelper = StiDashboardViewerHelper.FindViewer(this);
                StiDashboardViewerHelper.EnableRefreshViewerProcessing(viewerHelper);

                var button = ButtonElement;
                if (button == null) return;

                button.InvokeClick(sender: ButtonElement, e: e);
            }
            finally
            {
                var viewerHelper = StiDashboardViewerHelper.FindViewer(this);
                StiDashboardViewerHelper.DisableRefreshViewerProcessing(viewerHelper);
            }
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);

            // Set only in the constructor, so copying the initial value from the element neither
            // writes back nor runs the click action.
            if (lockCheckedChanged) return;

            // When the change was to unchecked, this sets Checked back to true, which enters this
            // method again with Checked true.
            if (AlwaysTrueOnChecked)
            {
                Checked = true;
            }

            if (ButtonElement != null)
            {
                // The element is updated before its click action runs, so the action sees the new
                // value.
                ButtonElement.Checked = Checked;

                try
                {
                    var viewerHelper = StiDashboardViewerHelper.FindViewer(this);
                    StiDashboardViewerHelper.EnableRefreshViewerProcessing(viewerHelper);

                    var button = ButtonElement;
                    if (button != null)
                        button.InvokeClick(sender: ButtonElement, e: e);
                }
                finally
                {
                    var viewerHelper = StiDashboardViewerHelper.FindViewer(this);
                    StiDashboardViewerHelper.DisableRefreshViewerProcessing(viewerHelper);
                }
            }

            // Siblings are handled only when a radio control has just become checked and both the
            // control and its element have parents.
            if (!Checked || !IsRadioButton || Parent == null || Element == null) return;
            var parentComp = (Element as StiComponent)?.Parent;
            if (parentComp == null) return;

            var viewer = StiDashboardViewerHelper.FindViewer(this);
            if (viewer == null) return;

            // Groups are compared after trimming, with null treated as empty; " A" matches "A",
            // and all radio buttons without a group share one group.
            var group = SimplifyGroup(ButtonElement.Group);
            // Siblings are the other radio-type button elements whose direct parent is this
            // element's parent; ToList takes a copy of the collection first.
            var comps = parentComp.Components.ToList()
                .Where(c => c != Element && c is StiButtonElement)
                .Where(c => c.Parent == parentComp)
                .Cast<StiButtonElement>()
                .Where(c => c.Type == StiButtonType.RadioButton && SimplifyGroup(c.Group) == group);

            // Each sibling element is mapped to its control through the viewer, and only controls
            // of this class are changed.
            comps
                .Select(c => viewer.ElementToControl[c])
                .Where(c => c is StiCheckButtonElementControl).Cast<StiCheckButtonElementControl>()
                .ToList()
                .ForEach(c =>
                {
                    // The flag is lowered so that Checked = false sticks, with its handler writing
                    // false to the element; it is then raised so the sibling snaps back to checked
                    // if the user tries to uncheck it.
                    c.AlwaysTrueOnChecked = false;
                    c.Checked = false;
                    c.AlwaysTrueOnChecked = true;
                });
        }
        #endregion

        #region Methods
        /// <summary>
        /// Pressed takes priority, then hover, then checked, then default; a checked button under
        /// the cursor shows the hover look.
        /// </summary>
        private StiButtonVisualState GetVisualState()
        {
            if (IsPressed)
            {
                return StiButtonVisualStatesHelper.GetPressed(ButtonElement);
            }
            else if (IsMouseOver)
            {
                return StiButtonVisualStatesHelper.GetHovered(ButtonElement);
            }
            else if (Checked)
            {
                return StiButtonVisualStatesHelper.GetChecked(ButtonElement);
            }
            else
            {
                return StiButtonVisualStatesHelper.GetDefault(ButtonElement);
            }
        }

        /// <summary>
        /// Null becomes empty and surrounding whitespace is removed, so groups are compared by
        /// their visible name.
        /// </summary>
        private string SimplifyGroup(string group)
        {
            if (group == null)
                return string.Empty;

            return group.Trim();
        }
        #endregion

        #region Fields
        private bool isPressed;
        private bool lockCheckedChanged;
        #endregion

        #region  Constructors
        public StiCheckButtonElementControl(IStiElement element = null, bool isRadioButton = false)
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

            Appearance = Appearance.Button;

            Element = element;
            IsRadioButton = isRadioButton;

            this.BackColor = System.Drawing.Color.Transparent;

            this.FlatStyle = FlatStyle.Flat;
            this.FlatAppearance.BorderSize = 0;
            this.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;

            var button = element as StiButtonElement;
            // While the flag is set, OnCheckedChanged returns early as the initial value is copied
            // from IsChecked; a null element, or one that is not a button, starts unchecked.
            lockCheckedChanged = true;
            Checked = button != null && button.IsChecked;
            lockCheckedChanged = false;
        }
        #endregion
    }
}
