/*
 * Handles pending dispatcher work synchronously on the current thread by running a nested message
 * loop until queued Background-priority work is reached.
 */
using System.Windows.Threading;

namespace Stimulsoft.Report.Wpf
{
    public sealed class StiWpfApplication
    {
        private static DispatcherOperationCallback exitFrameCallback = new DispatcherOperationCallback(ExitFrame);
        public static void DoEvents()
        {
            try
            {
                DispatcherFrame frame = new DispatcherFrame();
                // The callback runs only after higher-priority items are handled and sets Continue
                // to false, which ends PushFrame; if the frame ended some other way, the callback
                // is aborted so it does not run later. Exceptions are swallowed.
                DispatcherOperation dispatcherOperation = Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, exitFrameCallback, frame);
                Dispatcher.PushFrame(frame);
                if (dispatcherOperation.Status != DispatcherOperationStatus.Completed)
                {
                    dispatcherOperation.Abort();
                }
            }
            catch
            {
            }
        }

        private static object ExitFrame(object state)
        {
            DispatcherFrame frame = (DispatcherFrame)state;
            frame.Continue = false;
            return null;
        }
    }
}
