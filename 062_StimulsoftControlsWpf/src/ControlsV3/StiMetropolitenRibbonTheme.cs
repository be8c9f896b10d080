/*
 * Supplies one named colour palette by overriding StiRibbonTheme: a name, a ten-entry header row,
 * ten five-entry columns and a ten-entry footer row, with each entry parsed from a hex string by
 * StiColor.Get. The members share no state and need no call order, because each property is
 * expression-bodied and builds its array again on every read. The hue at header index N-1 recurs
 * in ColumnNColors: for example, "#50b4c8" at index 4 leads into Column5Colors, which runs from
 * "#dcf0f4" down to "#215e6a".
 */
namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// Sealed and field-free, so the palette is changed only by editing these overrides.
    /// </summary>
    public sealed class StiMetropolitenRibbonTheme : StiRibbonTheme
    {
        #region Properties
        /// <summary>
        /// A constant string, so every instance of this theme reports the same name.
        /// </summary>
        public override string Name => "Metropoliten";

        /// <summary>
        /// Each read allocates a new ten-element array and calls StiColor.Get ten times, so a
        /// caller that edits the returned array never changes what the next read returns.
        /// </summary>
        public override System.Drawing.Color[] HeaderColors =>
        [
            Base.Drawing.StiColor.Get("#ffffff"),
            Base.Drawing.StiColor.Get("#000000"),
            Base.Drawing.StiColor.Get("#eaf0e0"),
            Base.Drawing.StiColor.Get("#162f33"),
            Base.Drawing.StiColor.Get("#50b4c8"),
            Base.Drawing.StiColor.Get("#a8b97f"),
            Base.Drawing.StiColor.Get("#9b9256"),
            Base.Drawing.StiColor.Get("#657689"),
            Base.Drawing.StiColor.Get("#7a855d"),
            Base.Drawing.StiColor.Get("#84ac9d")
        ];

        /// <summary>
        /// Five greys, ordered from lightest "#f2f2f2" to darkest "#7f7f7f"; the other three themes
        /// here list the same five strings.
        /// </summary>
        public override System.Drawing.Color[] Column1Colors =>
        [
            Base.Drawing.StiColor.Get("#f2f2f2"),
            Base.Drawing.StiColor.Get("#d8d8d8"),
            Base.Drawing.StiColor.Get("#bfbfbf"),
            Base.Drawing.StiColor.Get("#a5a5a5"),
            Base.Drawing.StiColor.Get("#7f7f7f")
        ];

        /// <summary>
        /// Picks up the grey ramp where Column1Colors ends, starting again at "#7f7f7f" and going
        /// down to "#0c0c0c".
        /// </summary>
        public override System.Drawing.Color[] Column2Colors =>
        [
            Base.Drawing.StiColor.Get("#7f7f7f"),
            Base.Drawing.StiColor.Get("#595959"),
            Base.Drawing.StiColor.Get("#3f3f3f"),
            Base.Drawing.StiColor.Get("#262626"),
            Base.Drawing.StiColor.Get("#0c0c0c")
        ];

        /// <summary>
        /// Like every column, this one is ordered from light to dark: three pale shades, then two
        /// deep ones, around header entry "#eaf0e0".
        /// </summary>
        public override System.Drawing.Color[] Column3Colors =>
        [
            Base.Drawing.StiColor.Get("#d4e0c0"),
            Base.Drawing.StiColor.Get("#b5ca91"),
            Base.Drawing.StiColor.Get("#7e9c4b"),
            Base.Drawing.StiColor.Get("#3f4e25"),
            Base.Drawing.StiColor.Get("#191f0f")
        ];

        public override System.Drawing.Color[] Column4Colors =>
        [
            Base.Drawing.StiColor.Get("#e0eff1"),
            Base.Drawing.StiColor.Get("#b2d8de"),
            Base.Drawing.StiColor.Get("#66b1bd"),
            Base.Drawing.StiColor.Get("#36757f"),
            Base.Drawing.StiColor.Get("#234b51")
        ];

        public override System.Drawing.Color[] Column5Colors =>
        [
            Base.Drawing.StiColor.Get("#dcf0f4"),
            Base.Drawing.StiColor.Get("#b9e1e8"),
            Base.Drawing.StiColor.Get("#96d2de"),
            Base.Drawing.StiColor.Get("#328d9f"),
            Base.Drawing.StiColor.Get("#215e6a")
        ];

        public override System.Drawing.Color[] Column6Colors =>
        [
            Base.Drawing.StiColor.Get("#edf1e5"),
            Base.Drawing.StiColor.Get("#dce3cb"),
            Base.Drawing.StiColor.Get("#cad5b2"),
            Base.Drawing.StiColor.Get("#839752"),
            Base.Drawing.StiColor.Get("#576437")
        ];

        public override System.Drawing.Color[] Column7Colors =>
        [
            Base.Drawing.StiColor.Get("#ebe9dc"),
            Base.Drawing.StiColor.Get("#d8d4b9"),
            Base.Drawing.StiColor.Get("#c5bf97"),
            Base.Drawing.StiColor.Get("#746d40"),
            Base.Drawing.StiColor.Get("#4d492a")
        ];

        public override System.Drawing.Color[] Column8Colors =>
        [
            Base.Drawing.StiColor.Get("#dfe3e7"),
            Base.Drawing.StiColor.Get("#c0c8d0"),
            Base.Drawing.StiColor.Get("#a1acb9"),
            Base.Drawing.StiColor.Get("#4b5866"),
            Base.Drawing.StiColor.Get("#323b44")
        ];

        public override System.Drawing.Color[] Column9Colors =>
        [
            Base.Drawing.StiColor.Get("#e4e7dd"),
            Base.Drawing.StiColor.Get("#cad0bc"),
            Base.Drawing.StiColor.Get("#b0b89a"),
            Base.Drawing.StiColor.Get("#5b6345"),
            Base.Drawing.StiColor.Get("#3d422e")
        ];

        /// <summary>
        /// The last column follows header entry "#84ac9d" and keeps the same five-entry,
        /// light-to-dark layout.
        /// </summary>
        public override System.Drawing.Color[] Column10Colors =>
        [
            Base.Drawing.StiColor.Get("#e6eeeb"),
            Base.Drawing.StiColor.Get("#cdddd7"),
            Base.Drawing.StiColor.Get("#b5cdc4"),
            Base.Drawing.StiColor.Get("#5b8877"),
            Base.Drawing.StiColor.Get("#3d5a4f")
        ];

        /// <summary>
        /// Ten entries, the same count as HeaderColors, but these values do not follow this theme's
        /// header hues.
        /// </summary>
        public override System.Drawing.Color[] FooterColors =>
        [
            Base.Drawing.StiColor.Get("#c00000"),
            Base.Drawing.StiColor.Get("#ffff0000"),
            Base.Drawing.StiColor.Get("#ffffc000"),
            Base.Drawing.StiColor.Get("#ffffff00"),
            Base.Drawing.StiColor.Get("#92d050"),
            Base.Drawing.StiColor.Get("#00b050"),
            Base.Drawing.StiColor.Get("#00b0f0"),
            Base.Drawing.StiColor.Get("#0070c0"),
            Base.Drawing.StiColor.Get("#002060"),
            Base.Drawing.StiColor.Get("#7030a0")
        ];
        #endregion
    }
}
