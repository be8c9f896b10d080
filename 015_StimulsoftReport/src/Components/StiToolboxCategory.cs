namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Categories of the designer's toolbox where a component is placed.
    /// </summary>
    public enum StiToolboxCategory
    {
        #region Fields
        Bands,
        Cross,
        Components,
        Shapes,
        Text,
        DataAndCharts,
        Infographics,
        Dashboard,
        Dashboards
        #endregion
    }
}
