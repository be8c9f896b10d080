/*
 * Defines the ribbon palette that reports its name as "Dividend" by overriding StiRibbonTheme's
 * name and colour getters. No field is kept, so every value is computed fresh on each read and
 * nothing is shared between reads. Each getter maps its hex strings through StiColor.Get into a
 * new System.Drawing.Color array: ten entries for the header and footer, and five per column.
 * Positions are significant, because the labelled entries tie each index to a control state.
 * Columns 1 and 2 and the footer match the neighbouring themes, so the palette's identity lives in
 * the header and columns 3 to 10.
 */
namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// Sealed; another palette is added as a separate StiRibbonTheme subclass, not by deriving from
    /// this one.
    /// </summary>
    public sealed class StiDividendRibbonTheme : StiRibbonTheme
    {
        #region Properties
        /// <summary>
        /// Constant result with no dependence on instance data.
        /// </summary>
        public override string Name
        {
            get
            {
                return "Dividend";
            }
        }

        /// <summary>
        /// The first two values are shared with the other themes in this folder; the eight after
        /// them define this palette's header.
        /// </summary>
        public override System.Drawing.Color[] HeaderColors
        {
            get
            {
                // A new array is allocated per read, so callers cannot alter the theme through the
                // returned array, and repeated reads repeat all ten StiColor.Get calls.
                return new System.Drawing.Color[]
                {
                    Base.Drawing.StiColor.Get("#ffffff"),//Main Text
                    Base.Drawing.StiColor.Get("#000000"),
                    Base.Drawing.StiColor.Get("#ebebeb"),
                    Base.Drawing.StiColor.Get("#3d3d3d"),
                    Base.Drawing.StiColor.Get("#4d1434"),
                    Base.Drawing.StiColor.Get("#903163"),
                    Base.Drawing.StiColor.Get("#b2324b"),
                    Base.Drawing.StiColor.Get("#969fa7"),
                    Base.Drawing.StiColor.Get("#66b1ce"),
                    Base.Drawing.StiColor.Get("#40619d")
                };
            }
        }

        /// <summary>
        /// Five-slot state layout: base, hot, selected, checked, disabled, by index 0 to 4.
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
        /// Border palette, identical in every theme shown here; its first entry repeats Column1's
        /// last value.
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
        /// Same values as the Facet theme's Column3, so a change here makes the two group palettes
        /// diverge.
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
                    Base.Drawing.StiColor.Get("#171717")// Main Group Disabled
                };
            }
        }

        /// <summary>
        /// Group border palette; only slot 0 is labelled, and the array keeps the five-entry length
        /// of the other columns.
        /// </summary>
        public override System.Drawing.Color[] Column4Colors
        {
            get
            {
                return new System.Drawing.Color[]
                {
                    Base.Drawing.StiColor.Get("#d8d8d8"),//Border Group
                    Base.Drawing.StiColor.Get("#b1b1b1"),
                    Base.Drawing.StiColor.Get("#8a8a8a"),
                    Base.Drawing.StiColor.Get("#2d2d2d"),
                    Base.Drawing.StiColor.Get("#1e1e1e")
                };
            }
        }

        /// <summary>
        /// Page palette in the labelled state order; slot 4 is the disabled colour.
        /// </summary>
        public override System.Drawing.Color[] Column5Colors
        {
            get
            {
                return new System.Drawing.Color[]
                {
                    Base.Drawing.StiColor.Get("#f6deeb"),//Main Page
                    Base.Drawing.StiColor.Get("#e9adcf"),//Main Page Hot
                    Base.Drawing.StiColor.Get("#d45b9f"),//Main Page Selected
                    Base.Drawing.StiColor.Get("#9e296b"),//Main Page Checked
                    Base.Drawing.StiColor.Get("#6d1c4a")// Main Page Disabled
                };
            }
        }

        /// <summary>
        /// A single palette serves both the collapsed group and the page border, as its label
        /// states, so edits reach both.
        /// </summary>
        public override System.Drawing.Color[] Column6Colors
        {
            get
            {
                return new System.Drawing.Color[]
                {
                    Base.Drawing.StiColor.Get("#eecfe0"),//Main Group Collapsed/Border Page
                    Base.Drawing.StiColor.Get("#dea0c1"),
                    Base.Drawing.StiColor.Get("#ce71a2"),
                    Base.Drawing.StiColor.Get("#6c244a"),
                    Base.Drawing.StiColor.Get("#481831")
                };
            }
        }

        public override System.Drawing.Color[] Column7Colors
        {
            get
            {
                return new System.Drawing.Color[]
                {
                    Base.Drawing.StiColor.Get("#f2d2d9"),//Main Office
                    Base.Drawing.StiColor.Get("#e6a6b3"),//Main Office Hot
                    Base.Drawing.StiColor.Get("#d97a8d"),//Main Office Selected
                    Base.Drawing.StiColor.Get("#852538"),//Main Office Checked
                    Base.Drawing.StiColor.Get("#591825")//Main Office Disabled
                };
            }
        }

        /// <summary>
        /// Five entries for the collapsed page, indexed like the other columns.
        /// </summary>
        public override System.Drawing.Color[] Column8Colors
        {
            get
            {
                return new System.Drawing.Color[]
                {
                    Base.Drawing.StiColor.Get("#eaebed"),//Main Page Collapsed
                    Base.Drawing.StiColor.Get("#d5d8db"),
                    Base.Drawing.StiColor.Get("#c0c5ca"),
                    Base.Drawing.StiColor.Get("#6c7781"),
                    Base.Drawing.StiColor.Get("#484f56")
                };
            }
        }

        public override System.Drawing.Color[] Column9Colors
        {
            get
            {
                return new System.Drawing.Color[]
                {
                    Base.Drawing.StiColor.Get("#e0eff5"),//Main Page Hot Collapsed
                    Base.Drawing.StiColor.Get("#c1dfeb"),
                    Base.Drawing.StiColor.Get("#a3d0e1"),
                    Base.Drawing.StiColor.Get("#388dae"),
                    Base.Drawing.StiColor.Get("#255e74")
                };
            }
        }

        /// <summary>
        /// Tenth column palette, five entries, with a label only on the first.
        /// </summary>
        public override System.Drawing.Color[] Column10Colors
        {
            get
            {
                return new System.Drawing.Color[]
                {
                    Base.Drawing.StiColor.Get("#d5deee"),//Main Group Checked
                    Base.Drawing.StiColor.Get("#d5deee"),
                    Base.Drawing.StiColor.Get("#839dcc"),
                    Base.Drawing.StiColor.Get("#2f4875"),
                    Base.Drawing.StiColor.Get("#1f304e")
                };
            }
        }

        /// <summary>
        /// Ten entries in the same order and spelling as the Damask and Droplet footers, including
        /// the three eight-digit strings at indices 1 to 3.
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
