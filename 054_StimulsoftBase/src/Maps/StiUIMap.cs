/*
 * Holds map outlines as named groups of geometry items, and rebuilds those items from JSON. The
 * converter reads each JSON object and takes its "ID" property. It parses that value as a
 * StiMapsGeomIdent name, gets the matching geometry subclass from the parser helper, and fills
 * that instance from the same JSON. StiMapObject groups the containers with a name and a size.
 */
using Stimulsoft.Base.Maps.Geoms;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Stimulsoft.Base.Maps
{
    #region Helper Maps classes
    public class StiMapGeomsContainer
    {        
        public string Name;

        public List<StiMapGeom> Geoms = new List<StiMapGeom>();

        public override string ToString()
        {            
            // For a container named "A" with three geoms this gives "A, Count=3".
            return string.Format("{0}, Count={1}", Name, Geoms.Count);
        }
    }

    public class StiMapObject
    {        
        public string Name;
        public int Width;
        public int Height;

        public List<StiMapGeomsContainer> Paths = new List<StiMapGeomsContainer>();

        public void Clean()
        {
            this.Name = null;
            this.Width = 0;
            this.Height = 0;

            // Clears the existing list instead of replacing it, so any outside reference to Paths
            // also sees it emptied.
            this.Paths.Clear();
        }
    }
    #endregion

    #region Parser
    public static class UIMapGeomParserHelper
    {
        public static StiMapGeom New(string identStr)
        {
            // Enum.Parse is case-sensitive and throws on a name that is not a member or on null.
            var identEnum= (StiMapsGeomIdent)Enum.Parse(typeof(StiMapsGeomIdent), identStr);
            return New(identEnum);
        }

        public static StiMapGeom New(StiMapsGeomIdent ident)
        {
            switch (ident)
            {
                case StiMapsGeomIdent.MoveTo: return new StiMoveToMapGeom();
                case StiMapsGeomIdent.Bezier: return new StiBezierMapGeom();
                case StiMapsGeomIdent.Line: return new StiLineMapGeom();
                case StiMapsGeomIdent.Close: return new StiCloseMapGeom();                
                case StiMapsGeomIdent.Beziers: return new StiBeziersMapGeom();
            }
            // Any ident without a case above ends here.
            throw new Exception("Request Not Recognized");
        }
    }

    public class UIMapJsonConverter : CustomCreationConverter<StiMapGeom>
    {
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
                return null;

            JToken token = JToken.ReadFrom(reader);
            // A JObject enumerates as key/value pairs; if no "ID" key exists, the default pair's
            // Value is null and ToString throws.
            var identValue= token.Cast<KeyValuePair<string, JToken>>().FirstOrDefault(a => a.Key == "ID").Value.ToString();            

            var geom = UIMapGeomParserHelper.New(identValue);
            // The first reader is already consumed, so a new reader over the buffered token fills
            // the chosen subclass.
            serializer.Populate(token.CreateReader(), geom);
            return geom;
        }

        public override StiMapGeom Create(Type objectType)
        {
            // Returns null when objectType is not a StiMapGeom.
            return (Activator.CreateInstance(objectType) as StiMapGeom);
        }
    }
    #endregion
}
