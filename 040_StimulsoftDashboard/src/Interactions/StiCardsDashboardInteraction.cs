/*
 * Holds the interaction settings for a whole cards element, where no click or hover actions are
 * offered. Instead it carries layout options: three toolbar button switches and optional file
 * name, header and footer text. These options are written to and read back from JSON after the
 * base interaction's own properties. The default check looks at these layout values alone.
 */
using Stimulsoft.Base;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Dashboard.Interactions.Design;
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard;
using System.Collections.Generic;
using System.ComponentModel;

namespace Stimulsoft.Dashboard.Interactions
{
    [
    TypeConverter(typeof(StiCardsDashboardInteractionConverter))
    ]
    public class StiCardsDashboardInteraction : StiDashboardInteraction, IStiInteractionLayout
    {
        #region IStiJsonReportObject
        /// <summary>
        /// The base class builds the object first, and the layout properties are then added to it.
        /// Each button flag is passed with true as its default, which matches the
        /// DefaultValue(true) attributes below.
        /// </summary>
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            jObject.AddPropertyBool(nameof(ShowFullScreenButton), ShowFullScreenButton, true);
            jObject.AddPropertyBool(nameof(ShowSaveButton), ShowSaveButton, true);
            jObject.AddPropertyBool(nameof(ShowViewDataButton), ShowViewDataButton, true);
            jObject.AddPropertyStringNullOrEmpty(nameof(FileName), FileName);
            jObject.AddPropertyStringNullOrEmpty(nameof(HeaderText), HeaderText);
            jObject.AddPropertyStringNullOrEmpty(nameof(FooterText), FooterText);

            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            // Base properties load first. The loop then picks out only the six layout names, and
            // any other name falls through the switch untouched.
            base.LoadFromJsonObject(jObject);

            // A property missing from the JSON is never assigned, so it keeps its current value.
            // On a new instance that means true for the button flags and null for the strings.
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

        #region IStiInteractionLayout
        /// <summary>
        /// Hidden from the property grid but still serialized, and it starts as true like the other
        /// two buttons.
        /// </summary>
        [
        Browsable(false)
        ]
        [
        DefaultValue(true),
        StiSerializable
        ]
        public bool ShowFullScreenButton { get; set; } = true;

        [
        DefaultValue(true),
        StiSerializable
        ]
        public bool ShowViewDataButton { get; set; } = true;

        [
        DefaultValue(true),
        StiSerializable
        ]
        public bool ShowSaveButton { get; set; } = true;
        #endregion

        #region Properties
        /// <summary>
        /// An empty flag set means the cards element as a whole offers no click actions.
        /// </summary>
        internal override StiAvailableInteractionOnClick AvailableOnClick
        {
            get
            {
                return StiAvailableInteractionOnClick.None;
            }
        }

        /// <summary>
        /// Likewise, no hover actions are offered, and the property is hidden from the property
        /// grid.
        /// </summary>
        [
        Browsable(false)
        ]
        internal override StiAvailableInteractionOnHover AvailableOnHover
        {
            get
            {
                return StiAvailableInteractionOnHover.None;
            }
        }

        public override StiInteractionIdent Ident { get; } = StiInteractionIdent.Cards;
        #endregion

        #region IStiInteractionLayout
        [
        DefaultValue(null),
        StiSerializable
        ]
        public string FileName { get; set; }

        [
        DefaultValue(null),
        StiSerializable
        ]
        public string HeaderText { get; set; }

        [
        DefaultValue(null),
        StiSerializable
        ]
        public string FooterText { get; set; }
        #endregion

        #region Properties
        /// <summary>
        /// The strings are compared with null, not checked with IsNullOrEmpty, so an empty string
        /// counts as changed. For example, HeaderText = "" makes this false even though nothing
        /// visible is set.
        /// </summary>
        public bool IsDefaultLayout
        {
            get
            {
                return ShowFullScreenButton && ShowSaveButton && ShowViewDataButton && FileName == null && HeaderText == null && FooterText == null;
            }
        }

        [
        Browsable(false)
        ]
        public override bool IsDefault
        {
            // OnHover, OnClick, hyperlink, drill-down and tooltip values are not checked here, so
            // only the layout decides whether the interaction is default.
            get
            {
                return IsDefaultLayout;
            }
        }
        #endregion

        #region Methods
        public StiCardsDashboardInteraction()
        {
        }

        /// <summary>
        /// The button flags keep their initial true values.
        /// </summary>
        public StiCardsDashboardInteraction(
            StiInteractionOnHover onHover, 
            StiInteractionOnClick onClick, 
            StiInteractionOpenHyperlinkDestination hyperlinkDestination, 
            string toolTip,
            string hyperlink,
            string drillDownPageKey,
            List<StiDashboardDrillDownParameter> drillDownParameters) : 
            base(onHover, onClick, hyperlinkDestination, toolTip, hyperlink, drillDownPageKey, drillDownParameters)
        {
        }

        /// <summary>
        /// The flags are assigned after the base constructor has run. Note the argument order: full
        /// screen, save, view data.
        /// </summary>
        public StiCardsDashboardInteraction(
            StiInteractionOnHover onHover,
            StiInteractionOnClick onClick,
            StiInteractionOpenHyperlinkDestination hyperlinkDestination,
            string toolTip,
            string hyperlink,
            string drillDownPageKey,
            List<StiDashboardDrillDownParameter> drillDownParameters,
            bool fullScreenButton,
            bool saveButton,
            bool viewDataButton) :
            base(onHover, onClick, hyperlinkDestination, toolTip, hyperlink, drillDownPageKey, drillDownParameters)
        {
            this.ShowFullScreenButton = fullScreenButton;
            this.ShowSaveButton = saveButton;
            this.ShowViewDataButton = viewDataButton;
        }
        #endregion
    }
}
