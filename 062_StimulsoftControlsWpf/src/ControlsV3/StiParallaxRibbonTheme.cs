/*
 * Produces the "Parallax" palette, which overrides StiRibbonTheme with colours that StiColor.Get
 * reads from fixed hex strings. There is a ten-colour header row, ten columns of five shades and a
 * ten-colour footer row. No state links the members, and they can be read in any order, because
 * each getter builds a fresh array every time. The columns follow the header hues by index:
 * HeaderColors[4] "#30acec" leads into Column5Colors, which runs from "#d5eefb" to "#0b5982".
 */
namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// Sealed and without fields, so each value below is fixed at compile time apart from the
    /// parsing done by StiColor.Get.
    /// </summary>
    public sealed class StiParallaxRibbonTheme : StiRibbonTheme
    {
        #region Properties
        /// <summary>
        /// The same literal is returned on every read.
        /// </summary>
        public override string Name => "Parallax";

        /// <summary>
        /// Ten entries in column order. Each read calls StiColor.Get again and hands back a
        /// separate array, so callers cannot alter the theme through it.
        /// </summary>
        public override System.Drawing.Color[] HeaderColors =>
        [
            Base.Drawing.StiColor.Get("#ffffff"),
            Base.Drawing.StiColor.Get("#000000"),
            Base.Drawing.StiColor.Get("#cdd0d1"),
            Base.Drawing.StiColor.Get("#212121"),
            Base.Drawing.StiColor.Get("#30acec"),
            Base.Drawing.StiColor.Get("#80c34f"),
            Base.Drawing.StiColor.Get("#e29d3e"),
            Base.Drawing.StiColor.Get("#d64a3b"),
            Base.Drawing.StiColor.Get("#d64787"),
            Base.Drawing.StiColor.Get("#a666e1")
        ];

        /// <summary>
        /// Light greys from "#f2f2f2" to "#7f7f7f", with the same strings as Column1Colors in the
        /// other themes shown.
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
        /// Carries the grey ramp on from "#7f7f7f" to "#0c0c0c".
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
        /// Greys around header entry "#cdd0d1", from "#b7bbbd" down to "#131515".
        /// </summary>
        public override System.Drawing.Color[] Column3Colors =>
        [
            Base.Drawing.StiColor.Get("#b7bbbd"),
            Base.Drawing.StiColor.Get("#979d9f"),
            Base.Drawing.StiColor.Get("#63696b"),
            Base.Drawing.StiColor.Get("#313435"),
            Base.Drawing.StiColor.Get("#131515")
        ];

        public override System.Drawing.Color[] Column4Colors =>
        [
            Base.Drawing.StiColor.Get("#e8e8e8"),
            Base.Drawing.StiColor.Get("#c7c7c7"),
            Base.Drawing.StiColor.Get("#909090"),
            Base.Drawing.StiColor.Get("#585858"),
            Base.Drawing.StiColor.Get("#373737")
        ];

        /// <summary>
        /// Shades of "#30acec": three lighter ones, then two deeper ones, in the same order as
        /// every column.
        /// </summary>
        public override System.Drawing.Color[] Column5Colors =>
        [
            Base.Drawing.StiColor.Get("#d5eefb"),
            Base.Drawing.StiColor.Get("#acddf7"),
            Base.Drawing.StiColor.Get("#82cdf3"),
            Base.Drawing.StiColor.Get("#1186c3"),
            Base.Drawing.StiColor.Get("#0b5982")
        ];

        public override System.Drawing.Color[] Column6Colors =>
        [
            Base.Drawing.StiColor.Get("#e5f3db"),
            Base.Drawing.StiColor.Get("#cce7b8"),
            Base.Drawing.StiColor.Get("#b2db95"),
            Base.Drawing.StiColor.Get("#5e9934"),
            Base.Drawing.StiColor.Get("#3f6622")
        ];

        public override System.Drawing.Color[] Column7Colors =>
        [
            Base.Drawing.StiColor.Get("#f9ebd8"),
            Base.Drawing.StiColor.Get("#f3d7b1"),
            Base.Drawing.StiColor.Get("#edc48b"),
            Base.Drawing.StiColor.Get("#bb781c"),
            Base.Drawing.StiColor.Get("#7d5012")
        ];

        public override System.Drawing.Color[] Column8Colors =>
        [
            Base.Drawing.StiColor.Get("#f6dad7"),
            Base.Drawing.StiColor.Get("#eeb6b0"),
            Base.Drawing.StiColor.Get("#e69289"),
            Base.Drawing.StiColor.Get("#a93023"),
            Base.Drawing.StiColor.Get("#702017")
        ];

        public override System.Drawing.Color[] Column9Colors =>
        [
            Base.Drawing.StiColor.Get("#f6dae7"),
            Base.Drawing.StiColor.Get("#eeb5cf"),
            Base.Drawing.StiColor.Get("#e690b7"),
            Base.Drawing.StiColor.Get("#ae2663"),
            Base.Drawing.StiColor.Get("#741942")
        ];

        /// <summary>
        /// The last column, tied to header entry "#a666e1", going from "#ede0f8" to "#531a88".
        /// </summary>
        public override System.Drawing.Color[] Column10Colors =>
        [
            Base.Drawing.StiColor.Get("#ede0f8"),
            Base.Drawing.StiColor.Get("#dbc1f2"),
            Base.Drawing.StiColor.Get("#c9a3ec"),
            Base.Drawing.StiColor.Get("#7d28cd"),
            Base.Drawing.StiColor.Get("#531a88")
        ];

        /// <summary>
        /// A ten-colour row, the same length as HeaderColors, made of fixed colours apart from this
        /// theme's header hues.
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
