/*
 * Supplies the Wisp palette to the StiRibbonTheme base by overriding its name and twelve color
 * arrays: a ten-entry header row, ten five-entry columns and a ten-entry footer row. Each color
 * comes from passing a hex string to StiColor.Get. Every property is expression-bodied, so each
 * read builds a fresh array and calls StiColor.Get again. A caller may therefore change a returned
 * array without affecting the next read.
 */
using System.Drawing;

namespace Stimulsoft.Controls.Wpf.ControlsV3;

/// <summary>
/// Provides theme support for the Microsoft Office Wisp theme.
/// </summary>
public sealed class StiWispRibbonTheme : StiRibbonTheme
{
    #region Properties
    /// <summary>
    /// Computed on each read and has no setter, so every instance reports the same name.
    /// </summary>
    public override string Name => "Wisp";

    /// <summary>
    /// Ten entries, the same count as the ColumnNColors properties; the first two are white and
    /// black, and the Wood Type theme starts with the same pair.
    /// </summary>
    public override Color[] HeaderColors => [
        Base.Drawing.StiColor.Get("#ffffff"),
        Base.Drawing.StiColor.Get("#000000"),
        Base.Drawing.StiColor.Get("#e3eacf"),
        Base.Drawing.StiColor.Get("#766f54"),
        Base.Drawing.StiColor.Get("#a53010"),
        Base.Drawing.StiColor.Get("#de7e18"),
        Base.Drawing.StiColor.Get("#9f8351"),
        Base.Drawing.StiColor.Get("#728653"),
        Base.Drawing.StiColor.Get("#92aa4c"),
        Base.Drawing.StiColor.Get("#6aac91")
    ];

    /// <summary>
    /// Column1 and Column2 hold five greys each, from light to dark. Column1 ends at #7f7f7f, where
    /// Column2 starts, so together they give nine distinct greys from #f2f2f2 down to #0c0c0c.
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
    /// Columns 3 through 10 carry the theme-specific shades, each again five values ordered from
    /// light to dark.
    /// </summary>
    public override Color[] Column3Colors => [
        Base.Drawing.StiColor.Get("#d1dcb0"),
        Base.Drawing.StiColor.Get("#b6c882"),
        Base.Drawing.StiColor.Get("#839943"),
        Base.Drawing.StiColor.Get("#414c21"),
        Base.Drawing.StiColor.Get("#1a1e0d")
    ];

    public override Color[] Column4Colors => [
        Base.Drawing.StiColor.Get("#e5e3db"),
        Base.Drawing.StiColor.Get("#cbc7b7"),
        Base.Drawing.StiColor.Get("#b2ab93"),
        Base.Drawing.StiColor.Get("#58533e"),
        Base.Drawing.StiColor.Get("#3b372a")
    ];

    public override Color[] Column5Colors => [
        Base.Drawing.StiColor.Get("#f9cec3"),
        Base.Drawing.StiColor.Get("#f39e87"),
        Base.Drawing.StiColor.Get("#ed6d4b"),
        Base.Drawing.StiColor.Get("#7b230b"),
        Base.Drawing.StiColor.Get("#521807")
    ];

    public override Color[] Column6Colors => [
        Base.Drawing.StiColor.Get("#f9e5cf"),
        Base.Drawing.StiColor.Get("#f4cb9f"),
        Base.Drawing.StiColor.Get("#efb170"),
        Base.Drawing.StiColor.Get("#a65e11"),
        Base.Drawing.StiColor.Get("#6e3f0c")
    ];

    public override Color[] Column7Colors => [
        Base.Drawing.StiColor.Get("#ece6db"),
        Base.Drawing.StiColor.Get("#dacdb7"),
        Base.Drawing.StiColor.Get("#c8b593"),
        Base.Drawing.StiColor.Get("#77623c"),
        Base.Drawing.StiColor.Get("#77623c")
    ];

    public override Color[] Column8Colors => [
        Base.Drawing.StiColor.Get("#e3e8da"),
        Base.Drawing.StiColor.Get("#c7d2b6"),
        Base.Drawing.StiColor.Get("#abbb92"),
        Base.Drawing.StiColor.Get("#55643e"),
        Base.Drawing.StiColor.Get("#384229")
    ];

    public override Color[] Column9Colors => [
        Base.Drawing.StiColor.Get("#e9eeda"),
        Base.Drawing.StiColor.Get("#d4deb6"),
        Base.Drawing.StiColor.Get("#bece91"),
        Base.Drawing.StiColor.Get("#6d7f39"),
        Base.Drawing.StiColor.Get("#495526")
    ];

    public override Color[] Column10Colors => [
        Base.Drawing.StiColor.Get("#e1eee9"),
        Base.Drawing.StiColor.Get("#c3ddd3"),
        Base.Drawing.StiColor.Get("#a5cdbd"),
        Base.Drawing.StiColor.Get("#4a856d"),
        Base.Drawing.StiColor.Get("#315949")
    ];

    /// <summary>
    /// Saturated colors not drawn from the header accents; the Wood Type footer lists the same hex
    /// digits, though some there carry an extra ff prefix.
    /// </summary>
    public override Color[] FooterColors => [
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
