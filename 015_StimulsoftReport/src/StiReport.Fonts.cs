#region Using directives
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Stimulsoft.Base;
#endregion

namespace Stimulsoft.Report
{
    public partial class StiReport
    {
        #region Fields
        /// <summary>
        /// The family names of each font content taken into the custom fonts (by the hash of the content), so that
        /// a content is added once.
        /// </summary>
        private static readonly Dictionary<string, List<string>> resourceFontNames = new Dictionary<string, List<string>>();
        private static readonly object resourceFontLock = new object();
        #endregion

        #region Methods
        /// <summary>
        /// Returns the names of the font families that the font resource of the name holds (a collection file may
        /// hold several); the fonts are taken into the custom fonts (StiFontCollection), so that they are found by
        /// these names. A resource that is missing or holds no font gives none.
        /// </summary>
        public List<string> GetResourceFontNames(string resourceName)
        {
            var content = Dictionary.Resources[resourceName]?.Content;
            if (content == null || content.Length == 0)
                return new List<string>();

            string key;
            using (var sha = SHA256.Create())
                key = Convert.ToBase64String(sha.ComputeHash(content));

            lock (resourceFontLock)
            {
                if (resourceFontNames.TryGetValue(key, out var names))
                    return names.ToList();

                names = new List<string>();
                var path = Path.Combine(Path.GetTempPath(), $"sti_font_{Guid.NewGuid():N}.ttf");
                try
                {
                    // The file stays: the custom fonts read it while the program runs.
                    File.WriteAllBytes(path, content);
                    using (var fonts = new System.Drawing.Text.PrivateFontCollection())
                    {
                        fonts.AddFontFile(path);
                        names.AddRange(fonts.Families.Select(f => f.Name).Distinct());
                    }
                    if (names.Count > 0)
                        StiFontCollection.Instance.AddFontFile(path);
                }
                catch
                {
                    // Not a font the system can read: the resource names no family.
                }

                resourceFontNames[key] = names;
                return names.ToList();
            }
        }

        /// <summary>
        /// Returns the name of the (first) font family that the font resource of the name holds; null where it holds
        /// none.
        /// </summary>
        public string GetResourceFontName(string resourceName)
        {
            return GetResourceFontNames(resourceName).FirstOrDefault();
        }

        /// <summary>
        /// Takes the fonts of the report's font resources into the custom fonts, so that its components find them.
        /// </summary>
        /// <summary>
        /// Takes the fonts a loaded document carries among its resources into the custom fonts (as LoadFonts).
        /// </summary>
        public void LoadDocumentFonts()
        {
            LoadFonts();
        }

        public void LoadFonts()
        {
            foreach (Stimulsoft.Report.Dictionary.StiResource resource in Dictionary.Resources)
            {
                if (resource.Type.ToString().StartsWith("Font"))
                    GetResourceFontNames(resource.Name);
            }
        }
        #endregion
    }
}
