namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// How a column of a data transformation takes its values: it groups the rows (Dimension), it totals them
    /// (Measure), or it is a plain column of the rows.
    /// </summary>
    public enum StiDataTransformationMode
    {
        None,

        Dimension,

        Measure
    }
}
