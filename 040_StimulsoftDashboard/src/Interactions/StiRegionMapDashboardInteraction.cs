/*
 * Holds the interaction settings of a region map widget: full-screen, save and view-data button
 * visibility, the export file name, and header and footer text. These sit on top of the click,
 * hover, hyperlink and drill-down settings of StiDashboardInteraction. The JSON save and load
 * methods add these six settings to the base object under their nameof keys and must list the same
 * names. IsDefault is true only when both the layout settings and the base settings are at their
 * initial values.
 */
using Color = System.Drawing.Color;
using ColorConverter = System.Drawing.ColorConverter;
using Stimulsoft.Base;
using Stimulsoft.Data.Engine;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using System.ComponentModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Data;
using System.Collections.Generic;
using Stimulsoft.Dashboard.Interactions.Design;
using JsonSerializer = Newtonsoft.Json.JsonSerializer;

namespace Stimulsoft.Dashboard.Interactions
{
	/// <summary>
	/// Represents the interaction of the widget of the StiRegionMapWidget.
	/// </summary>
    [TypeConverter(typeof(StiRegionMapDashboardInteractionConverter))]
    public class StiRegionMapDashboardInteraction : StiDashboardInteraction, IStiInteractionLayout
    {
		#region Methods
		/// <summary>
		/// Base properties are written first. Each of the three AddPropertyBool calls passes true
		/// as its last argument, which is the value the button properties start with.
		/// </summary>
		public override JObject SaveToJsonObject(StiJsonSaveMode mode)
		{
            var jObject = base.SaveToJsonObject(mode);

            jObject
                .AddPropertyBool(nameof(ShowFullScreenButton), ShowFullScreenButton, true)
                .AddPropertyBool(nameof(ShowSaveButton), ShowSaveButton, true)
                .AddPropertyBool(nameof(ShowViewDataButton), ShowViewDataButton, true)
                .AddPropertyStringNullOrEmpty(nameof(FileName), FileName)
                .AddPropertyStringNullOrEmpty(nameof(HeaderText), HeaderText)
                .AddPropertyStringNullOrEmpty(nameof(FooterText), FooterText);

            return jObject;
		}

		/// <summary>
		/// JSON properties are matched by name after the base has read its own, and names not
		/// listed are ignored. Absent ones leave the current values, so buttons stay shown and
		/// texts stay null unless the JSON says otherwise.
		/// </summary>
		public override void LoadFromJsonObject(JObject jObject)
		{
			base.LoadFromJsonObject(jObject);

            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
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
        /// <summary>
        /// Flags value: besides hyperlink and drill-down, a click on a region map may also show a
        /// dashboard, which the progress and shape interactions do not offer.
        /// </summary>
        internal override StiAvailableInteractionOnClick AvailableOnClick => StiAvailableInteractionOnClick.OpenHyperlink | StiAvailableInteractionOnClick.DrillDown | StiAvailableInteractionOnClick.ShowDashboard;
        
        /// <summary>
        /// Gets or sets the file name for export.
        /// </summary>
        [DefaultValue(null)]
        [StiSerializable]
        public string FileName { get; set; }

        /// <summary>
        /// Gets or sets header text.
        /// </summary>
        [DefaultValue(null)]
        [StiSerializable]
        public string HeaderText { get; set; }

        /// <summary>
        /// Gets or sets footer text.
        /// </summary>
        [DefaultValue(null)]
        [StiSerializable]
        public string FooterText { get; set; }

        /// <summary>
        /// Requires the texts to be null, not merely empty; for example, a HeaderText of "" makes
        /// the layout count as changed.
        /// </summary>
        public bool IsDefaultLayout =>
            ShowFullScreenButton &&
            ShowSaveButton &&
            ShowViewDataButton &&
            FileName == null &&
            HeaderText == null &&
            FooterText == null;

        /// <summary>
        /// Fails when DrillDownParameters is null as well as when it holds items. Hyperlink,
        /// DrillDownPageKey and ToolTip pass when either null or empty.
        /// </summary>
        [Browsable(false)]
        public override bool IsDefault =>
            this.IsDefaultLayout &&
            !this.ShouldSerializeOnHover() &&
            !this.ShouldSerializeOnClick() &&
            this.HyperlinkDestination == StiInteractionOpenHyperlinkDestination.Local &&
            string.IsNullOrEmpty(this.Hyperlink) && 
            string.IsNullOrEmpty(this.DrillDownPageKey) &&
            this.DrillDownParameters != null && this.DrillDownParameters.Count == 0 &&
            string.IsNullOrEmpty(this.ToolTip);

        public override StiInteractionIdent Ident { get; } = StiInteractionIdent.Map;

        /// <summary>
        /// Gets or sets a value indicating whether the button of displaying a widget in full screen mode should be visible in the widget.
        /// </summary>
        [DefaultValue(true)]
        [StiSerializable]
        public bool ShowFullScreenButton { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether the button of displaying the underlying data should be visible in the widget.
        /// </summary>
        [DefaultValue(true)]
        [StiSerializable]
        public bool ShowViewDataButton { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether the button of saving a widget should be visible in the widget.
        /// </summary>
        [DefaultValue(true)]
        [StiSerializable]
        public bool ShowSaveButton { get; set; } = true;
        #endregion

        #region Constructor
        public StiRegionMapDashboardInteraction()
        {
        }
        
        /// <summary>
        /// Leaves every layout setting at its initial value: buttons shown and texts null.
        /// </summary>
        public StiRegionMapDashboardInteraction(StiInteractionOnHover onHover, StiInteractionOnClick onClick, StiInteractionOpenHyperlinkDestination hyperlinkDestination, string toolTip, string hyperlink, string drillDownPageKey, List<StiDashboardDrillDownParameter> drillDownParameters) : base(onHover, onClick, hyperlinkDestination, toolTip, hyperlink, drillDownPageKey, drillDownParameters)
        {
        }
        
        /// <summary>
        /// Passes the same base arguments as the shorter form, then sets the six layout values.
        /// </summary>
        public StiRegionMapDashboardInteraction(StiInteractionOnHover onHover, StiInteractionOnClick onClick, StiInteractionOpenHyperlinkDestination hyperlinkDestination, string toolTip, string hyperlink, string drillDownPageKey, List<StiDashboardDrillDownParameter> drillDownParameters, string fileName, string headerText, string footerText, bool fullScreenButton, bool saveButton, bool viewDataButton) : base(onHover, onClick, hyperlinkDestination, toolTip, hyperlink, drillDownPageKey, drillDownParameters)
        {
            this.FileName = fileName;
            this.HeaderText = headerText;
            this.FooterText = footerText;
            this.ShowFullScreenButton = fullScreenButton;
            this.ShowSaveButton = saveButton;
            this.ShowViewDataButton = viewDataButton;
        }
        #endregion
    }
}
