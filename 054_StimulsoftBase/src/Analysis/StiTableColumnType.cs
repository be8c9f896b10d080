namespace Stimulsoft.Base.Analysis
{
    /// <summary>
    /// Types of the Stimulsoft.Analysis.Table column.
    /// </summary>
    [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
	public enum StiTableColumnType
	{
        /// <summary>
        /// Dimension.
        /// </summary>
        Dimension = 0,

        /// <summary>
        /// Measure.
        /// </summary>
        Measure = 1
	}
}
