namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Data that the application registers in the report's data store for a user data source (StiUserSource) rather
    /// than a business object: the business object adapter leaves it to the user data's adapter.
    /// </summary>
    public class StiUserData
    {
    }
}
