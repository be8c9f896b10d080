/*
 * Supplies named colour palettes for a ribbon control: the abstract StiRibbonTheme declares a Name
 * and twelve Color arrays, and the sealed Parcel, Quotable, Retrospect and Savon themes fill them
 * from hex strings passed to StiColor.Get. Every array property is expression-bodied with a
 * collection expression, so each read calls StiColor.Get again and builds a fresh array. A caller
 * can change the array it receives without changing the theme or later reads, but reading a
 * property inside a loop repeats the conversion work. The shown themes return ten header entries,
 * ten footer entries and five entries for each column array, and nothing in the base class
 * enforces those lengths.
 */
using Stimulsoft.Base.Drawing;
using System.Drawing;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// Theme whose only state is its constant strings, so one instance behaves the same as any
    /// other and can be shared freely.
    /// </summary>
    public sealed class StiParcelRibbonTheme : StiRibbonTheme
    {
        /// <summary>
        /// Name is also what the inherited ToString returns, so this text appears wherever the
        /// theme is converted to a string.
        /// </summary>
        public override string Name => "Parcel";

        /// <summary>
        /// Ten entries, grouped in pairs by blank lines; the trailing index comments mark where
        /// each colour lands and must be renumbered if an entry is inserted or removed.
        /// </summary>
        public override System.Drawing.Color[] HeaderColors => [
            StiColor.Get("#ffffff"), //0
                StiColor.Get("#000000"), //1

                StiColor.Get("#e8e3ce"), //2
                StiColor.Get("#4a5356"), //3

                StiColor.Get("#f6a21d"), //4
                StiColor.Get("#9bafb5"), //5

                StiColor.Get("#c96731"), //6
                StiColor.Get("#9ca383"), //7

                StiColor.Get("#87795d"), //8
                StiColor.Get("#a0988c"), //9
            ];

        /// <summary>
        /// Five grey steps that run from light at index 0 to dark at index 4; all four themes use
        /// these same five strings.
        /// </summary>
        public override Color[] Column1Colors => [
            StiColor.Get("#f2f2f2"), //0
                StiColor.Get("#d8d8d8"), //1
                StiColor.Get("#bfbfbf"), //2
                StiColor.Get("#a5a5a5"), //3
                StiColor.Get("#7f7f7f"), //4
            ];

        /// <summary>
        /// Index 0 repeats the value at index 4 of Column1Colors, so the two arrays read as one
        /// continuous grey ramp; this array is also the same in all four themes.
        /// </summary>
        public override Color[] Column2Colors => [
            StiColor.Get("#7f7f7f"), //0
                StiColor.Get("#595959"), //1
                StiColor.Get("#3f3f3f"), //2
                StiColor.Get("#262626"), //3
                StiColor.Get("#0c0c0c"), //4
            ];

        /// <summary>
        /// Theme-specific ramp of five entries that grow darker from index 0 to index 4, the same
        /// ordering used by the other column arrays in this theme.
        /// </summary>
        public override Color[] Column3Colors => [
            StiColor.Get("#dad1b0"), //0
                StiColor.Get("#c5b883"), //1
                StiColor.Get("#958545"), //2
                StiColor.Get("#4a4222"), //3
                StiColor.Get("#1d1a0d"), //4
            ];

        public override Color[] Column4Colors => [
            StiColor.Get("#d9ddde"), //0
                StiColor.Get("#b3bbbe"), //1
                StiColor.Get("#8e999d"), //2
                StiColor.Get("#373e40"), //3
                StiColor.Get("#24292b"), //4
            ];

        /// <summary>
        /// Like the other column arrays, index 2 is the last light step and index 3 the first
        /// clearly dark one, with a large jump between them.
        /// </summary>
        public override Color[] Column5Colors => [
            StiColor.Get("#fdecd1"), //0
                StiColor.Get("#fbd9a4"), //1
                StiColor.Get("#f9c777"), //2
                StiColor.Get("#c67c07"), //3
                StiColor.Get("#845305"), //4
            ];

        public override Color[] Column6Colors => [
            StiColor.Get("#ebeff0"), //0
                StiColor.Get("#d7dfe1"), //1
                StiColor.Get("#c3cfd2"), //2
                StiColor.Get("#6b8890"), //3
                StiColor.Get("#475a60"), //4
            ];

        public override Color[] Column7Colors => [
            StiColor.Get("#f4e0d5"), //0
                StiColor.Get("#eac1ab"), //1
                StiColor.Get("#e0a381"), //2
                StiColor.Get("#964d24"), //3
                StiColor.Get("#643318"), //4
            ];

        public override Color[] Column8Colors => [
            StiColor.Get("#ebece6"), //0
                StiColor.Get("#d7dacd"), //1
                StiColor.Get("#c3c7b4"), //2
                StiColor.Get("#777e5d"), //3
                StiColor.Get("#4f543e"), //4
            ];

        public override Color[] Column9Colors => [
            StiColor.Get("#e7e4dd"), //0
                StiColor.Get("#d0cabc"), //1
                StiColor.Get("#b9af9a"), //2
                StiColor.Get("#655a45"), //3
                StiColor.Get("#433c2e"), //4
            ];

        /// <summary>
        /// Last of the ten column arrays, so the column count equals the header count of ten.
        /// </summary>
        public override Color[] Column10Colors => [
            StiColor.Get("#eceae7"), //0
                StiColor.Get("#d9d5d1"), //1
                StiColor.Get("#c6c1ba"), //2
                StiColor.Get("#7b7265"), //3
                StiColor.Get("#524c43"), //4
            ];

        /// <summary>
        /// Identical in Parcel, Quotable and Savon; entries 1 to 3 are written as eight-digit
        /// strings while the rest use six digits, and StiColor.Get alone decides how each form is
        /// read.
        /// </summary>
        public override Color[] FooterColors => [
            StiColor.Get("#c00000"), //0
                StiColor.Get("#ffff0000"), //1
                StiColor.Get("#ffffc000"), //2
                StiColor.Get("#ffffff00"), //3
                StiColor.Get("#92d050"), //4
                StiColor.Get("#00b050"), //5
                StiColor.Get("#00b0f0"), //6
                StiColor.Get("#0070c0"), //7
                StiColor.Get("#002060"), //8
                StiColor.Get("#7030a0"), //9
            ];
    }

    /// <summary>
    /// Second theme, which follows the same layout: ten header colours, ten five-step column ramps
    /// and ten footer colours.
    /// </summary>
    public sealed class StiQuotableRibbonTheme : StiRibbonTheme
    {
        /// <summary>
        /// Used as the display text through ToString.
        /// </summary>
        public override string Name => "Quotable";

        /// <summary>
        /// Same pairwise grouping as the other themes, with the first pair kept as the same two
        /// strings in every theme.
        /// </summary>
        public override Color[] HeaderColors => [
            StiColor.Get("#ffffff"), //0
                StiColor.Get("#000000"), //1

                StiColor.Get("#636363"), //2
                StiColor.Get("#212121"), //3

                StiColor.Get("#00c6bb"), //4
                StiColor.Get("#6feba0"), //5

                StiColor.Get("#b6df5e"), //6
                StiColor.Get("#efb251"), //7

                StiColor.Get("#ef755f"), //8
                StiColor.Get("#ed515c"), //9
            ];

        /// <summary>
        /// Shared grey ramp, unchanged from the other themes.
        /// </summary>
        public override Color[] Column1Colors => [
            StiColor.Get("#f2f2f2"), //0
                StiColor.Get("#d8d8d8"), //1
                StiColor.Get("#bfbfbf"), //2
                StiColor.Get("#a5a5a5"), //3
                StiColor.Get("#7f7f7f"), //4
            ];

        /// <summary>
        /// Shared dark grey ramp, starting at the value Column1Colors ends with.
        /// </summary>
        public override Color[] Column2Colors => [
            StiColor.Get("#7f7f7f"), //0
                StiColor.Get("#595959"), //1
                StiColor.Get("#3f3f3f"), //2
                StiColor.Get("#262626"), //3
                StiColor.Get("#0c0c0c"), //4
            ];

        /// <summary>
        /// Unlike most other themes here, this ramp is made only of neutral grey values, each with
        /// equal hex digit pairs.
        /// </summary>
        public override Color[] Column3Colors => [
            StiColor.Get("#dfdfdf"), //0
                StiColor.Get("#c0c0c0"), //1
                StiColor.Get("#a1a1a1"), //2
                StiColor.Get("#4a4a4a"), //3
                StiColor.Get("#313131"), //4
            ];

        /// <summary>
        /// A second neutral grey ramp, again ordered from lightest at index 0 to darkest at index
        /// 4.
        /// </summary>
        public override Color[] Column4Colors => [
            StiColor.Get("#e8e8e8"), //0
                StiColor.Get("#c7c7c7"), //1
                StiColor.Get("#909090"), //2
                StiColor.Get("#585858"), //3
                StiColor.Get("#373737"), //4
            ];

        public override Color[] Column5Colors => [
            StiColor.Get("#c0fffb"), //0
                StiColor.Get("#82fef8"), //1
                StiColor.Get("#43fff4"), //2
                StiColor.Get("#00948c"), //3
                StiColor.Get("#00635d"), //4
            ];

        public override Color[] Column6Colors => [
            StiColor.Get("#e2fbec"), //0
                StiColor.Get("#c5f7d9"), //1
                StiColor.Get("#a8f2c5"), //2
                StiColor.Get("#23e06d"), //3
                StiColor.Get("#159748"), //4
            ];

        /// <summary>
        /// The different line layout of this collection expression has no effect on the resulting
        /// array; it still has five entries indexed 0 to 4.
        /// </summary>
        public override Color[] Column7Colors =>
                [
        StiColor.Get("#f0f8de"), //0
                StiColor.Get("#e1f2be"), //1
                StiColor.Get("#d3eb9e"), //2
                StiColor.Get("#93c627"), //3
                StiColor.Get("#62841a"), //4
            ];

        public override Color[] Column8Colors => [
            StiColor.Get("#fbefdc"), //0
                StiColor.Get("#f8e0b9"), //1
                StiColor.Get("#f5d096"), //2
                StiColor.Get("#db8e14"), //3
                StiColor.Get("#925f0d"), //4
            ];

        public override Color[] Column9Colors => [
            StiColor.Get("#fbe3df"), //0
                StiColor.Get("#f8c7bf"), //1
                StiColor.Get("#f5ac9f"), //2
                StiColor.Get("#e33616"), //3
                StiColor.Get("#97240f"), //4
            ];

        public override Color[] Column10Colors => [
            StiColor.Get("#fbdcde"), //0
                StiColor.Get("#f7b9bd"), //1
                StiColor.Get("#f4969d"), //2
                StiColor.Get("#d81624"), //3
                StiColor.Get("#900e18"), //4
            ];

        /// <summary>
        /// Same ten strings, in the same order, as the Parcel and Savon footer arrays.
        /// </summary>
        public override Color[] FooterColors =>
            [
        StiColor.Get("#c00000"), //0
                StiColor.Get("#ffff0000"), //1
                StiColor.Get("#ffffc000"), //2
                StiColor.Get("#ffffff00"), //3
                StiColor.Get("#92d050"), //4
                StiColor.Get("#00b050"), //5
                StiColor.Get("#00b0f0"), //6
                StiColor.Get("#0070c0"), //7
                StiColor.Get("#002060"), //8
                StiColor.Get("#7030a0"), //9
            ];
    }

    /// <summary>
    /// Theme that spells StiColor with its full namespace in its header and footer arrays; that
    /// resolves to the same type as the short name imported by the using directive.
    /// </summary>
    public sealed class StiRetrospectRibbonTheme : StiRibbonTheme
    {
        /// <summary>
        /// Display name, returned by ToString.
        /// </summary>
        public override string Name => "Retrospect";

        /// <summary>
        /// Ten entries in five pairs, with the first pair repeating the strings that every theme in
        /// this code uses.
        /// </summary>
        public override Color[] HeaderColors =>
            [
        Stimulsoft.Base.Drawing.StiColor.Get("#ffffff"), //0
                Stimulsoft.Base.Drawing.StiColor.Get("#000000"), //1

                Stimulsoft.Base.Drawing.StiColor.Get("#ccddea"), //2
                Stimulsoft.Base.Drawing.StiColor.Get("#637052"), //3

                Stimulsoft.Base.Drawing.StiColor.Get("#e48312"), //4
                Stimulsoft.Base.Drawing.StiColor.Get("#bd582c"), //5

                Stimulsoft.Base.Drawing.StiColor.Get("#865640"), //6
                Stimulsoft.Base.Drawing.StiColor.Get("#9b8357"), //7

                Stimulsoft.Base.Drawing.StiColor.Get("#c2bc80"), //8
                Stimulsoft.Base.Drawing.StiColor.Get("#94a088"), //9
            ];

        /// <summary>
        /// Shared light grey ramp, identical in all four themes.
        /// </summary>
        public override Color[] Column1Colors => [
            StiColor.Get("#f2f2f2"), //0
                StiColor.Get("#d8d8d8"), //1
                StiColor.Get("#bfbfbf"), //2
                StiColor.Get("#a5a5a5"), //3
                StiColor.Get("#7f7f7f"), //4
            ];

        /// <summary>
        /// Shared dark grey ramp whose first entry matches the last entry of Column1Colors.
        /// </summary>
        public override Color[] Column2Colors => [
            StiColor.Get("#7f7f7f"), //0
                StiColor.Get("#595959"), //1
                StiColor.Get("#3f3f3f"), //2
                StiColor.Get("#262626"), //3
                StiColor.Get("#0c0c0c"), //4
            ];

        /// <summary>
        /// Here index 4 is very close to black, so the dark end of this ramp is much darker than in
        /// most of the theme's other columns.
        /// </summary>
        public override Color[] Column3Colors => [
            StiColor.Get("#acc8dd"), //0
                StiColor.Get("#7ea9ca"), //1
                StiColor.Get("#3f739b"), //2
                StiColor.Get("#1f394d"), //3
                StiColor.Get("#0c171f"), //4
            ];

        public override Color[] Column4Colors => [
            StiColor.Get("#e0e4da"), //0
                StiColor.Get("#c1c9b6"), //1
                StiColor.Get("#a2ae91"), //2
                StiColor.Get("#4a533d"), //3
                StiColor.Get("#313829"), //4
            ];

        public override Color[] Column5Colors => [
            StiColor.Get("#fbe6ce"), //0
                StiColor.Get("#f7cd9d"), //1
                StiColor.Get("#f3b46c"), //2
                StiColor.Get("#ab620d"), //3
                StiColor.Get("#724108"), //4
            ];

        public override Color[] Column6Colors => [
            StiColor.Get("#f4dcd2"), //0
                StiColor.Get("#eabaa5"), //1
                StiColor.Get("#df9778"), //2
                StiColor.Get("#8d4220"), //3
                StiColor.Get("#5e2c16"), //4
            ];

        public override Color[] Column7Colors => [
            StiColor.Get("#eadbd4"), //0
                StiColor.Get("#d6b8aa"), //1
                StiColor.Get("#c29580"), //2
                StiColor.Get("#644030"), //3
                StiColor.Get("#432b20"), //4
            ];

        public override Color[] Column8Colors => [
            StiColor.Get("#ebe6dc"), //0
                StiColor.Get("#d8cdba"), //1
                StiColor.Get("#c5b598"), //2
                StiColor.Get("#746241"), //3
                StiColor.Get("#4d412b"), //4
            ];

        public override Color[] Column9Colors => [
            StiColor.Get("#f2f1e5"), //0
                StiColor.Get("#e6e4cc"), //1
                StiColor.Get("#dad6b2"), //2
                StiColor.Get("#a39b4e"), //3
                StiColor.Get("#6c6734"), //4
            ];

        /// <summary>
        /// Tenth column ramp; like the rest, it is rebuilt on every read, so the array a caller
        /// holds is never shared with another caller.
        /// </summary>
        public override Color[] Column10Colors =>
            [
        StiColor.Get("#e9ebe7"), //0
                StiColor.Get("#d4d9cf"), //1
                StiColor.Get("#bec6b7"), //2
                StiColor.Get("#6f7b62"), //3
                StiColor.Get("#4a5241"), //4
            ];

        /// <summary>
        /// Same colour sequence as the other themes, but entries 1 to 3 use six-digit strings where
        /// the others use eight; whether they convert to the same Color depends on StiColor.Get.
        /// </summary>
        public override Color[] FooterColors => [
            Stimulsoft.Base.Drawing.StiColor.Get("#c00000"), //0
                Stimulsoft.Base.Drawing.StiColor.Get("#ff0000"), //1
                Stimulsoft.Base.Drawing.StiColor.Get("#ffc000"), //2
                Stimulsoft.Base.Drawing.StiColor.Get("#ffff00"), //3
                Stimulsoft.Base.Drawing.StiColor.Get("#92d050"), //4
                Stimulsoft.Base.Drawing.StiColor.Get("#00b050"), //5
                Stimulsoft.Base.Drawing.StiColor.Get("#00b0f0"), //6
                Stimulsoft.Base.Drawing.StiColor.Get("#0070c0"), //7
                Stimulsoft.Base.Drawing.StiColor.Get("#002060"), //8
                Stimulsoft.Base.Drawing.StiColor.Get("#7030a0"), //9
            ];
    }

    /// <summary>
    /// Contract for a ribbon palette: a display name plus a header array, ten column arrays and a
    /// footer array, all read-only properties with no setters. Subclasses decide how each array is
    /// produced. The shown subclasses rebuild their arrays on every access, so callers should not
    /// expect the same array instance on two reads.
    /// </summary>
    public abstract class StiRibbonTheme
    {
        /// <summary>
        /// Identifies the theme; the base class does not check it for null or uniqueness.
        /// </summary>
        public abstract string Name { get; }

        /// <summary>
        /// Forwards to Name so that lists, bindings or string formatting that fall back to ToString
        /// show the theme's name instead of its type name.
        /// </summary>
        public override string ToString() => Name;

        /// <summary>
        /// In the shown themes, ten colours indexed 0 to 9.
        /// </summary>
        public abstract Color[] HeaderColors { get; }

        /// <summary>
        /// The first of ten column arrays; in the shown themes each holds five colours ordered from
        /// light at index 0 to dark at index 4.
        /// </summary>
        public abstract Color[] Column1Colors { get; }

        public abstract Color[] Column2Colors { get; }

        public abstract Color[] Column3Colors { get; }

        public abstract Color[] Column4Colors { get; }

        public abstract Color[] Column5Colors { get; }

        public abstract Color[] Column6Colors { get; }

        public abstract Color[] Column7Colors { get; }

        public abstract Color[] Column8Colors { get; }

        public abstract Color[] Column9Colors { get; }

        /// <summary>
        /// Declared separately instead of as an indexed collection, so code that selects a column
        /// by number has to map that number to one of these ten properties itself.
        /// </summary>
        public abstract Color[] Column10Colors { get; }

        /// <summary>
        /// In the shown themes, ten colours indexed 0 to 9, nearly the same sequence in every
        /// theme.
        /// </summary>
        public abstract Color[] FooterColors { get; }
    }

    /// <summary>
    /// Theme whose tinted columns lean to blue and green values; it has the same structure as the
    /// other three themes.
    /// </summary>
    public sealed class StiSavonRibbonTheme : StiRibbonTheme
    {
        /// <summary>
        /// Display name, returned by ToString.
        /// </summary>
        public override string Name => "Savon";

        /// <summary>
        /// Ten entries in five pairs, with index comments marking each position.
        /// </summary>
        public override Color[] HeaderColors => [
            StiColor.Get("#ffffff"), //0
                StiColor.Get("#000000"), //1

                StiColor.Get("#e3ded1"), //2
                StiColor.Get("#1485a4"), //3

                StiColor.Get("#1cade4"), //4
                StiColor.Get("#2683c6"), //5

                StiColor.Get("#27ced7"), //6
                StiColor.Get("#42ba97"), //7

                StiColor.Get("#3e8853"), //8
                StiColor.Get("#62a39f"), //9
            ];

        /// <summary>
        /// Shared grey ramp, the same in all four themes.
        /// </summary>
        public override Color[] Column1Colors => [
            StiColor.Get("#f2f2f2"), //0
                StiColor.Get("#d8d8d8"), //1
                StiColor.Get("#bfbfbf"), //2
                StiColor.Get("#a5a5a5"), //3
                StiColor.Get("#7f7f7f"), //4
            ];

        /// <summary>
        /// Shared dark ramp continuing from Column1Colors.
        /// </summary>
        public override Color[] Column2Colors => [
            StiColor.Get("#7f7f7f"), //0
                StiColor.Get("#595959"), //1
                StiColor.Get("#3f3f3f"), //2
                StiColor.Get("#262626"), //3
                StiColor.Get("#0c0c0c"), //4
            ];

        /// <summary>
        /// Index 4 is nearly black, so this ramp ends darker than the theme's other tinted columns.
        /// </summary>
        public override Color[] Column3Colors => [
            StiColor.Get("#d2cab5"), //0
                StiColor.Get("#b9ad8d"), //1
                StiColor.Get("#877852"), //2
                StiColor.Get("#433c29"), //3
                StiColor.Get("#1b1810"), //4
            ];

        /// <summary>
        /// Ramp of five steps; index 3 is sharply darker than index 2, the same jump seen across
        /// the column arrays.
        /// </summary>
        public override Color[] Column4Colors => [
            StiColor.Get("#c4ecf7"), //0
                StiColor.Get("#8adaf0"), //1
                StiColor.Get("#50c8e9"), //2
                StiColor.Get("#0e637b"), //3
                StiColor.Get("#094252"), //4
            ];

        public override Color[] Column5Colors => [
            StiColor.Get("#d1eef9"), //0
                StiColor.Get("#a4def4"), //1
                StiColor.Get("#76cdee"), //2
                StiColor.Get("#1482ab"), //3
                StiColor.Get("#0d5672"), //4
            ];

        public override Color[] Column6Colors => [
            StiColor.Get("#d1e6f6"), //0
                StiColor.Get("#a3ceed"), //1
                StiColor.Get("#75b5e4"), //2
                StiColor.Get("#1c6294"), //3
                StiColor.Get("#124163"), //4
            ];

        public override Color[] Column7Colors => [
            StiColor.Get("#d3f5f7"), //0
                StiColor.Get("#a8ebef"), //1
                StiColor.Get("#7ce1e7"), //2
                StiColor.Get("#1d9aa1"), //3
                StiColor.Get("#13676b"), //4
            ];

        public override Color[] Column8Colors => [
            StiColor.Get("#d8f1ea"), //0
                StiColor.Get("#b2e3d5"), //1
                StiColor.Get("#8cd6c0"), //2
                StiColor.Get("#318b71"), //3
                StiColor.Get("#215d4b"), //4
            ];

        public override Color[] Column9Colors => [
            StiColor.Get("#d4ebda"), //0
                StiColor.Get("#a9d7b6"), //1
                StiColor.Get("#7ec492"), //2
                StiColor.Get("#2e663e"), //3
                StiColor.Get("#1e4429"), //4
            ];

        /// <summary>
        /// Final column ramp, which brings the theme's column arrays to ten, matching its ten
        /// header colours.
        /// </summary>
        public override Color[] Column10Colors => [
            StiColor.Get("#dfeceb"), //0
                StiColor.Get("#c0dad8"), //1
                StiColor.Get("#a0c7c5"), //2
                StiColor.Get("#487b78"), //3
                StiColor.Get("#305250"), //4
            ];

        /// <summary>
        /// Same strings and order as the Parcel and Quotable footer arrays, including the
        /// eight-digit forms at entries 1 to 3.
        /// </summary>
        public override Color[] FooterColors =>
            [
        StiColor.Get("#c00000"), //0
                StiColor.Get("#ffff0000"), //1
                StiColor.Get("#ffffc000"), //2
                StiColor.Get("#ffffff00"), //3
                StiColor.Get("#92d050"), //4
                StiColor.Get("#00b050"), //5
                StiColor.Get("#00b0f0"), //6
                StiColor.Get("#0070c0"), //7
                StiColor.Get("#002060"), //8
                StiColor.Get("#7030a0"), //9
            ];
    }
}
