using System;
using Stimulsoft.Report.Wpf.RequestFromUser.Value;

namespace Stimulsoft.Report.Wpf.RequestFromUser.List
{
	/// <summary>
	/// Interface for working with various value editors via RequestFromUser form
	/// </summary>
	public interface IStiListItemControl
	{
		#region Properties
		/// <summary>
		/// Returns value from the editor
		/// </summary>
		/// <returns>Editor value</returns>
		Object Value { get; }
		#endregion

		#region Methods
		/// <summary>
		/// Set focus for editor
		/// </summary>
		void SetFocus();
		#endregion
	}
}
