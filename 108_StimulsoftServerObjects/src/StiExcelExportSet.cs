/*
 * Exposes Excel export options as a serializable object whose properties each read and write the
 * matching member of one wrapped StiExcelExportSettings instance, so the set keeps no option
 * values of its own. The constructor fixes that instance, and GetSettings hands the same object to
 * the export code, so property changes made before or after that call land in it. Ident marks the
 * set as Excel, so StiExportSetHelper.Allow accepts it for the Excel file type.
 */
using Stimulsoft.Report.Export;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;
using System.ComponentModel;

namespace Stimulsoft.Server.Objects
{
    public class StiExcelExportSet : StiExportSet
    {
        /// <summary>
        /// Never null after construction, because the constructor substitutes a fresh settings
        /// object for a null argument.
        /// </summary>
        private StiExcelExportSettings settings;
        public override StiExportSetIdent Ident => StiExportSetIdent.Excel;

        public virtual Report.Export.StiPagesRange PageRange
        {
            get => settings.PageRange;
            set => settings.PageRange = value;
        }

        /// <summary>
        /// DefaultValue only describes the expected value for designers and serializers. The actual
        /// starting value comes from the new StiExcelExportSettings, not from this attribute.
        /// </summary>
        [DefaultValue(StiExcelType.ExcelBinary)]
        [JsonConverter(typeof(StringEnumConverter))]
        public virtual StiExcelType ExcelType
        {
            get => settings.ExcelType;
            set => settings.ExcelType = value;
        }

        public bool UseOnePageHeaderAndFooter
        {
            get => settings.UseOnePageHeaderAndFooter;
            set => settings.UseOnePageHeaderAndFooter = value;
        }

        public StiDataExportMode DataExportMode
        {
            get => settings.DataExportMode;
            set => settings.DataExportMode = value;
        }

        public bool ExportPageBreaks
        {
            get => settings.ExportPageBreaks;
            set => settings.ExportPageBreaks = value;
        }

        [DefaultValue(true)]
        public bool ExportObjectFormatting
        {
            get => settings.ExportObjectFormatting;
            set => settings.ExportObjectFormatting = value;
        }

        public bool ExportEachPageToSheet
        {
            get => settings.ExportEachPageToSheet;
            set => settings.ExportEachPageToSheet = value;
        }

        [DefaultValue(0.75f)]
        public float ImageQuality
        {
            get => settings.ImageQuality;
            set => settings.ImageQuality = value;
        }

        [DefaultValue(100f)]
        public float ImageResolution
        {
            get => settings.ImageResolution;
            set => settings.ImageResolution = value;
        }

        [DefaultValue(null)]
        public string CompanyString
        {
            get => settings.CompanyString;
            set => settings.CompanyString = value;
        }

        [DefaultValue(null)]
        public string LastModifiedString
        {
            get => settings.LastModifiedString;
            set => settings.LastModifiedString = value;
        }

        [DefaultValue(StiExcel2007RestrictEditing.No)]
        public StiExcel2007RestrictEditing RestrictEditing
        {
            get => settings.RestrictEditing;
            set => settings.RestrictEditing = value;
        }

        public override StiExportSettings GetSettings() => this.settings;

        public StiExcelExportSet() : this(new StiExcelExportSettings()) { }

        /// <summary>
        /// The passed object is stored itself rather than cloned, so changes made through this set
        /// or through the caller's variable are seen by both.
        /// </summary>
        public StiExcelExportSet(StiExcelExportSettings settings)
        {
            if (settings == null)
                settings = new StiExcelExportSettings();

            this.settings = settings;
        }
    }
}
