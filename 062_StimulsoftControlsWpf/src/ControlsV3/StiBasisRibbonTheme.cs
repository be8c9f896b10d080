/*
 * Supplies one fixed palette, named "Basis", by overriding the members of StiRibbonTheme with
 * constant hex strings that StiColor.Get turns into System.Drawing.Color values. Every property is
 * expression-bodied, so each read builds a new array and calls StiColor.Get once per entry.
 * Nothing is cached or shared between reads, and the order in which callers read the properties
 * does not matter. The palette is a ten-entry header row, ten five-entry column arrays and a
 * ten-entry footer row.
 */
namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// Because the class is sealed, no subclass can change this palette; a variant has to derive
    /// from StiRibbonTheme itself.
    /// </summary>
    public sealed class StiBasisRibbonTheme : StiRibbonTheme
    {
        #region Properties.Override
        /// <summary>
        /// A fixed string returned on every read; it is the only member here that is not a color
        /// array.
        /// </summary>
        public override string Name => "Basis";

        /// <summary>
        /// Ten entries, the same number as the ColumnNColors properties below. Because each read
        /// returns a new array, a caller that edits the result changes only its own copy. Index 0
        /// is "#ffffff" and index 1 is "#000000".
        /// </summary>
        public override System.Drawing.Color[] HeaderColors => new[] {
            Base.Drawing.StiColor.Get("#ffffff"),
            Base.Drawing.StiColor.Get("#000000"),
            Base.Drawing.StiColor.Get("#dddddd"),
            Base.Drawing.StiColor.Get("#565349"),
            Base.Drawing.StiColor.Get("#a6b727"),
            Base.Drawing.StiColor.Get("#df5327"),
            Base.Drawing.StiColor.Get("#fe9e00"),
            Base.Drawing.StiColor.Get("#418ab3"),
            Base.Drawing.StiColor.Get("#d7d447"),
            Base.Drawing.StiColor.Get("#818183")
        };

        /// <summary>
        /// Each column array in this class has five entries. Here the hex values fall from
        /// "#f2f2f2" at index 0 to "#7f7f7f" at index 4, so the array runs from lightest to
        /// darkest.
        /// </summary>
        public override System.Drawing.Color[] Column1Colors => new[] {
            Base.Drawing.StiColor.Get("#f2f2f2"),
            Base.Drawing.StiColor.Get("#d8d8d8"),
            Base.Drawing.StiColor.Get("#bfbfbf"),
            Base.Drawing.StiColor.Get("#a5a5a5"),
            Base.Drawing.StiColor.Get("#7f7f7f")
        };

        /// <summary>
        /// Starts at "#7f7f7f", which is the last entry of Column1Colors, and carries on down to
        /// "#0c0c0c".
        /// </summary>
        public override System.Drawing.Color[] Column2Colors => new[]
        {
            Base.Drawing.StiColor.Get("#7f7f7f"),
            Base.Drawing.StiColor.Get("#595959"),
            Base.Drawing.StiColor.Get("#3f3f3f"),
            Base.Drawing.StiColor.Get("#262626"),
            Base.Drawing.StiColor.Get("#0c0c0c")
        };

        public override System.Drawing.Color[] Column3Colors => new[] {
            Base.Drawing.StiColor.Get("#c6c6c6"),
            Base.Drawing.StiColor.Get("#a5a5a5"),
            Base.Drawing.StiColor.Get("#6e6e6e"),
            Base.Drawing.StiColor.Get("#373737"),
            Base.Drawing.StiColor.Get("#161616")
        };

        public override System.Drawing.Color[] Column4Colors => new[] {
            Base.Drawing.StiColor.Get("#deddd9"),
            Base.Drawing.StiColor.Get("#bebbb3"),
            Base.Drawing.StiColor.Get("#9e9a8d"),
            Base.Drawing.StiColor.Get("#403e36"),
            Base.Drawing.StiColor.Get("#2b2924")
        };

        /// <summary>
        /// Runs from "#f0f4cf" at index 0 to "#535b13" at index 4. Columns 3 to 10 in this class
        /// all keep the same light-to-dark order, so index 0 is always the palest shade.
        /// </summary>
        public override System.Drawing.Color[] Column5Colors => new[] {
            Base.Drawing.StiColor.Get("#f0f4cf"),
            Base.Drawing.StiColor.Get("#e1eaa0"),
            Base.Drawing.StiColor.Get("#d3e070"),
            Base.Drawing.StiColor.Get("#7c891d"),
            Base.Drawing.StiColor.Get("#535b13")
        };

        public override System.Drawing.Color[] Column6Colors => new[] {
            Base.Drawing.StiColor.Get("#f8dcd3"),
            Base.Drawing.StiColor.Get("#f2baa8"),
            Base.Drawing.StiColor.Get("#eb977d"),
            Base.Drawing.StiColor.Get("#ab3c19"),
            Base.Drawing.StiColor.Get("#722810")
        };

        public override System.Drawing.Color[] Column7Colors => new[] {
            Base.Drawing.StiColor.Get("#ffebcb"),
            Base.Drawing.StiColor.Get("#ffd898"),
            Base.Drawing.StiColor.Get("#fec465"),
            Base.Drawing.StiColor.Get("#be7600"),
            Base.Drawing.StiColor.Get("#7f4f00")
        };

        public override System.Drawing.Color[] Column8Colors => new[] {
            Base.Drawing.StiColor.Get("#d7e7f0"),
            Base.Drawing.StiColor.Get("#b0d0e2"),
            Base.Drawing.StiColor.Get("#89b9d4"),
            Base.Drawing.StiColor.Get("#306786"),
            Base.Drawing.StiColor.Get("#204559")
        };

        public override System.Drawing.Color[] Column9Colors => new[] {
            Base.Drawing.StiColor.Get("#f7f6da"),
            Base.Drawing.StiColor.Get("#efedb5"),
            Base.Drawing.StiColor.Get("#e7e590"),
            Base.Drawing.StiColor.Get("#b0ad26"),
            Base.Drawing.StiColor.Get("#757319")
        };

        public override System.Drawing.Color[] Column10Colors => new[] {
            Base.Drawing.StiColor.Get("#e5e5e6"),
            Base.Drawing.StiColor.Get("#cccccd"),
            Base.Drawing.StiColor.Get("#b3b3b4"),
            Base.Drawing.StiColor.Get("#606062"),
            Base.Drawing.StiColor.Get("#404041")
        };

        /// <summary>
        /// Ten entries that match the FooterColors lists in the Bended and Berlin themes entry for
        /// entry, so a change meant for all of them has to be made in each file.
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
