#region Using directives
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using Stimulsoft.Base.Serializing;
#endregion

namespace Stimulsoft.Report
{
    /// <summary>
    /// The global options of the report engine, grouped in nested static classes (Engine,
    /// Designer, Dictionary, Export, Print…). The static properties that carry StiSerializable
    /// can be saved to and loaded from an options file.
    /// </summary>
    public static partial class StiOptions
    {
        #region Consts
        private const string RootName = "StiOptions";
        #endregion

        #region Methods.Save
        /// <summary>
        /// Saves the serializable options to the file.
        /// </summary>
        public static void Save(string path)
        {
            using (var stream = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                Save(stream);
            }
        }

        /// <summary>
        /// Saves the serializable options to the stream as XML: one element per nested class,
        /// holding one element per option with its value as text.
        /// </summary>
        public static void Save(Stream stream)
        {
            var converter = new StiObjectStringConverter();
            var writer = new XmlTextWriter(stream, System.Text.Encoding.UTF8);
            writer.Formatting = Formatting.Indented;
            writer.WriteStartDocument();
            writer.WriteStartElement(RootName);

            WriteClass(writer, typeof(StiOptions), converter);

            writer.WriteEndElement();
            writer.WriteEndDocument();
            writer.Flush();
        }

        private static void WriteClass(XmlTextWriter writer, Type type, StiObjectStringConverter converter)
        {
            foreach (var prop in GetOptions(type))
            {
                var value = prop.GetValue(null, null);
                if (value == null) continue;

                writer.WriteElementString(prop.Name, converter.ObjectToString(value) ?? string.Empty);
            }

            foreach (var nestedType in type.GetNestedTypes(BindingFlags.Public).OrderBy(t => t.Name, StringComparer.Ordinal))
            {
                writer.WriteStartElement(nestedType.Name);
                WriteClass(writer, nestedType, converter);
                writer.WriteEndElement();
            }
        }
        #endregion

        #region Methods.Load
        /// <summary>
        /// Loads the options from the file.
        /// </summary>
        public static void Load(string path)
        {
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                Load(stream);
            }
        }

        /// <summary>
        /// Loads the options from the stream. Options that the file does not name keep their
        /// values; names that no option has are skipped.
        /// </summary>
        public static void Load(Stream stream)
        {
            var reader = new XmlTextReader(stream)
            {
                DtdProcessing = DtdProcessing.Prohibit,
                XmlResolver = null
            };

            var document = new XmlDocument();
            document.Load(reader);

            var root = document.DocumentElement;
            if (root == null || root.Name != RootName) return;

            ReadClass(root, typeof(StiOptions), new StiObjectStringConverter());
        }

        private static void ReadClass(XmlElement element, Type type, StiObjectStringConverter converter)
        {
            foreach (var child in element.ChildNodes.OfType<XmlElement>())
            {
                var nestedType = type.GetNestedType(child.Name, BindingFlags.Public);
                if (nestedType != null)
                {
                    ReadClass(child, nestedType, converter);
                    continue;
                }

                var prop = GetOptions(type).FirstOrDefault(p => p.Name == child.Name);
                if (prop == null) continue;

                try
                {
                    prop.SetValue(null, converter.StringToObject(child.InnerText, prop.PropertyType), null);
                }
                catch (FormatException)
                {
                }
                catch (ArgumentException)
                {
                }
            }
        }
        #endregion

        #region Methods.Helpers
        /// <summary>
        /// Returns the static properties of the class that can be read and written and carry
        /// StiSerializable.
        /// </summary>
        private static PropertyInfo[] GetOptions(Type type)
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly)
                .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0 &&
                            p.IsDefined(typeof(StiSerializableAttribute), false))
                .OrderBy(p => p.Name, StringComparer.Ordinal)
                .ToArray();
        }
        #endregion
    }
}
