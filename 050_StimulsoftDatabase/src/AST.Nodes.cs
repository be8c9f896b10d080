/*
 * Defines the syntax-tree nodes and lists that hold SQL identifiers and dotted object names and
 * turn them back into SQL text through an SQLBuilder. A qualified name keeps its parts in reverse
 * of written order, with the final name part at index 0 and the outermost prefix at the highest
 * index. So AddName inserts at the front, AddPrefix appends, and BuildQualifiedName walks from the
 * highest index down to 0, writing dots between parts. SQLDatabaseObject binds a name to the FROM
 * source that PrepareAndFixup finds for it; when SQL is written, that binding lets it print the
 * source's alias or name, or leave out database and schema prefixes that equal the builder's
 * defaults. The collection and list classes pass their BaseSyntaxProvider on to their items, and
 * that provider decides identifier parsing, quoting and comparison.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;

namespace Stimulsoft.Database
{
    /// <summary>
    /// A node whose only output is a line break in the builder; it has no children or text of its
    /// own.
    /// </summary>
    public class AstNodeNewLine : AstNode
    {
        public AstNodeNewLine(BaseSyntaxProvider sp)
            : base(sp)
        {
        }

        public new AstNodeNewLine Clone()
        {
            return (AstNodeNewLine)base.Clone();
        }

        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            Builder.NewLine();
        }
    }

    /// <summary>
    /// Holds an ordered list of child nodes created from ItemType through a constructor that takes
    /// the BaseSyntaxProvider, so ItemType must name a concrete AstNode subclass with such a
    /// constructor before Add, Insert or Assign is used.
    /// </summary>
    public class AstNodeWithCollection : AstNode
    {
        /// <summary>
        /// Null until set; Add and Insert pass it to Activator.CreateInstance, which throws
        /// ArgumentNullException for a null type.
        /// </summary>
        private Type fItemType;
        /// <summary>
        /// Internal, so other classes in the assembly can reach the raw ArrayList; elements put
        /// there directly skip the ItemType and provider handling that Add and Insert apply.
        /// </summary>
        internal readonly ArrayList Items;

        public Type ItemType
        {
            get { return fItemType; }
            set { SetItemType(value); }
        }

        public int Count
        {
            get { return GetCount(); }
            set { SetCount(value); }
        }

        public AstNode this[int index] { get { return (AstNode)Items[index]; } }

        /// <summary>
        /// Leaves ItemType null, so it must be set before any item is created.
        /// </summary>
        public AstNodeWithCollection(BaseSyntaxProvider sp)
            : base(sp)
        {
            Items = new ArrayList();
        }

        /// <summary>
        /// The ItemType setter runs SetItemType here, but the list is still empty, so no item gets
        /// rebuilt.
        /// </summary>
        public AstNodeWithCollection(BaseSyntaxProvider sp, Type AItemClass)
            : base(sp)
        {
            Items = new ArrayList();
            ItemType = AItemClass;
        }

        private int GetCount()
        {
            return Items.Count;
        }

        private void SetCount(int Value)
        {
            Helpers.IListSetSize(this.Items, Value);
        }

        /// <summary>
        /// Changing the type rebuilds every existing item: a fresh node of the new type takes the
        /// old item's state through Assign, gets this node's provider, then replaces the old one at
        /// the same index. Setting the same type again does nothing.
        /// </summary>
        private void SetItemType(Type Value)
        {
            if (fItemType != Value)
            {
                fItemType = Value;
                AstNode newNode;
                for (int i = 0; i < Count; i++)
                {
                    newNode = (AstNode)Activator.CreateInstance(fItemType, new object[] { SyntaxProvider });
                    newNode.Assign(Items[i]);
                    newNode.SyntaxProvider = SyntaxProvider;
                    Items[i] = newNode;
                }
            }
        }

        /// <summary>
        /// Pushes the new provider down to every child so items keep working with the same provider
        /// as their parent.
        /// </summary>
        protected override void SetSyntaxProvider(BaseSyntaxProvider Value)
        {
            base.SetSyntaxProvider(Value);
            for (int i = 0; i < Count; i++)
            {
                this[i].SyntaxProvider = Value;
            }
        }

        /// <summary>
        /// Items are rebuilt rather than shared: the list is emptied and one new node of this
        /// collection's own ItemType is added per source item and filled by Assign, so the copies
        /// take this ItemType, not the source's. A Source that is not a collection only reaches the
        /// base Assign.
        /// </summary>
        public override void Assign(object Source)
        {
            base.Assign(Source);

            if (Source is AstNodeWithCollection)
            {
                this.Clear();
                for (int i = 0; i < ((AstNodeWithCollection)Source).Count; i++)
                {
                    this.Add().Assign(((AstNodeWithCollection)Source)[i]);
                }
            }
        }

        /// <summary>
        /// Base children come first, then the items in index order.
        /// </summary>
        public override void GetMyChildren(ArrayList AList)
        {
            base.GetMyChildren(AList);
            for (int i = 0; i < this.Count; i++)
            {
                AList.Add(this.Items[i]);
            }
        }

        /// <summary>
        /// Only a collection whose ItemType is SQLSubSelectStatement or derives from it is touched.
        /// Each non-null item is replaced at its index by a new AClass instance constructed from
        /// (SyntaxProvider, AParam, original item), so AClass needs a constructor with those three
        /// arguments.
        /// </summary>
        public override void MoveSubQueryInProxy(object AParam, Type AClass)
        {
            base.MoveSubQueryInProxy(AParam, AClass);
            if (fItemType == typeof(SQLSubSelectStatement) || fItemType.IsSubclassOf(typeof(SQLSubSelectStatement)))
            {
                AstNodeBase node;
                for (int i = 0; i < Count; i++)
                {
                    node = (AstNodeBase)this[i];
                    if (node != null)
                    {
                        // RemoveAt followed by Insert at the same index keeps the length and
                        // positions unchanged, so the loop index stays valid.
                        Items.RemoveAt(i);
                        Items.Insert(i, Activator.CreateInstance(AClass, new object[] { SyntaxProvider, AParam, node }));
                    }
                }
            }
        }

        /// <summary>
        /// Appends a new node of ItemType built with this node's provider and returns it for the
        /// caller to fill.
        /// </summary>
        public AstNode Add()
        {
            AstNode newAstNode = (AstNode)Activator.CreateInstance(fItemType, new object[] { SyntaxProvider });
            Items.Add(newAstNode);
            return newAstNode;
        }

        public void Delete(int AIndex)
        {
            Items.RemoveAt(AIndex);
        }

        public void Clear()
        {
            Items.Clear();
        }

        /// <summary>
        /// Like Add, but places the new node at AIndex; ArrayList.Insert accepts 0 through Count
        /// and throws ArgumentOutOfRangeException otherwise.
        /// </summary>
        public AstNode Insert(int AIndex)
        {
            AstNode newAstNode = (AstNode)Activator.CreateInstance(fItemType, new object[] { SyntaxProvider });
            Items.Insert(AIndex, newAstNode);
            return newAstNode;
        }

        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            base.BuildSQLDirect(Builder, Format);
        }
    }

    /// <summary>
    /// Typed view over AstNodeWithList that casts each item to AstToken; reading an element that is
    /// not a token throws InvalidCastException.
    /// </summary>
    public class AstTokenList : AstNodeWithList
    {
        public AstTokenList(BaseSyntaxProvider sp)
            : base(sp)
        {
        }

        private new AstToken GetItem(int i)
        {
            return (AstToken)base[i];
        }

        private void SetItem(int i, AstToken Value)
        {
            base[i] = Value;
        }

        public new AstToken this[int index]
        {
            get { return (AstToken)GetItem(index); }
            set { SetItem(index, value); }
        }

        public int Add(AstToken AItem)
        {
            return base.Add(AItem);
        }

        public int Remove(AstToken AItem)
        {
            return base.Remove(AItem);
        }

        public new AstToken Extract(AstToken token)
        {
            return (AstToken)base.Extract(token);
        }

        public new AstToken Extract(int i)
        {
            return (AstToken)base.Extract(i);
        }

        public void Insert(int Index, AstToken AObject)
        {
            base.Insert(Index, AObject);
        }

        /// <summary>
        /// Writes each token in index order with no separator; SQLQualifiedName overrides this to
        /// write in reverse order with dots.
        /// </summary>
        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            for (int i = 0; i < Count; i++)
            {
                this[i].BuildSQL(Builder, Format);
            }
        }
    }


    /// <summary>
    /// The same typed view narrowed to AstTokenIdentifier; its setter stores through AstTokenList's
    /// indexer, and reading a plain AstToken through it throws InvalidCastException.
    /// </summary>
    public class AstIdentifierList : AstTokenList
    {
        public AstIdentifierList(BaseSyntaxProvider sp)
            : base(sp)
        {
        }

        private new AstTokenIdentifier GetItem(int i)
        {
            return (AstTokenIdentifier)base[i];
        }

        private void SetItem(int i, AstTokenIdentifier Value)
        {
            base[i] = Value;
        }

        public new AstTokenIdentifier this[int index]
        {
            get { return (AstTokenIdentifier)GetItem(index); }
            set { SetItem(index, value); }
        }

        public int Add(AstTokenIdentifier AItem)
        {
            return base.Add(AItem);
        }

        public int Remove(AstTokenIdentifier AItem)
        {
            return base.Remove(AItem);
        }

        public new AstTokenIdentifier Extract(AstTokenIdentifier token)
        {
            return (AstTokenIdentifier)base.Extract(token);
        }

        public new AstTokenIdentifier Extract(int i)
        {
            return (AstTokenIdentifier)base.Extract(i);
        }

        public void Insert(int Index, AstTokenIdentifier AObject)
        {
            base.Insert(Index, AObject);
        }
    }

    /// <summary>
    /// Its constructor fixes ItemType to AstTokenIdentifier, so Add and Insert create identifiers
    /// and the narrowing casts hold unless ItemType is changed later.
    /// </summary>
    public class SQLIdentifiersCollection : AstNodeWithCollection
    {
        public new AstTokenIdentifier this[int index] { get { return GetItem(index); } }

        public SQLIdentifiersCollection(BaseSyntaxProvider sp)
            : base(sp,typeof(AstTokenIdentifier))
        {
        }

        private new AstTokenIdentifier GetItem(int AIndex)
        {
            return (AstTokenIdentifier)base[AIndex];
        }

        /// <summary>
        /// Produces one element named ANodeName with one child per identifier in index order, each
        /// made by the identifier's own GetXMLNode under AItemsName; LoadFromXMLNode reads the same
        /// shape back.
        /// </summary>
        internal XmlElement GetXMLNode(XmlDocument iDoc, string ANodeName, string AItemsName)
        {
            XmlElement lc = iDoc.CreateElement(ANodeName);
            for (int i = 0; i < this.Count; i++)
            {
                lc.AppendChild(this[i].GetXMLNode(iDoc, AItemsName));
            }
            return lc;
        }

        /// <summary>
        /// Only child elements named AItemsName are loaded. Everything already in the collection is
        /// discarded first. A non-element child, such as text, is skipped.
        /// </summary>
        internal void LoadFromXMLNode(XmlElement iNode, string AItemsName)
        {
            Clear();
            XmlElement n;
            AstTokenIdentifier newNode;
            for (int i = 0; i < iNode.ChildNodes.Count; i++)
            {
                n = iNode.ChildNodes[i] as XmlElement;
                if (n != null)
                    if (n.Name == AItemsName)
                    {
                        // Add creates the item through ItemType, so it already carries this
                        // collection's provider before its content is loaded.
                        newNode = this.Add();
                        newNode.LoadFromXMLNode(n);
                    }
            }
        }

        public new AstTokenIdentifier Add()
        {
            return (AstTokenIdentifier)base.Add();
        }

        /// <summary>
        /// The raw string goes straight to IdToken on a new item, rather than through the
        /// provider's parser as in ContainsSameIdStr.
        /// </summary>
        public AstTokenIdentifier AddIdentifier(string AIdentifier)
        {
            AstTokenIdentifier newID = this.Add();
            newID.IdToken = AIdentifier;
            return newID;
        }

        public new AstTokenIdentifier Insert(int AIndex)
        {
            return (AstTokenIdentifier)base.Insert(AIndex);
        }

        /// <summary>
        /// A linear search that stops at the first item the provider reports as equal, so the
        /// equality rules, such as case handling, belong to SyntaxProvider. An empty collection
        /// returns false.
        /// </summary>
        public bool ContainsSameId(AstTokenIdentifier AIdentifier)
        {
            for (int i = 0; i < Count; i++)
            {
                if (SyntaxProvider.IsIdentifiersEqual(this[i], AIdentifier))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Parses the text into an identifier with the provider, which adds quotes when it decides
        /// they are needed, then compares it as ContainsSameId does.
        /// </summary>
        public bool ContainsSameIdStr(string AIdentifier)
        {
            return ContainsSameId(SyntaxProvider.ParseIdentifierQuoteIfNeed(AIdentifier));
        }
    }

    /// <summary>
    /// A dotted name stored in reverse: for a name written d.s.t the items are [t, s, d], so index
    /// 0 is the final part and the highest index is the outermost prefix.
    /// </summary>
    public class SQLQualifiedName : AstTokenList
    {
        public string QualifiedName
        {
            get { return GetQualifiedName(); }
            set { SetQualifiedName(value); }
        }

        public string QualifiedNameWithQuotes { get { return GetQualifiedNameWithQuotes(); } }

        public string QualifiedNameWithoutQuotes { get { return GetQualifiedNameWithoutQuotes(); } }

        public SQLQualifiedName(BaseSyntaxProvider sp)
            : base(sp)
        {
        }

        /// <summary>
        /// The three getters differ only in quoting mode (IfNeed, None, All); each passes SkipAll
        /// as the prefix-skipping mode to the inherited SimpleSQL.
        /// </summary>
        public string GetQualifiedName()
        {
            return SimpleSQL(IdentQuotation.IfNeed, ObjectPrefixSkippingEnum.SkipAll, null, null);
        }

        public string GetQualifiedNameWithoutQuotes()
        {
            return SimpleSQL(IdentQuotation.None, ObjectPrefixSkippingEnum.SkipAll, null, null);
        }

        public string GetQualifiedNameWithQuotes()
        {
            return SimpleSQL(IdentQuotation.All, ObjectPrefixSkippingEnum.SkipAll, null, null);
        }

        /// <summary>
        /// Parses the text with the provider. If parsing fails, it throws an Exception carrying the
        /// localized BadObjectName message and leaves the current parts as they were; otherwise the
        /// parts are replaced by the parsed ones.
        /// </summary>
        private void SetQualifiedName(string Value)
        {
            SQLQualifiedName identList = SyntaxProvider.ParseQualifiedNameQuoteIfNeed(Value);
            if (identList != null)
            {
                Clear();
                if (identList != null)
                    Assign(identList);
            }
            else
                throw new Exception(Stimulsoft.Base.Localization.StiLocalization.Get("QueryBuilder", "BadObjectName"));
        }

        /// <summary>
        /// Every part is cast to AstTokenIdentifier, so a name holding any other token kind throws
        /// InvalidCastException here. Children are written in index order, final name part first.
        /// </summary>
        internal XmlElement GetXMLNode(XmlDocument iDoc, string ANodeName, string AItemsName)
        {
            AstToken token;
            XmlElement lc = iDoc.CreateElement(ANodeName);
            for (int i = 0; i < this.Count; i++)
            {
                token = this[i];
                lc.AppendChild(((AstTokenIdentifier)token).GetXMLNode(iDoc, AItemsName));
            }
            return lc;
        }

        /// <summary>
        /// Existing parts are cleared first, then children named AItemsName are appended in
        /// document order, so XML written by GetXMLNode reloads into the same reversed order; other
        /// elements and non-element nodes are skipped.
        /// </summary>
        public void LoadFromXMLNode(XmlElement iNode, string AItemsName)
        {
            Clear();
            XmlElement n;
            AstTokenIdentifier newNode;
            for (int i = 0; i < iNode.ChildNodes.Count; i++)
            {
                n = iNode.ChildNodes[i] as XmlElement;
                if (n != null)
                    if (n.Name == AItemsName)
                    {
                        newNode = new AstTokenIdentifier(SyntaxProvider);
                        newNode.LoadFromXMLNode(n);
                        Add(newNode);
                    }
            }
        }

        public new SQLQualifiedName Clone()
        {
            return (SQLQualifiedName)base.Clone();
        }

        /// <summary>
        /// Uses the quoting setting already held by the builder, whereas SimpleSQLFullName sets it
        /// first.
        /// </summary>
        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            BuildQualifiedName(Builder, Format, Builder.QuoteIdentifiers);
        }

        /// <summary>
        /// The overloads taking a case flag build the identifier directly with that flag, while the
        /// string-only overloads let the provider parse the text and quote it if needed.
        /// </summary>
        public void AddPrefix(string APrefix, bool ACaseSensitive)
        {
            AddPrefix(new AstTokenIdentifier(SyntaxProvider, APrefix, ACaseSensitive));
        }

        public void AddName(string AName, bool ACaseSensitive)
        {
            AddName(new AstTokenIdentifier(SyntaxProvider, AName, ACaseSensitive));
        }

        public void AddPrefix(string APrefix)
        {
            AstTokenIdentifier ident = SyntaxProvider.ParseIdentifierQuoteIfNeed(APrefix);
            AddPrefix(ident);
        }

        /// <summary>
        /// Each AddName inserts at index 0, so after this call the items are [object, schema,
        /// database] and the name is written database.schema.object. A null database or object is
        /// left out, but a null schema still adds an empty-string part, so a given database stays
        /// two places from the object.
        /// </summary>
        public void AddName(string ADatabaseName, string ASchemaName, string AObjectName)
        {
            if (ADatabaseName != null)
            {
                AddName(ADatabaseName);
            }
            AddName(ASchemaName == null ? "" : ASchemaName);
            if (AObjectName != null)
            {
                AddName(AObjectName);
            }
        }

        public void AddName(string AName)
        {
            AstTokenIdentifier ident = SyntaxProvider.ParseIdentifierQuoteIfNeed(AName);
            AddName(ident);
        }

        /// <summary>
        /// Tries the text as written, then once more wrapped in the provider's quote characters. On
        /// success the parsed parts are copied in through Assign and true is returned; if both
        /// attempts fail, the name is unchanged and false is returned.
        /// </summary>
        public bool Parse(string AName)
        {
            SQLDatabaseObject obj = SyntaxProvider.ParseObjectName(AName);
            if (obj == null)
                obj = SyntaxProvider.ParseObjectName(SyntaxProvider.QuoteBegin + AName + SyntaxProvider.QuoteEnd);

            if (obj != null)
            {
                Assign(obj);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Appends clones of APrefix's parts in its own order, so they become outer prefixes: this
        /// [t] plus prefix [s, d] gives [t, s, d], written d.s.t.
        /// </summary>
        public void AddPrefix(SQLQualifiedName APrefix)
        {
            for (int i = 0; i < APrefix.Count; i++)
                Add(APrefix[i].Clone());
        }

        /// <summary>
        /// Inserts clones at index 0 from AName's last part down, which keeps AName's order and
        /// places it in front: this [d] plus name [t, s] gives [t, s, d], written d.s.t, and the
        /// old parts become prefixes.
        /// </summary>
        public void AddName(SQLQualifiedName AName)
        {
            for (int i = AName.Count - 1; i >= 0; i--)
                Insert(0, AName[i].Clone());
        }

        /// <summary>
        /// These token overloads store the given token itself, not a clone as the SQLQualifiedName
        /// overloads do.
        /// </summary>
        public void AddPrefix(AstToken APrefix)
        {
            Add(APrefix);
        }

        public void AddName(AstToken AName)
        {
            Insert(0, AName);
        }

        /// <summary>
        /// ExtractPrefix removes and returns the outermost prefix at the highest index; ExtractName
        /// removes and returns the final name part at index 0.
        /// </summary>
        public AstToken ExtractPrefix()
        {
            return Extract(Count - 1);
        }

        public AstToken ExtractName()
        {
            return Extract(0);
        }

        /// <summary>
        /// "Last" refers to written order; that part is stored at index 0.
        /// </summary>
        public void RemoveLastName()
        {
            Delete(0);
        }

        public void RemoveFirstPrefix()
        {
            Delete(Count - 1);
        }

        /// <summary>
        /// Walks from the highest index down to 0 so parts come out in written order, with a dot
        /// after every part except index 0. Identifiers are quoted according to QuoteIdentifiers,
        /// other tokens write their own SQL, and an empty name writes nothing.
        /// </summary>
        public virtual void BuildQualifiedName(SQLBuilder Builder, SQLBuilderSelectFormat Format, IdentQuotation QuoteIdentifiers)
        {
            AstToken token;
            for (int i = Count - 1; i >= 0; i--)
            {
                token = this[i];
                if (token is AstTokenIdentifier)
                {
                    ((AstTokenIdentifier)token).BuildIdentifier(Builder, Format, QuoteIdentifiers);
                }
                else
                {
                    token.BuildSQL(Builder, Format);
                }
                if (i > 0)
                {
                    Builder.WriteSymbol(".");
                }
            }
        }

        /// <summary>
        /// Runs on the shared Helpers.InternalSQLBuilder, so BeginBuild, the quoting setting, the
        /// build and EndBuild must stay in this order, with Result read afterwards.
        /// BuildQualifiedName is virtual, so an SQLDatabaseObject applies its datasource and
        /// default-prefix rules here.
        /// </summary>
        public string SimpleSQLFullName(IdentQuotation QuoteIdentifiers)
        {
            Helpers.InternalSQLBuilder.BeginBuild();
            Helpers.InternalSQLBuilder.QuoteIdentifiers = QuoteIdentifiers;
            BuildQualifiedName(Helpers.InternalSQLBuilder, Helpers.InternalSQLBuilder.MainQueryFormat, QuoteIdentifiers);
            Helpers.InternalSQLBuilder.EndBuild();
            return Helpers.InternalSQLBuilder.Result;
        }

        /// <summary>
        /// Compares parts from the outermost prefix inward using CompareTokens. For example, [t, s,
        /// d] starts with [s, d] (d.s) but not with [t]. An empty AName always matches, and an
        /// AName with more parts than this name never does.
        /// </summary>
        public bool StartsWith(SQLQualifiedName AName)
        {
            int from = this.Count - 1;
            int to = AName.Count - 1;
            bool result = from >= to;
            if (result)
            {
                while (from >= 0 && to >= 0)
                {
                    result = SyntaxProvider.CompareTokens(this[from], AName[to]) == 0;

                    if (!result)
                        return result;

                    from--;
                    to--;
                }
            }
            return result;
        }

        /// <summary>
        /// Drops the SkipNames innermost parts from a copy and leaves this name unchanged: [t, s,
        /// d] with 1 gives [s, d], written d.s.
        /// </summary>
        public SQLQualifiedName GetNameWithoutNames(int SkipNames)
        {
            SQLQualifiedName tmp = this.Clone();
            for (int i = SkipNames - 1; i >= 0; i--)
            {
                tmp.Delete(i);
            }
            return tmp;
        }

        /// <summary>
        /// Drops the SkipPrefixes outermost parts from a copy: [t, s, d] with 1 gives [t, s],
        /// written s.t, and 0 returns a plain copy.
        /// </summary>
        public SQLQualifiedName GetNameWithoutPrefixes(int SkipPrefixes)
        {
            SQLQualifiedName tmp = this.Clone();
            int end = tmp.Count - SkipPrefixes;
            for (int i = tmp.Count - 1; i >= end; i--)
            {
                tmp.Delete(i);
            }
            return tmp;
        }

        public override string ToString()
        {
            return QualifiedName;
        }
    }

    /// <summary>
    /// A qualified name inside a query that can be bound to the FROM source it refers to; that
    /// binding changes how the name is written and which objects CalcStatistics counts.
    /// </summary>
    public class SQLDatabaseObject : SQLQualifiedName
    {
        /// <summary>
        /// Set by PrepareAndFixup, copied by Assign and cleared by RemoveReferencesToFromSource;
        /// while it is null, the name is written from its own parts.
        /// </summary>
        public SQLFromSource Datasource;

        public SQLDatabaseObject(BaseSyntaxProvider sp)
            : base(sp)
        {
        }

        /// <summary>
        /// The Datasource reference is shared with the source, not cloned.
        /// </summary>
        public override void Assign(object Source)
        {
            base.Assign(Source);
            if (Source is SQLDatabaseObject) 
                Datasource = ((SQLDatabaseObject)Source).Datasource;
        }

        /// <summary>
        /// IndexOf guards against adding the bound source to the list a second time.
        /// </summary>
        public override void GetReferencedDatasources(ArrayList l)
        {
            base.GetReferencedDatasources(l);
            if (this.Datasource != null)
                if (l.IndexOf(Datasource) == -1)
                    l.Add(Datasource);
        }

        /// <summary>
        /// Scans the FROM sources from last to first and rebinds on every match, so the match with
        /// the lowest index wins. A one-part name matches a source whose alias compares equal, and
        /// any name matches an SQLFromObject whose object name is equal; for the same source, the
        /// object test runs after the alias test. With no match, the previous Datasource is kept.
        /// </summary>
        public override void PrepareAndFixup(ArrayList ACTEList, ArrayList AFromSourceList, MetadataContainer AMetadataContainer)
        {
            base.PrepareAndFixup(ACTEList, AFromSourceList, AMetadataContainer);
            SQLFromSource from;
            for (int i = AFromSourceList.Count - 1; i >= 0; i--)
            {
                from = (SQLFromSource)AFromSourceList[i];
                if (this.Count == 1)
                    if (from.Alias != null)
                        if (this[0] is AstTokenIdentifier)
                            if (from.Alias.Alias != null)
                                if (from.Alias.Alias != null)
                                    if (SyntaxProvider.CompareIdentifiers(from.Alias.Alias, (AstTokenIdentifier)this[0]) == 0)
                                        Datasource = from;

                if (from is SQLFromObject)
                    if (SyntaxProvider.IsQualifiedNamesEqual(((SQLFromObject)from).FromObj, this))
                        Datasource = from;
            }
        }

        public override void RemoveReferencesToFromSource(SQLFromSource fs)
        {
            base.RemoveReferencesToFromSource(fs);
            if (this.Datasource == fs)
                this.Datasource = null;
        }

        /// <summary>
        /// A bound name is written as its source's alias when there is one, otherwise as the object
        /// name of an SQLFromObject source; an unbound name writes its own parts.
        /// </summary>
        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            if (Datasource != null)
            {
                if (Datasource.Alias != null)
                    Datasource.Alias.BuildAliasName(Builder, Format);
                else if (Datasource is SQLFromObject)
                {
                    ((SQLFromObject)Datasource).FromObj.BuildQualifiedName(Builder, Format, Builder.QuoteIdentifiers);
                }
            }
            else
            {
                BuildQualifiedName(Builder, Format, Builder.QuoteIdentifiers);
            }
        }

        /// <summary>
        /// Adds to the base count what the bound source contributes. An object source adds its
        /// metadata entry by full name, or its plain name when it has no metadata; a CTE source
        /// adds every object that CTE uses; a function source adds the function name.
        /// </summary>
        public override int CalcStatistics()
        {
            int result = base.CalcStatistics();
            if (Datasource != null)
            {
                if (Datasource is SQLFromObject)
                {
                    if (((SQLFromObject)Datasource).CTEObject == null)
                    {
                        if (((SQLFromObject)Datasource).MetadataObject != null)
                            result += this.UsedDatabaseObjects.AddObjectIfNotExists(((SQLFromObject)Datasource).MetadataObject, ((SQLFromObject)Datasource).MetadataObject.FullName);
                        else
                            result += this.UsedDatabaseObjects.AddObjectIfNotExists(null, ((SQLFromObject)Datasource).FromObj);
                    }
                    else
                    {
                        SQLWithClauseItem wci = ((SQLFromObject)Datasource).CTEObject;
                        result += this.UsedDatabaseObjects.AddObjects(wci.UsedDatabaseObjects);
                    }
                }
                else if (Datasource is SQLFromFunction)
                {
                    result += this.UsedDatabaseObjects.AddObjectIfNotExists(null, ((SQLFromFunction)Datasource).FromFunc.FunctionName);
                }
            }
            return result;
        }

        /// <summary>
        /// Writes the database prefix, which may have several parts, followed by a dot.
        /// </summary>
        private void BuildDatabaseName(SQLBuilder Builder, SQLBuilderSelectFormat Format, IdentQuotation QuoteIdentifiers, SQLQualifiedName ADatabase)
        {
            ADatabase.BuildQualifiedName(Builder, Format, QuoteIdentifiers);
            Builder.WriteSymbol(".");
        }

        /// <summary>
        /// Writes one schema part and its trailing dot; a token that is not an identifier writes
        /// its own SQL.
        /// </summary>
        private void BuildSchemaName(SQLBuilder Builder, SQLBuilderSelectFormat Format, IdentQuotation QuoteIdentifiers, AstToken ASchema)
        {
            if (ASchema is AstTokenIdentifier)
            {
                ((AstTokenIdentifier)ASchema).BuildIdentifier(Builder, Format, QuoteIdentifiers);
            }
            else
            {
                ASchema.BuildSQL(Builder, Format);
            }
            Builder.WriteSymbol(".");
        }

        /// <summary>
        /// Splits the name into object, schema and database, then writes only the prefixes that
        /// differ from the builder's defaults. With schema support the name needs at least three
        /// parts, without it at least two; shorter names go to the base and are written in full.
        /// The object is index 0, the schema is index 1 when schemas are supported, and every
        /// remaining part belongs to the database.
        /// </summary>
        private void BuildQualifiedNameWithoutDefaults(SQLBuilder Builder, SQLBuilderSelectFormat Format, IdentQuotation QuoteIdentifiers)
        {
            if ((SyntaxProvider.IsSupportSchemas() && Count >= 3) || (!SyntaxProvider.IsSupportSchemas() && Count >= 2))
            {
                SQLQualifiedName db = new SQLQualifiedName(SyntaxProvider);
                db.Assign(this);
                AstToken objName = db.ExtractName();
                AstToken schemaName;
                if (SyntaxProvider.IsSupportSchemas())
                    schemaName = db.ExtractName();
                else
                    schemaName = null;
                // Set only when the database prefix was left out because it equals
                // Builder.DefaultDatabaseName; the schema check below depends on it. Under modes
                // other than SkipNothing and SkipDatabase, the database is written even when it
                // equals the default.
                bool defDatabaseNameDefined = false;
                if (!Helpers.IsQualifiedNameEmpty(db))
                {
                    if (Builder.ObjectPrefixSkipping == ObjectPrefixSkippingEnum.SkipNothing || Builder.ObjectPrefixSkipping == ObjectPrefixSkippingEnum.SkipDatabase)
                    {
                        if (!Helpers.IsQualifiedNameEmpty(Builder.DefaultDatabaseName) && SyntaxProvider.IsQualifiedNamesEqual(db, Builder.DefaultDatabaseName))
                        {
                            defDatabaseNameDefined = true;
                        }
                        else
                            BuildDatabaseName(Builder, Format, QuoteIdentifiers, db);
                    }
                    else
                        BuildDatabaseName(Builder, Format, QuoteIdentifiers, db);
                }

                // Under SkipNothing, the schema is left out only when the database was dropped as
                // default and the schema is in a non-empty DefaultSchemaNames; for example, d.s.t
                // with default database d and s among the default schemas writes just t. Under
                // every other mode the schema is written.
                if (schemaName != null)
                {
                    if (Builder.ObjectPrefixSkipping == ObjectPrefixSkippingEnum.SkipNothing)
                    {
                        // The builder's schema list borrows this provider only for the comparison,
                        // and finally resets it to null even if the check throws.
                        Builder.DefaultSchemaNames.SyntaxProvider = SyntaxProvider;
                        try
                        {
                            if (!defDatabaseNameDefined || (Builder.DefaultSchemaNames.Count == 0) || (!Builder.DefaultSchemaNames.ContainsSameId(schemaName as AstTokenIdentifier)))
                                BuildSchemaName(Builder, Format, QuoteIdentifiers, schemaName);
                        }
                        finally
                        {
                            Builder.DefaultSchemaNames.SyntaxProvider = null;
                        }
                    }
                    else
                        BuildSchemaName(Builder, Format, QuoteIdentifiers, schemaName);
                }
                // The object part is written through BuildSQL, which is not passed the
                // QuoteIdentifiers argument.
                objName.BuildSQL(Builder, Format);

            }
            else
                    base.BuildQualifiedName(Builder, Format, QuoteIdentifiers);
        }

        /// <summary>
        /// If the name is bound to an SQLFromObject and is not that source's own object name, it is
        /// written as the source's name; the source's own name follows the default-prefix rules.
        /// Other bound sources write their alias, or the plain parts when they have none, and
        /// unbound names follow the default-prefix rules.
        /// </summary>
        public override void BuildQualifiedName(SQLBuilder Builder, SQLBuilderSelectFormat Format, IdentQuotation QuoteIdentifiers)
        {
            if (Datasource != null)
            {
                if (Datasource is SQLFromObject)
                {
                    if (this != ((SQLFromObject)Datasource).FromObj)
                        ((SQLFromObject)Datasource).FromObj.BuildQualifiedName(Builder, Format, QuoteIdentifiers);
                    else
                        BuildQualifiedNameWithoutDefaults(Builder, Format, QuoteIdentifiers);
                }
                else
                    if (Datasource.Alias != null)
                        Datasource.Alias.BuildAliasName(Builder, Format);
                    else
                        base.BuildQualifiedName(Builder, Format, QuoteIdentifiers);
            }
            else
                BuildQualifiedNameWithoutDefaults(Builder, Format, QuoteIdentifiers);
        }
    }

    /// <summary>
    /// Orders names with the first argument's provider; both arguments are cast to
    /// SQLQualifiedName, so any other type throws InvalidCastException.
    /// </summary>
    public class CompareSQLQualifiedNames : IComparer
    {
        int IComparer.Compare(object x, object y)
        {
            SQLQualifiedName first = (SQLQualifiedName)x;
            SQLQualifiedName second = (SQLQualifiedName)y;
            BaseSyntaxProvider sp = first.SyntaxProvider;
            return sp.CompareQualifiedNames(first, second);
        }
    }

    /// <summary>
    /// An ArrayList of names that share one provider, used for copying, lookup by name and sorting.
    /// </summary>
    public class SQLQualifiedNameList : ArrayList
    {
        protected BaseSyntaxProvider fSyntaxProvider;
        public new SQLQualifiedName this[int Index]
        {
            get { return GetItem(Index); }
            set { SetItem(Index, value); }
        }

        public BaseSyntaxProvider SyntaxProvider
        {
            get { return fSyntaxProvider; }
            set { SetSyntaxProvider(value); }
        }

        /// <summary>
        /// Reads and writes the same field as SyntaxProvider.
        /// </summary>
        public BaseSyntaxProvider sp
        {
            get { return fSyntaxProvider; }
            set { SetSyntaxProvider(value); }
        }

        public SQLQualifiedNameList(BaseSyntaxProvider ASyntaxProvider)
        {
            fSyntaxProvider = ASyntaxProvider;
        }

        private SQLQualifiedName GetItem(int Index)
        {
            return (SQLQualifiedName)base[Index];
        }

        private void SetItem(int Index, SQLQualifiedName Value)
        {
            base[Index] = Value;
        }

        /// <summary>
        /// Only an actual change walks the items and sets the provider on each; assigning the same
        /// provider again does nothing.
        /// </summary>
        private void SetSyntaxProvider(BaseSyntaxProvider Value)
        {
            if (fSyntaxProvider != Value)
            {
                fSyntaxProvider = Value;
                for (int i = 0; i < Count; i++)
                {
                    GetItem(i).SyntaxProvider = SyntaxProvider;
                }
            }
        }
        /// <summary>
        /// Clears this list, then adds a clone of each source name in the same order.
        /// </summary>
        public void Assign(SQLQualifiedNameList Source)
        {
            Clear();
            for (int i = 0; i < Source.Count; i++)
            {
                this.Add(Source.GetItem(i).Clone());
            }
        }

        public int Add(SQLQualifiedName AObject)
        {
            return base.Add(AObject);
        }

        /// <summary>
        /// The item must be present: otherwise IndexOf returns -1 and the ArrayList indexer throws
        /// ArgumentOutOfRangeException. It returns the stored element that IndexOf found through
        /// Equals.
        /// </summary>
        public SQLQualifiedName Extract(SQLQualifiedName Item)
        {
            SQLQualifiedName result = this[IndexOf(Item)];
            Remove(Item);
            return result;
        }

        /// <summary>
        /// Returns the index the item had, or -1 when it was absent, in which case the list is
        /// unchanged; only the first equal element is removed.
        /// </summary>
        public int Remove(SQLQualifiedName AObject)
        {
            int index = IndexOf(AObject);
            if (index != -1)
                base.Remove(AObject);
            return index;
        }

        public void Insert(int Index, SQLQualifiedName AObject)
        {
            base.Insert(Index, AObject);
        }

        /// <summary>
        /// First and Last return null on an empty list instead of throwing.
        /// </summary>
        public SQLQualifiedName First()
        {
            if (Count > 0)
                return (SQLQualifiedName)base[0]; 
            return null;
        }

        public SQLQualifiedName Last()
        {
            if (Count > 0)
                return (SQLQualifiedName)base[Count - 1]; 
            return null;
        }


        /// <summary>
        /// A linear search that returns the first index whose name the provider compares equal to
        /// AObject, or -1; the list does not need to be sorted.
        /// </summary>
        public int FindByName(SQLQualifiedName AObject)
        {
           int result = -1;
           for (int i = 0; i < Count; i++)
           {
               if (SyntaxProvider.CompareQualifiedNames(AObject, this[i]) == 0)
               {
                   result = i;
                   break;
               }
           }
           return result;
        }

        /// <summary>
        /// ArrayList.Sort is not stable, so names the provider compares equal may change their
        /// relative order.
        /// </summary>
        public void SortByNames()
        {
            CompareSQLQualifiedNames cmp = new CompareSQLQualifiedNames();
            Sort(cmp);
        }

        /// <summary>
        /// Parses the text as an object name, retries once with the provider's quote characters
        /// around it, appends the result and returns its index.
        /// </summary>
        public int Add(string AName)
        {
            SQLDatabaseObject obj = SyntaxProvider.ParseObjectName(AName);
            if (obj == null)
                obj = SyntaxProvider.ParseObjectName(SyntaxProvider.QuoteBegin + AName + SyntaxProvider.QuoteEnd);
            return Add(obj);
        }

        /// <summary>
        /// Appends an empty name first and fills it afterwards; the returned index is the one the
        /// name got when it was appended.
        /// </summary>
        public int AddIdentifier(string AName, bool ACaseSensitive)
        {
            SQLQualifiedName qn = new SQLQualifiedName(SyntaxProvider);
            int res = Add(qn);
            qn.AddName(AName, ACaseSensitive);
            return res;
        }

        public void Move(int OldIndex, int NewIndex)
        {
            Helpers.IListMove(this, OldIndex, NewIndex);
        }

    }

    public class SQLDatabaseObjectList : SQLQualifiedNameList
    {
        public SQLDatabaseObjectList(BaseSyntaxProvider ASyntaxProvider)
            : base(ASyntaxProvider)
        {
        }

        /// <summary>
        /// Appends a new empty SQLQualifiedName and returns it for the caller to fill.
        /// </summary>
        public SQLQualifiedName CreateSQLDatabaseObject()
        {
            SQLQualifiedName newDBO = new SQLQualifiedName(SyntaxProvider);
            Add(newDBO);
            return newDBO;
        }
    }

    public class FieldList : SQLQualifiedNameList
    {
        public FieldList(BaseSyntaxProvider ASyntaxProvider)
            : base(ASyntaxProvider)
        {
        }

        public int AddField(string AFieldName, bool ACaseSensitive)
        {
            SQLQualifiedName newFld = new SQLQualifiedName(SyntaxProvider);
            int res = Add(newFld);
            newFld.AddName(AFieldName, ACaseSensitive);
            return res;
        }

        /// <summary>
        /// Stores a clone of the identifier, not the caller's instance.
        /// </summary>
        public int AddField(AstTokenIdentifier AFieldName)
        {
            SQLQualifiedName newFld = new SQLQualifiedName(SyntaxProvider);
            int res = Add(newFld);
            newFld.Add(AFieldName.Clone());
            return res;
        }
        /// <summary>
        /// Matches only one-part names whose single token is an identifier, comparing its Token
        /// text to AFieldName after invariant upper-casing on both sides, so "id" finds a field
        /// stored as Id. Multi-part names are never matched; the first match or -1 is returned.
        /// </summary>
        public int FindFieldByName(string AFieldName)
        {
            AFieldName = AFieldName.ToUpper(CultureInfo.InvariantCulture);
            for (int i = 0; i < Count; i++)
            {
                if ((this[i].Count == 1) && (this[i][0] is AstTokenIdentifier))
                {
                    if (AFieldName == ((AstTokenIdentifier)this[i][0]).Token.ToUpper(CultureInfo.InvariantCulture))
                    {
                        return i;
                    }
                }
            }
            return -1;
        }
    }
}
