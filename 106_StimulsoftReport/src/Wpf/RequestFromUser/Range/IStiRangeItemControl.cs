using System;
using Stimulsoft.Report.Wpf.RequestFromUser.Value;

namespace Stimulsoft.Report.Wpf.RequestFromUser.Range
{
	/// <summary>
	/// Interface for working with various value editors via RequestFromUser form
	/// </summary>
	public interface IStiRangeItemControl
	{
		#region Properties
		/// <summary>
		/// Returns value from the editor
		/// </summary>
		/// <returns>Editor value</returns>
		Object Value { get; }
		#endregion

	}
}
