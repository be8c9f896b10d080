/*
 * Supplies the palette named "Vapor Trail" by overriding the abstract color properties of
 * StiRibbonTheme. Each property returns a freshly built array whose hex strings are parsed by
 * StiColor.Get on every read, so no instance data exists and concurrent reads share nothing. The
 * arrays hold ten header colors, five shades in each of ten columns, and ten footer colors.
 */
using System.Drawing;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// Sealed; any change to this palette has to be made here.
    /// </summary>
    public sealed class StiVaporTrailRibbonTheme : StiRibbonTheme
    {
        #region Properties.Abstract
        /// <summary>
        /// The name has a space in it, so anything matching themes by name has to compare the whole
        /// string, including the space.
        /// </summary>
        public override string Name => "Vapor Trail";

        /// <summary>
        /// Ten colors, one per Column property in count. Each read returns a separate array, so
        /// editing one result leaves later reads unchanged.
        /// </summary>
        public override Color[] HeaderColors => new Color[]
        {
            StiColor.Get("#ffffff"),
            StiColor.Get("#000000"),
            StiColor.Get("#dadada"),
            StiColor.Get("#454545"),
            StiColor.Get("#df2e28"),
            StiColor.Get("#fe801a"),
            StiColor.Get("#e9bf35"),
            StiColor.Get("#81bb42"),
            StiColor.Get("#32c7a9"),
            StiColor.Get("#4a9bdc")
        };

        /// <summary>
        /// Grey column repeated verbatim in the Slate, Slice and View themes.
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
        /// Picks up at #7f7f7f, the last Column1 shade, and darkens to #0c0c0c.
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
        /// Identical to Column3 of the Slate theme.
        /// </summary>
        public override Color[] Column3Colors => new Color[]
        {
            StiColor.Get("#c4c4c4"),
            StiColor.Get("#a3a3a3"),
            StiColor.Get("#6d6d6d"),
            StiColor.Get("#363636"),
            StiColor.Get("#151515")
        };
        
        /// <summary>
        /// Another grey run, ordered like the rest from lightest (#d9d9d9) to darkest (#222222).
        /// </summary>
        public override Color[] Column4Colors => new Color[]
        {
            StiColor.Get("#d9d9d9"),
            StiColor.Get("#b4b4b4"),
            StiColor.Get("#8f8f8f"),
            StiColor.Get("#333333"),
            StiColor.Get("#222222")
        };

        public override Color[] Column5Colors => new Color[]
        {
            StiColor.Get("#f8d5d4"),
            StiColor.Get("#f2aba9"),
            StiColor.Get("#eb817e"),
            StiColor.Get("#ab1e19"),
            StiColor.Get("#721411")
        };

        public override Color[] Column6Colors => new Color[]
        {
            StiColor.Get("#fee5d1"),
            StiColor.Get("#fecca3"),
            StiColor.Get("#feb275"),
            StiColor.Get("#d15e00"),
            StiColor.Get("#8b3e00")
        };

        public override Color[] Column7Colors => new Color[]
        {
            StiColor.Get("#faf2d6"),
            StiColor.Get("#f6e5ae"),
            StiColor.Get("#f1d885"),
            StiColor.Get("#c19915"),
            StiColor.Get("#80660e")
        };

        public override Color[] Column8Colors => new Color[]
        {
            StiColor.Get("#e5f1d9"),
            StiColor.Get("#cce4b3"),
            StiColor.Get("#b3d68d"),
            StiColor.Get("#608c31"),
            StiColor.Get("#405d20")
        };

        public override Color[] Column9Colors => new Color[]
        {
            StiColor.Get("#d5f4ee"),
            StiColor.Get("#abeadd"),
            StiColor.Get("#81dfcc"),
            StiColor.Get("#25957e"),
            StiColor.Get("#186354")
        };

        public override Color[] Column10Colors => new Color[]
        {
            StiColor.Get("#daebf8"),
            StiColor.Get("#b6d7f1"),
            StiColor.Get("#92c3e9"),
            StiColor.Get("#2376b8"),
            StiColor.Get("#174e7b")
        };

        /// <summary>
        /// Mixes eight-digit and six-digit hex strings, so StiColor.Get is given both lengths here.
        /// The set of ten values matches the footer of the other themes.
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
