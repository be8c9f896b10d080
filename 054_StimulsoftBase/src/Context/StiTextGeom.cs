using System.Drawing;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Base.Context
{
    #region StiTextGeom
    /// <summary>
    /// Text step. Location is a RectangleF (text laid out in the rectangle) or a PointF (text
    /// rotated around the point with RotationMode, limited to MaximalWidth when given).
    /// </summary>
    public class StiTextGeom : StiGeom
    {
        #region Properties
        public override StiGeomType Type
        {
            get
            {
                return StiGeomType.Text;
            }
        }

        public string Text { get; set; }

        public StiFontGeom Font { get; set; }

        public object Brush { get; set; }

        public object Location { get; set; }

        public StiStringFormatGeom StringFormat { get; set; }

        public float Angle { get; set; }

        public int? MaximalWidth { get; set; }

        public StiRotationMode? RotationMode { get; set; }
        #endregion

        public StiTextGeom(string text, StiFontGeom font, object brush, object location, StiStringFormatGeom stringFormat)
        {
            this.Text = text;
            this.Font = font;
            this.Brush = brush;
            this.Location = location;
            this.StringFormat = stringFormat;
        }
    }
    #endregion
}
