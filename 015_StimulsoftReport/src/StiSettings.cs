#region Using
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Xml;
using Stimulsoft.Base;
#endregion

namespace Stimulsoft.Report
{
    /// <summary>
    /// The user's settings of the designer, the viewer and their dialogs: values kept by group and key
    /// in an XML file of the user's local application data folder. Load reads the file, Save writes it;
    /// the getters answer the given default for a key that is not stored.
    /// </summary>
    public static class StiSettings
    {
        #region Fields
        private static readonly object lockObject = new object();
        private static Dictionary<string, Dictionary<string, string>> groups =
            new Dictionary<string, Dictionary<string, string>>();
        #endregion

        #region Properties
        /// <summary>
        /// The settings file. Relative (to the current folder) unless FullTrust is on and the local
        /// application data folder is known.
        /// </summary>
        private static string FileName
        {
            get
            {
                if (!string.IsNullOrEmpty(StiOptions.Configuration.DefaultReportSettingsPath))
                    return StiOptions.Configuration.DefaultReportSettingsPath;

                var path = Path.Combine("Stimulsoft", "Stimulsoft.Report.Settings.xml");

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

        #region Methods.Load/Save
        /// <summary>
        /// Reads the settings file; values set since the last Save are dropped. A missing or damaged
        /// file gives empty settings.
        /// </summary>
        public static void Load()
        {
            lock (lockObject)
            {
                var loaded = new Dictionary<string, Dictionary<string, string>>();
                try
                {
                    var fileName = FileName;
                    if (File.Exists(fileName))
                    {
                        var doc = new XmlDocument();
                        doc.Load(fileName);

                        foreach (XmlNode groupNode in doc.DocumentElement.ChildNodes)
                        {
                            var groupName = groupNode.Attributes?["name"]?.Value;
                            if (groupName == null) continue;

                            var group = new Dictionary<string, string>();
                            foreach (XmlNode keyNode in groupNode.ChildNodes)
                            {
                                var keyName = keyNode.Attributes?["name"]?.Value;
                                if (keyName != null) group[keyName] = keyNode.InnerText;
                            }
                            loaded[groupName] = group;
                        }
                    }
                }
                catch (Exception)
                {
                    loaded.Clear();
                }
                groups = loaded;
            }
        }

        /// <summary>
        /// Writes the settings file; a file that cannot be written is left as it is.
        /// </summary>
        public static void Save()
        {
            lock (lockObject)
            {
                try
                {
                    var fileName = FileName;
                    var folder = Path.GetDirectoryName(fileName);
                    if (!string.IsNullOrEmpty(folder) && !Directory.Exists(folder))
                        Directory.CreateDirectory(folder);

                    var doc = new XmlDocument();
                    var root = doc.CreateElement("StiSettings");
                    doc.AppendChild(root);

                    foreach (var group in groups)
                    {
                        var groupNode = doc.CreateElement("Group");
                        groupNode.SetAttribute("name", group.Key);
                        root.AppendChild(groupNode);

                        foreach (var key in group.Value)
                        {
                            var keyNode = doc.CreateElement("Key");
                            keyNode.SetAttribute("name", key.Key);
                            keyNode.InnerText = key.Value;
                            groupNode.AppendChild(keyNode);
                        }
                    }

                    doc.Save(fileName);
                }
                catch (IOException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
        }
        #endregion

        #region Methods.Get/Set
        /// <summary>
        /// Stores the value, as the invariant text of its type converter, under the group and the key.
        /// </summary>
        public static void Set(string group, string key, object value)
        {
            lock (lockObject)
            {
                Dictionary<string, string> keys;
                if (!groups.TryGetValue(group, out keys))
                {
                    keys = new Dictionary<string, string>();
                    groups[group] = keys;
                }
                keys[key] = value == null ? null : TypeDescriptor.GetConverter(value.GetType()).ConvertToInvariantString(value);
            }
        }

        /// <summary>
        /// Stores a size of the user interface; with <paramref name="scaled"/> it is stored at the scale 1, so a
        /// changed scale of the screen reads it back in proportion.
        /// </summary>
        public static void Set(string group, string key, int value, bool scaled)
        {
            Set(group, key, scaled ? (int)Math.Round(value / Stimulsoft.Base.StiScaleUI.Factor) : value);
        }

        /// <summary>
        /// Removes the key, so its getters answer their defaults again.
        /// </summary>
        public static void ClearKey(string group, string key)
        {
            lock (lockObject)
            {
                Dictionary<string, string> keys;
                if (groups.TryGetValue(group, out keys))
                {
                    keys.Remove(key);
                    if (keys.Count == 0) groups.Remove(group);
                }
            }
        }

        /// <summary>
        /// Returns the stored value converted to the type of the default (enums included), or the
        /// default when the key is not stored or its text does not convert.
        /// </summary>
        public static object Get(string group, string key, object defaultValue)
        {
            var text = GetText(group, key);
            if (text == null || defaultValue == null) return text ?? defaultValue;

            try
            {
                var type = defaultValue.GetType();
                if (type.IsEnum) return Enum.Parse(type, text);

                return TypeDescriptor.GetConverter(type).ConvertFromInvariantString(text);
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        public static bool GetBool(string group, string key)
        {
            return GetBool(group, key, false);
        }

        public static bool GetBool(string group, string key, bool defaultValue)
        {
            bool value;
            return bool.TryParse(GetText(group, key), out value) ? value : defaultValue;
        }

        public static int GetInt(string group, string key)
        {
            return GetInt(group, key, 0);
        }

        public static int GetInt(string group, string key, int defaultValue)
        {
            int value;
            return int.TryParse(GetText(group, key), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        /// <summary>
        /// Reads a size of the user interface that Set stored; with <paramref name="scaled"/> it is brought to the
        /// scale of the screen.
        /// </summary>
        public static int GetInt(string group, string key, int defaultValue, bool scaled)
        {
            if (!scaled) return GetInt(group, key, defaultValue);

            var value = GetStr(group, key, null);
            return value == null ? defaultValue : (int)Math.Round(GetInt(group, key, defaultValue) * Stimulsoft.Base.StiScaleUI.Factor);
        }

        public static string GetStr(string group, string key)
        {
            return GetStr(group, key, null);
        }

        public static string GetStr(string group, string key, string defaultValue)
        {
            return GetText(group, key) ?? defaultValue;
        }

        public static double GetDouble(string group, string key)
        {
            return GetDouble(group, key, 0d);
        }

        public static double GetDouble(string group, string key, double defaultValue)
        {
            double value;
            return double.TryParse(GetText(group, key), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        public static decimal GetDecimal(string group, string key, decimal defaultValue)
        {
            decimal value;
            return decimal.TryParse(GetText(group, key), NumberStyles.Number, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        /// <summary>
        /// Returns the stored color (as Set wrote it: a name or ARGB components), or the default.
        /// </summary>
        public static Color GetColor(string group, string key, Color defaultValue)
        {
            return (Color)Get(group, key, defaultValue);
        }

        private static string GetText(string group, string key)
        {
            lock (lockObject)
            {
                Dictionary<string, string> keys;
                string text;
                if (group != null && key != null && groups.TryGetValue(group, out keys) && keys.TryGetValue(key, out text))
                    return text;

                return null;
            }
        }
        #endregion
    }
}
