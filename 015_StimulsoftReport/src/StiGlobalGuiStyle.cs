namespace Stimulsoft.Report
{
    /// <summary>
    /// The look that the windows of the designer and the viewer are given (ApplyStyle of the viewer control,
    /// the designer's preview controls and its choice of GUI).
    /// </summary>
    public enum StiGlobalGuiStyle
    {
        Office2003,

        Office2007,

        Office2010,

        Office2016White,

        Metro
    }
}
