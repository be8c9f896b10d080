/*
 * Builds the "Organic" palette from hex strings through StiColor.Get and exposes it as
 * StiRibbonTheme overrides. The palette is made of a ten-colour header, ten columns of five shades
 * and a ten-colour footer. Because every property is expression-bodied, each read makes a new
 * array and nothing is cached or shared. Each column repeats the hue of the header entry one index
 * lower: HeaderColors[4] "#83992a" pairs with Column5Colors, from "#eaf1cd" to "#414c14".
 */
namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// Sealed and stateless, so the property bodies below are the whole theme.
    /// </summary>
    public sealed class StiOrganicRibbonTheme : StiRibbonTheme
    {
        #region Properties
        /// <summary>
        /// Returns the same literal on each call, whichever instance is asked.
        /// </summary>
        public override string Name => "Organic";

        /// <summary>
        /// Ten colours in the order the columns follow; index 2 "#dadada" and index 3 "#212121" are
        /// the two greys that Column3Colors and Column4Colors shade. A new array is built per read.
        /// </summary>
        public override System.Drawing.Color[] HeaderColors =>
        [
            Base.Drawing.StiColor.Get("#ffffff"),
            Base.Drawing.StiColor.Get("#000000"),
            Base.Drawing.StiColor.Get("#dadada"),
            Base.Drawing.StiColor.Get("#212121"),
            Base.Drawing.StiColor.Get("#83992a"),
            Base.Drawing.StiColor.Get("#3c9770"),
            Base.Drawing.StiColor.Get("#44709d"),
            Base.Drawing.StiColor.Get("#a23c33"),
            Base.Drawing.StiColor.Get("#d97828"),
            Base.Drawing.StiColor.Get("#deb340")
        ];

        /// <summary>
        /// The standard light grey ramp, "#f2f2f2" down to "#7f7f7f", listed with the same strings
        /// in the other three themes.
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
        /// Continues from "#7f7f7f" down to "#0c0c0c", so Column1Colors and this column together
        /// form one grey scale.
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
        /// Neutral greys next to header entry "#dadada", from "#c4c4c4" down to near-black
        /// "#151515".
        /// </summary>
        public override System.Drawing.Color[] Column3Colors =>
        [
            Base.Drawing.StiColor.Get("#c4c4c4"),
            Base.Drawing.StiColor.Get("#a3a3a3"),
            Base.Drawing.StiColor.Get("#6d6d6d"),
            Base.Drawing.StiColor.Get("#363636"),
            Base.Drawing.StiColor.Get("#151515")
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
        /// Shades of header entry "#83992a": three tints lighter than it, then two tones darker.
        /// </summary>
        public override System.Drawing.Color[] Column5Colors =>
        [
            Base.Drawing.StiColor.Get("#eaf1cd"),
            Base.Drawing.StiColor.Get("#d5e39c"),
            Base.Drawing.StiColor.Get("#c0d66a"),
            Base.Drawing.StiColor.Get("#62721f"),
            Base.Drawing.StiColor.Get("#414c14")
        ];

        public override System.Drawing.Color[] Column6Colors =>
        [
            Base.Drawing.StiColor.Get("#d4ede2"),
            Base.Drawing.StiColor.Get("#a9dcc6"),
            Base.Drawing.StiColor.Get("#7ecbaa"),
            Base.Drawing.StiColor.Get("#2c7153"),
            Base.Drawing.StiColor.Get("#1d4b38")
        ];

        public override System.Drawing.Color[] Column7Colors =>
        [
            Base.Drawing.StiColor.Get("#d7e2ed"),
            Base.Drawing.StiColor.Get("#afc5dc"),
            Base.Drawing.StiColor.Get("#87a9cb"),
            Base.Drawing.StiColor.Get("#335375"),
            Base.Drawing.StiColor.Get("#22374e")
        ];

        public override System.Drawing.Color[] Column8Colors =>
        [
            Base.Drawing.StiColor.Get("#f0d4d1"),
            Base.Drawing.StiColor.Get("#e2a9a4"),
            Base.Drawing.StiColor.Get("#d47e77"),
            Base.Drawing.StiColor.Get("#792c26"),
            Base.Drawing.StiColor.Get("#511d19")
        ];

        public override System.Drawing.Color[] Column9Colors =>
        [
            Base.Drawing.StiColor.Get("#f7e4d4"),
            Base.Drawing.StiColor.Get("#efc9a9"),
            Base.Drawing.StiColor.Get("#e8ae7d"),
            Base.Drawing.StiColor.Get("#a3591c"),
            Base.Drawing.StiColor.Get("#6d3b13")
        ];

        /// <summary>
        /// The final column, tied to header entry "#deb340", keeps the light-to-dark, five-entry
        /// layout.
        /// </summary>
        public override System.Drawing.Color[] Column10Colors =>
        [
            Base.Drawing.StiColor.Get("#f8efd8"),
            Base.Drawing.StiColor.Get("#f1e0b2"),
            Base.Drawing.StiColor.Get("#ebd18c"),
            Base.Drawing.StiColor.Get("#b68d1f"),
            Base.Drawing.StiColor.Get("#795e15")
        ];

        /// <summary>
        /// Ten colours, the same count as HeaderColors, that do not come from this theme's header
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
