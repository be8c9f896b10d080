/*
 * Two image choices for a chart parameter item: None, which is 0 and the default, or Parameter.
 */
namespace Stimulsoft.Report.Chart.Design
{
	public enum StiParameterItemImage
	{
		None,
		Parameter
	}
}
