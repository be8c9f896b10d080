using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Stimulsoft.Report.EditingCommands
{
    /// <summary>
    /// Reads an assistant's command from its JSON object: the CommandId names its kind, the other
    /// properties fill the command. An unknown or missing kind reads as null, which the wrapper skips.
    /// </summary>
    internal class StiReportEditingCommandConverter : JsonConverter
    {
        private static Dictionary<StiReportEditingCommandType, Type> types;

        private static Dictionary<StiReportEditingCommandType, Type> Types
        {
            get
            {
                if (types == null)
                {
                    types = typeof(StiReportEditingCommands).GetNestedTypes()
                        .SelectMany(group => group.GetNestedTypes())
                        .Where(type => !type.IsAbstract && typeof(StiReportEditingCommand).IsAssignableFrom(type))
                        .Select(type => (StiReportEditingCommand)Activator.CreateInstance(type))
                        .ToDictionary(command => command.CommandId.Value, command => command.GetType());
                }
                return types;
            }
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(StiReportEditingCommand);
        }

        public override bool CanWrite => false;

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
                return null;

            var jObject = JObject.Load(reader);
            var commandId = jObject.GetValue("CommandId", StringComparison.OrdinalIgnoreCase);
            if (commandId == null || commandId.Type != JTokenType.String ||
                !Enum.TryParse<StiReportEditingCommandType>((string)commandId, out var type) ||
                !Types.TryGetValue(type, out var commandType))
                return null;

            var command = Activator.CreateInstance(commandType);
            serializer.Populate(jObject.CreateReader(), command);
            return command;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
    }
}
