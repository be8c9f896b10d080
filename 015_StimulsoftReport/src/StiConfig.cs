using System;
using System.IO;
using System.Linq;
using System.Xml;
using Stimulsoft.Base;
using Stimulsoft.Base.Services;

namespace Stimulsoft.Report
{
    /// <summary>
    /// The configuration of the report programs: the services they offer (the viewer and dot-matrix
    /// viewer configurations, the export services, the chart styles, areas and series labels, the
    /// data adapters, whose editors the dictionary opens, the aggregate functions of the totals, which
    /// the wizards and the text editor offer, and the text formats, which the format form lists, of
    /// StiOptions.Services), the localization and the kind of program.
    /// </summary>
    public static class StiConfig
    {
        #region Properties
        private static StiServiceContainer services;
        /// <summary>
        /// Gets the services of the programs, made from the lists of StiOptions.Services the first time.
        /// </summary>
        public static StiServiceContainer Services
        {
            get
            {
                if (services == null)
                {
                    services = new StiServiceContainer();
                    services.AddRange(GetDefaultServices());
                }
                return services;
            }
        }

        /// <summary>
        /// Gets or sets whether the program is a WPF one (its forms and progress are then those of WPF).
        /// </summary>
        public static bool IsWPF
        {
            get
            {
                return StiOptions.Configuration.IsWPF;
            }
            set
            {
                StiOptions.Configuration.IsWPF = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the program is a web one (the designers then start no local editors or programs).
        /// </summary>
        public static bool IsWeb { get; set; }
        #endregion

        #region Fields
        /// <summary>
        /// The file that Load() and Save() without a path use, beside the settings file.
        /// </summary>
        private static string FileName
        {
            get
            {
                var path = Path.Combine("Stimulsoft", "Stimulsoft.Report.Config");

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
        private static readonly System.Collections.Generic.Dictionary<StiLoadServiceType, System.Collections.Generic.List<StiService>> loadedServices =
            new System.Collections.Generic.Dictionary<StiLoadServiceType, System.Collections.Generic.List<StiService>>();

        /// <summary>
        /// The services loaded for one kind (the SL code's lists): the data adapters come from the configuration, the
        /// other kinds hold what the programs register; the same list is given each time, so an added service stays.
        /// </summary>
        public static System.Collections.Generic.List<StiService> GetServices(StiLoadServiceType type)
        {
            if (!loadedServices.TryGetValue(type, out var list))
            {
                list = new System.Collections.Generic.List<StiService>();
                if (type == StiLoadServiceType.DataAdapters || type == StiLoadServiceType.AdapterService)
                    list.AddRange(Services.GetServices(typeof(Stimulsoft.Report.Dictionary.StiDataAdapterService), false));
                loadedServices[type] = list;
            }
            return list;
        }

        /// <summary>
        /// The services of the lists of StiOptions.Services, in the order the programs offer them.
        /// </summary>
        private static StiService[] GetDefaultServices()
        {
            return StiOptions.Services.ViewerConfig.Cast<StiService>()
                .Concat(StiOptions.Services.DotMatrixViewerConfig)
                .Concat(StiOptions.Services.Exports)
                .Concat(StiOptions.Services.ChartStyles)
                .Concat(StiOptions.Services.ChartAreas)
                .Concat(StiOptions.Services.ChartSerieLabels)
                .Concat(StiOptions.Services.DataAdapters)
                .Concat(StiOptions.Services.AggregateFunctions)
                .Concat(StiOptions.Services.Formats)
                .ToArray();
        }

        /// <summary>
        /// Puts the default services back into the configuration (the services form empties it first).
        /// </summary>
        public static void Restore()
        {
            foreach (var service in GetDefaultServices())
            {
                service.ServiceEnabled = true;
                if (!Services.Contains(service))
                    Services.Add(service);
            }
        }

        /// <summary>
        /// Adds to the configuration each default service whose type it does not hold yet.
        /// </summary>
        public static void Synchronize()
        {
            foreach (var service in GetDefaultServices())
            {
                if (!Services.Any(s => s.GetType() == service.GetType()))
                    Services.Add(service);
            }
        }

        /// <summary>
        /// Loads the configuration from its file; without the file the default services stand.
        /// </summary>
        public static void Load()
        {
            Load(FileName);
        }

        /// <summary>
        /// Loads the configuration from the file: its services, in its order, each enabled or not.
        /// Services whose type cannot be found are skipped; without the file the default services stand.
        /// </summary>
        public static void Load(string path)
        {
            if (!File.Exists(path))
            {
                Services.Clear();
                Restore();
                return;
            }

            var doc = new XmlDocument();
            doc.Load(path);

            Services.Clear();
            foreach (XmlElement element in doc.DocumentElement.GetElementsByTagName("Service"))
            {
                var type = StiTypeFinder.GetType(element.GetAttribute("Type"));
                if (type == null || !typeof(StiService).IsAssignableFrom(type) || type.IsAbstract) continue;

                var service = GetDefaultServices().FirstOrDefault(s => s.GetType() == type)
                    ?? Activator.CreateInstance(type) as StiService;
                service.ServiceEnabled = element.GetAttribute("Enabled") != "False";
                Services.Add(service);
            }
        }

        /// <summary>
        /// Saves the configuration to its file.
        /// </summary>
        public static void Save()
        {
            var dir = Path.GetDirectoryName(FileName);
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            Save(FileName);
        }

        /// <summary>
        /// Saves the configuration to the file: the type of each service, in order, and whether it is enabled.
        /// </summary>
        public static void Save(string path)
        {
            using (var writer = new XmlTextWriter(path, System.Text.Encoding.UTF8))
            {
                writer.Formatting = Formatting.Indented;
                writer.WriteStartDocument();
                writer.WriteStartElement("StiConfig");
                foreach (var service in Services)
                {
                    writer.WriteStartElement("Service");
                    writer.WriteAttributeString("Type", service.GetType().AssemblyQualifiedName);
                    writer.WriteAttributeString("Enabled", service.ServiceEnabled ? "True" : "False");
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
        }

        /// <summary>
        /// Loads the language file that the options name, if one is at hand.
        /// </summary>
        public static void LoadDefaultLocalization()
        {
            StiOptions.Localization.LoadDefault();
        }
        #endregion
    }
}
