using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Base.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The table of the chart: the values of the series under the area, a row a series (its marker and title) and a
    /// column an argument, with grid lines; hidden unless Visible.
    /// </summary>
    public class StiChartTable : IStiChartTable
    {
        #region ICloneable
        public virtual object Clone()
        {
            var obj = (StiChartTable)MemberwiseClone();
            obj.Font = StiFontUtils.CloneFont(this.Font);
            obj.Header = this.Header?.Clone() as IStiChartTableHeader;
            obj.DataCells = this.DataCells?.Clone() as IStiChartTableDataCells;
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

        #region Properties
        [Browsable(false)]
        public IStiChart Chart { get; set; }

        /// <summary>
        /// Gets or sets a value which indicates that the table takes its colors from the chart style.
        /// </summary>
        [StiSerializable]
        [DefaultValue(true)]
        public bool AllowApplyStyle { get; set; } = true;

        [StiSerializable]
        public Font Font { get; set; } = new Font("Arial", 8);

        [StiSerializable]
        public Color TextColor { get; set; } = Color.DimGray;

        [StiSerializable]
        public Color GridLineColor { get; set; } = Color.Gray;

        [StiSerializable]
        [DefaultValue(true)]
        public bool GridLinesHor { get; set; } = true;

        [StiSerializable]
        [DefaultValue(true)]
        public bool GridLinesVert { get; set; } = true;

        [StiSerializable]
        [DefaultValue(true)]
        public bool GridOutline { get; set; } = true;

        /// <summary>
        /// Gets or sets a value which indicates that a row shows the color of its series before its title.
        /// </summary>
        [StiSerializable]
        [DefaultValue(true)]
        public bool MarkerVisible { get; set; } = true;

        [StiSerializable]
        [DefaultValue(false)]
        public bool Visible { get; set; }

        /// <summary>Gets or sets the header row of the table (the arguments).</summary>
        [StiSerializable]
        public IStiChartTableHeader Header { get; set; } = new StiChartTableHeader();

        /// <summary>Gets or sets the value cells of the table.</summary>
        [StiSerializable]
        public IStiChartTableDataCells DataCells { get; set; } = new StiChartTableDataCells();
        #endregion
    }
}
