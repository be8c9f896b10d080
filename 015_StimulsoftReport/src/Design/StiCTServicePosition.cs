/*
 * Gives fixed integer values to designer commands, grouped into numbered blocks: 0 for
 * DesignComponent, 21–25 for clipboard and selection, 30–35 for arrangement, 51–64 for printing
 * and sizing options, 100–108 for text options and 201 for clearing content.
 */
#region Using derictives
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Design;
using System.Drawing;
using System.CodeDom.Compiler;

using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Controls;
using Stimulsoft.Report;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Chart;
#endregion

namespace Stimulsoft.Report.Design
{
	/// <summary>
	/// Describes the StiCTServicePosition enum.
	/// </summary>
	public enum StiCTServicePosition
	{
		/// <summary>
		/// Values are explicit, so stored or compared integers stay stable even if members are
		/// reordered. This is not a flags enum, so members are not meant to be combined.
		/// </summary>
		DesignComponent = 0,

		/// <summary>
		/// The numbering leaves gaps inside the blocks: 33, 34, 54 and 101 are unused.
		/// </summary>
		ObjectCut = 21,
		ObjectCopy = 22,
		ObjectPaste = 23,
		ObjectDelete = 24,
		ObjectSelectAll = 25,
		
		Order = 30,
		Align = 31,
		Size = 32,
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
		
		TextFormat = 100,
		WordWrap = 102,	
		OnlyText = 103, 
		Shift = 104,
		WYSIWYG = 105,	
		HideZeros = 106,
		MergeDuplicates = 107,
		Editable = 108,

		ClearContent = 201
	}
}
