/*
 * Lets a condition zone control receive the text for its column.
 */
namespace Stimulsoft.Report.SLDesign
{
	public interface IStiConditionZoneControl
	{
		#region Methods
		void SetTextColumn(string text);
		#endregion
	}
}
