namespace Stimulsoft.Report.Dictionary
{
    public interface IStiInfographicsColumn
    {
        /// <summary>
        /// Gets or sets the source column name.
        /// </summary>		
        string Column { get; set; }

        /// <summary>
        /// Distinguishes a dimension column from a measure.
        /// </summary>
        bool IsDimension { get; }
    }
}
