/*
 * Reads foreign-key relations row by row from a DataTable, overriding the hooks of the base
 * relations fetcher. Callers set column names for the primary and foreign database, schema, object
 * and field, plus an ordinal column and a key id column. Init turns each name into a column index,
 * with -1 meaning the column is not used. The other overrides all read the row at fIndex.
 * Consecutive rows belong to one multi-column relation until the ordinal stops increasing or the
 * key id changes.
 */
using Stimulsoft.Base;

namespace Stimulsoft.Database
{
	public class MetadataRelationsFetcherFromDatatable : BaseMetadataRelationsFetcher
    {
        #region Fields
		private System.Data.DataTable fDatatable;
		/// <summary>
		/// Column indices resolved by Init. A value of -1 marks a column that is not configured,
		/// and every reader checks for -1 before indexing a row.
		/// </summary>
		private int fPkDatabaseField = 0;
		private int fPkSchemaField = 0;
		private int fPkNameField = 0;
		private int fFkDatabaseField = 0;
		private int fFkSchemaField = 0;
		private int fFkNameField = 0;
		private int fPkField = 0;
		private int fFkField = 0;
		private int fOrdinalField = 0;
		private int fForeignKeyIdField = 0;

		/// <summary>
		/// Current row index. Starting at -1 makes the first NextRecord move to row 0.
		/// </summary>
		private int fIndex = -1;
		/// <summary>
		/// Starts at int.MaxValue, so until BeginRelation or BeginCalcFields resets it, the ordinal
		/// test in IsEndOfRelation is true for every row.
		/// </summary>
		private int fCurrentOrdinal = int.MaxValue;
		/// <summary>
		/// Key id of the row that started the current relation. It is set in BeginRelation and
		/// compared in IsEndOfRelation.
		/// </summary>
		private int fCurrentForeignKeyId = 0;

		/// <summary>
		/// Column names supplied by the caller. Init compares each one with the empty string, and
		/// an empty name disables that column.
		/// </summary>
		private string fPkDatabaseFieldName = null;
		private string fPkSchemaFieldName = null;
		private string fPkNameFieldName = null;
		private string fFkDatabaseFieldName = null;
		private string fFkSchemaFieldName = null;
		private string fFkNameFieldName = null;
		private string fPkFieldName = null;
		private string fFkFieldName = null;
		private string fOrdinalFieldName = null;
		private string fForeignKeyIdFieldName = null;
		#endregion

		#region Properties
		public int CurrentOrdinal
		{
			get { return fCurrentOrdinal; }
			set { fCurrentOrdinal = value; }
		}

		/// <summary>
		/// Init overwrites every index property, so values assigned here before a fetch do not
		/// survive it.
		/// </summary>
		public int PkDatabaseField
		{
			get { return fPkDatabaseField; }
			set { fPkDatabaseField = value; }
		}

		public int PkSchemaField
		{
			get { return fPkSchemaField; }
			set { fPkSchemaField = value; }
		}

		public int PkNameField
		{
			get { return fPkNameField; }
			set { fPkNameField = value; }
		}

		public int FkDatabaseField
		{
			get { return fFkDatabaseField; }
			set { fFkDatabaseField = value; }
		}

		public int FkSchemaField
		{
			get { return fFkSchemaField; }
			set { fFkSchemaField = value; }
		}

		public int FkNameField
		{
			get { return fFkNameField; }
			set { fFkNameField = value; }
		}

		public int PkField
		{
			get { return fPkField; }
			set { fPkField = value; }
		}

		public int FkField
		{
			get { return fFkField; }
			set { fFkField = value; }
		}

		public int OrdinalField
		{
			get { return fOrdinalField; }
			set { fOrdinalField = value; }
		}

		public int ForeignKeyIdField
		{
			get { return fForeignKeyIdField; }
			set { fForeignKeyIdField = value; }
		}

		public string PkDatabaseFieldName
		{
			get { return fPkDatabaseFieldName; }
			set { fPkDatabaseFieldName = value; }
		}

		public string PkSchemaFieldName
		{
			get { return fPkSchemaFieldName; }
			set { fPkSchemaFieldName = value; }
		}

		public string PkNameFieldName
		{
			get { return fPkNameFieldName; }
			set { fPkNameFieldName = value; }
		}

		public string PkFieldName
		{
			get { return fPkFieldName; }
			set { fPkFieldName = value; }
		}

		public string FkDatabaseFieldName
		{
			get { return fFkDatabaseFieldName; }
			set { fFkDatabaseFieldName = value; }
		}

		public string FkSchemaFieldName
		{
			get { return fFkSchemaFieldName; }
			set { fFkSchemaFieldName = value; }
		}

		public string FkNameFieldName
		{
			get { return fFkNameFieldName; }
			set { fFkNameFieldName = value; }
		}

		public string FkFieldName
		{
			get { return fFkFieldName; }
			set { fFkFieldName = value; }
		}

		public string OrdinalFieldName
		{
			get { return fOrdinalFieldName; }
			set { fOrdinalFieldName = value; }
		}

		public string ForeignKeyIdFieldName
		{
			get { return fForeignKeyIdFieldName; }
			set { fForeignKeyIdFieldName = value; }
		}

        /// <summary>
        /// Must be assigned before Init whenever any column name is non-empty, and before
        /// NextRecord, because both read it directly.
        /// </summary>
        public System.Data.DataTable Datatable
        {
            get { return fDatatable; }
            set { fDatatable = value; }
        }
		#endregion
		
		#region Methods
		/// <summary>
		/// Construct rules.
		/// </summary>
		/// <param name="ASyntaxProvider">A current syntax provider.</param>
		/// <param name="AMetadataProvider"></param>
		public MetadataRelationsFetcherFromDatatable(
			BaseSyntaxProvider ASyntaxProvider, BaseMetadataProvider AMetadataProvider) : 
			base(ASyntaxProvider, AMetadataProvider)
		{
		}

		/// <summary>
		/// The procedure is called before fetch start. The function initializes an indices of fields.
		/// </summary>
		protected override void Init()
		{
			// DataColumnCollection.IndexOf returns -1 for a name the table lacks, so an unknown
			// column name ends up the same as an empty one.
			if (PkDatabaseFieldName != "") 
				PkDatabaseField = Datatable.Columns.IndexOf(PkDatabaseFieldName);
			else
				PkDatabaseField = -1;
			if (PkSchemaFieldName != "") 
				PkSchemaField = Datatable.Columns.IndexOf(PkSchemaFieldName);
			else 
				PkSchemaField = -1;
			if (PkNameFieldName != "") 
				PkNameField = Datatable.Columns.IndexOf(PkNameFieldName);
			else
				PkNameField = -1;
			if (PkFieldName != "") 
				PkField = Datatable.Columns.IndexOf(PkFieldName);
			else 
				PkField = -1;

			if (FkDatabaseFieldName != "") 
				FkDatabaseField = Datatable.Columns.IndexOf(FkDatabaseFieldName);
			else
				FkDatabaseField = -1;
			if (FkSchemaFieldName != "") 
				FkSchemaField = Datatable.Columns.IndexOf(FkSchemaFieldName);
			else 
				FkSchemaField = -1;
			if (FkNameFieldName != "") 
				FkNameField = Datatable.Columns.IndexOf(FkNameFieldName);
			else
				FkNameField = -1;
			if (FkFieldName != "") 
				FkField = Datatable.Columns.IndexOf(FkFieldName);
			else 
				FkField = -1;
			if (OrdinalFieldName != "") 
				OrdinalField = Datatable.Columns.IndexOf(OrdinalFieldName);
			else
				OrdinalField = -1;
			if (ForeignKeyIdFieldName != "") 
				ForeignKeyIdField = Datatable.Columns.IndexOf(ForeignKeyIdFieldName);
			else
				ForeignKeyIdField = -1;
		}

		/// <summary>
		/// The procedure return True when the received record is a last one in
		/// a current relation.
		/// </summary>
		/// <returns>True when the received record is a last one in
		/// a current relation.</returns>
		protected override bool IsEndOfRelation()
		{
			// A row closes the relation in four cases: there is no table, neither an ordinal nor a
			// key id column is configured, the stored ordinal is not below the row's ordinal, or
			// the row's key id differs from the stored one. For example, a stored ordinal of 2
			// against a row ordinal of 1 gives 2 >= 1, true; a stored ordinal of 1 against a row
			// ordinal of 2 gives false.
			return (Datatable == null) || 
				(OrdinalField == -1 && ForeignKeyIdField == -1) || 
				(OrdinalField != -1 &&  
				CurrentOrdinal >= System.Convert.ToInt32(Datatable.Rows[fIndex][OrdinalField])) || 
				(ForeignKeyIdField != -1 &&  
				fCurrentForeignKeyId != System.Convert.ToInt32(Datatable.Rows[fIndex][ForeignKeyIdField]));
		}

		/// <summary>
		/// The procedure calcaltes the PrimaryObjectName of the current relation.
		/// </summary>
		/// <param name="ADatabase">A database of primary object.</param>
		/// <param name="ASchema">A schema of primary object.</param>
		/// <param name="AName">A name of primary object.</param>
		protected override void CalcPrimaryObjectName(
			SQLQualifiedName ADatabase, AstTokenIdentifier ASchema, AstTokenIdentifier AName)
		{
			// Each part is filled only when its column is configured, and case sensitivity follows
			// the syntax provider. The database part is appended to ADatabase instead of replacing
			// it. A DBNull cell becomes an empty string through Convert.ToString before TrimName.
			if (PkNameField != -1)
			{
				AName.Token = TrimName(System.Convert.ToString(Datatable.Rows[fIndex][PkNameField]));
				AName.CaseSensitive = SyntaxProvider.IsIdentifiersCaseSensitive();	
			}
			if (PkSchemaField != -1)
			{
				ASchema.Token = TrimName(System.Convert.ToString(Datatable.Rows[fIndex][PkSchemaField]));
				ASchema.CaseSensitive = SyntaxProvider.IsIdentifiersCaseSensitive();	
			}
			if (PkDatabaseField != -1)
			{
				AstTokenIdentifier database = new AstTokenIdentifier(
					SyntaxProvider, 
					TrimName(System.Convert.ToString(Datatable.Rows[fIndex][PkDatabaseField])), 
					SyntaxProvider.IsIdentifiersCaseSensitive()
				);
				ADatabase.Add(database);
			}
		}

		/// <summary>
		/// The procedure calcaltes the ChildObjectName of the current relation.
		/// </summary>
		/// <param name="ADatabase">A database of child object.</param>
		/// <param name="ASchema">A schema of child object.</param>
		/// <param name="AName">A name of child object.</param>
		protected override void CalcChildObjectName(
			SQLQualifiedName ADatabase, AstTokenIdentifier ASchema, AstTokenIdentifier AName)
		{
			// Unlike on the primary side, the child name and schema are marked case sensitive
			// unconditionally. The database part still follows the syntax provider.
			if (FkNameField != -1)
			{
				AName.Token = TrimName(System.Convert.ToString(Datatable.Rows[fIndex][FkNameField]));
				AName.CaseSensitive = true;
			}
			if (FkSchemaField != -1)
			{
				ASchema.Token = TrimName(System.Convert.ToString(Datatable.Rows[fIndex][FkSchemaField]));
				ASchema.CaseSensitive = true;
			}
			if (FkDatabaseField != -1)
			{
				AstTokenIdentifier database = new AstTokenIdentifier(
					SyntaxProvider, 
					TrimName(System.Convert.ToString(Datatable.Rows[fIndex][FkDatabaseField])), 
					SyntaxProvider.IsIdentifiersCaseSensitive()
				);
				ADatabase.Add(database);
			}
		}

		/// <summary>
		/// The procedure is called in FetchRelations to receive the next row.
		/// </summary>
		/// <returns>True if the next row was received.</returns>
		protected override bool NextRecord()
		{
			// Advances only while a later row exists. With 3 rows, fIndex goes from -1 to 0, 1 and
			// 2, and the fourth call returns false with fIndex left at 2.
			if (fIndex < Datatable.Rows.Count - 1)
			{
				fIndex ++;
				return true;
			}
			return false;
		}

		/// <summary>
		/// The procedure populates the parent and child fields of the fetching relation.
		/// </summary>
		/// <param name="AParentField">A parent field of a relation.</param>
		/// <param name="AChildField">A child field of a relation.</param>
		protected override void CalcRelationFieldNames(SQLQualifiedName AParentField, SQLQualifiedName AChildField)
		{
			// The base logic runs first. The field name pair is then added only when both the
			// primary and the foreign field columns are configured, one name to each side.
			base.CalcRelationFieldNames(AParentField, AChildField);
			if (PkField != -1 && FkField != -1)
			{
				var fieldName = TrimName(System.Convert.ToString(Datatable.Rows[fIndex][PkField]));
				AParentField.AddName(fieldName, SyntaxProvider.IsIdentifiersCaseSensitive());
				fieldName = TrimName(System.Convert.ToString(Datatable.Rows[fIndex][FkField]));
				AChildField.AddName(fieldName, SyntaxProvider.IsIdentifiersCaseSensitive());
				// Stores this row's ordinal so IsEndOfRelation can compare the following row's
				// ordinal against it.
				if (OrdinalField != -1) CurrentOrdinal = System.Convert.ToInt32(Datatable.Rows[fIndex][OrdinalField]);
			}
		}

		/// <summary>
		/// The procedure is called before processing or editing of a relation.
		/// </summary>
		protected override void BeginCalcFields()
		{
			base.BeginCalcFields();
			// With int.MinValue stored, CurrentOrdinal >= ordinal is false for every ordinal above
			// int.MinValue, so the ordinal test cannot end the relation before a field has been
			// stored.
			CurrentOrdinal = int.MinValue;
		}

		protected override void BeginRelation(MetadataObject AMetadataObject, MetadataRelation ARelation)
		{
			base.BeginRelation(AMetadataObject, ARelation);
			// The ordinal is reset as in BeginCalcFields.
			fCurrentOrdinal = int.MinValue;
			if (fForeignKeyIdField != -1 && Datatable != null)
			{
				// Captures the key id of the current row, so later rows with a different id end
				// the relation. fIndex must already point to a valid row, meaning NextRecord has
				// run.
				fCurrentForeignKeyId = System.Convert.ToInt32(Datatable.Rows[fIndex][fForeignKeyIdField]);
			}
		}
		#endregion
	}
}
