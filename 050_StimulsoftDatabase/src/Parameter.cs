/*
 * A snapshot of one query parameter taken from its SQLExpressionParameter node: symbol and name as
 * plain text, compare operator, compared field and object, and data type. Values are read once in
 * the constructor and only exposed afterward.
 */
using System.Data;

namespace Stimulsoft.Database
{

	public class Parameter
	{
		private string fSymbol;

		private string fName;

		private DbType fDataType;

		private string fCompareOperator;

		private string fComparedField;

		private string fComparedObject;

        public string Symbol => fSymbol;

        public string Name => fName;

        public string FullName => GetFullName();

        public DbType DataType => fDataType;

        public string CompareOperator => fCompareOperator;

        public string ComparedField => fComparedField;

        public string ComparedObject => fComparedObject;

        public Parameter(SQLExpressionParameter AParam)
		{
			if (AParam.Symbol != null)
			{
				// Symbol and name are rendered with no identifier quotes and with all object
				// prefixes skipped. A missing symbol or name becomes an empty string, so FullName
				// never sees null.
				fSymbol = AParam.Symbol.SimpleSQL(IdentQuotation.None, ObjectPrefixSkippingEnum.SkipAll, null, null);
			}
			else
			{
				fSymbol = "";
			}
			if (AParam.Name != null)
			{
				fName = AParam.Name.SimpleSQL(IdentQuotation.None, ObjectPrefixSkippingEnum.SkipAll, null, null);
			}
			else
			{
				fName = "";
			}
			fCompareOperator = AParam.CompareOperator;
			fComparedField = AParam.ComparedField;
			fComparedObject = AParam.ComparedObject;
			fDataType = AParam.DataType;
		}

		private string GetFullName()
		{
			// Example: symbol ":" and name "Id" give ":Id".
			return fSymbol + fName;
		}
	}
}
