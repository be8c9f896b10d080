/*
 * Event data describing a report produced by a wizard. It carries flags for the kind of report
 * created, the report object itself, the path or keys it came from, and the wizard service name.
 */
using System;
using Newtonsoft.Json;

namespace Stimulsoft.Base.Wizards
{
    public class StiCreatedReportEventArgs : EventArgs
    {
        #region Methods
        /// <summary>
        /// True when either the new-dashboard or the new-report flag is set; the data-wizard and
        /// form flags are not checked here.
        /// </summary>
        public bool IsBlankReport()
        {
            return this.IsNewDashboard || this.IsNewReport;
        }
        #endregion

        #region Properties
        public bool IsNewReportFromDataWizard { get; set; }

        public bool IsNewReport { get; set; }

        public bool IsNewDashboard { get; set; }

        public bool IsNewForm { get; set; }

        /// <summary>
        /// Leaving the report object out of the JSON means ToString emits only the flags, path,
        /// keys and service name.
        /// </summary>
        [JsonIgnore]
        public IStiReport Report { get; set; }

        public string ReportPath { get; set; }

        public string CloudReportKey { get; set; }

        public string StoreReportKey { get; set; }

        public string WizardServiceName { get; set; }
        #endregion

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
