/*
 * Exposes the PowerPoint export options (page range, image quality and image resolution) as
 * serializable properties. Each one forwards to a single wrapped settings object, and GetSettings
 * returns that same object. A null or missing constructor argument is replaced by a new settings
 * object with its own defaults.
 */
using Stimulsoft.Report;
using Stimulsoft.Report.Export;
using System.ComponentModel;

namespace Stimulsoft.Server.Reports.Objects
{
    public class StiPowerPointExportSet : StiExportSet
    {
        #region Properties
        public override StiExportSetIdent Ident => StiExportSetIdent.PowerPoint;
        /// <summary>
        /// Uses the StiPageRangeExportSettings type of the wrapped object, so the range is stored
        /// on the same instance the export receives.
        /// </summary>
        public virtual StiPagesRange PageRange
        {
            get
            {
                return ((StiPageRangeExportSettings)this.settings).PageRange;
            }
            set
            {
                ((StiPageRangeExportSettings)this.settings).PageRange = value;
            }
        }
        /// <summary>
        /// The declared defaults 0.75 and 100 only inform serializers and designers; the settings
        /// object supplies the real starting values.
        /// </summary>
        [DefaultValue(0.75f)]
        public float ImageQuality
        {
            get
            {
                return this.settings.ImageQuality;
            }
            set
            {
                this.settings.ImageQuality = value;
            }
        }
        [DefaultValue(100f)]
        public float ImageResolution
        {
            get
            {
                return this.settings.ImageResolution;
            }
            set
            {
                this.settings.ImageResolution = value;
            }
        }
        #endregion

        #region OverrideMethods
        public override StiExportSettings GetSettings()
        {
            return this.settings;
        }
        #endregion

        #region Fields
        private StiPpt2007ExportSettings settings;
        #endregion

        #region Constructors
        public StiPowerPointExportSet()
            : this(new StiPpt2007ExportSettings())
        {
        }
        public StiPowerPointExportSet(StiPpt2007ExportSettings settings)
        {
            // A null argument is replaced, so the accessors never dereference a null field.
            if (settings == null) settings = new StiPpt2007ExportSettings();
            this.settings = settings;
        }
        #endregion
    }
}
