/*
 * Exposes image export options as properties that forward to one wrapped StiImageExportSettings
 * instance, set in the constructor and returned by GetSettings. Unlike in the HTML set,
 * ImageFormat here passes the StiImageFormat enum straight through without conversion, and
 * ImageResolution is an int rather than a float.
 */
using System.ComponentModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Stimulsoft.Report.Export;

namespace Stimulsoft.Server.Objects
{
    public class StiImageExportSet : StiExportSet
    {
        /// <summary>
        /// Never null after construction, because the constructor replaces a null argument with new
        /// default settings.
        /// </summary>
        private StiImageExportSettings settings;
        public override StiExportSetIdent Ident => StiExportSetIdent.Image;

        public virtual Report.Export.StiPagesRange PageRange
        {
            get => settings.PageRange;
            set => settings.PageRange = value;
        }

        /// <summary>
        /// StringEnumConverter makes the type travel in JSON by enum name rather than by number.
        /// DefaultValue does not set the starting type, which comes from the settings object.
        /// </summary>
        [DefaultValue(StiImageType.Jpeg)]
        [JsonConverter(typeof(StringEnumConverter))]
        public virtual StiImageType ImageType
        {
            get => settings.ImageType;
            set => settings.ImageType = value;
        }

        [DefaultValue(1d)]
        public double ImageZoom
        {
            get => settings.ImageZoom;
            set => settings.ImageZoom = value;
        }

        [DefaultValue(100)]
        public int ImageResolution
        {
            get => settings.ImageResolution;
            set => settings.ImageResolution = value;
        }

        [DefaultValue(false)]
        public bool CutEdges
        {
            get => settings.CutEdges;
            set => settings.CutEdges = value;
        }

        [DefaultValue(StiImageFormat.Color)]
        [JsonConverter(typeof(StringEnumConverter))]
        public StiImageFormat ImageFormat
        {
            get => settings.ImageFormat;
            set => settings.ImageFormat = value;
        }

        /// <summary>
        /// MultipleFiles and ImageType are virtual, so a subclass can change how they are read or
        /// written while the other properties still go straight to the settings.
        /// </summary>
        [DefaultValue(false)]
        public virtual bool MultipleFiles
        {
            get => settings.MultipleFiles;
            set => settings.MultipleFiles = value;
        }

        /// <summary>
        /// Gets or sets a dithering algorithm for a monochrome image creation.
        /// </summary>
        [DefaultValue(StiMonochromeDitheringType.FloydSteinberg)]
        [JsonConverter(typeof(StringEnumConverter))]
        public StiMonochromeDitheringType DitheringType
        {
            get => settings.DitheringType;
            set => settings.DitheringType = value;
        }

        /// <summary>
        /// Gets or sets CompressionScheme for StiImages saving.
        /// </summary>
        [DefaultValue(StiTiffCompressionScheme.Default)]
        [JsonConverter(typeof(StringEnumConverter))]
        public StiTiffCompressionScheme TiffCompressionScheme
        {
            get => settings.TiffCompressionScheme;
            set => settings.TiffCompressionScheme = value;
        }

        public override StiExportSettings GetSettings() => this.settings;

        public StiImageExportSet() : this(new StiImageExportSettings()) { }

        /// <summary>
        /// The argument is stored itself, so options already set on it apply to this set and later
        /// changes are shared with the caller.
        /// </summary>
        public StiImageExportSet(StiImageExportSettings settings)
        {
            if (settings == null)
                settings = new StiImageExportSettings();

            this.settings = settings;
        }
    }
}
