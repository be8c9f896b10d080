using System;
using System.Collections;
using Stimulsoft.Report.Maps;

namespace Stimulsoft.Report.MobileDesign
{
    /// <summary>
    /// The style of a map as the mobile designer reads and sets it (as StiGaugeHelper does for gauges): "type" is
    /// "StiCustomMapStyle" for a map style of the report (its name in "name"), else "StiMapStyleFX" with the built-in
    /// style's ident in "name".
    /// </summary>
    internal static class StiMapHelper
    {
        public static Hashtable GetStyle(StiMap map)
        {
            var isCustom = !string.IsNullOrEmpty(map.CustomStyleName);
            return new Hashtable
            {
                {"type", isCustom ? "StiCustomMapStyle" : nameof(StiMapStyleFX)},
                {"name", isCustom ? map.CustomStyleName : map.MapStyle.ToString()}
            };
        }

        /// <summary>
        /// Sets the style of the map named by param["componentName"]; a name that is no built-in style's ident leaves it.
        /// </summary>
        public static void SetMapStyle(StiReport report, Hashtable param, Hashtable callbackResult)
        {
            var map = report.GetComponentByName((string)param["componentName"]) as StiMap;
            if (map == null) return;

            var styleType = (string)param["styleType"];
            var styleName = (string)param["styleName"];

            if (styleType == "StiCustomMapStyle")
            {
                if (report.Styles[styleName] is StiMapStyle)
                    map.CustomStyleName = styleName;
            }
            else
            {
                StiMapStyleIdent ident;
                if (Enum.TryParse(styleName, out ident))
                {
                    map.CustomStyleName = string.Empty;
                    map.MapStyle = ident;
                }
            }
        }
    }
}
