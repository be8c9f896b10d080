/*
 * Keeps a persisted list of function assembly files, plus a marker attribute for classes holding
 * functions. The static constructor reads the list from a JSON settings file whose path
 * GetSettingsPath resolves, under local application data when StiBaseOptions.FullTrust is set and
 * relative to the current directory otherwise. Loading drops entries that fail the file checks in
 * LoadFromString, and Save writes the whole current list back. Read and write errors are
 * swallowed, leaving the list empty or the file unchanged.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Base.Functions
{
    /// <summary>
    /// Marker with no members; allowed once per class and not inherited by subclasses.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class StiClassFunctionsAttribute : Attribute
    {
        public StiClassFunctionsAttribute()
        {
        }
    }

    public static class StiFunctionAssembliesConfig
    {
        public class StiFunctionAssembly
        {
            /// <summary>
            /// Name keeps only the file-name part, e.g. a path ending in Funcs.dll gives Name
            /// "Funcs.dll" while FileName keeps the full path.
            /// </summary>
            public StiFunctionAssembly(string path)
            {
                FileName = path;
                Name = Path.GetFileName(path);
            }

            public string Name { get; set; }
            public string FileName { get; set; }
        }

        /// <summary>
        /// Starts empty and may be replaced by the loaded list; callers can change its contents,
        /// and only Save persists them.
        /// </summary>
        public static List<StiFunctionAssembly> Assemblies { get; private set; } = new List<StiFunctionAssembly>();

        static StiFunctionAssembliesConfig()
        {
            // Runs on first use of the type, after the Assemblies initializer, so a missing or
            // unreadable file leaves the empty list.
            Load();
        }

        private static string GetSettingsPath()
        {
            try
            {
                // Relative form, used as is outside full trust and so resolved against the
                // process's current directory.
                string configPath = "Stimulsoft" + Path.DirectorySeparatorChar + "FunctionAssemblies.json";

                if (StiBaseOptions.FullTrust)
                {
                    string localAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                    // An empty result from GetFolderPath leaves the path relative.
                    if (localAppData.Length > 0)
                    {
                        configPath = Path.Combine(localAppData, configPath);
                    }
                }

                string configFolderPath = Path.GetDirectoryName(configPath);
                // The folder is created only in full trust; otherwise this method touches nothing
                // on disk.
                if (StiBaseOptions.FullTrust && !string.IsNullOrWhiteSpace(configFolderPath) && !Directory.Exists(configFolderPath))
                {
                    Directory.CreateDirectory(configFolderPath);
                }

                return configPath;
            }
            catch
            {
                // If anything above threw, fall back to the relative path, again creating the
                // folder only in full trust.
                try
                {
                    string configPath = "Stimulsoft" + Path.DirectorySeparatorChar + "FunctionAssemblies.json";
                    string configFolderPath = "Stimulsoft";
                    if (StiBaseOptions.FullTrust && !Directory.Exists(configFolderPath))
                    {
                        Directory.CreateDirectory(configFolderPath);
                    }
                    return configPath;
                }
                catch
                {
                    // Last resort: a bare file name in the current directory.
                    return "FunctionAssemblies.json";
                }
            }
        }

        public static bool ContainsAssemblyName(string fileName)
        {
            // Matches against each entry's file name without its extension, ignoring case; e.g.
            // "funcs" matches a path ending in Funcs.dll, but "Funcs.dll" does not.
            return Assemblies.FirstOrDefault(x => Path.GetFileNameWithoutExtension(x.FileName).Equals(fileName, StringComparison.InvariantCultureIgnoreCase)) != null;
        }

        private static void LoadFromString(string text)
        {
            Assemblies = Newtonsoft.Json.JsonConvert.DeserializeObject<List<StiFunctionAssembly>>(text);
            // DeserializeObject gives null for empty text or a JSON null, so the list is reset to
            // empty.
            if (Assemblies == null) Assemblies = new List<StiFunctionAssembly>();

            if (Assemblies.Count > 0)
            {
                // If a check throws, filtering stops there and the entry being checked, plus all
                // after it, stay in the list.
                try
                {
                    // Entries are kept only if the file exists and its directory equals the base
                    // directory without a trailing separator. The comparison is ordinal and
                    // case-sensitive.
                    string AppDir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', Path.DirectorySeparatorChar);
                    // Index-based loop so RemoveAt works in place without skipping the element
                    // that shifts into the removed slot.
                    int index = 0;
                    while (index < Assemblies.Count)
                    {
                        var item = Assemblies[index];
                        if (!File.Exists(item.FileName) || !Path.GetDirectoryName(item.FileName).Equals(AppDir))
                        {
                            Assemblies.RemoveAt(index);
                        }
                        else
                        {
                            index++;
                        }
                    }
                }
                catch
                {
                    // ignored
                }
            }
        }

        private static void Load()
        {
            try
            {
                string fileName = GetSettingsPath();

                // A missing file is not an error; the list simply stays empty.
                if (File.Exists(fileName))
                {
                    string result = File.ReadAllText(fileName);
                    LoadFromString(result);
                }
            }
            catch
            {
                // ignored
            }
        }

        private static string SaveToString()
        {
            // Serializes both Name and FileName as indented JSON, the same shape LoadFromString
            // reads back.
            return Newtonsoft.Json.JsonConvert.SerializeObject(Assemblies, Newtonsoft.Json.Formatting.Indented);
        }

        public static void Save()
        {
            try
            {
                string text = SaveToString();
                string fileName = GetSettingsPath();

                string configFolderPath = Path.GetDirectoryName(fileName);
                // Unlike GetSettingsPath, Save creates the folder regardless of the trust setting.
                if (!Directory.Exists(configFolderPath))
                {
                    Directory.CreateDirectory(configFolderPath);
                }

                StiFileUtils.ProcessReadOnly(fileName);
                File.WriteAllText(fileName, text);
            }
            catch
            {
                // ignored
            }
        }
    }
}
