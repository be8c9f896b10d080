using Stimulsoft.Base.Services;

namespace Stimulsoft.Report
{
    /// <summary>
    /// The configuration of the report programs: the services they offer (the viewer and dot-matrix
    /// viewer configurations, the export services and the chart styles, areas and series labels of
    /// StiOptions.Services), the localization and
    /// the kind of program.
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
                    foreach (var service in StiOptions.Services.ViewerConfig) services.Add(service);
                    foreach (var service in StiOptions.Services.DotMatrixViewerConfig) services.Add(service);
                    foreach (var service in StiOptions.Services.Exports) services.Add(service);
                    foreach (var service in StiOptions.Services.ChartStyles) services.Add(service);
                    foreach (var service in StiOptions.Services.ChartAreas) services.Add(service);
                    foreach (var service in StiOptions.Services.ChartSerieLabels) services.Add(service);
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
        #endregion

        #region Methods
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
