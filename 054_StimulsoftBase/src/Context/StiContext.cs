using System.Collections.Generic;
using System.Drawing;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Base.Context
{
    #region StiContext
    /// <summary>
    /// Records drawing calls as geoms and hands measuring to its painter. Render replays the
    /// recorded geoms through the painter (GDI+, WPF…) onto its surface.
    /// </summary>
    public class StiContext
    {
        #region Fields
        private List<StiGeom> geoms = new List<StiGeom>();
        #endregion

        #region Properties
        public StiContextPainter ContextPainter { get; }

        public StiContextOptions Options { get; }

        /// <summary>
        /// The geoms in the order they were recorded.
        /// </summary>
        public List<StiGeom> Geoms
        {
            get
            {
                return this.geoms;
            }
        }
        #endregion

        #region Methods.Render
        public void Render(RectangleF rect)
        {
            this.ContextPainter.Render(rect, this.geoms);
        }
        #endregion

        #region Methods.Measure
        public StiStringFormatGeom GetDefaultStringFormat()
        {
            return this.ContextPainter.GetDefaultStringFormat();
        }

        public StiStringFormatGeom GetGenericStringFormat()
        {
            return this.ContextPainter.GetGenericStringFormat();
        }

        public SizeF MeasureString(string text, StiFontGeom font)
        {
            return this.ContextPainter.MeasureString(text, font);
        }

        public SizeF MeasureString(string text, StiFontGeom font, int width, StiStringFormatGeom sf)
        {
            return this.ContextPainter.MeasureString(text, font, width, sf);
        }
        #endregion

        #region Methods.Draw
        public void DrawRectangle(StiPenGeom pen, float x, float y, float width, float height)
        {
            this.geoms.Add(new StiBorderGeom(null, pen, new RectangleF(x, y, width, height)));
        }

        public void DrawRectangle(StiPenGeom pen, RectangleF rect)
        {
            this.geoms.Add(new StiBorderGeom(null, pen, rect));
        }

        /// <summary>
        /// The brush is a Color or a StiBrush. The interaction data and the element index go with
        /// the geom, so the viewer can find the element under the mouse.
        /// </summary>
        public void FillRectangle(object brush, float x, float y, float width, float height, StiInteractionDataGeom interaction = null, int elementIndex = -1)
        {
            this.geoms.Add(new StiBorderGeom(brush, null, new RectangleF(x, y, width, height))
            {
                Interaction = interaction,
                ElementIndex = elementIndex
            });
        }

        public void FillRectangle(object brush, RectangleF rect, StiInteractionDataGeom interaction = null)
        {
            this.FillRectangle(brush, rect.X, rect.Y, rect.Width, rect.Height, interaction);
        }

        /// <summary>
        /// Fills the rectangle with the brush, and with the hot brush while the mouse is over it.
        /// </summary>
        public void FillRectangle(object brush, object hotBrush, Rectangle rect, StiInteractionDataGeom interaction, int elementIndex = -1)
        {
            this.geoms.Add(new StiBorderGeom(brush, null, (RectangleF)rect)
            {
                HotBackground = hotBrush,
                Interaction = interaction,
                ElementIndex = elementIndex
            });
        }

        /// <summary>
        /// Rect is the bounds of the path or StiPathGeom.GetBoundsState; tag is the object that draws
        /// the path.
        /// </summary>
        public void FillPath(object brush, List<StiSegmentGeom> path, object rect, object tag, StiInteractionDataGeom interaction = null, int elementIndex = -1, string toolTip = null)
        {
            this.geoms.Add(new StiPathGeom(brush, null, path, rect, tag)
            {
                Interaction = interaction,
                ElementIndex = elementIndex,
                ToolTip = toolTip
            });
        }

        public void FillPath(object brush, List<StiSegmentGeom> path, object rect)
        {
            this.FillPath(brush, path, rect, null);
        }

        public void DrawPath(StiPenGeom pen, List<StiSegmentGeom> path, object rect)
        {
            this.geoms.Add(new StiPathGeom(null, pen, path, rect, null));
        }

        /// <summary>
        /// As above; tag is the object that draws the path.
        /// </summary>
        public void DrawPath(StiPenGeom pen, List<StiSegmentGeom> path, object rect, object tag)
        {
            this.geoms.Add(new StiPathGeom(null, pen, path, rect, tag));
        }

        public void DrawString(string text, StiFontGeom font, object brush, RectangleF rect, StiStringFormatGeom sf)
        {
            this.geoms.Add(new StiTextGeom(text, font, brush, rect, sf));
        }

        public void FillEllipse(object brush, float x, float y, float width, float height)
        {
            this.geoms.Add(new StiEllipseGeom(brush, null, new RectangleF(x, y, width, height)));
        }

        /// <summary>
        /// Draws the image (its bytes) stretched over the rectangle.
        /// </summary>
        public void DrawImage(byte[] image, RectangleF rect)
        {
            if (image != null)
                this.geoms.Add(new StiImageGeom(image, rect));
        }

        public void DrawEllipse(StiPenGeom pen, float x, float y, float width, float height)
        {
            this.geoms.Add(new StiEllipseGeom(null, pen, new RectangleF(x, y, width, height)));
        }

        public void FillEllipse(object brush, RectangleF rect, StiInteractionDataGeom interaction)
        {
            this.geoms.Add(new StiEllipseGeom(brush, null, rect) { Interaction = interaction });
        }

        /// <summary>
        /// Draws the text turned by the angle about the point of the location (a point, or a rectangle)
        /// that the rotation mode names.
        /// </summary>
        public void DrawRotatedString(string text, StiFontGeom font, object brush, object location, StiStringFormatGeom sf, StiRotationMode mode, float angle = 0f, bool antialiasing = true)
        {
            this.geoms.Add(new StiTextGeom(text, font, brush, location, sf)
            {
                RotationMode = mode,
                Angle = angle
            });
        }

        /// <summary>
        /// As above, the text wrapped within the maximal width.
        /// </summary>
        public void DrawRotatedString(string text, StiFontGeom font, object brush, object location, StiStringFormatGeom sf, StiRotationMode mode, float angle, bool antialiasing, float maximalWidth)
        {
            this.geoms.Add(new StiTextGeom(text, font, brush, location, sf)
            {
                RotationMode = mode,
                Angle = angle,
                MaximalWidth = (int)maximalWidth
            });
        }

        public void DrawCachedShadow(RectangleF rect, StiShadowSides sides, bool isPrinting)
        {
            this.geoms.Add(new StiCachedShadowGeom(rect, sides, isPrinting));
        }
        #endregion

        #region Methods.State
        public void PushSmoothingModeToAntiAlias()
        {
            this.geoms.Add(new StiPushSmothingModeToAntiAliasGeom());
        }

        public void PopSmoothingMode()
        {
            this.geoms.Add(new StiPopSmothingModeGeom());
        }

        public void PushClip(RectangleF clipRectangle)
        {
            this.geoms.Add(new StiPushClipGeom(clipRectangle));
        }

        public void PopClip()
        {
            this.geoms.Add(new StiPopClipGeom());
        }
        #endregion

        public StiContext(StiContextPainter painter, bool isFixedResolution, bool isFixedSize, bool isPrinting, float zoom)
        {
            this.ContextPainter = painter;
            this.Options = new StiContextOptions(isFixedResolution, isFixedSize, isPrinting, zoom);
        }
    }
    #endregion
}
