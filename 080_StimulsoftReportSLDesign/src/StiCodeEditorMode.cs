/*
 * Bit flags that switch individual code editor features on. The named composites bundle, by
 * bitwise OR, the flags each editor kind needs.
 */
#region Using
using System;
#endregion

namespace Stimulsoft.Report.SLDesign
{
	[Flags]
	public enum StiCodeEditorMode
	{
		ShowDictionary =	1,
		Expression =		2,
		SQL =				4,
		ShortLineTerminator = 8,
		Collapsing =		0x10,
		StatusBar =			0x20,
		WantTabs =			0x40,
		WantReturns =		0x80,
		ReportCode =		0x100,
		EditorText =		WantTabs | WantReturns,
		/// <summary>
		/// EditorCode and EditorEvent both equal 0x1|0x10|0x40|0x80 = 0xD1, so they cannot be told
		/// apart at run time.
		/// </summary>
		EditorCode =		ShowDictionary | Collapsing | WantTabs | WantReturns,
		EditorReportCode =	Collapsing | StatusBar | WantTabs | WantReturns | ReportCode,
		EditorExpression =	ShowDictionary | Expression | ShortLineTerminator | WantTabs | WantReturns,
		EditorSQL =			SQL | WantTabs | WantReturns,
		EditorEvent =		ShowDictionary | Collapsing | WantTabs | WantReturns,
	}
}
