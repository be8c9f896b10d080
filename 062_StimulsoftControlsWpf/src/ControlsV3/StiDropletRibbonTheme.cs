/*
 * Provides the "Droplet" ribbon palette as a stateless StiRibbonTheme override. Every colour
 * member is a getter that sends its hex literals through StiColor.Get and returns a newly built
 * System.Drawing.Color array. Because nothing is cached, each read repeats the conversion and
 * yields an independent array. The header and footer hold ten colours and every column holds five,
 * arranged by the state order the inline labels give. Only the header positions from 2 onward and
 * columns 3 to 10 differ from the sibling themes; the rest are shared values.
 */
namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// Sealed: the palette is final, and a new one is written as another subclass of
    /// StiRibbonTheme.
    /// </summary>
    public sealed class StiDropletRibbonTheme : StiRibbonTheme
    {
        #region Properties
        /// <summary>
        /// Fixed literal, identical for all instances.
        /// </summary>
        public override string Name
        {
            get
            {
                return "Droplet";
            }
        }

        /// <summary>
        /// Ten header colours; index 0 is labelled, and indices 0 and 1 match every other theme
        /// here.
        /// </summary>
        public override System.Drawing.Color[] HeaderColors
        {
            get
            {
                // Built anew on each access, so returned arrays are never shared between callers,
                // at the cost of ten StiColor.Get calls per access.
                return new System.Drawing.Color[]
                {
                    Base.Drawing.StiColor.Get("#ffffff"),//Main Text
                    Base.Drawing.StiColor.Get("#000000"),
                    Base.Drawing.StiColor.Get("#aabed7"),
                    Base.Drawing.StiColor.Get("#355071"),
                    Base.Drawing.StiColor.Get("#2fa3ee"),
                    Base.Drawing.StiColor.Get("#4bcaad"),
                    Base.Drawing.StiColor.Get("#86c157"),
                    Base.Drawing.StiColor.Get("#d99c3f"),
                    Base.Drawing.StiColor.Get("#ce6633"),
                    Base.Drawing.StiColor.Get("#a35dd1")
                };
            }
        }

        /// <summary>
        /// State order by index: 0 base, 1 hot, 2 selected, 3 checked, 4 disabled.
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
        /// Shared border palette; the same five strings appear in all four themes shown, starting
        /// with Column1's final value.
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
        /// Group palette in the same state order as Column1.
        /// </summary>
        public override System.Drawing.Color[] Column3Colors
        {
            get
            {
                return new System.Drawing.Color[]
                {
                    Base.Drawing.StiColor.Get("#eef2f7"),//Main Group
                    Base.Drawing.StiColor.Get("#dde5ef"),//Main Group Hot
                    Base.Drawing.StiColor.Get("#cbd8e7"),//Main Group Selected
                    Base.Drawing.StiColor.Get("#688bb8"),//Main Group Checked
                    Base.Drawing.StiColor.Get("#3d5c82")// Main Group Disabled
                };
            }
        }

        /// <summary>
        /// Five entries for the group border, with a label on slot 0 only.
        /// </summary>
        public override System.Drawing.Color[] Column4Colors
        {
            get
            {
                return new System.Drawing.Color[]
                {
                    Base.Drawing.StiColor.Get("#d0dbe9"),//Border Group
                    Base.Drawing.StiColor.Get("#a1b7d3"),
                    Base.Drawing.StiColor.Get("#7294bd"),
                    Base.Drawing.StiColor.Get("#273c54"),
                    Base.Drawing.StiColor.Get("#1a2838")
                };
            }
        }

        /// <summary>
        /// Page palette; keeps the labelled five-state order, so slot 2 is the selected colour.
        /// </summary>
        public override System.Drawing.Color[] Column5Colors
        {
            get
            {
                return new System.Drawing.Color[]
                {
                    Base.Drawing.StiColor.Get("#d5ecfb"),//Main Page
                    Base.Drawing.StiColor.Get("#abdaf8"),//Main Page Hot
                    Base.Drawing.StiColor.Get("#82c7f4"),//Main Page Selected
                    Base.Drawing.StiColor.Get("#107ec5"),//Main Page Checked
                    Base.Drawing.StiColor.Get("#0a5483")// Main Page Disabled
                };
            }
        }

        /// <summary>
        /// One palette doubles as the collapsed group colour and the page border, per its label, so
        /// a change here affects both.
        /// </summary>
        public override System.Drawing.Color[] Column6Colors
        {
            get
            {
                return new System.Drawing.Color[]
                {
                    Base.Drawing.StiColor.Get("#dbf4ee"),//Main Group Collapsed/Border Page
                    Base.Drawing.StiColor.Get("#b7e9de"),
                    Base.Drawing.StiColor.Get("#93dfcd"),
                    Base.Drawing.StiColor.Get("#2fa086"),
                    Base.Drawing.StiColor.Get("#1f6a59")
                };
            }
        }

        /// <summary>
        /// Office palette with all five states labelled in the usual index order.
        /// </summary>
        public override System.Drawing.Color[] Column7Colors
        {
            get
            {
                return new System.Drawing.Color[]
                {
                    Base.Drawing.StiColor.Get("#e6f2dd"),//Main Office
                    Base.Drawing.StiColor.Get("#cee6bb"),//Main Office Hot
                    Base.Drawing.StiColor.Get("#b6d99a"),//Main Office Selected
                    Base.Drawing.StiColor.Get("#639938"),//Main Office Checked
                    Base.Drawing.StiColor.Get("#426625")//Main Office Disabled
                };
            }
        }

        public override System.Drawing.Color[] Column8Colors
        {
            get
            {
                return new System.Drawing.Color[]
                {
                    Base.Drawing.StiColor.Get("#f7ebd8"),//Main Page Collapsed
                    Base.Drawing.StiColor.Get("#efd7b2"),
                    Base.Drawing.StiColor.Get("#e8c38b"),
                    Base.Drawing.StiColor.Get("#af7722"),
                    Base.Drawing.StiColor.Get("#744f17")
                };
            }
        }

        /// <summary>
        /// Five entries, with slot 0 labelled for the hot collapsed page.
        /// </summary>
        public override System.Drawing.Color[] Column9Colors
        {
            get
            {
                return new System.Drawing.Color[]
                {
                    Base.Drawing.StiColor.Get("#f5e0d6"),//Main Page Hot Collapsed
                    Base.Drawing.StiColor.Get("#ebc1ad"),
                    Base.Drawing.StiColor.Get("#e1a384"),
                    Base.Drawing.StiColor.Get("#9b4c25"),
                    Base.Drawing.StiColor.Get("#673218")
                };
            }
        }

        /// <summary>
        /// Final column palette, holding five entries like the rest.
        /// </summary>
        public override System.Drawing.Color[] Column10Colors
        {
            get
            {
                return new System.Drawing.Color[]
                {
                    Base.Drawing.StiColor.Get("#ecdef5"),//Main Group Checked
                    Base.Drawing.StiColor.Get("#ecdef5"),
                    Base.Drawing.StiColor.Get("#c79de3"),
                    Base.Drawing.StiColor.Get("#7e32b0"),
                    Base.Drawing.StiColor.Get("#542175")
                };
            }
        }

        /// <summary>
        /// Ten entries, the same strings as the Damask and Dividend footers; indices 1 to 3 use
        /// eight-digit hex and are passed to StiColor.Get unchanged.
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
