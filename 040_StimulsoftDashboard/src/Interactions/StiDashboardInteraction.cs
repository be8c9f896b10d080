using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Dashboard.Interactions.Design;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Interactions
{
    /// <summary>
    /// The interaction of a dashboard element: what a hover shows (a tooltip or a hyperlink) and what a
    /// click does (opens a hyperlink, applies a filter, drills down or shows another dashboard page with
    /// its drill-down parameters). Each element type has its own kind (Ident) and offers some of these
    /// actions (AvailableOnHover, AvailableOnClick, AvailableOnDataManipulation).
    /// </summary>
    [TypeConverter(typeof(StiDashboardInteractionConverter))]
    public abstract class StiDashboardInteraction : IStiDashboardInteraction
    {
        #region ICloneable
        public virtual object Clone()
        {
            var interaction = (StiDashboardInteraction)MemberwiseClone();
            interaction.DrillDownParameters = DrillDownParameters?.Select(p => p.Clone() as StiDashboardDrillDownParameter).ToList();
            return interaction;
        }
        #endregion

        #region IStiJsonReportObject
        public virtual JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = new JObject();

            jObject.AddPropertyIdent("Ident", GetType().Name);
            jObject.AddPropertyEnum(nameof(OnHover), OnHover, DefaultOnHover);
            jObject.AddPropertyEnum(nameof(OnClick), OnClick, DefaultOnClick);
            jObject.AddPropertyEnum(nameof(HyperlinkDestination), HyperlinkDestination, StiInteractionOpenHyperlinkDestination.Local);
            jObject.AddPropertyStringNullOrEmpty(nameof(ToolTip), ToolTip);
            jObject.AddPropertyStringNullOrEmpty(nameof(Hyperlink), Hyperlink);
            jObject.AddPropertyStringNullOrEmpty(nameof(DrillDownPageKey), DrillDownPageKey);
            jObject.AddPropertyJObject(nameof(DrillDownParameters), StiJsonReportObjectHelper.Serialize.JObjectCollection(DrillDownParameters, mode));

            return jObject;
        }

        public virtual void LoadFromJsonObject(JObject jObject)
        {
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(OnHover):
                        OnHover = property.DeserializeEnum<StiInteractionOnHover>();
                        break;

                    case nameof(OnClick):
                        OnClick = property.DeserializeEnum<StiInteractionOnClick>();
                        break;

                    case nameof(HyperlinkDestination):
                        HyperlinkDestination = property.DeserializeEnum<StiInteractionOpenHyperlinkDestination>();
                        break;

                    case nameof(ToolTip):
                        ToolTip = property.DeserializeString();
                        break;

                    case nameof(Hyperlink):
                        Hyperlink = property.DeserializeString();
                        break;

                    case nameof(DrillDownPageKey):
                        DrillDownPageKey = property.DeserializeString();
                        break;

                    case nameof(DrillDownParameters):
                        DrillDownParameters = ((JObject)property.Value).Properties()
                            .Select(p =>
                            {
                                var parameter = new StiDashboardDrillDownParameter();
                                parameter.LoadFromJsonObject((JObject)p.Value);
                                return parameter;
                            }).ToList();
                        break;
                }
            }
        }
        #endregion

        #region IStiDashboardInteraction
        public List<IStiDashboardDrillDownParameter> GetDrillDownParameters()
        {
            return DrillDownParameters?.Cast<IStiDashboardDrillDownParameter>().ToList() ?? new List<IStiDashboardDrillDownParameter>();
        }

        public void SetDrillDownParameters(ArrayList drillDownParameters)
        {
            DrillDownParameters = drillDownParameters?.OfType<StiDashboardDrillDownParameter>().ToList() ?? new List<StiDashboardDrillDownParameter>();
        }
        #endregion

        #region Methods
        protected virtual bool ShouldSerializeOnHover()
        {
            return OnHover != DefaultOnHover;
        }

        protected virtual bool ShouldSerializeOnClick()
        {
            return OnClick != DefaultOnClick;
        }
        #endregion

        #region Properties
        public abstract StiInteractionIdent Ident { get; }

        internal virtual StiAvailableInteractionOnHover AvailableOnHover => StiAvailableInteractionOnHover.ShowToolTip | StiAvailableInteractionOnHover.ShowHyperlink;

        internal virtual StiAvailableInteractionOnClick AvailableOnClick => StiAvailableInteractionOnClick.ShowDashboard | StiAvailableInteractionOnClick.OpenHyperlink;

        internal virtual StiAvailableInteractionOnDataManipulation AvailableOnDataManipulation => StiAvailableInteractionOnDataManipulation.None;

        /// <summary>
        /// The hover action of a new interaction.
        /// </summary>
        protected virtual StiInteractionOnHover DefaultOnHover => StiInteractionOnHover.ShowToolTip;

        /// <summary>
        /// The click action of a new interaction.
        /// </summary>
        protected virtual StiInteractionOnClick DefaultOnClick => StiInteractionOnClick.None;

        [Browsable(false)]
        public virtual bool IsDefault =>
            !ShouldSerializeOnHover() &&
            !ShouldSerializeOnClick() &&
            HyperlinkDestination == StiInteractionOpenHyperlinkDestination.Local &&
            string.IsNullOrEmpty(ToolTip) &&
            string.IsNullOrEmpty(Hyperlink) &&
            string.IsNullOrEmpty(DrillDownPageKey) &&
            (DrillDownParameters == null || DrillDownParameters.Count == 0);

        [StiSerializable]
        public virtual StiInteractionOnHover OnHover { get; set; }

        [StiSerializable]
        [TypeConverter(typeof(StiEnumConverter))]
        public virtual StiInteractionOnClick OnClick { get; set; }

        [StiSerializable]
        [DefaultValue(StiInteractionOpenHyperlinkDestination.Local)]
        public StiInteractionOpenHyperlinkDestination HyperlinkDestination { get; set; } = StiInteractionOpenHyperlinkDestination.Local;

        [StiSerializable]
        [DefaultValue(null)]
        public string ToolTip { get; set; }

        [StiSerializable]
        [DefaultValue(null)]
        public string Hyperlink { get; set; }

        [StiSerializable]
        [DefaultValue(null)]
        public string DrillDownPageKey { get; set; }

        [StiSerializable(StiSerializationVisibility.List)]
        public List<StiDashboardDrillDownParameter> DrillDownParameters { get; set; } = new List<StiDashboardDrillDownParameter>();
        #endregion

        protected StiDashboardInteraction()
        {
            OnHover = DefaultOnHover;
            OnClick = DefaultOnClick;
        }

        protected StiDashboardInteraction(StiInteractionOnHover onHover, StiInteractionOnClick onClick, StiInteractionOpenHyperlinkDestination hyperlinkDestination,
            string toolTip, string hyperlink, string drillDownPageKey, List<StiDashboardDrillDownParameter> drillDownParameters)
        {
            this.OnHover = onHover;
            this.OnClick = onClick;
            this.HyperlinkDestination = hyperlinkDestination;
            this.ToolTip = toolTip;
            this.Hyperlink = hyperlink;
            this.DrillDownPageKey = drillDownPageKey;
            this.DrillDownParameters = drillDownParameters ?? new List<StiDashboardDrillDownParameter>();
        }
    }
}
