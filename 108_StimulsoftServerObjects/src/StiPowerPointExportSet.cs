/*
 * Wraps one PowerPoint export settings object and exposes its page range and image options as
 * properties that write straight through to it; GetSettings returns that same object to the
 * export. The constructors replace a null argument with new settings.
 */
using Newtonsoft.Json;
using System.ComponentModel;
using Stimulsoft.Report;
using Newtonsoft.Json.Converters;
using Stimulsoft.Report.Export;

namespace Stimulsoft.Server.Objects
{
    public class StiPowerPointExportSet : StiExportSet
    {
        private StiPowerPointExportSettings settings;

        public override StiExportSetIdent Ident
        {
            get
            {
                return StiExportSetIdent.PowerPoint;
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
        /// ImageQuality and ImageResolution have no range check; the attribute values only declare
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

        public override StiExportSettings GetSettings()
        {
            return this.settings;
        }

        public StiPowerPointExportSet()
            : this(new StiPowerPointExportSettings())
        {
        }

        /// <summary>
        /// A given object is stored as is, so later changes through either reference show up in
        /// both.
        /// </summary>
        public StiPowerPointExportSet(StiPowerPointExportSettings settings)
        {
            if (settings == null)
                settings = new StiPowerPointExportSettings();

            this.settings = settings;
        }
    }
}
