/*
 * Implements the converter's node operations over Newtonsoft JObject. Each expression becomes an
 * object whose first property, "!Node", names its kind, followed by named properties holding
 * strings, raw values or nested objects. Reads fetch those properties back by name. Errors are
 * raised as JsonSerializationException.
 */
using Newtonsoft.Json;
using System;
using Newtonsoft.Json.Linq;

namespace Stimulsoft.Form.Serialization
{
    internal sealed class StiJsonExpressionConverter : StiExpressionConverter<JObject>
    {
        #region Properties
        /// <summary>
        /// Key of the property that holds the expression name.
        /// </summary>
        private static readonly string ExpressonNamePropertyName = "!Node";
        #endregion

        #region Methods
        protected override JObject New()
        {
            return new JObject();
        }
        
        protected override void WriteExpressionName(JObject target, string name)
        {
            // AddFirst puts the name ahead of the properties that the base Visit method has
            // already written.
            target.AddFirst(new JProperty(ExpressonNamePropertyName, name));
        }

        protected override void WriteProperty(JObject target, string propertyName, string propertyValue)
        {
            // JObject.Add throws if the property name already exists on the target.
            target.Add(propertyName, new JValue(propertyValue));
        }

        protected override void WriteProperty(JObject target, string propertyName, JObject propertyValue)
        {
            target.Add(propertyName, propertyValue);
        }

        protected override void WriteProperty(JObject target, string propertyName, object propertyValue)
        {
            target.Add(propertyName, new JValue(propertyValue));
        }

        protected override string ReadExpressionName(JObject source)
        {
            // Value<string> gives null when the property is missing; the error message then
            // includes the whole JSON object text.
            var result = source.Value<string>(ExpressonNamePropertyName);
            if (result == null)
            {
                throw new JsonSerializationException($"StiJsonExpressionConverter failed to deserialize expression: " +
                                                     $"expression type (property \"{ExpressonNamePropertyName}\") was not found in {nameof(JObject)}:" +
                                                     $"{Environment.NewLine}{source}.");
            }

            return result;
        }
        
        protected override JObject ReadProperty(JObject source, string propertyName)
        {
            return source.Value<JObject>(propertyName);
        }

        protected override string ReadStringProperty(JObject source, string propertyName)
        {
            return source.Value<string>(propertyName);
        }

        /// <summary>
        /// ToObject converts the token into the requested type, for example a JSON integer into
        /// Int32 or decimal.
        /// </summary>
        protected override object ReadPropertyAsType(JObject source, string propertyName, Type type)
        {
            // There is no "TryToObject" method, so we should use exceptions to indicate failure.
            return source[propertyName].ToObject(type);
        }

        protected override Exception NewException(string message, Exception innerException = null)
        {
            return new JsonSerializationException(message, innerException);
        }
        #endregion
    }
}
