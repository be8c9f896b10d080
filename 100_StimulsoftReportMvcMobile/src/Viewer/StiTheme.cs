namespace Stimulsoft.Report.MvcMobile
{
    /// <summary>
    /// The visual theme of the MVC mobile viewer (the folder of its pictures).
    /// </summary>
    public enum StiTheme
    {
        Office2007Blue,
        Office2007Black,
        Office2007Silver,
        Office2010,
        Office2013
    }
}
