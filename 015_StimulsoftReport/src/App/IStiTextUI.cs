namespace Stimulsoft.Report.App
{
    /// <summary>
    /// A component whose text is edited as a plain string (the text editor tool writes it directly).
    /// </summary>
    public interface IStiTextUI
    {
        #region Properties
        string Text { get; set; }
        #endregion
    }
}
