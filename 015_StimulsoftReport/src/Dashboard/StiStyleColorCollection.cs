/*
 * Holds a fixed set of color palettes for dashboards, each an array of System.Drawing colors
 * parsed from hex strings with ColorTranslator.FromHtml. The list is built once by a static field
 * initializer the first time the class is touched, and the only property hands out that same list.
 * Nothing in the class changes the list afterwards, so the palettes keep their declared order:
 * index 0 is the first array written below and index 11 the last.
 */
using Stimulsoft.Base.Drawing;
using System.Collections.Generic;
using System.Drawing;

namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// Static, so there are no instances; the single static list is all the state the class has,
    /// and every caller shares it.
    /// </summary>
    public static class StiStyleColorCollection
    {
        #region Fields
        /// <summary>
        /// Twelve palettes whose lengths differ. Most have six colors, the fifth and the last have
        /// seven, the sixth has eight and the ninth has ten. Code that picks a color by position
        /// must bound the index by that palette's Length. For example, asking the first palette for
        /// index 7 throws IndexOutOfRangeException, while 7 % 6 gives index 1. Each string is
        /// parsed while the type is being initialized. If any string failed to parse, the error
        /// would appear as a TypeInitializationException on first use of the class, not at the
        /// faulty entry.
        /// </summary>
        static List<Color[]> styleColors = new List<Color[]>
        {
            new Color[] 
                { 
                    ColorTranslator.FromHtml("#FF5B9BD5"),
                    ColorTranslator.FromHtml("#ed7d31"), 
                    ColorTranslator.FromHtml("#a5a5a5"), 
                    ColorTranslator.FromHtml("#ffc000"),
                    ColorTranslator.FromHtml("#4472c4"),
                    ColorTranslator.FromHtml("#70ad47")
                },
            new Color[] 
                { 
                    ColorTranslator.FromHtml("#5b9bd5"),
                    ColorTranslator.FromHtml("#a5a5a5"),
                    ColorTranslator.FromHtml("#4472c4"),
                    ColorTranslator.FromHtml("#255e91"),
                    ColorTranslator.FromHtml("#636363"),
                    ColorTranslator.FromHtml("#264478")
                },
            new Color[] 
                { 
                    ColorTranslator.FromHtml("#ed7d31"),
                    ColorTranslator.FromHtml("#ffc000"),
                    ColorTranslator.FromHtml("#70ad47"),
                    ColorTranslator.FromHtml("#9e480e"),
                    ColorTranslator.FromHtml("#997300"),
                    ColorTranslator.FromHtml("#43682b")
                },
            new Color[] 
                { 
                    ColorTranslator.FromHtml("#70ad47"),
                    ColorTranslator.FromHtml("#4472c4"),
                    ColorTranslator.FromHtml("#ffc000"),
                    ColorTranslator.FromHtml("#43682b"),
                    ColorTranslator.FromHtml("#264478"),
                    ColorTranslator.FromHtml("#997300")
                },
            new Color[] 
                { 
                    ColorTranslator.FromHtml("#e2942d"),
                    ColorTranslator.FromHtml("#ffaf33"),
                    ColorTranslator.FromHtml("#ffbf5c"),
                    ColorTranslator.FromHtml("#ffd28d"),
                    ColorTranslator.FromHtml("#ffdba3"),
                    ColorTranslator.FromHtml("#ffe4ba"),
                    ColorTranslator.FromHtml("#fff0d9")
                },
            new Color[] 
                { 
                    ColorTranslator.FromHtml("#c9441c"),
                    ColorTranslator.FromHtml("#d05520"),
                    ColorTranslator.FromHtml("#d76523"),
                    ColorTranslator.FromHtml("#de7627"),
                    ColorTranslator.FromHtml("#e5872a"),
                    ColorTranslator.FromHtml("#ec982e"),
                    ColorTranslator.FromHtml("#f3a831"),
                    ColorTranslator.FromHtml("#fab935")
                },
            new Color[] 
                { 
                    ColorTranslator.FromHtml("#f2c50d"),
                    ColorTranslator.FromHtml("#33a02c"),
                    ColorTranslator.FromHtml("#b2df8a"),
                    ColorTranslator.FromHtml("#89bfe0"),
                    ColorTranslator.FromHtml("#eb4730"),
                    ColorTranslator.FromHtml("#1f78b4")
                },
            new Color[] 
                { 
                    ColorTranslator.FromHtml("#032639"),
                    ColorTranslator.FromHtml("#053247"),
                    ColorTranslator.FromHtml("#0e5070"),
                    ColorTranslator.FromHtml("#147097"),
                    ColorTranslator.FromHtml("#1d8fc1"),
                    ColorTranslator.FromHtml("#27afeb")
                },
            new Color[] 
                { 
                    ColorTranslator.FromHtml("#7d120d"),
                    ColorTranslator.FromHtml("#ab2822"),
                    ColorTranslator.FromHtml("#ed4c3d"),
                    ColorTranslator.FromHtml("#f3652a"),
                    ColorTranslator.FromHtml("#FFFB8914"),
                    ColorTranslator.FromHtml("#fdc22d"),
                    ColorTranslator.FromHtml("#cfcc30"),
                    ColorTranslator.FromHtml("#aecb39"),
                    ColorTranslator.FromHtml("#6fc6b5"),
                    ColorTranslator.FromHtml("#23a7e7")
                },
            new Color[] 
                { 
                    ColorTranslator.FromHtml("#da5859"),
                    ColorTranslator.FromHtml("#f09777"),
                    ColorTranslator.FromHtml("#fbc987"),
                    ColorTranslator.FromHtml("#a5d7d0"),
                    ColorTranslator.FromHtml("#a5bdd7"),
                    ColorTranslator.FromHtml("#e97c82")
                },
            new Color[] 
                { 
                    ColorTranslator.FromHtml("#db2e3e"),
                    ColorTranslator.FromHtml("#9c5ba0"),
                    ColorTranslator.FromHtml("#b0324f"),
                    ColorTranslator.FromHtml("#ae7c86"),
                    ColorTranslator.FromHtml("#fb9f8c"),
                    ColorTranslator.FromHtml("#f55f40")
                },
            new Color[] 
                { 
                    ColorTranslator.FromHtml("#1D2129"),
                    ColorTranslator.FromHtml("#33475B"),
                    ColorTranslator.FromHtml("#0BAC45"),
                    ColorTranslator.FromHtml("#585257"),
                    ColorTranslator.FromHtml("#EC334D"),
                    ColorTranslator.FromHtml("#A1AE94"),
                    ColorTranslator.FromHtml("#EC4A5C")
                }
        };
        #endregion

        #region Properies
        /// <summary>
        /// Returns the stored list itself rather than a copy. Color is a struct, so each array
        /// holds color values, but the list and its arrays are shared objects. A caller that adds
        /// or removes palettes, or overwrites an array element, changes what every later caller
        /// sees for the rest of the process.
        /// </summary>
        public static List<Color[]> StyleColors
        {
            // Getter only, so callers cannot replace the list. They can still change its contents,
            // as noted on the property.
            get 
            {
                // No lazy creation or locking is needed here. The CLR runs the static initializer
                // exactly once, before this getter first executes, even when several threads reach
                // it at the same time.
                return styleColors;
            }
        }
        #endregion

    }
}
