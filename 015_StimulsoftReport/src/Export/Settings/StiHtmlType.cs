namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// The kinds of web document that the HTML settings ask for.
    /// </summary>
    public enum StiHtmlType
    {
        Html = 1,
        Html5 = 2,
        Mht = 3
    }
}
