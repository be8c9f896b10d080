/*
 * Event data exposing the storage file that a report was opened from in the viewer.
 */
using Avalonia.Platform.Storage;

namespace Stimulsoft.Report.Viewer.Avalonia.Events
{
	public class StiReportOpenedInViewerEventArgs
	{
		public StiReportOpenedInViewerEventArgs(IStorageFile file)
		{
			File = file;
		}
		
		public IStorageFile File { get; }
	}
}
