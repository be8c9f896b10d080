using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Components.ShapeTypes
{
    /// <summary>
    /// Describes the base service of the shape types of the StiShape component. A shape type gives the
    /// outline of the shape (its figures in the rectangle of the component) and paints it.
    /// </summary>
    public abstract class StiShapeTypeService : StiService, ICloneable
    {
        #region StiService override
        /// <summary>
        /// Gets a service category.
        /// </summary>
        public override string ServiceCategory => "Shapes";

        /// <summary>
        /// Gets a service type.
        /// </summary>
        public override Type ServiceType => typeof(StiShapeTypeService);

        /// <summary>
        /// Gets the id of the shape type (the ids are named after the types; StiShapeTypeService for another).
        /// </summary>
        [Browsable(false)]
        public StiShapeId ServiceId => Enum.TryParse(GetType().Name, out StiShapeId id) ? id : StiShapeId.StiShapeTypeService;

        /// <summary>
        /// Gets a service name: the localized name of the shape.
        /// </summary>
        public override string ServiceName => StiLocalization.Get("Shapes", GetType().Name.Replace("Sti", string.Empty).Replace("ShapeType", string.Empty));
        #endregion

        #region ICloneable
        public virtual object Clone()
        {
            return this.MemberwiseClone();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the figures of the shape in the specified rectangle. Each figure is a list of points;
        /// a closed figure is filled with the brush of the shape.
        /// </summary>
        protected abstract void AddFigures(GraphicsPath path, RectangleF rect, float zoom);

        /// <summary>
        /// Gets a value which indicates whether the figures of the shape are filled.
        /// </summary>
        protected virtual bool IsFilled => true;

        /// <summary>
        /// Returns the path of the shape in the specified rectangle.
        /// </summary>
        public virtual GraphicsPath GetPath(RectangleF rect, float zoom)
        {
            var path = new GraphicsPath();
            AddFigures(path, rect, zoom);
            return path;
        }

        /// <summary>
        /// Paints the shape. The context is a System.Drawing.Graphics or the DrawingContext of WPF.
        /// </summary>
        public virtual void Paint(object context, StiShape shape, RectangleF rect, float zoom)
        {
            var g = context as Graphics;
            if (g == null)
            {
                // Another context (the DrawingContext of the WPF viewers) is drawn by the shape type's
                // painter of that interface.
                Stimulsoft.Report.Painters.StiShapeTypePainter.GetPainter(GetType(), StiGuiMode.Wpf)?.Paint(context, shape, this, rect, zoom);
                return;
            }

            using (var path = GetPath(rect, zoom))
            {
                if (IsFilled && shape.Brush != null)
                {
                    using (var brush = StiBrush.GetBrush(shape.Brush, rect))
                    {
                        g.FillPath(brush, path);
                    }
                }

                if (shape.Style != StiPenStyle.None)
                {
                    using (var pen = new Pen(shape.BorderColor, shape.Size * zoom))
                    {
                        pen.DashStyle = StiPenUtils.GetPenStyle(shape.Style);
                        g.DrawPath(pen, path);
                    }
                }
            }
        }

        /// <summary>
        /// Returns a point of the rectangle by its fractions of the width and of the height.
        /// </summary>
        protected static PointF Pt(RectangleF rect, float x, float y)
        {
            return new PointF(rect.X + rect.Width * x, rect.Y + rect.Height * y);
        }

        /// <summary>
        /// Returns a point given for a shape which points to the right, turned to the specified direction.
        /// </summary>
        protected static PointF Pt(RectangleF rect, float x, float y, StiShapeDirection direction)
        {
            switch (direction)
            {
                case StiShapeDirection.Left:
                    return Pt(rect, 1 - x, y);

                case StiShapeDirection.Down:
                    return Pt(rect, y, x);

                case StiShapeDirection.Up:
                    return Pt(rect, y, 1 - x);

                default:
                    return Pt(rect, x, y);
            }
        }

        /// <summary>
        /// Adds a closed polygon, given by fractions of the rectangle, to the path.
        /// </summary>
        protected static void AddPolygon(GraphicsPath path, RectangleF rect, StiShapeDirection direction, params float[] coords)
        {
            var points = new PointF[coords.Length / 2];
            for (var index = 0; index < points.Length; index++)
                points[index] = Pt(rect, coords[index * 2], coords[index * 2 + 1], direction);

            path.StartFigure();
            path.AddPolygon(points);
        }

        /// <summary>
        /// Adds a closed polygon, given by fractions of the rectangle, to the path.
        /// </summary>
        protected static void AddPolygon(GraphicsPath path, RectangleF rect, params float[] coords)
        {
            AddPolygon(path, rect, StiShapeDirection.Right, coords);
        }

        /// <summary>
        /// Adds an open line, given by fractions of the rectangle, to the path.
        /// </summary>
        protected static void AddLine(GraphicsPath path, RectangleF rect, float x1, float y1, float x2, float y2)
        {
            path.StartFigure();
            path.AddLine(Pt(rect, x1, y1), Pt(rect, x2, y2));
        }
        #endregion

        #region Json
        /// <summary>
        /// Saves the shape type to a json object.
        /// </summary>
        public virtual JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = new JObject();
            jObject.AddPropertyIdent("Ident", this.GetType().Name);
            return jObject;
        }

        /// <summary>
        /// Loads the shape type from a json object.
        /// </summary>
        public virtual void LoadFromJsonObject(JObject jObject)
        {
        }

        /// <summary>
        /// Creates a shape type from a json object: the "Ident" property names the shape type.
        /// </summary>
        public static StiShapeTypeService CreateFromJsonObject(JObject jObject)
        {
            var ident = jObject?.Property("Ident")?.Value.ToObject<string>();
            var type = string.IsNullOrEmpty(ident) ? null : typeof(StiShapeTypeService).Assembly.GetType("Stimulsoft.Report.Components.ShapeTypes." + ident);

            var service = type != null && typeof(StiShapeTypeService).IsAssignableFrom(type) && !type.IsAbstract
                ? (StiShapeTypeService)Activator.CreateInstance(type)
                : new StiRectangleShapeType();

            if (jObject != null)
                service.LoadFromJsonObject(jObject);

            return service;
        }
        #endregion
    }
}
