namespace Stimulsoft.Report.App
{
    /// <summary>
    /// User interface of a component of an application screen that shows data (the designer's toolbox, styles and
    /// placement treat these apart from the report components). Its data is queried as that of a dashboard element
    /// (StiElementUIDataCache).
    /// </summary>
    public interface IStiElementUI : IStiComponentUI, Stimulsoft.Data.Engine.IStiQueryObject, Stimulsoft.Base.IStiReportComponent
    {
    }
}
