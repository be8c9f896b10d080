namespace Stimulsoft.Report.Publish
{
    /// <summary>
    /// The framework of the web page that shows the report.
    /// </summary>
    public enum StiJavaScriptFrameworkType
    {
        JS,
        MVC,
        Angular,
        NodeJs,
        Vue,
        React,
        Java
    }
}
