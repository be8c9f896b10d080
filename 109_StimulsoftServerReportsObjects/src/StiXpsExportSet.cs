/*
 * Exposes the XPS export options (page range, image quality and resolution, and rich text as
 * image) as serializable properties. Each one forwards to a single wrapped settings object, which
 * GetSettings returns. A null or missing constructor argument is replaced by a new settings object
 * with its own defaults.
 */
using Stimulsoft.Report;
using Stimulsoft.Report.Export;
using System.ComponentModel;

namespace Stimulsoft.Server.Reports.Objects
{
    public class StiXpsExportSet : StiExportSet
    {
        #region Properties
        public override StiExportSetIdent Ident => StiExportSetIdent.Xps;
        /// <summary>
        /// Uses the StiPageRangeExportSettings type of the wrapped object, so the range lives on
        /// the same instance.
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
        /// object holds the real starting values.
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
        /// <summary>
        /// Declared default false; the flag is forwarded unchanged.
        /// </summary>
        [DefaultValue(false)]
        public bool ExportRtfTextAsImage
        {
            get
            {
                return this.settings.ExportRtfTextAsImage;
            }
            set
            {
                this.settings.ExportRtfTextAsImage = value;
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
        private StiXpsExportSettings settings;
        #endregion

        #region Constructors
        public StiXpsExportSet()
            : this(new StiXpsExportSettings())
        {
        }
        public StiXpsExportSet(StiXpsExportSettings settings)
        {
            // A null argument is replaced, so every property accessor finds a settings object.
            if (settings == null) settings = new StiXpsExportSettings();
            this.settings = settings;
        }
        #endregion
    }
}
