/*
 * Declares only a WordWrap flag, matching IStiDimensionCardsColumn member for member.
 */
namespace Stimulsoft.Base.Meters
{
    public interface IStiMeasureCardsColumn
    {
        bool WordWrap { get; set; }
    }
}
