/*
 * Holds layout settings for an online map element: three toolbar button switches plus a file name,
 * header text and footer text. It offers no hover, click or data-manipulation actions, and
 * identifies itself as Layout. SaveToJsonObject and LoadFromJsonObject wrap the base serialization
 * and write and read these six properties under their own names. IsDefault reports true only when
 * every setting still has its declared default.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Dashboard.Interactions.Design;
using Stimulsoft.Report.Dashboard;
using System.ComponentModel;

namespace Stimulsoft.Dashboard.Interactions
{
    [TypeConverter(typeof(StiOnlineMapDashboardInteractionConverter))]
    public class StiOnlineMapDashboardInteraction : StiDashboardInteraction, IStiInteractionLayout
    {
        #region IStiJsonReportObject

        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            // The base properties are written first, and this type's six properties are added to
            // the same object.
            var jObject = base.SaveToJsonObject(mode);
            jObject.AddPropertyBool(nameof(ShowFullScreenButton), ShowFullScreenButton, true, false);
            jObject.AddPropertyBool(nameof(ShowSaveButton), ShowSaveButton, true, false);
            jObject.AddPropertyBool(nameof(ShowViewDataButton), ShowViewDataButton, true, false);
            // Strings go through the null-or-empty writer, while the button switches go through
            // the bool writer with extra arguments.
            jObject.AddPropertyStringNullOrEmpty(nameof(FileName), FileName);
            jObject.AddPropertyStringNullOrEmpty(nameof(HeaderText), HeaderText);
            jObject.AddPropertyStringNullOrEmpty(nameof(FooterText), FooterText);
            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            // The base reads its own keys first. The loop below then handles only this type's
            // keys, and the switch skips any name it does not know.
            base.LoadFromJsonObject(jObject);
            foreach (var property in jObject.Properties())
            {
                // Keys are matched with nameof, so they stay the same as the names written in
                // SaveToJsonObject. A key missing from the JSON leaves the current value as it is.
                switch (property.Name)
                {
                    case nameof(ShowFullScreenButton):
                        ShowFullScreenButton = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;

                    case nameof(ShowSaveButton):
                        ShowSaveButton = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;

                    case nameof(ShowViewDataButton):
                        ShowViewDataButton = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;

                    case nameof(FileName):
                        FileName = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case nameof(HeaderText):
                        HeaderText = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case nameof(FooterText):
                        FooterText = StiJsonReportObjectHelper.DeserializeString(property);
                        break;
                }
            }
        }

        #endregion

        #region Properties
        /// <summary>
        /// No click action is available, and unlike the hover and data-manipulation options this
        /// one is not hidden from property browsing.
        /// </summary>
        internal override StiAvailableInteractionOnClick AvailableOnClick => StiAvailableInteractionOnClick.None;

        [Browsable(false)]
        internal override StiAvailableInteractionOnHover AvailableOnHover => StiAvailableInteractionOnHover.None;

        [Browsable(false)]
        internal override StiAvailableInteractionOnDataManipulation AvailableOnDataManipulation => StiAvailableInteractionOnDataManipulation.None;

        public override StiInteractionIdent Ident { get; } = StiInteractionIdent.Layout;

        /// <summary>
        /// Starts as true, which matches the DefaultValue attribute and the check in
        /// IsDefaultLayout.
        /// </summary>
        [StiSerializable]
        [DefaultValue(true)]
        public bool ShowFullScreenButton { get; set; } = true;

        [StiSerializable]
        [DefaultValue(true)]
        public bool ShowViewDataButton { get; set; } = true;

        [StiSerializable]
        [DefaultValue(true)]
        public bool ShowSaveButton { get; set; } = true;

        /// <summary>
        /// Null by default. IsDefaultLayout compares with null, so an empty string counts as a
        /// change.
        /// </summary>
        [StiSerializable]
        [DefaultValue(null)]
        public string FileName { get; set; }

        [StiSerializable]
        [DefaultValue(null)]
        public string HeaderText { get; set; }

        [StiSerializable]
        [DefaultValue(null)]
        public string FooterText { get; set; }

        /// <summary>
        /// Every condition must hold. For example, turning off only the save button, or setting
        /// only a header, makes the layout non-default.
        /// </summary>
        public bool IsDefaultLayout => ShowFullScreenButton && ShowSaveButton && ShowViewDataButton && FileName == null && HeaderText == null && FooterText == null;

        [Browsable(false)]
        public override bool IsDefault => IsDefaultLayout;
        #endregion

        #region Methods
        public StiOnlineMapDashboardInteraction()
        {
        }

        /// <summary>
        /// The button flags come last, in the order full screen, save, view data; this differs from
        /// the order of the properties above.
        /// </summary>
        public StiOnlineMapDashboardInteraction(string fileName, string headerText, string footerText, bool fullScreenButton, bool saveButton, bool viewDataButton)
        {
            FileName = fileName;
            HeaderText = headerText;
            FooterText = footerText;
            ShowFullScreenButton = fullScreenButton;
            ShowSaveButton = saveButton;
            ShowViewDataButton = viewDataButton;
        }
        #endregion
    }
}
