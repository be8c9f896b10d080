using System.ComponentModel;
using System.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The value cells of a chart's table: their font and text color, and whether a font too big for a cell shrinks
    /// (down to ShrinkFontToFitMinimumSize).
    /// </summary>
    public class StiChartTableDataCells : IStiChartTableDataCells
    {
        #region ICloneable
        public virtual object Clone()
        {
            var obj = (StiChartTableDataCells)MemberwiseClone();
            obj.Font = StiFontUtils.CloneFont(this.Font);
            return obj;
        }
        #endregion

        #region IStiJsonReportObject
        public virtual JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            return StiChartJsonHelper.Save(this, mode);
        }

        public virtual void LoadFromJsonObject(JObject jObject)
        {
            StiChartJsonHelper.Load(this, jObject);
        }
        #endregion

        [Browsable(false)]
        public bool IsDefaultExceptTextColor => !ShrinkFontToFit && ShrinkFontToFitMinimumSize == 1f &&
            Font != null && Font.Name == "Arial" && Font.Size == 8f && Font.Style == FontStyle.Regular;

        [Browsable(false)]
        public bool IsDefault => IsDefaultExceptTextColor && TextColor == Color.DarkGray;

        #region Properties
        [StiSerializable]
        public Font Font { get; set; } = new Font("Arial", 8);

        [StiSerializable]
        public Color TextColor { get; set; } = Color.DarkGray;

        [StiSerializable]
        [DefaultValue(false)]
        public bool ShrinkFontToFit { get; set; }

        [StiSerializable]
        [DefaultValue(1f)]
        public float ShrinkFontToFitMinimumSize { get; set; } = 1f;
        #endregion
    }
}
