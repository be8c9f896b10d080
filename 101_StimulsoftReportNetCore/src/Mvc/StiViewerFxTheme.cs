namespace Stimulsoft.Report.Mvc
{
    /// <summary>
    /// The themes of the Flash viewer; the client takes the name without "Office2007".
    /// </summary>
    public enum StiViewerFxTheme
    {
        Office2007Blue,
        Office2007Black,
        Office2007Silver
    }
}
