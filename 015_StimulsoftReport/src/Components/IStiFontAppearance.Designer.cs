namespace Stimulsoft.Report.Components
{
    public interface IStiFontAppearance
    {
        #region Methods
        System.Drawing.Font GetFont();
        void SetFont(System.Drawing.Font font);
        #endregion
    }
}
