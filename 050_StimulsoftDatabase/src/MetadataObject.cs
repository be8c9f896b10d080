using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using System;
using System.Linq;
using System.Xml;

namespace Stimulsoft.Database
{
	/// <summary>
	/// Base class for database, table, view and stored procedure metadata.
	/// </summary>
	/// <remarks>
	/// The MetadataBase class has the following specifics of database objects:
	///  Database - It is a database name. It belongs the table and views.
	/// In the case of the Firebird DBMS a database name must me empty and will be
	/// used a database name from a connection because the
	/// Firebird does not support use of different databases in one connection.
	///  Schema - It is a name of the scheme from a database.
	/// Null value means this value is defined in the upper level, that is
	/// in the database addressed.
	/// For example, the MSSQL 7.0/2000 has the database and three schemes for a table.
	/// The Firebird does not support schemes.
	///  Name - It is a name of any database addressed.
	///  FullName - It is a full name of a database addressed consisting
	/// from schema name and owner name, etc.
	///  System - It is a boolean parameter. A value True means
	/// that now it is a system database, schema, table, view or stored procedure.
	/// </remarks>

	public class MetadataObject : MetadataBase
	{
		#region Fields

        /// <summary>
        /// Set only when a parent is given. With a null parent, MetadataContainer returns null and
        /// the members that use it throw.
        /// </summary>
        private MetadataContainer fMetadataContainer;

        /// <summary>
		/// Database name. The fDatabase is SQLQualifiedName type because
		/// different databases of relation ones may contain more complex
		/// database naming.
		/// </summary>
        private SQLQualifiedName fDatabase;

        /// <summary>
		/// Schema name. The schema is a string but because different databases
		/// may have different ways to quote this object.
		/// </summary>
        private AstTokenIdentifier fSchema;

        /// <summary>
		/// Database object name. Some objects may be quoted. Examples:
		///  "City" - in case A,
		///  CITY - in case B.
		/// </summary>
        private AstTokenIdentifier fName;

        /// <summary>
		/// A name consisting from Name and Scheme.
		/// </summary>
        private SQLQualifiedName fSchemedName;

        /// <summary>
		/// A full name consisting from Name, Scheme and Database.
		/// </summary>
        private SQLQualifiedName fFullName;

        /// <summary>
		/// Now it is a system scheme, table or view?
		/// </summary>
        private bool fSystem;

        /// <summary>
		/// The object is visible in the DBMS.
		/// </summary>
        private bool fVisible;

        /// <summary>
		/// Alternative object name.
		/// </summary>
		private string fAltName = "";

        /// <summary>
		/// Long description.
		/// </summary>
		private string fLongDescription = "";

        /// <summary>
		/// Materialized List of Field names.
		/// </summary>
        private MetadataFieldList fFields;


        /// <summary>
		/// Materialized List of Relations.
		/// </summary>
        private MetadataRelationList fRelations;

        /// <summary>
		/// Short description.
		/// </summary>
        private string fShortDescription = "";
        #endregion

        #region Methods override

        /// <summary>
		/// Loads data of the object from the XML node.
		/// </summary>
		internal void LoadFromXMLNode(XmlElement iNode)
		{

			XmlElement AStuff;
			// Each name part is optional in XML. A missing tag leaves the current value in place
			// rather than clearing it.
			AStuff = Helpers.FindChildElByName(Helpers.xmlDatabaseTag, iNode);
			if (AStuff != null)
				Database.LoadFromXMLNode(AStuff, Helpers.xmlItemTag);
			AStuff = Helpers.FindChildElByName(Helpers.xmlSchemaTag, iNode);
			if (AStuff != null)
				Schema.LoadFromXMLNode(AStuff);
			AStuff = Helpers.FindChildElByName(Helpers.xmlNameTag, iNode);
			if (AStuff != null)
				Name.LoadFromXMLNode(AStuff);
			// The derived names are rebuilt only after all three parts are loaded, so they never
			// mix old and new parts.
			UpdateFullName();

			object Value;
			Value = Helpers.GetValueFromChildNode(iNode, Helpers.xmlSystemTag);
			if (Value != null)
				fSystem = Value.ToString() == "1";

			Value = Helpers.GetValueFromChildNode(iNode, Helpers.xmlVisibleTag);
			if (Value != null)
				fVisible = Value.ToString() == "1";

			Value = Helpers.GetValueFromChildNode(iNode, Helpers.xmlDescriptionTag);
			if (Value != null)
				fShortDescription = (string)Value;

			Value = Helpers.GetValueFromChildNode(iNode, Helpers.xmlLongDescriptionTag);
			if (Value != null)
				fLongDescription = (string)Value;

            // A fields section marks the list as loaded, which stops GetXMLNode from asking the
            // provider again. Without the section the list is cleared but its loaded flag is left
            // as it was.
            AStuff = Helpers.FindChildElByName(Helpers.xmlFieldsTag, iNode);
            if (AStuff != null)
            {
                Fields.LoadFromXMLNode(AStuff);
                Fields.Loaded = true;
            }
            else
                Fields.Clear();
            // A missing relations section leaves the existing relations in place.
            AStuff = Helpers.FindChildElByName(Helpers.xmlRelationsTag, iNode);
			if (AStuff != null)
				Relations.LoadFromXMLNode(AStuff);
		}

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor. Creates a new object of the MetadataObject type
		/// with parameters specified.
		/// </summary>
		/// <param name="AParent">
		/// Parent object of a MetadataContainer type.
		/// </param>
        public MetadataObject(MetadataBase AParent) : base(AParent)
		{
			// The hard cast means a parent that is not a MetadataContainer throws
			// InvalidCastException here.
			if (AParent != null)
                fMetadataContainer = (MetadataContainer)AParent;
			// New objects start visible. LoadFromXMLNode only overrides this when a visible tag is
			// present.
			fVisible = true;
			fDatabase = new SQLQualifiedName(SyntaxProvider);
			fSchema = new AstTokenIdentifier(SyntaxProvider);

			fName = new AstTokenIdentifier(SyntaxProvider);
			fSchemedName =
				new SQLQualifiedName(SyntaxProvider);
			fFullName = new SQLQualifiedName(SyntaxProvider);

            fFields = new MetadataFieldList(this);
			fRelations =
				new MetadataRelationList(this);
		}
		#endregion

		#region  Methods private

		/// <summary>
		/// Sets database name. Database is SQLQualifiedName type because 
		/// different databases of relation ones may contain more complex
		/// database naming.
		/// </summary>
		/// <param name="Value">
		/// A new database name of a SQLQualifiedName (System.String) type.
		/// </param>
		private void SetDatabase(SQLQualifiedName Value)
		{
			// A null value clears the database part instead of throwing.
			if (Value != null)
			{
				fDatabase.Assign(Value);
				fDatabase.SyntaxProvider = SyntaxProvider;
			}
			else
				fDatabase.Clear();
			// Every setter for a name part rebuilds SchemedName and FullName, so the derived names
			// never fall out of step with their parts.
			UpdateFullName();
			NotifyUpdated();
		} 

		/// <summary>
		/// Sets schema name. Schema is String because different databases
		/// may have different ways to quote object on this level.
		/// </summary>
		/// <param name="Value">
		/// A new schema name of a AstTokenIdentifier type.
		/// </param>
		private void SetSchema(AstTokenIdentifier Value)
		{
			if (Value != null)
			{
				fSchema.Assign(Value);
				fSchema.SyntaxProvider = SyntaxProvider;
			}
			else
				fSchema.Clear();
			UpdateFullName();
			NotifyUpdated();
		} 

		/// <summary>
		/// Sets Database object name. Some objects may be quoted.
		/// Examples:
		///  "City" - in case A,
		///  CITY - in case B.
		/// </summary>
		/// <param name="Value">
		/// A new name of a AstTokenIdentifier type.
		/// </param>
		private void SetName(AstTokenIdentifier Value)
		{
			if (Value != null)
			{
				fName.Assign(Value);
				fName.SyntaxProvider = SyntaxProvider;
			}
			else
				fName.Clear();
			UpdateFullName();
			NotifyUpdated();
		} 

		/// <summary>
		/// Sets list of the Field names.
		/// </summary>
        /// <param name="Value">
        /// A field list of MetadataFieldList type.
		/// </param>
		private void SetFields(MetadataFieldList Value)
		{
            // The identity check stops an object from assigning its own field list to itself,
            // which could clear the list before it is copied.
            if (Fields != Value)
			{
                fFields.Assign(Value);
                fFields.SyntaxProvider = SyntaxProvider;
			} 
		}

		/// <summary>
		/// Updates Full name (SchemedName, FullName).
		/// </summary>
		private void UpdateFullName()
		{
			// Parts are inserted at the front, so the list ends up in name, schema, database
			// order. For example, name City, schema dbo and database Sales give City, dbo, Sales.
			fSchemedName.Clear();
			if (!fSchema.IsEmpty())
				fSchemedName.Insert(0, fSchema.Clone());
			fSchemedName.Insert(0, fName.Clone());
			fFullName.Clear();
			// Assign overwrites whatever the preceding Clear left, so the database parts become
			// the tail of the full name.
			fFullName.Assign(fDatabase);
			if (!fSchema.IsEmpty())
				fFullName.Insert(0, fSchema.Clone());
			fFullName.Insert(0, fName.Clone());
		} 
		#endregion

		#region  Methods private.set.Relations

		/// <summary>
		/// Sets relation.
		/// </summary>
		/// <param name="Value">
		/// A relation list of MetadataRelationList type.
		/// </param>
		private void SetRelations(MetadataRelationList Value)
		{
			if (fRelations != Value)
			{
				fRelations.Assign(Value);
				fRelations.SyntaxProvider = SyntaxProvider;
			} 
		}

		/// <summary>
		/// Returns a string identifier for name of database object.
		/// </summary>
		/// <returns>Returns a System.String value.</returns>
		private string GetDatabaseStr()
		{
			return Database.QualifiedName;
		} 

		private string GetFullNameStr()
		{
			return FullName.QualifiedName;
		} 

		private string GetNameStr()
		{
			return Name.IdToken;
		} 

		private string GetSchemaStr()
		{
			return Schema.IdToken;
		} 

		// String value setters

		/// <summary>
		/// Sets Database for table is string.
		/// </summary>
		/// <param name="Value">
		/// A new database name of a System.String type name;
		///</param>
		private void SetDatabaseStr(string Value)
		{
			// When the value has not changed, the update and its notification are both skipped.
			if (Value != DatabaseStr)
			{
				// An empty string clears the database part instead of being parsed.
				if (Value != "")
				{
					SQLQualifiedName SQF =
						SyntaxProvider.ParseQualifiedNameQuoteIfNeed(Value);
					// A name the provider cannot parse raises an exception with a localized
					// message, and the stored value stays unchanged.
					if (SQF != null)
					{
						fDatabase.Assign(SQF);
						fDatabase.SyntaxProvider = SyntaxProvider;
					}
					else
						throw new Exception(StiLocalization.Get("QueryBuilder", "BadObjectName"));
				}
				else
					fDatabase.Clear();
				UpdateFullName();
				NotifyUpdated();
			}
		} 

		/// <summary>
		/// Sets object name from a string.
		/// </summary>
		/// <param name="Value">
		/// A new object name of a System.String type name;
		///</param>
		private void SetNameStr(string Value)
		{
			// Unlike SetName, this sets only the token text; the identifier object and its
			// provider stay the same.
			fName.IdToken = Value;
			UpdateFullName();
			NotifyUpdated();
		} 

		/// <summary>
		/// Sets a schema on from a string.
		/// </summary>
		/// <param name="Value">
		/// A schema name of a System.String type;
		///</param>
		private void SetSchemaStr(string Value)
		{
			fSchema.IdToken = Value;
			UpdateFullName();
			NotifyUpdated();
		} 

		#endregion

		#region  Methods private.get.DB & schema names without quotes

		/// <summary>
		/// Returns Database name without quotes as a System.String.
		/// </summary>
		/// <returns>Returns Database name as a string.</returns>
		private string GetDatabaseStrNotQuoted()
		{
			return Database.GetQualifiedNameWithoutQuotes();
		} 

		/// <summary>
		/// Returns full table name of table to call lately.
		/// </summary>
		/// <returns>Returns table full name as a System.String value.</returns>
		private string GetFullNameStrNotQuoted()
		{
			return FullName.GetQualifiedNameWithoutQuotes();
		} 

		/// <summary>
		/// Returns a table name to call lately.
		/// </summary>
		/// <returns>Returns table name as string value.</returns>
		private string GetNameStrNotQuoted()
		{
			return Name.Token;
		} 

		/// <summary>
		/// Returns the schema on from a string.
		/// </summary>
		/// <returns>Returns schema name as a string value.</returns>
		private string GetSchemaStrNotQuoted()
		{
			return Schema.Token;
		} 

		/// <summary>
		/// Returns the schemed string. To call lately
		/// </summary>
		/// <returns>Returns schemed string value.</returns>
		private string GetSchemedNameStr()
		{
			return SchemedName.QualifiedName;
		} 

		/// <summary>
		/// Returns the schemed string without quotes. To call lately
		/// </summary>
		/// <returns>Returns a String value - schemed singe parameter's value.</returns>
		private string GetSchemedNameStrNotQuoted()
		{
			return SchemedName.GetQualifiedNameWithoutQuotes();
		} 

		#endregion

		#region  Methods protected
		/// <summary>
		/// Sets a syntax provider - database syntax used.
		/// </summary>
		/// <param name="Value">
		/// A new syntax provider of BaseSyntaxProvider type.
		/// </param>
		protected override void SetSyntaxProvider(BaseSyntaxProvider Value)
		{
			// Every owned name and list holds its own provider reference, so each one has to be
			// updated here. fSchemedName is not updated on this line.
			base.SetSyntaxProvider(Value);
			fDatabase.SyntaxProvider = SyntaxProvider;
			fSchema.SyntaxProvider = SyntaxProvider;
			fName.SyntaxProvider = SyntaxProvider;
			fFullName.SyntaxProvider = SyntaxProvider;
            fFields.SyntaxProvider = SyntaxProvider;
			fRelations.SyntaxProvider = SyntaxProvider;
		} 
		#endregion

		#region  Methods protected overriden
		/// <summary>
		/// Returns SQL statement used to get the fields of the database object.
		/// </summary>
		/// <returns>
		/// A String value.
		/// </returns>
		public virtual string GetFieldsSQL()
		{
			// The base class has no field query. Subclasses that can be selected from override
			// this.
			return "";
		}
		#endregion

		#region  Methods virtual internal

        /// <summary>
        /// Gets XML item name to access from metadata.
        /// </summary>
        /// <returns>A System.String value - XML name.</returns>
        internal virtual string GetXMLItemName()
        {
            return "object";
        }
        #endregion

        #region  Methods override open
        /// <summary>
		/// Returns XML node name.
		/// </summary>
		/// <returns>Returns a XML node as System.Xml.XmlNode value.</returns>
		internal override XmlElement GetXMLNode(System.Xml.XmlDocument iDoc, 
			string ANodeName)
		{
			XmlElement Result = base.GetXMLNode(iDoc, ANodeName);
			// Empty parts are left out of the XML. Because a missing tag leaves the current value
			// in place, loading such XML over an existing object keeps that object's parts.
			if (Database.Count != 0)
				Result.AppendChild(Database.GetXMLNode(iDoc, Helpers.xmlDatabaseTag, 
					Helpers.xmlItemTag));
			if (!Schema.IsEmpty())
				Result.AppendChild(Schema.GetXMLNode(iDoc, Helpers.xmlSchemaTag));
			Result.AppendChild(Name.GetXMLNode(iDoc, Helpers.xmlNameTag));
			// The flags are written as child values, and LoadFromXMLNode only reads them back as
			// true when the text is exactly "1".
			Result.AppendChild(Helpers.CreateNodeWithValue(iDoc, Helpers.xmlSystemTag, System));
			Result.AppendChild(Helpers.CreateNodeWithValue(iDoc, Helpers.xmlVisibleTag, Visible));
			if (ShortDescription != "")
				Result.AppendChild(Helpers.CreateNodeWithValue(iDoc, Helpers.xmlDescriptionTag, ShortDescription));
			if (LongDescription != "")
				Result.AppendChild(Helpers.CreateNodeWithValue(iDoc, Helpers.xmlLongDescriptionTag, LongDescription));
			// Saving may query the database for fields. It throws if the object has no syntax
			// provider or its container has no metadata provider.
			if (!Fields.Loaded)
				LoadFields();

			Result.AppendChild(Fields.GetXMLNode(iDoc, Helpers.xmlFieldsTag));

			if (Relations.Count != 0)
				Result.AppendChild(Relations.GetXMLNode(iDoc, 
					"relations"));
			return Result;
		} 

		#endregion

		#region Methods

		/// <summary>
		/// Copies all information from another object of the MetadataBase type
		/// to current object. Is used for constructor and calls automatically.
		/// 
		/// Event "Changing" on the creating of new object does not generates and stored
		/// assigned values puts to new declared variables in the "Self".
		/// </summary>
		/// <param name="ASource">
		/// Source object of a metadata database set to be assigned to 
		/// the "Self.Object". Source object may be 
		/// a MetadataBase derivated class instance.
		/// </param>
		public override void Assign(object ASource)
		{
			BeginUpdate();
			try
			{
				base.Assign(ASource);
				// Only base data is copied from a source that is not a MetadataObject.
				if (ASource is MetadataObject)
				{
					Database.Assign(((MetadataObject)ASource).Database);
					Database.SyntaxProvider = SyntaxProvider;
					Schema.Assign(((MetadataObject)ASource).Schema);
					Schema.SyntaxProvider = SyntaxProvider;

					Name.Assign(((MetadataObject)ASource).Name);
					Name.SyntaxProvider = SyntaxProvider;
					// The derived names are rebuilt from the copied parts, because they are not
					// copied directly.
					UpdateFullName();
					System = ((MetadataObject)ASource).System;
					Visible = ((MetadataObject)ASource).Visible;
					AltName = ((MetadataObject)ASource).AltName;
					ShortDescription = ((MetadataObject)ASource).ShortDescription;
					LongDescription = ((MetadataObject)ASource).LongDescription;
				    Fields.Assign(((MetadataObject)ASource).Fields);
					Fields.SyntaxProvider = SyntaxProvider;
					Relations.Assign(((MetadataObject)ASource).Relations);
					Relations.SyntaxProvider = SyntaxProvider;
					NotifyUpdated();
				}
			}
			finally
			{
				EndUpdate();
			}
		} 

		/// <summary>
		/// Asks database about list of fields in this table.
		/// </summary>
		public void LoadFields()
		{
			// Does nothing once fields are marked loaded, so calling it again costs nothing.
			if (!Fields.Loaded)
			{
				if (SyntaxProvider != null)
				{
					if (MetadataContainer.MetadataProvider != null)
					{
						BeginUpdate();
						try
						{
							// The provider fills Fields inside one update block, so listeners get
							// a single notification instead of one per field.
							MetadataContainer.MetadataProvider.LoadFields(this);
						}
						finally
						{
							EndUpdate();
						}
					}
					else
						throw new Exception("No metadata provider");
				}
				else
					throw new Exception("No syntax provider");
			}
		} 

		/// <summary>
		/// Writes name to a string with no middle underscore between parts
		/// of a name probably ('<code>Owner.Name<code>').
		/// 
		/// See GetNameAsObject for more informations about name parts and skipping
		/// for AbsoluteName, SchemedName and FullName.
		/// </summary>
		/// <param name="ADatabase">
		/// Apply database part of a name. A part of type System.Boolean.
		/// </param>
		/// <param name="ASchema">
		/// Apply schema part of name. A part of type System.Boolean.
		/// </param>
		/// <param name="AName">
		/// Apply name part of name. A part of type System.Boolean.
		/// </param>
		/// <param name="AQuotation">
		///  It indicates quote used in producing names as folows:
		///
		///  - iqSql92 - ""name""
		///  - iqBracket - [name],
		///  - iqBackTick - 'name'
		///
		/// A part of type Stimulsoft.Database.IdentQuotation (see Stimulsoft.Database.IdentQuotation definition).
		/// </param>
		/// <param name="APrefixSkipping">
		///  Prefix skipping flag.
		///
		///  - All prefixes are displayed
		///- <code>SkipDatabase</code> skip when database current
		///- <code>SkipAll</code> skip when database current and schema is default
		/// </param>
		/// <returns> A simple form of an object name with defined parameters.
		/// </returns>
		public string GetNameAsString(bool ADatabase, 
			bool ASchema, bool AName, IdentQuotation AQuotation,
			ObjectPrefixSkippingEnum APrefixSkipping)
		{
			SQLQualifiedName SQF = GetNameAsObject(ADatabase, 
				ASchema, AName, APrefixSkipping);
			// Quoting is applied only here, as the parts are joined into text.
			return SQF.SimpleSQL(AQuotation, APrefixSkipping,
				null, null);
		} 

		/// <summary>
		/// Writes name to a string with no middle underscore between parts
		/// of a name probably ('<code>Owner.Name<code>').
		/// 
		/// See GetNameAsObject for more informations about name parts and skipping
		/// for AbsoluteName, SchemedName and FullName.
		/// </summary>
		/// <param name="ADatabase">
		/// Apply database part of a name. A part of type System.Boolean.
		/// </param>
		/// <param name="ASchema">
		/// Apply schema part of name. A part of type System.Boolean.
		/// </param>
		/// <param name="AName">
		/// Apply name part of name. A part of type System.Boolean.
		/// </param>
		/// <param name="APrefixSkipping">
		///  Prefix skipping flag.
		///
		///  - All prefixes are displayed
		///- <code>SkipDatabase</code> skip when database current
		///- <code>SkipAll</code> skip when database current and schema is default
		/// </param>
		/// <returns> A simple form of an object name with defined parameters.
		/// </returns>
		public SQLQualifiedName GetNameAsObject(bool ADatabase, 
			bool ASchema, bool AName,
			ObjectPrefixSkippingEnum APrefixSkipping)
		{
			bool StandAlone;
			bool SchemaIsCurr;
			SQLQualifiedName Result
				= new SQLQualifiedName(SyntaxProvider);
			if (ADatabase && SyntaxProvider.IsSupportDatabases())
            {
                // With SkipDatabase or SkipAll, the database part is left out when it equals the
                // container's default database. With SkipNothing, StandAlone is false here, so a
                // non-empty database is always added. When the dialect has no databases,
                // StandAlone is true.
                StandAlone = (APrefixSkipping == ObjectPrefixSkippingEnum.SkipAll || APrefixSkipping == ObjectPrefixSkippingEnum.SkipDatabase) && SyntaxProvider.IsQualifiedNamesEqual(Database, MetadataContainer.DefaultDatabaseName);
				// if database is applied then the current database is on
				// the same database ?
				if (!StandAlone && !Helpers.IsQualifiedNameEmpty(Database))
					// It is a DB addressed name
					Result.AddName(Database);
			}
			else
				StandAlone = true;

			// The result is built in database, schema, name order, which is the reverse of
			// FullName's internal order.
			if (ASchema && SyntaxProvider.IsSupportSchemas())
			{
                // With '&' and '&&' this reads as (SkipAll & StandAlone) && the schema is a
                // default. The schema is dropped only when it is a default one and the database
                // part was not written.
                SchemaIsCurr = APrefixSkipping == ObjectPrefixSkippingEnum.SkipAll & StandAlone && MetadataContainer.DefaultSchemaNames.ContainsSameId(Schema);
				// if schema is applied then
				// the current schema is on the same database ?
				if (!SchemaIsCurr && !Schema.IsEmpty())
					Result.AddName((AstToken)Schema.Clone());
			}

			if (AName)
				Result.AddName((AstToken)Name.Clone());
			
			return Result;
		} 

		#endregion	

		#region Properties

		/// <summary>
		/// Returns database name of the metadata object. The database name deferres from 
		/// other names and returned it is as a qualified name.
		/// </summary>
		public SQLQualifiedName Database
		{
			get{return fDatabase;}
			set{SetDatabase(value);}
		}
		
		/// <summary>
		/// Returns a schema name, of the metadata object that defferres from other names.
		/// </summary>
        public AstTokenIdentifier Schema
		{
			get{return fSchema;}
			set{SetSchema(value);}
		}
		
		/// <summary>
		/// Returns a raw object name.
		/// </summary>
        public AstTokenIdentifier Name
		{
			get{return fName;}
			set{SetName(value);}
		}
		
		/// <summary>
		/// Returns a schema-name of object consisting from the name and the schema
		/// connected by the dot (".") symbol.
		/// 
		/// Of course, there are the MDBms without schemas support (such as the Firebird).
		/// In this case the SchemedName property will be equaled to the Name.
		/// </summary>
		/// <value>The read-only SQLQualifiedName property.</value>
		public SQLQualifiedName SchemedName
		{
			get{return fSchemedName;}
		}
		
		/// <summary>
		/// Returns a full name consisting from the database name, the schema
		/// and the object name.
		/// </summary>
		/// <value>The read-only SQLQualifiedName property.</value>
		public SQLQualifiedName FullName
		{
			get{return fFullName;}
		}
		
		/// <summary>
		/// Returns a string of the database name with quotes.
		/// </summary>
		/// <value>
		/// Using this property you can read data about a parameter and
		/// assign a new value.
		/// </value>
		public string DatabaseStr
		{
			get{return GetDatabaseStr();}
			set{SetDatabaseStr(value);}
		}
		
		/// <summary>
		/// Returns a string of the schema name with quotes.
		/// </summary>
		/// <value>
		/// Using this property you can read data about a parameter and
		/// assign a new value.
		/// </value>
		public string SchemaStr
		{
			get{return GetSchemaStr();}
			set{SetSchemaStr(value);}
		}
		
		/// <summary>
		/// Returns a string of the object's name with quotes.
		/// </summary>
		/// <value>
		/// Using this property you can read data about a parameter and
		/// assign a new value.
		/// </value>
		public string NameStr
		{
			get{return GetNameStr();}
			set{SetNameStr(value);}
		}
		
		/// <summary>
		/// Returns a string of the schemed name with quotes.
		/// </summary>
		public string SchemedNameStr
		{
			get{return GetSchemedNameStr();}
		}
		
		/// <summary>
		/// Returns a string of the full name with quotes.
		/// </summary>
		public string FullNameStr
		{
			get{return GetFullNameStr();}
		}
		
		/// <summary>
		/// Returns a string of the database name without quotes.
		/// </summary>
		public string DatabaseStrNotQuoted
		{
			get{return GetDatabaseStrNotQuoted();}
		}
		
		/// <summary>
		/// Returns a string of the schema name without quotes.
		/// </summary>
		public string SchemaStrNotQuoted
		{
			get{return GetSchemaStrNotQuoted();}
		}
		
		/// <summary>
		/// Returns a string of the object's name without quotes.
		/// </summary>
		public string NameStrNotQuoted
		{
			get{return GetNameStrNotQuoted();}
		}
		
		/// <summary>
		/// Returns a string of the schemed name without quotes.
		/// </summary>
		public string SchemedNameStrNotQuoted
		{
			get{return GetSchemedNameStrNotQuoted();}
		}
		
		/// <summary>
		/// Returns a string of the full name without quotes.
		/// </summary>
		public string FullNameStrNotQuoted
		{
			get{return GetFullNameStrNotQuoted();}
		}

		/// <summary>
		/// Returns the metadata-container object the metadata-object is.
		/// </summary>
		public MetadataContainer MetadataContainer
		{
            get 
            {
                return this.fMetadataContainer;
            }
		}
		
		/// <summary>
		/// This property indicats the membership of a metadata object to a group.
		/// </summary>
		/// <value>
		/// - 'true' - the object is system ('special') and 
		/// should have pictogram of type "Key"
		/// - 'false' - the object is user defined and 
		/// should have pictogram of type "Table"
		/// </value>
		public bool System
		{
			get{return fSystem;}
			// These plain setters raise no notification and do not rebuild anything.
			set{fSystem=value;}
		}

		/// <summary>
		/// This property indicats the visible state of a metadata object.
		/// </summary>
		/// <value>
		/// - 'true' - the object is visible
		/// - 'false' - the object is unvisible
		/// </value>
		public bool Visible
		{
			get{return fVisible;}
			set{fVisible=value;}
		}

		/// <summary>
		/// Returns strings of AltName.
		/// </summary>
		/// <returns>
		/// Using this property you can read data and assign a alternative name.
		/// </returns>
		public string AltName
		{
			get{return fAltName;}
			set{fAltName=value;}
		}

		/// <summary>
		/// Returns a description of an object.
		/// </summary>
		/// <returns>
		/// Using this property you can read data and assign the object's description.
		/// </returns>
		public string ShortDescription
		{
			get{return fShortDescription;}
			set{fShortDescription=value;}
		}

		/// <summary>
		/// Returns a lond description of an object.
		/// </summary>
		/// <returns>Using this property you can read data and assign the 
		/// object's long description.
		/// </returns>
		public string LongDescription
		{
			get{return fLongDescription;}
			set{fLongDescription=value;}
		}
		
		/// <summary>
		/// Returns and sets a list of Fields
		/// </summary>
		/// <value>
		/// Returns a list of Fields (MetadataFieldList)
		/// </value>
		/// <seealso cref="MetadataFieldList"/> 
        public MetadataFieldList Fields
		{
			get{return fFields;}
			// Assigning copies the contents into the existing list instead of replacing the
			// reference.
			set{SetFields(value);}
		}
		
		/// <summary>
		/// Returns and sets a list of Relations
		/// </summary>
		/// <value>
		/// Returns a list of Relations (MetadataRelationList)
		/// </value>
		/// <seealso cref="MetadataRelationList"/> 
		public MetadataRelationList Relations
		{
			get{return fRelations;}
			set{SetRelations(value);}
		}
		#endregion
	}
}
