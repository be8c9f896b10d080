/*
 * Holds one query parameter's name, .NET type and value. JSON goes through
 * StiDataParameterJsonConverter, which turns the value into text using the type and converts it
 * back.
 */
using System;
using System.ComponentModel;
using Newtonsoft.Json;

namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StiDataParameterJsonConverter))]
    public class StiDataParameter : ICloneable
    {
        #region Methods
        public object Clone()
        {
            // Shallow copy: a reference-type Value is shared by the original and the clone.
            return this.MemberwiseClone();
        }

        public override string ToString() => this.Name;

        public StiDataParameter()
        {
        }

        public StiDataParameter(string name, Type type)
        {
            this.Name = name;
            this.Type = type;
        }

        public StiDataParameter(string name, Type type, object value)
        {
            this.Name = name;
            this.Type = type;
            this.Value = value;
        }
        #endregion

        #region Properties
        [DefaultValue(null)]
        public string Name { get; set; }

        [DefaultValue(null)]
        public Type Type { get; set; }

        [DefaultValue(null)]
        public object Value { get; set; }
        #endregion
    }
}
