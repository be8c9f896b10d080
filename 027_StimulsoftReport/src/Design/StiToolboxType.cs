/*
 * Names the toolbox kinds, with None for no toolbox.
 */
namespace Stimulsoft.Report.Design
{
	public enum StiToolboxType
	{
		/// <summary>
		/// None is zero, so it is the default value.
		/// </summary>
		None,
        Page,
        Form,
		Dashboard
	}
}
