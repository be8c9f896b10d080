/*
 * Font icon sets; Rating is first, so it is 0, the default.
 */
namespace Stimulsoft.Report.Helpers
{
    public enum StiFontIconSet
    {
        Rating,
        Quarter,
        Square,
        Star,
        Latin
    }
}
