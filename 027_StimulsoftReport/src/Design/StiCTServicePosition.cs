/*
 * Numeric positions for designer services, grouped in ranges: clipboard commands at 21 to 25,
 * layout tools at 30 to 35, print and sizing options at 51 to 64, table commands at 90 to 99, and
 * text options at 100 to 109. Values need not be unique or in order, so any code that sorts by
 * them uses the number, not the declaration order.
 */
namespace Stimulsoft.Report.Design
{
	public enum StiCTServicePosition
	{
		DesignComponent = 0,

		ObjectCut = 21,

		ObjectCopy = 22,

		ObjectPaste = 23,

		ObjectDelete = 24,

		ObjectSelectAll = 25,

		Align = 30,

		Order = 31,

		Size = 32,

		Tools = 33,

		Clone = 35,

		PrintIfDetailEmpty = 51,

		PrintIfEmpty = 52,

		PrintOnAllPages = 53,

		StartNewPage = 55,

		KeepHeaderTogether = 56,

		KeepGroupTogether = 57,

		KeepFooterTogether = 58,

		KeepChildTogether = 59,

		CanGrow = 60,

		CanShrink = 61,

		CanBreak = 62,

		GrowToHeight = 63,

		AutoWidth = 64,

		/// <summary>
		/// Declared among the low values but equal to 200, so by value it comes after the text
		/// options and just before ClearContent at 201.
		/// </summary>
		Title = 200,

		Table = 90,

		/// <summary>
		/// Shares 90 with Table, so the two compare equal, and Enum.GetName or ToString for 90 may
		/// give either name.
		/// </summary>
		TableStyles = 90,

		JoinCell = 91,

		InsertColumnToLeft = 92,

		InsertColumnToRight = 93,

		DeleteColumn = 94,

		SelectColumns = 95,

		InsertRowAbove = 96,

		InsertRowBelow = 97,

		DeleteRow = 98,

		SelectRows = 99,

		TextFormat = 100,

		Interaction = 101,

		Properties = 102,

		WordWrap = 103,

		OnlyText = 104,

		Shift = 105,

		WYSIWYG = 106,

		HideZeros = 107,

		MergeDuplicates = 108,

		Editable = 109,

		ClearContent = 201
	}
}
