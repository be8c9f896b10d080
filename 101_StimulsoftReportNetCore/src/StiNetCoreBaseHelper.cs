using Microsoft.AspNetCore.Mvc.Rendering;

namespace Stimulsoft.Report.NetCore
{
	/// <summary>
	/// Represents a class that contains methods for working with types of viewer and designer.
	/// </summary>
	public static class StiNetCoreBaseHelper
	{
		#region Methods

		public static StiNetCoreHelper Stimulsoft(this IHtmlHelper htmlHelper)
		{
			return new StiNetCoreHelper(htmlHelper);
		}

		#endregion
	}
}
