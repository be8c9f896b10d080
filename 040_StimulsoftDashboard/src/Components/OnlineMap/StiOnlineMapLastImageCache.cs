using System.Runtime.CompilerServices;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Components.OnlineMap
{
    /// <summary>
    /// The last map image fetched for each online map element (held as long as the element lives).
    /// </summary>
    public static class StiOnlineMapLastImageCache
    {
        private static readonly ConditionalWeakTable<IStiElement, byte[]> images = new ConditionalWeakTable<IStiElement, byte[]>();

        public static void StoreLastImage(IStiElement element, byte[] image)
        {
            lock (images)
            {
                images.Remove(element);
                if (image != null)
                    images.Add(element, image);
            }
        }
    }
}
