/*
 * Keeps an in-memory tree of database metadata: lists and typed collections whose items are
 * created, cloned, written to XML and read back, plus a list of column references kept for each
 * field. Every node holds a syntax provider. It is copied from the parent at construction and
 * pushed down to children when a list's provider changes, and qualified-name comparisons go
 * through it. Collections create their items through constructor delegates built with
 * DynamicMethod and cached per type. Clone uses the same path and then calls Assign, so copying a
 * list deep-copies its items under the new parent. Changes raise update notifications, which are
 * batched between BeginUpdate and EndUpdate.
 */
using System;
using System.Globalization;
using System.Xml;
using System.Data;
using System.Reflection.Emit;

namespace Stimulsoft.Database
{
    #region class StatsColumnList
    /// <summary>
    /// Ordered list of column references. Each entry is identified by a metadata object or its
    /// qualified name, plus a metadata field or its qualified name. The list's syntax provider
    /// decides when names are equal and is handed to every entry.
    /// </summary>
    public class StatsColumnList
    {
        /// <summary>
        /// The list is exposed directly, so callers can add to it without AddColumn. Entries added
        /// that way get the list's provider only when SyntaxProvider is set again.
        /// </summary>
        public readonly System.Collections.Generic.List<StatsColumn> Items;
        private BaseSyntaxProvider fSyntaxProvider;

        public BaseSyntaxProvider SyntaxProvider
        {
            get { return fSyntaxProvider; }
            set { SetSyntaxProvider(value); }
        }

        public int Count
        {
            get { return GetCount(); }
        }

        public StatsColumn this[int index]
        {
            get { return Items[index]; }
        }

        public StatsColumnList(BaseSyntaxProvider ASyntaxProvider)
        {
            fSyntaxProvider = ASyntaxProvider;
            Items = new System.Collections.Generic.List<StatsColumn>();
        }

        private int GetCount()
        {
            return Items.Count;
        }

        /// <summary>
        /// The value is stored and pushed into each existing entry with no check for an unchanged
        /// value, so every entry ends up on the list's provider.
        /// </summary>
        private void SetSyntaxProvider(BaseSyntaxProvider Value)
        {
            fSyntaxProvider = Value;
            for (int index = 0; index < Count; index++)
                Items[index].SyntaxProvider = SyntaxProvider;
        }

        /// <summary>
        /// Only another StatsColumnList is copied; any other source leaves this list untouched.
        /// Entries are rebuilt through AddColumn, so the two lists hold separate StatsColumn
        /// objects.
        /// </summary>
        public void Assign(object ASource)
        {
            if (ASource is StatsColumnList)
            {
                Clear();
                for (int index = 0; index < ((StatsColumnList)ASource).Count; index++)
                {
                    StatsColumn column = ((StatsColumnList)ASource)[index];
                    AddColumn(column.MetadataObject, column.ObjectName, column.MetadataField, column.Name);
                }
                // The provider is set after the loop so that it reaches the new entries, which
                // AddColumn stamped with this list's previous provider.
                SyntaxProvider = ((StatsColumnList)ASource).SyntaxProvider;
            }
        }

        /// <summary>
        /// Chooses one of four matching rules from which of AMetadataObject and AMetadataField are
        /// non-null. With both, both are compared with ==. With the object only, the object is
        /// compared with == and AName through the provider. With the field only, AObjectName goes
        /// through the provider and the field is compared with ==. With neither, both names go
        /// through the provider. Returns the first match in list order, or null. The name branches
        /// need SyntaxProvider to be set.
        /// </summary>
        public StatsColumn FindColumn(MetadataObject AMetadataObject, SQLQualifiedName AObjectName, MetadataField AMetadataField, SQLQualifiedName AName)
        {
            if (AMetadataObject != null)
            {
                if (AMetadataField != null)
                {
                    for (int index = 0; index < this.Count; index++)
                    {
                        StatsColumn column = this.Items[index];
                        if ((column.MetadataObject == AMetadataObject) && (column.MetadataField == AMetadataField))
                            return column;
                    }
                }
                else
                {
                    for (int index = 0; index < this.Count; index++)
                    {
                        StatsColumn column = this.Items[index];
                        if ((column.MetadataObject == AMetadataObject) && SyntaxProvider.IsQualifiedNamesEqual(column.Name, AName))
                            return column;
                    }
                }
            }
            else if (AMetadataField != null)
            {
                for (int index = 0; index < this.Count; index++)
                {
                    StatsColumn column = this.Items[index];
                    if (SyntaxProvider.IsQualifiedNamesEqual(column.ObjectName, AObjectName) && (column.MetadataField == AMetadataField))
                        return column;
                }
            }
            else
            {
                // Example: with both metadata references null, an entry whose ObjectName and Name
                // the provider rates equal to AObjectName and AName is returned even if that entry
                // has its own MetadataObject set.
                for (int index = 0; index < this.Count; index++)
                {
                    StatsColumn column = this.Items[index];
                    if (SyntaxProvider.IsQualifiedNamesEqual(column.ObjectName, AObjectName) && SyntaxProvider.IsQualifiedNamesEqual(column.Name, AName))
                        return column;
                }
            }
            return null;
        }

        /// <summary>
        /// Adds without checking for duplicates and gives the new entry the list's current
        /// provider.
        /// </summary>
        public StatsColumn AddColumn(MetadataObject AMetadataObject, SQLQualifiedName AObjectName, MetadataField AMetadataField, SQLQualifiedName AName)
        {
            StatsColumn column = new StatsColumn(SyntaxProvider, AMetadataObject, AObjectName, AMetadataField, AName);
            this.Items.Add(column);
            return column;
        }

        /// <summary>
        /// Returns 1 when a new entry was added and 0 when FindColumn already matched one, so
        /// callers can sum the results.
        /// </summary>
        public int AddColumnIfNotExists(MetadataObject AMetadataObject, SQLQualifiedName AObjectName, MetadataField AMetadataField, SQLQualifiedName AName)
        {
            if (FindColumn(AMetadataObject, AObjectName, AMetadataField, AName) == null)
            {
                AddColumn(AMetadataObject, AObjectName, AMetadataField, AName);
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Merges another list entry by entry and returns how many entries were new. Example: a
        /// source of three columns, one of which is already here, returns 2. Two equal entries
        /// within the source are added once, because the second finds the first.
        /// </summary>
        public int AddColumns(StatsColumnList AStatsColumns)
        {
            int result = 0;
            for (int index = 0; index < AStatsColumns.Count; index++)
            {
                StatsColumn column = AStatsColumns[index];
                result += AddColumnIfNotExists(column.MetadataObject, column.ObjectName, column.MetadataField, column.Name);
            }
            return result;
        }

        public void Clear()
        {
            this.Items.Clear();
        }


    }
    #endregion class StatsColumnList

    #region class MetadataBase
    /// <summary>
    /// Base node of the metadata tree. It carries the shared syntax provider and an untyped Data
    /// slot, and it provides XML output and cloning through a constructor cached per type.
    /// </summary>
    public class MetadataBase : UpdatablePersistent
    {
        protected BaseSyntaxProvider fSyntaxProvider;
        /// <summary>
        /// Assign copies this reference, so an original and its clone point at the same object.
        /// </summary>
        public object Data;

        public BaseSyntaxProvider SyntaxProvider
        {
            get { return fSyntaxProvider; }
            set { SetSyntaxProvider(value); }
        }

        /// <summary>
        /// A non-null parent must be a MetadataBase, or the cast throws. The provider is written to
        /// the field directly rather than through the property. This keeps overrides such as
        /// MetadataField.SetSyntaxProvider from running here, because they touch members the
        /// derived constructor has not created yet.
        /// </summary>
        public MetadataBase(UpdatablePersistent AParent)
            : base(AParent)
        {
            if (AParent != null)
                fSyntaxProvider = ((MetadataBase)AParent).SyntaxProvider;
        }

        /// <summary>
        /// Overrides push the value into child nodes; this base version only stores it.
        /// </summary>
        protected virtual void SetSyntaxProvider(BaseSyntaxProvider Value)
        {
            fSyntaxProvider = Value;

        }
        /// <summary>
        /// Returns an empty element named ANodeName; derived types call this first and then append
        /// their own children.
        /// </summary>
        internal virtual XmlElement GetXMLNode(XmlDocument iDoc, string ANodeName)
        {
            return iDoc.CreateElement(ANodeName);
        }

        /// <summary>
        /// Copies from another MetadataBase inside one update batch; any other source goes to the
        /// inherited Assign.
        /// </summary>
        public override void Assign(object ASource)
        {
            if (ASource is MetadataBase)
            {
                this.BeginUpdate();
                try
                {
                    Data = ((MetadataBase)ASource).Data;
                    // The parent's provider takes precedence over the source's, so a clone made
                    // under a new parent keeps that parent's provider.
                    if ((Parent != null) && (Parent is MetadataBase))
                        this.SyntaxProvider = ((MetadataBase)Parent).SyntaxProvider;
                    else
                        this.SyntaxProvider = ((MetadataBase)ASource).SyntaxProvider;
                    this.NotifyUpdated();
                }
                finally
                {
                    this.EndUpdate();
                }
                return;
            }
            base.Assign(ASource);
        }

        /// <summary>
        /// For each type, builds once a DynamicMethod that calls the type's public constructor
        /// taking a single MetadataBase, and caches it as a delegate in Helpers.MetadataTypesCache.
        /// Later calls for the same type reuse the delegate. A type without that constructor fails
        /// while the IL is emitted, because GetConstructor then yields null.
        /// </summary>
        public static MetadataBase MyCtor(System.Type type, MetadataBase parent)
        {
            if (Helpers.MetadataTypesCache.ContainsKey(type))
            {
                MetadataBaseDelegate cachedCtor = Helpers.MetadataTypesCache[type];
                return cachedCtor(parent);
            }
            // The dynamic method takes one MetadataBase and returns the target type. Its IL loads
            // that argument, calls the constructor and returns the new object.
            DynamicMethod method = new DynamicMethod("MyCtor", type, new System.Type[] { typeof(MetadataBase) }, typeof(MetadataBase).Module, true);
            ILGenerator generator = method.GetILGenerator();
            generator.Emit(OpCodes.Nop);
            generator.Emit(OpCodes.Ldarg_0);
            generator.Emit(OpCodes.Newobj, type.GetConstructor(new System.Type[] { typeof(MetadataBase) }));
            generator.Emit(OpCodes.Ret);
            MetadataBaseDelegate newCtor = (MetadataBaseDelegate)method.CreateDelegate(typeof(MetadataBaseDelegate));
            Helpers.MetadataTypesCache.Add(type, newCtor);
            return newCtor(parent);
        }

        /// <summary>
        /// Creates an object of the same runtime type under ANewParent, so it starts with that
        /// parent's provider. The virtual Assign then copies this object's state into it.
        /// </summary>
        public MetadataBase Clone(MetadataBase ANewParent)
        {
            MetadataBase result = MyCtor(GetType(), ANewParent);

            result.Assign(this);
            return result;
        }
    }
    #endregion class MetadataBase

    #region class MetadataListBase
    /// <summary>
    /// Ordered list of MetadataBase children. Each change raises NotifyUpdated, and Assign
    /// deep-copies the children by cloning them under this list.
    /// </summary>
    public class MetadataListBase : MetadataBase
    {
        protected System.Collections.ArrayList fItems;

        public int Count
        {
            get { return GetCount(); }
        }

        public MetadataBase this[int AIndex]
        {
            get { return GetItem(AIndex); }
            set { SetItem(AIndex, value); }
        }

        public MetadataListBase(MetadataBase AParent)
            : base(AParent)
        {
            fItems = new System.Collections.ArrayList();
        }

        private int GetCount()
        {
            return fItems.Count;
        }

        /// <summary>
        /// Returns early when the provider is unchanged. Otherwise it stores the provider and
        /// pushes it into every child, which recurses into nested lists and collections.
        /// </summary>
        protected override void SetSyntaxProvider(BaseSyntaxProvider Value)
        {
            if (SyntaxProvider != Value)
            {
                base.SetSyntaxProvider(Value);
                for (int index = 0; index < Count; index++)
                    this[index].SyntaxProvider = SyntaxProvider;
            }
        }

        #region Array implementation

        internal MetadataBase GetItem(int AIndex)
        {
            return (MetadataBase)fItems[AIndex];
        }

        internal void SetItem(int AIndex, MetadataBase Value)
        {
            fItems[AIndex] = Value;
            NotifyUpdated();
        }

        public int Add(MetadataBase AItem)
        {
            int result = fItems.Add(AItem);
            NotifyUpdated();
            return result;
        }

        public void Clear()
        {
            fItems.Clear();
            NotifyUpdated();
        }

        public void Delete(int AIndex)
        {
            fItems.RemoveAt(AIndex);
            NotifyUpdated();
        }


        /// <summary>
        /// The item must be in the list. If it is absent, IndexOf gives -1 and the indexer throws
        /// before anything is removed. The value returned is the object that was passed in.
        /// </summary>
        public MetadataBase Extract(MetadataBase AItem)
        {
            MetadataBase result = (MetadataBase)fItems[fItems.IndexOf(AItem)];
            fItems.Remove(AItem);
            NotifyUpdated();
            return result;
        }

        public int IndexOf(MetadataBase AItem)
        {
            return fItems.IndexOf(AItem);
        }

        public void Insert(int AIndex, MetadataBase AItem)
        {
            fItems.Insert(AIndex, AItem);
            NotifyUpdated();
        }
        /// <summary>
        /// Helpers.IListMove does the reordering; one update is raised afterwards.
        /// </summary>
        public void Move(int ACurIndex, int ANewIndex)
        {
            Helpers.IListMove(fItems, ACurIndex, ANewIndex);
            NotifyUpdated();
        }
        /// <summary>
        /// Returns the index the item had, or -1 when it was absent; NotifyUpdated runs in both
        /// cases.
        /// </summary>
        public int Remove(MetadataBase AItem)
        {
            int result = fItems.IndexOf(AItem);
            if (result != -1)
                fItems.RemoveAt(result);
            NotifyUpdated();
            return result;
        }
        #endregion Array implementation

        /// <summary>
        /// The whole copy runs inside one BeginUpdate/EndUpdate pair. base.Assign sets the provider
        /// first. Each source child is then cloned with this list as parent, so the copies take
        /// this list's provider and share no nodes with the source.
        /// </summary>
        public override void Assign(object ASource)
        {
            this.BeginUpdate();
            try
            {
                base.Assign(ASource);
                if (ASource is MetadataListBase)
                {
                    fItems.Clear();
                    for (int index = 0; index < ((MetadataListBase)ASource).Count; index++)
                        fItems.Add(((MetadataListBase)ASource)[index].Clone(this));
                    NotifyUpdated();
                }
            }
            finally
            {
                this.EndUpdate();
            }
        }


    }

    #endregion class MetadataListBase

    #region class MetadataField
    /// <summary>
    /// Describes one column: its qualified name, DbType, size, precision, key, nullability and
    /// read-only flags, two descriptions and an alternative name. It also holds two statistics
    /// lists that follow the field's provider.
    /// </summary>
    public class MetadataField : MetadataCollectionItemBase
    {
        /// <summary>
        /// These two lists are copied in Assign and receive the field's provider in
        /// SetSyntaxProvider.
        /// </summary>
        internal StatsObjectList fUsedDatabaseObjects;
        internal StatsColumnList fUsedDatabaseObjectColumns;
        /// <summary>
        /// Created once in the constructor and never replaced. The setters copy into it with
        /// Assign, so a reference obtained through Name sees later changes.
        /// </summary>
        private SQLQualifiedName fName;
        private string fAltName;
        private DbType fFieldType;
        private string fLongDescription;
        private string fShortDescription;
        private bool fNullable;
        private int fSize;
        private bool fReadOnly;
        private int fPrecision;
        private bool fPrimaryKey;

        public SQLQualifiedName Name
        {
            get { return fName; }
            set { SetName(value); }
        }

        public string NameStr
        {
            get { return GetNameStr(); }
            set { SetNameStr(value); }
        }

        public string NameStrNotQuoted
        {
            get { return GetNameStrNotQuoted(); }
        }

        public string AltName
        {
            get { return fAltName; }
            set { fAltName = value; }
        }

        public string ShortDescription
        {
            get { return fShortDescription; }
            set { fShortDescription = value; }
        }

        public string LongDescription
        {
            get { return fLongDescription; }
            set { fLongDescription = value; }
        }

        [System.ComponentModel.DefaultValue(typeof(object))]
        public DbType FieldType
        {
            get { return fFieldType; }
            set { fFieldType = value; }
        }

        [System.ComponentModel.DefaultValue(0)]
        public int Size
        {
            get { return fSize; }
            set { fSize = value; }
        }

        [System.ComponentModel.DefaultValue(0)]
        public int Precision
        {
            get { return fPrecision; }
            set { fPrecision = value; }
        }

        [System.ComponentModel.DefaultValue(false)]
        public bool PrimaryKey
        {
            get { return fPrimaryKey; }
            set { fPrimaryKey = value; }
        }


        [System.ComponentModel.DefaultValue(true)]
        public bool Nullable
        {
            get { return fNullable; }
            set { fNullable = value; }
        }


        [System.ComponentModel.DefaultValue(false)]
        public bool ReadOnly
        {
            get { return fReadOnly; }
            set { fReadOnly = value; }
        }


        /// <summary>
        /// The sub-objects are built with the provider that the base constructor copied from the
        /// parent. The defaults set here (type Object, size 0, nullable, not a key, not read-only,
        /// empty texts) are the values that GetXMLNode leaves out and LoadFromXMLNode restores when
        /// an element is missing.
        /// </summary>
        public MetadataField(MetadataBase AParent)
            : base(AParent)
        {
            fUsedDatabaseObjects = new StatsObjectList(SyntaxProvider);
            fUsedDatabaseObjectColumns = new StatsColumnList(SyntaxProvider);
            fName = new SQLQualifiedName(SyntaxProvider);
            fFieldType = DbType.Object;
            fSize = 0;
            fPrimaryKey = false;
            fNullable = true;
            fReadOnly = false;
            fShortDescription = "";
            fLongDescription = "";
            fAltName = "";
        }

        /// <summary>
        /// Copies the given name into the existing fName instead of storing the reference, then
        /// puts it on this field's provider. Nothing happens when the same object is passed back.
        /// Unlike SetNameStr, this raises no update notification.
        /// </summary>
        private void SetName(SQLQualifiedName Value)
        {
            if (fName != Value)
            {
                fName.Assign(Value);
                fName.SyntaxProvider = SyntaxProvider;
            }
        }

        private string GetNameStr()
        {
            return Name.QualifiedName;
        }

        /// <summary>
        /// Compares against the current qualified text first, so setting an identical string raises
        /// no update. A non-empty string is parsed by the provider, which adds quotes where needed;
        /// an empty string clears the name.
        /// </summary>
        private void SetNameStr(string Value)
        {
            if (Value != NameStr)
            {
                if (Value != "")
                {
                    SQLQualifiedName tempName = SyntaxProvider.ParseQualifiedNameQuoteIfNeed(Value);
                    fName.Assign(tempName);
                    fName.SyntaxProvider = SyntaxProvider;
                }
                else
                    fName.Clear();
                NotifyUpdated();
            }
        }

        /// <summary>
        /// Replaces the whole name with a single part built from a clone of the token, so the
        /// caller's token keeps its own provider. No update notification is raised.
        /// </summary>
        public void SetNameToken(AstToken AName)
        {
            AstToken cloneName = AName.Clone();
            cloneName.SyntaxProvider = SyntaxProvider;
            fName.Clear();
            fName.AddName(cloneName);
        }

        private string GetNameStrNotQuoted()
        {
            return fName.GetQualifiedNameWithoutQuotes();
        }

        /// <summary>
        /// There is no equality check: the value is stored and pushed into the name and both
        /// statistics lists every time.
        /// </summary>
        protected override void SetSyntaxProvider(BaseSyntaxProvider Value)
        {
            base.SetSyntaxProvider(Value);
            fName.SyntaxProvider = SyntaxProvider;
            fUsedDatabaseObjects.SyntaxProvider = SyntaxProvider;
            fUsedDatabaseObjectColumns.SyntaxProvider = SyntaxProvider;
        }

        /// <summary>
        /// Name and type are always written; every other property is written only when it differs
        /// from its default. A plain nullable column with no descriptions therefore produces just
        /// two child elements.
        /// </summary>
        internal override XmlElement GetXMLNode(XmlDocument iDoc, string ANodeName)
        {
            XmlElement result = base.GetXMLNode(iDoc, ANodeName);
            result.AppendChild(Name.GetXMLNode(iDoc, Helpers.xmlNameTag, Helpers.xmlItemTag));
            result.AppendChild(Helpers.CreateNodeWithValue(iDoc, Helpers.xmlTypeTag, FieldType));
            if (Size != 0)
                result.AppendChild(Helpers.CreateNodeWithValue(iDoc, Helpers.xmlSizeTag, Size));
            if (Precision != 0)
                result.AppendChild(Helpers.CreateNodeWithValue(iDoc, Helpers.xmlPrecisionTag, Precision));
            if (PrimaryKey)
                result.AppendChild(Helpers.CreateNodeWithValue(iDoc, Helpers.xmlPrimaryKeyTag, PrimaryKey));
            if (!Nullable)
                result.AppendChild(Helpers.CreateNodeWithValue(iDoc, Helpers.xmlNullableTag, Nullable));
            if (ReadOnly)
                result.AppendChild(Helpers.CreateNodeWithValue(iDoc, Helpers.xmlReadOnlyTag, ReadOnly));
            if (ShortDescription != "")
                result.AppendChild(Helpers.CreateNodeWithValue(iDoc, "descr", ShortDescription));
            if (LongDescription != "")
                result.AppendChild(Helpers.CreateNodeWithValue(iDoc, "long_descr", LongDescription));
            if (AltName != "")
                result.AppendChild(Helpers.CreateNodeWithValue(iDoc, Helpers.xmlAltNameTag, AltName));
            return result;
        }

        internal override void LoadFromXMLNode(XmlElement iNode)
        {
            base.LoadFromXMLNode(iNode);
            XmlElement field = Helpers.FindChildElByName(Helpers.xmlNameTag, iNode);
            if (field != null)
                Name.LoadFromXMLNode(field, Helpers.xmlItemTag);

            // The stored type text may be a DbType name, a .NET type name or an integer, tried in
            // that order.
            string result = Helpers.GetValueFromChildNode(iNode, Helpers.xmlTypeTag);
            if (result != null)
            {
                try
                {
                    // Enum.Parse would also accept a numeric string as a raw enum value. An
                    // integer is therefore thrown as ArgumentException on purpose, which sends it
                    // to the conversion table below.
                    int legacyIndex;
                    if (Int32.TryParse(result, out legacyIndex))
                        throw new System.ArgumentException(result);
                    fFieldType = (DbType)System.Enum.Parse(typeof(DbType), result);
                }
                catch (System.ArgumentException)
                {
                    // Example: "String" parses directly as DbType.String. "System.Int32" fails
                    // Enum.Parse, is found by Type.GetType and is mapped by Helpers.TypeToDbType.
                    Type tp = System.Type.GetType(result, false, false);
                    if (tp != null)
                        fFieldType = Helpers.TypeToDbType(tp);
                    else
                    {
                        // Text that is neither a DbType name, a resolvable type nor an integer
                        // makes Int32.Parse throw FormatException, which leaves this method. An
                        // integer n maps through the table only when 0 < n < its length; 0,
                        // negatives and values past the end become DbType.Object.
                        int possibleInteger = Int32.Parse(result);
                        if ((possibleInteger > 0) && (possibleInteger < Helpers.TFieldTypeConversionHelper.Length))
                            fFieldType = Helpers.TFieldTypeConversionHelper[possibleInteger];
                        else
                            fFieldType = DbType.Object;
                    }
                }
            }
            else
                fFieldType = DbType.Object;

            // A missing size or precision resets to 0; a present value that is not an integer
            // throws.
            result = Helpers.GetValueFromChildNode(iNode, Helpers.xmlSizeTag);
            if (result != null)
                fSize = Int32.Parse(result);
            else
                fSize = 0;

            result = Helpers.GetValueFromChildNode(iNode, Helpers.xmlPrecisionTag);
            if (result != null)
                fPrecision = Int32.Parse(result);
            else
                fPrecision = 0;

            // Flags are read as integers, and true means greater than zero, so "1" gives true and
            // "0" gives false. A missing element restores the default that GetXMLNode leaves out.
            result = Helpers.GetValueFromChildNode(iNode, Helpers.xmlPrimaryKeyTag);
            if (result != null)
                fPrimaryKey = Int32.Parse(result) > 0;
            else
                fPrimaryKey = false;

            result = Helpers.GetValueFromChildNode(iNode, Helpers.xmlNullableTag);
            if (result != null)
                fNullable = Int32.Parse(result) > 0;
            else
                fNullable = true;

            result = Helpers.GetValueFromChildNode(iNode, Helpers.xmlReadOnlyTag);
            if (result != null)
                fReadOnly = Int32.Parse(result) > 0;
            else
                fReadOnly = false;

            // Unlike the numeric and flag properties, the texts are not reset when their element
            // is missing; the current values are kept.
            result = Helpers.GetValueFromChildNode(iNode, Helpers.xmlDescriptionTag);
            if (result != null)
                fShortDescription = result;

            result = Helpers.GetValueFromChildNode(iNode, Helpers.xmlLongDescriptionTag);
            if (result != null)
                fLongDescription = result;

            result = Helpers.GetValueFromChildNode(iNode, Helpers.xmlAltNameTag);
            if (result != null)
                fAltName = result;
        }

        /// <summary>
        /// base.Assign copies Data and the provider, then every column property is copied. The name
        /// is copied into the existing fName and put back on this field's provider. A field cloned
        /// under a new parent thus names itself through that parent's provider, even if the source
        /// used another.
        /// </summary>
        public override void Assign(object ASource)
        {
            base.Assign(ASource);
            if (ASource is MetadataField)
            {
                fUsedDatabaseObjects.Assign(((MetadataField)ASource).fUsedDatabaseObjects);
                fUsedDatabaseObjectColumns.Assign(((MetadataField)ASource).fUsedDatabaseObjectColumns);

                fName.Assign(((MetadataField)ASource).Name);
                fName.SyntaxProvider = SyntaxProvider;
                fFieldType = ((MetadataField)ASource).FieldType;
                fSize = ((MetadataField)ASource).Size;
                fPrecision = ((MetadataField)ASource).Precision;
                fPrimaryKey = ((MetadataField)ASource).PrimaryKey;
                fNullable = ((MetadataField)ASource).Nullable;
                fReadOnly = ((MetadataField)ASource).ReadOnly;
                fShortDescription = ((MetadataField)ASource).ShortDescription;
                fLongDescription = ((MetadataField)ASource).LongDescription;
                fAltName = ((MetadataField)ASource).AltName;
                NotifyUpdated();
            }
        }
    }
    #endregion class MetadataField

    #region class MetadataCollectionItemBase
    /// <summary>
    /// Base for items owned by a MetadataCollectionBase. The parent passed in is stored as the
    /// owning collection, so it must be a MetadataCollectionBase or null, or the cast throws.
    /// </summary>
    public class MetadataCollectionItemBase : MetadataBase
    {
        private MetadataCollectionBase fCollection;

        public MetadataCollectionBase Collection
        {
            get { return fCollection; }
        }

        public MetadataCollectionItemBase(MetadataBase AParent)
            : base(AParent)
        {
            fCollection = (MetadataCollectionBase)AParent;
        }
        /// <summary>
        /// Derived items override this to read their own XML.
        /// MetadataCollectionBase.LoadFromXMLNode calls it on each item it creates.
        /// </summary>
        internal virtual void LoadFromXMLNode(XmlElement iNode)
        {
            // do nothing
        }
    }
    #endregion class MetadataCollectionItemBase

    #region class MetadataCollectionBase
    /// <summary>
    /// Ordered collection whose items are all created by the collection itself, from one item type,
    /// through MetadataBase.MyCtor with the collection as parent.
    /// </summary>
    public class MetadataCollectionBase : MetadataBase
    {
        /// <summary>
        /// Must be a MetadataCollectionItemBase type with a public constructor taking one
        /// MetadataBase, or Add and Insert fail.
        /// </summary>
        private System.Type fItemType;
        internal System.Collections.ArrayList fItems;

        public int Count
        {
            get { return GetCount(); }
        }

        public MetadataCollectionItemBase this[int index]
        {
            get { return GetItem(index); }
            set { SetItem(index, value); }
        }

        public MetadataCollectionBase(MetadataBase AParent, System.Type AItemClass)
            : base(AParent)
        {
            fItems = new System.Collections.ArrayList();
            fItemType = AItemClass;
        }

        private int GetCount()
        {
            return fItems.Count;
        }

        private MetadataCollectionItemBase GetItem(int AIndex)
        {
            return (MetadataCollectionItemBase)fItems[AIndex];
        }

        private void SetItem(int AIndex, MetadataCollectionItemBase Value)
        {
            fItems[AIndex] = Value;
            NotifyUpdated();
        }

        /// <summary>
        /// Skips when the provider is unchanged; otherwise it stores the provider and hands it to
        /// every item.
        /// </summary>
        protected override void SetSyntaxProvider(BaseSyntaxProvider Value)
        {
            if (SyntaxProvider != Value)
            {
                base.SetSyntaxProvider(Value);
                for (int index = 0; index < Count; index++)
                    this[index].SyntaxProvider = SyntaxProvider;
            }
        }

        /// <summary>
        /// Element name used for each item in XML. Returning an empty string makes both GetXMLNode
        /// and LoadFromXMLNode skip the items.
        /// </summary>
        protected virtual string GetXMLItemName()
        {
            return Helpers.xmlItemTag;
        }

        /// <summary>
        /// Each item writes itself under the element named by GetXMLItemName; items that return
        /// null are left out.
        /// </summary>
        internal override XmlElement GetXMLNode(XmlDocument iDoc, string ANodeName)
        {
            XmlElement newChild;
            XmlElement result = base.GetXMLNode(iDoc, ANodeName);
            if (result != null)
            {
                string xmlItemName = GetXMLItemName();
                if (xmlItemName != "")
                    for (int index = 0; index < Count; index++)
                    {
                        newChild = this[index].GetXMLNode(iDoc, xmlItemName);
                        if (newChild != null)
                            result.AppendChild(newChild);
                    }
            }
            return result;
        }

        /// <summary>
        /// Replaces the current items. The collection is cleared, then Add creates and loads one
        /// item for every direct child element whose name equals the item name; other elements are
        /// ignored. Example: with item name X, the children X, Y, X yield two items. Add here binds
        /// to this class's method, so a derived class that hides Add with new is not reached.
        /// </summary>
        internal void LoadFromXMLNode(XmlElement iNode)
        {
            this.BeginUpdate();
            try
            {
                Clear();
                XmlElement field;
                string xmlItemName = GetXMLItemName();
                if (xmlItemName != "")
                    for (int i = 0; i < iNode.ChildNodes.Count; i++)
                    {
                        // Child nodes that are not elements, such as comments or text between
                        // elements, are skipped.
                        field = iNode.ChildNodes[i] as XmlElement;
                        if ((field != null) && (field.Name == xmlItemName))
                        {
                            MetadataCollectionItemBase fItem = this.Add();
                            fItem.LoadFromXMLNode(field);
                        }
                    }
            }
            finally { this.EndUpdate(); }
        }


        /// <summary>
        /// Items of the source are cloned with this collection as parent, so each copy's Collection
        /// points here and no item is shared with the source.
        /// </summary>
        public override void Assign(object ASource)
        {
            this.BeginUpdate();
            try
            {
                base.Assign(ASource);
                if (ASource is MetadataCollectionBase)
                {
                    fItems.Clear();
                    for (int index = 0; index < ((MetadataCollectionBase)ASource).Count; index++)
                        fItems.Add(((MetadataCollectionBase)ASource)[index].Clone(this));
                    NotifyUpdated();
                }
            }
            finally
            {
                this.EndUpdate();
            }
            return;
        }

        #region Array implementation

        /// <summary>
        /// The created object is cast to MetadataCollectionItemBase, so fItemType must derive from
        /// it. The provider is then set explicitly, so the new item and its sub-objects go through
        /// their SetSyntaxProvider.
        /// </summary>
        public MetadataCollectionItemBase Add()
        {
            MetadataCollectionItemBase result = (MetadataCollectionItemBase)MetadataCollectionItemBase.MyCtor(fItemType, this);
            result.SyntaxProvider = SyntaxProvider;

            fItems.Add(result);
            NotifyUpdated();
            return result;
        }

        public void Clear()
        {
            fItems.Clear();
            NotifyUpdated();
        }

        public void Delete(int AIndex)
        {
            fItems.RemoveAt(AIndex);
            NotifyUpdated();
        }




        public int IndexOf(MetadataCollectionItemBase AItem)
        {
            return fItems.IndexOf(AItem);
        }


        /// <summary>
        /// Uses the same creation path as Add and places the item at AIndex, which must lie between
        /// 0 and Count.
        /// </summary>
        public MetadataBase Insert(int AIndex)
        {
            MetadataBase result = MetadataCollectionItemBase.MyCtor(fItemType, this);
            result.SyntaxProvider = SyntaxProvider;
            fItems.Insert(AIndex, result);
            NotifyUpdated();
            return result;
        }
        public void Move(int ACurIndex, int ANewIndex)
        {
            Helpers.IListMove(fItems, ACurIndex, ANewIndex);
            NotifyUpdated();
        }
        /// <summary>
        /// Returns the removed index, or -1. The finally block raises the update notification
        /// whether or not anything was removed.
        /// </summary>
        public int Remove(MetadataCollectionItemBase AItem)
        {
            try
            {
                int result = fItems.IndexOf(AItem);
                if (result != -1)
                    fItems.RemoveAt(result);
                return result;
            }
            finally { NotifyUpdated(); }
        }
        #endregion Array implementation


    }
    #endregion class MetadataCollectionBase 

    #region class MetadataFieldList
    /// <summary>
    /// Collection of MetadataField items, with a Loaded flag and helpers that add fields from names
    /// or schema rows and find them by name.
    /// </summary>
    public class MetadataFieldList : MetadataCollectionBase
    {
        /// <summary>
        /// Starts false and becomes true whenever a field is added through this class's Add or
        /// Insert. Fields created by the inherited LoadFromXMLNode go through the base Add and
        /// leave the flag unchanged.
        /// </summary>
        private bool fLoaded;

        public bool Loaded
        {
            get { return fLoaded; }
            set { fLoaded = value; }
        }

        /// <summary>
        /// Typed view over the same items. Its setter stores the value without raising an update,
        /// unlike the base indexer.
        /// </summary>
        public new MetadataField this[int AIndex]
        {
            get { return GetItem(AIndex); }
            set { SetItem(AIndex, value); }
        }

        public MetadataFieldList(MetadataBase AParent)
            : base(AParent, typeof(MetadataField))
        {
            fLoaded = false;
        }

        #region Array implementation
        protected MetadataField GetItem(int AIndex)
        {
            return (MetadataField)fItems[AIndex];
        }

        private void SetItem(int AIndex, MetadataField Value)
        {
            fItems[AIndex] = Value;
        }
        #endregion Array implementation

        protected override string GetXMLItemName()
        {
            return Helpers.xmlFieldTag;
        }

        /// <summary>
        /// After base.Assign has cloned the items, the list is cleared and refilled inside one
        /// update batch. Each field is made by this class's Add, filled by MetadataField.Assign and
        /// reset to this list's provider. Add sets Loaded, so the flag ends true whenever the
        /// source has any fields, whatever the source's flag was.
        /// </summary>
        public override void Assign(object Source)
        {
            base.Assign(Source);
            if (Source is MetadataFieldList)
            {
                fLoaded = ((MetadataFieldList)Source).Loaded;
                this.BeginUpdate();
                try
                {
                    Clear();
                    for (int index = 0; index < ((MetadataFieldList)Source).Count; index++)
                    {
                        MetadataField curField = Add();
                        curField.Assign(((MetadataFieldList)Source)[index]);
                        curField.SyntaxProvider = this.SyntaxProvider;
                    }
                    NotifyUpdated();
                }
                finally
                {
                    this.EndUpdate();
                }
            }
        }

        #region Array implementation


        /// <summary>
        /// Marks the list loaded before delegating, so even a field that is never filled counts.
        /// </summary>
        public new MetadataField Add()
        {
            fLoaded = true;
            return (MetadataField)base.Add();
        }



        public int IndexOf(MetadataField AItem)
        {
            return base.IndexOf(AItem);
        }

        /// <summary>
        /// Creates a new field at AIndex through the base Insert and returns it; the list is marked
        /// loaded.
        /// </summary>
        public MetadataField Insert(int AIndex, MetadataField AItem)
        {
            fLoaded = true;
            return (MetadataField)Insert(AIndex);
        }

        public int Remove(MetadataField AItem)
        {
            return base.Remove(AItem);
        }
        #endregion Array implementation 

        /// <summary>
        /// Adds one field and fills it inside nested update batches, so listeners see one change
        /// for the list and one for the field. The name is copied, not shared. Precision and
        /// primary key keep their defaults.
        /// </summary>
        public MetadataField AddField(SQLQualifiedName AFieldName,
                                                DbType AFieldType,
                                                int ASize,
                                                bool ANullable,
                                                bool AReadOnly,
                                                string AShortDescription = "",
                                                string ALongDescription = "",
                                                string AAltName = "")
        {
            MetadataField result;
            this.BeginUpdate();
            try
            {
                result = this.Add();
                result.BeginUpdate();
                try
                {
                    result.Name = AFieldName;
                    result.FieldType = AFieldType;
                    result.Size = ASize;
                    result.Nullable = ANullable;
                    result.ReadOnly = AReadOnly;
                    result.ShortDescription = AShortDescription;
                    result.LongDescription = ALongDescription;
                    result.AltName = AAltName;
                }
                finally
                {
                    result.EndUpdate();
                }
            }
            finally
            {
                this.EndUpdate();
            }
            return result;
        }

        /// <summary>
        /// Parses the text with the provider, which quotes parts that need it, and adds a field
        /// with type Object, size 0, nullable and writable. A null parse result raises an exception
        /// with the localized bad-object-name message.
        /// </summary>
        public MetadataField AddField(string AFieldName)
        {
            MetadataField result;
            SQLQualifiedName tempName = SyntaxProvider.ParseQualifiedNameQuoteIfNeed(AFieldName);
            if (tempName != null)
                result = AddField(tempName, DbType.Object, 0, true, false, "", "", "");
            else
                throw new System.Exception(Stimulsoft.Base.Localization.StiLocalization.Get("QueryBuilder", "BadObjectName"));
            return result;
        }

        /// <summary>
        /// Builds a field from a row shaped like those of an ADO.NET schema table. ColumnName,
        /// DataType and ColumnSize must exist, and a DBNull ColumnSize makes Convert.ToInt32 throw.
        /// NumericPrecision, AllowDBNull and IsReadOnly are read only when the column exists and is
        /// not DBNull; otherwise the field's defaults stay.
        /// </summary>
        public MetadataField AddField(DataRow AFieldDef)
        {
            MetadataField result;
            SQLQualifiedName tempName = new SQLQualifiedName(SyntaxProvider);
            // The column name becomes a single-part name, passed along with the provider's
            // case-sensitivity setting.
            tempName.AddName(Convert.ToString(AFieldDef["ColumnName"]), SyntaxProvider.IsIdentifiersCaseSensitive());
            this.BeginUpdate();
            try
            {
                result = this.Add();
                result.BeginUpdate();
                try
                {
                    result.Name = tempName;
                    // DataType holds a type name, which is resolved without throwing and then
                    // mapped by Helpers.TypeToDbType.
                    result.FieldType = Helpers.TypeToDbType(System.Type.GetType(Convert.ToString(AFieldDef["DataType"]), false, false));
                    result.Size = Convert.ToInt32(AFieldDef["ColumnSize"]);
                    if ((AFieldDef.Table.Columns.IndexOf("NumericPrecision") != -1) && (AFieldDef["NumericPrecision"] != System.DBNull.Value))
                        result.Precision = Convert.ToInt32(AFieldDef["NumericPrecision"]);

                    // Convert.ToInt32 turns a boolean true into 1, so AllowDBNull true gives
                    // Nullable true and false gives false.
                    if ((AFieldDef.Table.Columns.IndexOf("AllowDBNull") != -1) && (AFieldDef["AllowDBNull"] != System.DBNull.Value))
                        result.Nullable = Convert.ToInt32(AFieldDef["AllowDBNull"]) > 0;

                    if ((AFieldDef.Table.Columns.IndexOf("IsReadOnly") != -1) && (AFieldDef["IsReadOnly"] != System.DBNull.Value))
                        result.ReadOnly = Convert.ToInt32(AFieldDef["IsReadOnly"]) > 0;
                }
                finally
                {
                    result.EndUpdate();
                }
            }
            finally
            {
                this.EndUpdate();
            }
            return result;
        }

        /// <summary>
        /// Matches only single-part names, case-insensitively by invariant upper-casing, whatever
        /// the provider's case rules are. Example: "id" finds a field named ID but not one named
        /// dbo.ID, whose name has two parts. Returns the first matching index, or -1.
        /// </summary>
        public int FindFieldByName(string AFieldName)
        {
            string fieldNameUpper = AFieldName.ToUpper(CultureInfo.InvariantCulture);
            for (int index = 0; index < Count; index++)
            {
                MetadataField field = this[index];
                if ((field.Name.Count == 1) && (fieldNameUpper == field.Name[0].Token.ToUpper(CultureInfo.InvariantCulture)))
                    return index;
            }
            return -1;
        }

        /// <summary>
        /// Uses the provider's name equality, so multi-part names and quoting are handled as the
        /// provider decides. Returns the first matching index, or -1.
        /// </summary>
        public int FindFieldByName(SQLQualifiedName AFieldName)
        {
            for (int index = 0; index < Count; index++)
            {
                MetadataField field = this[index];
                if (SyntaxProvider.IsQualifiedNamesEqual(field.Name, AFieldName))
                    return index;
            }
            return -1;
        }

    }
    #endregion class MetadataFieldList
}
