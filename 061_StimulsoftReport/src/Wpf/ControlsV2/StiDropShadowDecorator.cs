/*
 * Decorator that paints a rounded shadow rectangle in its own OnRender pass, so the shadow lies
 * beneath the child it wraps. The shadow's place and size come from OffsetMode, Offset and
 * OffsetLocation, and StiDropShadowHelper.DrawShadow draws it with the stored corner radius and
 * colour. All settings are plain fields behind CLR properties, so a new value is only seen on the
 * next render pass.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.ComponentModel;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public sealed class StiDropShadowDecorator : Decorator
    {
        #region Fields

        /// <summary>
        /// Passed to DrawShadow. In Bottom mode, an all-zero radius also makes the shadow wider.
        /// </summary>
        private CornerRadius cornerRadius;

        private StiOffsetMode offsetMode;

        /// <summary>
        /// Semi-transparent black: alpha 0x79 is 121 of 255.
        /// </summary>
        private Color color = Color.FromArgb(0x79, 0x00, 0x00, 0x00);

        /// <summary>
        /// Distance in device-independent units that the shadow is moved, or grown by, depending on
        /// OffsetMode.
        /// </summary>
        private double offset = 5.0;

        /// <summary>
        /// Extra shift added to the shadow's origin in every mode.
        /// </summary>
        private Point offsetLocation = new Point(0, 0);

        #endregion

        #region Constructor

        public StiDropShadowDecorator()
        {
            // Gives 5 units of space on each side, the same as the default offset, which leaves
            // room for a shadow drawn beyond RenderSize.
            this.Margin = new Thickness(5.0);
        }

        #endregion

        #region Methods

        protected override void OnRender(DrawingContext dc)
        {
            // Shift moves a rectangle the size of the element down and right by Offset. With
            // Offset 5 and a 100x50 element, it is drawn at (5,5) with size 100x50.
            if (this.OffsetMode == StiOffsetMode.Shift)
            {
                var rect = new Rect(
                    new Point(offset + offsetLocation.X, offset + offsetLocation.Y),
                    new Size(RenderSize.Width, RenderSize.Height));

                StiDropShadowHelper.DrawShadow(dc, cornerRadius, rect, color);
            }
            else if (offsetMode == StiOffsetMode.Right)
            {
                // Right mode moves the shadow only horizontally, by Offset plus OffsetLocation.X.
                var rect = new Rect(new Point(offset + offsetLocation.X, offsetLocation.Y), new Size(RenderSize.Width, RenderSize.Height));
                StiDropShadowHelper.DrawShadow(dc, cornerRadius, rect, color);
            }
            else if (offsetMode == StiOffsetMode.Bottom)
            {
                // With square corners the shadow is moved down by Offset and then inflated by
                // Offset on the left and right. For Offset 5 and width 100 it spans x from -5 to
                // 105.
                if (cornerRadius.BottomLeft == 0 && cornerRadius.BottomRight == 0 &&
                    cornerRadius.TopLeft == 0 && cornerRadius.TopRight == 0)
                {
                    var rect = new Rect(
                        new Point(offsetLocation.X, (offset + offsetLocation.Y)),
                        new Size(RenderSize.Width, RenderSize.Height));
                    rect.Inflate(offset, 0);

                    StiDropShadowHelper.DrawShadow(dc, cornerRadius, rect, color);
                }

                else
                {
                    // With rounded corners the shadow is only moved down, keeping the element's
                    // width so its corners line up.
                    var rect = new Rect(
                        new Point(offsetLocation.X, offset + offsetLocation.Y),
                        new Size(RenderSize.Width, RenderSize.Height));

                    StiDropShadowHelper.DrawShadow(dc, cornerRadius, rect, color);
                }
            }

            else
            {
                // Any other mode centres a shadow larger than the element. Offset 5 on a 100x50
                // element gives a rectangle at (-2.5,-2.5) sized 105x55.
                var rect = new Rect(
                    new Point(-offset / 2.0 + offsetLocation.X, -offset / 2.0 + offsetLocation.Y),
                    new Size(RenderSize.Width + offset, RenderSize.Height + offset));

                StiDropShadowHelper.DrawShadow(dc, cornerRadius, rect, color);
            }
        }

        #endregion

        #region Properties

        public Color Color
        {
            get
            {
                return color;
            }
            set
            {
                color = value;
            }
        }

        public CornerRadius CornerRadius
        { 
            get
            {
                return cornerRadius; 
            }
            set
            { 
                cornerRadius = value; 
            } 
        }

        public StiOffsetMode OffsetMode
        {
            get
            {
                return offsetMode;
            }
            set
            {
                offsetMode = value;
            }
        }

        public double Offset
        {
            get
            {
                return offset;
            }
            set
            {
                offset = value;
            }
        }

        public Point OffsetLocation
        {
            get
            {
                return offsetLocation;
            }
            set
            {
                offsetLocation = value;
            }
        }
        #endregion
    }    
}
