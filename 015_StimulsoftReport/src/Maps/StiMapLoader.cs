using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.IO;
using Newtonsoft.Json;

namespace Stimulsoft.Report.Maps
{
    /// <summary>
    /// Loads the shapes of the maps that ship with the engine (the JSON resources of Maps/Resources: "USA"), once each.
    /// </summary>
    public static class StiMapLoader
    {
        #region Fields
        private static readonly Dictionary<string, StiMapSvgContainer> maps = new Dictionary<string, StiMapSvgContainer>(StringComparer.InvariantCultureIgnoreCase);
        #endregion

        #region Methods
        /// <summary>
        /// Returns the shapes of the map, or null when no map of that name ships. The names of the regions are
        /// the English ones whatever the language.
        /// </summary>
        public static StiMapSvgContainer LoadResource(StiReport report, string mapIdent, string language)
        {
            if (string.IsNullOrEmpty(mapIdent)) return null;

            lock (maps)
            {
                StiMapSvgContainer container;
                if (maps.TryGetValue(mapIdent, out container)) return container;

                using (var stream = typeof(StiMapLoader).Assembly.GetManifestResourceStream($"Stimulsoft.Report.Maps.Resources.{mapIdent}.json"))
                {
                    if (stream == null) return null;

                    using (var reader = new StreamReader(stream))
                        container = JsonConvert.DeserializeObject<StiMapSvgContainer>(reader.ReadToEnd());
                }

                foreach (var path in container.Paths)
                {
                    using (var graphicsPath = StiMapSvgPathParser.Parse(path.Data))
                        path.Rect = graphicsPath.GetBounds();
                    container.HashPaths[path.Key] = path;
                }
                maps[mapIdent] = container;
                return container;
            }
        }
        #endregion
    }
}
