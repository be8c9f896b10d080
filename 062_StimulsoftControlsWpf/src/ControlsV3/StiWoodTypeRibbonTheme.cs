/*
 * Supplies the Wood Type palette through the same StiRibbonTheme overrides as the Wisp theme, with
 * its own name and hex strings. The layout is a header row of ten colors, ten columns of five and
 * a footer row of ten, each value produced by StiColor.Get from a hex string. Every getter
 * rebuilds its array on each access, so reading a property twice gives two separate arrays, and
 * editing one leaves the theme untouched.
 */
using System.Drawing;

namespace Stimulsoft.Controls.Wpf.ControlsV3;

/// <summary>
/// Provides theme support for the Microsoft Office Wood Type theme.
/// </summary>
public sealed class StiWoodTypeRibbonTheme : StiRibbonTheme
{
    #region Properties
    /// <summary>
    /// A fixed name with an embedded space, returned on every read; there is no setter.
    /// </summary>
    public override string Name => "Wood Type";

    /// <summary>
    /// Header row of ten; entries 3 to 10 are this theme's own values, while white and black lead
    /// as in Wisp.
    /// </summary>
    public override Color[] HeaderColors => [
        Base.Drawing.StiColor.Get("#ffffff"),
        Base.Drawing.StiColor.Get("#000000"),
        Base.Drawing.StiColor.Get("#e9e5dc"),
        Base.Drawing.StiColor.Get("#696464"),
        Base.Drawing.StiColor.Get("#d34817"),
        Base.Drawing.StiColor.Get("#9b2d1f"),
        Base.Drawing.StiColor.Get("#a28e6a"),
        Base.Drawing.StiColor.Get("#956251"),
        Base.Drawing.StiColor.Get("#918485"),
        Base.Drawing.StiColor.Get("#855d5d")
    ];

    /// <summary>
    /// The two grey columns are identical to Wisp's, so only Column3 onward tells the themes apart
    /// below the header.
    /// </summary>
    public override Color[] Column1Colors => [
        Base.Drawing.StiColor.Get("#f2f2f2"),
        Base.Drawing.StiColor.Get("#d8d8d8"),
        Base.Drawing.StiColor.Get("#bfbfbf"),
        Base.Drawing.StiColor.Get("#a5a5a5"),
        Base.Drawing.StiColor.Get("#7f7f7f")
    ];

    public override Color[] Column2Colors => [
        Base.Drawing.StiColor.Get("#7f7f7f"),
        Base.Drawing.StiColor.Get("#595959"),
        Base.Drawing.StiColor.Get("#3f3f3f"),
        Base.Drawing.StiColor.Get("#262626"),
        Base.Drawing.StiColor.Get("#0c0c0c")
    ];

    /// <summary>
    /// Each of these eight columns runs from a pale value to a dark one, for example #d7d0c0 down
    /// to #1b1811 here.
    /// </summary>
    public override Color[] Column3Colors => [
        Base.Drawing.StiColor.Get("#d7d0c0"),
        Base.Drawing.StiColor.Get("#bdb196"),
        Base.Drawing.StiColor.Get("#8b7b57"),
        Base.Drawing.StiColor.Get("#453d2b"),
        Base.Drawing.StiColor.Get("#1b1811")
    ];

    public override Color[] Column4Colors => [
        Base.Drawing.StiColor.Get("#e1dfdf"),
        Base.Drawing.StiColor.Get("#c3c0c0"),
        Base.Drawing.StiColor.Get("#a5a1a1"),
        Base.Drawing.StiColor.Get("#4e4a4a"),
        Base.Drawing.StiColor.Get("#343232")
    ];

    public override Color[] Column5Colors => [
        Base.Drawing.StiColor.Get("#f9d8cd"),
        Base.Drawing.StiColor.Get("#f4b29b"),
        Base.Drawing.StiColor.Get("#ee8c69"),
        Base.Drawing.StiColor.Get("#9e3511"),
        Base.Drawing.StiColor.Get("#69230b")
    ];

    public override Color[] Column6Colors => [
        Base.Drawing.StiColor.Get("#f4cdc9"),
        Base.Drawing.StiColor.Get("#e99c93"),
        Base.Drawing.StiColor.Get("#de6b5c"),
        Base.Drawing.StiColor.Get("#742117"),
        Base.Drawing.StiColor.Get("#4d160f")
    ];

    public override Color[] Column7Colors => [
        Base.Drawing.StiColor.Get("#ece8e1"),
        Base.Drawing.StiColor.Get("#d9d1c3"),
        Base.Drawing.StiColor.Get("#c7bba5"),
        Base.Drawing.StiColor.Get("#7b6b4d"),
        Base.Drawing.StiColor.Get("#524733")
    ];

    public override Color[] Column8Colors => [
        Base.Drawing.StiColor.Get("#ebdeda"),
        Base.Drawing.StiColor.Get("#d7beb6"),
        Base.Drawing.StiColor.Get("#c39e92"),
        Base.Drawing.StiColor.Get("#6f493c"),
        Base.Drawing.StiColor.Get("#4a3128")
    ];

    public override Color[] Column9Colors => [
        Base.Drawing.StiColor.Get("#e9e6e6"),
        Base.Drawing.StiColor.Get("#d3cdce"),
        Base.Drawing.StiColor.Get("#bdb5b5"),
        Base.Drawing.StiColor.Get("#6d6262"),
        Base.Drawing.StiColor.Get("#494141")
    ];

    public override Color[] Column10Colors => [
        Base.Drawing.StiColor.Get("#e7dddd"),
        Base.Drawing.StiColor.Get("#d0bcbc"),
        Base.Drawing.StiColor.Get("#b89a9a"),
        Base.Drawing.StiColor.Get("#634545"),
        Base.Drawing.StiColor.Get("#422e2e")
    ];

    /// <summary>
    /// Entries 2 to 4 are written with eight hex digits and the rest with six; apart from the
    /// leading ff on those three, the digits equal those of the Wisp footer.
    /// </summary>
    public override Color[] FooterColors => [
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
