namespace Stimulsoft.Report
{
    /// <summary>
    /// Which members of a business object's type the dictionary shows: AllBrowsable leaves out those marked Browsable(false).
    /// </summary>
    public enum StiPropertiesProcessingType
    {
        AllBrowsable
    }
}
