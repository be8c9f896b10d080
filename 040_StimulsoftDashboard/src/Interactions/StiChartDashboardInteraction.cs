using System.Collections.Generic;
using System.ComponentModel;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Dashboard.Interactions.Design;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Interactions
{
    /// <summary>
    /// The interaction of a chart element: a tooltip or a hyperlink of a value, a click that filters, drills down or opens a page; the user may drill down and sort its arguments in the viewer.
    /// </summary>
    public class StiChartDashboardInteraction : StiDashboardInteraction, IStiInteractionLayout, IStiAllowUserDrillDownDashboardInteraction, IStiAllowUserSortingDashboardInteraction
    {
        #region Methods
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            jObject.AddPropertyBool(nameof(AllowUserDrillDown), AllowUserDrillDown, true);
            jObject.AddPropertyBool(nameof(AllowUserSorting), AllowUserSorting, true);
            jObject
                .AddPropertyBool(nameof(ShowFullScreenButton), ShowFullScreenButton, true)
                .AddPropertyBool(nameof(ShowSaveButton), ShowSaveButton, true)
                .AddPropertyBool(nameof(ShowViewDataButton), ShowViewDataButton, true)
                .AddPropertyStringNullOrEmpty(nameof(FileName), FileName)
                .AddPropertyStringNullOrEmpty(nameof(HeaderText), HeaderText)
                .AddPropertyStringNullOrEmpty(nameof(FooterText), FooterText);

            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(AllowUserDrillDown):
                        this.AllowUserDrillDown = property.DeserializeBool();
                        break;

                    case nameof(AllowUserSorting):
                        this.AllowUserSorting = property.DeserializeBool();
                        break;

                    case nameof(ShowFullScreenButton):
                        this.ShowFullScreenButton = property.DeserializeBool();
                        break;

                    case nameof(ShowSaveButton):
                        this.ShowSaveButton = property.DeserializeBool();
                        break;

                    case nameof(ShowViewDataButton):
                        this.ShowViewDataButton = property.DeserializeBool();
                        break;

                    case nameof(FileName):
                        this.FileName = property.DeserializeString();
                        break;

                    case nameof(HeaderText):
                        this.HeaderText = property.DeserializeString();
                        break;

                    case nameof(FooterText):
                        this.FooterText = property.DeserializeString();
                        break;
                }
            }
        }
        #endregion

        #region Properties
        public override StiInteractionIdent Ident { get; } = StiInteractionIdent.Chart;

        internal override StiAvailableInteractionOnHover AvailableOnHover => StiAvailableInteractionOnHover.ShowToolTip | StiAvailableInteractionOnHover.ShowHyperlink;

        internal override StiAvailableInteractionOnClick AvailableOnClick => StiAvailableInteractionOnClick.ShowDashboard | StiAvailableInteractionOnClick.OpenHyperlink | StiAvailableInteractionOnClick.ApplyFilter | StiAvailableInteractionOnClick.DrillDown;

        internal override StiAvailableInteractionOnDataManipulation AvailableOnDataManipulation => StiAvailableInteractionOnDataManipulation.AllowSorting | StiAvailableInteractionOnDataManipulation.AllowDrillDown;

        [DefaultValue(true)]
        [StiSerializable]
        public bool AllowUserDrillDown { get; set; } = true;

        [DefaultValue(true)]
        [StiSerializable]
        public bool AllowUserSorting { get; set; } = true;

        [DefaultValue(null)]
        [StiSerializable]
        public string FileName { get; set; }

        [DefaultValue(null)]
        [StiSerializable]
        public string HeaderText { get; set; }

        [DefaultValue(null)]
        [StiSerializable]
        public string FooterText { get; set; }

        [DefaultValue(true)]
        [StiSerializable]
        public bool ShowFullScreenButton { get; set; } = true;

        [DefaultValue(true)]
        [StiSerializable]
        public bool ShowSaveButton { get; set; } = true;

        [DefaultValue(true)]
        [StiSerializable]
        public bool ShowViewDataButton { get; set; } = true;

        /// <summary>
        /// How the viewer shows the buttons of the chart's saved views.
        /// </summary>
        [DefaultValue(StiInteractionViewsState.Default)]
        [Browsable(false)]
        public StiInteractionViewsState ViewsState { get; set; } = StiInteractionViewsState.Default;

        [Browsable(false)]
        public bool IsDefaultLayout =>
            ShowFullScreenButton &&
            ShowSaveButton &&
            ShowViewDataButton &&
            FileName == null &&
            HeaderText == null &&
            FooterText == null;
        [Browsable(false)]
        public override bool IsDefault =>
            AllowUserDrillDown == true &&
            AllowUserSorting == true &&
            IsDefaultLayout &&
            base.IsDefault;
        #endregion

        public StiChartDashboardInteraction()
        {
        }

        public StiChartDashboardInteraction(StiInteractionOnHover onHover, StiInteractionOnClick onClick, StiInteractionOpenHyperlinkDestination hyperlinkDestination, string toolTip, string hyperlink, string drillDownPageKey, List<StiDashboardDrillDownParameter> drillDownParameters, bool allowUserDrillDown, bool allowUserSorting, string fileName, string headerText, string footerText, bool showFullScreenButton, bool showSaveButton, bool showViewDataButton)
            : base(onHover, onClick, hyperlinkDestination, toolTip, hyperlink, drillDownPageKey, drillDownParameters)
        {
            this.AllowUserDrillDown = allowUserDrillDown;
            this.AllowUserSorting = allowUserSorting;
            this.FileName = fileName;
            this.HeaderText = headerText;
            this.FooterText = footerText;
            this.ShowFullScreenButton = showFullScreenButton;
            this.ShowSaveButton = showSaveButton;
            this.ShowViewDataButton = showViewDataButton;
        }

        public StiChartDashboardInteraction(StiInteractionOnHover onHover, StiInteractionOnClick onClick, StiInteractionOpenHyperlinkDestination hyperlinkDestination, string toolTip, string hyperlink, string drillDownPageKey, List<StiDashboardDrillDownParameter> drillDownParameters)
            : base(onHover, onClick, hyperlinkDestination, toolTip, hyperlink, drillDownPageKey, drillDownParameters)
        {
        }
    }
}
