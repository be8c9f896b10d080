/*
 * Reads and writes the storage settings of a shared server configuration file and holds them in
 * public static fields. The file lives in a Stimulsoft-Server folder under the machine-wide
 * application data directory. Load parses the file once into the database type and four connection
 * strings; Save merges the current field values back while keeping other content. Both wrap file
 * access in a StiMutex named by the same fixed string and switch the thread culture to en-US while
 * working, restoring it afterwards. Errors while reading, parsing or writing the file are
 * swallowed.
 */
using System;
using System.Linq;
using System.IO;
using System.Xml.Linq;
using System.Globalization;
using System.Threading;

namespace Stimulsoft.App.Setup.Server
{
    internal static class StiServerConfigFromFileLoader
    {
        #region Fields.Static

        /// <summary>
        /// Set before the file is even checked, so every later Load returns false at once and never
        /// rereads the file, even when the first call found no file.
        /// </summary>
        private static bool isInit = false;
        #endregion

        #region Fieldsd
        /// <summary>
        /// SqlCe is the fallback when the file has no DatabaseType. Save writes SqlCe by leaving
        /// the element out, so a save followed by a load gives back the same type.
        /// </summary>
        public static PriviVelType DatabaseType { get; set; } = PriviVelType.SqlCe;
        /// <summary>
        /// An empty string means unset for all four connection strings: Save removes the matching
        /// element instead of writing an empty one.
        /// </summary>
        public static string MySqlConnectionString = "";
        public static string PostgreSqlConnectionString = "";
        public static string MsSqlConnectionString = "";
        public static string SqlCeConnectionString = "";
        #endregion

        private const string configurationFileName = "server.config";
        private const string serverFolder = "Stimulsoft-Server";
        /// <summary>
        /// Load and Save both pass this name to StiMutex, so their file access goes through the
        /// same named lock.
        /// </summary>
        const string mutexGuid = "F34948B4-2B74-45B9-8BCF-4503EE035101";

        /// <summary>
        /// Creates the folder if it is absent, so Save can write on a first run. It returns the
        /// full path whether or not the file exists yet.
        /// </summary>
        private static string GetConfigurationFileName()
        {
            string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), serverFolder);
            if (!Directory.Exists(dir))
                Directory.CreateDirectory(dir);

            return Path.Combine(dir, configurationFileName);
        }

        /// <summary>
        /// Returns false only when an earlier call already ran. A missing file or a failed read
        /// still returns true and leaves the fields unchanged.
        /// </summary>
        public static bool Load()
        {
            if (isInit)
                return false;

            isInit = true;

            string configFile = GetConfigurationFileName();
            if (!new FileInfo(configFile).Exists)
                return true;

            using (new StiMutex(mutexGuid))
            {
                try
                {
                    // A read failure such as a locked file lands in the empty catch and leaves
                    // every field as it was.
                    LoadFromString(File.ReadAllText(configFile));
                }
                catch
                {
                }
            }

            return true;
        }

        /// <summary>
        /// Fills the static fields from XML shaped as Configuration, then Storage, then one child
        /// per setting, using only the first match at each level. A missing Configuration or
        /// Storage element returns with nothing changed. DatabaseType is read first, so an
        /// unparsable value throws into the empty catch before any connection string is read, and
        /// all four strings keep their old values.
        /// </summary>
        private static void LoadFromString(string content)
        {
            // Stays null until the current culture is captured, so finally restores the culture
            // only if it was actually saved.
            CultureInfo culture = null;
            try
            {
                culture = Thread.CurrentThread.CurrentCulture;
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US", false);

                // doc.Elements() yields only the root, so a file whose root is not named
                // Configuration is ignored.
                var configurationElement = XDocument.Parse(content).Elements().FirstOrDefault(e => e.Name == "Configuration");
                if (configurationElement == null)
                    return;

                var storageElement = configurationElement.Elements().FirstOrDefault(e => e.Name == "Storage");
                if (storageElement == null)
                    return;

                var databaseType = storageElement.Elements().FirstOrDefault(e => e.Name == "DatabaseType");
                // Enum.Parse here is case-sensitive and also accepts a numeric string, so the
                // element must hold a member name spelled exactly as declared, or a number.
                if (databaseType != null) DatabaseType = (PriviVelType)Enum.Parse(typeof(PriviVelType), databaseType.Value);

                var mySqlConnectionString = storageElement.Elements().FirstOrDefault(e => e.Name == "MySqlConnectionString");
                if (mySqlConnectionString != null) MySqlConnectionString = mySqlConnectionString.Value;

                var postgreSqlConnectionString = storageElement.Elements().FirstOrDefault(e => e.Name == "PostgreSqlConnectionString");
                if (postgreSqlConnectionString != null) PostgreSqlConnectionString = postgreSqlConnectionString.Value;

                var msSqlConnectionString = storageElement.Elements().FirstOrDefault(e => e.Name == "MsSqlConnectionString");
                if (msSqlConnectionString != null) MsSqlConnectionString = msSqlConnectionString.Value;

                var sqlServerCEConnectionString = storageElement.Elements().FirstOrDefault(e => e.Name == "SqlCeConnectionString");
                if (sqlServerCEConnectionString != null) SqlCeConnectionString = sqlServerCEConnectionString.Value;
            }
            catch
            {
            }
            finally
            {
                if (culture != null)
                    Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        /// <summary>
        /// Rewrites the file from the current fields. Each of the five Storage children is removed
        /// and added back only when its value is non-empty, so other elements in the file survive.
        /// Re-added elements go to the end of Storage, so their order can change from one save to
        /// the next.
        /// </summary>
        public static void Save()
        {
            string configFile = GetConfigurationFileName();

            CultureInfo culture = null;
            try
            {
                // The lock spans both the read of the existing file and the write, so no other
                // holder of the same mutex name can change the file between them.
                using (new StiMutex(mutexGuid))
                {
                    culture = Thread.CurrentThread.CurrentCulture;
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US", false);

                    XDocument doc = null;
                    // An existing file that is not valid XML throws here into the empty catch, so
                    // nothing is written and that file stays as it is.
                    if (File.Exists(configFile))
                        doc = XDocument.Parse(File.ReadAllText(configFile));
                    else
                    {
                        var configurationElement = new XElement("Configuration");
                        doc = new XDocument(configurationElement);
                    }

                    var root = doc.Elements().FirstOrDefault(e => e.Name == "Configuration");
                    // This happens only for an existing file whose root is not Configuration. The
                    // save is skipped without touching the file, and finally still restores the
                    // culture.
                    if (root == null)
                        return;

                    var storageElement = root.Elements().FirstOrDefault(e => e.Name == "Storage");
                    if (storageElement == null)
                    {
                        storageElement = new XElement("Storage");
                        root.Add(storageElement);
                    }

                    var databaseType = storageElement.Elements().FirstOrDefault(e => e.Name == "DatabaseType");
                    if (databaseType != null)
                        databaseType.Remove();

                    // Any type other than SqlCe is written by its enum name, which is the form
                    // Load's Enum.Parse reads back.
                    string type = DatabaseType == PriviVelType.SqlCe ? "" : DatabaseType.ToString();
                    if (!string.IsNullOrEmpty(type))
                    {
                        XElement element = new XElement("DatabaseType", type);
                        storageElement.Add(element);
                    }

                    var mySqlConnectionString = storageElement.Elements().FirstOrDefault(e => e.Name == "MySqlConnectionString");
                    if (mySqlConnectionString != null)
                        mySqlConnectionString.Remove();

                    // Clearing a connection string and then saving deletes its element from the
                    // file.
                    if (!string.IsNullOrEmpty(MySqlConnectionString))
                    {
                        XElement element = new XElement("MySqlConnectionString", MySqlConnectionString);
                        storageElement.Add(element);
                    }

                    var msSqlConnectionString = storageElement.Elements().FirstOrDefault(e => e.Name == "MsSqlConnectionString");
                    if (msSqlConnectionString != null)
                        msSqlConnectionString.Remove();

                    if (!string.IsNullOrEmpty(MsSqlConnectionString))
                    {
                        XElement element = new XElement("MsSqlConnectionString", MsSqlConnectionString);
                        storageElement.Add(element);
                    }

                    var sqlServerCEConnectionString = storageElement.Elements().FirstOrDefault(e => e.Name == "SqlCeConnectionString");
                    if (sqlServerCEConnectionString != null)
                        sqlServerCEConnectionString.Remove();

                    if (!string.IsNullOrEmpty(SqlCeConnectionString))
                    {
                        XElement element = new XElement("SqlCeConnectionString", SqlCeConnectionString);
                        storageElement.Add(element);
                    }

                    var postgreSqlConnectionString = storageElement.Elements().FirstOrDefault(e => e.Name == "PostgreSqlConnectionString");
                    if (postgreSqlConnectionString != null)
                        postgreSqlConnectionString.Remove();

                    if (!string.IsNullOrEmpty(PostgreSqlConnectionString))
                    {
                        XElement element = new XElement("PostgreSqlConnectionString", PostgreSqlConnectionString);
                        storageElement.Add(element);
                    }

                    // XDocument.ToString omits the XML declaration, so any declaration in the
                    // existing file is not written back.
                    File.WriteAllText(configFile, doc.ToString());
                }
            }
            catch
            {
            }
            finally
            {
                if (culture != null)
                    Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
