using System;

namespace Stimulsoft.Report.Wpf.RequestFromUser.Value
{
	/// <summary>
	/// Interface for working with various value editors via RequestFromUser form
	/// </summary>
	public interface IStiValueItemControl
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
