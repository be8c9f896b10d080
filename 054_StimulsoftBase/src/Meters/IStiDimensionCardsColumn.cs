/*
 * A single settable WordWrap flag, the same member IStiMeasureCardsColumn declares.
 */
namespace Stimulsoft.Base.Meters
{
    public interface IStiDimensionCardsColumn
    {
        bool WordWrap { get; set; }
    }
}
