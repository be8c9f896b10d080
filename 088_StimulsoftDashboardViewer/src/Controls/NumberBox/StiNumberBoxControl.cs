/*
 * Lays out one or two numeric inputs inside a panel for a dashboard number box. In Single
 * selection mode only the first input is shown, with its spin buttons. In any other mode a From
 * input, a drawn vertical separator and a To input share the width. The constructor stores the
 * colors, element and mode, then builds the children in order. RefreshLocations positions them
 * from the Get...Rect helpers at construction and whenever the panel is resized. Selection values
 * and min/max limits go straight to the two inputs, whose ValueChanged events are exposed as
 * FromValueChanged and ToValueChanged, and one color collection is handed to the panel and both
 * inputs.
 */
#pragma warning disable CS1591
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Controls;
using Stimulsoft.Dashboard.Components.NumberBox;
using Stimulsoft.Dashboard.Drawing.Painters;
using Stimulsoft.Report;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Dashboard;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Dashboard.Viewer.Controls.NumberBox
{
    [ToolboxItem(false)]
    public class StiNumberBoxControl : Panel
    {
        #region Fields
        /// <summary>
        /// First input; in Single mode it is the only visible one and holds the single value.
        /// </summary>
        private StiNumberBoxInput numberBoxFrom;
        /// <summary>
        /// Label whose painted vertical line divides the two inputs; hidden in Single mode.
        /// </summary>
        private Label separator;
        /// <summary>
        /// Second input for the upper end of a range; hidden in Single mode.
        /// </summary>
        private StiNumberBoxInput numberBoxTo;
        #endregion

        #region Properties.Design
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiControlColorCollection Colors
        {
            get
            {
                return colors;
            }
            set
            {
                // Only a different instance is applied. The null checks matter because the
                // constructor sets Colors before the inputs exist, and each input then picks up
                // the collection when it is created.
                if (value != colors)
                {
                    colors = value;
                    colors.Control = this;

                    if (numberBoxFrom != null)
                        numberBoxFrom.Colors = value;

                    if (numberBoxTo != null)
                        numberBoxTo.Colors = value;

                    this.Invalidate();
                }
            }
        }

        private StiControlColorCollection colors;
        #endregion
        #region Properties
        /// <summary>
        /// Subscriptions go straight to the inner input, so it must exist; the constructor creates
        /// it before any caller can subscribe.
        /// </summary>
        public event EventHandler FromValueChanged
        {
            add
            {
                this.numberBoxFrom.ValueChanged += value;
            }
            remove
            {
                this.numberBoxFrom.ValueChanged -= value;
            }
        }
        public event EventHandler ToValueChanged
        {
            add
            {
                this.numberBoxTo.ValueChanged += value;
            }
            remove
            {
                this.numberBoxTo.ValueChanged -= value;
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public DecimalRange SelectionRange
        {
            get
            {
                // SelectionTo never yields null here, so GetValueOrDefault just unwraps the To
                // input's value.
                return new DecimalRange(this.SelectionFrom, this.SelectionTo.GetValueOrDefault());
            }
            set
            {
                this.SelectionFrom = value.From;
                this.SelectionTo = new decimal?(value.To);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiNumberSelectionMode SelectionMode { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public decimal SelectionFrom
        {
            get
            {
                return this.numberBoxFrom.Value;
            }
            set
            {
                this.numberBoxFrom.Value = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public decimal? SelectionTo
        {
            get
            {
                return new decimal?(this.numberBoxTo.Value);
            }
            set
            {
                // A null assignment stores 0 in the To input.
                this.numberBoxTo.Value = value.GetValueOrDefault();
            }
        }

        private StiNumberBoxElement Element { get; set; }
        #endregion

        #region Events
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            this.RefreshLocations();
        }
        #endregion

        #region Methods
        public void SetSelectionValue(object valueObj)
        {
            // A range switches to Manual mode with both ends set, and a numeric value sets only
            // the From end and switches to Single. Null and any other type leave the control
            // unchanged. RefreshLocations runs only from the constructor and OnSizeChanged.
            if (valueObj is DecimalRange range)
            {
                this.SelectionRange = range;
                this.SelectionMode = StiNumberSelectionMode.Manual;
            }
            else if (valueObj != null && valueObj.GetType().IsNumericOrIntegerType())
            {
                this.SelectionFrom = valueObj.TryToDecimal();
                this.SelectionMode = StiNumberSelectionMode.Single;
            }
        }

        public void SetMinMaxRange(DecimalRange range)
        {
            // Both inputs share the same bounds, so a range of 0 to 100 limits From and To alike
            // to 0..100.
            this.numberBoxFrom.Minimum = range.From;
            this.numberBoxTo.Minimum = range.From;
            this.numberBoxFrom.Maximum = range.To;
            this.numberBoxTo.Maximum = range.To;
        }

        private void RefreshLocations()
        {
            Rectangle rect;
            // Spin buttons are shown only on the lone input in Single mode; in range mode both
            // inputs hide them.
            if (this.SelectionMode == StiNumberSelectionMode.Single)
            {
                rect = this.GetNumberRect();
                this.numberBoxFrom.SetBounds(rect.X, rect.Y, rect.Width, rect.Height);
                this.numberBoxFrom.TextAlign = GetHorAlign(this.Element.HorAlignment);
                this.numberBoxFrom.Visible = true;
                this.separator.Visible = false;
                this.numberBoxTo.Visible = false;
                this.numberBoxFrom.ShowButtons = true;
            }
            else
            {
                this.numberBoxFrom.Visible = true;
                this.separator.Visible = true;
                this.numberBoxTo.Visible = true;
                this.numberBoxFrom.ShowButtons = false;
                this.numberBoxTo.ShowButtons = false;
                this.numberBoxFrom.TextAlign = GetHorAlign(this.Element.HorAlignment);
                this.numberBoxTo.TextAlign = GetHorAlign(this.Element.HorAlignment);

                // From fills the space left of the separator and To the space right of it, so the
                // three rectangles tile the inner width without gaps.
                rect = this.GetFromRect();
                this.numberBoxFrom.SetBounds(rect.X, rect.Y, rect.Width, rect.Height);

                rect = this.GetSeparatorRect();
                this.separator.SetBounds(rect.X, rect.Y, rect.Width, rect.Height);

                rect = this.GetToRect();
                this.numberBoxTo.SetBounds(rect.X, rect.Y, rect.Width, rect.Height);
            }
        }

        private HorizontalAlignment GetHorAlign(StiHorAlignment horAlignment)
        {
            // Any alignment other than Left or Right, including Center, maps to Center.
            if (horAlignment == StiHorAlignment.Left)
                return HorizontalAlignment.Left;

            if (horAlignment == StiHorAlignment.Right)
                return HorizontalAlignment.Right;

            return HorizontalAlignment.Center;
        }

        private Rectangle GetNumberRect()
        {
            // Shrinks the client area by I2 on each side, then centers the input vertically at its
            // own height. With an inner height of 40 and an input height of 20, the input starts
            // 10 below the inner top.
            var rect = this.ClientRectangle;
            rect.Inflate(-StiScaleUI.I2, -StiScaleUI.I2);

            // Without the input there is no height to center, so the whole inner area is returned.
            if (this.numberBoxFrom == null)
                return rect;

            return new Rectangle(rect.X, rect.Y + (rect.Height - this.numberBoxFrom.Height) / 2, rect.Width, this.numberBoxFrom.Height);
        }

        private Rectangle GetFromRect()
        {
            var rect = this.ClientRectangle;
            rect.Inflate(-StiScaleUI.I2, -StiScaleUI.I2);
            rect = new Rectangle(rect.X, rect.Y + (rect.Height - this.numberBoxFrom.Height) / 2, rect.Width, this.numberBoxFrom.Height);

            var separatorRect = this.GetSeparatorRect();

            // In Single mode the separator rectangle is empty, so the full-width centered
            // rectangle is used.
            if (this.SelectionMode == StiNumberSelectionMode.Single)
                return rect;

            // Width runs from the inner left edge up to the separator's left edge.
            return new Rectangle(rect.X, rect.Y, separatorRect.X - rect.X, rect.Height);
        }

        private Rectangle GetSeparatorRect()
        {
            var rect = this.ClientRectangle;
            rect.Inflate(-StiScaleUI.I2, -StiScaleUI.I2);

            if (this.SelectionMode == StiNumberSelectionMode.Single)
                return Rectangle.Empty;

            // Centers a strip I10 wide by starting I5 left of the inner midpoint; unlike the
            // inputs, it keeps the full inner height.
            return new Rectangle(rect.X + rect.Width / 2 - StiScaleUI.I5, rect.Y, StiScaleUI.I10, rect.Height);
        }

        private Rectangle GetToRect()
        {
            var rect = this.ClientRectangle;
            rect.Inflate(-StiScaleUI.I2, -StiScaleUI.I2);
            rect = new Rectangle(rect.X, rect.Y + (rect.Height - this.numberBoxTo.Height) / 2, rect.Width, this.numberBoxTo.Height);

            var separatorRect = this.GetSeparatorRect();

            if (this.SelectionMode == StiNumberSelectionMode.Single)
                return rect;

            // Starts at the separator's right edge and runs to the inner right edge.
            return new Rectangle(separatorRect.Right, rect.Y, rect.Right - separatorRect.Right, rect.Height);
        }

        private void CreateNumberBoxFrom()
        {
            this.numberBoxFrom = new StiNumberBoxInput();
            this.numberBoxFrom.Colors = this.Colors;
            this.numberBoxFrom.BorderStyle = BorderStyle.None;
            this.numberBoxFrom.Dock = DockStyle.None;
            // Needs Element, which the constructor assigns before creating the inputs.
            this.SetFormatService(this.numberBoxFrom);
            this.Controls.Add(this.numberBoxFrom);
        }

        private void CreateNumberBoxTo()
        {
            this.numberBoxTo = new StiNumberBoxInput();
            this.numberBoxTo.Colors = this.Colors;
            this.numberBoxTo.BorderStyle = BorderStyle.None;
            this.numberBoxTo.Dock = DockStyle.None;
            this.SetFormatService(this.numberBoxTo);
            this.Controls.Add(this.numberBoxTo);
        }

        private void SetFormatService(StiNumberBoxInput input)
        {
            // Without a text format the input keeps its default settings, and its NumberBoxElement
            // stays unset.
            if (this.Element.TextFormat == null)
                return;

            input.NumberBoxElement = this.Element;

            if (this.Element.TextFormat is StiNumberFormatService numberFormat)
            {
                input.DecimalPlaces = numberFormat.DecimalDigits;
                input.ThousandsSeparator = !string.IsNullOrEmpty(numberFormat.GroupSeparator);

                // Divides the step by 10 once per decimal digit, so with two digits an increment
                // of 1 becomes 0.01.
                for (int i = input.DecimalPlaces; i > 0; i--)
                    input.Increment /= new decimal(10);
            }
        }

        private void CreateSeparator()
        {
            this.separator = new Label();
            this.separator.ForeColor = this.Colors.GetForeColor();
            this.separator.Dock = DockStyle.None;
            this.separator.TextAlign = ContentAlignment.MiddleCenter;
            this.separator.Width = StiScaleUI.I10;
            this.separator.Paint += (sender, e) =>
            {
                // Draws a vertical line at the label's horizontal middle, inset I2 from top and
                // bottom, with a pen width equal to the UI scale factor. The pen is disposed after
                // each paint.
                using (var p = new Pen(this.Colors.GetSeparatorColor(), (float)StiScaleUI.Factor))
                {
                    e.Graphics.DrawLine(p, separator.Width / 2, StiScaleUI.I2, separator.Width / 2, separator.Height - StiScaleUI.I2);
                }
            };
            this.Controls.Add(this.separator);
        }
        #endregion
        #region Dispose
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing)
            {
                // base.Dispose already disposes controls in the Controls collection, which holds
                // all three children, so the IsDisposed checks skip them in that case.
                if (this.numberBoxFrom != null && !this.numberBoxFrom.IsDisposed)
                    this.numberBoxFrom.Dispose();

                if (this.numberBoxTo != null && !this.numberBoxTo.IsDisposed)
                    this.numberBoxTo.Dispose();

                if (this.separator != null && !this.separator.IsDisposed)
                    this.separator.Dispose();
            }
        }
        #endregion
        #region.ctor
        public StiNumberBoxControl(StiControlColorCollection colors, StiNumberBoxElement element, StiNumberSelectionMode mode)
        {
            // Order matters. Colors and Element must be set before the children are created, since
            // creation copies the colors and reads the element's text format. SelectionMode must
            // be set before RefreshLocations lays the children out.
            this.Colors = colors;
            this.TabStop = true;
            this.Element = element;
            this.SelectionMode = mode;
            // Children are added in From, separator, To order.
            this.CreateNumberBoxFrom();
            this.CreateSeparator();
            this.CreateNumberBoxTo();
            this.Dock = DockStyle.Fill;
            this.RefreshLocations();
        }
        #endregion
    }
}
