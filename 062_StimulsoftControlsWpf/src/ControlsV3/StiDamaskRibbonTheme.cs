/*
 * Supplies one fixed ribbon colour palette by overriding the name and colour members of
 * StiRibbonTheme. The class has no fields, so it holds no state between calls and its members can
 * be read in any order. Each colour getter passes a list of hex strings through StiColor.Get and
 * returns the results as a newly built array. The header and footer arrays hold ten entries, and
 * each of the ten column arrays holds five. The meaning of an entry rests on its position, as the
 * inline labels show: index 0 of a column is its base state, and the later indices follow in a
 * fixed order.
 */
namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// Sealed, so this palette cannot be adjusted through a subclass; a different palette needs its
    /// own StiRibbonTheme subclass built the same way.
    /// </summary>
    public sealed class StiDamaskRibbonTheme : StiRibbonTheme
    {
        #region Properties
        /// <summary>
        /// Returns the same literal on every call and for every instance, because no state feeds
        /// it.
        /// </summary>
        public override string Name
        {
            get
            {
                return "Damask";
            }
        }

        /// <summary>
        /// Ten colours. Positions 0 and 1 hold the same two values in all four themes in this
        /// folder, so the theme-specific part of the header is positions 2 to 9.
        /// </summary>
        public override System.Drawing.Color[] HeaderColors
        {
            get
            {
                // A fresh array is built on every read. A caller that edits the returned array
                // changes only its own array, but each read costs one allocation and ten
                // StiColor.Get calls, so a caller that reads it often may want to keep the result.
                return new System.Drawing.Color[]
                {
                    Base.Drawing.StiColor.Get("#ffffff"),//Main Text
                    Base.Drawing.StiColor.Get("#000000"),
                    Base.Drawing.StiColor.Get("#abdafc"),
                    Base.Drawing.StiColor.Get("#2a5b7f"),
                    Base.Drawing.StiColor.Get("#9ec544"),
                    Base.Drawing.StiColor.Get("#50bea3"),
                    Base.Drawing.StiColor.Get("#4a9ccc"),
                    Base.Drawing.StiColor.Get("#9a66ca"),
                    Base.Drawing.StiColor.Get("#c54f71"),
                    Base.Drawing.StiColor.Get("#de9c3c")
                };
            }
        }

        /// <summary>
        /// Five entries, one per state, in the labelled order: base, hot, selected, checked,
        /// disabled. Reordering them moves a colour to a different state without any error.
        /// </summary>
        public override System.Drawing.Color[] Column1Colors
        {
            get
            {
                return new System.Drawing.Color[]
                {
                    Base.Drawing.StiColor.Get("#f2f2f2"),//Main
                    Base.Drawing.StiColor.Get("#d8d8d8"),//Main Hot
                    Base.Drawing.StiColor.Get("#bfbfbf"),//Main Selected
                    Base.Drawing.StiColor.Get("#a5a5a5"),//Main Checked
                    Base.Drawing.StiColor.Get("#7f7f7f")//Main Disabled
                };
            }
        }

        /// <summary>
        /// Border palette. Its first value equals Column1's last. Both arrays are identical across
        /// the Damask, Dividend, Droplet and Facet themes, so editing them here alone makes
        /// Damask's neutral tones differ from those of the other themes.
        /// </summary>
        public override System.Drawing.Color[] Column2Colors
        {
            get
            {
                return new System.Drawing.Color[]
                {
                    Base.Drawing.StiColor.Get("#7f7f7f"),//Border
                    Base.Drawing.StiColor.Get("#595959"),
                    Base.Drawing.StiColor.Get("#3f3f3f"),
                    Base.Drawing.StiColor.Get("#262626"),
                    Base.Drawing.StiColor.Get("#0c0c0c")
                };
            }
        }

        /// <summary>
        /// Group palette, using the same five-slot state order as Column1, so index 3 is the
        /// checked colour here too.
        /// </summary>
        public override System.Drawing.Color[] Column3Colors
        {
            get
            {
                return new System.Drawing.Color[]
                {
                    Base.Drawing.StiColor.Get("#82c8fa"),//Main Group
                    Base.Drawing.StiColor.Get("#44adf8"),//Main Group Hot
                    Base.Drawing.StiColor.Get("#0779cc"),//Main Group Selected
                    Base.Drawing.StiColor.Get("#033c66"),//Main Group Checked
                    Base.Drawing.StiColor.Get("#011828")//Main Group Disabled
                };
            }
        }

        /// <summary>
        /// Only slot 0 carries a label; the other four slots follow the same five-entry layout as
        /// every column array in this class.
        /// </summary>
        public override System.Drawing.Color[] Column4Colors
        {
            get
            {
                return new System.Drawing.Color[]
                {
                    Base.Drawing.StiColor.Get("#cbdfee"),//Border Group
                    Base.Drawing.StiColor.Get("#98c0dd"),
                    Base.Drawing.StiColor.Get("#65a0cc"),
                    Base.Drawing.StiColor.Get("#1f445f"),
                    Base.Drawing.StiColor.Get("#152d3f")
                };
            }
        }

        public override System.Drawing.Color[] Column5Colors
        {
            get
            {
                return new System.Drawing.Color[]
                {
                    Base.Drawing.StiColor.Get("#ebf3d9"),//Main Page
                    Base.Drawing.StiColor.Get("#d8e7b4"),//Main Page Hot
                    Base.Drawing.StiColor.Get("#c4dc8e"),//Main Page Selected
                    Base.Drawing.StiColor.Get("#78972f"),//Main Page Checked
                    Base.Drawing.StiColor.Get("#50651f")//Main Page Disabled
                };
            }
        }

        /// <summary>
        /// The label names two uses, a collapsed group and a page border, so a change here affects
        /// both.
        /// </summary>
        public override System.Drawing.Color[] Column6Colors
        {
            get
            {
                return new System.Drawing.Color[]
                {
                    Base.Drawing.StiColor.Get("#dcf2ec"),//Main Group Collapsed/Border Page
                    Base.Drawing.StiColor.Get("#b9e5da"),
                    Base.Drawing.StiColor.Get("#96d8c7"),
                    Base.Drawing.StiColor.Get("#36937c"),
                    Base.Drawing.StiColor.Get("#246253")
                };
            }
        }

        public override System.Drawing.Color[] Column7Colors
        {
            get
            {
                return new System.Drawing.Color[]
                {
                    Base.Drawing.StiColor.Get("#daebf4"),//Main Office
                    Base.Drawing.StiColor.Get("#b6d7ea"),//Main Office Hot
                    Base.Drawing.StiColor.Get("#92c3e0"),//Main Office Selected
                    Base.Drawing.StiColor.Get("#2d77a2"),//Main Office Checked
                    Base.Drawing.StiColor.Get("#1e4f6c")//Main Office Disabled
                };
            }
        }

        public override System.Drawing.Color[] Column8Colors
        {
            get
            {
                return new System.Drawing.Color[]
                {
                    Base.Drawing.StiColor.Get("#eae0f4"),//Main Page Collapsed
                    Base.Drawing.StiColor.Get("#d6c1e9"),
                    Base.Drawing.StiColor.Get("#c2a3df"),
                    Base.Drawing.StiColor.Get("#743aa9"),
                    Base.Drawing.StiColor.Get("#4d2770")
                };
            }
        }

        public override System.Drawing.Color[] Column9Colors
        {
            get
            {
                return new System.Drawing.Color[]
                {
                    Base.Drawing.StiColor.Get("#f3dbe2"),//Main Page Hot Collapsed
                    Base.Drawing.StiColor.Get("#e7b8c6"),
                    Base.Drawing.StiColor.Get("#dc95a9"),
                    Base.Drawing.StiColor.Get("#9b3351"),
                    Base.Drawing.StiColor.Get("#672236")
                };
            }
        }

        /// <summary>
        /// Last of the ten column palettes, again five entries, with a label only on slot 0.
        /// </summary>
        public override System.Drawing.Color[] Column10Colors
        {
            get
            {
                return new System.Drawing.Color[]
                {
                    Base.Drawing.StiColor.Get("#f8ebd8"),//Main Group Checked
                    Base.Drawing.StiColor.Get("#f1d7b1"),
                    Base.Drawing.StiColor.Get("#ebc389"),
                    Base.Drawing.StiColor.Get("#b4771e"),
                    Base.Drawing.StiColor.Get("#784f14")
                };
            }
        }

        /// <summary>
        /// Ten colours, the same strings as in the Dividend and Droplet themes. Entries 1 to 3 are
        /// written with eight hex digits and the rest with six, and StiColor.Get receives each
        /// string exactly as written.
        /// </summary>
        public override System.Drawing.Color[] FooterColors
        {
            get
            {
                return new System.Drawing.Color[]
                {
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
            }
        }
        #endregion
    }
}
