/*
 * A format editor raises UpdateSample to refresh a sample preview and persists its settings.
 */
using System;

namespace Stimulsoft.Report.SLDesign
{
	public interface IStiFormatEditor
	{
		#region Events
		event EventHandler UpdateSample;
		#endregion

		#region Methods
		void InvokeUpdateSample();
		void SaveSettings();
		#endregion
	}
}
