namespace Stimulsoft.Report.Win.Parameters.Range
{
    /// <summary>
    /// A range input of the parameters panel; its value is the range entered.
    /// </summary>
    public interface IStiRangeItemControl
    {
        object Value { get; }
    }
}
