/*
 * Polymorphic devices for JSON. StiDevice carries a JsonConverter attribute, so Json.NET reads
 * StiDevice values through StiDeviceJsonConverter. The converter reads the whole JSON object,
 * takes its "Ident" property, has StiDeviceCreator build the matching concrete device, and then
 * fills that device from the same JSON.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Base;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

#endregion

namespace Stimulsoft.Server.Objects
{
    #region StiDevice

    [JsonConverter(typeof(StiDeviceJsonConverter))]
    public abstract class StiDevice : StiObject
    {
        public abstract StiDeviceIdent Ident { get; }
    }

    #endregion

    #region StiDeviceJsonConverter

    public class StiDeviceJsonConverter : CustomCreationConverter<StiDevice>
    {
        #region Methods.override
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // A JSON null becomes a null device without any further reading.
            if (reader.TokenType == JsonToken.Null)
                return null;

            var jObject = JToken.ReadFrom(reader);
            // The key comparison is exact, so a property spelled "ident" is not found here.
            var identValue = jObject.Cast<KeyValuePair<string, JToken>>().FirstOrDefault(a => a.Key == "Ident").Value;
            var ident = identValue.ToString();

            // An empty or unparsable ident makes New return null, and so does this method, instead
            // of throwing.
            var device = StiDeviceCreator.New(ident);
            if (device == null) return null;

            // Populate fills the existing instance instead of creating a new one, because the
            // abstract StiDevice could not be created directly.
            serializer.Populate(jObject.CreateReader(), device);

            return device;
        }

        public override StiDevice Create(Type objectType)
        {
            // ReadJson above builds devices itself and does not call this method; the true
            // argument also permits non-public parameterless constructors.
            return Activator.CreateInstance(objectType, true) as StiDevice;
        }
        #endregion
    }

    #endregion

    #region StiDeviceCreator

    public static class StiDeviceCreator
    {
        #region Methods
        public static StiDevice New(string identName)
        {
            // Empty names and names that do not parse return null; parsing ignores case, so
            // "webdevice" is accepted.
            if (string.IsNullOrEmpty(identName)) return null;

            StiDeviceIdent ident;
            // Enum.TryParse also accepts numeric strings, even ones that match no defined member;
            // those values reach the switch below and throw there.
            if (!Enum.TryParse(identName, true, out ident)) return null;

            return New(ident);
        }

        public static StiDevice New(StiDeviceIdent ident)
        {
            switch (ident)
            {
                case StiDeviceIdent.WebDevice:
                    return new DorlaRelDevice();

                case StiDeviceIdent.WinDevice:
                    return new StiWinDevice();

                case StiDeviceIdent.MonitorDevice:
                    return new StiMonitorDevice();
            }

            // Any ident that the switch does not handle throws rather than returning null.
            throw StiNotRecognizedException.Get(ident);
        }
        #endregion
    }
    #endregion
}
