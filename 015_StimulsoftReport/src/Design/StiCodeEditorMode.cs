/*
 * Defines bit flags for configuring a code editor, plus named presets built by adding distinct
 * single-bit values. Because no bits overlap, adding them gives the same result as OR-ing them.
 */
#region Using derictives
using System;
using System.Windows.Forms;

using Stimulsoft.Controls;
#endregion

namespace Stimulsoft.Report.Design
{
	/// <summary>
	/// Describes the StiCodeEditorMode enum.
	/// </summary>
	[Flags]
	public enum StiCodeEditorMode
	{
		ShowDictionary			= 1,
		Expression				= 2,
		SQL						= 4,
		ShortLineTerminator		= 8,
		Collapsing				= 16,
		StatusBar				= 32,
		WantTabs				= 64,
		WantReturns				= 128,
		ReportCode				= 256,
		
		/// <summary>
		/// Worked example: WantTabs 64 + WantReturns 128 = 192.
		/// </summary>
		EditorText				= WantTabs + WantReturns, //192
		EditorCode				= ShowDictionary + Collapsing + WantTabs + WantReturns, //209
		EditorReportCode		= Collapsing + StatusBar + WantTabs + WantReturns + ReportCode, //496
		EditorExpression		= ShowDictionary + Expression + ShortLineTerminator + WantTabs + WantReturns, //203
		EditorSQL				= SQL + WantTabs + WantReturns, //196
		/// <summary>
		/// Sums to 1 + 16 + 64 + 128 = 209, the same value as EditorCode, so the two cannot be told
		/// apart at run time.
		/// </summary>
		EditorEvent				= ShowDictionary + Collapsing + WantTabs + WantReturns
	}
}
