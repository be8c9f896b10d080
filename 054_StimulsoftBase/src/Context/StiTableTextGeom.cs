using System.Drawing;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Base.Context
{
    #region StiTableTextGeom
    /// <summary>
    /// The text of a table cell: one line centered vertically and aligned horizontally.
    /// </summary>
    public class StiTableTextGeom : StiTableGeom
    {
        #region Properties
        public override StiTableGeomType Type => StiTableGeomType.Text;

        public string Text { get; set; }

        public StiFontGeom Font { get; set; }

        public StiBrush Brush { get; set; }

        public StringAlignment Alignment { get; set; }
        #endregion

        #region Methods
        public StiTableTextGeom(string text, StiFontGeom font, StiBrush brush, RectangleF rect, StringAlignment alignment) 
            : base(rect)
        {
            this.Text = text;
            this.Font = font;
            this.Brush = brush;
            this.Alignment = alignment;
        }
        #endregion
    }
    #endregion
}
