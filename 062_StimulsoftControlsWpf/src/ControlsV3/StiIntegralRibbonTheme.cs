/*
 * Supplies the palette named Integral as a sealed StiRibbonTheme. Each override turns a list of
 * hex strings into a newly allocated System.Drawing.Color array via StiColor.Get, so nothing is
 * cached between reads. The header row has ten colors, the ten columns hold five colors each, and
 * the footer holds ten. Its accent hues are blues, teals and greens.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// Sealed and stateless: every member is a property override that builds its array on demand.
    /// </summary>
    public sealed class StiIntegralRibbonTheme : StiRibbonTheme
    {
		#region Properties.Colors
		/// <summary>
		/// Name returned for this palette; no other member depends on it.
		/// </summary>
		public override string Name => "Integral";

		/// <summary>
		/// Ten entries: white, black, a pale blue-gray (#DFE3E5), a dark slate blue (#335B74), then
		/// six blue, teal and green accents.
		/// </summary>
		public override System.Drawing.Color[] HeaderColors => new System.Drawing.Color[] 
		{
			Base.Drawing.StiColor.Get("#FFFFFF"),
			Base.Drawing.StiColor.Get("#000000"),
			Base.Drawing.StiColor.Get("#DFE3E5"),
			Base.Drawing.StiColor.Get("#335B74"),
			Base.Drawing.StiColor.Get("#1CADE4"),
			Base.Drawing.StiColor.Get("#2683C6"),
			Base.Drawing.StiColor.Get("#27CED7"),
			Base.Drawing.StiColor.Get("#42BA97"),
			Base.Drawing.StiColor.Get("#3E8853"),
			Base.Drawing.StiColor.Get("#62A39F"),
		};

		/// <summary>
		/// Neutral column written in lowercase hex except the first entry. That entry is #E2E4E7,
		/// not the #F2F2F2 the other themes start with. The order is still lightest to darkest.
		/// </summary>
		public override System.Drawing.Color[] Column1Colors => new System.Drawing.Color[] 
		{
			Base.Drawing.StiColor.Get("#E2E4E7"),
			Base.Drawing.StiColor.Get("#d8d8d8"),
			Base.Drawing.StiColor.Get("#bfbfbf"),
			Base.Drawing.StiColor.Get("#a5a5a5"),
			Base.Drawing.StiColor.Get("#7f7f7f"),
		};

		/// <summary>
		/// Same five gray values as Column2Colors in the other themes, written in lowercase,
		/// starting at Column1Colors' last value #7f7f7f.
		/// </summary>
		public override System.Drawing.Color[] Column2Colors => new System.Drawing.Color[] 
		{
			Base.Drawing.StiColor.Get("#7f7f7f"),
			Base.Drawing.StiColor.Get("#595959"),
			Base.Drawing.StiColor.Get("#3f3f3f"),
			Base.Drawing.StiColor.Get("#262626"),
			Base.Drawing.StiColor.Get("#0c0c0c"),
		};

		/// <summary>
		/// Cool gray column: three tints, then the dark pair #323A3E and #141718.
		/// </summary>
		public override System.Drawing.Color[] Column3Colors => new System.Drawing.Color[]
		{
			Base.Drawing.StiColor.Get("#C6CDD0"),
			Base.Drawing.StiColor.Get("#A0ACB2"),
			Base.Drawing.StiColor.Get("#65747C"),
			Base.Drawing.StiColor.Get("#323A3E"),
			Base.Drawing.StiColor.Get("#141718"),
		};

		/// <summary>
		/// Slate blue family, three pale tints then two deep shades ending at #192D3A.
		/// </summary>
		public override System.Drawing.Color[] Column4Colors => new System.Drawing.Color[]
		{
			Base.Drawing.StiColor.Get("#CFDFEA"),
			Base.Drawing.StiColor.Get("#9FC0D5"),
			Base.Drawing.StiColor.Get("#70A1C0"),
			Base.Drawing.StiColor.Get("#264457"),
			Base.Drawing.StiColor.Get("#192D3A"),
		};

		/// <summary>
		/// Bright cyan-blue family, ordered light to dark like every column here.
		/// </summary>
		public override System.Drawing.Color[] Column5Colors => new System.Drawing.Color[]
		{
			Base.Drawing.StiColor.Get("#D1EEF9"),
			Base.Drawing.StiColor.Get("#A4DEF4"),
			Base.Drawing.StiColor.Get("#76CDEE"),
			Base.Drawing.StiColor.Get("#1482AB"),
			Base.Drawing.StiColor.Get("#0D5672"),
		};

		public override System.Drawing.Color[] Column6Colors => new System.Drawing.Color[]
		{
			Base.Drawing.StiColor.Get("#D1E6F6"),
			Base.Drawing.StiColor.Get("#A3CEED"),
			Base.Drawing.StiColor.Get("#75B5E4"),
			Base.Drawing.StiColor.Get("#1C6294"),
			Base.Drawing.StiColor.Get("#124163"),
		};

		public override System.Drawing.Color[] Column7Colors => new System.Drawing.Color[]
		{
			Base.Drawing.StiColor.Get("#D3F5F7"),
			Base.Drawing.StiColor.Get("#A8EBEF"),
			Base.Drawing.StiColor.Get("#7CE1E7"),
			Base.Drawing.StiColor.Get("#1D9AA1"),
			Base.Drawing.StiColor.Get("#13676B"),
		};

		/// <summary>
		/// Sea-green family; the drop from the third entry (#8CD6C0) to the fourth (#318B71) marks
		/// the switch from tints to shades.
		/// </summary>
		public override System.Drawing.Color[] Column8Colors => new System.Drawing.Color[]
		{
			Base.Drawing.StiColor.Get("#D8F1EA"),
			Base.Drawing.StiColor.Get("#B2E3D5"),
			Base.Drawing.StiColor.Get("#8CD6C0"),
			Base.Drawing.StiColor.Get("#318B71"),
			Base.Drawing.StiColor.Get("#215D4B"),
		};

		public override System.Drawing.Color[] Column9Colors => new System.Drawing.Color[]
		{
			Base.Drawing.StiColor.Get("#D4EBDA"),
			Base.Drawing.StiColor.Get("#A9D7B6"),
			Base.Drawing.StiColor.Get("#7EC492"),
			Base.Drawing.StiColor.Get("#2E663E"),
			Base.Drawing.StiColor.Get("#1E4429"),
		};

		/// <summary>
		/// Muted teal family closing the ten columns, ending at #305250.
		/// </summary>
		public override System.Drawing.Color[] Column10Colors => new System.Drawing.Color[]
		{
			Base.Drawing.StiColor.Get("#DFECEB"),
			Base.Drawing.StiColor.Get("#C0DAD8"),
			Base.Drawing.StiColor.Get("#A0C7C5"),
			Base.Drawing.StiColor.Get("#487B78"),
			Base.Drawing.StiColor.Get("#305250"),
		};

		/// <summary>
		/// Ten saturated footer colors written as six-digit strings; the values match the footer of
		/// each theme in this set.
		/// </summary>
		public override System.Drawing.Color[] FooterColors => new System.Drawing.Color[]
		{
			Base.Drawing.StiColor.Get("#C00000"),
			Base.Drawing.StiColor.Get("#FF0000"),
			Base.Drawing.StiColor.Get("#FFC000"),
			Base.Drawing.StiColor.Get("#FFFF00"),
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
