/*
 * Exposes only page range, image quality and image resolution for OpenDocument Calc export, each
 * forwarding to one wrapped StiOdsExportSettings instance that GetSettings returns. Every other
 * option of that settings object keeps whatever value it already has.
 */
using System.ComponentModel;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;
using Stimulsoft.Report.Export;

namespace Stimulsoft.Server.Objects
{
    public class StiOpenDocumentCalcExportSet : StiExportSet
    {
        private StiOdsExportSettings settings;
        public override StiExportSetIdent Ident => StiExportSetIdent.OpenDocumentCalc;

        public virtual Report.Export.StiPagesRange PageRange
        {
            get => settings.PageRange;
            set => settings.PageRange = value;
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

        public override StiExportSettings GetSettings() => this.settings;

        public StiOpenDocumentCalcExportSet() : this(new StiOdsExportSettings()) { }

        /// <summary>
        /// A null argument is replaced with new default settings, so the wrapped object is never
        /// null. A given object is stored itself and shared with the caller.
        /// </summary>
        public StiOpenDocumentCalcExportSet(StiOdsExportSettings settings)
        {
            if (settings == null)
                settings = new StiOdsExportSettings();

            this.settings = settings;
        }
    }
}
