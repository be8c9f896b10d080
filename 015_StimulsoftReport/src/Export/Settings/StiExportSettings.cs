#region Using directives
using System.ComponentModel;
#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// The options of an export; each format has its own class.
    /// </summary>
    public abstract class StiExportSettings
    {
        #region Properties
        /// <summary>
        /// Gets the format that the settings belong to.
        /// </summary>
        [Browsable(false)]
        public virtual StiExportFormat Ident => GetExportFormat();

        /// <summary>
        /// Gets or sets whether the exported file is opened after the export.
        /// </summary>
        [DefaultValue(false)]
        public bool OpenAfterExport { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the format that the settings belong to.
        /// </summary>
        public abstract StiExportFormat GetExportFormat();
        #endregion
    }
}
