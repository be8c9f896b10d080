/*
 * A ShowHyperlink flag with a HyperlinkPattern string; both can be read and set.
 */
namespace Stimulsoft.Base.Meters
{
    public interface IStiDimensionColumn
    {
        bool ShowHyperlink { get; set; }
        string HyperlinkPattern { get; set; }
    }
}
