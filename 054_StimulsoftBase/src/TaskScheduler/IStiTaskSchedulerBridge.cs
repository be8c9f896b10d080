/*
 * A bridge that runs the scheduler for a report GUID and path, and returns an items control for an
 * IntPtr.
 */
using System;

namespace Stimulsoft.Base.TaskScheduler
{
    public interface IStiTaskSchedulerBridge
    {
        void Run(IntPtr handler, string reportGuid, string reportPath);

        IStiSchedulerItemsControl GetSchedulerItemsControl(IntPtr intPtr);
    }
}
