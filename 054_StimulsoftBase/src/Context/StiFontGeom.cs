using System.Drawing;

namespace Stimulsoft.Base.Context
{
    #region StiFontGeom
    /// <summary>
    /// Snapshot of a font's settings, kept so that text drawing can be replayed without holding
    /// the original Font object.
    /// </summary>
    public class StiFontGeom : StiGeom
    {
        #region Properties
        public override StiGeomType Type
        {
            get
            {
                return StiGeomType.Font;
            }
        }

        public string FontName { get; set; }

        /// <summary>
        /// The size in the font's Unit (points for the fonts the reports use).
        /// </summary>
        public float FontSize { get; set; }

        public FontStyle FontStyle { get; set; }

        public GraphicsUnit Unit { get; set; }

        public byte GdiCharSet { get; set; }

        public bool GdiVerticalFont { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Returns a geom of the font with its size replaced by newSize; the font itself is not changed.
        /// </summary>
        public static StiFontGeom ChangeFontSize(Font font, float newSize)
        {
            return new StiFontGeom(font)
            {
                FontSize = newSize
            };
        }
        #endregion

        /// <summary>
        /// Copies the values from font at construction time, so later changes to font are not seen.
        /// </summary>
        public StiFontGeom(Font font)
        {
            this.FontName = font.Name;
            this.FontSize = font.Size;
            this.FontStyle = font.Style;
            this.Unit = font.Unit;
            this.GdiCharSet = font.GdiCharSet;
            this.GdiVerticalFont = font.GdiVerticalFont;
        }
    }
    #endregion
}
