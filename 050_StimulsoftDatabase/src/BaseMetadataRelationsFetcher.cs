/*
 * Reads foreign-key relations record by record and attaches them to tables that are already in a
 * metadata container. LoadMetadata calls Init, then for each NextRecord asks CalcPrimaryObjectName
 * for the parent and finds that table in the container. It then asks CalcChildObjectName for the
 * child, creates a relation on the parent, and takes one key/child field pair from
 * CalcRelationFieldNames inside the Begin/End hooks. When a record yields no relation, its
 * remaining field rows are consumed through NextRelationFields until IsEndOfRelation. Tables must
 * be loaded first, because relations only attach to parents that are found; Close and EndUpdate
 * run in finally.
 */
using System;
using Db = Stimulsoft.Database;

namespace Stimulsoft.Database
{
	/// <summary>
	/// Plain holder pairing a key table and its fields with a child table and its fields.
	/// </summary>
	public class SQLMetadataRelation
	{
		/// <summary>
		/// Both field lists start empty and are bound to the given syntax provider; the table
		/// references stay null until assigned.
		/// </summary>
		public SQLMetadataRelation(BaseSyntaxProvider ASyntaxProvider)
		{
			fSyntaxProvider = ASyntaxProvider;
			KeyFields = new FieldList(fSyntaxProvider);
			ChildFields = new FieldList(fSyntaxProvider);
		}
		private BaseSyntaxProvider fSyntaxProvider;
		public SQLDatabaseObject KeyTable;
		public FieldList KeyFields;
		public SQLDatabaseObject ChildTable;
		public FieldList ChildFields;
	}
	public class BaseMetadataRelationsFetcher
	{
		public BaseMetadataRelationsFetcher(BaseSyntaxProvider ASyntaxProvider, BaseMetadataProvider AMetadataProvider)
		{
			fSyntaxProvider = ASyntaxProvider;
			fMetadataProvider = AMetadataProvider;
		}
		private BaseSyntaxProvider fSyntaxProvider;
		public BaseSyntaxProvider SyntaxProvider
		{
			get
			{
				return fSyntaxProvider;
			}
			set
			{
				fSyntaxProvider = value;
			}
		}
		private BaseMetadataProvider fMetadataProvider;
		public BaseMetadataProvider MetadataProvider
		{
			get
			{
				return fMetadataProvider;
			}
			set
			{
				fMetadataProvider = value;
			}
		}
		private MetadataFilter fMetadataFilter;
		public MetadataFilter TacMetadataFilter
		{
			get
			{
				return fMetadataFilter;
			}
			set
			{
				fMetadataFilter = value;
			}
		}
		private MetadataContainer fMetadataContainer;
		public MetadataContainer MetadataContainer
		{
			get
			{
				return fMetadataContainer;
			}
			set
			{
				fMetadataContainer = value;
			}
		}
		/* initialization before NextRecord method calling */
		protected virtual void Init()
		{
		}
		/* finalization after all calling NextRecord method */
		protected virtual void Close()
		{
		}
		protected virtual void CalcPrimaryObjectName(SQLQualifiedName ADatabase, AstTokenIdentifier ASchema, AstTokenIdentifier AName)
		{
		}
		protected virtual void CalcChildObjectName(SQLQualifiedName ADatabase, AstTokenIdentifier ASchema, AstTokenIdentifier AName)
		{
		}
		// moves to the next record
		//
		// returns TRUE if the next record is available
		protected virtual bool NextRecord()
		{
			return false;
		}

		protected virtual void NextRelation()
		{
		}
		/// <summary>
		/// Returning true makes the skip loop in LoadMetadata call NextRelationFields exactly once
		/// per skipped record.
		/// </summary>
		protected virtual bool IsEndOfRelation()
		{
			return true;
		}
		protected string TrimName(string AName)
		{
			if (TrimSpaces)
			{
				return AName.Trim();
			}
			else
			{
				return AName;
			}
		}
		private bool fTrimSpaces;
		public bool TrimSpaces
		{
			get
			{
				return fTrimSpaces;
			}
			set
			{
				fTrimSpaces = value;
			}
		}
		public void LoadMetadata(MetadataFilter AMetadataFilter, MetadataContainer AMetadataContainer, SQLQualifiedName ADatabase)
		{
			AstTokenIdentifier ParentSchema, ParentTable,
				   ChildSchema, ChildTable;
			SQLQualifiedName DefaultParentDatabase, ParentDatabase, ChildDatabase;
			MetadataTable ParentMetadataTable;
			SQLQualifiedName ParentFieldName, ChildFieldName;
			MetadataRelation Relation = null;
			bool RelationAdded;
			fMetadataFilter = AMetadataFilter;
			fMetadataContainer = AMetadataContainer;
			this.MetadataContainer.BeginUpdate();
			try
			{
				Init();
				ParentDatabase = new SQLQualifiedName(SyntaxProvider);
				ChildDatabase = new SQLQualifiedName(SyntaxProvider);
				ParentSchema = new AstTokenIdentifier(SyntaxProvider);
				ChildSchema = new AstTokenIdentifier(SyntaxProvider);
				ParentTable = new AstTokenIdentifier(SyntaxProvider);
				ChildTable = new AstTokenIdentifier(SyntaxProvider);
				ParentFieldName = new SQLQualifiedName(SyntaxProvider);
				ChildFieldName = new SQLQualifiedName(SyntaxProvider);
				// The fallback database is looked up once before the loop, and only when the
				// dialect supports databases and the caller passed none; otherwise it is null.
				if ((fSyntaxProvider.IsSupportDatabases()) &&
					(Db.Helpers.IsQualifiedNameEmpty(ADatabase)))
					DefaultParentDatabase = fSyntaxProvider.GetDefaultDatabaseName(MetadataProvider);
				else
					DefaultParentDatabase = null;
				while ((NextRecord()))
				{
					RelationAdded = false;
					// The parent identifiers follow the dialect's case sensitivity and both
					// database names are cleared, so each hook call starts from empty values.
					ParentTable.Token = "";
					ParentTable.CaseSensitive = SyntaxProvider.IsIdentifiersCaseSensitive();
					ParentSchema.Token = "";
					ParentSchema.CaseSensitive = SyntaxProvider.IsIdentifiersCaseSensitive();
					ParentDatabase.Clear();
					ChildDatabase.Clear();
					CalcPrimaryObjectName(ParentDatabase, ParentSchema, ParentTable);
					// Parent database fallback order is: the hook's value, then ADatabase, then
					// the looked-up default. For example, if the hook gives none and ADatabase is
					// SALES, the parent database becomes SALES.
					if ((fSyntaxProvider.IsSupportDatabases()) &&
						(Db.Helpers.IsQualifiedNameEmpty(ParentDatabase)))
					{
						if (!Db.Helpers.IsQualifiedNameEmpty(ADatabase))
							ParentDatabase.Assign(ADatabase);
						else
							if (!Db.Helpers.IsQualifiedNameEmpty(DefaultParentDatabase))
							ParentDatabase.Assign(DefaultParentDatabase);
					}
					if (!ParentTable.IsEmpty())
					{
						// A parent that is not in the container, for example one the object filter
						// rejected, leaves RelationAdded false and the record is skipped.
						ParentMetadataTable = AMetadataContainer.FindTableByName(ParentTable, ParentSchema, ParentDatabase);
						if (ParentMetadataTable != null)
						{
							ChildTable.Token = "";
							// Child identifiers are forced case-sensitive, unlike parent
							// identifiers, which follow the dialect.
							ChildTable.CaseSensitive = true;
							ChildSchema.Token = "";
							ChildSchema.CaseSensitive = true;
							CalcChildObjectName(ChildDatabase, ChildSchema, ChildTable);
							if (fSyntaxProvider.IsSupportDatabases() &&
								Db.Helpers.IsQualifiedNameEmpty(ChildDatabase))
							{
								if (!Db.Helpers.IsQualifiedNameEmpty(ADatabase))
									ChildDatabase.Assign(ADatabase);
								else
									if (!Db.Helpers.IsQualifiedNameEmpty(DefaultParentDatabase))
									ChildDatabase.Assign(DefaultParentDatabase);
							}
							// The child database gets the same fallback as the parent before this
							// check.
							if (!ChildTable.IsEmpty())
							{
								// The relation joins the parent's list before its fields are
								// filled, and each record contributes a single field pair.
								Relation = ParentMetadataTable.Relations.Add();
								Relation.ChildSchema = ChildSchema;
								Relation.ChildName = ChildTable;
								Relation.ChildDatabase = ChildDatabase;
								// Begin/End pairs are closed in finally, so a subclass can set up
								// and release per-relation state even when CalcRelationFieldNames
								// throws.
								BeginRelation(ParentMetadataTable, Relation);
								try
								{
									BeginCalcFields();
									try
									{
										ParentFieldName.Clear();
										ChildFieldName.Clear();
										CalcRelationFieldNames(ParentFieldName, ChildFieldName);
										Relation.KeyFields.Add(ParentFieldName);
										Relation.ChildFields.Add(ChildFieldName);
										// This is set only after both field names are added, so an
										// exception leaves the record counted as skipped.
										RelationAdded = true;
									}
									finally
									{
										EndCalcFields();
									}
								}
								finally
								{
									EndRelation(ParentMetadataTable, Relation);
								}
							}
						}
					}
					// The do-while calls NextRelationFields at least once, then repeats until the
					// subclass reports the end of the relation.
					if (!RelationAdded)
					{
						do
						{
							NextRelationFields();
						} while (!IsEndOfRelation());
					}
					// This removes an earlier identical relation on the same parent and keeps the
					// newest one. For example, a match at index 0 with the new relation at index 2
					// gives 0 < 2, so index 0 is deleted. If the only match is the relation
					// itself, index2 equals index and nothing is removed.
					if (Relation != null)
					{
						MetadataRelationList relations = Relation.Relations;
						int index = relations.IndexOf(Relation);
						int index2 = relations.FindRelation(Relation.KeyFields, Relation.ChildSchema, Relation.ChildName, Relation.ChildFields, Relation.ChildDatabase);
						if (index != -1 && index2 != -1 && index2 < index)
							relations.Delete(index2);
					}
				}
			}
			finally
			{
				// Init is inside this try, so Close and then EndUpdate run even when Init throws.
				Close();
				this.MetadataContainer.EndUpdate();
			}
		}
		protected virtual void BeginRelation(MetadataObject AMetadataObject, MetadataRelation ARelation)
		{
		}
		protected virtual void EndRelation(MetadataObject AMetadataObject, MetadataRelation ARelation)
		{
		}
		protected virtual void BeginCalcFields()
		{
		}
		protected virtual void EndCalcFields()
		{
		}
		protected virtual void CalcRelationFieldNames(SQLQualifiedName AParentField, SQLQualifiedName AChildField)
		{
		}
		protected virtual void NextRelationFields()
		{
		}
	}
}
