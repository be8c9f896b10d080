/*
 * Describes an action that runs a report from Path, optionally with a password and parameters, and
 * writes the result into Folder under ResultName in the chosen file, dashboard or export format.
 * Saving writes the fields into a JSON object tagged RunReport, with export settings embedded as
 * JSON strings, and loading reads them back by property name. Export settings depend on the format
 * read before them, so the order in which saving writes properties is also the order loading
 * needs.
 */
using Stimulsoft.Base;
using Newtonsoft.Json.Linq;
using Stimulsoft.Report;
using Stimulsoft.Dashboard.Export;
using Stimulsoft.Dashboard.Export.Settings;
using Stimulsoft.TaskScheduler.SaveLoad.Helpers;
using Stimulsoft.Report.Export;
using System;

namespace Stimulsoft.TaskScheduler.SaveLoad.Actions
{
    public class StiRunReportActionItem : StiActionItem
    {
        #region Constructor
        /// <summary>
        /// Every new action gets a fresh GUID as its ID; loading replaces it when the JSON has an
        /// ID.
        /// </summary>
        public StiRunReportActionItem()
        {
            this.ID = Guid.NewGuid().ToString();
        }
        #endregion

        #region Properties
        public string ID { get; set; }

        public string Path { get; set; }

        public string Password { get; set; }

        /// <summary>
        /// Starts empty; loading appends into this instance rather than replacing it.
        /// </summary>
        public StiReportParameterCollection Parameters { get; set; } = new StiReportParameterCollection();

        public string Folder { get; set; }

        public StiFileType ResultType { get; set; }

        public StiDashboardExportFormat ResultDbsType { get; set; }

        /// <summary>
        /// Kept in step with ExportSettings during saving; loading needs it before ExportSettings
        /// to know which settings type to build.
        /// </summary>
        public StiExportFormat ExportFormat { get; set; }

        public StiExportSettings ExportSettings { get; set; } = null;

        public StiDashboardExportSettings DbsExportSettings { get; set; } = null;

        public string ResultName { get; set; }

        public bool OverwriteIfExists { get; set; }

        public override StiActionItemType ActionType => StiActionItemType.RunReport;
        #endregion

        #region Methods
        public override string ToString()
        {
            return "Run Report";
        }

        public override JObject SaveToJsonObject()
        {
            var jObject = new JObject();
            jObject.AddPropertyEnum("ActionType", this.ActionType);
            jObject.AddPropertyStringNullOrEmpty("ID", this.ID);
            jObject.AddPropertyStringNullOrEmpty("Path", this.Path);
            jObject.AddPropertyStringNullOrEmpty("Password", this.Password);
            // Parameters are written only when there is at least one, so an empty or null
            // collection leaves no Parameters key.
            if (this.Parameters != null && this.Parameters.Count > 0)
            {
                jObject.AddPropertyJObject("Parameters", this.Parameters.SaveToJsonObject());
            }
            jObject.AddPropertyStringNullOrEmpty("Folder", this.Folder);
            jObject.AddPropertyEnum("ResultType", this.ResultType, StiFileType.Rdc);
            jObject.AddPropertyEnum("ResultDbsType", this.ResultDbsType, StiDashboardExportFormat.Sdd);
            if (this.ExportSettings != null)
            {
                // The format is taken from the settings object itself and stored back on this
                // item, so a stale ExportFormat is overwritten on every save; without settings, no
                // format is written.
                this.ExportFormat = this.ExportSettings.GetExportFormat();
                jObject.AddPropertyEnum("ExportFormat", this.ExportFormat, StiExportFormat.None);
                var json = StiExportSettingsHelper.SaveToJson(this.ExportSettings);
                jObject.AddPropertyStringNullOrEmpty("ExportSettings", json);
            }
            if (this.DbsExportSettings != null)
            {
                var json = StiExportSettingsHelper.SaveToJson(this.DbsExportSettings);
                jObject.AddPropertyStringNullOrEmpty("DbsExportSettings", json);
            }
            jObject.AddPropertyStringNullOrEmpty("ResultName", this.ResultName);
            jObject.AddPropertyBool("OverwriteIfExists", this.OverwriteIfExists);
            return jObject;
        }

        /// <summary>
        /// Reads properties in document order and ignores unknown names, including ActionType,
        /// which is fixed by the class. A key missing from the JSON leaves that property at its
        /// current value.
        /// </summary>
        public override void LoadFromJsonObject(JObject jObject)
        {
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case "ID":
                        this.ID = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case "Path":
                        this.Path = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case "Password":
                        this.Password = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case "Parameters":
                        // Appends to the existing collection, so loading into an item that already
                        // has parameters keeps the old ones.
                        this.Parameters.LoadFromJsonObject((JObject)property.Value);
                        break;

                    case "Folder":
                        this.Folder = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case "ResultType":
                        this.ResultType = StiJsonReportObjectHelper.DeserializeEnum<StiFileType>(property);
                        break;

                    case "ResultDbsType":
                        this.ResultDbsType = StiJsonReportObjectHelper.DeserializeEnum<StiDashboardExportFormat>(property);
                        break;

                    case "ExportFormat":
                        this.ExportFormat = StiJsonReportObjectHelper.DeserializeEnum<StiExportFormat>(property);
                        break;

                    case "ExportSettings":
                        // Uses the ExportFormat read so far; if ExportSettings came before
                        // ExportFormat in the JSON, the loader would be given the default format
                        // instead. Saving writes ExportFormat first, which keeps the needed order.
                        this.ExportSettings = StiExportSettingsHelper.LoadExportSettings(this.ExportFormat, StiJsonReportObjectHelper.DeserializeString(property));
                        break;

                    case "DbsExportSettings":
                        // Likewise depends on ResultDbsType having been read earlier, which saving
                        // ensures by writing ResultDbsType first.
                        this.DbsExportSettings = StiExportSettingsHelper.LoadDbsExportSettings(this.ResultDbsType, StiJsonReportObjectHelper.DeserializeString(property));
                        break;

                    case "ResultName":
                        this.ResultName = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case "OverwriteIfExists":
                        this.OverwriteIfExists = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;
                }
            }
        }
        #endregion
    }
}
