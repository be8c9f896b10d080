using Newtonsoft.Json;

namespace Stimulsoft.Dashboard.Viewer.Elements.Chart
{
    /// <summary>
    /// One line of the chart's tooltip: the color of the series and the value, argument, X and Y values and weight
    /// of the point, as a series element gives them in its tooltip (JSON).
    /// </summary>
    public class StiChartToolTipData
    {
        #region Properties
        public string Color { get; set; }

        public string Value { get; set; }

        public string Argument { get; set; }

        public string XValue { get; set; }

        public string YValue { get; set; }

        public string Weight { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// The key of the point: tooltips of the same point give the same key.
        /// </summary>
        public string HashKey()
        {
            if (string.IsNullOrEmpty(Value) && string.IsNullOrEmpty(Argument) && string.IsNullOrEmpty(XValue) && string.IsNullOrEmpty(YValue))
                return null;

            return $"{Color}|{Value}|{Argument}|{XValue}|{YValue}|{Weight}";
        }

        /// <summary>
        /// Reads the tooltip data from JSON; null where the text is empty or not such an object.
        /// </summary>
        public static StiChartToolTipData FromJson(string json)
        {
            if (string.IsNullOrWhiteSpace(json) || !json.TrimStart().StartsWith("{"))
                return null;

            try
            {
                return JsonConvert.DeserializeObject<StiChartToolTipData>(json);
            }
            catch (JsonException)
            {
                return null;
            }
        }
        #endregion
    }
}
