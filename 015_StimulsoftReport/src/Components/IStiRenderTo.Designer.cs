namespace Stimulsoft.Report.Components
{
    public interface IStiRenderTo
    {
        #region Properties
		string RenderTo { get; set; }
        #endregion
    }
}
