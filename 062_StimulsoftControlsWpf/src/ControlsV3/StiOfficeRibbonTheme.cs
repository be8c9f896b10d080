/*
 * Defines the "Office" palette as a set of StiRibbonTheme overrides that return colours built by
 * StiColor.Get from fixed hex strings. These are a ten-colour header row, ten columns of five
 * shades and a ten-colour footer row. No state is kept between reads: each property body runs
 * again on every access. The column hues follow the header order, so HeaderColors[4] "#4472c4"
 * matches Column5Colors, which runs from "#d9e2f3" to "#1f3864".
 */
namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// Sealed, with no fields, so the theme is fully defined by the property bodies below.
    /// </summary>
    public sealed class StiOfficeRibbonTheme : StiRibbonTheme
    {
        #region Properties
        /// <summary>
        /// This fixed string is the only thing that tells this palette apart by name; it does not
        /// depend on any state.
        /// </summary>
        public override string Name => "Office";

        /// <summary>
        /// Ten entries, one for each column property below. Because of the expression-bodied form,
        /// each access creates a new array, so changes made by a caller are lost on the next read.
        /// </summary>
        public override System.Drawing.Color[] HeaderColors =>
        [
            Base.Drawing.StiColor.Get("#ffffff"),
            Base.Drawing.StiColor.Get("#000000"),
            Base.Drawing.StiColor.Get("#e7e6e6"),
            Base.Drawing.StiColor.Get("#44546a"),
            Base.Drawing.StiColor.Get("#4472c4"),
            Base.Drawing.StiColor.Get("#ed7d31"),
            Base.Drawing.StiColor.Get("#a5a5a5"),
            Base.Drawing.StiColor.Get("#ffc000"),
            Base.Drawing.StiColor.Get("#5b9bd5"),
            Base.Drawing.StiColor.Get("#70ad47")
        ];

        /// <summary>
        /// A light grey ramp, "#f2f2f2" through "#7f7f7f", with the same strings as Column1Colors
        /// in the other themes here.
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
        /// Starts at "#7f7f7f", where Column1Colors ends, and darkens to "#0c0c0c", so together the
        /// two columns cover a continuous grey scale.
        /// </summary>
        public override System.Drawing.Color[] Column2Colors =>
        [
            Base.Drawing.StiColor.Get("#7f7f7f"),
            Base.Drawing.StiColor.Get("#595959"),
            Base.Drawing.StiColor.Get("#3f3f3f"),
            Base.Drawing.StiColor.Get("#262626"),
            Base.Drawing.StiColor.Get("#0c0c0c")
        ];

        public override System.Drawing.Color[] Column3Colors =>
        [
            Base.Drawing.StiColor.Get("#d0cece"),
            Base.Drawing.StiColor.Get("#aeabab"),
            Base.Drawing.StiColor.Get("#757070"),
            Base.Drawing.StiColor.Get("#3a3838"),
            Base.Drawing.StiColor.Get("#171616")
        ];

        /// <summary>
        /// Five shades of the header entry "#44546a", with three lighter ones before two darker
        /// ones, as in every column.
        /// </summary>
        public override System.Drawing.Color[] Column4Colors =>
        [
            Base.Drawing.StiColor.Get("#d6dce4"),
            Base.Drawing.StiColor.Get("#adb9ca"),
            Base.Drawing.StiColor.Get("#8496b0"),
            Base.Drawing.StiColor.Get("#323f4f"),
            Base.Drawing.StiColor.Get("#222a35")
        ];

        public override System.Drawing.Color[] Column5Colors =>
        [
            Base.Drawing.StiColor.Get("#d9e2f3"),
            Base.Drawing.StiColor.Get("#b4c6e7"),
            Base.Drawing.StiColor.Get("#8eaadb"),
            Base.Drawing.StiColor.Get("#2f5496"),
            Base.Drawing.StiColor.Get("#1f3864")
        ];

        public override System.Drawing.Color[] Column6Colors =>
        [
            Base.Drawing.StiColor.Get("#fbe5d5"),
            Base.Drawing.StiColor.Get("#f7cbac"),
            Base.Drawing.StiColor.Get("#f4b183"),
            Base.Drawing.StiColor.Get("#c55a11"),
            Base.Drawing.StiColor.Get("#833c0b")
        ];

        public override System.Drawing.Color[] Column7Colors =>
        [
            Base.Drawing.StiColor.Get("#ededed"),
            Base.Drawing.StiColor.Get("#dbdbdb"),
            Base.Drawing.StiColor.Get("#c9c9c9"),
            Base.Drawing.StiColor.Get("#7b7b7b"),
            Base.Drawing.StiColor.Get("#525252")
        ];

        public override System.Drawing.Color[] Column8Colors =>
        [
            Base.Drawing.StiColor.Get("#fff2cc"),
            Base.Drawing.StiColor.Get("#fee599"),
            Base.Drawing.StiColor.Get("#ffd965"),
            Base.Drawing.StiColor.Get("#bf9000"),
            Base.Drawing.StiColor.Get("#7f6000")
        ];

        public override System.Drawing.Color[] Column9Colors =>
        [
            Base.Drawing.StiColor.Get("#deebf6"),
            Base.Drawing.StiColor.Get("#bdd7ee"),
            Base.Drawing.StiColor.Get("#9cc3e5"),
            Base.Drawing.StiColor.Get("#2e75b5"),
            Base.Drawing.StiColor.Get("#1e4e79")
        ];

        /// <summary>
        /// Matches the last header entry "#70ad47"; the pale "#e2efd9" comes first and the darkest
        /// "#375623" comes last.
        /// </summary>
        public override System.Drawing.Color[] Column10Colors =>
        [
            Base.Drawing.StiColor.Get("#e2efd9"),
            Base.Drawing.StiColor.Get("#c5e0b3"),
            Base.Drawing.StiColor.Get("#a8d08d"),
            Base.Drawing.StiColor.Get("#538135"),
            Base.Drawing.StiColor.Get("#375623")
        ];

        /// <summary>
        /// Ten fixed colours, the same count as HeaderColors, chosen apart from the theme's header
        /// hues.
        /// </summary>
        public override System.Drawing.Color[] FooterColors =>
        [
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
        ];
        #endregion
    }
}
