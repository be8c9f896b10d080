namespace Stimulsoft.Report.Components
{
    public interface IStiRenderMaster
    {
        #region Methods
        void RenderMaster();
        #endregion
    }
}
