/*
 * Supplies the fixed "Bended" palette to StiRibbonTheme through overrides. Each override returns a
 * new array of Color values, built on every read by calling StiColor.Get on each hex string. There
 * is one ten-color header row, ten five-color columns and a ten-color footer row. No state is kept
 * between reads.
 */
namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// Sealed, so this class is the final definition of this palette and a different set of colors
    /// needs its own StiRibbonTheme subclass.
    /// </summary>
    public sealed class StiBendedRibbonTheme : StiRibbonTheme
    {
        #region Properties.Override
        /// <summary>
        /// A constant name that identifies this palette; it does not change with any state.
        /// </summary>
        public override string Name => "Bended";

        /// <summary>
        /// Ten entries. Unlike Basis and Berlin, index 1 is "#2c2c2c" rather than "#000000", and
        /// index 2 is "#f2f2f2".
        /// </summary>
        public override System.Drawing.Color[] HeaderColors => new[] {
            Base.Drawing.StiColor.Get("#ffffff"),
            Base.Drawing.StiColor.Get("#2c2c2c"),
            Base.Drawing.StiColor.Get("#f2f2f2"),
            Base.Drawing.StiColor.Get("#099bdd"),
            Base.Drawing.StiColor.Get("#ffc000"),
            Base.Drawing.StiColor.Get("#a5d028"),
            Base.Drawing.StiColor.Get("#08cc78"),
            Base.Drawing.StiColor.Get("#f24099"),
            Base.Drawing.StiColor.Get("#828288"),
            Base.Drawing.StiColor.Get("#f56617")
        };

        /// <summary>
        /// Identical, entry for entry, to Column1Colors in the Basis, Berlin and Circuit themes; it
        /// runs from "#f2f2f2" down to "#7f7f7f".
        /// </summary>
        public override System.Drawing.Color[] Column1Colors => new[] {
            Base.Drawing.StiColor.Get("#f2f2f2"),
            Base.Drawing.StiColor.Get("#d8d8d8"),
            Base.Drawing.StiColor.Get("#bfbfbf"),
            Base.Drawing.StiColor.Get("#a5a5a5"),
            Base.Drawing.StiColor.Get("#7f7f7f")
        };

        /// <summary>
        /// Unlike Basis, this array does not begin where Column1Colors ends. It starts at "#e9e9e9"
        /// and falls to "#414141".
        /// </summary>
        public override System.Drawing.Color[] Column2Colors => new[] {
            Base.Drawing.StiColor.Get("#e9e9e9"),
            Base.Drawing.StiColor.Get("#cacaca"),
            Base.Drawing.StiColor.Get("#959595"),
            Base.Drawing.StiColor.Get("#606060"),
            Base.Drawing.StiColor.Get("#414141")
        };

        public override System.Drawing.Color[] Column3Colors => new[] {
            Base.Drawing.StiColor.Get("#d9d9d9"),
            Base.Drawing.StiColor.Get("#b5b5b5"),
            Base.Drawing.StiColor.Get("#797979"),
            Base.Drawing.StiColor.Get("#3c3c3c"),
            Base.Drawing.StiColor.Get("#181818")
        };

        /// <summary>
        /// Like every column array in this class, it has five entries ordered from lightest to
        /// darkest. For example, index 0 is "#c9ecfc" and index 4 is "#044d6e".
        /// </summary>
        public override System.Drawing.Color[] Column4Colors => new[] {
            Base.Drawing.StiColor.Get("#c9ecfc"),
            Base.Drawing.StiColor.Get("#93dafa"),
            Base.Drawing.StiColor.Get("#5dc8f8"),
            Base.Drawing.StiColor.Get("#0674a5"),
            Base.Drawing.StiColor.Get("#044d6e")
        };

        public override System.Drawing.Color[] Column5Colors => new[] {
            Base.Drawing.StiColor.Get("#fff2cc"),
            Base.Drawing.StiColor.Get("#fee599"),
            Base.Drawing.StiColor.Get("#ffd965"),
            Base.Drawing.StiColor.Get("#bf9000"),
            Base.Drawing.StiColor.Get("#7f6000")
        };

        public override System.Drawing.Color[] Column6Colors => new[] {
            Base.Drawing.StiColor.Get("#edf6d3"),
            Base.Drawing.StiColor.Get("#dbeea7"),
            Base.Drawing.StiColor.Get("#cae57b"),
            Base.Drawing.StiColor.Get("#7b9c1d"),
            Base.Drawing.StiColor.Get("#526813")
        };

        public override System.Drawing.Color[] Column7Colors => new[] {
            Base.Drawing.StiColor.Get("#c5fce5"),
            Base.Drawing.StiColor.Get("#8cfacb"),
            Base.Drawing.StiColor.Get("#52f8b1"),
            Base.Drawing.StiColor.Get("#05995a"),
            Base.Drawing.StiColor.Get("#03663b")
        };

        public override System.Drawing.Color[] Column8Colors => new[] {
            Base.Drawing.StiColor.Get("#fcd8ea"),
            Base.Drawing.StiColor.Get("#f9b2d6"),
            Base.Drawing.StiColor.Get("#f78cc1"),
            Base.Drawing.StiColor.Get("#d60e72"),
            Base.Drawing.StiColor.Get("#8f094c")
        };

        public override System.Drawing.Color[] Column9Colors => new[] {
            Base.Drawing.StiColor.Get("#e6e6e7"),
            Base.Drawing.StiColor.Get("#cdcdcf"),
            Base.Drawing.StiColor.Get("#b4b4b7"),
            Base.Drawing.StiColor.Get("#616166"),
            Base.Drawing.StiColor.Get("#404044")
        };

        public override System.Drawing.Color[] Column10Colors => new[] {
            Base.Drawing.StiColor.Get("#fde0d0"),
            Base.Drawing.StiColor.Get("#fac1a2"),
            Base.Drawing.StiColor.Get("#f9a373"),
            Base.Drawing.StiColor.Get("#c04908"),
            Base.Drawing.StiColor.Get("#803105")
        };

        /// <summary>
        /// Ten entries, identical to the Basis and Berlin footer rows. Because the array is rebuilt
        /// on each read, changing a returned element does not affect later reads.
        /// </summary>
        public override System.Drawing.Color[] FooterColors => new[] {
            Base.Drawing.StiColor.Get("#c00000"),
            Base.Drawing.StiColor.Get("#ff0000"),
            Base.Drawing.StiColor.Get("#ffc000"),
            Base.Drawing.StiColor.Get("#ffff00"),
            Base.Drawing.StiColor.Get("#92d050"),
            Base.Drawing.StiColor.Get("#00b050"),
            Base.Drawing.StiColor.Get("#00b0f0"),
            Base.Drawing.StiColor.Get("#0070c0"),
            Base.Drawing.StiColor.Get("#002060"),
            Base.Drawing.StiColor.Get("#7030a0")
        };
        #endregion
    }
}
