using System;
using System.ComponentModel;
using System.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Report.Gauge
{
    /// <summary>
    /// Base of the tick marks: a small shape (its skin) RelativeWidth long and RelativeHeight wide, shares of the scale's size.
    /// </summary>
    public abstract class StiTickMarkBase : StiTickBase
    {
        #region ICloneable
        public override object Clone()
        {
            var obj = (StiTickMarkBase)base.Clone();
            obj.Brush = this.Brush?.Clone() as StiBrush;
            obj.BorderBrush = this.BorderBrush?.Clone() as StiBrush;
            return obj;
        }
        #endregion

        #region Properties
        [StiSerializable]
        [DefaultValue(0.05f)]
        public float RelativeWidth { get; set; } = 0.05f;

        [StiSerializable]
        [DefaultValue(0.015f)]
        public float RelativeHeight { get; set; } = 0.015f;

        [StiSerializable]
        [DefaultValue(StiTickMarkSkin.Rectangle)]
        public StiTickMarkSkin Skin { get; set; } = StiTickMarkSkin.Rectangle;

        [StiSerializable]
        public StiBrush Brush { get; set; } = new StiSolidBrush(Color.FromArgb(90, 90, 90));

        [StiSerializable]
        public StiBrush BorderBrush { get; set; } = new StiSolidBrush(Color.FromArgb(90, 90, 90));

        [StiSerializable]
        [DefaultValue(0f)]
        public float BorderWidth { get; set; }

        #endregion

        /// <summary>
        /// Gets or sets the skin drawn in place of the shape of Skin (none here: the shapes of Skin are drawn).
        /// </summary>
        [Browsable(false)]
        public object CustomSkin { get; set; }

        /// <summary>
        /// Records the shape of the skin in the rectangle (its length along x).
        /// </summary>
        protected void DrawSkin(StiGaugeContextPainter context, RectangleF rect)
        {
            switch (Skin)
            {
                case StiTickMarkSkin.Ellipse:
                case StiTickMarkSkin.Circle:
                    var size = Skin == StiTickMarkSkin.Circle ? Math.Min(rect.Width, rect.Height) : 0;
                    var ellipse = size > 0 ? new RectangleF(rect.X + (rect.Width - size) / 2, rect.Y + (rect.Height - size) / 2, size, size) : rect;
                    context.AddEllipseGaugeGeom(ellipse, Brush, BorderBrush, BorderWidth);
                    break;

                case StiTickMarkSkin.Diamond:
                case StiTickMarkSkin.DownArrow:
                case StiTickMarkSkin.Inclined:
                    var points = Skin == StiTickMarkSkin.Diamond
                        ? new[] { new PointF(rect.Left, rect.Top + rect.Height / 2), new PointF(rect.Left + rect.Width / 2, rect.Top), new PointF(rect.Right, rect.Top + rect.Height / 2), new PointF(rect.Left + rect.Width / 2, rect.Bottom) }
                        : Skin == StiTickMarkSkin.DownArrow
                            ? new[] { new PointF(rect.Left, rect.Top), new PointF(rect.Right, rect.Top + rect.Height / 2), new PointF(rect.Left, rect.Bottom) }
                            : new[] { new PointF(rect.Left, rect.Top), new PointF(rect.Right, rect.Top + rect.Height / 2), new PointF(rect.Right, rect.Bottom), new PointF(rect.Left, rect.Top + rect.Height / 2) };
                    var path = context.AddGraphicsPathGaugeGeom(rect, points[0], Brush, BorderBrush, BorderWidth);
                    path.AddGraphicsPathLinesGaugeGeom(points);
                    path.AddGraphicsPathCloseFigureGaugeGeom();
                    break;

                case StiTickMarkSkin.Thin:
                    context.AddRectangleGaugeGeom(new RectangleF(rect.X, rect.Y + rect.Height / 2 - 0.5f, rect.Width, 1), Brush, BorderBrush, BorderWidth);
                    break;

                default:
                    context.AddRectangleGaugeGeom(rect, Brush, BorderBrush, BorderWidth);
                    break;
            }
        }

        public override void DrawElement(StiGaugeContextPainter context)
        {
            if (Scale is StiRadialScale radial)
            {
                var center = radial.GetCenter(context);
                var radius = radial.GetRadius(context);
                var length = RelativeWidth * radius;
                var width = RelativeHeight * radius;
                foreach (var value in GetValues())
                {
                    var band = radial.GetBandWidth(context, value.Key);
                    var distance = Placement == StiPlacement.Outside ? radius + Offset * radius
                        : Placement == StiPlacement.Inside ? radius - band - length - Offset * radius
                        : radius - band / 2 - length / 2 + Offset * radius;
                    context.AddPushMatrixGaugeGeom(radial.GetAngle(value.Key) + OffsetAngle, center);
                    DrawSkin(context, new RectangleF(center.X + distance, center.Y - width / 2, length, width));
                    context.AddPopTransformGaugeGeom();
                }
            }
            else if (Scale is StiLinearScale linear)
            {
                var size = linear.IsVertical ? context.Rect.Width : context.Rect.Height;
                var length = RelativeWidth * size;
                var width = RelativeHeight * size;
                foreach (var value in GetValues())
                {
                    var half = linear.GetBandWidth(context, value.Key) / 2;
                    var distance = Placement == StiPlacement.Outside ? half + Offset * size
                        : Placement == StiPlacement.Inside ? -half - length - Offset * size
                        : -length / 2 + Offset * size;
                    var start = linear.GetPoint(context, value.Key, distance);
                    var rect = linear.IsVertical ? new RectangleF(start.X, start.Y - width / 2, length, width) : new RectangleF(start.X - width / 2, start.Y, width, length);
                    if (linear.IsVertical) DrawSkin(context, rect);
                    else
                    {
                        var center = new PointF(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
                        context.AddPushMatrixGaugeGeom(90, center);
                        DrawSkin(context, new RectangleF(center.X - length / 2, center.Y - width / 2, length, width));
                        context.AddPopTransformGaugeGeom();
                    }
                }
            }
        }
    }
}
