#region Using

using System;
using System.ComponentModel;

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Newtonsoft.Json.Linq;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Describes a resource of the dictionary: content (an image, a file of data, a font, a report...) stored in the report under a name.
    /// </summary>
    public class StiResource : IStiName, IStiAlias, IStiInherited, ICloneable, IStiJsonReportObject
    {
        #region IStiJsonReportObject
        public JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = new JObject();

            jObject.AddPropertyStringNullOrEmpty(nameof(Name), Name);
            jObject.AddPropertyStringNullOrEmpty(nameof(Alias), Alias);
            jObject.AddPropertyEnum(nameof(Type), Type, StiResourceType.Image);
            jObject.AddPropertyByteArray(nameof(Content), Content);
            jObject.AddPropertyBool(nameof(AvailableInTheViewer), AvailableInTheViewer);
            jObject.AddPropertyStringNullOrEmpty(nameof(Key), Key);

            return jObject;
        }

        public void LoadFromJsonObject(JObject jObject)
        {
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(Name):
                        this.Name = property.DeserializeString();
                        break;

                    case nameof(Alias):
                        this.Alias = property.DeserializeString();
                        break;

                    case nameof(Type):
                        this.Type = property.DeserializeEnum<StiResourceType>();
                        break;

                    case nameof(Content):
                        this.Content = property.DeserializeByteArray();
                        break;

                    case nameof(AvailableInTheViewer):
                        this.AvailableInTheViewer = property.DeserializeBool();
                        break;

                    case nameof(Key):
                        this.Key = property.DeserializeString();
                        break;
                }
            }
        }
        #endregion

        #region ICloneable
        public object Clone()
        {
            var resource = (StiResource)MemberwiseClone();
            resource.Dictionary = null;
            resource.Content = (byte[])Content?.Clone();
            return resource;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the dictionary in which this resource is registered.
        /// </summary>
        [Browsable(false)]
        public StiDictionary Dictionary { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this resource is inherited from a master report.
        /// </summary>
        [Browsable(false)]
        [DefaultValue(false)]
        public bool Inherited { get; set; }

        private string name = string.Empty;
        /// <summary>
        /// Gets or sets the name of the resource.
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        [DefaultValue("")]
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value ?? string.Empty;
            }
        }

        private string alias = string.Empty;
        /// <summary>
        /// Gets or sets the alias of the resource.
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        [DefaultValue("")]
        public string Alias
        {
            get
            {
                return alias;
            }
            set
            {
                alias = value ?? string.Empty;
            }
        }

        /// <summary>
        /// Gets or sets the kind of the content.
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        [DefaultValue(StiResourceType.Image)]
        public StiResourceType Type { get; set; } = StiResourceType.Image;

        /// <summary>
        /// Gets or sets the content of the resource.
        /// </summary>
        [StiSerializable]
        [Browsable(false)]
        public byte[] Content { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the viewer offers the resource to the user.
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        [DefaultValue(false)]
        public bool AvailableInTheViewer { get; set; }

        /// <summary>
        /// Gets or sets the key of the resource.
        /// </summary>
        [StiSerializable]
        [Browsable(false)]
        [DefaultValue(null)]
        public string Key { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the name of the resource as the dictionary shows it: its alias alone with <paramref name="onlyAlias"/>
        /// (when it has one), else as ToString().
        /// </summary>
        public string ToString(bool onlyAlias)
        {
            return onlyAlias && !string.IsNullOrEmpty(Alias) ? Alias : ToString();
        }

        public override string ToString()
        {
            return Name == Alias || string.IsNullOrEmpty(Alias) ? Name : $"{Name} [{Alias}]";
        }

        /// <summary>
        /// Returns a new file connection that reads this resource ("resource://Name") for the data resources
        /// (JSON, XML, CSV, Excel, DBF), or null for the other kinds.
        /// </summary>
        public StiFileDatabase CreateFileDatabase()
        {
            var path = $"resource://{Name}";
            switch (Type)
            {
                case StiResourceType.Json: return new StiJsonDatabase(Name, path);
                case StiResourceType.Xml: return new StiXmlDatabase(Name, null, path);
                case StiResourceType.Csv: return new StiCsvDatabase(Name, path);
                case StiResourceType.Excel: return new StiExcelDatabase(Name, path);
                case StiResourceType.Dbf: return new StiDBaseDatabase(Name, path);
                default: return null;
            }
        }
        #endregion

        #region Constructors
        public StiResource() : this(string.Empty, string.Empty, StiResourceType.Image, null)
        {
        }

        public StiResource(string name, StiResourceType type, byte[] content) : this(name, name, type, content)
        {
        }

        public StiResource(string name, string alias, StiResourceType type, byte[] content)
        {
            this.Name = name;
            this.Alias = alias;
            this.Type = type;
            this.Content = content;
        }

        public StiResource(string name, string alias, StiResourceType type, byte[] content, bool availableInTheViewer) : this(name, alias, type, content)
        {
            this.AvailableInTheViewer = availableInTheViewer;
        }
        #endregion
    }
}
