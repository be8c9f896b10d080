/*
 * Builds a self-contained map page script by unpacking a stored template and replacing its
 * placeholder tokens with values from a Hashtable of map settings. GetScript inserts the point
 * data as JSON, along with the language, colors, zoom, the unpacked Leaflet script and CSS, and
 * optional style, title, icon and heatmap values. SerializeData and ToScriptString escape values
 * before they go in. GetCacheKey folds the table's keys and values into one int hash.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Base.Drawing;

public static partial class StiOSMMapHelper
{
    private static readonly string Script = "";
    private static readonly string LeafletScript_1_9_4 = "";
    private static readonly string LeafletCSS_1_9_4 = "";

    public static string GetScript(Hashtable mapData)
    {
        // The template is stored packed and is unpacked on every call before any placeholder is
        // filled.
        var scriptBuilder = new StringBuilder(StiGZipHelper.Unpack(Script));

        //For Bing pushpins
        if (mapData["locations"] != null)
        {
            // If both are set, "locations" wins over "pushpins". "osmLocations" must then be
            // non-null, or ToString throws.
            string jsonData = SerializeData(mapData["locations"]);

            scriptBuilder.Replace("_DATA_", jsonData);
            scriptBuilder.Replace("_OSMLOCATIONS_", mapData["osmLocations"].ToString());
        }
        //for OSM points
        else if (mapData["pushpins"] != null)
        {
            string jsonData = SerializeData(mapData["pushpins"]);
            scriptBuilder.Replace("_DATA_", jsonData);
        }
        else
        {
            scriptBuilder.Replace("_DATA_", "[]");
        }

        // "theme", "culture", "backgroundColor" and "onePointZoom" must all be present, since a
        // missing one makes ToString throw. The canvasLight theme strips the invert filter rule so
        // tiles keep their own colors.
        if (mapData["theme"].ToString() == "canvasLight")
        {
            scriptBuilder.Replace(
                ".leaflet-layer, .leaflet-control-zoom-in, .leaflet-control-zoom-out, .leaflet-control-attribution {filter: invert(100%) hue-rotate(180deg) brightness(95%) contrast(90%);}",
                "");
        }

        scriptBuilder.Replace("_LANGUAGE_", mapData["culture"].ToString());
        // The first token receives a quoted script string and the second the raw color text.
        scriptBuilder.Replace("_BACKGROUND_COLOR_", "\"" + mapData["backgroundColor"].ToString() + "\"");
        scriptBuilder.Replace("_BACKGROUND_COLOR2_", mapData["backgroundColor"].ToString());
        scriptBuilder.Replace("_ONEPOINTZOOM_", mapData["onePointZoom"].ToString());

        scriptBuilder.Replace("_LEAFLET_SCRIPT_", StiGZipHelper.Unpack(LeafletScript_1_9_4));
        scriptBuilder.Replace("_LEAFLET_CSS_", StiGZipHelper.Unpack(LeafletCSS_1_9_4));

        if (mapData["outerStyle"] != null)
            scriptBuilder.Replace("display: table;", mapData["outerStyle"].ToString());

        if (mapData["title"] != null)
            scriptBuilder.Replace("display:none'></div>", mapData["title"].ToString());

        // The zoom control is on when the key is absent. When the key is present, its value must
        // parse as a bool, or a FormatException is thrown.
        if (!mapData.ContainsKey("zoomControl") || bool.Parse(mapData["zoomControl"].ToString()))
        {
            scriptBuilder.Replace("zoomControl: false", "zoomControl: true");
        }

        if (mapData["customIcon"] != null)
        {
            // Each value is wrapped in single quotes with HTML characters escaped.
            scriptBuilder.Replace("document.customIcon = null", $"document.customIcon = {ToScriptString(mapData["customIcon"])}");
            scriptBuilder.Replace("document.customIconAnchorX = null", $"document.customIconAnchorX = {ToScriptString(mapData["customIconAnchorX"])}");
            scriptBuilder.Replace("document.customIconAnchorY = null", $"document.customIconAnchorY = {ToScriptString(mapData["customIconAnchorY"])}");
        }

        if (mapData["heatmapGradient"] != null)
        {
            // The gradient and radius are inserted unescaped, so they must already be valid script
            // text.
            scriptBuilder.Replace("document.heatmapGradient = null;", $"document.heatmapGradient = {mapData["heatmapGradient"]};");
            scriptBuilder.Replace("document.heatmapRadius = 20", $"document.heatmapRadius = {mapData["heatmapRadius"]}");
        }

        return scriptBuilder.ToString();
    }

    private static string SerializeData(object data)
    {
        var settings = new JsonSerializerSettings
        {
            Converters = { new StringEnumConverter() },
            StringEscapeHandling = StringEscapeHandling.EscapeHtml
        };
        return JsonConvert.SerializeObject(data, Newtonsoft.Json.Formatting.None, settings);
    }

    private static string ToScriptString(object value)
    {
        return JsonConvert.ToString(Convert.ToString(value), '\'', StringEscapeHandling.EscapeHtml);
    }

    private static int GetCacheKey(Hashtable mapData, int hashCode)
    {
        foreach (var key in mapData.Keys)
        {
            // Since * binds tighter than ^, the step is (hash*397)^keyHash: seed 1 with key hash 5
            // gives 397^5 = 392.
            hashCode = hashCode * 397 ^ key.GetHashCode();

            var value = mapData[key];
            if (value is Hashtable)
            {
                // A nested table is hashed with the running hash as its seed.
                hashCode = hashCode * 397 ^ GetCacheKey(value as Hashtable, hashCode);
            }
            else if (value is List<Hashtable> && (value as List<Hashtable>).Count > 0)
            {
                // Only the first table of a list affects the key.
                hashCode = hashCode * 397 ^ GetCacheKey((value as List<Hashtable>)[0], hashCode);
            }
            else
            {
                // A null value throws here.
                hashCode = hashCode * 397 ^ value.ToString().GetHashCode();
            }
        }
        return hashCode;
    }
}
