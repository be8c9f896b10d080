/*
 * Gives a numeric id to each dictionary tree image, grouped as system variables, formats, data
 * items, actions, expressions and Silverlight designer entries. The first group counts up
 * implicitly from zero, and every later member carries an explicit number. As a result the ids run
 * from 0 to 237 with each value used exactly once and no gaps.
 */
using System.Windows;
using System.IO.IsolatedStorage;
using Stimulsoft.Base;

namespace Stimulsoft.Report
{
	#region enum StiDictionaryImageId
	public enum StiDictionaryImageId
	{
		#region System Variables
		/// <summary>
		/// The 26 members of this group take 0 through 25 implicitly, ending with
		/// SystemVariableTotalPageCountThrough at 25, so Format = 26 follows with no gap and no
		/// overlap. Adding a member anywhere in this group would move
		/// SystemVariableTotalPageCountThrough to 26, the value Format already holds.
		/// </summary>
		SystemVariable = 0,
		SystemVariableColumn,
		SystemVariableGroupLine,
		SystemVariableIsFirstPage,
		SystemVariableIsFirstPageThrough,
		SystemVariableIsLastPage,
		SystemVariableIsLastPageThrough,
		SystemVariableLine,
		SystemVariableLineABC,
		SystemVariableLineRoman,
		SystemVariableLineThrough,
		SystemVariablePageNofM,
		SystemVariablePageNofMThrough,
		SystemVariablePageNumber,
		SystemVariablePageNumberThrough,
		SystemVariableReportAlias,
		SystemVariableReportAuthor,
		SystemVariableReportChanged,
		SystemVariableReportCreated,
		SystemVariableReportDescription,
		SystemVariableReportName,
		SystemVariables,
		SystemVariableTime,
		SystemVariableToday,
		SystemVariableTotalPageCount,
		SystemVariableTotalPageCountThrough,
		#endregion

		#region Format
		/// <summary>
		/// From here on every value is explicit. A member inserted without a number takes the
		/// previous value plus one. For example, one placed after FormatTime (33) would become 34
		/// and share that value with BusinessObject.
		/// </summary>
		Format = 26,
		FormatGeneral = 27,
		FormatCurrency = 28,
		FormatBoolean = 29,
		FormatDate = 30,
		FormatNumber = 31,
		FormatPercentage = 32,
		FormatTime = 33,
		#endregion

		#region Data
		BusinessObject = 34,
		Folder = 35,
		LockedFolder = 36,

		DataColumn = 37,
		DataColumnBinary = 38,
		DataColumnBool = 39,
		DataColumnChar = 40,
		DataColumnDateTime = 41,
		DataColumnDecimal = 42,
		DataColumnFloat = 43,
		DataColumnImage = 44,
		DataColumnInt = 45,
		DataColumnString = 46,

		/// <summary>
		/// Only the locked column group has a New entry. That extra entry pushes
		/// LockedDataColumnString to 57, so CalcColumn starts at 58.
		/// </summary>
		LockedDataColumn = 47,
		LockedDataColumnBinary = 48,
		LockedDataColumnBool = 49,
		LockedDataColumnChar = 50,
		LockedDataColumnDateTime = 51,
		LockedDataColumnDecimal = 52,
		LockedDataColumnFloat = 53,
		LockedDataColumnImage = 54,
		LockedDataColumnInt = 55,
		LockedDataColumnNew = 56,
		LockedDataColumnString = 57,

		CalcColumn = 58,
		CalcColumnBinary = 59,
		CalcColumnBool = 60,
		CalcColumnChar = 61,
		CalcColumnDateTime = 62,
		CalcColumnDecimal = 63,
		CalcColumnFloat = 64,
		CalcColumnImage = 65,
		CalcColumnInt = 66,
		CalcColumnString = 67,

		LockedCalcColumn = 68,
		LockedCalcColumnBinary = 69,
		LockedCalcColumnBool = 70,
		LockedCalcColumnChar = 71,
		LockedCalcColumnDateTime = 72,
		LockedCalcColumnDecimal = 73,
		LockedCalcColumnFloat = 74,
		LockedCalcColumnImage = 75,
		LockedCalcColumnInt = 76,
		LockedCalcColumnString = 77,

		Variable = 78,
		VariableBinary = 79,
		VariableBool = 80,
		VariableChar = 81,
		VariableDateTime = 82,
		VariableDecimal = 83,
		VariableFloat = 84,
		VariableImage = 85,
		VariableInt = 86,
		VariableString = 87,
		/// <summary>
		/// Variables (88) closes the plain variable group, so the locked variable ids begin at 89.
		/// </summary>
		Variables = 88,

		LockedVariable = 89,
		LockedVariableBinary = 90,
		LockedVariableBool = 91,
		LockedVariableChar = 92,
		LockedVariableDateTime = 93,
		LockedVariableDecimal = 94,
		LockedVariableFloat = 95,
		LockedVariableImage = 96,
		LockedVariableInt = 97,
		LockedVariableString = 98,

		/// <summary>
		/// RecentConnection takes 99, between the locked variables and the list ids that begin at
		/// 100.
		/// </summary>
		RecentConnection = 99,

		/// <summary>
		/// The list groups, locked and plain, have no Binary id, and the range groups also leave
		/// out Bool and Image. The locked list ids therefore run 100 to 107 and the locked range
		/// ids 108 to 113, with the plain ones at 114 to 121 and 122 to 127.
		/// </summary>
		LockedVariableListBool = 100,
		LockedVariableListChar = 101,
		LockedVariableListDateTime = 102,
		LockedVariableListDecimal = 103,
		LockedVariableListFloat = 104,
		LockedVariableListImage = 105,
		LockedVariableListInt = 106,
		LockedVariableListString = 107,

		LockedVariableRangeChar = 108,
		LockedVariableRangeDateTime = 109,
		LockedVariableRangeDecimal = 110,
		LockedVariableRangeFloat = 111,
		LockedVariableRangeInt = 112,
		LockedVariableRangeString = 113,

		VariableListBool = 114,
		VariableListChar = 115,
		VariableListDateTime = 116,
		VariableListDecimal = 117,
		VariableListFloat = 118,
		VariableListImage = 119,
		VariableListInt = 120,
		VariableListString = 121,

		VariableRangeChar = 122,
		VariableRangeDateTime = 123,
		VariableRangeDecimal = 124,
		VariableRangeFloat = 125,
		VariableRangeInt = 126,
		VariableRangeString = 127,

		Function = 128,

		/// <summary>
		/// Data source, connection, relation, parameter and schema object ids run from 129 to 146.
		/// The plural collection nodes follow at 147 to 150.
		/// </summary>
		DataSource =129,
		Connection = 130,
		DataStore = 131,
		LockedConnection = 132,
		UndefinedConnection = 133,
		LockedDataSource = 134,
		UndefinedDataSource = 135,
		Relation = 136,
		LockedRelation = 137,
		Parameter = 138,
		LockedParameter = 139,
		HtmlTag = 140,
		ColumnsOrder = 141,
		Namespace = 142,
		Property = 143,
		Query = 144,
		View = 145,
		StoredProcedure = 146,

		DataTables = 147,
		StoredProcedures = 148,
		Views = 149,
		Queries = 150,
		#endregion

		#region Actions
		/// <summary>
		/// Close (151) and the following Expression (152) each stand alone between the data ids and
		/// the designer group.
		/// </summary>
		Close = 151,
		#endregion

		Expression = 152,

		#region Silverlight designer
		/// <summary>
		/// The ids that the Silverlight designer's trees name, numbered after the others.
		/// </summary>
		ArrayConnection = 153,
		/// <summary>
		/// These continue one by one from ArrayConnection at 153 to Up at 237, the largest value in
		/// the enum.
		/// </summary>
		ArrayGlobal = 154,
		ArrayLocal = 155,
		ArrayUser = 156,
		BoolListConnection = 157,
		BoolListGlobal = 158,
		BusinessObjectSource = 159,
		BusinessObjects = 160,
		CharListConnection = 161,
		CharListGlobal = 162,
		CharRangeConnection = 163,
		CharRangeGlobal = 164,
		Class = 165,
		Column = 166,
		DataColumnGray = 167,
		Database = 168,
		DatabaseUnknown = 169,
		DateConnection = 170,
		DateGlobal = 171,
		DateListConnection = 172,
		DateListGlobal = 173,
		DateLocal = 174,
		DateRangeConnection = 175,
		DateRangeGlobal = 176,
		DateUser = 177,
		DbNamespace = 178,
		DecimalConnection = 179,
		DecimalGlobal = 180,
		DecimalListConnection = 181,
		DecimalListGlobal = 182,
		DecimalLocal = 183,
		DecimalRangeConnection = 184,
		DecimalRangeGlobal = 185,
		DecimalUser = 186,
		DictionaryDown16 = 187,
		DictionaryRelationSmall = 188,
		DictionaryRemove16 = 189,
		DictionaryUp16 = 190,
		DocumentNewHS16 = 191,
		Down = 192,
		FloatConnection = 193,
		FloatGlobal = 194,
		FloatListConnection = 195,
		FloatListGlobal = 196,
		FloatLocal = 197,
		FloatRangeConnection = 198,
		FloatRangeGlobal = 199,
		FloatUser = 200,
		ImageConnection = 201,
		ImageGlobal = 202,
		ImageLocal = 203,
		ImageUser = 204,
		IntConnection = 205,
		IntGlobal = 206,
		IntListConnection = 207,
		IntListGlobal = 208,
		IntLocal = 209,
		IntRangeConnection = 210,
		IntRangeGlobal = 211,
		IntUser = 212,
		KeyConnection = 213,
		KeyGlobal = 214,
		KeyLocal = 215,
		KeyUser = 216,
		Line = 217,
		Local = 218,
		Parameters = 219,
		ParametersGray = 220,
		RelationGray = 221,
		Remove90 = 222,
		StiLabelsPageSmall = 223,
		StiLabelsSmall = 224,
		StringConnection = 225,
		StringGlobal = 226,
		StringListConnection = 227,
		StringListGlobal = 228,
		StringLocal = 229,
		StringRangeConnection = 230,
		StringRangeGlobal = 231,
		StringUser = 232,
		UndefinedGlobal = 233,
		UndefinedLocal = 234,
		UndefinedUser = 235,
		Unknown = 236,
		Up = 237
		#endregion
	}
	#endregion
}
