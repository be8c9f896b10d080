/*
 * Declares a dashboard element contract that holds a content address and an embed-code string.
 */
namespace Stimulsoft.Report.Dashboard
{
	public interface IDorlaRelContentElement : IStiElement
	{
        #region Properties
        public string URL { get; set; }
        
        public string EmbedCode { get; set; }
        #endregion
	}
}
