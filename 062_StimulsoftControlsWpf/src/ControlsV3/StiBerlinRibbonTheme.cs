/*
 * Supplies the "Berlin" palette by overriding StiRibbonTheme members with hard-coded hex colors.
 * Each getter allocates a new array and resolves each string through StiColor.Get at the time it
 * is read. The shape is the same as in the other themes: ten header colors, ten columns of five
 * shades each, and ten footer colors. No state is held, so properties can be read in any order.
 */
namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// Sealed; this palette can only be changed by editing this class, not by deriving from it.
    /// </summary>
    public sealed class StiBerlinRibbonTheme : StiRibbonTheme
    {
        #region Properties.Override
        /// <summary>
        /// A fixed name; this is the only non-color override.
        /// </summary>
        public override string Name => "Berlin";

        /// <summary>
        /// Ten entries. Index 0 is "#ffffff" and index 1 is "#000000", the same as Basis, but index
        /// 2 is "#e7e6e6".
        /// </summary>
        public override System.Drawing.Color[] HeaderColors => new[] {
            Base.Drawing.StiColor.Get("#ffffff"),
            Base.Drawing.StiColor.Get("#000000"),
            Base.Drawing.StiColor.Get("#e7e6e6"),
            Base.Drawing.StiColor.Get("#9d360e"),
            Base.Drawing.StiColor.Get("#f09415"),
            Base.Drawing.StiColor.Get("#c1b56b"),
            Base.Drawing.StiColor.Get("#4baf73"),
            Base.Drawing.StiColor.Get("#5aa6c0"),
            Base.Drawing.StiColor.Get("#d17df9"),
            Base.Drawing.StiColor.Get("#fa7e5c")
        };

        /// <summary>
        /// Five entries, the same as Column1Colors in the other themes, falling from "#f2f2f2" to
        /// "#7f7f7f".
        /// </summary>
        public override System.Drawing.Color[] Column1Colors => new[] {
            Base.Drawing.StiColor.Get("#f2f2f2"),
            Base.Drawing.StiColor.Get("#d8d8d8"),
            Base.Drawing.StiColor.Get("#bfbfbf"),
            Base.Drawing.StiColor.Get("#a5a5a5"),
            Base.Drawing.StiColor.Get("#7f7f7f")
        };

        /// <summary>
        /// Matches Column2Colors in Basis and Circuit: it begins at "#7f7f7f", Column1Colors' last
        /// entry, and ends at "#0c0c0c".
        /// </summary>
        public override System.Drawing.Color[] Column2Colors => new[]
        {
            Base.Drawing.StiColor.Get("#7f7f7f"),
            Base.Drawing.StiColor.Get("#595959"),
            Base.Drawing.StiColor.Get("#3f3f3f"),
            Base.Drawing.StiColor.Get("#262626"),
            Base.Drawing.StiColor.Get("#0c0c0c")
        };

        /// <summary>
        /// Runs from "#d0cece" to "#171616". Columns 3 to 10 here each keep this lightest-first
        /// order across their five indices.
        /// </summary>
        public override System.Drawing.Color[] Column3Colors => new[] {
            Base.Drawing.StiColor.Get("#d0cece"),
            Base.Drawing.StiColor.Get("#aeabab"),
            Base.Drawing.StiColor.Get("#757070"),
            Base.Drawing.StiColor.Get("#3a3838"),
            Base.Drawing.StiColor.Get("#171616")
        };

        public override System.Drawing.Color[] Column4Colors => new[] {
            Base.Drawing.StiColor.Get("#f9d0c0"),
            Base.Drawing.StiColor.Get("#f3a282"),
            Base.Drawing.StiColor.Get("#ee7344"),
            Base.Drawing.StiColor.Get("#75280a"),
            Base.Drawing.StiColor.Get("#4e1a06")
        };

        public override System.Drawing.Color[] Column5Colors => new[] {
            Base.Drawing.StiColor.Get("#fce9d0"),
            Base.Drawing.StiColor.Get("#f9d4a1"),
            Base.Drawing.StiColor.Get("#f6be72"),
            Base.Drawing.StiColor.Get("#b76f0b"),
            Base.Drawing.StiColor.Get("#7a4a07")
        };

        public override System.Drawing.Color[] Column6Colors => new[] {
            Base.Drawing.StiColor.Get("#f2f0e1"),
            Base.Drawing.StiColor.Get("#e6e1c3"),
            Base.Drawing.StiColor.Get("#d9d2a6"),
            Base.Drawing.StiColor.Get("#9e9142"),
            Base.Drawing.StiColor.Get("#69612c")
        };

        public override System.Drawing.Color[] Column7Colors => new[] {
            Base.Drawing.StiColor.Get("#daefe2"),
            Base.Drawing.StiColor.Get("#b6dfc6"),
            Base.Drawing.StiColor.Get("#91d0aa"),
            Base.Drawing.StiColor.Get("#388356"),
            Base.Drawing.StiColor.Get("#255739")
        };

        public override System.Drawing.Color[] Column8Colors => new[] {
            Base.Drawing.StiColor.Get("#deedf2"),
            Base.Drawing.StiColor.Get("#bddbe5"),
            Base.Drawing.StiColor.Get("#9bc9d9"),
            Base.Drawing.StiColor.Get("#3a8099"),
            Base.Drawing.StiColor.Get("#265566")
        };

        public override System.Drawing.Color[] Column9Colors => new[] {
            Base.Drawing.StiColor.Get("#f5e5fd"),
            Base.Drawing.StiColor.Get("#eccbfc"),
            Base.Drawing.StiColor.Get("#e3b1fb"),
            Base.Drawing.StiColor.Get("#b123f4"),
            Base.Drawing.StiColor.Get("#7b08b2")
        };

        public override System.Drawing.Color[] Column10Colors => new[] {
            Base.Drawing.StiColor.Get("#fee5de"),
            Base.Drawing.StiColor.Get("#fdcbbd"),
            Base.Drawing.StiColor.Get("#fcb19d"),
            Base.Drawing.StiColor.Get("#f73c09"),
            Base.Drawing.StiColor.Get("#a52705")
        };

        /// <summary>
        /// Ten entries that match the Basis and Bended footer rows; a new array is allocated on
        /// each read.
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
