/*
 * Subclasses StiBusinessObjectAdapterService, adding only an empty public parameterless
 * constructor.
 */
using Stimulsoft.Report;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Dictionary
{
	public class StiEnumerableAdapterService2 : StiBusinessObjectAdapterService
	{
		/// <summary>
		/// Runs no code of its own beyond the base constructor.
		/// </summary>
		public StiEnumerableAdapterService2()
		{
		}
	}
}
