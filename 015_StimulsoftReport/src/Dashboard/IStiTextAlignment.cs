namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// An object whose text is aligned by StiTextAlignment (the app's button, check box and radio button);
    /// the designer's text editor aligns its in-place box by it.
    /// </summary>
    public interface IStiTextAlignment
    {
        StiTextAlignment TextAlignment { get; set; }
    }
}
