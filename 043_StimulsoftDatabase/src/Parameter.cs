/*
 * Snapshot of one SQLExpressionParameter node: its symbol and name rendered as plain SQL text,
 * plus the data type and comparison details read from the node at construction.
 */
using System.Data;

namespace Stimulsoft.Database
{
	public class Parameter
	{
		#region Private fields
		private string fSymbol;
		private string fName;
		private DbType fDataType;
		private string fCompareOperator;
		private string fComparedField;
		private string fComparedObject;
		#endregion

		#region Public properties
		public string Symbol
		{
			get { return fSymbol; }
		}

		public string Name
		{
			get { return fName; }
		}

		public string FullName
		{
			get { return GetFullName(); }
		}

		public DbType DataType
		{
			get { return fDataType; }
		}

		public string CompareOperator
		{
			get { return fCompareOperator; }
		}

		public string ComparedField
		{
			get { return fComparedField; }
		}

		public string ComparedObject
		{
			get { return fComparedObject; }
		}
		#endregion

		#region Constructor

		public Parameter(SQLExpressionParameter AParam)
		{
			// Symbol and Name are rendered with no identifier quotes and with every object prefix
			// skipped; a missing part becomes an empty string.
			if (AParam.Symbol != null)
				fSymbol = AParam.Symbol.SimpleSQL(IdentQuotation.None, ObjectPrefixSkippingEnum.SkipAll, null, null);
			else
				fSymbol = "";
			
			if (AParam.Name != null)
				fName = AParam.Name.SimpleSQL(IdentQuotation.None, ObjectPrefixSkippingEnum.SkipAll, null, null);
			else
				fName = "";

			fCompareOperator = AParam.CompareOperator;
			fComparedField = AParam.ComparedField;
			fComparedObject = AParam.ComparedObject;
			fDataType = AParam.DataType;			
		}
		#endregion

		#region Methods

		private string GetFullName()
		{
			return fSymbol + fName;
		}

		#endregion
	}
}
