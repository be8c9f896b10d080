/*
 * Fetches an online map image on a background worker. The map is registered with the progress
 * helper before the worker starts. The worker requests an image of the given size using the map's
 * key, push pins, provider and zoom, stores it as the map's last image, and removes the progress
 * entry. Any failure also removes the entry, passing true.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Media;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Dashboard.Components.OnlineMap;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Drawing.Wpf
{
    public static class StiWpfBingMapDataHelper
    {
        public static void CreateImageBackground(StiOnlineMapElement map, List<string> pushPins, Size size)
        {
            var worker = new System.ComponentModel.BackgroundWorker();
            worker.DoWork += (s, e) =>
            {
                try
                {
                    var image = StiOnlineMapProvider.GetImage(size, map.UserBingKey, pushPins, map.Provider, map.OnePointZoom);
                    StiOnlineMapLastImageCache.StoreLastImage(map, image);
                    StiComponentProgressHelper.Remove(map);
                }
                catch
                {
                    StiComponentProgressHelper.Remove(map, true);
                }
            };

            // Registering before RunWorkerAsync guarantees the worker's Remove can't run ahead of
            // this Add.
            StiComponentProgressHelper.Add(map);
            worker.RunWorkerAsync();
        }
    }
}
