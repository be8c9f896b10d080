/*
 * Loads store-report thumbnails one at a time on the WPF dispatcher. Run queues an item and starts
 * a timer that fires once. The tick then drains the queue, asking each item for its thumbnail and
 * handing it back through UpdateImage.
 */
using System;
using System.Collections.Generic;

namespace Stimulsoft.Wizard.Wpf.Wizards.ReportStore
{
    internal static class StiStoreReportThumbnailLoader
    {
        private static List<IStiStoreReportMetadata> items = new List<IStiStoreReportMetadata>();
        private static bool isRunning = false;
        private static System.Windows.Threading.DispatcherTimer timer = new System.Windows.Threading.DispatcherTimer()
        {
            Interval = TimeSpan.FromMilliseconds(1)
        };

        static StiStoreReportThumbnailLoader()
        {
            timer.Tick += Timer_Tick;
        }

        /// <summary>
        /// An item that is already queued is moved to the end, so it is never held twice. The timer
        /// starts only when no drain is already in progress.
        /// </summary>
        public static void Run(IStiStoreReportMetadata item)
        {
            lock (items)
            {
                if (items.Contains(item))
                    items.Remove(item);

                items.Add(item);
            }

            if (!isRunning)
            {
                isRunning = true;
                timer.Start();
            }
        }

        /// <summary>
        /// Stopping the timer first means each start produces a single tick. The loop then empties
        /// the queue, clearing isRunning when it is empty and skipping items that already have an
        /// image. Items whose loading throws are dropped, so a later Image read can queue them
        /// again.
        /// </summary>
        private static async void Timer_Tick(object sender, EventArgs e)
        {
            timer.Stop();

            while (true)
            {
                IStiStoreReportMetadata item;
                lock (items)
                {
                    if (items.Count == 0)
                    {
                        isRunning = false;
                        return;
                    }

                    item = items[0];
                    items.RemoveAt(0);

                    if (item.IsImageLoaded)
                        continue;
                }

                try
                {
                    var bitmapImage = await item.GetThumbnailBitmapImageAsync();
                    item.UpdateImage(bitmapImage);
                }
                catch
                {
                }
            }
        }
    }
}
