/*
 * Grid modes: Lines (0, the default) or Dots.
 */
namespace Stimulsoft.Report
{
    public enum StiGridMode
    {
        Lines,

        Dots
    }
}
