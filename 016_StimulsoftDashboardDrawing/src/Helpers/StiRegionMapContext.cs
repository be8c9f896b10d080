using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Stimulsoft.Base.Meters;
using Stimulsoft.Dashboard.Components.RegionMap;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report;
using Stimulsoft.Report.Maps;

namespace Stimulsoft.Dashboard.Drawing.Helpers
{
    /// <summary>
    /// The data of a region map element as its viewer reads it: one entry a row of the element's data (its key, name,
    /// value, group and color meters), the data key of each region key, and the brush of each region.
    /// </summary>
    public class StiRegionMapContext
    {
        #region Properties
        public List<StiMapData> MapData { get; } = new List<StiMapData>();

        public Dictionary<string, string> MapKeyToKey { get; } = new Dictionary<string, string>();

        private StiMapStyle Style { get; }
        #endregion

        #region Methods
        /// <summary>
        /// The region's own color where the data gives one, otherwise the map style's color of single regions;
        /// a picked region is drawn darker.
        /// </summary>
        public Brush GetGeomBrush(StiMapData data, bool isSelected)
        {
            var color = Style.IndividualColor;
            if (!string.IsNullOrEmpty(data?.Color))
            {
                try { color = ColorTranslator.FromHtml(data.Color); }
                catch (Exception) { }
            }
            return new SolidBrush(isSelected ? System.Windows.Forms.ControlPaint.Dark(color) : color);
        }

        private static string GetValue(StiDataTable table, object[] row, IStiMeter meter)
        {
            var index = meter == null ? -1 : table.Meters.IndexOf(meter);
            return index >= 0 && index < row.Length ? row[index]?.ToString() : null;
        }
        #endregion

        public StiRegionMapContext(StiRegionMapElement element, StiDataTable table, StiMapStyle style)
        {
            Style = style;
            if (element?.KeyMeter == null || table == null)
                return;

            foreach (var row in table.Rows)
            {
                var key = GetValue(table, row, element.KeyMeter);
                if (key == null || MapKeyToKey.ContainsKey(key))
                    continue;

                MapKeyToKey[key] = key;
                MapData.Add(new StiMapData
                {
                    Key = key,
                    Name = GetValue(table, row, element.NameMeter),
                    Value = GetValue(table, row, element.ValueMeter),
                    Group = GetValue(table, row, element.GroupMeter),
                    Color = GetValue(table, row, element.ColorMeter)
                });
            }
        }
    }
}
