/*
 * Supplies the palette named "View" as a StiRibbonTheme subclass whose color properties are all
 * computed on read. Each property allocates a new array and parses its hex strings through
 * StiColor.Get, so the class keeps no state between calls. Its layout matches its sibling themes:
 * ten header colors, ten five-shade columns, and ten footer colors.
 */
using System.Drawing;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// Sealed, so these overrides are final.
    /// </summary>
    public sealed class StiViewRibbonTheme : StiRibbonTheme
    {
        #region Properties.Abstract
        /// <summary>
        /// Constant name returned as a literal; reading it allocates nothing.
        /// </summary>
        public override string Name => "View";

        /// <summary>
        /// Ten colors with the same count as the Column properties. Reading it twice yields two
        /// distinct arrays, so reference comparison between reads is false.
        /// </summary>
        public override Color[] HeaderColors => new Color[]
        {
            StiColor.Get("#ffffff"),
            StiColor.Get("#000000"),
            StiColor.Get("#d6d3cc"),
            StiColor.Get("#46464a"),
            StiColor.Get("#6f6f74"),
            StiColor.Get("#92a9b9"),
            StiColor.Get("#a7b789"),
            StiColor.Get("#b9a489"),
            StiColor.Get("#8d6374"),
            StiColor.Get("#9b7362")
        };

        /// <summary>
        /// The grey column common to all four themes here, stepping down from #f2f2f2 to #7f7f7f.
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
        /// Begins on Column1's last shade and ends at #0c0c0c, the darkest grey.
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
        /// Each column from here on carries its own tint, ordered from the lightest shade to the
        /// darkest.
        /// </summary>
        public override Color[] Column3Colors => new Color[]
        {
            StiColor.Get("#c3bfb4"),
            StiColor.Get("#a7a192"),
            StiColor.Get("#736d5d"),
            StiColor.Get("#39362e"),
            StiColor.Get("#171512")
        };

        public override Color[] Column4Colors => new Color[]
        {
            StiColor.Get("#d9d9db"),
            StiColor.Get("#b3b3b7"),
            StiColor.Get("#8e8e94"),
            StiColor.Get("#343437"),
            StiColor.Get("#232325")
        };
        
        /// <summary>
        /// Like Column4, a near-grey run: its first three shades are light and its last two drop to
        /// #535357 and #37373a.
        /// </summary>
        public override Color[] Column5Colors => new Color[]
        {
            StiColor.Get("#e2e2e3"),
            StiColor.Get("#c5c5c7"),
            StiColor.Get("#a8a8ab"),
            StiColor.Get("#535357"),
            StiColor.Get("#37373a")
        };

        public override Color[] Column6Colors => new Color[]
        {
            StiColor.Get("#e9edf1"),
            StiColor.Get("#d3dce3"),
            StiColor.Get("#bdcbd4"),
            StiColor.Get("#618097"),
            StiColor.Get("#405564")
        };

        public override Color[] Column7Colors => new Color[]
        {
            StiColor.Get("#edf0e7"),
            StiColor.Get("#dbe2cf"),
            StiColor.Get("#cad3b8"),
            StiColor.Get("#80955a"),
            StiColor.Get("#55633c")
        };

        public override Color[] Column8Colors => new Color[]
        {
            StiColor.Get("#f1ece7"),
            StiColor.Get("#e3dacf"),
            StiColor.Get("#d4c8b8"),
            StiColor.Get("#977c59"),
            StiColor.Get("#65533b")
        };

        public override Color[] Column9Colors => new Color[]
        {
            StiColor.Get("#e8dfe3"),
            StiColor.Get("#d2bfc7"),
            StiColor.Get("#bc9fab"),
            StiColor.Get("#694a57"),
            StiColor.Get("#46313a")
        };

        public override Color[] Column10Colors => new Color[]
        {
            StiColor.Get("#ebe2df"),
            StiColor.Get("#d7c6c0"),
            StiColor.Get("#c3aaa0"),
            StiColor.Get("#745649"),
            StiColor.Get("#4d3930")
        };
        
        /// <summary>
        /// Ten colors with the same values as the other themes' footers. Some strings have eight
        /// hex digits and others six, and StiColor.Get receives both lengths in this array.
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
