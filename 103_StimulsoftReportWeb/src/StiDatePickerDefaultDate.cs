namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// Which date an empty date input of the parameters panel shows: the value of the variable in the report, or today.
    /// </summary>
    public enum StiDatePickerDefaultDate
    {
        FromReport,
        CurrentDate
    }
}
