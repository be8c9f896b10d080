/*
 * Wraps an XPS export settings object, exposing its page range, image quality and resolution, and
 * the RTF-as-image flag as properties that write straight through, and gives that same object to
 * the export through GetSettings. The constructors replace null settings with a new instance.
 */
using Newtonsoft.Json;
using System.ComponentModel;
using Stimulsoft.Report;
using Newtonsoft.Json.Converters;
using Stimulsoft.Report.Export;

namespace Stimulsoft.Server.Objects
{
    public class StiXpsExportSet : StiExportSet
    {
        private StiXpsExportSettings settings;

        public override StiExportSetIdent Ident
        {
            get
            {
                return StiExportSetIdent.Xps;
            }
        }

        public virtual StiPagesRange PageRange
        {
            get
            {
                return this.settings.PageRange;
            }
            set
            {
                this.settings.PageRange = value;
            }
        }

        /// <summary>
        /// Quality and resolution pass through with no range check; the attributes only declare
        /// defaults.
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
        /// False by default per the attribute, so a serializer that skips defaults leaves it out.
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

        public override StiExportSettings GetSettings()
        {
            return this.settings;
        }

        public StiXpsExportSet()
            : this(new StiXpsExportSettings())
        {
        }

        /// <summary>
        /// A given object is stored as is, so later changes through either reference affect the
        /// export.
        /// </summary>
        public StiXpsExportSet(StiXpsExportSettings settings)
        {
            if (settings == null)
                settings = new StiXpsExportSettings();

            this.settings = settings;
        }
    }
}
