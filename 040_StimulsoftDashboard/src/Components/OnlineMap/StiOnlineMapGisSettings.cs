/*
 * Holds the GIS display settings of an online map: color, size, placemark visibility, language,
 * font icon and icon color. The defaults appear in several places that must agree: the property
 * initializers, the DefaultValue attributes, the defaults passed in SaveToJsonObject, the
 * IsDefault check and the constructors' chained arguments. SaveToJsonObject and LoadFromJsonObject
 * round-trip the six properties by name. The shorter universal constructors fill in defaults for
 * any values not given. The attached TypeConverter emits calls to the six-parameter constructor
 * for design-time code.
 */
using Stimulsoft.Base;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Helpers;
using System;
using System.ComponentModel;
using System.Drawing;

namespace Stimulsoft.Dashboard.Components.OnlineMap
{
    [TypeConverter(typeof(HeatmapGradient.Design.StiOnlineMapGisSettingsConverter))]
    public class StiOnlineMapGisSettings : IStiJsonReportObject, IStiOnlineMapGisSettings
    {
        #region IStiJsonReportObject
        /// <summary>
        /// Each call passes a property's value together with its default, for example Size with 2
        /// and Icon with StiFontIcons.Rocket. These defaults mirror the initializers and IsDefault,
        /// so changing one default means changing all of them.
        /// </summary>
        public JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = new JObject();

            jObject.AddPropertyColor("Color", Color, Color.FromArgb(180, 4, 4));
            jObject.AddPropertyDouble("Size", Size, 2);
            jObject.AddPropertyBool("ShowPlacemark", ShowPlacemark, true, false);
            jObject.AddPropertyEnum("Language", Language, Base.Gis.StiLanguageType.English);

            jObject.AddPropertyEnum("Icon", Icon, StiFontIcons.Rocket);
            jObject.AddPropertyColor("IconColor", IconColor, Color.FromArgb(68, 114, 196));

            return jObject;
        }

        /// <summary>
        /// Assigns only the properties that appear in jObject, matched by exact name in any order.
        /// Unknown names are ignored, and absent properties keep their current values, so on a
        /// fresh instance they stay at their defaults.
        /// </summary>
        public void LoadFromJsonObject(JObject jObject)
        {
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case "Size":
                        this.Size = property.DeserializeDouble();
                        break;

                    case "Color":
                        this.Color = property.DeserializeColor();
                        break;

                    case "ShowPlacemark":
                        this.ShowPlacemark = property.DeserializeBool();
                        break;

                    case "Language":
                        this.Language = property.DeserializeEnum<Base.Gis.StiLanguageType>();
                        break;

                    case "Icon":
                        this.Icon = property.DeserializeEnum<StiFontIcons>();
                        break;

                    case "IconColor":
                        this.IconColor = property.DeserializeColor();
                        break;
                }
            }
        }
        #endregion IStiJsonReportObject

        #region ICloneable
        /// <summary>
        /// A shallow copy is enough because every property shown is a value type (Color, double,
        /// bool or an enum), so the clone shares no mutable state with the original.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
        #endregion ICloneable

        #region IStiDefault
        /// <summary>
        /// True only when all six properties equal their initial values; for example, changing Size
        /// to 3 alone makes it false.
        /// </summary>
        [Browsable(false)]
        public virtual bool IsDefault =>
            this.Color == Color.FromArgb(180, 4, 4)
            && this.Language == Base.Gis.StiLanguageType.English
            && this.Size == 2d
            && this.ShowPlacemark == true
            && this.Icon == StiFontIcons.Rocket 
            && this.IconColor == Color.FromArgb(68, 114, 196);
        #endregion IStiDefault

        /// <summary>
        /// Ranks passed to the StiOrder attribute of each property, Color 1 through ShowPlacemark
        /// 6, independent of the order in which the properties are declared.
        /// </summary>
        public enum Order
        {
            Color = 1,
            Icon = 2,
            IconColor = 3,
            Language = 4,
            Size = 5,
            ShowPlacemark = 6
        }

        #region Properties
        
        /// <summary>
        /// The DefaultValue string "180,4,4" and the initializer describe the same color and must
        /// be kept in step.
        /// </summary>
        [StiSerializable()]
        [StiCategory("Common")]
        [StiOrder((int)StiOnlineMapGisSettings.Order.Color)]

        [TypeConverter(typeof(Stimulsoft.Base.Drawing.Design.StiColorConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiColorEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor))]
        [DefaultValue(typeof(Color), "180,4,4")]
        [Browsable(true)]
        public virtual Color Color { get; set; } = Color.FromArgb(180, 4, 4);

        [StiSerializable()]
        [StiCategory("Common")]
        [StiOrder((int)StiOnlineMapGisSettings.Order.Language)]

        [DefaultValue(Base.Gis.StiLanguageType.English)]
        [Browsable(true)]
        [TypeConverter(typeof(Base.Localization.StiEnumConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiEnumEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor))]
        public virtual Base.Gis.StiLanguageType Language { get; set; } = Base.Gis.StiLanguageType.English;
        
        [StiSerializable()]
        [StiCategory("Common")]
        [StiOrder((int)StiOnlineMapGisSettings.Order.Size)]

        [DefaultValue(2.0)]
        [Browsable(true)]
        public virtual double Size { get; set; } = 2.0;

        [StiSerializable()]
        [StiCategory("Common")]
        [StiOrder((int)StiOnlineMapGisSettings.Order.ShowPlacemark)]

        [Description("Gets or sets visibility of placemark.")]
        [DefaultValue(true)]
        [TypeConverter(typeof(Base.Localization.StiBoolConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiBoolEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor))]
        public virtual bool ShowPlacemark { get; set; } = true;
        #endregion

        #region Icon
        /// <summary>
        /// The three- and four-parameter constructors do not take Icon or IconColor. They fill them
        /// with Rocket and the (68, 114, 196) color.
        /// </summary>
        [StiSerializable()]
        [StiCategory("Common")]
        [StiOrder((int)StiOnlineMapGisSettings.Order.Icon)]

        [DefaultValue(StiFontIcons.Rocket)]
        [TypeConverter(typeof(Report.Design.StiFontIconConverter))]
        [Editor("Stimulsoft.Report.Design.StiFontIconEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor))]
        public virtual StiFontIcons Icon { get; set; } = StiFontIcons.Rocket;

        [StiSerializable()]
        [StiCategory("Common")]
        [StiOrder((int)StiOnlineMapGisSettings.Order.IconColor)]

        [TypeConverter(typeof(Stimulsoft.Base.Drawing.Design.StiStyleColorConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiColorEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor))]
        [DefaultValue(typeof(Color), "68,114,196")]
        public virtual Color IconColor { get; set; } = Color.FromArgb(68, 114, 196);
        #endregion Icon

        #region Constructor
        /// <summary>
        /// Leaves every property at its initializer default.
        /// </summary>
        public StiOnlineMapGisSettings()
        {
        }

        /// <summary>
        /// Supplies English as the language and passes the rest to the four-parameter overload. For
        /// example, (Color.Red, 3, false) yields Language English, Icon Rocket and IconColor (68,
        /// 114, 196).
        /// </summary>
        [StiUniversalConstructor("GisSettings")]
        public StiOnlineMapGisSettings(
            Color color, 
            double size, 
            bool showPlacemark) : this(color, size, showPlacemark, Base.Gis.StiLanguageType.English)
        {
        }

        /// <summary>
        /// Chains to the six-parameter constructor with the default icon and icon color. That call
        /// runs first, and then this body assigns the four given values.
        /// </summary>
        [StiUniversalConstructor("GisSettings")]
        public StiOnlineMapGisSettings(
            Color color,
            double size,
            bool showPlacemark,
            Base.Gis.StiLanguageType language) : this(color, size, showPlacemark, language, StiFontIcons.Rocket, Color.FromArgb(68, 114, 196))
        {
            this.Color = color;
            this.Size = size;
            this.ShowPlacemark = showPlacemark;
            this.Language = language;
        }

        /// <summary>
        /// The full constructor, which the type converter looks up by its exact parameter types.
        /// Changing its signature makes that lookup fail, so the InstanceDescriptor path falls back
        /// to the base conversion.
        /// </summary>
        [StiUniversalConstructor("GisSettings")]
        public StiOnlineMapGisSettings(
            Color color,
            double size,
            bool showPlacemark,
            Base.Gis.StiLanguageType language,
            StiFontIcons icon,
            Color iconColor)
        {
            this.Color = color;
            this.Size = size;
            this.ShowPlacemark = showPlacemark;
            this.Language = language;
            this.Icon = icon;
            this.IconColor = iconColor;
        }
        #endregion
    }
}
