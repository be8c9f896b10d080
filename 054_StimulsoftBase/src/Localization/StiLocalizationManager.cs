/*
 * Keeps localized strings as named sections of key/value pairs and moves them between memory, XML
 * and a DataSet. The XML form has a root element Localization with language, description and
 * cultureName attributes, one child element per section and one grandchild per key whose text is
 * the value; Save writes this shape and Load reads it back. Compare aligns one manager's sections
 * and keys to another's and reports each change as a line of text. GetCurrentLocalization picks a
 * file from a localization folder, by exact name when the static Localization setting is filled
 * and otherwise by the current culture, and loads it.
 */
using System;
using System.Text;
using System.IO;
using System.Data;
using System.Xml;
using System.Collections;
using Microsoft.Win32;
using System.Globalization;

namespace Stimulsoft.Base.Localization
{
    /// <summary>
    /// Flags choosing which edits Compare may make; All permits both adding and deleting.
    /// </summary>
    [Flags]
    public enum StiCompareActions
    {
        Add = 0x0001,
        Delete = 0x0002,
        All = Add | Delete
    }

	public class StiLocalizationManager
	{
		/// <summary>
		/// Maps section name to an inner SortedList of key to value; both levels stay sorted by
		/// key, so Save, ToDataSet, GetSections and GetKeys list entries in that order.
		/// </summary>
		private SortedList sections = new SortedList();
		
		private static bool searchLocalizationFromRegistry = true;
		public static bool SearchLocalizationFromRegistry
		{
			get
			{
				return searchLocalizationFromRegistry;
			}
			set
			{
				searchLocalizationFromRegistry = value;
			}
		}

        private static string directoryLocalization = "Localization";
        public static string DirectoryLocalization
        {
            get
            {
                return directoryLocalization;
            }
            set
            {
                directoryLocalization = value;
            }
        }

		private static string localization = String.Empty;
		public static string Localization
		{
			get
			{
				return localization;
			}
			set
			{
				localization = value;
			}
		}

		private string language;
		public string Language
		{
			get
			{
				return language;
			}
			set
			{
				this.language = value;
			}
		}

		private string description;
		public string Description
		{
			get
			{
				return description;
			}
			set
			{
				description = value;
			}
		}

		private string cultureName;
		public string CultureName
		{
			get
			{
				return cultureName;
			}
			set
			{
				cultureName = value;
			}
		}

        /// <summary>
        /// Returns a folder path from a machine registry value only when the configured folder does
        /// not exist, registry search is enabled and the stored path exists; in every other case
        /// the result is null.
        /// </summary>
        public static string GetDirectoryLocalization()
        {
            if (!Directory.Exists(StiLocalizationManager.DirectoryLocalization))
            {
                if (StiLocalizationManager.SearchLocalizationFromRegistry)
                {
                    RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Stimulsoft\GalreniaReport.Net");
                    if (key != null)
                    {
                        string str = (string)key.GetValue("Localization");
                        if (str != null)
                        {
                            if (Directory.Exists(str))
                            {
                                return str;
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Creates an empty section only when none exists under that name, so repeated calls leave
        /// existing content untouched.
        /// </summary>
        public void AddSection(string section)
        {
            SortedList list = this.sections[section] as SortedList;
            if (list == null)
            {
                list = new SortedList();
                this.sections.Add(section, list);
            }
        }

        /// <summary>
        /// The inner SortedList.Add throws ArgumentException when the key already exists in that
        /// section.
        /// </summary>
        public void Add(string section, string key, string value)
		{
            this.AddSection(section);
            SortedList list = this.sections[section] as SortedList;
            list.Add(key, value);
		}

		/// <summary>
		/// Replaces all content: each table becomes a section named after it, with column 0 as key
		/// and column 1 as value. A repeated key within one table makes SortedList.Add throw, and
		/// values that are not strings later read back as null through GetValue.
		/// </summary>
		public void FromDataSet(DataSet dataSet)
		{
			this.sections.Clear();
			foreach (DataTable table in dataSet.Tables)
			{
				SortedList list = new SortedList();
				this.sections.Add(table.TableName, list);
				foreach (DataRow row in table.Rows)
				{
					list.Add(row[0], row[1]);
				}
			}
		}
        
        /// <summary>
        /// Each section becomes a table with string columns Key and Value, one row per entry, in
        /// sorted key order.
        /// </summary>
        public DataSet ToDataSet()
		{
			DataSet dataSet = new DataSet();
			for (int i = 0; i < this.sections.Count; i++)
			{
				SortedList list = this.sections.GetByIndex(i) as SortedList;
				string name = this.sections.GetKey(i) as string;

				DataTable table = new DataTable(name);
				table.Columns.Add("Key", typeof(string));
				table.Columns.Add("Value", typeof(string));
				dataSet.Tables.Add(table);

				for (int j = 0; j < list.Count; j++)
				{
					string key = list.GetKey(j) as string;
					string value = list.GetByIndex(j) as string;
					DataRow row = table.NewRow();
					row["Key"] = key;
					row["Value"] = value;
					table.Rows.Add(row);
				}
			}

			return dataSet;
		}

		/// <summary>
		/// FileMode.Create overwrites an existing file of that name.
		/// </summary>
		public void Save(string file)
		{
			FileStream stream = new FileStream(file, FileMode.Create);
			this.Save(stream);
			stream.Close();
		}
        
        /// <summary>
        /// Header attributes come first, then each section as an element holding one element per
        /// key, so section and key names become XML element names. Closing the writer also closes
        /// the stream passed in.
        /// </summary>
        public void Save(Stream stream)
		{
			XmlTextWriter writer = new XmlTextWriter(stream, Encoding.UTF8);
			writer.Formatting = Formatting.Indented;
			writer.WriteStartDocument(true);
			writer.WriteStartElement("Localization");
			writer.WriteAttributeString("language", this.language);
			writer.WriteAttributeString("description", this.description);
			writer.WriteAttributeString("cultureName", this.cultureName);

			for (int i = 0; i < this.sections.Count; i++)
			{
				SortedList list = this.sections.GetByIndex(i) as SortedList;
				string name = this.sections.GetKey(i) as string;
				writer.WriteStartElement(name);

				for (int j = 0; j < list.Count; j++)
				{
					string key = list.GetKey(j) as string;
					string value = list.GetByIndex(j) as string;
	
					writer.WriteStartElement(key);
					writer.WriteString(value);
					writer.WriteEndElement();
				}

				writer.WriteEndElement();
			}

			writer.WriteEndElement();

			writer.Flush();
			writer.Close();
		}


		public void Load(string file)
		{
			FileStream stream = new FileStream(file, FileMode.Open, FileAccess.Read);
			this.Load(stream);
			stream.Close();
		}

		/// <summary>
		/// The three reads step over the XML declaration and the whitespace after it to reach the
		/// root element, the layout Save produces; if that node is not Localization, the manager is
		/// left empty.
		/// </summary>
		public void Load(Stream stream)
		{
			this.sections.Clear();

			XmlTextReader reader = new XmlTextReader(stream);
			reader.DtdProcessing = DtdProcessing.Prohibit;
			reader.XmlResolver = null;
			reader.Read();
			reader.Read();
			reader.Read();
			if (reader.Name == "Localization")
			{
				this.language = reader.GetAttribute("language");
				this.description = reader.GetAttribute("description");
				this.cultureName = reader.GetAttribute("cultureName");

				string section = string.Empty;
				// Elements at depth 1 set the current section; deeper elements are keys whose text
				// ReadString collects and Add stores under that section.
				while (reader.Read())
				{
					if (reader.IsStartElement())
					{
						string name = reader.Name;

						if (reader.Depth == 1)
						{
							section = name;
						}
						else
						{
							this.Add(section, name, reader.ReadString());
						}
					}
					// After ReadString the reader sits on the key's end tag, and this read
					// together with the loop's own moves past it and the indentation that follows.
					reader.Read();
				}
			}
			else
			{
				return;
			}
		}

		/// <summary>
		/// Reads only the root's three attributes, positioned with the same three reads as Load; a
		/// missing file yields Default, English and en.
		/// </summary>
		public static void GetParam(string file, out string language, out string description, out string cultureName)
		{
			if (File.Exists(file))
			{
				FileStream stream = new FileStream(file, FileMode.Open, FileAccess.Read);
                
				XmlTextReader reader = new XmlTextReader(stream);
				reader.DtdProcessing = DtdProcessing.Prohibit;
				reader.XmlResolver = null;
				reader.Read();
				reader.Read();
				reader.Read();

				language = reader.GetAttribute("language");
				description = reader.GetAttribute("description");
				cultureName = reader.GetAttribute("cultureName");

				stream.Close();
			}
			else
			{
				language = "Default";
				description = "English";
				cultureName = "en";
			}
		}

		/// <summary>
		/// Null means the section or key is missing or the stored value is not a string; Compare
		/// relies on this to detect missing keys.
		/// </summary>
		public string GetValue(string section, string key)
		{
            SortedList list = this.sections[section] as SortedList;
            if (list == null)
            {
                return null;
            }
            return list[key] as string;
		}

        /// <summary>
        /// Returns a copy of the section names in sorted order, so callers may add or remove
        /// sections while looping over the result.
        /// </summary>
        public string[] GetSections()
        {
            string[] str = new string[this.sections.Count];
            this.sections.Keys.CopyTo(str, 0);
            return str;
        }

        /// <summary>
        /// Null, not an empty array, signals an unknown section.
        /// </summary>
        public string[] GetKeys(string section)
		{
            SortedList list = this.sections[section] as SortedList;
            if (list == null)
            {
                return null;
            }
            string[] str = new string[list.Count];
            list.Keys.CopyTo(str, 0);
            return str;
		}

		public string[] Compare(StiLocalizationManager templateManager, StiLocalizationManager dataManager)
		{
			return Compare(templateManager, dataManager, StiCompareActions.All);
		}

        /// <summary>
        /// Changes only dataManager; the instance it is called on takes no part. Missing sections
        /// are added, extra sections removed, then for each template section missing keys are
        /// copied with the template value and keys the template lacks are removed. For template {A:
        /// x, y} and data {A: x, z; B} with All, the result is "Del Section: B", "A=Add Key:y",
        /// "A=Del Key:z".
        /// </summary>
        public string[] Compare(StiLocalizationManager templateManager, StiLocalizationManager dataManager, StiCompareActions action)
		{
            ArrayList info = new ArrayList();

            // Compare sections
            string[] sections = templateManager.GetSections();
            foreach (string section in sections)
            {
                if (dataManager.GetSection(section) == null)
                {
                    if ((action & StiCompareActions.Add) != 0)
                    {
                        dataManager.AddSection(section);
                        info.Add("Add Section: " + section);
                    }
                }
            }

            sections = dataManager.GetSections();
            foreach (string section in sections)
            {
                if (templateManager.GetSection(section) == null)
                {
                    if ((action & StiCompareActions.Delete) != 0)
                    {
                        dataManager.RemoveSection(section);
                        info.Add("Del Section: " + section);
                    }
                }
            }

            sections = templateManager.GetSections();
            foreach (string section in sections)
            {
                string[] keys = templateManager.GetKeys(section);
                foreach (string key in keys)
                {
                    if (dataManager.GetValue(section, key) == null)
                    {
                        if ((action & StiCompareActions.Add) != 0)
                        {
                            dataManager.Add(section, key, templateManager.GetValue(section, key));
                            info.Add(section + "=Add Key:" + key);
                        }
                    }
                }

                keys = dataManager.GetKeys(section);
                // A template section still absent from dataManager, as happens when Add is not
                // allowed, has no keys to prune.
                if (keys == null)
                {
                    continue;
                }
                foreach (string key in keys)
                {
                    if (templateManager.GetValue(section, key) == null)
                    {
                        if ((action & StiCompareActions.Delete) != 0)
                        {
                            // The keys come from a copied array, so removing entries from the live
                            // list inside this loop is allowed.
                            SortedList s = dataManager.sections[section] as SortedList;
                            s.Remove(key);
                            info.Add(section + "=Del Key:" + key);
                        }
                    }
                }
            }
            return (string[])info.ToArray(typeof(string));
		}
        
        
        /// <summary>
        /// Looks in DirectoryLocalization first and falls back to a folder path stored in a machine
        /// registry value.
        /// </summary>
        public static StiLocalizationManager GetCurrentLocalization()
        {
			StiLocalizationManager mg = new StiLocalizationManager();

            DirectoryInfo dir = null;
            if (System.IO.Directory.Exists(StiLocalizationManager.DirectoryLocalization))
            {
                dir = new DirectoryInfo(StiLocalizationManager.DirectoryLocalization);
            }
            
            // Search localization template from registry
            if (dir == null || !dir.Exists)
            {
                RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Stimulsoft\StimulsoftReports.Net");
                if (key != null)
                {
                    string str = key.GetValue("Localization") as string;
                    if (str != null && Directory.Exists(str))
                    {
                        dir = new DirectoryInfo(str);
                    }
                }
            }

			if (dir != null && dir.Exists)
			{
				FileInfo[] files = dir.GetFiles();
				if (StiLocalizationManager.Localization.Length > 0)
				{
					foreach (FileInfo fl in files)
					{
						if (fl.Name == StiLocalizationManager.Localization)
						{
							mg.Load(fl.FullName);
							return mg;
						}
					}
				}
				else
				{
                    // Without an explicit name, a file matches when the part of its name before
                    // the first dot equals the culture name or its two-letter language; under
                    // de-DE both de-DE.xml and de.xml match, and whichever GetFiles lists first is
                    // loaded.
                    string strCulture = System.Globalization.CultureInfo.CurrentCulture.Name;
                    string strLang = System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName;

					foreach (FileInfo fl in files)
					{
						int dotIndex = fl.Name.IndexOf(".");
						string _fileName = dotIndex >= 0 ? fl.Name.Substring(0, dotIndex) : fl.Name;
                        if (_fileName == strCulture || _fileName == strLang)
						{
							mg.Load(fl.FullName);
							return mg;
						}
					}
				}
			}
			// Null when no folder is found or no file matches.
			return null;
        }

        /// <summary>
        /// Returns the live inner list, not a copy, so changes made through it affect this manager.
        /// </summary>
        public SortedList GetSection(string section)
        {
            return this.sections[section] as SortedList;
        }

        public void RemoveSection(string section)
        {
            this.sections.Remove(section);
        }
    }
}
