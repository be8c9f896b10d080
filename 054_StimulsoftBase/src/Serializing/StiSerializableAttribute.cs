using System;

namespace Stimulsoft.Base.Serializing
{
    /// <summary>
    /// Marks a class, property or enum member that StiSerializing writes and reads, with how its value is
    /// written and into which kinds of output.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Interface | AttributeTargets.Field)]
    public sealed class StiSerializableAttribute : Attribute
    {
        #region Properties
        public StiSerializationVisibility Visibility { get; }

        public StiSerializeTypes SerializeType { get; }
        #endregion

        #region Constructors
        public StiSerializableAttribute() : this(StiSerializationVisibility.Content, StiSerializeTypes.SerializeToAll)
        {
        }

        public StiSerializableAttribute(StiSerializationVisibility visibility) : this(visibility, StiSerializeTypes.SerializeToAll)
        {
        }

        public StiSerializableAttribute(StiSerializeTypes serializeType) : this(StiSerializationVisibility.Content, serializeType)
        {
        }

        public StiSerializableAttribute(StiSerializationVisibility visibility, StiSerializeTypes serializeType)
        {
            this.Visibility = visibility;
            this.SerializeType = serializeType;
        }
        #endregion
    }
}
