#region Using

using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Newtonsoft.Json.Linq;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Describes a business object: a registered object (or list of objects) whose properties are the columns,
    /// with child business objects for its nested lists.
    /// </summary>
    public class StiBusinessObject : IStiName, IStiAlias, IStiInherited, IStiEnumerator, ICloneable, IStiJsonReportObject
    {
        #region IStiJsonReportObject
        public JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = new JObject();

            jObject.AddPropertyStringNullOrEmpty(nameof(Category), Category);
            jObject.AddPropertyStringNullOrEmpty(nameof(Name), Name);
            jObject.AddPropertyStringNullOrEmpty(nameof(Alias), Alias);
            jObject.AddPropertyStringNullOrEmpty(nameof(Guid), Guid);
            jObject.AddPropertyStringNullOrEmpty(nameof(Key), Key);
            jObject.AddPropertyJObject(nameof(Columns), StiJsonReportObjectHelper.Serialize.JObjectCollection(Columns, mode));
            jObject.AddPropertyJObject(nameof(BusinessObjects), StiJsonReportObjectHelper.Serialize.JObjectCollection(BusinessObjects, mode));

            return jObject;
        }

        public void LoadFromJsonObject(JObject jObject)
        {
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(Category):
                        this.Category = property.DeserializeString();
                        break;

                    case nameof(Name):
                        this.Name = property.DeserializeString();
                        break;

                    case nameof(Alias):
                        this.Alias = property.DeserializeString();
                        break;

                    case nameof(Guid):
                        this.Guid = property.DeserializeString();
                        break;

                    case nameof(Key):
                        this.Key = property.DeserializeString();
                        break;

                    case nameof(Columns):
                        this.Columns.Clear();
                        this.Columns.AddRange(StiDictionaryJsonHelper.CreateItems<StiDataColumn>(property.Value as JObject, typeof(StiDataColumn)).ToArray());
                        break;

                    case nameof(BusinessObjects):
                        this.BusinessObjects.Clear();
                        this.BusinessObjects.AddRange(StiDictionaryJsonHelper.CreateItems<StiBusinessObject>(property.Value as JObject, typeof(StiBusinessObject)).ToArray());
                        break;
                }
            }
        }
        #endregion

        #region ICloneable
        /// <summary>
        /// Creates a copy of the business object with copies of its columns and child business objects.
        /// </summary>
        public object Clone()
        {
            var businessObject = (StiBusinessObject)MemberwiseClone();
            businessObject.Dictionary = null;
            businessObject.ParentBusinessObject = null;

            businessObject.columns = new StiDataColumnsCollection(businessObject);
            foreach (StiDataColumn column in Columns)
                businessObject.columns.Add((StiDataColumn)column.Clone());

            businessObject.businessObjects = new StiBusinessObjectsCollection(null, businessObject);
            foreach (StiBusinessObject child in BusinessObjects)
                businessObject.businessObjects.Add((StiBusinessObject)child.Clone());

            return businessObject;
        }
        #endregion

        #region Properties
        private StiDictionary dictionary;
        /// <summary>
        /// Gets or sets the dictionary in which this business object is registered.
        /// A child business object takes the dictionary of its parent.
        /// </summary>
        [Browsable(false)]
        public StiDictionary Dictionary
        {
            get
            {
                return dictionary ?? ParentBusinessObject?.Dictionary;
            }
            set
            {
                dictionary = value;
            }
        }

        /// <summary>
        /// Gets or sets the parent business object, or null for a business object of the dictionary.
        /// </summary>
        [Browsable(false)]
        public StiBusinessObject ParentBusinessObject { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this business object is inherited from a master report.
        /// </summary>
        [Browsable(false)]
        [DefaultValue(false)]
        public bool Inherited { get; set; }

        private string category = string.Empty;
        /// <summary>
        /// Gets or sets the category of the business object.
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        [DefaultValue("")]
        public string Category
        {
            get
            {
                return category;
            }
            set
            {
                category = value ?? string.Empty;
            }
        }

        private string name = string.Empty;
        /// <summary>
        /// Gets or sets the name of the business object.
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
        /// Gets or sets the alias of the business object.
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
        /// Gets or sets the unique identifier of the business object.
        /// </summary>
        [StiSerializable]
        [Browsable(false)]
        public string Guid { get; set; } = System.Guid.NewGuid().ToString().Replace("-", "");

        /// <summary>
        /// Gets or sets the key of the business object.
        /// </summary>
        [StiSerializable]
        [Browsable(false)]
        [DefaultValue(null)]
        public string Key { get; set; }

        private StiDataColumnsCollection columns;
        /// <summary>
        /// Gets or sets the columns (the properties) of the business object.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        [StiCategory("Data")]
        public StiDataColumnsCollection Columns
        {
            get
            {
                return columns;
            }
            set
            {
                columns = new StiDataColumnsCollection(this);
                if (value != null)
                    columns.AddRange(value);
            }
        }

        private StiBusinessObjectsCollection businessObjects;
        /// <summary>
        /// Gets or sets the child business objects.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        [StiCategory("Data")]
        public StiBusinessObjectsCollection BusinessObjects
        {
            get
            {
                return businessObjects;
            }
            set
            {
                businessObjects = new StiBusinessObjectsCollection(null, this);
                if (value != null)
                    businessObjects.AddRange(value);
            }
        }

        /// <summary>
        /// Gets or sets the registered object of the business object.
        /// </summary>
        [Browsable(false)]
        public object BusinessObjectValue { get; set; }
        #endregion

        #region Properties.Enumerator
        private object[] items;
        private object[] setItems;
        private object[] Items
        {
            get
            {
                if (items != null) return items;

                // A top business object walks its registered object, else its data in the data store (all that a compiled
                // report or a loaded copy gets); a child business object walks the list of its name in its parent's current object.
                var value = BusinessObjectValue ?? (ParentBusinessObject == null ? GetBusinessObjectData()?.Data : null);
                if (value == null && ParentBusinessObject != null && ParentBusinessObject.Current != null)
                    value = TypeDescriptor.GetProperties(ParentBusinessObject.Current).Find(Name, true)?.GetValue(ParentBusinessObject.Current);
                if (value == null)
                    items = new object[0];
                else if (value is IEnumerable enumerable && !(value is string))
                    items = enumerable.Cast<object>().ToArray();
                else
                    items = new[] { value };

                return items;
            }
        }

        /// <summary>
        /// Gets or sets the index of the current object.
        /// </summary>
        [Browsable(false)]
        public int Position { get; set; }

        /// <summary>
        /// Gets the count of objects.
        /// </summary>
        [Browsable(false)]
        public int Count => Items.Length;

        [Browsable(false)]
        public bool IsBof { get; set; }

        [Browsable(false)]
        public bool IsEof { get; set; }

        [Browsable(false)]
        public bool IsEmpty => Count == 0;

        /// <summary>
        /// Gets the current object, or null when there is none.
        /// </summary>
        [Browsable(false)]
        public object Current => Position >= 0 && Position < Items.Length ? Items[Position] : null;
        #endregion

        #region Methods.Enumerator
        /// <summary>
        /// Connects the business object: its objects are read afresh from the registered object (or the parent's
        /// current one) at the next access.
        /// </summary>
        public void Connect()
        {
            items = setItems = null;
            Position = 0;
        }

        /// <summary>
        /// Sets the objects (in their order) that the business object walks until it is connected again.
        /// </summary>
        public void SetItems(object[] objects)
        {
            items = setItems = objects;
            Position = 0;
        }

        /// <summary>
        /// Returns the objects that the business object walks.
        /// </summary>
        public object[] GetItems()
        {
            return Items;
        }

        public void First()
        {
            items = setItems;
            Position = 0;
            IsBof = IsEof = Count == 0;
        }

        public void Last()
        {
            Position = Math.Max(0, Count - 1);
            IsBof = IsEof = Count == 0;
        }

        public void Next()
        {
            IsBof = false;
            if (Position + 1 >= Count)
            {
                Position = Count;
                IsEof = true;
            }
            else Position++;
        }

        public void Prior()
        {
            IsEof = false;
            if (Position - 1 < 0)
            {
                Position = 0;
                IsBof = true;
            }
            else Position--;
        }

        /// <summary>
        /// Gets the value of the specified column (property) of the current object.
        /// </summary>
        public object this[string columnName] => GetData(columnName);

        /// <summary>
        /// Returns the value of the specified column (property) of the current object.
        /// </summary>
        public object GetData(string columnName)
        {
            var current = Current;
            if (current == null) return null;

            var column = Columns[columnName];
            var propertyName = column != null && !string.IsNullOrEmpty(column.NameInSource) ? column.NameInSource : columnName;

            var property = TypeDescriptor.GetProperties(current).Find(propertyName, true);
            return property?.GetValue(current);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the data of the business object, or null: the data registered for it (of its name) in the data store;
        /// for a child business object the value of its property in the first item of its parent's object, as data of its name.
        /// </summary>
        public StiData GetBusinessObjectData()
        {
            if (ParentBusinessObject == null)
                return Dictionary?.DataStore.ToList().FirstOrDefault(d => d.IsBusinessObjectData && d.Name == Name);

            var value = GetBusinessObjectData(true);
            return value != null ? new StiData(Name, value) : null;
        }

        /// <summary>
        /// Returns the data of the business object. To retrieve its columns (<paramref name="isColumnsRetrieve"/>) it returns
        /// the object whose items hold the columns as properties: the registered object of a top business object, the value
        /// of the property of its name in the first item of its parent's object for a child business object (null where
        /// none is found); else the data registered for it, as GetBusinessObjectData().
        /// </summary>
        public object GetBusinessObjectData(bool isColumnsRetrieve)
        {
            if (!isColumnsRetrieve) return GetBusinessObjectData();

            if (ParentBusinessObject == null)
                return GetBusinessObjectData()?.Data;

            var parentItem = StiBusinessObjectHelper.GetItems(ParentBusinessObject.GetBusinessObjectData(true)).FirstOrDefault();
            if (parentItem == null) return null;

            return TypeDescriptor.GetProperties(parentItem).Find(Name, true)?.GetValue(parentItem);
        }

        /// <summary>
        /// Returns the topmost business object of the chain of parents (the business object itself when it has no parent).
        /// </summary>
        public StiBusinessObject GetTopParentBusinessObject()
        {
            var businessObject = this;
            while (businessObject.ParentBusinessObject != null)
                businessObject = businessObject.ParentBusinessObject;

            return businessObject;
        }

        /// <summary>
        /// Returns the full name: the names of the parent business objects and of this one, separated by dots.
        /// </summary>
        public string GetFullName()
        {
            return ParentBusinessObject == null ? Name : $"{ParentBusinessObject.GetFullName()}.{Name}";
        }

        /// <summary>
        /// Returns the full name as the report's code names it: each name of the chain made an identifier.
        /// </summary>
        public string GetCorrectFullName()
        {
            var name = StiNameValidator.CorrectName(Name, false);
            return ParentBusinessObject == null ? name : $"{ParentBusinessObject.GetCorrectFullName()}.{name}";
        }

        /// <summary>
        /// Returns the name as the dictionary shows it: its alias alone with <paramref name="onlyAlias"/>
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
        #endregion

        #region Constructors
        public StiBusinessObject() : this(string.Empty, string.Empty, string.Empty, null)
        {
        }

        public StiBusinessObject(string category, string name, string alias, string guid) : this(category, name, alias, guid, null)
        {
        }

        public StiBusinessObject(string category, string name, string alias, string guid, string key)
        {
            this.columns = new StiDataColumnsCollection(this);
            this.businessObjects = new StiBusinessObjectsCollection(null, this);
            this.Category = category;
            this.Name = name;
            this.Alias = alias;
            if (guid != null) this.Guid = guid;
            this.Key = key;
        }
        #endregion
    }
}
