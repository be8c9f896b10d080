/*
 * Lets app code read a report component's report, page, design and enabled flags, and default
 * event; only the page can be set.
 */
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Report.App
{
	public interface IStiComponentUI
	{
		StiReport Report { get; }
		StiPage Page { get; set; }
        bool IsDesigning { get; }
        bool IsEnabled { get; }

        StiEvent GetDefaultEvent();
    }
}
