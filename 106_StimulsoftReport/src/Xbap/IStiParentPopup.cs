/*
 * Contract for a popup host that opens new StiWindow instances and closes them.
 */
namespace Stimulsoft.Report.Xbap
{
	public interface IStiParentPopup
	{
		void CloseWindow(StiWindow window);
        void ShowNewWindow(StiWindow window);
	}
}
