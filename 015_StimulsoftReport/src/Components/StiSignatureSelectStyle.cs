/*
 * Holds the full name, initials, signature style and font used for a signature chosen by style,
 * and moves those four values to and from a JObject. Each property starts at a default (empty
 * strings, Astoria, "Arial"). The private ShouldSerialize methods compare each value against that
 * default, and IsDefault combines them. CreateFromJsonObject builds a new instance and then loads
 * it, so keys absent from the JSON keep those defaults.
 */
using System.ComponentModel;
using System.Drawing.Design;
using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.SignatureFonts;
using Stimulsoft.Report.Helpers;

namespace Stimulsoft.Report.Components
{
    [TypeConverter(typeof(StiUniversalConverter))]
    public class StiSignatureSelectStyle : IStiSignatureSelectStyle, IStiSignatureType

    {
        #region Methods
        /// <summary>
        /// Builds a new JObject from the four values, passing Astoria as the default for Style to
        /// match the DefaultValue attribute on that property.
        /// </summary>
        public JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = new JObject();
            jObject.AddPropertyStringNullOrEmpty("FullName", this.FullName);
            jObject.AddPropertyStringNullOrEmpty("Initials", this.Initials);
            jObject.AddPropertyEnum("Style", this.Style, StiSignatureStyle.Astoria);
            jObject.AddPropertyStringNullOrEmpty("CustomFont", this.CustomFont);
            return jObject;
        }

        /// <summary>
        /// Assigns only the keys present and ignores unknown names, so a missing key leaves that
        /// property's current value unchanged.
        /// </summary>
        public void LoadFromJsonObject(JObject jObject)
        {
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case "FullName":
                        this.FullName = StiJsonReportObjectHelper.DeserializeString(property);
                        break;
                    case "Initials":
                        this.Initials = StiJsonReportObjectHelper.DeserializeString(property);
                        break;
                    case "Style":
                        this.Style = StiJsonReportObjectHelper.DeserializeEnum<StiSignatureStyle>(property);
                        break;
                    case "CustomFont":
                        this.CustomFont = StiJsonReportObjectHelper.DeserializeString(property);
                        break;
                }
            }
        }
        /// <summary>
        /// Starts from the parameterless constructor, so any key absent from the object falls back
        /// to the property initializers.
        /// </summary>
        internal static StiSignatureSelectStyle CreateFromJsonObject(JObject jObject)
        {
            var signatureSelectStyle = new StiSignatureSelectStyle();
            signatureSelectStyle.LoadFromJsonObject(jObject);

            return signatureSelectStyle;
        }

        /// <summary>
        /// The copy is shallow, but every field is a string or an enum, so changing the copy's
        /// properties does not affect the original.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        /// <summary>
        /// Compares against the initializer value, so a null FullName counts as non-default.
        /// </summary>
        private bool ShouldSerializeFullName()
        {
            return this.FullName != string.Empty;
        }

        private bool ShouldSerializeInitials()
        {
            return this.Initials != string.Empty;
        }

        private bool ShouldSerializeStyle()
        {
            return this.Style != StiSignatureStyle.Astoria;
        }

        private bool ShouldSerializeCustomFont()
        {
            // "Arial" is the initial value here, so an empty CustomFont counts as non-default.
            return this.CustomFont != "Arial";
        }
        #endregion

        #region IStiDefault
        /// <summary>
        /// True only when all four values equal their initial values. A new instance made with the
        /// parameterless constructor gives true, while one built with ("A", "B") gives false.
        /// </summary>
        [Browsable(false)]
        public virtual bool IsDefault
        {
            get
            {
                return
                    !this.ShouldSerializeFullName() &&
                    !this.ShouldSerializeInitials() &&
                    !this.ShouldSerializeStyle() &&
                    !this.ShouldSerializeCustomFont();
            }
        }
        #endregion

        #region enum Order
        /// <summary>
        /// These numbers feed the StiOrder attributes below and fix the listing order as full name,
        /// initials, style, then font.
        /// </summary>
        public enum Order
        {
            FullName = 1,
            Initials = 2,
            Style = 3,
            CustomFont = 4
        }
        #endregion

        #region Properties
        [StiSerializable]
        [StiCategory("Common")]
        [StiPropertyLevel(StiLevel.Basic)]
        [StiOrder((int)Order.FullName)]
        public string FullName { get; set; } = string.Empty;

        [StiSerializable]
        [StiCategory("Common")]
        [StiPropertyLevel(StiLevel.Basic)]
        [StiOrder((int)Order.Initials)]
        public string Initials { get; set; } = string.Empty;

        [StiSerializable]
        [DefaultValue(StiSignatureStyle.Astoria)]
        [StiCategory("Common")]
        [StiOrder((int)Order.Style)]
        [TypeConverter(typeof(StiEnumConverter))]
        [StiPropertyLevel(StiLevel.Basic)]
        public StiSignatureStyle Style { get; set; }

        [StiSerializable]
        [StiCategory("Common")]
        [StiOrder((int)Order.CustomFont)]
        [StiPropertyLevel(StiLevel.Basic)]
        [StiBrowsable(false)]
        [Browsable(false)]
        public string CustomFont { get; set; } = "Arial";
        #endregion

        #region Constructor
        public StiSignatureSelectStyle()
        {
        }

        /// <summary>
        /// Sets only the name and initials and stores nulls as given, so Style stays Astoria and
        /// CustomFont stays "Arial".
        /// </summary>
        [StiUniversalConstructor("SelectStyle")]
        public StiSignatureSelectStyle(
            string fullName, string initials)
        {
            this.FullName = fullName;
            this.Initials = initials;
        }
        #endregion
    }
}
