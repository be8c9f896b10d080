using Stimulsoft.Base;

namespace Stimulsoft.Database
{
	/// <summary>
	/// Same relation fetching as the DataTable version, but the rows come from an IDataReader
	/// opened by running Query through the metadata provider.
	/// </summary>
	public class MetadataRelationsFetcherFromQuery : MetadataRelationsFetcherFromDatatable
    {
        #region Fields
		private System.Data.IDataReader fDatareader;
		private string fQuery;
        #endregion

        #region Properties
		public string Query
		{
			get { return fQuery; }
			set { fQuery = value; }
		}

		public System.Data.IDataReader DataReader
		{
			get { return fDatareader; }
		}
		#endregion
		
		#region Methods
		/// <summary>
		/// Construct rules.
		/// </summary>
		/// <param name="ASyntaxProvider">A current syntax provider.</param>
		/// <param name="AMetadataProvider"></param>

        public MetadataRelationsFetcherFromQuery(
			BaseSyntaxProvider ASyntaxProvider, BaseMetadataProvider AMetadataProvider) : 
			base(ASyntaxProvider, AMetadataProvider)
		{
		}

		/// <summary>
		/// The procedure is called before fetch start. The function initializes an indices of fields.
		/// </summary>
		protected override void Init()
		{
			// The query runs here, before the column lookups, because GetOrdinal needs an open
			// reader. A provider that cannot run SQL raises a localized exception.
			if (MetadataProvider.IsCanExecSQL)
				fDatareader = MetadataProvider.ExecSQL(this.Query, false);
			else 
				throw new System.Exception(Stimulsoft.Base.Localization.StiLocalization.Get("QueryBuilder", "MetadataProviderCantExecSQL"));

			// Null and empty names both mean the column is not used. IDataReader.GetOrdinal throws
			// for a name the result does not contain, rather than returning -1.
			if (DataReader != null && PkDatabaseFieldName != null && PkDatabaseFieldName != "") 
				PkDatabaseField = DataReader.GetOrdinal(PkDatabaseFieldName);
			else
				PkDatabaseField = -1;
			if (DataReader != null && PkSchemaFieldName != null && PkSchemaFieldName != "") 
				PkSchemaField = DataReader.GetOrdinal(PkSchemaFieldName);
			else 
				PkSchemaField = -1;
			if (DataReader != null && PkNameFieldName != null && PkNameFieldName != "") 
				PkNameField = DataReader.GetOrdinal(PkNameFieldName);
			else
				PkNameField = -1;
			if (DataReader != null && PkFieldName != null && PkFieldName != "") 
				PkField = DataReader.GetOrdinal(PkFieldName);
			else 
				PkField = -1;

			if (DataReader != null && FkDatabaseFieldName != null && FkDatabaseFieldName != "") 
				FkDatabaseField = DataReader.GetOrdinal(FkDatabaseFieldName);
			else
				FkDatabaseField = -1;
			if (DataReader != null && FkSchemaFieldName != null && FkSchemaFieldName != "") 
				FkSchemaField = DataReader.GetOrdinal(FkSchemaFieldName);
			else 
				FkSchemaField = -1;
			if (DataReader != null && FkNameFieldName != null && FkNameFieldName != "") 
				FkNameField = DataReader.GetOrdinal(FkNameFieldName);
			else
				FkNameField = -1;
			if (DataReader != null && FkFieldName != null && FkFieldName != "") 
				FkField = DataReader.GetOrdinal(FkFieldName);
			else 
				FkField = -1;
			if (DataReader != null && OrdinalFieldName != null && OrdinalFieldName != "") 
				OrdinalField = DataReader.GetOrdinal(OrdinalFieldName);
			else
				OrdinalField = -1;
		}

		/// <summary>
		/// The procedure return True when the received record is a last one in
		/// a current relation.
		/// </summary>
		/// <returns>True when the received record is a last one in
		/// a current relation.</returns>
		protected override bool IsEndOfRelation()
		{
			// A reader is forward only, so the end of a relation is decided from the current row's
			// ordinal alone. With no ordinal column, every row is its own relation.
			return (DataReader == null) || 
				(OrdinalField == -1 ||  
				CurrentOrdinal >= System.Convert.ToInt32(DataReader.GetValue(OrdinalField))); 
		}

        /// <summary>
		/// The procedure calcaltes the PrimaryObjectName of the current relation.
		/// </summary>
		/// <param name="ADatabase">A database of primary object.</param>
		/// <param name="ASchema">A schema of primary object.</param>
		/// <param name="AName">A name of primary object.</param>
		protected override void CalcPrimaryObjectName(SQLQualifiedName ADatabase, AstTokenIdentifier ASchema, AstTokenIdentifier AName)
		{
			// DBNull values are skipped, so the matching name part keeps its incoming value.
			if (DataReader != null && PkNameField != -1 && DataReader[PkNameField] != System.DBNull.Value)
			{
				AName.Token = TrimName(DataReader.GetString(PkNameField));
				AName.CaseSensitive = SyntaxProvider.IsIdentifiersCaseSensitive();	
			}
			if (DataReader != null && PkSchemaField != -1 && DataReader[PkSchemaField] != System.DBNull.Value)
			{
				ASchema.Token = TrimName(DataReader.GetString(PkSchemaField));
				ASchema.CaseSensitive = SyntaxProvider.IsIdentifiersCaseSensitive();	
			}
			if (DataReader != null && PkDatabaseField != -1 && DataReader[PkDatabaseField] != System.DBNull.Value)
			{
				AstTokenIdentifier database = new AstTokenIdentifier(
					SyntaxProvider, DataReader.GetString(PkDatabaseField), SyntaxProvider.IsIdentifiersCaseSensitive()	);
				ADatabase.Add(database);
			}
		}
		
		/// <summary>
		/// The procedure calcaltes the ForeignObjectName of the current relation.
		/// </summary>
		/// <param name="ADatabase">A database of foreign object.</param>
		/// <param name="ASchema">A schema of foreign object.</param>
		/// <param name="AName">A name of foreign object.</param>
		protected override void CalcChildObjectName(SQLQualifiedName ADatabase, AstTokenIdentifier ASchema, AstTokenIdentifier AName)
		{
			// DBNull values are skipped, so the matching name part keeps its incoming value.
			if (FkNameField != -1 && DataReader[FkNameField] != System.DBNull.Value)
			{
				AName.Token = TrimName(DataReader.GetString(FkNameField));
				AName.CaseSensitive = true;
			}
			if (FkSchemaField != -1 && DataReader[FkSchemaField] != System.DBNull.Value)
			{
				ASchema.Token = TrimName(DataReader.GetString(FkSchemaField));
				ASchema.CaseSensitive = true;
			}
			if (FkDatabaseField != -1 && DataReader[FkDatabaseField] != System.DBNull.Value)
			{
				AstTokenIdentifier database = new AstTokenIdentifier(
					SyntaxProvider, DataReader.GetString(FkDatabaseField), SyntaxProvider.IsIdentifiersCaseSensitive()	);
				ADatabase.Add(database);
			}
		}

		/// <summary>
		/// The procedure is called in FetchRelations to receive the next row.
		/// </summary>
		/// <returns>True if the next row was received.</returns>
		protected override bool NextRecord()
		{
			// IDataReader.Read moves to the next row. A null reader reports that there are no
			// rows.
			return DataReader != null && DataReader.Read();
		}

        /// <summary>
        /// The procedure is called in FetchRelations after end of row processing.
        /// </summary>
        protected override void Close()
        {
            // The base fetcher calls this after processing rows, and it releases the reader opened
            // in Init.
            if (DataReader != null)
                DataReader.Close();
        }

        /// <summary>
		/// The procedure populates the parent and child fields of the fetching relation.
		/// </summary>
		/// <param name="AParentField">A parent field of a relation.</param>
		/// <param name="AChildField">A child field of a relation.</param>
		protected override void CalcRelationFieldNames(SQLQualifiedName AParentField, SQLQualifiedName AChildField)
		{
			// Unlike the DataTable version, this does not call the base method first.
			if (PkField != -1 && FkField != -1)
			{
				var fieldName = TrimName(DataReader.GetString(PkField));
				AParentField.AddName(fieldName, SyntaxProvider.IsIdentifiersCaseSensitive());
				fieldName = TrimName(DataReader.GetString(FkField));
				AChildField.AddName(fieldName, SyntaxProvider.IsIdentifiersCaseSensitive());
				if (OrdinalField != -1) CurrentOrdinal = System.Convert.ToInt32(DataReader.GetValue(OrdinalField));
			}
		}
		#endregion
	}
}
