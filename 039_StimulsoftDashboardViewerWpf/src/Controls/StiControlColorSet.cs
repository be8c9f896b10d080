/*
 * Holds a single fore, back and glyph color triple, with no selected or hot variants.
 */
using System.Drawing;
using Stimulsoft.Base.Dashboard;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Controls
{
    public class StiControlColorSet
    {

        #region Properties
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public Color GlyphColor { get; set; }
        #endregion

        #region Constructor
        /// <summary>
        /// The defaults match the normal state of StiControlColorCollection: the foreground
        /// constant for fore and glyph, the background constant for back.
        /// </summary>
        public StiControlColorSet()
        {
            ForeColor = StiElementConsts.ForegroundColor;
            BackColor = StiElementConsts.BackgroundColor;
            GlyphColor = StiElementConsts.ForegroundColor;
        }

        public StiControlColorSet(Color foreColor, Color backColor, Color glyphColor)
        {
            ForeColor = foreColor;
            BackColor = backColor;
            GlyphColor = glyphColor;
        }
        #endregion
    }
}
