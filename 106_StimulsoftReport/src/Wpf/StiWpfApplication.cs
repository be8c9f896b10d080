/*
 * Gives WPF a DoEvents. It queues a Background-priority callback that ends a nested dispatcher
 * loop, so pending operations of higher priority, such as rendering and input, run first.
 */
using System.Windows;
using System.Windows.Threading;
using System.Windows.Resources;
using Stimulsoft.Report;
using Stimulsoft.Base;
using Stimulsoft.Report.Xbap;

namespace Stimulsoft.Report.Wpf
{
    public sealed class StiWpfApplication
    {
        public static void DoEvents()
        {
            DispatcherFrame frame = new DispatcherFrame();
            DispatcherOperation exitOperation = Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, exitFrameCallback, frame);
            Dispatcher.PushFrame(frame);
            // If the loop ended some other way, the still-queued exit callback is aborted rather
            // than left in the queue.
            if (exitOperation.Status != DispatcherOperationStatus.Completed)
                exitOperation.Abort();
        }

        private static DispatcherOperationCallback exitFrameCallback = new DispatcherOperationCallback(ExitFrame);

        private static object ExitFrame(object state)
        {
            DispatcherFrame frame = state as DispatcherFrame;
            frame.Continue = false;
            return null;
        }
    }  
}
