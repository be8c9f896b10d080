/*
 * Describes one column by display name, name in the source and .NET type. JSON goes through
 * StiDataColumnJsonConverter, which writes the type as a string.
 */
using System;
using System.ComponentModel;
using Newtonsoft.Json;

namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StiDataColumnJsonConverter))]
    public class StiDataColumn : ICloneable
    {
        #region Methods
        public object Clone()
        {
            // Shallow copy: the name strings and the Type reference are shared with the original.
            return this.MemberwiseClone();
        }

        public override string ToString() => this.Name;

        public StiDataColumn()
        {
        }

        public StiDataColumn(string name, Type type)
        {
            // With one name, Name and NameInSource both receive it.
            this.Name = this.NameInSource = name;
            this.Type = type;
        }

        public StiDataColumn(string nameInSource, string name, Type type)
        {
            this.NameInSource = nameInSource;
            this.Name = name;
            this.Type = type;
        }
        #endregion

        #region Properties
        [DefaultValue(null)]
        public string NameInSource { get; set; }

        [DefaultValue(null)]
        public string Name { get; set; }

        [DefaultValue(null)]
        public Type Type { get; set; }
        #endregion
    }
}
