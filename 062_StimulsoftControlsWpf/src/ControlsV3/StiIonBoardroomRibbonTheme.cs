/*
 * Defines the "Ion Boardroom" ribbon color theme by overriding the name and color-array properties
 * of StiRibbonTheme. Every property is expression-bodied, so each read builds a fresh array and
 * calls StiColor.Get on every hex string; changing a returned array never affects the next read.
 * Colors are positional: header entries, ten five-shade column ramps and ten footer entries.
 */
#region Imports

using Stimulsoft.Base.Drawing;
using System.Drawing;

#endregion

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    public sealed class StiIonBoardroomRibbonTheme : StiRibbonTheme
    {
        #region Properties
        /// <summary>
        /// Fixed label; the other themes here use "Ion", "Main Event" and "Mesh", so each theme's
        /// string is different.
        /// </summary>
        public override string Name => "Ion Boardroom";

        /// <summary>
        /// Order matters, because entries are read by position: index 0 is background, 1 is text, 2
        /// is border and 3 to 9 are the seven tabs. Reordering would give any position-based reader
        /// a different color.
        /// </summary>
        public override Color[] HeaderColors =>
            [
                /*Background*/     StiColor.Get("#ffffff"),
                /*Text*/     	   StiColor.Get("#000000"),
                /*Border*/     	   StiColor.Get("#ebebeb"),
                /*Tab1*/     	   StiColor.Get("#3b3059"),
                /*Tab2*/     	   StiColor.Get("#b31166"),
                /*Tab3*/     	   StiColor.Get("#e33d6f"),
                /*Tab4*/     	   StiColor.Get("#e45f3c"),
                /*Tab5*/     	   StiColor.Get("#e9943a"),
                /*Tab6*/     	   StiColor.Get("#9b6bf2"),
                /*Tab7*/     	   StiColor.Get("#d53dd0"),
            ];

        /// <summary>
        /// Each column array holds five shades, with the lightest at index 0 and the darkest at
        /// index 4. Columns 1 to 3 are gray ramps.
        /// </summary>
        public override Color[] Column1Colors =>
            [
                StiColor.Get("#f2f2f2"), StiColor.Get("#d8d8d8"), StiColor.Get("#bfbfbf"), StiColor.Get("#a5a5a5"), StiColor.Get("#7f7f7f")
            ];

        public override Color[] Column2Colors =>
            [
                StiColor.Get("#7f7f7f"), StiColor.Get("#595959"), StiColor.Get("#3f3f3f"), StiColor.Get("#262626"), StiColor.Get("#0c0c0c")
            ];

        public override Color[] Column3Colors =>
            [
                StiColor.Get("#d3d3d3"), StiColor.Get("#b0b0b0"), StiColor.Get("#757575"), StiColor.Get("#3a3a3a"), StiColor.Get("#3a3a3a")
            ];

        /// <summary>
        /// Columns 4 to 10 are seven hue ramps, one per tab in HeaderColors order. For example,
        /// Column5 runs from #f9c5e0 to #590832 and brackets Tab2's #b31166 between its third and
        /// fourth entries.
        /// </summary>
        public override Color[] Column4Colors =>
            [
                StiColor.Get("#d4cee4"), StiColor.Get("#aa9eca"), StiColor.Get("#7f6db0"), StiColor.Get("#2c2442"), StiColor.Get("#1d182c")
            ];

        public override Color[] Column5Colors =>
            [
                StiColor.Get("#f9c5e0"), StiColor.Get("#f48cc2"), StiColor.Get("#ee52a4"), StiColor.Get("#860c4c"), StiColor.Get("#590832")
            ];

        public override Color[] Column6Colors =>
            [
                StiColor.Get("#f9d8e2"), StiColor.Get("#f3b1c5"), StiColor.Get("#ee8aa8"), StiColor.Get("#bc1b4b"), StiColor.Get("#7d1232")
            ];

        public override Color[] Column7Colors =>
            [
                StiColor.Get("#f9dfd8"), StiColor.Get("#f4bfb1"),StiColor.Get("#ee9e89"), StiColor.Get("#bd3c1a"), StiColor.Get("#7e2811")
            ];

        public override Color[] Column8Colors =>
            [
                StiColor.Get("#fae9d7"), StiColor.Get("#f6d4b0"), StiColor.Get("#f1be88"), StiColor.Get("#c46f15"), StiColor.Get("#824a0e")
            ];

        public override Color[] Column9Colors =>
            [
                StiColor.Get("#ebe1fc"), StiColor.Get("#d7c3f9"), StiColor.Get("#c3a6f7"), StiColor.Get("#641aea"), StiColor.Get("#420ea0")
            ];

        public override Color[] Column10Colors =>
            [
                StiColor.Get("#f6d8f5"), StiColor.Get("#eeb1ec"), StiColor.Get("#e58ae2"), StiColor.Get("#a824a4"), StiColor.Get("#70186d")
            ];

        /// <summary>
        /// These are the same ten values as the Ion theme's footer, so the footer looks the same in
        /// both themes.
        /// </summary>
        public override Color[] FooterColors =>
            [
                /*Match*/     StiColor.Get("#c00000"),
                /*No Match*/  StiColor.Get("#ff0000"),
                /*Thic.Yellow*/  StiColor.Get("#ffc000"),
                /*Thic.Grane*/ StiColor.Get("#ffff00"),
                /*Green.50*/   StiColor.Get("#92d050"),
                /*Green*/      StiColor.Get("#00b050"),
                /*Cyan.50*/    StiColor.Get("#00b0f0"),
                /*Cyan*/       StiColor.Get("#0070c0"),
                /*Blue*/       StiColor.Get("#002060"),
                /*Viol.Blue*/  StiColor.Get("#7030a0"),
            ];
        #endregion
    }
}
