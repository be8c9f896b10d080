/*
 * Converts StiOnlineMapGisSettings for the property grid and for design-time code serialization.
 * As a string it shows the fixed label "(GIS)" instead of the settings' values. The
 * InstanceDescriptor path looks up the six-parameter constructor and passes every settings
 * property, so generated code rebuilds the object with all of its values. Any other conversion
 * goes to the StiOrderConverter base.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Dashboard.Components.OnlineMap;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Helpers;
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Globalization;
using System.Reflection;

namespace Stimulsoft.Dashboard.Components.HeatmapGradient.Design
{
    public class StiOnlineMapGisSettingsConverter : StiOrderConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor)) { return true; }
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // The string check runs first, so any value, including null, shows as "(GIS)" and
            // never reaches the base string conversion.
            if (destinationType == typeof(string))
                return "(GIS)";
            
            if (destinationType == typeof(InstanceDescriptor) && value != null)
            {
                var gisSettings = value as StiOnlineMapGisSettings;

                // Parameter types in constructor order. objs below must list Color, Size,
                // ShowPlacemark, Language, Icon and IconColor in exactly this sequence. Adding a
                // settings property means extending both arrays and the constructor together.
                var types = new Type[]
                {
                    typeof(Color),
                    typeof(double),
                    typeof(bool),
                    typeof(Base.Gis.StiLanguageType),
                    typeof(StiFontIcons),
                    typeof(Color),
                };
                var constructorInfo = typeof(StiOnlineMapGisSettings).GetConstructor(types);
                if (constructorInfo != null)
                {
                    var objs = new object[]
                            {
                                gisSettings.Color,
                                gisSettings.Size,
                                gisSettings.ShowPlacemark,
                                gisSettings.Language,
                                gisSettings.Icon,
                                gisSettings.IconColor
                            };
                    return CreateNewInstanceDescriptor(constructorInfo, objs);
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public object CreateNewInstanceDescriptor(ConstructorInfo info, object[] objs)
        {
            return new InstanceDescriptor(info, objs);
        }
    }
}
