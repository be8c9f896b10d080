/*
 * Page orientation choices, numbered 1 and 2, so 0 has no name.
 */
namespace Stimulsoft.Form
{
    public enum StiPageOrientation
    {
        Portrait = 1,

        Landscape = 2,
    }
}
