/*
 * Argument meter contract: a settable label paired with an expression string.
 */
namespace Stimulsoft.Base.Meters
{
    public interface IStiArgumentMeter
    {
        string Label { get; set; }
        string Expression { get; set; }
    }
}
