/*
 * A Decorator that paints a shadow rectangle behind its child in OnRender through
 * StiDropShadowHelper.DrawShadow, using its color and corner radius. The offset mode chooses the
 * geometry: Shift moves the rectangle down and right by Offset, Bottom moves it down only, and any
 * other mode enlarges it by Offset and keeps it centred. OffsetLocation is added in every mode.
 * The properties are plain CLR fields, so changing one does not redraw the control on its own. The
 * constructor sets a margin of 5 on each side, which matches the default Offset.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Stimulsoft.Controls.Wpf.Helpers;

#pragma warning disable 1591

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public sealed class StiDropShadowDecorator : Decorator
    {
        /// <summary>
        /// Black at alpha 121 of 255, so the shadow is partly transparent.
        /// </summary>
        private Color color = Color.FromArgb(121, 0, 0, 0);
        private CornerRadius cornerRadius = new CornerRadius(0);
        private StiOffsetMode offsetMode;
        private double offset = 5;
        private Point offsetLocation = new Point(0, 0);

        public StiDropShadowDecorator()
        {
            this.Margin = new Thickness(5);
        }

        protected override void OnRender(DrawingContext dc)
        {
            // Shift mode example: Offset 5, OffsetLocation (0,0) and a 100x40 render size give a
            // 100x40 rectangle at (5,5).
            if (this.OffsetMode == StiOffsetMode.Shift)
            {
                var r = new Rect(new Point(this.offset + this.offsetLocation.X, this.offset + this.offsetLocation.Y), new Size(this.RenderSize.Width, this.RenderSize.Height));
                StiDropShadowHelper.DrawShadow(dc, this.cornerRadius, r, this.color);
            }
            else if (this.offsetMode == StiOffsetMode.Bottom)
            {
                // A rectangle with all four corners square is widened by Offset on both sides. A
                // rounded rectangle keeps the child's width.
                if (this.cornerRadius.BottomLeft == 0 && this.cornerRadius.BottomRight == 0
                    && this.cornerRadius.TopLeft == 0 && this.cornerRadius.TopRight == 0)
                {
                    var r = new Rect(new Point(this.offsetLocation.X, this.offset + this.offsetLocation.Y), new Size(this.RenderSize.Width, this.RenderSize.Height));
                    // For example, Offset 5 on a 100 wide element at x 0 gives x -5 and width 110,
                    // while y stays shifted down by 5.
                    r.Inflate(this.offset, 0);
                    StiDropShadowHelper.DrawShadow(dc, this.cornerRadius, r, this.color);
                }
                else
                {
                    var r = new Rect(new Point(this.offsetLocation.X, this.offset + this.offsetLocation.Y), new Size(this.RenderSize.Width, this.RenderSize.Height));
                    StiDropShadowHelper.DrawShadow(dc, this.cornerRadius, r, this.color);
                }
            }
            else
            {
                // Centred growth example: Offset 5 and a 100x40 size give origin (-2.5,-2.5) and
                // size 105x45, so the shadow extends 2.5 on every side.
                var r = new Rect(new Point(-this.offset / 2 + this.offsetLocation.X, -this.offset / 2 + this.offsetLocation.Y), new Size(this.RenderSize.Width + this.offset, this.RenderSize.Height + this.offset));
                StiDropShadowHelper.DrawShadow(dc, this.cornerRadius, r, this.color);
            }
        }

        public Color Color
        {
            get
            {
                return this.color;
            }
            set
            {
                // The setter only stores the field and requests no re-render. The value appears
                // the next time OnRender runs. The other setters below behave the same way.
                this.color = value;
            }
        }

        public CornerRadius CornerRadius
        {
            get
            {
                return this.cornerRadius;
            }
            set
            {
                this.cornerRadius = value;
            }
        }

        public StiOffsetMode OffsetMode
        {
            get
            {
                return this.offsetMode;
            }
            set
            {
                this.offsetMode = value;
            }
        }

        public double Offset
        {
            get
            {
                return this.offset;
            }
            set
            {
                // Offset is used in every mode, as a shift, a side inflation or a total growth,
                // depending on OffsetMode.
                this.offset = value;
            }
        }

        public Point OffsetLocation
        {
            get
            {
                return this.offsetLocation;
            }
            set
            {
                this.offsetLocation = value;
            }
        }
    }
}
