/*
 * Holds the interaction settings of a progress widget: which toolbar buttons show, the export file
 * name, header and footer text, and whether users may sort or drill down. These sit alongside the
 * click, hover, hyperlink and drill-down settings kept by StiDashboardInteraction.
 * SaveToJsonObject and LoadFromJsonObject extend the base JSON round-trip with the extra settings,
 * each under its nameof key, so both methods must list the same names when a property is added.
 * IsDefaultLayout and IsDefault report whether the settings still match their initial values. The
 * constructors set the layout alone, the layout plus sorting, or everything at once.
 */
using Color = System.Drawing.Color;
using ColorConverter = System.Drawing.ColorConverter;
using Stimulsoft.Base;
using System;
using Stimulsoft.Data.Engine;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using System.ComponentModel;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Data;
using Stimulsoft.Dashboard.Interactions.Design;
using JsonSerializer = Newtonsoft.Json.JsonSerializer;

namespace Stimulsoft.Dashboard.Interactions
{
	/// <summary>
	/// Represents the interaction of the widget of the StiProgressWidget.
	/// </summary>
    [TypeConverter(typeof(StiProgressDashboardInteractionConverter))]
    public class StiProgressDashboardInteraction : StiDashboardInteraction,
        IStiAllowUserDrillDownDashboardInteraction, IStiAllowUserSortingDashboardInteraction,
        IStiInteractionLayout
    {
		#region Methods
        /// <summary>
        /// The base writes its own properties first, then this class's settings are appended to the
        /// same object. The keys come from nameof and LoadFromJsonObject matches on them, so
        /// renaming a property changes its JSON key and stops JSON written under the old name from
        /// being read.
        /// </summary>
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
		{
            var jObject = base.SaveToJsonObject(mode);

            // The last argument of each AddPropertyBool call equals that property's initializer
            // and DefaultValue: false for AllowUserDrillDown and true for the other four flags.
            jObject
                .AddPropertyBool(nameof(AllowUserDrillDown), AllowUserDrillDown, false)
                .AddPropertyBool(nameof(ShowFullScreenButton), ShowFullScreenButton, true)
                .AddPropertyBool(nameof(ShowSaveButton), ShowSaveButton, true)
                .AddPropertyBool(nameof(ShowViewDataButton), ShowViewDataButton, true)
                .AddPropertyBool(nameof(AllowUserSorting), AllowUserSorting, true)
                .AddPropertyStringNullOrEmpty(nameof(FileName), FileName)
                .AddPropertyStringNullOrEmpty(nameof(HeaderText), HeaderText)
                .AddPropertyStringNullOrEmpty(nameof(FooterText), FooterText);

            return jObject;
		}

		/// <summary>
		/// Base properties are read first, then each JSON property is matched by name and unknown
		/// names fall through the switch. Settings absent from the JSON keep their current values,
		/// so an object built with the parameterless constructor keeps buttons and sorting on and
		/// drill-down off.
		/// </summary>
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

                    case nameof(ShowFullScreenButton):
                        this.ShowFullScreenButton = property.DeserializeBool();
                        break;

                    case nameof(ShowSaveButton):
                        this.ShowSaveButton = property.DeserializeBool();
                        break;
                        
                    case nameof(ShowViewDataButton):
                        this.ShowViewDataButton = property.DeserializeBool();
                        break;

                    case nameof(AllowUserSorting):
                        this.AllowUserSorting = property.DeserializeBool();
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

        #region IStiAllowUserSortingDashboardInteraction
        /// <summary>
        /// Gets or sets value which allows the user to sort values.
        /// </summary>
        [StiSerializable]
        [DefaultValue(true)]
        public bool AllowUserSorting { get; set; } = true;
        #endregion

        #region IStiAllowUserDrillDownDashboardInteraction
        /// <summary>
        /// Gets or sets value which allows a user to drill-down by Measures.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        public bool AllowUserDrillDown { get; set; }
        #endregion

        #region IStiInteractionLayout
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
        #endregion
        
        #region Properties
        /// <summary>
        /// Gets or sets a value indicating how a user selects a widget element or a widget.
        /// </summary>
        [DefaultValue(StiInteractionOnClick.None)]
        [StiSerializable]
        public override StiInteractionOnClick OnClick { get; set; }
        /// <summary>
        /// Feeds IsDefault, which negates it: true only when a click action other than None is set.
        /// </summary>
        protected override bool ShouldSerializeOnClick()
        {
            return this.OnClick != StiInteractionOnClick.None;
        }

        /// <summary>
        /// Flags value: on click a progress widget may open a hyperlink or drill down, and the
        /// other click actions are not offered.
        /// </summary>
        internal override StiAvailableInteractionOnClick AvailableOnClick => StiAvailableInteractionOnClick.OpenHyperlink | StiAvailableInteractionOnClick.DrillDown;

        /// <summary>
        /// Both sorting and drill-down are offered as data manipulations, matching the
        /// AllowUserSorting and AllowUserDrillDown switches.
        /// </summary>
        [Browsable(false)]
        internal override StiAvailableInteractionOnDataManipulation AvailableOnDataManipulation => StiAvailableInteractionOnDataManipulation.AllowSorting | StiAvailableInteractionOnDataManipulation.AllowDrillDown;
        
        /// <summary>
        /// True only when all three buttons are shown, the three texts are null and drill-down is
        /// off. An empty string in FileName, HeaderText or FooterText counts as changed here,
        /// whereas IsDefault tests Hyperlink and ToolTip with IsNullOrEmpty. AllowUserSorting is
        /// not checked here; IsDefault checks it.
        /// </summary>
        public bool IsDefaultLayout =>
            ShowFullScreenButton &&
            ShowSaveButton &&
            ShowViewDataButton &&
            FileName == null &&
            HeaderText == null &&
            !AllowUserDrillDown &&
            FooterText == null;
        
        /// <summary>
        /// Combines the layout check with the base interaction settings and the sorting switch. A
        /// null DrillDownParameters list makes the result false, just as a non-empty one does.
        /// Example: a fresh instance with only AllowUserSorting set to false gives IsDefaultLayout
        /// true but IsDefault false.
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
            string.IsNullOrEmpty(this.ToolTip) &&
            !this.AllowUserDrillDown &&
            this.AllowUserSorting;
        
        /// <summary>
        /// Getter-only and set once by its initializer, so every instance reports the same
        /// identifier.
        /// </summary>
        public override StiInteractionIdent Ident { get; } = StiInteractionIdent.Progress;
        #endregion

        #region Constructor
        public StiProgressDashboardInteraction()
        {
        }

        /// <summary>
        /// Sets only layout values, so AllowUserSorting stays true and AllowUserDrillDown stays
        /// false from their initializers.
        /// </summary>
        public StiProgressDashboardInteraction(string fileName, string headerText, string footerText, bool fullScreenButton, bool saveButton, bool viewDataButton)
        {
            this.FileName = fileName;
            this.HeaderText = headerText;
            this.FooterText = footerText;
            this.ShowFullScreenButton = fullScreenButton;
            this.ShowSaveButton = saveButton;
            this.ShowViewDataButton = viewDataButton;
        }

        /// <summary>
        /// Same as the six-argument form, plus the sorting switch; drill-down stays off.
        /// </summary>
        public StiProgressDashboardInteraction(string fileName, string headerText, string footerText, bool fullScreenButton, bool saveButton, bool viewDataButton, bool allowUserSorting)
        {
            this.FileName = fileName;
            this.HeaderText = headerText;
            this.FooterText = footerText;
            this.ShowFullScreenButton = fullScreenButton;
            this.ShowSaveButton = saveButton;
            this.ShowViewDataButton = viewDataButton;
            this.AllowUserSorting = allowUserSorting;
        }

        /// <summary>
        /// The first seven arguments are passed to the base constructor, and the body then assigns
        /// the widget-specific drill-down, sorting and layout settings.
        /// </summary>
        public StiProgressDashboardInteraction(StiInteractionOnHover onHover, StiInteractionOnClick onClick, StiInteractionOpenHyperlinkDestination hyperlinkDestination, string toolTip, string hyperlink, string drillDownPageKey, List<StiDashboardDrillDownParameter> drillDownParameters, bool allowUserDrillDown, bool allowUserSorting, string fileName, string headerText, string footerText, bool fullScreenButton, bool saveButton, bool viewDataButton) 
            : base(onHover, onClick, hyperlinkDestination, toolTip, hyperlink, drillDownPageKey, drillDownParameters)
        {
            this.AllowUserDrillDown = allowUserDrillDown;
            this.AllowUserSorting = allowUserSorting;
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
