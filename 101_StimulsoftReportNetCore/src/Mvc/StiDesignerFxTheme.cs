namespace Stimulsoft.Report.Mvc
{
    /// <summary>
    /// The visual theme of the Flash designer (its client draws it).
    /// </summary>
    public enum StiDesignerFxTheme
    {
        Office2007Blue,
        Office2007Black,
        Office2007Silver
    }
}
