/*
 * Designer scale choices: AutomaticScaling (0, the default) or Scaling100.
 */
#region Using directives


#endregion

namespace Stimulsoft.Report
{
    public enum StiDesignerScaleMode
    {
        AutomaticScaling,

        Scaling100,
    }
}
