/*
 * Supplies the palette named Frame as a sealed StiRibbonTheme. Each property override builds a new
 * System.Drawing.Color array from hex strings passed through StiColor.Get. The palette has a
 * header row of ten colors, ten columns of five colors each, and a footer row of ten. The class
 * keeps no fields, so every property read rebuilds its array and the properties can be read in any
 * order.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
	/// <summary>
	/// Sealed, so these palette values cannot be overridden again; every member overrides a
	/// StiRibbonTheme property and none reads base-class state.
	/// </summary>
	public sealed class StiFrameRibbonTheme : StiRibbonTheme
	{
		#region Properties.Colors
		public override string Name => "Frame";

		/// <summary>
		/// Ten entries: white, black, a light gray (#BFBFBF), a dark gray (#545454), then six hues.
		/// The getter is expression-bodied, so each read allocates a fresh array, and a caller that
		/// edits one result leaves later reads unaffected.
		/// </summary>
		public override System.Drawing.Color[] HeaderColors => new System.Drawing.Color[]
		{
			Base.Drawing.StiColor.Get("#FFFFFF"),
			Base.Drawing.StiColor.Get("#000000"),
			Base.Drawing.StiColor.Get("#BFBFBF"),
			Base.Drawing.StiColor.Get("#545454"),
			Base.Drawing.StiColor.Get("#40BAD2"),
			Base.Drawing.StiColor.Get("#FAB900"),
			Base.Drawing.StiColor.Get("#90BB23"),
			Base.Drawing.StiColor.Get("#EE7008"),
			Base.Drawing.StiColor.Get("#1AB39F"),
			Base.Drawing.StiColor.Get("#D5393D"),
		};

		/// <summary>
		/// Each column lists five colors ordered from lightest to darkest; this one runs from
		/// #F2F2F2 down to #7F7F7F.
		/// </summary>
		public override System.Drawing.Color[] Column1Colors => new System.Drawing.Color[] 
		{
			Base.Drawing.StiColor.Get("#F2F2F2"),
			Base.Drawing.StiColor.Get("#D8D8D8"),
			Base.Drawing.StiColor.Get("#BFBFBF"),
			Base.Drawing.StiColor.Get("#A5A5A5"),
			Base.Drawing.StiColor.Get("#7F7F7F"),
		};

		/// <summary>
		/// Picks up where Column1Colors ends. It starts at the same #7F7F7F and darkens to #0C0C0C,
		/// so the two columns together span the gray range without a gap.
		/// </summary>
		public override System.Drawing.Color[] Column2Colors => new System.Drawing.Color[] 
		{
			Base.Drawing.StiColor.Get("#7F7F7F"),
			Base.Drawing.StiColor.Get("#595959"),
			Base.Drawing.StiColor.Get("#3F3F3F"),
			Base.Drawing.StiColor.Get("#262626"),
			Base.Drawing.StiColor.Get("#0C0C0C"),
		};

		/// <summary>
		/// The steps are uneven: three close light grays (#F2F2F2, #E5E5E5, #D8D8D8), then a jump
		/// to #8F8F8F and #5F5F5F.
		/// </summary>
		public override System.Drawing.Color[] Column3Colors => new System.Drawing.Color[]
		{
			Base.Drawing.StiColor.Get("#F2F2F2"),
			Base.Drawing.StiColor.Get("#E5E5E5"),
			Base.Drawing.StiColor.Get("#D8D8D8"),
			Base.Drawing.StiColor.Get("#8F8F8F"),
			Base.Drawing.StiColor.Get("#5F5F5F"),
		};

		public override System.Drawing.Color[] Column4Colors => new System.Drawing.Color[]
		{
			Base.Drawing.StiColor.Get("#DCDCDC"),
			Base.Drawing.StiColor.Get("#BABABA"),
			Base.Drawing.StiColor.Get("#989898"),
			Base.Drawing.StiColor.Get("#3F3F3F"),
			Base.Drawing.StiColor.Get("#2A2A2A"),
		};

		/// <summary>
		/// From this column on the entries carry a hue. Each has three pale tints followed by two
		/// deep shades, here #D8F1F6 through #1A606E.
		/// </summary>
		public override System.Drawing.Color[] Column5Colors => new System.Drawing.Color[]
		{
			Base.Drawing.StiColor.Get("#D8F1F6"),
			Base.Drawing.StiColor.Get("#B2E3ED"),
			Base.Drawing.StiColor.Get("#8CD5E3"),
			Base.Drawing.StiColor.Get("#2791A6"),
			Base.Drawing.StiColor.Get("#1A606E"),
		};

		public override System.Drawing.Color[] Column6Colors => new System.Drawing.Color[]
		{
			Base.Drawing.StiColor.Get("#FFF1CB"),
			Base.Drawing.StiColor.Get("#FFE397"),
			Base.Drawing.StiColor.Get("#FFD663"),
			Base.Drawing.StiColor.Get("#BB8A00"),
			Base.Drawing.StiColor.Get("#7D5C00"),
		};

		public override System.Drawing.Color[] Column7Colors => new System.Drawing.Color[]
		{
			Base.Drawing.StiColor.Get("#EAF5CE"),
			Base.Drawing.StiColor.Get("#D6EC9D"),
			Base.Drawing.StiColor.Get("#C2E36D"),
			Base.Drawing.StiColor.Get("#6C8C1A"),
			Base.Drawing.StiColor.Get("#485D11"),
		};

		public override System.Drawing.Color[] Column8Colors => new System.Drawing.Color[]
		{
			Base.Drawing.StiColor.Get("#FDE2CB"),
			Base.Drawing.StiColor.Get("#FBC598"),
			Base.Drawing.StiColor.Get("#F9A865"),
			Base.Drawing.StiColor.Get("#B25405"),
			Base.Drawing.StiColor.Get("#773803"),
		};

		public override System.Drawing.Color[] Column9Colors => new System.Drawing.Color[]
		{
			Base.Drawing.StiColor.Get("#C9F7F1"),
			Base.Drawing.StiColor.Get("#94EFE3"),
			Base.Drawing.StiColor.Get("#5FE7D5"),
			Base.Drawing.StiColor.Get("#138677"),
			Base.Drawing.StiColor.Get("#0C594F"),
		};

		public override System.Drawing.Color[] Column10Colors => new System.Drawing.Color[]
		{
			Base.Drawing.StiColor.Get("#F6D7D8"),
			Base.Drawing.StiColor.Get("#EEAFB1"),
			Base.Drawing.StiColor.Get("#E5888A"),
			Base.Drawing.StiColor.Get("#A72326"),
			Base.Drawing.StiColor.Get("#6F1719"),
		};

		/// <summary>
		/// Ten fixed saturated colors; these ten values also close the other themes in this set.
		/// Three entries here are written as eight-digit strings with a leading FF pair, and how
		/// that form is read depends on StiColor.Get.
		/// </summary>
		public override System.Drawing.Color[] FooterColors => new System.Drawing.Color[]
		{
			Base.Drawing.StiColor.Get("#C00000"),
			Base.Drawing.StiColor.Get("#FFFF0000"),
			Base.Drawing.StiColor.Get("#FFFFC000"),
			Base.Drawing.StiColor.Get("#FFFFFF00"),
			Base.Drawing.StiColor.Get("#92D050"),
			Base.Drawing.StiColor.Get("#00B050"),
			Base.Drawing.StiColor.Get("#00B0F0"),
			Base.Drawing.StiColor.Get("#0070C0"),
			Base.Drawing.StiColor.Get("#002060"),
			Base.Drawing.StiColor.Get("#7030A0"),
		};
		#endregion
	}
}
