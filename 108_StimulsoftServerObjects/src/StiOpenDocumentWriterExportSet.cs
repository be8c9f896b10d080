/*
 * Exposes OpenDocument Writer export options as properties that forward to one wrapped
 * StiOdtExportSettings instance, which the constructor fixes and GetSettings returns to the export
 * code. Ident marks the set so that StiExportSetHelper.Allow accepts it only for the
 * OpenDocumentWriter file type.
 */
using System.ComponentModel;
using Stimulsoft.Report.Export;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;

namespace Stimulsoft.Server.Objects
{
    public class StiOpenDocumentWriterExportSet : StiExportSet
    {
        private StiOdtExportSettings settings;
        public override StiExportSetIdent Ident => StiExportSetIdent.OpenDocumentWriter;

        public virtual Report.Export.StiPagesRange PageRange
        {
            get => settings.PageRange;
            set => settings.PageRange = value;
        }

        [DefaultValue(false)]
        public bool UsePageHeadersAndFooters
        {
            get => settings.UsePageHeadersAndFooters;
            set => settings.UsePageHeadersAndFooters = value;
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

        /// <summary>
        /// Carries a true default, unlike the HTML set, where the same option has no DefaultValue.
        /// The attribute only describes the value, and the starting value still comes from the
        /// settings object.
        /// </summary>
        [DefaultValue(true)]
        public bool RemoveEmptySpaceAtBottom
        {
            get => settings.RemoveEmptySpaceAtBottom;
            set => settings.RemoveEmptySpaceAtBottom = value;
        }

        public override StiExportSettings GetSettings() => this.settings;

        public StiOpenDocumentWriterExportSet() : this(new StiOdtExportSettings()) { }

        public StiOpenDocumentWriterExportSet(StiOdtExportSettings settings)
        {
            if (settings == null)
                settings = new StiOdtExportSettings();

            this.settings = settings;
        }
    }
}
