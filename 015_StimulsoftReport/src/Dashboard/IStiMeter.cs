/*
 * Declares a dashboard meter as a pair of string members: an expression and a label.
 */
namespace Stimulsoft.Report.Dashboard
{
    public interface IStiMeter
    {
        string Expression { get; set; }
        string Label { get; set; }
    }
}
