/*
 * Supplies the palette named "Slice" as a stateless StiRibbonTheme subclass. Each color property
 * is rebuilt on every read from hex strings passed through StiColor.Get. It follows the same
 * layout as the other themes here: ten header colors, ten columns of five shades, and ten footer
 * colors. Only the name, the header, and columns 3 to 10 differ from its siblings.
 */
using System.Drawing;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// Sealed, so nothing can override these values in a subclass.
    /// </summary>
    public sealed class StiSliceRibbonTheme : StiRibbonTheme
    {
        #region Properties.Abstract
        /// <summary>
        /// Plain literal; no allocation or parsing happens when it is read.
        /// </summary>
        public override string Name => "Slice";

        /// <summary>
        /// A new ten-element array on every access, e.g. reading it in a loop of 100 iterations
        /// creates 100 arrays and 1,000 parsed colors. Callers that need it repeatedly can keep one
        /// copy.
        /// </summary>
        public override Color[] HeaderColors => new Color[]
        {
            StiColor.Get("#ffffff"),
            StiColor.Get("#000000"),
            StiColor.Get("#76dbf4"),
            StiColor.Get("#146194"),
            StiColor.Get("#052f61"),
            StiColor.Get("#a50e82"),
            StiColor.Get("#14967c"),
            StiColor.Get("#6a9e1f"),
            StiColor.Get("#e87d37"),
            StiColor.Get("#c62324")
        };

        /// <summary>
        /// Grey column shared with every other theme in this document, running from #f2f2f2 down to
        /// #7f7f7f.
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
        /// Starts at the same shade that ends Column1, then darkens to #0c0c0c.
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
        /// From here on each column has its own hue, still ordered from the lightest shade to the
        /// darkest.
        /// </summary>
        public override Color[] Column3Colors => new Color[]
        {
            StiColor.Get("#e3f7fc"),
            StiColor.Get("#c8f0fa"),
            StiColor.Get("#ace9f8"),
            StiColor.Get("#22c4ed"),
            StiColor.Get("#0d88a7")
        };

        public override Color[] Column4Colors => new Color[]
        {
            StiColor.Get("#c2e2f6"),
            StiColor.Get("#86c5ee"),
            StiColor.Get("#4aa8e6"),
            StiColor.Get("#0f486f"),
            StiColor.Get("#09304a")
        };

        /// <summary>
        /// The darkest tail of the palette: the last two shades, #032348 and #021730, sit close to
        /// black.
        /// </summary>
        public override Color[] Column5Colors => new Color[]
        {
            StiColor.Get("#b1d3fa"),
            StiColor.Get("#63a7f7"),
            StiColor.Get("#167bf3"),
            StiColor.Get("#032348"),
            StiColor.Get("#021730")
        };

        public override Color[] Column6Colors => new Color[]
        {
            StiColor.Get("#f9c1ec"),
            StiColor.Get("#f484da"),
            StiColor.Get("#ef47c8"),
            StiColor.Get("#7b0a61"),
            StiColor.Get("#520641")
        };

        public override Color[] Column7Colors => new Color[]
        {
            StiColor.Get("#c3f7ec"),
            StiColor.Get("#87efda"),
            StiColor.Get("#4be7c7"),
            StiColor.Get("#0e705c"),
            StiColor.Get("#094b3e")
        };

        public override Color[] Column8Colors => new Color[]
        {
            StiColor.Get("#e2f4c9"),
            StiColor.Get("#c6e993"),
            StiColor.Get("#aadf5d"),
            StiColor.Get("#4f7617"),
            StiColor.Get("#354f0f")
        };

        public override Color[] Column9Colors => new Color[]
        {
            StiColor.Get("#fae5d7"),
            StiColor.Get("#f5cbaf"),
            StiColor.Get("#f1b187"),
            StiColor.Get("#c15916"),
            StiColor.Get("#803b0e")
        };

        public override Color[] Column10Colors => new Color[]
        {
            StiColor.Get("#f6cfd0"),
            StiColor.Get("#eea0a1"),
            StiColor.Get("#e67172"),
            StiColor.Get("#941a1b"),
            StiColor.Get("#631112")
        };

        /// <summary>
        /// Unlike the other three themes here, every footer string has six hex digits. The ten
        /// values themselves match theirs.
        /// </summary>
        public override Color[] FooterColors => new Color[]
        {
            StiColor.Get("#c00000"),
            StiColor.Get("#ff0000"),
            StiColor.Get("#ffc000"),
            StiColor.Get("#ffff00"),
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
