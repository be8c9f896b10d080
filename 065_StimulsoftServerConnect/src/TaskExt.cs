using System.Threading.Tasks;

namespace Stimulsoft.Server.Connect
{
    /// <summary>
    /// Provides extension methods for the Task Parallel Library.
    /// </summary>
    public static class TaskExt
    {
        /// <summary>
        /// Creates a Task that will complete after a time delay.
        /// </summary>
        /// <param name="milliseconds">The number of milliseconds to wait before completing the returned task.</param>
        public static Task Delay(double milliseconds)
        {
            // Completes once, after the interval, from a timer thread.
            var completionSource = new TaskCompletionSource<bool>();

            var timer = new System.Timers.Timer();
            // TrySetResult makes a second firing harmless.
            timer.Elapsed += (obj, args) => completionSource.TrySetResult(true);
            timer.Interval = milliseconds;
            // With AutoReset false, the timer fires only once.
            timer.AutoReset = false;
            timer.Start();

            return completionSource.Task;
        }
    }
}
