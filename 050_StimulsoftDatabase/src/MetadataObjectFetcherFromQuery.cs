/*
 * Runs a metadata query through the provider and reads the results from a forward-only
 * IDataReader, reusing the DataTable fetcher's configuration. Init expands the filter macros in
 * Query into prefilter conditions from MetadataFilter, executes the SQL and resolves column
 * ordinals from the reader. NextRecord advances the reader and Close closes it. The remaining
 * hooks mirror the DataTable versions but read the reader's current row. Init throws a localized
 * exception when the provider cannot execute SQL.
 */
using System;
using System.Collections;

namespace Stimulsoft.Database
{
	public class MetadataObjectFetcherFromQuery : MetadataObjectFetcherFromDatatable
	{
		public MetadataObjectFetcherFromQuery(BaseSyntaxProvider ASyntaxProvider, BaseMetadataProvider AMetadataProvider): base(ASyntaxProvider, AMetadataProvider)
		{
		}
		private string fQuery;
		private System.Data.IDataReader fDataReader;
		public System.Data.IDataReader DataReader
		{
			get
			{
				return fDataReader;
			}
		}
		public string Query
		{
			get
			{
				return fQuery;
			}
			set
			{
				fQuery = value;
			}
		}
		protected override void Init()
		{
			string SQL;
			string PrefilterCondition;
			if (MetadataProvider.IsCanExecSQL)
			{
				SQL = Query;
				// The macro becomes a condition on the schema and name columns, with % and _
				// passed as wildcards. When the filter yields no condition, Helpers.strSQLTrue is
				// substituted instead. MetadataFilter has already been set by LoadMetadata when
				// Init runs.
				if (SQL.IndexOf(Stimulsoft.Database.Helpers.strTableFilterMacro) != -1)
				{
					PrefilterCondition = MetadataFilter.CreatePrefilterCondition(SchemaFieldName, NameFieldName, MetadataFilterApplyFor.Tables, '%'.ToString(), '_'.ToString());
					if (PrefilterCondition != "")
						SQL = SQL.Replace(Stimulsoft.Database.Helpers.strTableFilterMacro, PrefilterCondition);
					else
						SQL = SQL.Replace(Stimulsoft.Database.Helpers.strTableFilterMacro, Stimulsoft.Database.Helpers.strSQLTrue);
				}
				if (SQL.IndexOf(Stimulsoft.Database.Helpers.strViewFilterMacro) != -1)
				{
					PrefilterCondition = MetadataFilter.CreatePrefilterCondition(SchemaFieldName, NameFieldName, MetadataFilterApplyFor.Views, '%'.ToString(), '_'.ToString());
					if (PrefilterCondition != "")
					{
						SQL = SQL.Replace(Stimulsoft.Database.Helpers.strViewFilterMacro, PrefilterCondition);
					}
					SQL = SQL.Replace(Stimulsoft.Database.Helpers.strViewFilterMacro, Stimulsoft.Database.Helpers.strSQLTrue);
				}
				else
					if (SQL.IndexOf(Stimulsoft.Database.Helpers.strProcedureFilterMacro) != -1)
				{
					PrefilterCondition = MetadataFilter.CreatePrefilterCondition(SchemaFieldName, NameFieldName, MetadataFilterApplyFor.Procedures, '%'.ToString(), '_'.ToString());
					if (PrefilterCondition != "")
						SQL = SQL.Replace(Stimulsoft.Database.Helpers.strProcedureFilterMacro, PrefilterCondition);
					else
						SQL = SQL.Replace(Stimulsoft.Database.Helpers.strProcedureFilterMacro, Stimulsoft.Database.Helpers.strSQLTrue);
				}
				// Ordinals are resolved from the live reader. Under the IDataReader contract,
				// GetOrdinal throws when a named column is missing from the result.
				fDataReader = MetadataProvider.ExecSQL(SQL, false);
				if (DataReader != null && SchemaFieldName != null && SchemaFieldName != "")
					SchemaField = DataReader.GetOrdinal(SchemaFieldName);
				else
					SchemaField = -1;
				if (DataReader != null && NameFieldName != null && NameFieldName != "")
					NameField = DataReader.GetOrdinal(NameFieldName);
				else
					NameField = -1;
				if (DataReader != null && TypeFieldName != null && TypeFieldName != "")
					TypeField = DataReader.GetOrdinal(TypeFieldName);
				else
					TypeField = -1;
				if (DataReader != null && SystemFieldName != null && SystemFieldName != "")
					SystemField = DataReader.GetOrdinal(SystemFieldName);
				else
					SystemField = -1;
			}
			else
				throw new System.Exception(Stimulsoft.Base.Localization.StiLocalization.Get("QueryBuilder", "MetadataProviderCantExecSQL"));
		}
		protected override System.Type CalcMetadataObjectClass()
		{
			if (TypeField == -1)
			{
				return DefaultObjectClass;
			}
			else
			{
				// The type is read with GetString and classified with the same precedence as the
				// DataTable version: table, then view, then procedure, then the default class.
				string Value = DataReader.GetString(TypeField);
				if ((TableType != null && ArrayList.Adapter(TableType).Contains(Value)) ||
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
			if (SystemField != -1)
			{
				// The value from GetValue is compared by object.Equals, so SystemFieldValue must
				// have the same runtime type as the column.
				return object.Equals(DataReader.GetValue(SystemField), SystemFieldValue);
			}
			else if (TypeField != -1)
			{
				string Value = DataReader.GetString(TypeField);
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
			if (NameField != -1)
			{
				AName.Token = TrimName(DataReader.GetString(NameField));
				AName.CaseSensitive = SyntaxProvider.IsIdentifiersCaseSensitive();
				// Unlike the DataTable version, an empty-string schema is also ignored here,
				// leaving the schema token empty.
				if (SchemaField != -1 &&
					!DataReader.IsDBNull(SchemaField) &&
					DataReader.GetString(SchemaField) != "")
				{
					ASchema.Token = TrimName(DataReader.GetString(SchemaField));
					ASchema.CaseSensitive = SyntaxProvider.IsIdentifiersCaseSensitive();
				}
			}
		}
		protected override bool NextRecord()
		{
			// A null reader yields no records, so LoadMetadata adds nothing.
			return (DataReader != null) && (DataReader.Read());
		}
		/// <summary>
		/// The base calls this in finally after the loop; the reader is closed but its reference is
		/// kept.
		/// </summary>
		protected override void Close()
		{
			if (DataReader != null)
			{
				DataReader.Close();
			}
		}
	}
}
