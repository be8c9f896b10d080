using System.Collections.Generic;

namespace Stimulsoft.Report.Maps.Helpers
{
    /// <summary>
    /// Keeps the custom maps found in the resources of reports (resources of the type CustomMap),
    /// by the name of their resource. Clear forgets them, so that a map added or changed in the
    /// resources is found anew.
    /// </summary>
    public static class StiCustomMapFinder
    {
        private static readonly Dictionary<string, byte[]> maps = new Dictionary<string, byte[]>();
        private static readonly object lockObject = new object();

        /// <summary>
        /// Forgets the custom maps found so far.
        /// </summary>
        public static void Clear()
        {
            lock (lockObject)
                maps.Clear();
        }

        /// <summary>
        /// Returns true where the report holds a custom map resource of that name with content (which is kept
        /// as found).
        /// </summary>
        public static bool IsCorrectMap(StiReport report, string resourceName)
        {
            var resource = report?.Dictionary?.Resources[resourceName];
            if (resource == null || resource.Type != Dictionary.StiResourceType.CustomMap || resource.Content == null || resource.Content.Length == 0)
                return false;

            lock (lockObject)
                maps[resourceName] = resource.Content;

            return true;
        }

        /// <summary>
        /// Returns true where the map identifier names a custom map found so far (not one of the built-in maps).
        /// </summary>
        public static bool IsCustom(string mapIdent)
        {
            if (string.IsNullOrEmpty(mapIdent)) return false;

            lock (lockObject)
                return maps.ContainsKey(mapIdent);
        }

        /// <summary>
        /// Returns true where a custom map of that name was found so far.
        /// </summary>
        public static bool ContainsName(string name)
        {
            return IsCustom(name);
        }

        /// <summary>
        /// Forgets the maps found so far and finds the custom maps of the report's resources.
        /// </summary>
        public static void Init(StiReport report)
        {
            Clear();
            if (report?.Dictionary?.Resources == null) return;

            foreach (Dictionary.StiResource resource in report.Dictionary.Resources)
                IsCorrectMap(report, resource.Name);
        }

        /// <summary>
        /// Returns the shapes of the custom maps found so far by their names (maps whose JSON holds no shapes are left out).
        /// </summary>
        public static Dictionary<string, StiMapSvgContainer> GetMaps()
        {
            var result = new Dictionary<string, StiMapSvgContainer>();
            lock (lockObject)
            {
                foreach (var pair in maps)
                {
                    try
                    {
                        var container = Newtonsoft.Json.JsonConvert.DeserializeObject<StiMapSvgContainer>(System.Text.Encoding.UTF8.GetString(pair.Value));
                        if (container != null) result[pair.Key] = container;
                    }
                    catch (Newtonsoft.Json.JsonException)
                    {
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the icon (base64) that the JSON of the report's custom map holds, or null.
        /// </summary>
        public static string GetIcon(StiReport report, string resourceName)
        {
            var resource = report?.Dictionary?.Resources[resourceName];
            if (resource?.Content == null || resource.Content.Length == 0) return null;

            try
            {
                var json = Newtonsoft.Json.Linq.JObject.Parse(System.Text.Encoding.UTF8.GetString(resource.Content));
                return (string)json["Icon"];
            }
            catch (Newtonsoft.Json.JsonException)
            {
                return null;
            }
        }

        /// <summary>
        /// The icon of a custom map whose JSON holds none: a blank 32x32 PNG.
        /// </summary>
        public static byte[] GetDefaultIcon()
        {
            using (var bitmap = new System.Drawing.Bitmap(32, 32))
            using (var stream = new System.IO.MemoryStream())
            {
                bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                return stream.ToArray();
            }
        }
    }
}
