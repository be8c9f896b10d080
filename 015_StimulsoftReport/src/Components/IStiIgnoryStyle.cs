namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// A component that keeps its own look: the designer gives it no style of the last formatted component.
    /// </summary>
    public interface IStiIgnoryStyle
    {
    }
}
