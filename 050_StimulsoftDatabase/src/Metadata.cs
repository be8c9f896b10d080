/*
 * Keeps an ordered list of database metadata objects (tables, views and procedures) together with
 * a default database name and a list of default schema names. Objects come in three ways: added
 * directly, loaded through the syntax and metadata providers, or read from XML. The same XML shape
 * is written back out. Lookups go either by separate name, schema and database parts or by one
 * qualified name, and a qualified name is widened with the defaults. Two flags record state shared
 * across the container: Loaded and ObjectsUpdated, the second set by every list change and cleared
 * when an update notification runs. The fetcher classes follow one loop in which Init runs once
 * and then each record turns into a database name, read from a DataTable or from the rows of an
 * SQL query.
 */
using Stimulsoft.Base;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Xml;


namespace Stimulsoft.Database
{
	/// <summary>
	/// A typed list of MetadataObject. Most methods that take string names need SyntaxProvider to
	/// be set first, because names are parsed and compared only through it.
	/// </summary>
	public class MetadataContainer : MetadataListBase
	{
		#region Property Events

		/// <summary>
		/// Backing delegate for GetMetadataObjectVisible. The custom accessors write to it, and
		/// IsMetadataObjectVisible invokes it.
		/// </summary>
		private event MetadataObjectVisibleEventHandler fGetMetadataObjectVisible;

		#endregion

		#region Fields

		/// <summary>
		/// Read only by LoadFieldsForQuery, which makes no provider call while this is true.
		/// </summary>
		private bool					fOfflineMode;
		/// <summary>
		/// Set to true by AddObject, Add, Insert and the metadata loaders, set to false by Clear,
		/// and copied from the source in Assign.
		/// </summary>
		private bool					fLoaded;
		/// <summary>
		/// Every list mutator except sorting raises this through SetObjectsUpdated. OnUpdated
		/// lowers it after the base handling, so it means the list changed since the last update
		/// notification.
		/// </summary>
		private bool					fObjectsUpdated;
		/// <summary>
		/// LoadMetadataByFilter requires this, and CheckMetadataProvider throws when it is null.
		/// </summary>
		private BaseMetadataProvider	fMetadataProvider;
		/// <summary>
		/// Created once in the constructor and never replaced. Its setter copies into this
		/// instance, either through Assign or Clear, so a reference taken from the getter keeps
		/// reflecting the current default.
		/// </summary>
		private SQLQualifiedName		fDefaultDatabaseName;
		/// <summary>
		/// Like the default database name, this is created once, and its setters copy or re-parse
		/// into the same collection.
		/// </summary>
		private SQLIdentifiersCollection	fDefaultSchemaNames;

		#endregion

		#region Properties

		public BaseMetadataProvider MetadataProvider
		{
			get
			{
				return this.fMetadataProvider;
			}
			set
			{
				this.SetMetadataProvider(value);
			}
		}
		public bool Loaded
		{
			get
			{
				return this.fLoaded;
			}
		}
		public bool ObjectsUpdated
		{
			get
			{
				return this.fObjectsUpdated;
			}	
		}
		[System.ComponentModel.DefaultValue(false)]
		public bool OfflineMode
		{
			get
			{
				return this.fOfflineMode;
			}	
			set
			{
				this.SetOfflineMode(value);
			}
		}
		/// <summary>
		/// The getter builds a new document on each read. The setter goes through LoadFromXML, so
		/// it replaces all objects and defaults rather than adding to them.
		/// </summary>
		public string XML
		{
			get
			{
				return this.GetXML();
			}	
			set
			{
				this.SetXML(value);
			}
		}
		/// <summary>
		/// Casts the base list's item to MetadataObject, so an item of any other type stored
		/// through the base list fails the cast here.
		/// </summary>
		public MetadataObject this[int AIndex]
		{
			get
			{
				return this.GetItem(AIndex);
			}	
			set
			{
				this.SetItem(AIndex, value);
			}
		}
		/// <summary>
		/// Assigning null clears the stored name rather than replacing it with null.
		/// </summary>
		public SQLQualifiedName DefaultDatabaseName
		{
			get
			{
				return this.fDefaultDatabaseName;
			}	
			set
			{
				this.SetDefaultDatabaseName(value);
			}
		}
		// Alias for DefaultDatabaseName.QualifiedName
		public string DefaultDatabaseNameStr
		{
			get
			{
				return this.GetDefaultDatabaseNameStr();
			}	
			set
			{
				this.SetDefaultDatabaseNameStr(value);
			}
		}
		/// <summary>
		/// The setter copies the given names into the existing collection.
		/// </summary>
		public SQLIdentifiersCollection DefaultSchemaNames
		{
			get
			{
				return this.fDefaultSchemaNames;
			}	
			set
			{
				this.SetDefaultSchemaNames(value);
			}
		}
		// show as ; separated string
		public string DefaultSchemaNamesStr
		{
			get
			{
				return this.GetDefaultSchemaNamesStr();
			}	
			set
			{
				this.SetDefaultSchemaNamesStr(value);
			}
		}

		#endregion

		#region Events

		/// <summary>
		/// Custom accessors combine handlers into, and remove them from, the private backing
		/// delegate.
		/// </summary>
		public event MetadataObjectVisibleEventHandler GetMetadataObjectVisible
		{
			add
			{
				this.fGetMetadataObjectVisible = (MetadataObjectVisibleEventHandler)System.Delegate.Combine(this.fGetMetadataObjectVisible, value);
			}
			remove
			{
				this.fGetMetadataObjectVisible = (MetadataObjectVisibleEventHandler)System.Delegate.Remove(this.fGetMetadataObjectVisible, value);
			}
		}

		#endregion

		/// <summary>
		/// The default name and the schema list start on whatever SyntaxProvider the base has at
		/// this point. SetSyntaxProvider keeps both of them in step later.
		/// </summary>
		public MetadataContainer(MetadataBase AParent) : base(AParent)
		{
			this.fDefaultDatabaseName = new SQLQualifiedName(this.SyntaxProvider);
			this.fDefaultSchemaNames = new SQLIdentifiersCollection(this.SyntaxProvider);
		}
		/// <summary>
		/// Each empty or null input yields a null output, and every other input is parsed by the
		/// syntax provider, which adds quotes where needed. With no syntax provider the method
		/// throws, even when all three strings are empty.
		/// </summary>
		private void ParseObjectNames(string ASchema, string AName, string ADatabase, out AstTokenIdentifier AParsedSchema, out AstTokenIdentifier AParsedName, out SQLQualifiedName AParsedDatabase)
		{
			if (this.SyntaxProvider != null)
			{
				if (!string.IsNullOrEmpty(ASchema))
				{
					AParsedSchema = this.SyntaxProvider.ParseIdentifierQuoteIfNeed(ASchema);
				}
                else
                {
                    AParsedSchema = null;
                }
				if (!string.IsNullOrEmpty(AName))
				{
					AParsedName = this.SyntaxProvider.ParseIdentifierQuoteIfNeed(AName);
				}
                else
                {
                    AParsedName = null;
                }
				if (!string.IsNullOrEmpty(ADatabase))
				{
					AParsedDatabase = this.SyntaxProvider.ParseQualifiedNameQuoteIfNeed(ADatabase);
				}
                else
                {
                    AParsedDatabase = null;
                }
			}
			else
			{
				throw new System.Exception("No syntax provider!");
			}
		}
        /// <summary>
        /// Produces only the root element, with no XML declaration. SaveToXMLFile adds a
        /// declaration.
        /// </summary>
        private string GetXML()
        {
			XmlDocument iDoc = new XmlDocument();
			iDoc.AppendChild(GetXMLNode(iDoc, Helpers.xmlMetadataTag));
			return iDoc.OuterXml;
        }
        private void SetXML(string Value)
        {
			LoadFromXML(Value);
        }
		private MetadataObject GetItem(int AIndex)
		{
			return (MetadataObject)base[AIndex];
		}
		private void SetItem(int AIndex, MetadataObject Value)
		{
			base[AIndex] = Value;
		}
		/// <summary>
		/// Only stores the reference, and neither flag nor any notification is touched.
		/// </summary>
		private void SetMetadataProvider(BaseMetadataProvider AValue)
		{
			if (this.fMetadataProvider != AValue)
			{
				this.fMetadataProvider = AValue;
			}
		}
		private void CheckSyntaxProvider()
		{
			if (this.SyntaxProvider == null)
			{
				throw new System.Exception("No syntax provider!");
			}
		}
		private void CheckMetadataProvider()
		{
			if (this.MetadataProvider == null)
			{
				throw new System.Exception("No metadata provider");
			}
		}
		private void SetOfflineMode(bool Value)
		{
			if (this.OfflineMode != Value)
			{
				this.fOfflineMode = Value;
			}
		}
		/// <summary>
		/// Creates an instance of AObjectClass with this container as its parent and fills in its
		/// name parts before adding it. No duplicate check is made, so adding the same name twice
		/// gives two entries, and the finders return the earlier one.
		/// </summary>
		protected MetadataObject AddObject(AstTokenIdentifier ASchema, AstTokenIdentifier AName, Type AObjectClass, bool ASystem, SQLQualifiedName ADatabase)
		{
			this.fLoaded = true;
			MetadataObject METADATAOBJECT = (MetadataObject)MetadataBase.MyCtor(AObjectClass, this);
			METADATAOBJECT.SyntaxProvider = this.SyntaxProvider;
			METADATAOBJECT.Schema = ASchema;
			METADATAOBJECT.Name = AName;
			METADATAOBJECT.Database = ADatabase;
			METADATAOBJECT.System = ASystem;
			// Add also marks ObjectsUpdated and assigns the container's syntax provider to the
			// object once more.
			this.Add(METADATAOBJECT);
			return METADATAOBJECT;
		}
		/// <summary>
		/// A linear scan in list order that returns the first match. A type matches when it is
		/// AObjectClass or a subclass of it, so passing MetadataObject accepts every kind of
		/// object. Name, schema and database are each compared through the syntax provider's
		/// equality rules.
		/// </summary>
		protected MetadataObject FindByNameAndClass(AstTokenIdentifier AName, AstTokenIdentifier ASchema, SQLQualifiedName ADatabase, Type AObjectClass)
		{
			for (int LOOP = 0; LOOP < this.Count; LOOP++)
			{
				MetadataObject METADATAOBJECT = this[LOOP];
				if (METADATAOBJECT.GetType() == AObjectClass || METADATAOBJECT.GetType().IsSubclassOf(AObjectClass))
				{
					if ((this.SyntaxProvider.IsIdentifiersEqual(AName, METADATAOBJECT.Name)) && (this.SyntaxProvider.IsIdentifiersEqual(ASchema, METADATAOBJECT.Schema)) && 
						this.SyntaxProvider.IsQualifiedNamesEqual(ADatabase, METADATAOBJECT.Database))
					{
						return METADATAOBJECT;
					}
				}
			}
			return null;
		}
		/// <summary>
		/// Builds an ordered list of candidate full names and returns the first object that matches
		/// a candidate. The first ExtractName result is taken as the object name and, when schemas
		/// are supported, the second as the schema. What remains in the copy serves as the database
		/// part.
		/// </summary>
		protected MetadataObject FindByFullNameAndClass(SQLQualifiedName AName, Type AObjectClass)
		{
			MetadataObject METADATAOBJECT;
			SQLQualifiedNameList QNLIST = new SQLQualifiedNameList(this.SyntaxProvider);
			SQLQualifiedName QUALIFIEDNAME;
				AstTokenIdentifier TABLENAME;
				AstTokenIdentifier TABLESCHEMA;
				SQLQualifiedName DATABASENAME= new SQLQualifiedName(this.SyntaxProvider);
				DATABASENAME.Assign(AName);
				if (DATABASENAME.Count > 0)
				{
					TABLENAME = (AstTokenIdentifier)DATABASENAME.ExtractName();
				}
                else
                {
                    TABLENAME = null;
                }
				if ((this.SyntaxProvider.IsSupportSchemas()) && (DATABASENAME.Count > 0))
				{
					TABLESCHEMA = (AstTokenIdentifier)DATABASENAME.ExtractName();
				}
                else
                {
                    TABLESCHEMA = null;
                }
				// A database part made of one empty identifier counts as no database, so the
				// default database can still be filled in below.
				if (DATABASENAME.Count == 1 && DATABASENAME[0].IsEmpty())
				{
					DATABASENAME.Clear();
				}
				// The default database fills in only a missing database part, and only when the
				// dialect supports databases. A database given in the name is never overridden.
				if (Helpers.IsQualifiedNameEmpty(DATABASENAME) && this.SyntaxProvider.IsSupportDatabases() && !Helpers.IsQualifiedNameEmpty(this.DefaultDatabaseName))
				{
					DATABASENAME.Assign(this.DefaultDatabaseName);
				}
				// The name exactly as given is the first candidate, so an object stored under that
				// exact full name wins over forms filled in from the defaults.
				QNLIST.Add(AName.Clone());
				if (this.SyntaxProvider.IsSupportSchemas())
				{
					// With no schema in the name, each default schema gives one candidate, in list
					// order. For example, "orders" with default database D and default schemas dbo
					// and app gives the candidates orders, D.dbo.orders and D.app.orders.
					if (TABLESCHEMA == null || TABLESCHEMA.IsEmpty())
					{
						for (int LOOP = 0; LOOP < this.DefaultSchemaNames.Count; LOOP++)
						{
							QUALIFIEDNAME = DATABASENAME.Clone();
							QUALIFIEDNAME.AddName((AstToken)this.DefaultSchemaNames[LOOP].Clone());
							QUALIFIEDNAME.AddName((AstToken)TABLENAME.Clone());
							QNLIST.Add(QUALIFIEDNAME);
						}
					}
                    else
                    {
                        QUALIFIEDNAME = DATABASENAME.Clone();
                        QUALIFIEDNAME.AddName((AstToken)TABLESCHEMA.Clone());
                        QUALIFIEDNAME.AddName((AstToken)TABLENAME.Clone());
                        QNLIST.Add(QUALIFIEDNAME);
                    }
				}
				// Candidates form the outer loop, so candidate order sets priority. An earlier
				// candidate matching any object beats a later candidate matching an object placed
				// earlier in the list.
				for (int LOOP = 0; LOOP < QNLIST.Count; LOOP++)
				{
					for (int LOOP2 = 0; LOOP2 < this.Count; LOOP2++)
					{
						METADATAOBJECT = this[LOOP2];
						if (METADATAOBJECT.GetType() == AObjectClass || METADATAOBJECT.GetType().IsSubclassOf(AObjectClass))
						{
							if (this.SyntaxProvider.IsQualifiedNamesEqual(QNLIST[LOOP], METADATAOBJECT.FullName))
							{
								return METADATAOBJECT;
							}
						}
					}
				}
			return null;
		}
		/// <summary>
		/// The root element carries two schema-instance attributes. Then the default database and
		/// the default schemas are written, each only when it is non-empty, followed by one element
		/// per object under the element name that object reports. Objects returning a null element
		/// are left out.
		/// </summary>
		internal override XmlElement GetXMLNode(XmlDocument iDoc, string ANodeName)
		{
			XmlElement RESULT;
			this.BeginUpdate();
			try
			{
				RESULT = iDoc.CreateElement(ANodeName);
				if (RESULT != null)
				{
					RESULT.SetAttribute("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
					RESULT.SetAttribute("xsi:noNamespaceSchemaLocation", "http://www.activequerybuilder.com/schemas/metadata.xsd");
					if (!Helpers.IsQualifiedNameEmpty(this.DefaultDatabaseName))
					{
						RESULT.AppendChild(this.DefaultDatabaseName.GetXMLNode(iDoc, Helpers.xmlDefaultDatabaseTag, Helpers.xmlItemTag));
					}
					if (this.DefaultSchemaNames.Count != 0)
					{
						RESULT.AppendChild(this.DefaultSchemaNames.GetXMLNode(iDoc, Helpers.xmlDefaultSchemasTag, Helpers.xmlItemTag));
					}
					for (int LOOP = 0; LOOP < this.Count; LOOP++)
					{
						MetadataObject METADATAOBJECT = this[LOOP];
						XmlElement ITEM = METADATAOBJECT.GetXMLNode(iDoc, METADATAOBJECT.GetXMLItemName());
						if (ITEM != null)
						{
							RESULT.AppendChild(ITEM);
						}
					}
				}
			}
			finally
			{
				this.EndUpdate();
			}
			return RESULT;
		}
		/// <summary>
		/// Adds to the current contents without clearing them, and throws when the root element is
		/// not the metadata tag. The default database and schemas are loaded into the existing
		/// instances when their elements are present.
		/// </summary>
		protected void LoadFromXMLNode(XmlElement iNode)
		{
			if (iNode.Name == Helpers.xmlMetadataTag)
			{
				this.BeginUpdate();
				try
				{
					XmlElement DEFAULTDBNODE = Helpers.FindChildElByName(Helpers.xmlDefaultDatabaseTag, iNode);
					if (DEFAULTDBNODE != null)
					{
						this.DefaultDatabaseName.LoadFromXMLNode(DEFAULTDBNODE, Helpers.xmlItemTag);
					}
					DEFAULTDBNODE = Helpers.FindChildElByName(Helpers.xmlDefaultSchemasTag, iNode);
					if (DEFAULTDBNODE != null)
					{
						this.DefaultSchemaNames.LoadFromXMLNode(DEFAULTDBNODE, Helpers.xmlItemTag);
					}
					// The default-database and default-schemas elements also pass through this
					// loop. Their names match no object tag, so they are skipped here, along with
					// any other unknown element.
					for (int LOOP = 0; LOOP < iNode.ChildNodes.Count; LOOP++)
					{
						XmlElement OBJECTNODE = iNode.ChildNodes[LOOP] as XmlElement;
						if (OBJECTNODE != null)
						{
							Type OBJECTCLASS;
							if (OBJECTNODE.Name == Helpers.xmlTableTag)
							{
								OBJECTCLASS = typeof(MetadataTable);
							}
                            else if (OBJECTNODE.Name == Helpers.xmlViewTag)
                            {
                                OBJECTCLASS = typeof(MetadataView);
                            }
                            else if (OBJECTNODE.Name == Helpers.xmlProcedureTag)
                            {
                                OBJECTCLASS = typeof(MetadataProcedure);
                            }
                            else
                            {
                                OBJECTCLASS = null;
                            }
							if (OBJECTCLASS != null)
							{
								// The object is added before it loads its own node, so during that
								// load it already has this container as parent and carries the
								// container's syntax provider.
								MetadataObject METADATAOBJECT = (MetadataObject)MetadataBase.MyCtor(OBJECTCLASS, this);
								this.Add(METADATAOBJECT);
								METADATAOBJECT.LoadFromXMLNode(OBJECTNODE);
							}
						}
					}
				}
				finally
				{
					this.EndUpdate();
				}
			}
			else
			{
				throw new System.Exception("Bad XML Tag not Found");
			}
		}
		/// <summary>
		/// The base copy always runs. Loaded, the defaults, the updated flag and the notification
		/// are handled only when the source is also a MetadataContainer, and all of it happens
		/// inside one update batch.
		/// </summary>
		public override void Assign(object ASource)
		{
			this.BeginUpdate();
			try
			{
				base.Assign(ASource);
				if (ASource is MetadataContainer)
				{
					this.fLoaded = ((MetadataContainer)ASource).Loaded;
					this.DefaultDatabaseName.Assign(((MetadataContainer)ASource).DefaultDatabaseName);
					this.DefaultSchemaNames.Assign(((MetadataContainer)ASource).DefaultSchemaNames);
					this.SetObjectsUpdated();
					this.NotifyUpdated();
				}
			}
			finally
			{
				this.EndUpdate();
			}
		}
        /// <summary>
        /// Loads fields only for objects whose field list is not yet loaded, all in one update
        /// batch. Calling it again therefore does not reload fields that are already present.
        /// </summary>
        public void LoadFields()
        {
            this.BeginUpdate();
            try
            {
                for (int LOOP = 0; LOOP < this.Count; LOOP++)
                {
                    if (!this[LOOP].Fields.Loaded)
                    {
                        this[LOOP].LoadFields();
                    }
                }
            }
            finally
            {
                this.EndUpdate();
            }
        }
		/// <summary>
		/// The index comes from the base list. The item is then given the container's syntax
		/// provider, so its names parse and compare by the same rules.
		/// </summary>
		public int Add(MetadataObject AItem)
		{
			this.fLoaded = true;
			this.SetObjectsUpdated();
			int RESULT = base.Add(AItem);
			AItem.SyntaxProvider = this.SyntaxProvider;
			return RESULT;
		}
		/// <summary>
		/// Resets more than the object list: Loaded becomes false and the default database and
		/// schema names are emptied too.
		/// </summary>
		public void Clear()
		{
			this.fLoaded = false;
			this.SetObjectsUpdated();
			this.fDefaultDatabaseName.Clear();
			this.fDefaultSchemaNames.Clear();
			base.Clear();
		}
		/// <summary>
		/// Only marks ObjectsUpdated. Loaded stays as it was even when the list becomes empty.
		/// </summary>
		public MetadataObject Extract(MetadataObject AItem)
		{
			this.SetObjectsUpdated();
			return (MetadataObject)base.Extract(AItem);
		}
		public int IndexOf(MetadataObject AItem)
		{
			return base.IndexOf(AItem);
		}
		public void Insert(int AIndex, MetadataObject AItem)
		{
			this.fLoaded = true;
			this.SetObjectsUpdated();
			base.Insert(AIndex, AItem);
		}
		public void Move(int ACurIndex, int ANewIndex)
		{
			this.SetObjectsUpdated();
			base.Move(ACurIndex, ANewIndex);
		}
		public int Remove(MetadataObject AItem)
		{
			this.SetObjectsUpdated();
			return base.Remove(AItem);
		}
		public MetadataTable AddTable(AstTokenIdentifier ASchema, AstTokenIdentifier AName, bool ASystem, SQLQualifiedName ADatabase)
		{
			return (MetadataTable)this.AddObject(ASchema, AName, typeof(MetadataTable), ASystem, ADatabase);
		}
		public MetadataView AddView(AstTokenIdentifier ASchema, AstTokenIdentifier AName, bool ASystem, SQLQualifiedName ADatabase)
		{
			return (MetadataView)this.AddObject(ASchema, AName, typeof(MetadataView), ASystem, ADatabase);
		}
		public MetadataProcedure AddProcedure(AstTokenIdentifier ASchema, AstTokenIdentifier AName, bool ASystem, SQLQualifiedName ADatabase)
		{
			return (MetadataProcedure)this.AddObject(ASchema, AName, typeof(MetadataProcedure), ASystem, ADatabase);
		}
		/// <summary>
		/// Empty schema or database strings become null parts, and an empty name gives a null name.
		/// All three overloads throw when there is no syntax provider.
		/// </summary>
		public MetadataTable AddTable(string ASchema, string AName, bool ASystem, string ADatabase)
		{
			AstTokenIdentifier TABLESCHEMA;
			AstTokenIdentifier TABLENAME;
			SQLQualifiedName DATABASENAME;
			this.ParseObjectNames(ASchema, AName, ADatabase, out TABLESCHEMA, out TABLENAME, out DATABASENAME);
			MetadataTable TABLE = this.AddTable(TABLESCHEMA, TABLENAME, ASystem, DATABASENAME);
			return TABLE;
		}
		public MetadataView AddView(string ASchema, string AName, bool ASystem, string ADatabase)
		{
			AstTokenIdentifier VIEWSCHEMA;
			AstTokenIdentifier VIEWNAME;
			SQLQualifiedName DATABASENAME;
			this.ParseObjectNames(ASchema, AName, ADatabase, out VIEWSCHEMA, out VIEWNAME, out DATABASENAME);
			MetadataView VIEW = this.AddView(VIEWSCHEMA, VIEWNAME, ASystem, DATABASENAME);
			return VIEW;
		}
		public MetadataProcedure AddProcedure(string ASchema, string AName, bool ASystem, string ADatabase)
		{
			AstTokenIdentifier PROCDURESCHEMA;
			AstTokenIdentifier PROCEDURENAME;
			SQLQualifiedName DATABASENAME;
			this.ParseObjectNames(ASchema, AName, ADatabase, out PROCDURESCHEMA, out PROCEDURENAME, out DATABASENAME);
			MetadataProcedure PROCEDURE = this.AddProcedure(PROCDURESCHEMA, PROCEDURENAME, ASystem, DATABASENAME);
			return PROCEDURE;
		}
		/// <summary>
		/// The class filter is MetadataObject, so a table, view or procedure with that name can be
		/// returned, whichever comes first in the list.
		/// </summary>
		public MetadataObject FindObjectByName(AstTokenIdentifier AName, AstTokenIdentifier ASchema, SQLQualifiedName ADatabase)
		{
			return this.FindByNameAndClass(AName, ASchema, ADatabase, typeof(MetadataObject));
		}
		/// <summary>
		/// An empty name returns null without searching, but ParseObjectNames still runs first and
		/// so still needs a syntax provider.
		/// </summary>
		public MetadataObject FindObjectByName(string AName, string ASchema, string ADatabase)
		{
			AstTokenIdentifier TABLESCHEMA;
			AstTokenIdentifier TABLENAME;
			SQLQualifiedName DATABASENAME;
			this.ParseObjectNames(ASchema, AName, ADatabase, out TABLESCHEMA, out TABLENAME, out DATABASENAME);
			MetadataObject RESULT;
			if (TABLENAME != null)
			{
				RESULT = this.FindByNameAndClass(TABLENAME, TABLESCHEMA, DATABASENAME, typeof(MetadataObject));
			}
            else
            {
                RESULT = null;
            }
			return RESULT;
		}
		/// <summary>
		/// The class filter lets through only MetadataTable or its subclasses, so the cast of a
		/// non-null result cannot fail. The same holds for the view and procedure finders below.
		/// </summary>
		public MetadataTable FindTableByName(AstTokenIdentifier AName, AstTokenIdentifier ASchema, SQLQualifiedName ADatabase)
		{
			return (MetadataTable)this.FindByNameAndClass(AName, ASchema, ADatabase, typeof(MetadataTable));
		}
		public MetadataTable FindTableByName(string AName, string ASchema, string ADatabase)
		{
			AstTokenIdentifier TABLESCHEMA;
			AstTokenIdentifier TABLENAME;
			SQLQualifiedName DATABASENAME;
			this.ParseObjectNames(ASchema, AName, ADatabase, out TABLESCHEMA, out TABLENAME, out DATABASENAME);
			MetadataTable RESULT;
			if (TABLENAME != null)
			{
				RESULT = (MetadataTable)this.FindByNameAndClass(TABLENAME, TABLESCHEMA, DATABASENAME, typeof(MetadataTable));
			}
            else
            {
                RESULT = null;
            }
			return RESULT;
		}
		public MetadataView FindViewByName(AstTokenIdentifier AName, AstTokenIdentifier ASchema, SQLQualifiedName ADatabase)
		{
			return (MetadataView)this.FindByNameAndClass(AName, ASchema, ADatabase, typeof(MetadataView));
		}
		public MetadataView FindViewByName(string AName, string ASchema, string ADatabase)
		{
			AstTokenIdentifier VIEWSCHEMA;
			AstTokenIdentifier VIEWNAME;
			SQLQualifiedName DATABASENAME;
			this.ParseObjectNames(ASchema, AName, ADatabase, out VIEWSCHEMA, out VIEWNAME, out DATABASENAME);
			MetadataView RESULT;
			if (VIEWNAME != null)
			{
				RESULT = (MetadataView)this.FindByNameAndClass(VIEWNAME, VIEWSCHEMA, DATABASENAME, typeof(MetadataView));
			}
            else
            {
                RESULT = null;
            }
			return RESULT;
		}
		public MetadataProcedure FindProcedureByName(AstTokenIdentifier AName, AstTokenIdentifier ASchema, SQLQualifiedName ADatabase)
		{
			return (MetadataProcedure)this.FindByNameAndClass(AName, ASchema, ADatabase, typeof(MetadataProcedure));
		}
		public MetadataProcedure FindProcedureByName(string AName, string ASchema, string ADatabase)
		{
			AstTokenIdentifier PROCEDURESCHEMA;
			AstTokenIdentifier PROCEDURENAME;
			SQLQualifiedName DATABASENAME;
			this.ParseObjectNames(ASchema, AName, ADatabase, out PROCEDURESCHEMA, out PROCEDURENAME, out DATABASENAME);
			MetadataProcedure RESULT;
			if (PROCEDURENAME != null)
			{
				RESULT = (MetadataProcedure)this.FindByNameAndClass(PROCEDURENAME, PROCEDURESCHEMA, DATABASENAME, typeof(MetadataProcedure));
			}
            else
            {
                RESULT = null;
            }
			return RESULT;
		}
		public MetadataObject FindObjectByFullName(SQLQualifiedName AName)
		{
			return this.FindByFullNameAndClass(AName, typeof(MetadataObject));
		}
		/// <summary>
		/// Only the exact empty string short-circuits. Otherwise the string is parsed, and a parse
		/// that yields null also gives null.
		/// </summary>
		public MetadataObject FindObjectByFullName(string AName)
		{
			MetadataObject RESULT;
			if (AName != "")
			{
				SQLQualifiedName QUALIFIEDNAME = this.SyntaxProvider.ParseQualifiedNameQuoteIfNeed(AName);
				if (QUALIFIEDNAME != null)
				{
					RESULT = this.FindByFullNameAndClass(QUALIFIEDNAME, typeof(MetadataObject));
				}
                else
                {
                    RESULT = null;
                }
			}
            else
            {
                RESULT = null;
            }
			return RESULT;
		}
		public MetadataTable FindTableByFullName(SQLQualifiedName AName)
		{
			return (MetadataTable)this.FindByFullNameAndClass(AName, typeof(MetadataTable));
		}
		public MetadataTable FindTableByFullName(string AName)
		{
			MetadataTable RESULT;
			if (AName != "")
			{
				SQLQualifiedName QUALIFIEDNAME = this.SyntaxProvider.ParseQualifiedNameQuoteIfNeed(AName);
				if (QUALIFIEDNAME != null)
				{
					RESULT = (MetadataTable)this.FindByFullNameAndClass(QUALIFIEDNAME, typeof(MetadataTable));
				}
                else
				{
                    RESULT = null;
				}
			}
            else
            {
                RESULT = null;
            }
			return RESULT;
		}
		public MetadataView FindViewByFullName(SQLQualifiedName AName)
		{
			return (MetadataView)this.FindByFullNameAndClass(AName, typeof(MetadataView));
		}
		public MetadataView FindViewByFullName(string AName)
		{
			MetadataView RESULT;
			if (AName != "")
			{
				SQLQualifiedName QUALIFIEDNAME = this.SyntaxProvider.ParseQualifiedNameQuoteIfNeed(AName);
				if (QUALIFIEDNAME != null)
				{
					RESULT = (MetadataView)this.FindByFullNameAndClass(QUALIFIEDNAME, typeof(MetadataView));
				}
                else
                {
                    RESULT = null;
                }
			}
            else
            {
                RESULT = null;
            }
			return RESULT;
		}
		public MetadataProcedure FindProcedureByFullName(SQLQualifiedName AName)
		{
			return (MetadataProcedure)this.FindByFullNameAndClass(AName, typeof(MetadataProcedure));
		}
		public MetadataProcedure FindProcedureByFullName(string AName)
		{
			MetadataProcedure RESULT;
			if (AName != "")
			{
				SQLQualifiedName QUALIFIEDNAME = this.SyntaxProvider.ParseQualifiedNameQuoteIfNeed(AName);
				if (QUALIFIEDNAME != null)
				{
					RESULT = (MetadataProcedure)this.FindByFullNameAndClass(QUALIFIEDNAME, typeof(MetadataProcedure));
				}
                else
                {
                    RESULT = null;
                }
			}
            else
            {
                RESULT = null;
            }
			return RESULT;
		}
		/// <summary>
		/// Objects are loaded first and relations second. Both use the same filter, the same
		/// container and the same database, inside one update batch. Loaded is set before either
		/// provider check runs.
		/// </summary>
		public void LoadMetadataByFilter(MetadataFilter AMetadataFilter, SQLQualifiedName ADatabase)
		{
			this.fLoaded = true;
			this.CheckSyntaxProvider();
			this.CheckMetadataProvider();
			this.BeginUpdate();
			try
			{
				this.SyntaxProvider.LoadMetadataObjects(this.MetadataProvider, AMetadataFilter, this, ADatabase);
				this.SyntaxProvider.LoadMetadataRelations(this.MetadataProvider, AMetadataFilter, this, ADatabase);
			}
			finally
			{
				this.EndUpdate();
			}
		}
		/// <summary>
		/// Wraps the two masks in a filter with a single item.
		/// </summary>
		public void LoadMetadataByMask(string AObjectMask, string ASchemaMask, SQLQualifiedName ADatabase)
		{
			this.fLoaded = true;
			MetadataFilter METADATAFILTER = new MetadataFilter();
			MetadataFilterItem METADATAFILTERITEM = METADATAFILTER.Add();
			METADATAFILTERITEM.ObjectMask = AObjectMask;
			METADATAFILTERITEM.SchemaMask = ASchemaMask;
			this.LoadMetadataByFilter(METADATAFILTER, ADatabase);
		}
		/// <summary>
		/// An empty database string is passed on as a null database, with no parsing.
		/// </summary>
		public void LoadMetadataByMask(string AObjectMask, string ASchemaMask, string ADatabase)
		{
			this.CheckSyntaxProvider();
			SQLQualifiedName DATABASENAME;
			if (ADatabase != "")
			{
				DATABASENAME = this.SyntaxProvider.ParseQualifiedNameQuoteIfNeed(ADatabase);
			}
            else
            {
                DATABASENAME = null;
            }
			this.LoadMetadataByMask(AObjectMask, ASchemaMask, DATABASENAME);
		}
		/// <summary>
		/// Walks the list from the end so that Delete does not shift the indexes still to be
		/// visited. An object is removed only when its database matches ADatabase and the one-item
		/// mask filter accepts it.
		/// </summary>
		public void ClearMetadataByMask(string AObjectMask, string ASchemaMask, SQLQualifiedName ADatabase)
		{
			MetadataFilter METADATAFILTER = new MetadataFilter();
			MetadataFilterItem METADATAFILTERITEM = METADATAFILTER.Add();
			METADATAFILTERITEM.ObjectMask = AObjectMask;
			METADATAFILTERITEM.SchemaMask = ASchemaMask;
			for (int LOOP = this.Count - 1; LOOP >= 0; LOOP--)
			{
				MetadataObject METADATAOBJECT = this[LOOP];
				// A database match holds when both sides are empty, with null counting as empty
				// for ADatabase, or when the syntax provider calls them equal. For example, an
				// object with no database matches a null ADatabase through the first test.
				if ((METADATAOBJECT.Database.Count == 0 && (ADatabase == null || ADatabase.Count == 0)) || this.SyntaxProvider.IsQualifiedNamesEqual(METADATAOBJECT.Database, ADatabase))
				{
					if (METADATAFILTER.FilterMetadataObject(METADATAOBJECT))
					{
						this.Delete(LOOP);
					}
				}
			}
		}
		public void ClearMetadataByMask(string AObjectMask, string ASchemaMask, string ADatabase)
		{
			this.CheckSyntaxProvider();
			SQLQualifiedName DATABASENAME;
			if (ADatabase != "")
			{
				DATABASENAME = this.SyntaxProvider.ParseQualifiedNameQuoteIfNeed(ADatabase);
			}
            else
            {
                DATABASENAME = null;
            }
			this.ClearMetadataByMask(AObjectMask, ASchemaMask, DATABASENAME);
		}
		/// <summary>
		/// Sorts the underlying item list in place, in the order given by SortByNamesCompare.
		/// </summary>
		public void SortByNames()
		{
			this.SortItems(new SortByNamesCompare());
		}
		protected void SortItems(IComparer Compare)
		{
			this.fItems.Sort(Compare);
		}
		/// <summary>
		/// Clear runs first and also empties the default names. After the load, only the defaults
		/// present in the XML remain.
		/// </summary>
		public void LoadFromXML(string AXML)
		{
			this.BeginUpdate();
			try
			{
				this.Clear();
				this.AddFromXML(AXML);
			}
			finally
			{
				this.EndUpdate();
			}
		}
		/// <summary>
		/// Appends objects to the current contents. An XmlException is rethrown with its message.
		/// Any other exception, including the bad-root-tag exception from LoadFromXMLNode, becomes
		/// one that reports an unknown error.
		/// </summary>
		public void AddFromXML(string AXML)
		{
			this.BeginUpdate();
			try
			{
				XmlDocument XMLDOC = new XmlDocument();
				try
				{
					XMLDOC.LoadXml(AXML);
					// A document without a root element adds nothing.
					if (XMLDOC.DocumentElement != null)
					{
						this.LoadFromXMLNode(XMLDOC.DocumentElement);
					}
				}
				catch (System.Xml.XmlException ERR)
				{
					throw new Exception(string.Format("Error parsing XML: {0}", ERR.Message));
				}
				catch
				{
					throw new Exception(string.Format("Error parsing XML: {0}", "Unknown error"));
				}
			}
			finally
			{
				this.EndUpdate();
			}
		}
		/// <summary>
		/// The file counterpart of LoadFromXML: it clears everything and then appends the file's
		/// contents in one batch.
		/// </summary>
		public void LoadFromXMLFile(string AFileName)
		{
			this.BeginUpdate();
			try
			{
				this.Clear();
				this.AddFromXMLFile(AFileName);
			}
			finally
			{
				this.EndUpdate();
			}
		}
		/// <summary>
		/// Error handling matches AddFromXML, so file access failures also surface as an unknown
		/// parse error.
		/// </summary>
		public void AddFromXMLFile(string AFileName)
		{
			this.BeginUpdate();
			try
			{
				XmlDocument XMLDOC = new XmlDocument();
				try
				{
					XMLDOC.Load(AFileName);
					if (XMLDOC.DocumentElement != null)
					{
						this.LoadFromXMLNode(XMLDOC.DocumentElement);
					}
				}
				catch (System.Xml.XmlException ERR)
				{
					throw new Exception(string.Format("Error parsing XML: {0}", ERR.Message));
				}
				catch
				{
					throw new Exception(string.Format("Error parsing XML: {0}", "Unknown error"));
				}
			}
			finally
			{
				this.EndUpdate();
			}
		}
		/// <summary>
		/// Unlike the XML property, a UTF-8 declaration is written before the root element.
		/// </summary>
		public void SaveToXMLFile(string AFileName)
		{
			XmlDocument XMLDOC = new XmlDocument();
			XmlNode NODE = XMLDOC.CreateProcessingInstruction("xml", "version=\"1.0\" encoding=\"UTF-8\"");
			XMLDOC.AppendChild(NODE);
			XMLDOC.AppendChild(this.GetXMLNode(XMLDOC, Helpers.xmlMetadataTag));
			XMLDOC.Save(AFileName);
		}
		/// <summary>
		/// When offline or without a metadata provider, nothing happens and AFieldList is left as
		/// passed.
		/// </summary>
		public void LoadFieldsForQuery(string AQuery, MetadataFieldList AFieldList)
		{
			if (!this.OfflineMode && this.MetadataProvider != null)
			{
				this.MetadataProvider.LoadFieldsForQuery(this.SyntaxProvider, AQuery, AFieldList);
			}
		}
		/// <summary>
		/// The reference check skips assigning the stored instance to itself. The syntax provider
		/// is set again after copying, so the stored name keeps the container's provider.
		/// </summary>
		private void SetDefaultDatabaseName(SQLQualifiedName Value)
		{
			if (this.fDefaultDatabaseName != Value)
			{
				if (Value != null)
				{
					this.fDefaultDatabaseName.Assign(Value);
				}
                else
                {
                    this.fDefaultDatabaseName.Clear();
                }
				this.fDefaultDatabaseName.SyntaxProvider = this.SyntaxProvider;
			}
		}
		private void SetDefaultSchemaNames(SQLIdentifiersCollection Value)
		{
			if (this.fDefaultSchemaNames != Value)
			{
				this.fDefaultSchemaNames.Assign(Value);
				this.fDefaultSchemaNames.SyntaxProvider = this.SyntaxProvider;
			}
		}
		private string GetDefaultDatabaseNameStr()
		{
			return this.fDefaultDatabaseName.QualifiedName;
		}
		/// <summary>
		/// Parses the string through the name's own QualifiedName setter.
		/// </summary>
		private void SetDefaultDatabaseNameStr(string Value)
		{
			this.fDefaultDatabaseName.QualifiedName = Value;
		}
		/// <summary>
		/// Joins each IdToken with ';'. For example, dbo and sales give "dbo;sales", and an empty
		/// collection gives "".
		/// </summary>
		private string GetDefaultSchemaNamesStr()
		{
			string RESULT = "";
			for (int LOOP = 0; LOOP < this.fDefaultSchemaNames.Count; LOOP++)
			{
				if (RESULT != "")
				{
					RESULT = RESULT + ";" + this.fDefaultSchemaNames[LOOP].IdToken;
				}
                else
                {
                    RESULT = this.fDefaultSchemaNames[LOOP].IdToken;
                }
			}
			return RESULT;
		}
		private void SetDefaultSchemaNamesStr(string Value)
		{
			// Compares against the current joined string, so setting the same text leaves the
			// collection untouched.
			if (this.DefaultSchemaNamesStr != Value)
			{
				// Splits on ';' but joins pieces back together while inside a quoted identifier,
				// so a separator inside quotes stays part of the name. For example, with quotes [
				// and ], "dbo;[a;b]" yields "dbo" and "[a;b]". Each piece is trimmed and added to
				// the collection after its old names are cleared.
				List<string> LST = new List<string>();
				bool iWithinIdentifier = false;
				string[] ARR = Value.Split(new char[1] { ';' });
				for (int LOOP = 0; LOOP < ARR.Length; LOOP++)
				{
					if (!iWithinIdentifier)
					{
						if (ARR[LOOP].IndexOf(this.SyntaxProvider.QuoteBegin) != -1)
						{
							iWithinIdentifier = true;
							if (ARR[LOOP].IndexOf(this.SyntaxProvider.QuoteEnd) != -1)
							{
								iWithinIdentifier = false;
							}
						}
						LST.Add(ARR[LOOP]);
					}
					else
					{
						// Split removed the separator, so it is put back when the pieces are
						// rejoined.
						LST[LST.Count - 1] = LST[LST.Count - 1] + ";" + ARR[LOOP];
						if (ARR[LOOP].IndexOf(this.SyntaxProvider.QuoteEnd) != -1)
						{
							iWithinIdentifier = false;
						}
					}
				}
				// The collection is cleared only after the whole string is split, and then each
				// trimmed piece is parsed as one identifier.
				this.fDefaultSchemaNames.Clear();
				foreach (string STR in LST)
				{
					this.fDefaultSchemaNames.AddIdentifier(STR.Trim());
				}
			}
		}
		protected void SetObjectsUpdated()
		{
			this.fObjectsUpdated = true;
		}
		protected void ClearObjectsUpdated()
		{
			this.fObjectsUpdated = false;
		}
		/// <summary>
		/// The flag is cleared after base.OnUpdated, so it is still true while the base handling
		/// runs.
		/// </summary>
		protected override void OnUpdated()
		{
			base.OnUpdated();
			this.ClearObjectsUpdated();
		}
		/// <summary>
		/// Keeps the default name and the schema list on the same syntax provider as the container.
		/// </summary>
		protected override void SetSyntaxProvider(BaseSyntaxProvider Value)
		{
			base.SetSyntaxProvider(Value);
			this.fDefaultDatabaseName.SyntaxProvider = this.SyntaxProvider;
			this.fDefaultSchemaNames.SyntaxProvider = this.SyntaxProvider;
		}
		/// <summary>
		/// The local result starts as true and is handed to the handlers along with the container
		/// and the object. With no handler subscribed, the method returns true.
		/// </summary>
		public bool IsMetadataObjectVisible(MetadataObject AMetadataObject)
		{
			var result = true;

			if (this.fGetMetadataObjectVisible != null)
			{
                this.fGetMetadataObjectVisible(this, AMetadataObject, result);
			}

            return result;
		}
    }
    /// <summary>
    /// A fetch loop whose steps are overridable. The base versions produce no records, so a bare
    /// instance adds nothing. Subclasses supply Init, NextRecord and CalcDatabaseName.
    /// </summary>
    public class BaseMetadataDatabasesFetcher
    {
        #region Fields

        private BaseSyntaxProvider fSyntaxProvider;
        private BaseMetadataProvider fMetadataProvider;
        private SQLQualifiedNameList fDatabases;
        /// <summary>
        /// Read by TrimName. When true, names are stripped of surrounding whitespace before they
        /// are added.
        /// </summary>
        private bool fTrimSpaces;

        #endregion

        #region Properties

        public BaseSyntaxProvider SyntaxProvider
        {
            get
            {
                return this.fSyntaxProvider;
            }
            set
            {
                this.fSyntaxProvider = value;
            }
        }
        public BaseMetadataProvider MetadataProvider
        {
            get
            {
                return this.fMetadataProvider;
            }
            set
            {
                this.fMetadataProvider = value;
            }
        }
        public SQLQualifiedNameList Databases
        {
            get
            {
                return this.fDatabases;
            }
            set
            {
                this.fDatabases = value;
            }
        }
        public bool TrimSpaces
        {
            get
            {
                return this.fTrimSpaces;
            }
            set
            {
                this.fTrimSpaces = value;
            }
        }

        #endregion

        protected virtual void Init()
        {
        }
        protected virtual void Close()
        {
        }
        /// <summary>
        /// Subclasses that call this first start from an empty name.
        /// </summary>
        protected virtual void CalcDatabaseName(SQLQualifiedName AName)
        {
            AName.Clear();
        }
        protected virtual bool NextRecord()
        {
            return false;
        }
        /// <summary>
        /// The providers and the target list are stored before Init, so an overriding Init can use
        /// them. Each record gets a new name, and it is added to ADatabases only when
        /// CalcDatabaseName leaves at least one part in it.
        /// </summary>
        public void LoadDatabases(BaseSyntaxProvider ASyntaxProvider, BaseMetadataProvider AMetadataProvider, SQLQualifiedNameList ADatabases)
        {
            this.SyntaxProvider = ASyntaxProvider;
            this.MetadataProvider = AMetadataProvider;
            this.Databases = ADatabases;
            this.Init();
            while (this.NextRecord())
            {
                SQLQualifiedName DATABASENAME = new SQLQualifiedName(ASyntaxProvider);
                try
                {
                    DATABASENAME.Clear();
                    this.CalcDatabaseName(DATABASENAME);
                    // Records that produce no name parts are skipped. This happens, for example,
                    // when the name column index is -1.
                    if (DATABASENAME.Count != 0)
                    {
                        ADatabases.Add(DATABASENAME);
                        DATABASENAME = null;
                    }
                }
                finally
                {
                    DATABASENAME = null;
                }
            }
        }
        protected string TrimName(string AName)
        {
            if (this.TrimSpaces)
            {
                return AName.Trim();
            }
            else
            {
                return AName;
            }
        }
    }
    /// <summary>
    /// Reads database names from one column of a DataTable, one row per record.
    /// </summary>
    public class MetadataDatabasesFetcherFromDatatable : BaseMetadataDatabasesFetcher
    {
        #region Fields

        private System.Data.DataTable fDatatable;
        private int fNameField;
        private string fNameFieldName;
        /// <summary>
        /// The cursor starts at -1, so the first NextRecord moves to row 0. For three rows,
        /// NextRecord returns true three times, for rows 0, 1 and 2, and then false.
        /// </summary>
        private int row = -1;

        #endregion

        #region Properties

        public string NameFieldName
        {
            get
            {
                return this.fNameFieldName;
            }
            set
            {
                this.fNameFieldName = value;
            }
        }
        public int NameField
        {
            get
            {
                return this.fNameField;
            }
            set
            {
                this.fNameField = value;
            }
        }
        public System.Data.DataTable Datatable
        {
            get
            {
                return this.fDatatable;
            }
            set
            {
                this.fDatatable = value;
            }
        }

        #endregion

        /// <summary>
        /// Resolves the column by name. An empty name, or a name the table lacks (IndexOf gives
        /// -1), leaves NameField at -1, and every record is then skipped.
        /// </summary>
        protected override void Init()
        {
            if (this.NameFieldName != "")
            {
                this.NameField = this.Datatable.Columns.IndexOf(this.NameFieldName);
            }
            else
            {
                this.NameField = -1;
            }
        }
        protected override void CalcDatabaseName(SQLQualifiedName AName)
        {
            base.CalcDatabaseName(AName);
            if (this.NameField != -1)
            {
                // The cell must hold a string, so a DBNull cell fails the cast. Case sensitivity
                // of the added part follows the syntax provider.
                AName.AddName(this.TrimName((string)this.Datatable.Rows[this.row][this.NameField]), this.SyntaxProvider.IsIdentifiersCaseSensitive());
            }
        }
        protected override bool NextRecord()
        {
            if (this.row < this.Datatable.Rows.Count - 1)
            {
                this.row++;
                return true;
            }
            else
            {
                return false;
            }
        }
    }
    /// <summary>
    /// Gets its rows from a data reader opened on an SQL query instead of from a DataTable. It
    /// reuses the name-column settings it inherits.
    /// </summary>
    public class MetadataDatabasesFetcherFromQuery : MetadataDatabasesFetcherFromDatatable
    {
        #region Fields

        private System.Data.IDataReader fDatareader;
        protected string fQuery;

        #endregion

        #region Properties

        public System.Data.IDataReader Datareader
        {
            get
            {
                return this.fDatareader;
            }
        }
        public string Query
        {
            get
            {
                return this.fQuery;
            }
            set
            {
                this.fQuery = value;
            }
        }

        #endregion

        /// <summary>
        /// Throws a localized error when the provider cannot execute SQL, and leaves the reader
        /// null for an empty query. Unlike the DataTable variant, GetOrdinal throws when the column
        /// name is missing rather than giving -1.
        /// </summary>
        protected override void Init()
        {
            if (this.MetadataProvider.IsCanExecSQL)
            {
                if (this.Query != "")
                {
                    this.fDatareader = this.MetadataProvider.ExecSQL(this.Query, false);
                }
                else
                {
                    this.fDatareader = null;
                }
            }
            else
            {
                throw new System.Exception(Stimulsoft.Base.Localization.StiLocalization.Get("QueryBuilder", "MetadataProviderCantExecSQL"));
            }
            if (this.NameFieldName != "")
            {
                this.NameField = this.Datareader.GetOrdinal(this.NameFieldName);
            }
            else
            {
                this.NameField = -1;
            }
        }
        /// <summary>
        /// Does not call the base, so the name is not cleared here. LoadDatabases has already
        /// cleared it before calling.
        /// </summary>
        protected override void CalcDatabaseName(SQLQualifiedName AName)
        {
            if (this.NameField != -1)
            {
                AName.AddName(this.TrimName(this.Datareader.GetString(this.NameField)), this.SyntaxProvider.IsIdentifiersCaseSensitive());
            }
        }
        /// <summary>
        /// Read moves to the next row and returns false once the rows run out.
        /// </summary>
        protected override bool NextRecord()
        {
            return this.Datareader.Read();
        }
        /// <summary>
        /// Closes the reader that Init opened.
        /// </summary>
        protected override void Close()
        {
            this.Datareader.Close();
        }
    }
}
