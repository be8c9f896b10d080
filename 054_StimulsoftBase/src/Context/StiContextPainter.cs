using System.Collections.Generic;
using System.Drawing;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Base.Context
{
    #region StiContextPainter
    /// <summary>
    /// The drawing back end of a StiContext (GDI+, WPF…): it measures text and paths for the
    /// context and replays the recorded geoms onto its surface.
    /// </summary>
    public abstract class StiContextPainter
    {
        #region Methods
        public abstract StiStringFormatGeom GetDefaultStringFormat();

        public abstract StiStringFormatGeom GetGenericStringFormat();

        public abstract StiContext CreateShadowGraphics(bool isPrinting, float zoom);

        public abstract RectangleF GetPathBounds(List<StiSegmentGeom> geoms);

        public abstract SizeF MeasureString(string text, StiFontGeom font);

        public abstract SizeF MeasureString(string text, StiFontGeom font, int width, StiStringFormatGeom sf);

        public abstract RectangleF MeasureRotatedString(string text, StiFontGeom font, RectangleF rect, StiStringFormatGeom sf, float angle);

        public abstract RectangleF MeasureRotatedString(string text, StiFontGeom font, RectangleF rect, StiStringFormatGeom sf, StiRotationMode mode, float angle);

        public abstract RectangleF MeasureRotatedString(string text, StiFontGeom font, PointF point, StiStringFormatGeom sf, StiRotationMode mode, float angle, int maximalWidth);

        public abstract RectangleF MeasureRotatedString(string text, StiFontGeom font, PointF point, StiStringFormatGeom sf, StiRotationMode mode, float angle);

        /// <summary>
        /// Draws the geoms in list order onto the painter's surface.
        /// </summary>
        public abstract void Render(RectangleF rect, List<StiGeom> geoms);
        #endregion
    }
    #endregion
}
