/*
 * Root of the serializable form objects. It writes a type id equal to the runtime class's simple
 * name, and LoadAsBase reads that id back, resolves it to a class in this assembly, creates an
 * instance through a non-public constructor and lets the instance load its own properties.
 * Resolved names are cached in a static concurrent dictionary shared across threads. Clone is a
 * shallow memberwise copy that subclasses extend.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Stimulsoft.Form.Serialization;

namespace Stimulsoft.Form.Elements.Base
{
    public abstract class StiFormObject : IStiSerializable, ICloneable
    {
        #region Fields
        /// <summary>
        /// Maps simple type names to types. Only successful lookups are stored, so an unknown id
        /// rescans the assembly on every request.
        /// </summary>
        private static readonly ConcurrentDictionary<string, Type> formObjectTypes = new ConcurrentDictionary<string, Type>();
        protected static readonly string TypeIdPropertyName = "!Type";
        #endregion Fields

        #region Methods
        /// <summary>
        /// The simple name carries no namespace. Two same-named classes in this assembly would both
        /// match in GetObjectType, whose SingleOrDefault would then throw, so resolving that id
        /// yields null.
        /// </summary>
        public string TypeId => GetType().Name;

        public virtual void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
        {
            objectToSaveInto.WriteTypeId(TypeIdPropertyName, TypeId);
        }

        public virtual void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
        {
        }

        public virtual object Clone()
        {
            return this.MemberwiseClone();
        }

        /// <summary>
        /// Scans every type of the assembly that holds StiFormObject, not only form objects. Any
        /// exception, including several matches or a type-load failure, yields null. GetOrAdd
        /// returns the entry already present if another thread cached it first.
        /// </summary>
        private static Type GetObjectType(string objectTypeId)
        {
            Type objectType;
            if (!formObjectTypes.TryGetValue(objectTypeId, out objectType))
            {
                try
                {
                    var matchingType =
                        typeof(StiFormObject).Assembly.GetTypes()
                            .Where(type => type.Name == objectTypeId)
                            .SingleOrDefault();
                    objectType = matchingType == null ? null : formObjectTypes.GetOrAdd(objectTypeId, matchingType);
                }
                catch
                {
                    objectType = null;
                }
            }
            return objectType;
        }

        public static TBase LoadAsBase<TBase>(IStiSerializedObject serializedObject) where TBase : StiFormObject
        {
            var typeId = serializedObject.ReadTypeId(TypeIdPropertyName);
            // An id that resolves to nothing becomes a SerializationException carrying the id.
            var type = GetObjectType(typeId) ?? throw new SerializationException($"Type \"{typeId}\" was not found.");

            // nonPublic allows the protected constructors used throughout this hierarchy. If the
            // found type is not a TBase, the cast throws InvalidCastException.
            var result = (TBase)Activator.CreateInstance(type, nonPublic: true);
            result.LoadFromSerializedObject(serializedObject);

            return result;
        }

        /// <summary>
        /// Ignores any stored type id and always creates TSpecific itself, so the caller must know
        /// the exact class.
        /// </summary>
        internal static TSpecific LoadAsSpecific<TSpecific>(IStiSerializedObject serializedObject) where TSpecific : StiFormObject
        {
            var specific = (TSpecific)Activator.CreateInstance(typeof(TSpecific), nonPublic: true);
            specific.LoadFromSerializedObject(serializedObject);
            return specific;
        }
        #endregion Methods

        #region Constructors
        protected StiFormObject()
        {
        }
        #endregion Constructors
    }
}
