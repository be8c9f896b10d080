using System.Collections.Generic;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Maps;

namespace Stimulsoft.Report.Engine
{
    /// <summary>
    /// Builds the rendered copy of a map: a map whose data comes from columns gets the key, name, value, group and
    /// color of each row of its data source as its MapData, which the rendered document keeps.
    /// </summary>
    public class StiMapV2Builder : StiComponentV2Builder
    {
        #region Methods
        public override StiComponent InternalRender(StiComponent masterComp)
        {
            var map = (StiMap)base.InternalRender(masterComp);
            RenderMap((StiMap)masterComp, map);
            return map;
        }

        public static void RenderMap(StiMap masterMap, StiMap map)
        {
            if (map.DataFrom != StiMapSource.DataColumns || string.IsNullOrEmpty(map.KeyDataColumn)) return;

            var dictionary = masterMap.Report?.Dictionary;
            var source = dictionary?.DataSources[masterMap.DataSourceName] ?? StiDataColumn.GetDataSourceFromDataColumn(dictionary, map.KeyDataColumn);
            if (source == null) return;

            var data = new List<StiMapData>();
            var position = source.Position;
            try
            {
                for (var index = 0; index < source.Count; index++)
                {
                    source.Position = index;
                    var key = Evaluate(masterMap, map.KeyDataColumn);
                    if (string.IsNullOrEmpty(key)) continue;

                    data.Add(new StiMapData(key)
                    {
                        Name = Evaluate(masterMap, map.NameDataColumn),
                        Value = Evaluate(masterMap, map.ValueDataColumn),
                        Group = Evaluate(masterMap, map.GroupDataColumn),
                        Color = Evaluate(masterMap, map.ColorDataColumn)
                    });
                }
            }
            finally
            {
                source.Position = position;
            }

            map.SetMapData(data);
        }

        private static string Evaluate(StiMap map, string column)
        {
            if (string.IsNullOrEmpty(column)) return null;
            var value = StiParser.ParseTextValue("{" + column + "}", map);
            return value is System.IFormattable formattable ? formattable.ToString(null, System.Globalization.CultureInfo.InvariantCulture) : value?.ToString();
        }
        #endregion
    }
}
