/*
 * Supplies the "Circuit" palette by overriding StiRibbonTheme with constant hex strings passed
 * through StiColor.Get. Each property builds its array again on every access, so returned arrays
 * are independent and nothing is stored in the instance. The layout is a ten-color header row, ten
 * five-color columns and a ten-color footer row, the same layout as the other themes.
 */
namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// Being sealed, this theme is the last override of these members; other palettes derive from
    /// StiRibbonTheme directly.
    /// </summary>
    public sealed class StiCircuitRibbonTheme : StiRibbonTheme
    {
        #region Properties.Override
        /// <summary>
        /// A constant name returned on every read.
        /// </summary>
        public override string Name => "Circuit";

        /// <summary>
        /// Ten entries; unlike the other themes, index 2 is "#82ffff".
        /// </summary>
        public override System.Drawing.Color[] HeaderColors => new[] {
            Base.Drawing.StiColor.Get("#ffffffff"),
            Base.Drawing.StiColor.Get("#000000"),
            Base.Drawing.StiColor.Get("#82ffff"),
            Base.Drawing.StiColor.Get("#134770"),
            Base.Drawing.StiColor.Get("#9acd4c"),
            Base.Drawing.StiColor.Get("#faa93a"),
            Base.Drawing.StiColor.Get("#d35940"),
            Base.Drawing.StiColor.Get("#b258d3"),
            Base.Drawing.StiColor.Get("#63a0cc"),
            Base.Drawing.StiColor.Get("#8ac4a7")
        };

        /// <summary>
        /// Same five values as Column1Colors in every other theme, running from "#f2f2f2" to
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
        /// Begins with "#7f7f7f", the last entry of Column1Colors, and ends at "#0c0c0c"; it
        /// matches Basis and Berlin.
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
        /// Runs from "#e6ffff" at index 0 to "#00c0c0" at index 4. Columns 4 to 10 below follow the
        /// same lightest-to-darkest order.
        /// </summary>
        public override System.Drawing.Color[] Column3Colors => new[] {
            Base.Drawing.StiColor.Get("#e6ffff"),
            Base.Drawing.StiColor.Get("#cdffff"),
            Base.Drawing.StiColor.Get("#b3ffff"),
            Base.Drawing.StiColor.Get("#21fffe"),
            Base.Drawing.StiColor.Get("#00c0c0")
        };

        public override System.Drawing.Color[] Column4Colors => new[] {
            Base.Drawing.StiColor.Get("#bedcf4"),
            Base.Drawing.StiColor.Get("#7db9e9"),
            Base.Drawing.StiColor.Get("#3c96de"),
            Base.Drawing.StiColor.Get("#0e3554"),
            Base.Drawing.StiColor.Get("#092338")
        };

        public override System.Drawing.Color[] Column5Colors => new[] {
            Base.Drawing.StiColor.Get("#eaf4db"),
            Base.Drawing.StiColor.Get("#d6ebb7"),
            Base.Drawing.StiColor.Get("#c2e093"),
            Base.Drawing.StiColor.Get("#75a42e"),
            Base.Drawing.StiColor.Get("#4e6d1e")
        };

        public override System.Drawing.Color[] Column6Colors => new[] {
            Base.Drawing.StiColor.Get("#feedd7"),
            Base.Drawing.StiColor.Get("#fcdcb0"),
            Base.Drawing.StiColor.Get("#fccb88"),
            Base.Drawing.StiColor.Get("#e18405"),
            Base.Drawing.StiColor.Get("#965803")
        };

        public override System.Drawing.Color[] Column7Colors => new[] {
            Base.Drawing.StiColor.Get("#f6ddd8"),
            Base.Drawing.StiColor.Get("#edbcb2"),
            Base.Drawing.StiColor.Get("#e49b8c"),
            Base.Drawing.StiColor.Get("#a73c26"),
            Base.Drawing.StiColor.Get("#6f2819")
        };

        public override System.Drawing.Color[] Column8Colors => new[] {
            Base.Drawing.StiColor.Get("#efddf6"),
            Base.Drawing.StiColor.Get("#e0bced"),
            Base.Drawing.StiColor.Get("#d09ae4"),
            Base.Drawing.StiColor.Get("#8e2eb1"),
            Base.Drawing.StiColor.Get("#5e1f76")
        };

        public override System.Drawing.Color[] Column9Colors => new[] {
            Base.Drawing.StiColor.Get("#dfecf4"),
            Base.Drawing.StiColor.Get("#c0d9ea"),
            Base.Drawing.StiColor.Get("#a1c6e0"),
            Base.Drawing.StiColor.Get("#377aab"),
            Base.Drawing.StiColor.Get("#255172")
        };

        public override System.Drawing.Color[] Column10Colors => new[] {
            Base.Drawing.StiColor.Get("#e7f3ed"),
            Base.Drawing.StiColor.Get("#d0e7db"),
            Base.Drawing.StiColor.Get("#b8dbca"),
            Base.Drawing.StiColor.Get("#53a67d"),
            Base.Drawing.StiColor.Get("#376f53")
        };

        /// <summary>
        /// Ten entries, one more read-time array built entry by entry with StiColor.Get, like every
        /// other property in this class.
        /// </summary>
        public override System.Drawing.Color[] FooterColors => new[] {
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
        };
        #endregion
    }
}
