/*
 * Supplies the palette named "Slate" by overriding each abstract color property of StiRibbonTheme
 * with fixed hex strings that StiColor.Get turns into System.Drawing colors. Every property is
 * expression-bodied, so each read builds a new array and parses its strings again. The class holds
 * no state and caches nothing. The palette is ten header colors, ten columns of five shades each,
 * and ten footer colors.
 */
using System.Drawing;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// Sealed, so this palette can only be changed by editing these values, not by deriving from
    /// the theme.
    /// </summary>
    public sealed class StiSlateRibbonTheme : StiRibbonTheme
    {
        #region Properties.Abstract
        /// <summary>
        /// The only member that returns a plain literal; unlike the color properties, reading it
        /// allocates nothing.
        /// </summary>
        public override string Name => "Slate";

        /// <summary>
        /// Ten entries, the same count as the Column properties. Because the body runs on every
        /// read, two reads give two separate arrays, so HeaderColors == HeaderColors is false, and
        /// a caller can change its copy without affecting the theme.
        /// </summary>
        public override Color[] HeaderColors => new Color[]
        {
            StiColor.Get("#ffffff"),
            StiColor.Get("#000000"),
            StiColor.Get("#dadada"),
            StiColor.Get("#212123"),
            StiColor.Get("#bc451b"),
            StiColor.Get("#d3ba68"),
            StiColor.Get("#bb8640"),
            StiColor.Get("#ad9277"),
            StiColor.Get("#a55a43"),
            StiColor.Get("#ad9d7b")
        };

        /// <summary>
        /// First of ten five-shade columns, each ordered from lightest to darkest. This grey run
        /// and Column2 are identical in all four themes here.
        /// </summary>
        public override Color[] Column1Colors => new Color[]
        {
            StiColor.Get("#f2f2f2"),
            StiColor.Get("#d8d8d8"),
            StiColor.Get("#bfbfbf"),
            StiColor.Get("#a5a5a5"),
            StiColor.Get("#7f7f7f")
        };

        /// <summary>
        /// Continues the grey scale where Column1 stops: its first shade, #7f7f7f, repeats
        /// Column1's last one.
        /// </summary>
        public override Color[] Column2Colors => new Color[]
        {
            StiColor.Get("#7f7f7f"),
            StiColor.Get("#595959"),
            StiColor.Get("#3f3f3f"),
            StiColor.Get("#262626"),
            StiColor.Get("#0c0c0c")
        };

        /// <summary>
        /// The same five greys as Column3 of the Vapor Trail theme.
        /// </summary>
        public override Color[] Column3Colors => new Color[]
        {
            StiColor.Get("#c4c4c4"),
            StiColor.Get("#a3a3a3"),
            StiColor.Get("#6d6d6d"),
            StiColor.Get("#363636"),
            StiColor.Get("#151515")
        };

        public override Color[] Column4Colors => new Color[]
        {
            StiColor.Get("#e8e8e9"),
            StiColor.Get("#c6c6c9"),
            StiColor.Get("#8d8d93"),
            StiColor.Get("#56565b"),
            StiColor.Get("#363639")
        };

        /// <summary>
        /// Like the other tinted columns, the first three shades are light and the last two step
        /// sharply darker, e.g. from #e88664 to #8d3314.
        /// </summary>
        public override Color[] Column5Colors => new Color[]
        {
            StiColor.Get("#f7d6cb"),
            StiColor.Get("#f0ae97"),
            StiColor.Get("#e88664"),
            StiColor.Get("#8d3314"),
            StiColor.Get("#5e220d")
        };

        public override Color[] Column6Colors => new Color[]
        {
            StiColor.Get("#f6f1e0"),
            StiColor.Get("#ede3c2"),
            StiColor.Get("#e4d5a4"),
            StiColor.Get("#b69835"),
            StiColor.Get("#796523")
        };

        public override Color[] Column7Colors => new Color[]
        {
            StiColor.Get("#f1e6d8"),
            StiColor.Get("#e4ceb1"),
            StiColor.Get("#d7b68b"),
            StiColor.Get("#8c642f"),
            StiColor.Get("#5d431f")
        };

        public override Color[] Column8Colors => new Color[]
        {
            StiColor.Get("#eee9e3"),
            StiColor.Get("#ded3c8"),
            StiColor.Get("#cdbdad"),
            StiColor.Get("#886d52"),
            StiColor.Get("#5b4936")
        };

        public override Color[] Column9Colors => new Color[]
        {
            StiColor.Get("#eedcd7"),
            StiColor.Get("#debaaf"),
            StiColor.Get("#ce9888"),
            StiColor.Get("#7b4332"),
            StiColor.Get("#522c21")
        };

        public override Color[] Column10Colors => new Color[]
        {
            StiColor.Get("#eeebe4"),
            StiColor.Get("#ded7ca"),
            StiColor.Get("#cdc4af"),
            StiColor.Get("#887855"),
            StiColor.Get("#5b5038")
        };

        /// <summary>
        /// Ten colors, like HeaderColors. Some strings have eight hex digits and the rest six, so
        /// StiColor.Get is given both lengths in this one array.
        /// </summary>
        public override Color[] FooterColors => new Color[]
        {
            StiColor.Get("#c00000"),
            StiColor.Get("#ffff0000"),
            StiColor.Get("#ffffc000"),
            StiColor.Get("#ffffff00"),
            StiColor.Get("#92d050"),
            StiColor.Get("#00b050"),
            StiColor.Get("#00b0f0"),
            StiColor.Get("#0070c0"),
            StiColor.Get("#002060"),
            StiColor.Get("#7030a0")
        };
        #endregion
    }
}
