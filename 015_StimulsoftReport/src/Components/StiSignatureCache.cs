using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.SignatureFonts;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// The signatures that the user saved in the signature editors, kept in a JSON file beside the
    /// user's settings (StiSettings): Load reads them, AddAndSave and DeleteAndSave change the file.
    /// </summary>
    public static class StiSignatureCache
    {
        #region Properties
        /// <summary>
        /// The file of the saved signatures. Relative (to the current folder) unless FullTrust is on
        /// and the local application data folder is known.
        /// </summary>
        private static string FileName
        {
            get
            {
                var path = Path.Combine("Stimulsoft", "Stimulsoft.Report.Signatures.json");

                if (StiBaseOptions.FullTrust)
                {
                    var localAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                    if (!string.IsNullOrEmpty(localAppData))
                        path = Path.Combine(localAppData, path);
                }

                return path;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the saved signatures, the latest last; none when the file is missing or damaged.
        /// </summary>
        public static List<StiSignatureCacheItem> Load()
        {
            try
            {
                if (!File.Exists(FileName))
                    return new List<StiSignatureCacheItem>();

                return JArray.Parse(File.ReadAllText(FileName)).OfType<JObject>().Select(ToItem).ToList();
            }
            catch (Exception)
            {
                return new List<StiSignatureCacheItem>();
            }
        }

        public static void AddAndSave(StiSignatureCacheItem item)
        {
            var items = Load();
            items.Add(item);
            Save(items);
        }

        /// <summary>
        /// Removes the saved signature that holds the same values as the item.
        /// </summary>
        public static void DeleteAndSave(StiSignatureCacheItem item)
        {
            var json = ToJson(item).ToString();
            var items = Load();
            items.RemoveAll(i => ToJson(i).ToString() == json);
            Save(items);
        }

        private static void Save(List<StiSignatureCacheItem> items)
        {
            var directory = Path.GetDirectoryName(FileName);
            if (!string.IsNullOrEmpty(directory))
                Directory.CreateDirectory(directory);

            File.WriteAllText(FileName, new JArray(items.Select(ToJson)).ToString());
        }

        private static JObject ToJson(StiSignatureCacheItem item)
        {
            var json = new JObject
            {
                ["SignatureType"] = item.SignatureType.ToString(),
                ["TextText"] = item.TextText,
                ["TextColor"] = item.TextColor.ToArgb(),
                ["TextHorAlignment"] = item.TextHorAlignment.ToString(),
                ["TextVertAlignment"] = item.TextVertAlignment.ToString(),
                ["ImageStretch"] = item.ImageStretch,
                ["ImageAspectRatio"] = item.ImageAspectRatio,
                ["ImageHorAlignment"] = item.ImageHorAlignment.ToString(),
                ["ImageVertAlignment"] = item.ImageVertAlignment.ToString(),
                ["ImageImage"] = item.ImageImage,
                ["SelectStyleFullName"] = item.SelectStyleFullName,
                ["SelectStyleInitials"] = item.SelectStyleInitials,
                ["SelectStyleStyle"] = item.SelectStyleStyle.ToString(),
                ["SelectStyleCustomFont"] = item.SelectStyleCustomFont,
                ["SignatureImageBytes"] = item.SignatureImageBytes
            };

            if (item.TextFont != null)
            {
                json["TextFont"] = new JObject
                {
                    ["Name"] = item.TextFont.Name,
                    ["Size"] = item.TextFont.Size,
                    ["Style"] = item.TextFont.Style.ToString()
                };
            }
            return json;
        }

        private static StiSignatureCacheItem ToItem(JObject json)
        {
            var item = new StiSignatureCacheItem
            {
                SignatureType = ToEnum<StiSignatureMode>(json["SignatureType"]),
                TextText = (string)json["TextText"],
                TextColor = Color.FromArgb((int?)json["TextColor"] ?? Color.Black.ToArgb()),
                TextHorAlignment = ToEnum<StiTextHorAlignment>(json["TextHorAlignment"]),
                TextVertAlignment = ToEnum<StiVertAlignment>(json["TextVertAlignment"]),
                ImageStretch = (bool?)json["ImageStretch"] ?? false,
                ImageAspectRatio = (bool?)json["ImageAspectRatio"] ?? true,
                ImageHorAlignment = ToEnum<StiHorAlignment>(json["ImageHorAlignment"]),
                ImageVertAlignment = ToEnum<StiVertAlignment>(json["ImageVertAlignment"]),
                ImageImage = (byte[])json["ImageImage"],
                SelectStyleFullName = (string)json["SelectStyleFullName"],
                SelectStyleInitials = (string)json["SelectStyleInitials"],
                SelectStyleStyle = ToEnum<StiSignatureStyle>(json["SelectStyleStyle"]),
                SelectStyleCustomFont = (string)json["SelectStyleCustomFont"],
                SignatureImageBytes = (byte[])json["SignatureImageBytes"]
            };

            if (json["TextFont"] is JObject font)
                item.TextFont = new Font((string)font["Name"], (float)font["Size"], ToEnum<FontStyle>(font["Style"]));

            return item;
        }

        private static T ToEnum<T>(JToken token) where T : struct
        {
            return Enum.TryParse((string)token, out T value) ? value : default(T);
        }
        #endregion
    }
}
