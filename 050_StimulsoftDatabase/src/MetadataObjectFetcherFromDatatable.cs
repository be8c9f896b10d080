/*
 * Implements the object-fetching hooks over the rows of an in-memory DataTable. Callers give
 * column names for schema, name, type, system and user, plus the type strings that mark tables,
 * views and procedures. Init turns the column names into indexes and resets the row cursor, and
 * NextRecord advances the cursor one row at a time. The other hooks read the current row: the type
 * column picks the metadata class, the system column or system type strings set the system flag,
 * and the name and schema columns give the identifiers. Datatable and the column names must be set
 * before LoadMetadata runs.
 */
using System;
using System.Data;
using System.Collections;

namespace Stimulsoft.Database
{
	public class MetadataObjectFetcherFromDatatable : BaseMetadataObjectsFetcher
	{
		public MetadataObjectFetcherFromDatatable(BaseSyntaxProvider ASyntaxProvider, BaseMetadataProvider AMetadataProvider): base(ASyntaxProvider, AMetadataProvider)
		{
		}
		private System.Data.DataTable fDatatable;
		public System.Data.DataTable Datatable
		{
			get
			{
				return fDatatable;
			}
			set
			{
				fDatatable = value;
			}
		}
		/// <summary>
		/// Column index of the schema; -1 means the column is unused. The other index properties
		/// follow the same rule.
		/// </summary>
		private int fSchemaField;
		protected int SchemaField
		{
			get
			{
				return fSchemaField;
			}
			set
			{
				fSchemaField = value;
			}
		}
		private int fNameField;
		protected int NameField
		{
			get
			{
				return fNameField;
			}
			set
			{
				fNameField = value;
			}
		}
		private int fTypeField;
		protected int TypeField
		{
			get
			{
				return fTypeField;
			}
			set
			{
				fTypeField = value;
			}
		}
		private int fSystemField;
		protected int SystemField
		{
			get
			{
				return fSystemField;
			}
			set
			{
				fSystemField = value;
			}
		}
		private int fUserField;
		protected int UserField
		{
			get
			{
				return fUserField;
			}
			set
			{
				fUserField = value;
			}
		}
		private string fSchemaFieldName;
		public string SchemaFieldName
		{
			get
			{
				return fSchemaFieldName;
			}
			set
			{
				fSchemaFieldName = value;
			}
		}
		private string fNameFieldName;
		public string NameFieldName
		{
			get
			{
				return fNameFieldName;
			}
			set
			{
				fNameFieldName = value;
			}
		}
		private string fTypeFieldName;
		public string TypeFieldName
		{
			get
			{
				return fTypeFieldName;
			}
			set
			{
				fTypeFieldName = value;
			}
		}
		private string fSystemFieldName;
		public string SystemFieldName
		{
			get
			{
				return fSystemFieldName;
			}
			set
			{
				fSystemFieldName = value;
			}
		}
		private string fUserFieldName;
		public string UserFieldName
		{
			get
			{
				return fUserFieldName;
			}
			set
			{
				fUserFieldName = value;
			}
		}
		/// <summary>
		/// Table, system-table and view types accept several strings each. SystemViewType,
		/// ProcedureType and SystemProcedureType are single strings compared by equality.
		/// </summary>
		private string[] fTableType;
		public string[] TableType
		{
			get
			{
				return fTableType;
			}
			set
			{
				fTableType = value;
			}
		}
		private string[] fSystemTableType;
		public string[] SystemTableType
		{
			get
			{
				return fSystemTableType;
			}
			set
			{
				fSystemTableType = value;
			}
		}
		private string[] fViewType;
		public string[] ViewType
		{
			get
			{
				return fViewType;
			}
			set
			{
				fViewType = value;
			}
		}
		private string fSystemViewType;
		public string SystemViewType
		{
			get
			{
				return fSystemViewType;
			}
			set
			{
				fSystemViewType = value;
			}
		}
		private string fProcedureType;
		public string ProcedureType
		{
			get
			{
				return fProcedureType;
			}
			set
			{
				fProcedureType = value;
			}
		}
		private string fSystemProcedureType;
		public string SystemProcedureType
		{
			get
			{
				return fSystemProcedureType;
			}
			set
			{
				fSystemProcedureType = value;
			}
		}
		/// <summary>
		/// A row is marked system when object.Equals matches this value against the system column,
		/// so the types must agree; for example, a boxed int 1 does not equal a boxed short 1.
		/// </summary>
		private object fSystemFieldValue;
		public object SystemFieldValue
		{
			get
			{
				return fSystemFieldValue;
			}
			set
			{
				fSystemFieldValue = value;
			}
		}
		private object fUserFieldValue;
		public object UserFieldValue
		{
			get
			{
				return fUserFieldValue;
			}
			set
			{
				fUserFieldValue = value;
			}
		}
		/// <summary>
		/// -1 means before the first row; NextRecord increments before any row is read.
		/// </summary>
		private int row = -1;
		protected override void Init()
		{
			// Resetting the cursor lets each LoadMetadata call read the table from the start.
			row = -1;
			// An empty name gives -1, and a name not found in Columns also gives -1 from IndexOf.
			if (SchemaFieldName != "")
				SchemaField = Datatable.Columns.IndexOf(SchemaFieldName);
			else
				SchemaField = -1;
			if (NameFieldName != "")
				NameField = Datatable.Columns.IndexOf(NameFieldName);
			else
				NameField = -1;
			if (TypeFieldName != "")
				TypeField = Datatable.Columns.IndexOf(TypeFieldName);
			else
				TypeField = -1;
			if (SystemFieldName != "")
				SystemField = Datatable.Columns.IndexOf(SystemFieldName);
			else
				SystemField = -1;
			if (UserFieldName != "")
				UserField = Datatable.Columns.IndexOf(UserFieldName);
			else
				UserField = -1;
		}
		protected override System.Type CalcMetadataObjectClass()
		{
			if (TypeField == -1)
			{
				return DefaultObjectClass;
			}
			else
			{
				// The type value is cast to string and matched by exact, case-sensitive Equals.
				// Tables are checked before views and views before procedures, so a string listed
				// as both a table and a view type yields MetadataTable. An unknown string falls
				// back to DefaultObjectClass.
				string Value = (string)fDatatable.Rows[row][TypeField];
				if (
					(TableType != null && ArrayList.Adapter(TableType).Contains(Value)) || 
					(SystemTableType != null && ArrayList.Adapter(SystemTableType).Contains(Value)))
				{
					return typeof(MetadataTable);
				}
				else if (
					(ViewType != null && ArrayList.Adapter(ViewType).Contains(Value)) ||
					(Value == SystemViewType))
				{
					return typeof(MetadataView);
				}
				else if ((Value == ProcedureType) || (Value == SystemProcedureType))
				{
					return typeof(MetadataProcedure);
				}
				else
				{
					return DefaultObjectClass;
				}
			}
		}
		protected override bool CalcSystemFlag()
		{
			// The system column takes priority: when it exists, a type listed in SystemTableType
			// does not make the row system unless the column value also matches.
			if (fSystemField != -1)
			{
				return object.Equals(fDatatable.Rows[row][fSystemField], SystemFieldValue);
			}
			else if (fTypeField != -1)
			{
				string Value = (string)fDatatable.Rows[row][TypeField];
				return
					(SystemTableType != null && ArrayList.Adapter(SystemTableType).Contains(Value)) ||
					(Value == SystemViewType) ||
					(Value == SystemProcedureType);
			}
			else
			{
				return false;
			}
		}
		protected override void CalcObjectName(AstTokenIdentifier ASchema, AstTokenIdentifier AName)
		{
			// With no name column the name stays empty and the base skips the row. The schema is
			// set only when its column exists and holds no DBNull.
			if (NameField != -1)
			{
				AName.Token = TrimName((string)fDatatable.Rows[row][NameField]);
				AName.CaseSensitive = SyntaxProvider.IsIdentifiersCaseSensitive();
				if ((SchemaField != -1) &&
					(fDatatable.Rows[row][SchemaField] != System.DBNull.Value))
				{
					ASchema.Token = TrimName((string)fDatatable.Rows[row][SchemaField]);
					ASchema.CaseSensitive = SyntaxProvider.IsIdentifiersCaseSensitive();
				}
			}
		}
		protected override bool NextRecord()
		{
			// With 3 rows the cursor moves to 0, 1 and 2; at row 2 the test 2 < 2 fails and
			// iteration stops.
			if (row < Datatable.Rows.Count - 1)
			{
				row++;
				return true;
			}
			else
				return false;
		}
	}
}
