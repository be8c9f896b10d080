/*
 * Keeps the static settings of StiServerConfig in step with an XML file, by default server.config
 * in the server root folder. LoadAndSaveIfRequired reads the file, or creates it from the current
 * values when it is missing, and remembers the file's size and write time so later calls return
 * early while the file is unchanged. Reading and writing both walk the nested types of
 * StiServerConfig by reflection: each nested type becomes an element, and each public static field
 * or writable property becomes a child element named after it. Saving writes only values that
 * differ from their DefaultValue, and loading leaves any member the file does not mention
 * unchanged.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
	public static class StiServerConfigFromFileLoader
	{
        #region Fields

	    private const string configurationFileName = "server.config";

        /// <summary>
        /// The size and UTC write time recorded by the last load or save that completed; both must
        /// still match for the early return.
        /// </summary>
        private static long lastSize;

	    private static DateTime? lastWriteTime;

        /// <summary>
        /// The lock name passed to every StiMutex in this class, so checking, loading and saving
        /// share one lock.
        /// </summary>
        private const string mutexGuid = "F34948B4-2B74-45B9-8BCF-4503EE035101";

        public static bool IsInitialized { get; private set; }

        #endregion

        #region Methods

        public static void LoadAndSaveIfRequired(string fileName = null)
		{
			if (string.IsNullOrEmpty(fileName))
			    fileName = GetConfigurationFileName();

            var info = new FileInfo(fileName);

            // Work is skipped only after a completed pass and while the file exists with the same
            // length and write time; if Load or Save throws below, the flag and the recorded
            // values stay as they were.
            if (IsInitialized && info.Exists && info.Length == lastSize && info.LastWriteTimeUtc == lastWriteTime)
                return;

            using (new StiMutex(mutexGuid))
			{
				try
				{
					// A missing file is created from the in-memory values, so it holds whatever
					// currently differs from the defaults.
					if (File.Exists(fileName))
						Load(fileName);

					else
						Save(fileName);

					IsInitialized = true;

				    lastSize = info.Length;

				    lastWriteTime = info.LastWriteTimeUtc;
				}
				catch (Exception exception)
				{
					StiLog.WriteException(exception);
				}
			}
		}

		private static string GetConfigurationFileName()
		{
			return Path.Combine(StiServerFile.Root.GetFolder(), configurationFileName);
		}

		#region Loading

		internal static void Load()
		{
			Load(GetConfigurationFileName());
		}

		internal static void Load(string path)
		{
			LoadFromString(File.ReadAllText(path));
		}

		internal static void LoadFromString(string content)
		{
			using (new StiMutex(mutexGuid))
			{
				CultureInfo cultureTemp = null;

				try
				{
					cultureTemp = Thread.CurrentThread.CurrentCulture;
					// Convert.ChangeType in LoadTypes uses the current culture, so it is fixed to
					// en-US while parsing, and "1.5" reads as one and a half; the finally block
					// restores the caller's culture.
					Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US", false);

					var document = XDocument.Parse(content);
					// Only a root named Configuration is read; with any other root, LoadTypes
					// receives null and throws, which is logged and applies nothing.
					var configuration = document.Elements().FirstOrDefault(e => e.Name == "Configuration");
					
					LoadTypes(configuration, typeof(StiServerConfig));
				}
				catch (Exception exception)
				{
					StiLog.WriteException(exception);
				}
				finally
				{
					if (cultureTemp != null)
						Thread.CurrentThread.CurrentCulture = cultureTemp;
				}
			}
		}

		/// <summary>
		/// An element with children is matched to a nested type of the same name and walked
		/// recursively. A leaf element goes to a static non-constant field, or failing that to a
		/// writable static property. For example,
		/// &lt;Smtp&gt;&lt;Port&gt;25&lt;/Port&gt;&lt;/Smtp&gt; finds the nested type Smtp and sets
		/// Port to 25 through Convert.ChangeType. Names with no match are skipped.
		/// </summary>
		private static void LoadTypes(XElement element, Type parentType)
		{
			foreach (var configSection in element.Elements())
			{
				if (configSection.HasElements)
				{
					var nestedType = parentType.GetNestedType(configSection.Name.LocalName);
				    if (nestedType != null)
				        LoadTypes(configSection, nestedType);
				}
				else
				{
					// Caught per element, so one bad value is logged while the other elements
					// still load.
					try
					{
						var field = parentType.GetField(configSection.Name.LocalName);
						if (field != null && !field.IsLiteral)
						{
							object value = null;
						    if (field.FieldType.IsEnum)
						        value = Enum.Parse(field.FieldType, configSection.Value);
						    else
						        value = Convert.ChangeType(configSection.Value, field.FieldType);

						    field.SetValue(null, value);
						}
						else
						{
							var property = parentType.GetProperty(configSection.Name.LocalName);
							if (property != null && property.CanWrite)
							{
								object value = null;
                                if (property.PropertyType.IsEnum)
                                    value = Enum.Parse(property.PropertyType, configSection.Value);
                                else
                                    value = Convert.ChangeType(configSection.Value, property.PropertyType);

                                property.SetValue(null, value, null);
							}
						}
					}
					catch (Exception exception)
					{
						StiLog.WriteException(exception);
					}
				}
			}
		}

		private static bool IsObsolete(this FieldInfo field)
		{
			return field.GetCustomAttribute(typeof(ObsoleteAttribute)) != null;
		}

		private static bool IsObsolete(this PropertyInfo property)
		{
			return property.GetCustomAttribute(typeof(ObsoleteAttribute)) != null;
		}

		#endregion

		#region Saving

		public static void Save()
		{
			Save(GetConfigurationFileName());
		}

		private static void Save(string path)
		{
			File.WriteAllText(path, SaveToString());
		}

		internal static string SaveToString()
		{
			using (new StiMutex(mutexGuid))
			{
				CultureInfo cultureTemp = null;

				try
				{
					cultureTemp = Thread.CurrentThread.CurrentCulture;
					Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US", false);

					var configuration = new	XElement("Configuration");
					
					SaveTypes(configuration, typeof(StiServerConfig));
					
					return new XDocument(configuration).ToString();
				}
				catch (Exception exception)
				{
					StiLog.WriteException(exception);
					// On any error the result is empty, and Save then writes that empty text to
					// the file.
					return string.Empty;
				}
				finally
				{
					if (cultureTemp != null)
						Thread.CurrentThread.CurrentCulture = cultureTemp;
				}
			}
		}

		public static void Reset()
		{
			Reset(typeof(StiServerConfig));
		}

		/// <summary>
		/// Resets members of nested types at every depth but not members declared directly on
		/// StiServerConfig. Members without a DefaultValue keep their value. TimeSpan, constant,
		/// read-only and obsolete members are skipped, the same filter SaveTypes applies.
		/// </summary>
		private static void Reset(Type parentType)
		{
			foreach (var type in parentType.GetNestedTypes())
			{
				foreach (var field in type.GetFields())
				{
					if (field.FieldType == typeof(TimeSpan) || field.IsLiteral)
						continue;

                    if (field.IsObsolete())
                        continue;

					var defaultValue = field.GetCustomAttributes(typeof(DefaultValueAttribute), true).FirstOrDefault() as DefaultValueAttribute;
					if (defaultValue != null)
						field.SetValue(null, defaultValue.Value);
				}

				foreach (var property in type.GetProperties())
				{
					if (property.PropertyType == typeof(TimeSpan) || !property.CanWrite)
						continue;

                    if (property.IsObsolete())
                        continue;

					var defaultValue = property.GetCustomAttributes(typeof(DefaultValueAttribute), true).FirstOrDefault() as DefaultValueAttribute;
					if (defaultValue != null)
						property.SetValue(null, defaultValue.Value, null);
				}

				Reset(type);
			}
		}

		private static void SaveTypes(XElement element, Type parentType)
		{
			foreach (var configSection in parentType.GetNestedTypes())
			{
				var configSectionElement = new XElement(configSection.Name);

				foreach (var field in configSection.GetFields())
				{
					if (field.FieldType == typeof(TimeSpan) || field.IsLiteral)
						continue;

                    if (field.IsObsolete())
                        continue;

					var value = field.GetValue(null);

					var defaultValue = field.GetCustomAttributes(typeof(DefaultValueAttribute), true).FirstOrDefault() as DefaultValueAttribute;
					// Equals compares boxed values, so an int default never equals a long value;
					// DefaultValue(30) against 30L is unequal, and such a member is always
					// written.
					if (defaultValue == null || !Equals(defaultValue.Value, value))
					{
						var valueElement = new XElement(field.Name, value);
						configSectionElement.Add(valueElement);
					}
				}

				foreach (var property in configSection.GetProperties())
				{
					if (property.PropertyType == typeof(TimeSpan) || !property.CanWrite)
						continue;

                    if (property.IsObsolete())
                        continue;

					var value = property.GetValue(null, null);

					var defaultValue = property.GetCustomAttributes(typeof(DefaultValueAttribute), true).FirstOrDefault() as DefaultValueAttribute;
					if (defaultValue == null || !Equals(defaultValue.Value, value))
					{
						var valueElement = new XElement(property.Name, value);
						configSectionElement.Add(valueElement);
					}
				}

				SaveTypes(configSectionElement, configSection);

				// A section whose members and subsections all hold defaults adds no element, so an
				// all-default configuration saves as an empty Configuration root.
				if (configSectionElement.Elements().Any())
					element.Add(configSectionElement);
			}
		}
		#endregion

		/// <summary>
		/// With the flag cleared, the next LoadAndSaveIfRequired reloads even if the file is
		/// unchanged.
		/// </summary>
		public static void ResetInitialization()
        {
            IsInitialized = false;
        }
        #endregion
    }
}
