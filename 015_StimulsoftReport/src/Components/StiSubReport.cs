using Stimulsoft.Base;
using Newtonsoft.Json.Linq;
using System.ComponentModel;
using System.Linq;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.UndoRedo;
using Stimulsoft.Report.Components.Design;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Describes the sub-report: a container which shows the content of another page of the report or of an external report.
    /// </summary>
    [StiDesigner("Stimulsoft.Report.Components.Design.StiSubReportDesigner, Stimulsoft.Report.Design")]
    [StiWpfDesigner("Stimulsoft.Report.WpfDesign.StiWpfSubReportDesigner, Stimulsoft.Report.WpfDesign")]
    [Stimulsoft.Report.Painters.StiWpfPainter("Stimulsoft.Report.Painters.StiSubReportWpfPainter, Stimulsoft.Report.Wpf")]
    public class StiSubReport : StiContainer
    {
        #region ICloneable
        public override object Clone(bool cloneProperties, bool cloneComponents)
        {
            var subReport = (StiSubReport)base.Clone(cloneProperties, cloneComponents);
            subReport.parameters = this.parameters?.Clone() as StiParametersCollection;
            return subReport;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the guid of the page which the sub-report shows.
        /// </summary>
        [StiSerializable]
        [DefaultValue(null)]
        [Browsable(false)]
        public virtual string SubReportPageGuid { get; set; }

        /// <summary>
        /// Gets or sets the page which the sub-report shows.
        /// </summary>
        [Browsable(false)]
        public virtual StiPage SubReportPage
        {
            get
            {
                if (string.IsNullOrEmpty(SubReportPageGuid) || Report == null)
                    return null;

                foreach (StiPage page in Report.Pages)
                {
                    if (page.Guid == SubReportPageGuid)
                        return page;
                }
                return null;
            }
            set
            {
                if (value != null && value.Guid == null)
                    value.NewGuid();

                SubReportPageGuid = value?.Guid;
            }
        }

        /// <summary>
        /// Gets or sets the URL of the external report which the sub-report shows.
        /// </summary>
        [StiSerializable]
        [DefaultValue(null)]
        [Description("Gets or sets a URL to the external report.")]
        public virtual string SubReportUrl { get; set; }

        /// <summary>
        /// Gets or sets a value which indicates that the sub-report shows an external report (given by an event or by SubReportUrl).
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [Description("Gets or sets value which indicates that the external report is used.")]
        public virtual bool UseExternalReport { get; set; }

        /// <summary>
        /// Gets or sets a value which indicates that the content of the sub-report is kept together on one page.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [Description("Gets or sets value which indicates that the sub-report is kept together.")]
        public virtual bool KeepSubReportTogether { get; set; }

        private StiParametersCollection parameters;
        /// <summary>
        /// Gets or sets the parameters of the sub-report: names with the expressions of their values.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        [Description("Gets or sets the parameters of the sub-report.")]
        public virtual StiParametersCollection Parameters
        {
            get
            {
                return parameters ?? (parameters = new StiParametersCollection());
            }
            set
            {
                parameters = value;
            }
        }
        #endregion

        #region Methods.Static
        /// <summary>
        /// Returns the sub-report of the report of the page which shows the page, or null when no sub-report shows it.
        /// </summary>
        public static StiSubReport GetSubReportForPage(StiPage page)
        {
            if (page?.Report == null || string.IsNullOrEmpty(page.Guid))
                return null;

            return page.Report.GetComponents().ToList()
                .OfType<StiSubReport>()
                .FirstOrDefault(subReport => subReport.SubReportPageGuid == page.Guid);
        }
        #endregion

        #region StiComponent override
        public override StiComponentId ComponentId => StiComponentId.StiSubReport;

        public override string LocalizedName => StiLocalization.Get("Components", "StiSubReport");

        public override StiComponent CreateNew()
        {
            return new StiSubReport();
        }
        #endregion

        #region Json
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            jObject.AddPropertyStringNullOrEmpty(nameof(SubReportPageGuid), SubReportPageGuid);
            jObject.AddPropertyStringNullOrEmpty(nameof(SubReportUrl), SubReportUrl);
            jObject.AddPropertyBool(nameof(UseExternalReport), UseExternalReport);
            jObject.AddPropertyBool(nameof(KeepSubReportTogether), KeepSubReportTogether);

            if (parameters != null && parameters.Count > 0)
                jObject.AddPropertyJObject(nameof(Parameters), parameters.SaveToJsonObject(mode));

            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(SubReportPageGuid):
                        this.SubReportPageGuid = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case nameof(SubReportUrl):
                        this.SubReportUrl = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case nameof(UseExternalReport):
                        this.UseExternalReport = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;

                    case nameof(KeepSubReportTogether):
                        this.KeepSubReportTogether = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;

                    case nameof(Parameters):
                        this.Parameters.LoadFromJsonObject((JObject)property.Value);
                        break;
                }
            }
        }
        #endregion

        #region UndoRedo
        /// <summary>
        /// Restores the state of the component from an undo/redo record.
        /// </summary>
        public void SetUndoRedoState(StiUndoRedoSubReportInfo info)
        {
            base.SetUndoRedoState(info);

            this.UseExternalReport = info.UseExternalReport;
            this.KeepSubReportTogether = info.KeepSubReportTogether;
            this.SubReportPageGuid = info.SubReportPageGuid;
        }
        #endregion

        #region this
        public StiSubReport() : this(RectangleD.Empty)
        {
        }

        public StiSubReport(RectangleD rect) : base(rect)
        {
        }
        #endregion
    }
}
