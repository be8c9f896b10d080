/*
 * Extends IStiMeter with GetUniqueName, a string beside the integer unique code.
 */
namespace Stimulsoft.Base.Meters
{
    public interface IStiTextMeasureMeter : IStiMeter
    {
        string GetUniqueName();
    }
}
