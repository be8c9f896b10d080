namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// The icons of a button element.
    /// </summary>
    public interface IStiButtonElementIconSet
    {
    }
}
