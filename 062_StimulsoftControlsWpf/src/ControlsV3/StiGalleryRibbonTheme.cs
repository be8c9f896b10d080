/*
 * Supplies the palette named Gallery as a sealed StiRibbonTheme. All its color properties are
 * expression-bodied getters that convert hex strings through StiColor.Get into a freshly allocated
 * System.Drawing.Color array on each read. The values form a ten-entry header row, ten columns of
 * five shades each and a ten-entry footer. StiGallery2RibbonTheme repeats these values under
 * another name.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
	/// <summary>
	/// Holds no state, so an instance can be shared; each override simply builds and returns its
	/// array.
	/// </summary>
	public sealed class StiGalleryRibbonTheme : StiRibbonTheme
	{
		#region Properties.Colors
		/// <summary>
		/// Display name; the Gallery 2 theme uses the same palette, so this string is the only
		/// thing separating the two.
		/// </summary>
		public override string Name => "Gallery";

		/// <summary>
		/// White, black, a light and a dark gray, then six accent hues. The array has ten slots,
		/// matching the ten column properties below.
		/// </summary>
		public override System.Drawing.Color[] HeaderColors => new System.Drawing.Color[]
		{
			Base.Drawing.StiColor.Get("#FFFFFF"),
			Base.Drawing.StiColor.Get("#000000"),
			Base.Drawing.StiColor.Get("#DFDBD5"),
			Base.Drawing.StiColor.Get("#454545"),
			Base.Drawing.StiColor.Get("#B71E42"),
			Base.Drawing.StiColor.Get("#DE478E"),
			Base.Drawing.StiColor.Get("#BC72F0"),
			Base.Drawing.StiColor.Get("#795FAF"),
			Base.Drawing.StiColor.Get("#586EA6"),
			Base.Drawing.StiColor.Get("#6892A0"),
		};

		/// <summary>
		/// Light neutral column from #F2F2F2 to #7F7F7F. The values are identical to Column1Colors
		/// in the Frame and Gallery 2 themes.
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
		/// Dark neutral column. Its first value repeats the last of Column1Colors, so the two
		/// columns join into one ramp.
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
		/// Warm gray-brown column: three light tints, then #3D372F and #181612 as the dark end.
		/// </summary>
		public override System.Drawing.Color[] Column3Colors => new System.Drawing.Color[]
		{
			Base.Drawing.StiColor.Get("#CCC5BC"),
			Base.Drawing.StiColor.Get("#AFA597"),
			Base.Drawing.StiColor.Get("#7B6F5E"),
			Base.Drawing.StiColor.Get("#3D372F"),
			Base.Drawing.StiColor.Get("#181612"),
		};

		public override System.Drawing.Color[] Column4Colors => new System.Drawing.Color[]
		{
			Base.Drawing.StiColor.Get("#D9D9D9"),
			Base.Drawing.StiColor.Get("#B4B4B4"),
			Base.Drawing.StiColor.Get("#8F8F8F"),
			Base.Drawing.StiColor.Get("#333333"),
			Base.Drawing.StiColor.Get("#222222"),
		};

		/// <summary>
		/// Red family, lightest first, from #F6CBD6 to #5B0E21; later columns follow the same
		/// light-to-dark order.
		/// </summary>
		public override System.Drawing.Color[] Column5Colors => new System.Drawing.Color[]
		{
			Base.Drawing.StiColor.Get("#F6CBD6"),
			Base.Drawing.StiColor.Get("#EE98AD"),
			Base.Drawing.StiColor.Get("#E56584"),
			Base.Drawing.StiColor.Get("#891631"),
			Base.Drawing.StiColor.Get("#5B0E21"),
		};

		public override System.Drawing.Color[] Column6Colors => new System.Drawing.Color[]
		{
			Base.Drawing.StiColor.Get("#F8DAE8"),
			Base.Drawing.StiColor.Get("#F1B5D1"),
			Base.Drawing.StiColor.Get("#EB90BB"),
			Base.Drawing.StiColor.Get("#BA2169"),
			Base.Drawing.StiColor.Get("#7C1646"),
		};

		/// <summary>
		/// Purple family whose middle step (#D6AAF5) is still a pale tint before the drop to
		/// #9522E7.
		/// </summary>
		public override System.Drawing.Color[] Column7Colors => new System.Drawing.Color[]
		{
			Base.Drawing.StiColor.Get("#F1E2FC"),
			Base.Drawing.StiColor.Get("#E4C6F9"),
			Base.Drawing.StiColor.Get("#D6AAF5"),
			Base.Drawing.StiColor.Get("#9522E7"),
			Base.Drawing.StiColor.Get("#64119F"),
		};

		public override System.Drawing.Color[] Column8Colors => new System.Drawing.Color[]
		{
			Base.Drawing.StiColor.Get("#E4DFEF"),
			Base.Drawing.StiColor.Get("#C9BFDF"),
			Base.Drawing.StiColor.Get("#AE9FCF"),
			Base.Drawing.StiColor.Get("#594387"),
			Base.Drawing.StiColor.Get("#3B2C5A"),
		};

		public override System.Drawing.Color[] Column9Colors => new System.Drawing.Color[]
		{
			Base.Drawing.StiColor.Get("#DDE1ED"),
			Base.Drawing.StiColor.Get("#BCC4DB"),
			Base.Drawing.StiColor.Get("#9AA7C9"),
			Base.Drawing.StiColor.Get("#42527C"),
			Base.Drawing.StiColor.Get("#2C3753"),
		};

		/// <summary>
		/// Blue-gray family, the last of the ten columns, ending at #324951.
		/// </summary>
		public override System.Drawing.Color[] Column10Colors => new System.Drawing.Color[]
		{
			Base.Drawing.StiColor.Get("#E0E9EC"),
			Base.Drawing.StiColor.Get("#C2D3D9"),
			Base.Drawing.StiColor.Get("#A4BDC5"),
			Base.Drawing.StiColor.Get("#4C6E79"),
			Base.Drawing.StiColor.Get("#324951"),
		};

		/// <summary>
		/// Ten plain six-digit saturated colors, the footer row also used by the Frame, Gallery 2
		/// and Integral themes.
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
