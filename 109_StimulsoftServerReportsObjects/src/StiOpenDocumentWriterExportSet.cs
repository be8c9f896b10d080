/*
 * Exposes the ODT export options as plain properties for serialization. Each property reads and
 * writes the wrapped settings object directly, so the set holds no values of its own. GetSettings
 * hands back that same object with every change already applied. Constructing with null, or with
 * no argument, starts from a new settings object with its own defaults.
 */
using Stimulsoft.Report;
using Stimulsoft.Report.Export;
using System.ComponentModel;

namespace Stimulsoft.Server.Reports.Objects
{
    public class StiOpenDocumentWriterExportSet : StiExportSet
    {
        #region Properties
        public override StiExportSetIdent Ident => StiExportSetIdent.OpenDocumentWriter;
        /// <summary>
        /// The page range is reached through the StiPageRangeExportSettings type of the same
        /// settings object, so it reads and writes the same instance as the other properties.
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
        /// DefaultValue only tells serializers and designers what the default is. The actual
        /// starting value is whatever the settings object holds, so the attribute and the settings
        /// defaults need to agree.
        /// </summary>
        [DefaultValue(false)]
        public bool UsePageHeadersAndFooters
        {
            get
            {
                return this.settings.UsePageHeadersAndFooters;
            }
            set
            {
                this.settings.UsePageHeadersAndFooters = value;
            }
        }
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
        [DefaultValue(true)]
        public bool RemoveEmptySpaceAtBottom
        {
            get
            {
                return this.settings.RemoveEmptySpaceAtBottom;
            }
            set
            {
                this.settings.RemoveEmptySpaceAtBottom = value;
            }
        }
        #endregion

        #region OverrideMethods
        /// <summary>
        /// Returns the wrapped instance itself, so later property changes on this set remain
        /// visible through the returned object.
        /// </summary>
        public override StiExportSettings GetSettings()
        {
            return this.settings;
        }
        #endregion

        #region Fields
        private StiOdtExportSettings settings;
        #endregion

        #region Constructors
        public StiOpenDocumentWriterExportSet()
            : this(new StiOdtExportSettings())
        {
        }
        public StiOpenDocumentWriterExportSet(StiOdtExportSettings settings)
        {
            // A null argument is replaced, so the private field, which is assigned only here, is
            // never null when a property is read.
            if (settings == null) settings = new StiOdtExportSettings();
            this.settings = settings;
        }
        #endregion
    }
}
