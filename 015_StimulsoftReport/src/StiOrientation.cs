/*
 * Orientations: Horizontal (0, the default) or Vertical.
 */
#region Using directives


#endregion

namespace Stimulsoft.Report
{
    public enum StiOrientation
    {
        Horizontal,

        Vertical
    }
}
