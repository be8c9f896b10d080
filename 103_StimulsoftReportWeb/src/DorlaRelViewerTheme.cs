namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// The visual themes of the web viewer (the colors of its toolbar and panels).
    /// </summary>
    public enum DorlaRelViewerTheme
    {
        Office2003,
        Office2007Blue,
        Office2007Black,
        Office2007Silver,
        Office2010,
        Office2013,
        Windows7,
        WindowsXP
    }
}
