/*
 * LocalizedName is read-only: implementers expose it, and callers cannot set it.
 */
namespace Stimulsoft.Base.Meters
{
    public interface IStiLocalizedMeter
    {
        string LocalizedName { get; }
    }
}
