/*
 * Keeps the controller settings in static properties and stores them in two files in the
 * Stimulsoft folder under local application data. An XML file holds the recipient e-mails and the
 * subject. A JSON file holds the custom configuration names and the selected configuration. Save
 * writes both files and Load reads them back. Every file error is swallowed, so a failed read
 * leaves defaults or earlier values, and a failed write is silent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml.Linq;
using Newtonsoft.Json;

namespace Stimulsoft.Server.Controller
{
    public static class StiControllerSettings
    {
        #region class ConfigContainer
        
        /// <summary>
        /// Wraps both configuration properties so they are written to the JSON file as one object.
        /// </summary>
        private class ConfigContainer
        {
            public string CurrentConfig { get; set; }
            
            public List<string> Configurations { get; set; } = new List<string>();
        }
        #endregion
        
        #region class DataSending

        public static class DataSending
        {
            public static string Subject { get; set; }

            /// <summary>
            /// DefaultValue only informs designers and serializers; the starting value comes from
            /// the initializer below.
            /// </summary>
            [DefaultValue("info@company.example")]
            public static string Emails { get; set; } = "info@company.example";
        }
        #endregion


        #region Properties

        /// <summary>
        /// null means no custom configuration is selected.
        /// </summary>
        public static string CurrentConfig { get; set; }

        public static List<string> Configurations { get; set; } = new List<string>();

        #endregion


        #region Methods

        public static void Save()
        {
            var document = new XDocument();

            var root = new XElement("Root");
            
            root.Add(new XElement("Emails", DataSending.Emails));
            // A null Subject produces an empty Subject element, so after Load it becomes an empty
            // string rather than null.
            root.Add(new XElement("Subject", DataSending.Subject));

            document.Add(root);

            try
            {
                var pathDocument = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                    @"Stimulsoft\Server-Controller.settings");

                // Any exception here, such as a missing Stimulsoft folder, is swallowed, and the
                // JSON write below still runs.
                document.Save(pathDocument);
            }
            catch
            {
            }

            try
            {
                // The initializer replaces the container's default list with the static list
                // itself, so the current names are serialized.
                var container = new ConfigContainer
                {
                    Configurations = Configurations,
                    CurrentConfig = CurrentConfig
                };

                var pathDocument = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                    @"Stimulsoft\CustomConfigs.settings");

                var json = JsonConvert.SerializeObject(container);

                File.WriteAllText(pathDocument, json);
            }
            catch
            {
            }
        }

        public static void Load()
        {
            try
            {
                var pathDocument = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                    @"Stimulsoft\Server-Controller.settings");

                if (!File.Exists(pathDocument))
                {
                    // On the first run only Subject gets a default, and Emails keeps its
                    // initializer. The return leaves Load entirely, so the configuration list is
                    // neither cleared nor read from the JSON file.
                    DataSending.Subject = "Server Errors";
                    return;
                }

                var root = XDocument.Load(pathDocument).Element("Root");
                if (root != null)
                {
                    var emails = root.Element("Emails");
                    if (emails != null)
                    {
                        DataSending.Emails = emails.Value;
                    }

                    var subject = root.Element("Subject");
                    if (subject != null)
                    {
                        DataSending.Subject = subject.Value;
                    }
                }
            }
            catch
            {
            }

            // Reset before reading, so a missing JSON file yields an empty list and a null
            // selection. Clear empties the existing list instance, and any holder of that
            // reference sees it emptied too.
            Configurations.Clear();
            CurrentConfig = null;

            try
            {
                var pathDocument = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
			        @"Stimulsoft\CustomConfigs.settings");
		
                if (File.Exists(pathDocument))
                {
                    var container = new ConfigContainer();
                    // The fresh container starts with an empty list, so the collection Json.NET
                    // fills holds only the file's entries.
                    JsonConvert.PopulateObject(File.ReadAllText(pathDocument), container);

                    Configurations = container.Configurations;
                    CurrentConfig = container.CurrentConfig;
                }
            }
            catch
            {
                // A read or parse failure falls back to the same empty state as a missing file.
                Configurations.Clear();
                CurrentConfig = null;
            }
		}
        #endregion
    }
}
