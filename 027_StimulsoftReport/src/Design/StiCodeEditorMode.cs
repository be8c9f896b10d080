using System;

namespace Stimulsoft.Report.Design
{
	/// <summary>
	/// This is a Flags enum. The Editor* members are preset combinations of the single bits above
	/// them. Example: EditorDashboardExpression = 1 | 512 | 4096 = 4609.
	/// </summary>
	[Flags]
	public enum StiCodeEditorMode
	{
		Nothing = 0,
		ShowDictionary = 1,
		Expression = 2,
		SQL = 4,
		Code = 256,
		DataExpression = 512,
		OkButtonOnly = 1024,
		ExpressionTitle = 4096,
		UnpackExpressionWithoutBraces = 16384,
		/// <summary>
		/// The resource text editor unpacks the text's expressions without adding braces around them.
		/// </summary>
		UseBracesForUnpackExpression = 32768,
		/// <summary>
		/// The text is shown only: the editor's form offers one button, which closes it without a change.
		/// </summary>
		OnlyViewMode = 65536,
		/// <summary>
		/// EditorText equals Nothing (0), so HasFlag(EditorText) is always true and cannot detect
		/// this mode.
		/// </summary>
		EditorText = 0,
		EditorDashboardExpression = ShowDictionary | DataExpression | ExpressionTitle,
		EditorDashboardTextExpression = ShowDictionary | Expression | DataExpression | ExpressionTitle,
		/// <summary>
		/// The dashboard editors' name of EditorDashboardExpression.
		/// </summary>
		DesignExpression = EditorDashboardExpression,
		EditorExpression = ShowDictionary | ExpressionTitle,
		EditorTextExpression = ShowDictionary | Expression | ExpressionTitle,
		/// <summary>
		/// Sets Expression without ShowDictionary, so no dictionary is shown.
		/// </summary>
		EditorExpressionWithoutDictionary = Expression,
		/// <summary>
		/// EditorEvent is just ShowDictionary (1), so a value of 1 reads back as either name.
		/// </summary>
		EditorEvent = ShowDictionary,
		EditorCode = Code,
		EditorSQL = SQL
	}
}
