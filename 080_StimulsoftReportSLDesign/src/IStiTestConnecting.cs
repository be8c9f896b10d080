/*
 * Callbacks for a connection test: showing and hiding progress, the XML result, and a cancel
 * state.
 */
namespace Stimulsoft.Report.SLDesign
{
	public interface IStiTestConnecting
	{
        #region Methods
        void ShowProgressBar();
        void HideProgressBar();
        void ApplyResultAfterTestConnection(string xml);

        bool IsBreakedProgressInformation { get; }
		#endregion
    }
}
