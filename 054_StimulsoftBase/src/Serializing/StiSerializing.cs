using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;

namespace Stimulsoft.Base.Serializing
{
    /// <summary>
    /// Writes objects to XML and reads them back through their StiSerializable properties.
    /// The root element is StiSerializer, with the version, the type and the application (the
    /// kind of content) as attributes. Each property is an element named after it:
    /// simple values are its text, objects are nested elements ("type" names the class of a
    /// Class value), lists carry isList and count and hold one element per item, and a
    /// Reference value points with isRef at the Ref number of an object written elsewhere.
    /// </summary>
    public class StiSerializing
    {
        #region Consts
        private const string RootName = "StiSerializer";
        private const string Version = "1.02";
        #endregion

        #region Fields
        private Dictionary<object, int> refIds;
        private Dictionary<int, object> refObjects;
        private List<Action> refFixups;
        private StiSerializeTypes serializeTypes;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets a value which, when true, makes Deserialize throw a
        /// StiFileContentMismatchException for XML that holds another application's content.
        /// </summary>
        public static bool ThrowExceptionOnContentMismatch { get; set; } = true;

        public StiObjectStringConverter Converter { get; }

        /// <summary>
        /// Gets or sets a value which, when true, writes properties in the order of their names.
        /// </summary>
        public bool SortProperties { get; set; } = true;

        /// <summary>
        /// Gets or sets a value which, when true, writes only properties that carry the
        /// StiSerializable attribute; otherwise every readable and writable public property.
        /// </summary>
        public bool CheckSerializable { get; set; } = true;

        /// <summary>
        /// Gets or sets a value which, when true, writes the items of a list even when the item
        /// class itself carries no StiSerializable attribute.
        /// </summary>
        public bool IgnoreSerializableForContainer { get; set; }
        #endregion

        #region Events
        /// <summary>
        /// Raised for each object before its properties are written.
        /// </summary>
        public event EventHandler Serializing;

        /// <summary>
        /// Raised for each object before its properties are read.
        /// </summary>
        public event EventHandler Deserializing;

        public event StiTypeNotFoundEventHandler TypeNotFound;

        public event StiPropertyNotFoundEventHandlers PropertyNotFound;
        #endregion

        #region Methods.Serialize
        public void Serialize(object obj, string path, string application)
        {
            using (var stream = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                Serialize(obj, stream, application);
            }
        }

        public void Serialize(object obj, Stream stream, string application)
        {
            Serialize(obj, stream, application, StiSerializeTypes.SerializeToAll);
        }

        public void Serialize(object obj, Stream stream, string application, StiSerializeTypes types)
        {
            var writer = new XmlTextWriter(stream, Encoding.UTF8);
            Serialize(obj, writer, application, types, StiSerializeHeaders.All);
            writer.Flush();
        }

        public void Serialize(object obj, TextWriter textWriter, string application)
        {
            Serialize(obj, textWriter, application, StiSerializeTypes.SerializeToAll);
        }

        public void Serialize(object obj, TextWriter textWriter, string application, StiSerializeTypes types)
        {
            Serialize(obj, textWriter, application, types, StiSerializeHeaders.All);
        }

        public void Serialize(object obj, TextWriter textWriter, string application, StiSerializeTypes types, StiSerializeHeaders headers)
        {
            var writer = new XmlTextWriter(textWriter);
            Serialize(obj, writer, application, types, headers);
            writer.Flush();
        }

        public void Serialize(object obj, XmlTextWriter writer, string application)
        {
            Serialize(obj, writer, application, StiSerializeTypes.SerializeToAll, StiSerializeHeaders.All);
        }

        public void Serialize(object obj, XmlTextWriter writer, string application, StiSerializeTypes types)
        {
            Serialize(obj, writer, application, types, StiSerializeHeaders.All);
        }

        public void Serialize(object obj, XmlTextWriter writer, string application, StiSerializeTypes types, StiSerializeHeaders headers)
        {
            serializeTypes = types;
            refIds = new Dictionary<object, int>(ReferenceComparer.Instance);
            CollectReferences(obj);

            writer.Formatting = Formatting.Indented;
            writer.WriteStartDocument((headers & StiSerializeHeaders.StandaloneAttribute) != 0);
            writer.WriteStartElement(RootName);

            if ((headers & StiSerializeHeaders.Version) != 0)
                writer.WriteAttributeString("version", Version);

            if ((headers & StiSerializeHeaders.Type) != 0)
                writer.WriteAttributeString("type", "Net");

            if ((headers & StiSerializeHeaders.Application) != 0)
                writer.WriteAttributeString("application", application);

            WriteProperties(writer, obj);

            writer.WriteEndElement();
            writer.WriteEndDocument();
            writer.Flush();
        }
        #endregion

        #region Methods.Deserialize
        public void Deserialize(object obj, string path, string application)
        {
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                Deserialize(obj, stream, application);
            }
        }

        public void Deserialize(object obj, Stream stream, string application)
        {
            var reader = new XmlTextReader(stream);
            Deserialize(obj, reader, application);
        }

        public void Deserialize(object obj, TextReader textReader, string application)
        {
            var reader = new XmlTextReader(textReader);
            Deserialize(obj, reader, application);
        }

        public void Deserialize(object obj, XmlTextReader reader, string application)
        {
            reader.DtdProcessing = DtdProcessing.Prohibit;
            reader.XmlResolver = null;

            var document = new XmlDocument();
            document.Load(reader);

            var root = document.DocumentElement;
            if (root == null || root.Name != RootName)
            {
                if (ThrowExceptionOnContentMismatch) throw new StiFileContentMismatchException();
                return;
            }

            var rootApplication = root.GetAttribute("application");
            if (!string.IsNullOrEmpty(rootApplication) && !string.IsNullOrEmpty(application) && rootApplication != application)
            {
                if (ThrowExceptionOnContentMismatch) throw new StiFileContentMismatchException();
                return;
            }

            refObjects = new Dictionary<int, object>();
            refFixups = new List<Action>();

            ReadProperties(root, obj);

            foreach (var fixup in refFixups)
            {
                fixup();
            }
            refFixups = null;
            refObjects = null;
        }

        /// <summary>
        /// Drops what the last Serialize or Deserialize call kept.
        /// </summary>
        public void Close()
        {
            refIds = null;
            refObjects = null;
            refFixups = null;
        }
        #endregion

        #region Methods.Properties
        private IEnumerable<PropertyInfo> GetProperties(Type type)
        {
            var props = type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.GetIndexParameters().Length == 0 && p.CanRead);

            if (SortProperties)
                props = props.OrderBy(p => p.Name, StringComparer.Ordinal);

            return props;
        }

        private StiSerializableAttribute GetSerializable(PropertyInfo prop)
        {
            var attr = (StiSerializableAttribute)Attribute.GetCustomAttribute(prop, typeof(StiSerializableAttribute), true);
            if (attr != null) return attr;

            if (CheckSerializable || !prop.CanWrite) return null;
            return new StiSerializableAttribute();
        }

        private bool IsSerialized(PropertyInfo prop, StiSerializableAttribute attr)
        {
            if (attr == null || attr.Visibility == StiSerializationVisibility.None) return false;
            if ((attr.SerializeType & serializeTypes) == 0) return false;

            var nonSerialized = (StiNonSerializedAttribute)Attribute.GetCustomAttribute(prop, typeof(StiNonSerializedAttribute), true);
            return nonSerialized == null || nonSerialized.Off;
        }

        private bool IsSimple(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(byte[]) ||
                type == typeof(DateTime) || type == typeof(TimeSpan) || type == typeof(Guid) || typeof(Type).IsAssignableFrom(type))
                return true;

            // An image is written as the base64 text of its bytes (see StiObjectStringConverter).
            if (typeof(Image).IsAssignableFrom(type)) return true;

            // A point of floats is written as "x,y" (see StiObjectStringConverter).
            if (type == typeof(PointF)) return true;

            if (typeof(IList).IsAssignableFrom(type)) return false;

            var converter = TypeDescriptor.GetConverter(type);
            return converter.CanConvertTo(typeof(string)) && converter.CanConvertFrom(typeof(string));
        }

        private static bool IsDefault(PropertyInfo prop, object value)
        {
            var defaultValue = (DefaultValueAttribute)Attribute.GetCustomAttribute(prop, typeof(DefaultValueAttribute), true);
            if (defaultValue != null) return Equals(defaultValue.Value, value);

            var defaultString = (StiDefaultStringValueAttribute)Attribute.GetCustomAttribute(prop, typeof(StiDefaultStringValueAttribute), true);
            return defaultString != null && Equals(defaultString.Value, value);
        }

        private static string GetTypeName(Type type)
        {
            return $"{type.FullName}, {type.Assembly.GetName().Name}";
        }

        private Type FindType(string typeName)
        {
            var type = StiTypeFinder.GetType(typeName);
            if (type != null) return type;

            var e = new StiTypeNotFoundEventArgs(typeName);
            TypeNotFound?.Invoke(this, e);
            return e.Type;
        }
        #endregion

        #region Methods.Write
        private void CollectReferences(object obj)
        {
            if (obj == null || refIds.ContainsKey(obj)) return;

            refIds[obj] = refIds.Count + 1;

            foreach (var prop in GetProperties(obj.GetType()))
            {
                var attr = GetSerializable(prop);
                if (!IsSerialized(prop, attr) || attr.Visibility == StiSerializationVisibility.Reference) continue;
                if (IsSimple(prop.PropertyType)) continue;

                var value = prop.GetValue(obj, null);
                if (value == null) continue;

                if (attr.Visibility == StiSerializationVisibility.List && value is IEnumerable list)
                {
                    foreach (var item in list)
                    {
                        if (item != null && !IsSimple(item.GetType())) CollectReferences(item);
                    }
                }
                else if (!IsSimple(value.GetType()))
                {
                    CollectReferences(value);
                }
            }
        }

        private void WriteProperties(XmlTextWriter writer, object obj)
        {
            Serializing?.Invoke(obj, EventArgs.Empty);

            var custom = obj as IStiSerializable;
            if (custom != null)
            {
                custom.Serialize(Converter, writer);
                return;
            }

            foreach (var prop in GetProperties(obj.GetType()))
            {
                var attr = GetSerializable(prop);
                if (!IsSerialized(prop, attr)) continue;

                var value = prop.GetValue(obj, null);
                if (value == null || IsDefault(prop, value)) continue;

                WriteValue(writer, prop.Name, value, attr.Visibility, prop.PropertyType);
            }
        }

        private void WriteValue(XmlTextWriter writer, string name, object value, StiSerializationVisibility visibility, Type declaredType = null)
        {
            writer.WriteStartElement(name);

            // A reference names an object written elsewhere; an object that only the reference holds (the meters and
            // the interaction of a dashboard element) is written in its place.
            int refId;
            if (visibility == StiSerializationVisibility.Reference && refIds.TryGetValue(value, out refId))
            {
                writer.WriteAttributeString("isRef", refId.ToString());
            }
            else if (IsSimple(value.GetType()))
            {
                // A value of a property typed object (a calculated value) keeps its type.
                if (declaredType == typeof(object))
                    writer.WriteAttributeString("type", GetTypeName(value.GetType()));

                writer.WriteString(Converter.ObjectToString(value) ?? string.Empty);
            }
            // An array (the columns of a relation, a sort) is written as a list whatever its visibility, as it is read.
            else if ((visibility == StiSerializationVisibility.List || value is Array) && value is IEnumerable)
            {
                var items = ((IEnumerable)value).Cast<object>().ToList();
                writer.WriteAttributeString("isList", "true");
                writer.WriteAttributeString("count", items.Count.ToString());

                for (var index = 0; index < items.Count; index++)
                {
                    var item = items[index];
                    if (item == null) continue;

                    if (IsSimple(item.GetType()))
                    {
                        writer.WriteStartElement("value" + index);
                        writer.WriteAttributeString("type", GetTypeName(item.GetType()));
                        writer.WriteString(Converter.ObjectToString(item) ?? string.Empty);
                        writer.WriteEndElement();
                    }
                    else
                    {
                        WriteValue(writer, "value" + index, item, StiSerializationVisibility.Class);
                    }
                }
            }
            else
            {
                if (visibility != StiSerializationVisibility.Content)
                    writer.WriteAttributeString("type", GetTypeName(value.GetType()));

                int id;
                if (refIds.TryGetValue(value, out id))
                    writer.WriteAttributeString("Ref", id.ToString());

                WriteProperties(writer, value);
            }

            writer.WriteEndElement();
        }
        #endregion

        #region Methods.Read
        private void ReadProperties(XmlElement element, object obj)
        {
            Deserializing?.Invoke(obj, EventArgs.Empty);

            var refText = element.GetAttribute("Ref");
            int refId;
            if (!string.IsNullOrEmpty(refText) && int.TryParse(refText, out refId))
                refObjects[refId] = obj;

            var custom = obj as IStiSerializable;
            if (custom != null)
            {
                using (var reader = new XmlTextReader(new StringReader(element.OuterXml)))
                {
                    reader.DtdProcessing = DtdProcessing.Prohibit;
                    reader.XmlResolver = null;
                    reader.MoveToContent();
                    custom.Deserialize(Converter, reader);
                }
                return;
            }

            var type = obj.GetType();
            foreach (var child in element.ChildNodes.OfType<XmlElement>())
            {
                var prop = type.GetProperty(child.Name, BindingFlags.Public | BindingFlags.Instance);
                var attr = prop != null ? GetSerializable(prop) : null;
                if (prop == null || attr == null)
                {
                    PropertyNotFound?.Invoke(this, new StiPropertyNotFoundEventArgs(obj, child.Name, child.InnerText));
                    continue;
                }

                ReadProperty(child, obj, prop, attr.Visibility);
            }
        }

        private void ReadProperty(XmlElement element, object obj, PropertyInfo prop, StiSerializationVisibility visibility)
        {
            var isRef = element.GetAttribute("isRef");
            if (!string.IsNullOrEmpty(isRef))
            {
                int id;
                if (prop.CanWrite && int.TryParse(isRef, out id))
                {
                    refFixups.Add(() =>
                    {
                        object target;
                        if (refObjects.TryGetValue(id, out target)) prop.SetValue(obj, target, null);
                    });
                }
                return;
            }

            if (element.GetAttribute("isList") == "true")
            {
                // An array can't grow: its items are read first, then it is made at their count.
                if (prop.PropertyType.IsArray)
                {
                    var items = element.ChildNodes.OfType<XmlElement>().Select(child => ReadItem(child, null)).ToList();
                    var array = Array.CreateInstance(prop.PropertyType.GetElementType(), items.Count);
                    for (var index = 0; index < items.Count; index++)
                        array.SetValue(items[index], index);

                    if (prop.CanWrite) prop.SetValue(obj, array, null);
                    return;
                }

                var list = prop.GetValue(obj, null) as IList;
                if (list == null && prop.CanWrite && !prop.PropertyType.IsInterface && !prop.PropertyType.IsAbstract)
                {
                    list = Activator.CreateInstance(prop.PropertyType) as IList;
                    prop.SetValue(obj, list, null);
                }
                if (list == null) return;

                if (list.IsFixedSize && list.Count > 0)
                {
                    var index = 0;
                    foreach (var child in element.ChildNodes.OfType<XmlElement>())
                    {
                        if (index < list.Count) list[index] = ReadItem(child, list[index]);
                        index++;
                    }
                    return;
                }

                list.Clear();
                foreach (var child in element.ChildNodes.OfType<XmlElement>())
                {
                    var item = ReadItem(child, null);
                    if (item != null) list.Add(item);
                }
                return;
            }

            var simpleType = prop.PropertyType != typeof(object) ? prop.PropertyType
                : element.HasAttribute("type") ? FindType(element.GetAttribute("type")) : null;
            if (simpleType != null && IsSimple(simpleType))
            {
                if (prop.CanWrite)
                    prop.SetValue(obj, Converter.StringToObject(element.InnerText, simpleType), null);
                return;
            }

            var current = prop.GetValue(obj, null);
            var typeName = element.GetAttribute("type");
            if (!string.IsNullOrEmpty(typeName))
            {
                var valueType = FindType(typeName);
                if (valueType == null) return;

                if (current == null || current.GetType() != valueType)
                {
                    current = CreateInstance(valueType);
                    if (prop.CanWrite) prop.SetValue(obj, current, null);
                }
            }
            else if (current == null && prop.CanWrite && !prop.PropertyType.IsAbstract && !prop.PropertyType.IsInterface)
            {
                current = CreateInstance(prop.PropertyType);
                prop.SetValue(obj, current, null);
            }

            if (current == null) return;

            ReadProperties(element, current);

            if (current.GetType().IsValueType && prop.CanWrite)
                prop.SetValue(obj, current, null);
        }

        private object ReadItem(XmlElement element, object current)
        {
            var typeName = element.GetAttribute("type");
            if (string.IsNullOrEmpty(typeName))
                return current != null && !IsSimple(current.GetType()) ? FillItem(element, current) : element.InnerText;

            var type = FindType(typeName);
            if (type == null) return null;

            if (IsSimple(type)) return Converter.StringToObject(element.InnerText, type);

            if (current == null || current.GetType() != type)
                current = CreateInstance(type);

            return FillItem(element, current);
        }

        /// <summary>
        /// Creates an object to read into: through its parameterless constructor, else through the
        /// constructor marked StiUniversalConstructor (or the first public one) with default
        /// arguments, since the properties are read into it afterwards.
        /// </summary>
        private static object CreateInstance(Type type)
        {
            if (type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                return Activator.CreateInstance(type, true);

            var ctors = type.GetConstructors();
            var ctor = ctors.FirstOrDefault(c => c.IsDefined(typeof(StiUniversalConstructorAttribute), false)) ?? ctors.FirstOrDefault();
            if (ctor == null) return Activator.CreateInstance(type, true);

            var args = ctor.GetParameters().Select(p => p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null).ToArray();
            return ctor.Invoke(args);
        }

        private object FillItem(XmlElement element, object item)
        {
            ReadProperties(element, item);
            return item;
        }
        #endregion

        #region Methods.Helpers
        private sealed class ReferenceComparer : IEqualityComparer<object>
        {
            public static readonly ReferenceComparer Instance = new ReferenceComparer();

            public new bool Equals(object x, object y) => ReferenceEquals(x, y);

            public int GetHashCode(object obj) => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(obj);
        }
        #endregion

        #region Constructors
        public StiSerializing(StiObjectStringConverter converter)
        {
            this.Converter = converter ?? new StiObjectStringConverter();
        }

        public StiSerializing() : this(new StiObjectStringConverter())
        {
        }
        #endregion
    }
}
