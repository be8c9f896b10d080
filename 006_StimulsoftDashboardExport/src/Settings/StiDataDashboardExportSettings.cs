/*
 * Settings for exporting dashboard data instead of a rendered layout. Format is fixed to Data,
 * which StiExportFormatHelper maps to StiExportFormat.Data. DataType picks the output type and is
 * Csv unless a caller sets it or uses the constructor that takes a type.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dashboard.Export;
using Stimulsoft.Report.Export;
using System.Drawing.Design;
using System.ComponentModel;

namespace Stimulsoft.Dashboard.Export.Settings
{
    /// <summary>
    /// Defines settings for exported dashboard.
    /// </summary>
    public class StiDataDashboardExportSettings : StiDashboardExportSettings, IStiDataDashboardExportSettings
    {
        #region Properties

        /// <summary>
        /// Export format.
        /// </summary>
        [Browsable(false)]
        public override StiDashboardExportFormat Format => StiDashboardExportFormat.Data;

        /// <summary>
        /// The initializer and DefaultValue both give Csv; if either changes alone, a property grid
        /// would treat the real starting value as modified.
        /// </summary>
        [StiCategory("Common")]
        [Description("Specifies the type of the data.")]
        [DisplayName("Data Type")]
        [DefaultValue(StiDataType.Csv)]
        [TypeConverter(typeof(StiEnumConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiEnumEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        public StiDataType DataType { get; set; } = StiDataType.Csv;
        #endregion

        #region ctor
        public StiDataDashboardExportSettings()
        {
        }

        /// <summary>
        /// Chains to the parameterless constructor first and then replaces the Csv default with the
        /// given type.
        /// </summary>
        public StiDataDashboardExportSettings(StiDataType dataType) : this()
        {
            this.DataType = dataType;
        }
        #endregion

        #region IStiDashboardExportSettings
        /// <summary>
        /// The class re-implements the interface member and again forwards to the inherited
        /// OpenAfterExport.
        /// </summary>
        bool IStiDashboardExportSettings.OpenAfterExport
        {
            get { return OpenAfterExport; }
            set { OpenAfterExport = value; }
        }
        #endregion
    }
}
