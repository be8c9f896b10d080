using System.Drawing;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Maps
{
    /// <summary>
    /// The labels of a map's regions: their font, their color and the shadow behind them.
    /// </summary>
    public class StiMapLabels
    {
        #region Properties
        [StiSerializable]
        public Font Font { get; set; } = new Font("Arial", 8);

        [StiSerializable]
        public Color ForeColor { get; set; } = Color.Black;

        [StiSerializable]
        public Color ShadowColor { get; set; } = Color.White;

        [StiSerializable]
        public bool ShowShadow { get; set; } = true;
        #endregion

        #region Constructors
        public StiMapLabels()
        {
        }

        public StiMapLabels(Font font, Color foreColor, Color shadowColor, bool showShadow)
        {
            Font = font;
            ForeColor = foreColor;
            ShadowColor = shadowColor;
            ShowShadow = showShadow;
        }
        #endregion
    }
}
