/*
 * Loads tables, views and procedures into a metadata container by walking records that a subclass
 * exposes through overridable hooks. LoadMetadata first fills in a default database name and
 * default schema names, then calls Init. It then loops on NextRecord, and for each record asks
 * CalcMetadataObjectClass, CalcSystemFlag and CalcObjectName, builds the object, filters it and
 * adds it. Close runs when the loop ends, and every container change sits between BeginUpdate and
 * EndUpdate even when a hook throws. The base hooks yield no records, so this class adds nothing
 * unless a subclass overrides them.
 */
using System;
using Db = Stimulsoft.Database;

namespace Stimulsoft.Database
{
	public class BaseMetadataObjectsFetcher
	{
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
		public MetadataFilter MetadataFilter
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
		private System.Type fDefaultObjectClass;
		public System.Type DefaultObjectClass
		{
			get
			{
				return fDefaultObjectClass;
			}
			set
			{
				fDefaultObjectClass = value;
			}
		}
		private bool fTrimSpaces;
		private SQLIdentifiersCollection fSystemSchemaNames;
		public SQLIdentifiersCollection SystemSchemaNames
		{
			get
			{
				return fSystemSchemaNames;
			}
			set
			{
				fSystemSchemaNames = value;
			}
		}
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
		public BaseMetadataObjectsFetcher(BaseSyntaxProvider ASyntaxProvider, BaseMetadataProvider AMetadataProvider)
		{
			fSyntaxProvider = ASyntaxProvider;
			fMetadataProvider = AMetadataProvider;
			// The collection starts empty, so schema-based system detection in LoadMetadata stays
			// off until a caller fills it.
			fSystemSchemaNames = new SQLIdentifiersCollection(fSyntaxProvider);
		}
		/* initialization before NextRecord method calling */
		protected virtual void Init()
		{
		}
		private void SetSystemSchemaNames(SQLIdentifiersCollection Value)
		{
			fSystemSchemaNames = Value;
		}
		/* finalization after all calling NextRecord method */
		protected virtual void Close()
		{
		}
		// returns the class of the metadata object for the current record or null
		// if the record is not valid
		protected virtual System.Type CalcMetadataObjectClass()
		{
			// DefaultObjectClass is null until assigned, and a null class makes LoadMetadata skip
			// the record.
			return DefaultObjectClass;
		}
		// returns true if the current record is system table/view/procedure
		protected virtual bool CalcSystemFlag()
		{
			return false;
		}
		/// <summary>
		/// Both tokens are left empty, so LoadMetadata's empty-name check skips the record unless a
		/// subclass fills the name.
		/// </summary>
		protected virtual void CalcObjectName(AstTokenIdentifier ASchema, AstTokenIdentifier AName)
		{
			ASchema.Token = "";
			AName.Token = "";
		}
		/// <summary>
		/// With TrimSpaces on, "  ORDERS " becomes "ORDERS"; with it off the name is returned
		/// unchanged.
		/// </summary>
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
		// moves to the next record
		// returns TRUE if the next record is available
		protected virtual bool NextRecord()
		{
			// With no records, LoadMetadata calls Init and Close and adds no objects.
			return false;
		}
		public void LoadMetadata(MetadataFilter AMetadataFilter, MetadataContainer AMetadataContainer, SQLQualifiedName ADatabase)
		{
			System.Type ObjectClass;
			AstTokenIdentifier ObjectSchema, ObjectName;
			bool IsSystem;
			MetadataObject Table;
			// These are stored before Init runs because subclass hooks read the filter and
			// container through these properties.
			MetadataFilter = AMetadataFilter;
			MetadataContainer = AMetadataContainer;
			this.MetadataContainer.BeginUpdate();
			try
			{
				// The default database is used only when the dialect supports databases and the
				// caller passed none. It is fetched once and cached in the container, so later
				// loads reuse it, and the same value is then stamped on every object.
				if ((SyntaxProvider.IsSupportDatabases()) &&
					(Helpers.IsQualifiedNameEmpty(ADatabase)))
				{
					if (Helpers.IsQualifiedNameEmpty(MetadataContainer.DefaultDatabaseName))
					{
						SQLQualifiedName DefaultDatabaseName = SyntaxProvider.GetDefaultDatabaseName(MetadataProvider);
						MetadataContainer.DefaultDatabaseName = DefaultDatabaseName;
					}
					ADatabase = this.MetadataContainer.DefaultDatabaseName;
				}
				// Default schema names are fetched only while the container's list is empty, so
				// repeated loads do not query them again.
				if ((SyntaxProvider.IsSupportSchemas()) &&
					(MetadataContainer.DefaultSchemaNames.Count == 0))
					SyntaxProvider.GetDefaultSchemaNames(MetadataProvider, MetadataContainer.DefaultSchemaNames);
				// Init runs outside the inner try, so if Init throws, Close is not called, but
				// EndUpdate still is.
				Init();
				try
				{
					// One pair of identifier objects serves every record. Tokens and case
					// sensitivity are reset on each pass so a hook that sets only the name does
					// not inherit the previous record's schema.
					ObjectSchema = new AstTokenIdentifier(SyntaxProvider);
					ObjectName = new AstTokenIdentifier(SyntaxProvider);
					while ((NextRecord()))
					{
						ObjectClass = CalcMetadataObjectClass();
						// A null class marks the record as not valid, and it is skipped without
						// adding anything.
						if (ObjectClass != null)
						{
							IsSystem = CalcSystemFlag();
							ObjectSchema.Token = "";
							ObjectSchema.CaseSensitive = SyntaxProvider.IsIdentifiersCaseSensitive();
							ObjectName.Token = "";
							ObjectName.CaseSensitive = SyntaxProvider.IsIdentifiersCaseSensitive();
							CalcObjectName(ObjectSchema, ObjectName);
							// The schema check can only turn the flag on, and only when the hook
							// did not already mark the object system. For example, an object in a
							// schema listed in SystemSchemaNames becomes system.
							if ((!IsSystem) &&
								(SyntaxProvider.IsSupportSchemas()) &&
								(!ObjectSchema.IsEmpty()) &&
								(SystemSchemaNames.Count > 0))
							{
								IsSystem = SystemSchemaNames.ContainsSameId(ObjectSchema);
							}
							// Records whose hook produced no name are dropped here.
							if (ObjectName.Token != "")
							{
								// The object is created from the class chosen above and bound to
								// the container.
								Table = (MetadataObject)MetadataBase.MyCtor(ObjectClass, this.MetadataContainer);
								try
								{
									Table.SyntaxProvider = SyntaxProvider;
									Table.Database = ADatabase;
									Table.Schema = ObjectSchema;
									Table.Name = ObjectName;
									Table.System = IsSystem;
									// A null filter accepts every object; objects the filter
									// rejects are never added.
									if ((AMetadataFilter == null) || (AMetadataFilter.FilterMetadataObject(Table)))
									{
										AMetadataContainer.Add(Table);
										// In offline mode fields are loaded right away. A failure
										// is swallowed so one unreadable object does not stop the
										// rest of the load.
										try
										{
											if (AMetadataContainer.OfflineMode)
												Table.LoadFields();
										}
										catch
										{
											// table maybe hide. Continue load metadata.
										}
										// Visibility is computed after the object is added, and
										// its errors are swallowed the same way.
										try
										{
											// calculate also visible
											Table.Visible = this.MetadataContainer.IsMetadataObjectVisible(Table);
										}
										catch
										{
											// metadata maybe hide. Continue load metadata.
										}
										Table = null;
									}
								}
								finally
								{
									Table = null;
								}
							}
						}
					}
				}
				finally
				{
					ObjectName = null;
					ObjectSchema = null;
					Close();
				}
			}
			finally
			{
				// Pairs with BeginUpdate above and runs even when Init, a hook or the loop throws.
				this.MetadataContainer.EndUpdate();
			}
		}
	}
}
