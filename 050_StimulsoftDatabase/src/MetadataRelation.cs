using System;
using System.Xml;

namespace Stimulsoft.Database
{
	/// <summary>
	/// The relation describes the relation.
	/// </summary>
	public class MetadataRelation : MetadataCollectionItemBase
	{
		#region Fields

		/// <summary>
		/// KeyFields
		/// </summary>
        private MetadataFieldNameList fKeyFields;

        /// <summary>
		/// Schema of child table
		/// </summary>
        private AstTokenIdentifier fChildSchema;

        /// <summary>
		/// Name of child table in this case this name should includes
		/// like "'" or """.
		/// </summary>
        private AstTokenIdentifier fChildName;

        /// <summary>
		/// Database name of child table.
		/// </summary>
        private SQLQualifiedName fChildDatabase;

        /// <summary>
		/// Full name of child table
		/// </summary>
		private SQLQualifiedName fChildTable;

        /// <summary>
		/// Fields
		/// </summary>
        private MetadataFieldNameList fChildFields;
        #endregion

        #region Methods override

        /// <summary>
		/// Set syntax provider to other children
		/// </summary>
		protected override void SetSyntaxProvider(BaseSyntaxProvider Value)
		{
			base.SetSyntaxProvider(Value);
			fKeyFields.SyntaxProvider = SyntaxProvider;
			fChildDatabase.SyntaxProvider = SyntaxProvider;
			fChildSchema.SyntaxProvider = SyntaxProvider;
			fChildName.SyntaxProvider = SyntaxProvider;
			fChildTable.SyntaxProvider = SyntaxProvider;
			fChildFields.SyntaxProvider = SyntaxProvider;
		} 

		/// <summary>
		/// XML node
		/// </summary>
		internal override XmlElement GetXMLNode(XmlDocument iDoc, 
			string ANodeName)
		{
			XmlElement Result = base.GetXMLNode(iDoc, ANodeName);
			Result.AppendChild(KeyFields.GetXMLNode(iDoc, 
				Helpers.xmlKeyFieldsTag));
			// Empty optional parts are left out of the XML, but the name, key fields and child
			// fields are always written.
			if (ChildDatabase.Count != 0)
				Result.AppendChild(ChildDatabase.GetXMLNode(iDoc, 
					Helpers.xmlChildDatabaseTag, Helpers.xmlItemTag));
			if (!ChildSchema.IsEmpty())
				Result.AppendChild(ChildSchema.GetXMLNode(iDoc, 
					Helpers.xmlChildSchemaTag));
			Result.AppendChild(ChildName.GetXMLNode(iDoc, 
				Helpers.xmlChildNameTag));
			Result.AppendChild(ChildFields.GetXMLNode(iDoc, 
				Helpers.xmlChildFieldsTag));
			return Result;
		} 

        internal override void LoadFromXMLNode(XmlElement node)
        {
            // Missing tags leave the current values in place, so a partial node merges into the
            // existing relation instead of replacing it.
            base.LoadFromXMLNode(node);

            var keyFields = Helpers.FindChildElByName(Helpers.xmlKeyFieldsTag, node);
            if (keyFields != null)
                KeyFields.LoadFromXMLNode(keyFields);

            var childDatabase = Helpers.FindChildElByName(Helpers.xmlChildDatabaseTag, node);
            if (childDatabase != null)
                ChildDatabase.LoadFromXMLNode(childDatabase, Helpers.xmlItemTag);

            var childSchema = Helpers.FindChildElByName(Helpers.xmlChildSchemaTag, node);
            if (childSchema != null)
                ChildSchema.LoadFromXMLNode(childSchema);

            var childName = Helpers.FindChildElByName(Helpers.xmlChildNameTag, node);
            if (childName != null)
                ChildName.LoadFromXMLNode(childName);

            var childFields = Helpers.FindChildElByName(Helpers.xmlChildFieldsTag, node);

            // The child table name is rebuilt after all parts are loaded and before the fields, so
            // the fields load against the final table name.
            UpdateChildFullName();

            if (childFields != null)
                ChildFields.LoadFromXMLNode(childFields);
        }

        /// <summary>
        /// Copies all information from another relation to the current object.
        /// </summary>
        /// <param name="ASource">
        /// Source object to be assigned to the current relation.
        /// </param>
        public override void Assign(object ASource)
        {
            BeginUpdate();
            try
            {
                base.Assign(ASource);
                // A source that is not a relation only gets the base part copied.
                MetadataRelation source = ASource as MetadataRelation;
                if (source != null)
                {
                    KeyFields.Assign(source.KeyFields);
                    KeyFields.SyntaxProvider = SyntaxProvider;
                    ChildSchema.Assign(source.ChildSchema);
                    ChildSchema.SyntaxProvider = SyntaxProvider;
                    ChildName.Assign(source.ChildName);
                    ChildName.SyntaxProvider = SyntaxProvider;
                    ChildDatabase.Assign(source.ChildDatabase);
                    ChildDatabase.SyntaxProvider = SyntaxProvider;
                    // The child table name is derived from the copied parts rather than copied
                    // directly.
                    UpdateChildFullName();
                    ChildFields.Assign(source.ChildFields);
                    ChildFields.SyntaxProvider = SyntaxProvider;
                    NotifyUpdated();
                }
            }
            finally
            {
                EndUpdate();
            }
        }

    #endregion

    #region Constructor

    /// <summary>
    ///  Constructor of the relation.
    /// </summary>
    public MetadataRelation(MetadataBase AParent) : base(AParent)
		{
			fKeyFields = new MetadataFieldNameList(this);
			fChildDatabase = new SQLQualifiedName(SyntaxProvider);
			fChildSchema = new AstTokenIdentifier(SyntaxProvider);
			fChildName = new AstTokenIdentifier(SyntaxProvider);
			fChildTable = new SQLQualifiedName(SyntaxProvider);
			fChildFields = new MetadataFieldNameList(this);
		}

        #endregion

        // Subroutines

        #region Methods private

        /// <summary>
        /// Change key fields list.
        /// </summary>
        /// <param name="Value">
        ///   A new list of the MetadataFieldNameList type.
        /// </param>
        private void SetKeyFields(MetadataFieldNameList Value)
		{
			// Contents are copied into the existing list and not shared with Value.
			fKeyFields.Assign(Value);
			fKeyFields.SyntaxProvider = SyntaxProvider;
			NotifyUpdated();
		} 

		/// <summary>
		/// Change child database name.
		/// </summary>
		/// <param name="Value">
		/// A new child database name of SQLQualifiedName type.
		/// </param>
		private void SetChildDatabase(SQLQualifiedName Value)
		{
			// A null value clears the database part. The schema and name setters have no such null
			// check.
			if (Value != null)
			{
				fChildDatabase.Assign(Value);
				fChildDatabase.SyntaxProvider = SyntaxProvider;
			}
			else
				fChildDatabase.Clear();
			UpdateChildFullName();
			NotifyUpdated();
		} 

		/// <summary>
		/// Sets new child schema.
		/// </summary>
		/// <param name="Value">
		/// A new schema name of a AstTokenIdentifier type.
		/// </param>
		private void SetChildSchema(AstTokenIdentifier Value)
		{
			fChildSchema.Assign(Value);
			fChildSchema.SyntaxProvider = SyntaxProvider;
			UpdateChildFullName();
			NotifyUpdated();
		} 

		/// <summary>
		/// Sets a child name.
		/// </summary>
		/// <param name="Value">
		/// A new child name of a AstTokenIdentifier type.
		/// </param>
		private void SetChildName(AstTokenIdentifier Value)
		{
			fChildName.Assign(Value);
			fChildName.SyntaxProvider = SyntaxProvider;
			UpdateChildFullName();
			NotifyUpdated();
		} 

		/// <summary>
		/// Update Full name (Scheme.Name) [Database].
		/// </summary>
		private void UpdateChildFullName()
		{
			// Assign replaces the previous contents, so no Clear is needed. The resulting order is
			// name, schema, database, the same as MetadataObject.FullName.
			fChildTable.Assign(fChildDatabase);
			if (!fChildSchema.IsEmpty())
				fChildTable.Insert(0, fChildSchema.Clone());
			fChildTable.Insert(0, fChildName.Clone());
		} 

		/// <summary>
		/// Sets child field.
		/// </summary>
		/// <param name="Value">
		/// A new child field of a multilevel naming.
		/// </param>
		private void SetChildFields(MetadataFieldNameList Value)
		{
			fChildFields.Assign(Value);
			fChildFields.SyntaxProvider = SyntaxProvider;
			NotifyUpdated();
		} 

		/// <summary>
		/// Returns a database of the child object as a string.
		/// </summary>
		/// <returns>
		/// Database of the child object as string (System.String type).
		/// </returns>
		private string GetChildDatabaseStr()
		{
			return ChildDatabase.GetQualifiedName();
		} 

		/// <summary>
		/// Returns a child name.
		/// </summary>
		private string GetChildNameStr()
		{
			return ChildName.IdToken;
		} 

		/// <summary>
		/// Returns a child schema.
		/// </summary>
		/// <returns>
		/// Returns schema (System.String) of a child of the table in period.
		/// </returns>
		private string GetChildSchemaStr()
		{
			return ChildSchema.IdToken;
		} 

		/// <summary>
		/// Returns a fully qualified name consisting from database name,
		/// schema and a table name.
		/// </summary>
		/// <returns>
		/// Returns a table full-name of the child table.
		/// </returns>
		private string GetChildTableStr()
		{
			return ChildTable.GetQualifiedName();
		} 

		/// <summary>
		/// Sets a child database from text.
		/// </summary>
		/// <param name="Value">
		/// A new child database name of a System.String type.
		/// </param>
		private void SetChildDatabaseStr(string Value)
		{
			// When the value has not changed, the update and its notification are skipped.
			if (Value != ChildDatabaseStr)
			{
				if (Value != "")
				{
					// Unlike MetadataObject.SetDatabaseStr, this does not check for a parse
					// failure before assigning.
					SQLQualifiedName SQF
						= SyntaxProvider.ParseQualifiedNameQuoteIfNeed(Value);
					fChildDatabase.Assign(SQF);
					fChildDatabase.SyntaxProvider = SyntaxProvider;
				}
				else
					fChildDatabase.Clear();
				UpdateChildFullName();
				NotifyUpdated();
			}
		} 

		/// <summary>
		/// Sets a child name from a string.
		/// </summary>
		/// <param name="Value">
		/// A new child name of a System.String type.
		/// </param>
		private void SetChildNameStr(string Value)
		{
			fChildName.IdToken = Value;
			UpdateChildFullName();
			NotifyUpdated();
		} 

		/// <summary>
		/// Sets a child schema from a string.
		/// </summary>
		/// <param name="Value">
		/// A new child schema of a System.String type.
		/// </param>
		private void SetChildSchemaStr(string Value)
		{
			fChildSchema.IdToken = Value;
			UpdateChildFullName();
			NotifyUpdated();
		} 

		#endregion	

		#region Methods private.get.child.names without quotes

		/// <summary>
		/// Returns a child database name as a string without quotes.
		/// </summary>
		/// <returns>
		/// Returns database name as a string (System.String).
		/// </returns>
		private string GetChildDatabaseStrNotQuoted()
		{
			return ChildDatabase.GetQualifiedNameWithoutQuotes();
		} 

		/// <summary>
		/// Returns a child name as a string of the System.String type without quotes.
		/// </summary>
		/// <returns>
		/// Returns child name as a string.
		/// </returns>
		private string GetChildNameStrNotQuoted()
		{
			return ChildName.Token;
		} 

		/// <summary>
		/// Returns a child schema as a string of a System.String type.
		/// </summary>
		/// <returns>
		/// Returns child schema as a string.
		/// </returns>
		private string GetChildSchemaStrNotQuoted()
		{
			return ChildSchema.Token;
		} 

		/// <summary>
		/// Returns fully qualified child table name.
		/// </summary>
		/// <returns>Returns the child table name without quotes.</returns>
		private string GetChildTableStrNotQuoted()
		{
			return ChildTable.GetQualifiedNameWithoutQuotes();
		} 

		#endregion

		#region Properties

		/// <summary>
		/// Returns a collection this relation is owned.
		/// </summary>
		/// <value>Returns a relation list (MetadataRelationList).</value>
		public MetadataRelationList Relations
		{
			get{return GetRelations();}
		}
		
		/// <summary>
		/// Returns or sets a key fields.
		/// </summary>
		/// <value>
		/// A PK in SQL ORDER BY format.
		/// </value>
		public MetadataFieldNameList KeyFields
		{
			get{return fKeyFields;}
			set{SetKeyFields(value);}
		}
		
		/// <summary>
		/// Indicates a schema of a child table.
		/// </summary>
		public AstTokenIdentifier ChildSchema
		{
			get{return fChildSchema;}
			set{SetChildSchema(value);}
		}
		
		/// <summary>
		/// Child name of relation
		/// </summary>
		public AstTokenIdentifier ChildName
		{
			get{return fChildName;}
			set{SetChildName(value);}
		}
		
		/// <summary>
		/// Indicates child database of relation.
		/// </summary>
		public SQLQualifiedName ChildDatabase
		{
			get{return fChildDatabase;}
			set{SetChildDatabase(value);}
		}
		
		/// <summary>
		/// Object name child if database and schema names are exists.
		/// </summary>
		/// <value>
		/// No value, read-only property.
		/// </value>
		public SQLQualifiedName ChildTable
		{
			get{return fChildTable;}
		}
		
		/// <summary>
		/// List of field names (multilevel ones also) of one-many
		/// relation.
		/// Having redefined this function it can be converted to one-to-one one.
		/// </summary>
		public MetadataFieldNameList ChildFields
		{
			get{return fChildFields;}
			set{SetChildFields(value);}
		}
		
		public string ChildSchemaStr
		{
			get{return GetChildSchemaStr();}
			set{SetChildSchemaStr(value);}
		}
		
		public string ChildNameStr
		{
			get{return GetChildNameStr();}
			set{SetChildNameStr(value);}
		}
		
		public string ChildDatabaseStr
		{
			get{return GetChildDatabaseStr();}
			set{SetChildDatabaseStr(value);}
		}
		
		public string ChildTableStr
		{
			get{return GetChildTableStr();}
		}
		
		public string ChildSchemaStrNotQuoted
		{
			get{return GetChildSchemaStrNotQuoted();}
		}
		
		public string ChildNameStrNotQuoted
		{
			get{return GetChildNameStrNotQuoted();}
		}
		
		public string ChildDatabaseStrNotQuoted
		{
			get{return GetChildDatabaseStrNotQuoted();}
		}
		
		public string ChildTableStrNotQuoted
		{
			get{return GetChildTableStrNotQuoted();}
		}		
	#endregion

	#region Methods

	/// <summary>
	/// Returns relations from internal collection.
	/// </summary>
	/// <returns>
	/// Returns a relation list (MetadataRelationList).
	/// </returns>
        public MetadataRelationList GetRelations()
	{
	    // Casts the owning collection, which is expected to be the relation list that created this
	    // item.
	    return (MetadataRelationList)Collection;
	}
	#endregion
    }
}
