using System;
using System.IO;
using System.Reflection;
using System.Text;

namespace Stimulsoft.Base.Localization
{
    /// <summary>
    /// Gives the texts of the user interface. Texts come from a language XML file in the format
    /// that StiLocalizationManager reads and writes; while no file is loaded, every text is its key.
    /// </summary>
    public static class StiLocalization
    {
        #region Categories
        /// <summary>
        /// Texts that code reads as fields. Each field starts as its own name and is reloaded from
        /// the category of the same name whenever a language is loaded.
        /// </summary>
        public static class Buttons
        {
            public static string Cancel = "Cancel";
            public static string Ok = "Ok";
        }

        public static class Errors
        {
            public static string FieldRequire = "FieldRequire";
        }

        public static class Export
        {
            public static string Settings = "Settings";
        }

        public static class FormDictionaryDesigner
        {
            public static string title = "title";
        }

        public static class FormTitles
        {
            public static string HighlightConditionForm = "HighlightConditionForm";
        }

        public static class MainMenu
        {
            public static string menuEditColumnNew = "menuEditColumnNew";
            public static string menuEditDelete = "menuEditDelete";
        }

        public static class PropertyMain
        {
            public static string Alias = "Alias";
            public static string Columns = "Columns";
            public static string Condition = "Condition";
            public static string DataSource = "DataSource";
            public static string Name = "Name";
        }

        public static class Questions
        {
            public static string qnRemove = "qnRemove";
        }

        public static class Report
        {
            public static string LabelAlias = "LabelAlias";
            public static string LabelBackground = "LabelBackground";
            public static string LabelColor = "LabelColor";
            public static string LabelFontName = "LabelFontName";
            public static string LabelName = "LabelName";
        }

        public static class Services
        {
            public static string categoryDictionary = "categoryDictionary";
            public static string categorySystem = "categorySystem";
        }
        #endregion

        #region Fields
        private static object lockObject = new object();
        private static StiLocalizationManager manager;
        #endregion

        #region Properties
        private static string localization = string.Empty;
        /// <summary>
        /// Gets or sets the file name of the loaded language; an empty string means the default
        /// language. A name without a folder is looked for in DirectoryLocalization.
        /// </summary>
        public static string Localization
        {
            get
            {
                return localization;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    LoadDefaultLocalization();
                    return;
                }

                var path = GetFilePath(value, null);
                if (!File.Exists(path)) return;

                using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    Load(stream);
                }
                localization = value;
            }
        }

        /// <summary>
        /// Gets or sets the folder in which language files given without a folder are looked for.
        /// </summary>
        public static string DirectoryLocalization
        {
            get
            {
                return StiLocalizationManager.DirectoryLocalization;
            }
            set
            {
                StiLocalizationManager.DirectoryLocalization = value;
            }
        }

        private static string cultureName = "en";
        /// <summary>
        /// Gets the culture name of the loaded language, "en" for the default language.
        /// </summary>
        public static string CultureName => cultureName;

        private static string language = "English";
        public static string Language => language;

        private static string description = "English";
        public static string Description => description;

        public static bool IsRussian => IsCulture("ru");

        public static bool IsRu => IsRussian;

        public static bool IsDe => IsCulture("de");

        /// <summary>
        /// True for Belarusian and Russian, the two languages that read the Russian texts.
        /// </summary>
        public static bool IsBeRu => IsCulture("ru") || IsCulture("be");
        #endregion

        #region Methods.Get
        /// <summary>
        /// Returns the text of the key in the category, or the key when the loaded language has no
        /// such text.
        /// </summary>
        public static string Get(string category, string key)
        {
            return Get(category, key, true);
        }

        /// <summary>
        /// Returns the text of the key in the category. A missing text gives the key when
        /// returnKey is true and null when it is false.
        /// </summary>
        public static string Get(string category, string key, bool returnKey)
        {
            var value = GetText(category, key);
            if (value != null) return value;

            return returnKey ? key : null;
        }

        public static string GetValue(string category, string key)
        {
            return Get(category, key);
        }

        /// <summary>
        /// Returns the text with the WinForms access-key marks "&amp;" turned into the WPF "_".
        /// </summary>
        public static string GetEx(string category, string key)
        {
            var value = Get(category, key);
            return value?.Replace("&", "_");
        }

        /// <summary>
        /// Returns the text without access-key marks, trailing dots and a trailing colon, ready for
        /// labels and headers.
        /// </summary>
        public static string GetCleaned(string category, string key)
        {
            var value = Get(category, key);
            if (value == null) return null;

            value = value.Replace("&", string.Empty).Trim();
            while (value.EndsWith(".") || value.EndsWith(":") || value.EndsWith("\u2026"))
            {
                value = value.Substring(0, value.Length - 1).TrimEnd();
            }
            return value;
        }

        /// <summary>
        /// Returns the text of an enum value from the PropertyEnum category, the key being the enum
        /// type name followed by the value name, or null when there is no such text.
        /// </summary>
        public static string GetEnumValue(string key)
        {
            return Get("PropertyEnum", key, false);
        }

        /// <summary>
        /// Returns the keys of the category in the loaded language; an empty array when there are
        /// none.
        /// </summary>
        public static string[] GetKeys(string category)
        {
            lock (lockObject)
            {
                return manager?.GetKeys(category) ?? new string[0];
            }
        }
        #endregion

        #region Methods.Load
        /// <summary>
        /// Drops the loaded language, so that every text is its key again.
        /// </summary>
        public static void LoadDefaultLocalization()
        {
            lock (lockObject)
            {
                manager = null;
                localization = string.Empty;
                cultureName = "en";
                language = "English";
                description = "English";
            }
            UpdateCategories();
        }

        /// <summary>
        /// Loads a language from its XML text.
        /// </summary>
        public static void Load(string xml)
        {
            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(xml)))
            {
                Load(stream);
            }
        }

        /// <summary>
        /// Loads a language from a stream holding its XML.
        /// </summary>
        public static void Load(Stream stream)
        {
            var newManager = new StiLocalizationManager();
            newManager.Load(stream);

            lock (lockObject)
            {
                manager = newManager;
                cultureName = string.IsNullOrEmpty(newManager.CultureName) ? "en" : newManager.CultureName;
                language = newManager.Language;
                description = newManager.Description;
            }
            UpdateCategories();
        }

        /// <summary>
        /// Reads the language, description and culture name from the head of a language file.
        /// A missing file gives the values of the default language.
        /// </summary>
        public static void GetParam(string file, out string language, out string description, out string cultureName)
        {
            StiLocalizationManager.GetParam(file, out language, out description, out cultureName);
        }

        /// <summary>
        /// As GetParam, with a file name that is looked for in the given folder when it has no
        /// folder of its own. A file that cannot be read gives null values.
        /// </summary>
        public static void GetParam(string file, out string language, out string description, out string cultureName, string directory)
        {
            language = null;
            description = null;
            cultureName = null;

            var path = GetFilePath(file, directory);
            if (!File.Exists(path)) return;

            try
            {
                StiLocalizationManager.GetParam(path, out language, out description, out cultureName);
            }
            catch
            {
                language = null;
                description = null;
                cultureName = null;
            }
        }
        #endregion

        #region Methods.Helpers
        private static string GetText(string category, string key)
        {
            if (category == null || key == null) return null;

            lock (lockObject)
            {
                return manager?.GetValue(category, key);
            }
        }

        private static bool IsCulture(string name)
        {
            var culture = CultureName;
            if (string.IsNullOrEmpty(culture)) return false;

            return culture == name || culture.StartsWith(name + "-", StringComparison.OrdinalIgnoreCase);
        }

        private static string GetFilePath(string file, string directory)
        {
            if (string.IsNullOrEmpty(file) || Path.IsPathRooted(file) || File.Exists(file))
                return file;

            if (string.IsNullOrEmpty(directory))
                directory = DirectoryLocalization;

            return string.IsNullOrEmpty(directory) ? file : Path.Combine(directory, file);
        }

        /// <summary>
        /// Sets every string field of the nested category classes to its text in the loaded
        /// language.
        /// </summary>
        private static void UpdateCategories()
        {
            foreach (var type in typeof(StiLocalization).GetNestedTypes(BindingFlags.Public))
            {
                foreach (var field in type.GetFields(BindingFlags.Public | BindingFlags.Static))
                {
                    if (field.FieldType != typeof(string) || field.IsLiteral || field.IsInitOnly) continue;

                    field.SetValue(null, Get(type.Name, field.Name));
                }
            }
        }
        #endregion
    }
}
