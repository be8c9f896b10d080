/*
 * Builds the "Facet" ribbon palette by overriding the StiRibbonTheme name and colour getters. It
 * keeps no state, so each read converts its hex literals through StiColor.Get into a new
 * System.Drawing.Color array. The header and footer each give ten colours and the ten columns five
 * each, and the labels tie every index to a state. Several arrays here end with a trailing comma
 * after the last entry, which C# permits and which adds no element, so those arrays still hold
 * five colours.
 */
namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// Sealed, so further palettes are separate StiRibbonTheme subclasses.
    /// </summary>
    public sealed class StiFacetRibbonTheme : StiRibbonTheme
    {
        #region Properties
        /// <summary>
        /// Returns the same literal each time.
        /// </summary>
        public override string Name
        {
            get
            {
                return "Facet";
            }
        }

        /// <summary>
        /// Shares indices 0 and 1 with the other themes; indices 2 to 9 give this palette its
        /// header colours.
        /// </summary>
        public override System.Drawing.Color[] HeaderColors
        {
            get
            {
                // New array per read, so the returned arrays are independent, and each read runs
                // all ten conversions again.
                return new System.Drawing.Color[]
                {
                    Base.Drawing.StiColor.Get("#ffffff"),//Main Text
                    Base.Drawing.StiColor.Get("#000000"),
                    Base.Drawing.StiColor.Get("#ebebeb"),
                    Base.Drawing.StiColor.Get("#2c3c43"),
                    Base.Drawing.StiColor.Get("#90c226"),
                    Base.Drawing.StiColor.Get("#54a021"),
                    Base.Drawing.StiColor.Get("#e6b91e"),
                    Base.Drawing.StiColor.Get("#e76618"),
                    Base.Drawing.StiColor.Get("#c42f1a"),
                    Base.Drawing.StiColor.Get("#918655")
                };
            }
        }

        /// <summary>
        /// Five states by index: base, hot, selected, checked, disabled.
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
        /// The trailing comma after the last entry is legal and leaves the length at five; the
        /// values match the border palette of the other themes.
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
                    Base.Drawing.StiColor.Get("#0c0c0c"),
                };
            }
        }

        /// <summary>
        /// Identical to the Dividend theme's group palette.
        /// </summary>
        public override System.Drawing.Color[] Column3Colors
        {
            get
            {
                return new System.Drawing.Color[]
                {
                    Base.Drawing.StiColor.Get("#d3d3d3"),//Main Group
                    Base.Drawing.StiColor.Get("#b0b0b0"),//Main Group Hot
                    Base.Drawing.StiColor.Get("#757575"),//Main Group Selected
                    Base.Drawing.StiColor.Get("#3a3a3a"),//Main Group Checked
                    Base.Drawing.StiColor.Get("#171717")//Main Group Disabled
                };
            }
        }

        /// <summary>
        /// Five group-border entries; the trailing comma adds nothing.
        /// </summary>
        public override System.Drawing.Color[] Column4Colors
        {
            get
            {
                return new System.Drawing.Color[]
                {
                    Base.Drawing.StiColor.Get("#cedadf"),//Border Group
                    Base.Drawing.StiColor.Get("#9eb5bf"),
                    Base.Drawing.StiColor.Get("#6e91a0"),
                    Base.Drawing.StiColor.Get("#212d32"),
                    Base.Drawing.StiColor.Get("#161e21"),
                };
            }
        }

        /// <summary>
        /// Page palette in the labelled state order, still five entries despite the trailing comma.
        /// </summary>
        public override System.Drawing.Color[] Column5Colors
        {
            get
            {
                return new System.Drawing.Color[]
                {
                    Base.Drawing.StiColor.Get("#e9f5d0"),//Main Page
                    Base.Drawing.StiColor.Get("#d4eca2"),//Main Page Hot
                    Base.Drawing.StiColor.Get("#bfe373"),//Main Page Selected
                    Base.Drawing.StiColor.Get("#6c911c"),//Main Page Checked
                    Base.Drawing.StiColor.Get("#486112"),//Main Page Disabled
                };
            }
        }

        /// <summary>
        /// Serves both the collapsed group and the page border, per its label.
        /// </summary>
        public override System.Drawing.Color[] Column6Colors
        {
            get
            {
                return new System.Drawing.Color[]
                {
                    Base.Drawing.StiColor.Get("#dbf4ca"),//Main Group Collapsed/Border Page
                    Base.Drawing.StiColor.Get("#b7e995"),
                    Base.Drawing.StiColor.Get("#93de61"),
                    Base.Drawing.StiColor.Get("#3f7818"),
                    Base.Drawing.StiColor.Get("#2a5010"),
                };
            }
        }

        /// <summary>
        /// Office palette with all five states labelled.
        /// </summary>
        public override System.Drawing.Color[] Column7Colors
        {
            get
            {
                return new System.Drawing.Color[]
                {
                    Base.Drawing.StiColor.Get("#f9f1d2"),//Main Office
                    Base.Drawing.StiColor.Get("#f5e3a5"),//Main Office Hot
                    Base.Drawing.StiColor.Get("#f0d577"),//Main Office Selected
                    Base.Drawing.StiColor.Get("#af8c13"),//Main Office Checked
                    Base.Drawing.StiColor.Get("#755d0c"),//Main Office Disabled
                };
            }
        }

        public override System.Drawing.Color[] Column8Colors
        {
            get
            {
                return new System.Drawing.Color[]
                {
                    Base.Drawing.StiColor.Get("#fae0d0"),//Main Page Collapsed
                    Base.Drawing.StiColor.Get("#f5c1a2"),
                    Base.Drawing.StiColor.Get("#f0a374"),
                    Base.Drawing.StiColor.Get("#ad4c11"),
                    Base.Drawing.StiColor.Get("#73320b"),
                };
            }
        }

        /// <summary>
        /// Five entries for the hot collapsed page, with slot 0 labelled.
        /// </summary>
        public override System.Drawing.Color[] Column9Colors
        {
            get
            {
                return new System.Drawing.Color[]
                {
                    Base.Drawing.StiColor.Get("#f8d1cc"),//Main Page Hot Collapsed
                    Base.Drawing.StiColor.Get("#f1a499"),
                    Base.Drawing.StiColor.Get("#ea7666"),
                    Base.Drawing.StiColor.Get("#932313"),
                    Base.Drawing.StiColor.Get("#62170c"),
                };
            }
        }

        /// <summary>
        /// Last column palette; it has no trailing comma, and its length is the same five.
        /// </summary>
        public override System.Drawing.Color[] Column10Colors
        {
            get
            {
                return new System.Drawing.Color[]
                {
                    Base.Drawing.StiColor.Get("#eae7db"),//Main Group Checked
                    Base.Drawing.StiColor.Get("#d5d0b8"),
                    Base.Drawing.StiColor.Get("#c0b895"),
                    Base.Drawing.StiColor.Get("#6c643f"),
                    Base.Drawing.StiColor.Get("#48432a")
                };
            }
        }

        /// <summary>
        /// Ten colours written as six-digit hex throughout, unlike the eight-digit strings at
        /// indices 1 to 3 of the other three footers; StiColor.Get receives each as written.
        /// </summary>
        public override System.Drawing.Color[] FooterColors
        {
            get
            {
                return new System.Drawing.Color[]
                {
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
            }
        }
        #endregion
    }
}
