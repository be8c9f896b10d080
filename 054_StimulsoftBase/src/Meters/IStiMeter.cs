/*
 * Meter contract: an integer unique code plus settable key, expression and label.
 */
namespace Stimulsoft.Base.Meters
{
    public interface IStiMeter
    {
        int GetUniqueCode();
        string Key { get; set; }
        string Expression { get; set; }
        string Label { get; set; }
    }
}
