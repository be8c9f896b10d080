/*
 * Supplies the WPF designer with icons as StiScaleImage objects, looked up by dotted resource
 * names and kept in one static dictionary shared by the lookups. Most icons go through GetImage,
 * which hands this class's assembly, the three resource root paths and the cache by reference to
 * StiControlsWpfImages.GetImageInternal. Report format icons are instead taken from
 * StiReportImages as bitmaps, re-encoded to PNG and cached under their own key prefix. The static
 * constructor connects the theme and icon set change events to a handler that empties the cache,
 * so the next request after a change starts from an empty cache. The GetNames methods build lists
 * of icon names for charts, bar codes, maps and math symbols, and the nested Actions class exposes
 * one accessor per action icon.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Theme;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Stimulsoft.Report.WpfDesign.Images
{
    public static partial class StiDesignerWpfImages
    {
        #region Fields

        /// <summary>
        /// Shared by GetImage, which passes it by reference so the callee may read, fill or replace
        /// it, and by GetReportFormatImage, whose entries are keyed as
        /// StiReportImages.Formats.{name}.{size}. It is emptied whenever the theme or icon set
        /// changes.
        /// </summary>
        private static Dictionary<string, StiScaleImage> cacheResources = [];

        /// <summary>
        /// Set once in the static constructor to the assembly that defines this class, and passed
        /// on by GetImage as the assembly whose resources are searched.
        /// </summary>
        private static Assembly assembly;

        /// <summary>
        /// Base resource namespace; GetImage passes it on every call together with the light and
        /// dark roots below.
        /// </summary>
        private const string RootPath = "Stimulsoft.Report.WpfDesign.Images";

        /// <summary>
        /// Light-theme resource root, passed alongside RootPath and RootDarkPath on every GetImage
        /// call.
        /// </summary>
        private const string RootLightPath = "Stimulsoft.Report.WpfDesign.ImagesLight";

        /// <summary>
        /// Dark-theme resource root, passed alongside RootPath and RootLightPath on every GetImage
        /// call.
        /// </summary>
        private const string RootDarkPath = "Stimulsoft.Report.WpfDesign.ImagesDark";

        #endregion

        #region Constructors

        /// <summary>
        /// Runs before any static member is first used, so assembly is already set when GetImage
        /// first needs it.
        /// </summary>
        static StiDesignerWpfImages()
        {
            assembly = typeof(StiDesignerWpfImages).Assembly;

            // Both events go to the same handler, so either a theme change or an icon set change
            // empties the cache. Images requested afterwards are not served from entries built
            // before the change.
            StiUXTheme.ThemeChanged += StiUXTheme_ThemeChanged;
            StiUXTheme.IconSetInternalChanged += StiUXTheme_ThemeChanged;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Walks the chart toolbox items from StiToolboxHelper. Each item's child icons are added
        /// first, then the item's own icon. Only the item's own icon is checked against names
        /// already collected. Example: an item with icon A and children A and B yields A, B,
        /// because A is already present when the parent is checked.
        /// </summary>
        private static List<string> GetNamesCharts()
        {
            var names = new List<string>();
            var infos = Maps.StiToolboxHelper.GetChartToolboxItems();
            foreach (var info in infos)
            {
                foreach (var childInfo in info.Infos)
                {
                    names.Add(childInfo.Icon);
                }
                // Skips the parent icon when a child of this item, or any earlier item, has
                // already added the same name.
                if (!names.Contains(info.Icon))
                    names.Add(info.Icon);
            }

            return names;
        }

        /// <summary>
        /// Uses the runtime class name of each bar code service in StiOptions.Services.BarCodes as
        /// the icon name, in the order the collection enumerates them. An empty service collection
        /// gives an empty list.
        /// </summary>
        private static List<string> GetNamesBarCode()
        {
            var names = new List<string>();
            foreach (var typeService in StiOptions.Services.BarCodes)
            {
                names.Add(typeService.GetType().Name);
            }
            return names;
        }

        /// <summary>
        /// Enum.GetValues returns the StiMapID values sorted by their underlying value, and
        /// ToString gives each value's member name. The list therefore follows numeric order rather
        /// than declaration order.
        /// </summary>
        private static List<string> GetNamesMap()
        {
            var names = new List<string>();
            foreach (var val in Enum.GetValues(typeof(Maps.StiMapID)))
            {
                names.Add(val.ToString());
            }
            return names;
        }

        /// <summary>
        /// Fixed names for the Greek letter icons. A new list is built on every call, so a caller
        /// that changes the returned list does not affect later calls.
        /// </summary>
        private static List<string> GetNamesMathAlphabets()
        {
            var names = new List<string>
            {
                "alpha",
                "beta",
                "chi",
                "delta",
                "eta",
                "gamma",
                "iota",
                "kappa",
                "lambda",
                "mu",
                "nu",
                "omega",
                "phi",
                "pi",
                "psi",
                "rho",
                "sigma",
                "tau",
                "theta",
                "upsilon",
                "varepsilon",
                "varphi",
                "varpi",
                "varrho",
                "varsigma",
                "vartheta",
                "xi",
                "zeta"
            };
            return names;
        }

        /// <summary>
        /// Underscore-prefixed and n_-prefixed names are separate entries from the plain ones. For
        /// example, _leftarrow, n_leftarrow and leftarrow are all listed.
        /// </summary>
        private static List<string> GetNamesMathArrows()
        {
            var names = new List<string>
            {
                "_downarrow",
                "_leftarrow",
                "_leftrightarrow",
                "_lleftarrow",
                "_longleftarrow",
                "_longleftrightarrow",
                "_longrightarrow",
                "_rightarrow",
                "_rrightarrow",
                "_uparrow",
                "_updownarrow",
                "circlearrowleft",
                "circlearrowright",
                "downarrow",
                "gets",
                "hookleftarrow",
                "hookrightarrow",
                "leftharpoondown",
                "leftharpoonup",
                "leftrightarrow",
                "longleftarrow",
                "longleftrightarrow",
                "longmapsto",
                "longrightarrow",
                "mapsto",
                "n_leftarrow",
                "n_leftrightarrow",
                "n_rightarrow",
                "nearrow",
                "nwarrow",
                "rightharpoondown",
                "rightharpoonup",
                "rightleftharpoons",
                "searrow",
                "swarrow",
                "to",
                "uparrow",
                "updownarrow"
            };
            return names;
        }

        /// <summary>
        /// Several of these entries also appear in GetNamesMathMaths: lim_{a-rightarrow-b},
        /// overline{ab}, sqrt[n]{ab}, sum_a^b and x_a^b. Concatenating the two lists therefore
        /// yields duplicates unless they are filtered.
        /// </summary>
        private static List<string> GetNamesMathBasic()
        {
            var names = new List<string>
            {
                "div",
                "eq",
                "lbrace",
                "lgroup",
                "lim_{a-rightarrow-b}",
                "minus",
                "neq",
                "overline{ab}",
                "plus",
                "quad",
                "rbrace",
                "rgroup",
                "space",
                "sqrt[n]{ab}",
                "sti",
                "sum_a^b",
                "times",
                "x_a^b"
            };
            return names;
        }

        /// <summary>
        /// Each entry is returned exactly as written, braces, carets, semicolons and hyphens
        /// included, so an icon lookup must use the same literal text.
        /// </summary>
        private static List<string> GetNamesMathFormula()
        {
            var names = new List<string>
            {
                "_e=mc^2",
                "displaystylesumlimits_{i=0}^n-i^3",
                "frac{1}{k}log_2-c(f);",
                "frac{1+frac{a}{b}}{1+frac{1}{1+frac{1}{a}}}",
                "left(begin{array}{c}a-bend{array}right)",
                "left(frac{a^2}{b^3}right)",
                "left.frac{a^3}{3}right_0^1",
                "sqrt{frac{n}{n-1}-_s}",
                "x^n-+-y^n-=-z^n"
            };
            return names;
        }

        /// <summary>
        /// Nineteen function-name entries. A new list is created on each call.
        /// </summary>
        private static List<string> GetNamesMathFunctions()
        {
            var names = new List<string>
            {
                "arg",
                "cos",
                "cosh",
                "cot",
                "coth",
                "csc",
                "deg",
                "dim",
                "exp",
                "hom",
                "ker",
                "lg",
                "ln",
                "log",
                "sec",
                "sin",
                "sinh",
                "tan",
                "tanh"
            };
            return names;
        }

        /// <summary>
        /// Twenty-five entries. Bare operators and their limit forms, such as bigcap and bigcap_a^b
        /// or int and int_{a}^{b}, are separate names.
        /// </summary>
        private static List<string> GetNamesMathMaths()
        {
            var names = new List<string>
            {
                "a^{b}",
                "a_{b}",
                "bigcap",
                "bigcap_a^b",
                "bigcup",
                "bigcup_a^b",
                "coprod",
                "coprod_a^b",
                "frac{ab}{cd}",
                "int",
                "int_{a}^{b}",
                "lg{ab}",
                "lim_{a-rightarrow-b}",
                "log_{a}{b}",
                "oint",
                "oint_a^b",
                "overline{ab}",
                "prod",
                "prod_a^b",
                "sqrt[n]{ab}",
                "sqrt{ab}",
                "sum",
                "sum_a^b",
                "underline{ab}",
                "x_a^b"
            };
            return names;
        }

        /// <summary>
        /// Underscore-prefixed names come first, followed by the plain names in alphabetical order.
        /// Lookups by name do not depend on this order.
        /// </summary>
        private static List<string> GetNamesMathOperators()
        {
            var names = new List<string>
            {
                "_bumpeq",
                "_cap",
                "_cup",
                "_subset",
                "_supset",
                "_vdash",
                "_vvdash",
                "amalg",
                "approx",
                "approxeq",
                "ast",
                "asymp",
                "backepsilon",
                "backsim",
                "backsimeq",
                "barwedge",
                "because",
                "between",
                "bigcirc",
                "bigodot",
                "bigoplus",
                "bigotimes",
                "bigtriangledown",
                "bigtriangleup",
                "biguplus",
                "blacktriangleleft",
                "blacktriangleright",
                "bowtie",
                "boxdot",
                "boxminus",
                "boxplus",
                "boxtimes",
                "bullet",
                "bumpeq",
                "cap",
                "circ",
                "circeq",
                "circledast",
                "circledcirc",
                "circleddash",
                "cong",
                "cup",
                "curlyeqprec",
                "curlyeqsucc",
                "curlyvee",
                "curlywedge",
                "dagger",
                "dashv",
                "ddagger",
                "diamond",
                "divideontimes",
                "doteq",
                "doteqdot",
                "dotplus",
                "doublebarwedge",
                "eqcirc",
                "eqsim",
                "eqslantgtr",
                "eqslantless",
                "equiv",
                "fallingdotseq",
                "frown",
                "geq",
                "geqq",
                "geqslant",
                "gg",
                "ggg",
                "gnapprox",
                "gneq",
                "gneqq",
                "gnsim",
                "gtrapprox",
                "gtrdot",
                "gtreqless",
                "gtreqqless",
                "gtrless",
                "gtrsim",
                "gvertneqq",
                "in",
                "intercal",
                "leftthreetimes",
                "leq",
                "leqq",
                "leqslant",
                "lessapprox",
                "lessdot",
                "lesseqgtr",
                "lesseqqgtr",
                "lessgtr",
                "lesssim",
                "ll",
                "lll",
                "lnapprox",
                "lneq",
                "lneqq",
                "lnsim",
                "ltimes",
                "lvertneqq",
                "mid",
                "models",
                "mp",
                "n_v_dash",
                "n_vdash",
                "ncong",
                "ngeq",
                "ngeqq",
                "ngeqslant",
                "ngtr",
                "ni",
                "nleq",
                "nleqq",
                "nleqslant",
                "nless",
                "nmid",
                "notin",
                "nparallel",
                "nprec",
                "npreceq",
                "nshortmid",
                "nshortparallel",
                "nsim",
                "nsubseteq",
                "nsubseteqq",
                "nsucc",
                "nsucceq",
                "nsupseteq",
                "nsupseteqq",
                "ntriangleleft",
                "ntrianglelefteq",
                "ntriangleright",
                "ntrianglerighteq",
                "nv_dash",
                "nvdash",
                "odot",
                "ominus",
                "oplus",
                "oslash",
                "otimes",
                "parallel",
                "perp",
                "pitchfork",
                "pm",
                "prec",
                "precapprox",
                "preccurlyeq",
                "preceq",
                "precnapprox",
                "precneqq",
                "precnsim",
                "precsim",
                "propto",
                "rightthreetimes",
                "risingdotseq",
                "rtimes",
                "setminus",
                "shortmid",
                "shortparallel",
                "sim",
                "simeq",
                "smallfrown",
                "smallsmile",
                "smile",
                "sqcap",
                "sqcup",
                "sqsubset",
                "sqsubseteq",
                "sqsupset",
                "sqsupseteq",
                "star",
                "subset",
                "subseteq",
                "subseteqq",
                "subsetneq",
                "subsetneqq",
                "succ",
                "succapprox",
                "succcurlyeq",
                "succeq",
                "succnapprox",
                "succneqq",
                "succnsim",
                "succsim",
                "supset",
                "supseteq",
                "supseteqq",
                "supsetneq",
                "supsetneqq",
                "therefore",
                "thickapprox",
                "thicksim",
                "triangleleft",
                "trianglelefteq",
                "triangleq",
                "triangleright",
                "trianglerighteq",
                "uplus",
                "v_dash",
                "varpropto",
                "varsubsetneq",
                "varsubsetneqq",
                "varsupsetneq",
                "varsupsetneqq",
                "vartriangle",
                "vartriangleleft",
                "vartriangleright",
                "vdash",
                "vee",
                "veebar",
                "wedge",
                "wr"
            };
            return names;
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Only the dark app theme yields a color, which is white; every other theme yields null,
        /// meaning no paint color is supplied.
        /// </summary>
        internal static Color? GetMathColor()
        {
            return StiUXTheme.ActualAppTheme == StiAppThemeAppearance.Dark ? Color.White : null;
        }

        /// <summary>
        /// Square overload in which defaultSize serves as both width and height.
        /// GetImage("Actions.About", 112) therefore asks for a 112 by 112 default, while callers
        /// that omit it get 16 by 16.
        /// </summary>
        private static StiScaleImage GetImage(string path, int defaultSize = 16, StiImageSize size = StiImageSize.Small, Color? paintColor = null)
        {
            return GetImage(path, defaultSize, defaultSize, size, paintColor);
        }

        /// <summary>
        /// Forwards the request to GetImageInternal together with this assembly, the three root
        /// paths and the shared cache passed by reference. How the root is picked and how the cache
        /// is filled are decided by that method.
        /// </summary>
        private static StiScaleImage GetImage(string path, int defaultWidth, int defaultHeight, StiImageSize size = StiImageSize.Small, Color? paintColor = null)
        {
            return Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.GetImageInternal(assembly, RootPath, RootLightPath, RootDarkPath, ref cacheResources, path, defaultWidth, defaultHeight, size, true, paintColor);
        }

        /// <summary>
        /// Report format icons come from StiReportImages rather than this assembly's resources, so
        /// they get their own cache key built from the name and size. For example, name Pdf with
        /// size Small gives StiReportImages.Formats.Pdf.Small.
        /// </summary>
        private static StiScaleImage GetReportFormatImage(string name, StiImageSize size)
        {
            var resourceName = $"StiReportImages.Formats.{name}.{size}";

            // On a cache hit, the stored image is returned without calling StiReportImages again.
            if(cacheResources.TryGetValue(resourceName, out var image))
                return image;
            else
            {
                var img = Report.Images.StiReportImages.GetImage(name, size);

                // A missing image is not cached, so every later call for the same name and size
                // asks StiReportImages again and again gets null.
                if (img == null)
                    return null;

                // The bitmap is re-encoded as PNG bytes because StiScaleImage is built here from a
                // byte array. The stream is disposed once ToArray has copied those bytes.
                using (var stream = new MemoryStream())
                {
                    img.Save(stream, System.Drawing.Imaging.ImageFormat.Png);

                    // Pixel sizes are divided by StiScaleUI.Factor and rounded to the nearest
                    // integer. At factor 1.5 a 24 by 24 bitmap gives 16 by 16, and at factor 1.25
                    // a 20 pixel side also gives 16. The two trailing 16 arguments are fixed
                    // regardless of the bitmap.
                    image = new StiScaleImage(name, (int)Math.Round(img.Width / StiScaleUI.Factor), (int)Math.Round(img.Height / StiScaleUI.Factor), 16, 16, stream.ToArray());
                }

                // Add is used because, on this path, TryGetValue has just reported the key as
                // absent.
                cacheResources.Add(resourceName, image);
            }

            return image;
        }

        /// <summary>
        /// Drops every cached entry, both GetImage results and report format images. Nothing is
        /// rebuilt at once: report format images are recreated on their next request, and GetImage
        /// passes the emptied cache to GetImageInternal.
        /// </summary>
        private static void StiUXTheme_ThemeChanged(object sender, EventArgs e)
        {
            cacheResources.Clear();
        }
        #endregion

        public static partial class Actions
        {
            /// <summary>
            /// The only accessor in this class with a 112 default size. Every other accessor keeps
            /// the 16 default.
            /// </summary>
            public static StiScaleImage About()
            {
                return GetImage("Actions.About", 112);
            }

            /// <summary>
            /// Accessors without a size parameter always request StiImageSize.Small. The resource
            /// path is the Actions. prefix followed by the icon name.
            /// </summary>
            public static StiScaleImage ItemsFromColumn()
            {
                return GetImage("Actions.ItemsFromColumn");
            }

            public static StiScaleImage Attachment()
            {
                return GetImage("Actions.Attachment");
            }

            public static StiScaleImage CantRedoWhite()
            {
                return GetImage("Actions.CantRedoWhite");
            }

            public static StiScaleImage ChangeType()
            {
                return GetImage("Actions.ChangeType");
            }

            /// <summary>
            /// The size is passed by name, so defaultSize stays 16 and paintColor stays null. A
            /// caller choosing another StiImageSize gets that size under the same path.
            /// </summary>
            public static StiScaleImage CheckForIssues(StiImageSize size = StiImageSize.Small)
            {
                return GetImage("Actions.CheckForIssues", size: size);
            }

            public static StiScaleImage Code()
            {
                return GetImage("Actions.Code");
            }

            public static StiScaleImage CollapseAll()
            {
                return GetImage("Actions.CollapseAll");
            }

            public static StiScaleImage Components()
            {
                return GetImage("Actions.Components");
            }

            public static StiScaleImage Conditions(StiImageSize size = StiImageSize.Small)
            {
                return GetImage("Actions.Conditions", size: size);
            }

            public static StiScaleImage CopyStyle(StiImageSize size = StiImageSize.Small)
            {
                return GetImage("Actions.CopyStyle", size: size);
            }

            public static StiScaleImage DataTransformation(StiImageSize size = StiImageSize.Small)
            {
                return GetImage("Actions.DataTransformation", size: size);
            }

            public static StiScaleImage DeleteColumn()
            {
                return GetImage("Actions.DeleteColumn");
            }

            public static StiScaleImage DeleteRow()
            {
                return GetImage("Actions.DeleteRow");
            }

            public static StiScaleImage Design(StiImageSize size = StiImageSize.Small)
            {
                return GetImage("Actions.Design", size: size);
            }

            public static StiScaleImage Dictionary(StiImageSize size = StiImageSize.Small)
            {
                return GetImage("Actions.Dictionary", size: size);
            }

            public static StiScaleImage Dimension()
            {
                return GetImage("Actions.Dimension");
            }

            public static StiScaleImage Duplicate()
            {
                return GetImage("Actions.Duplicate");
            }

            public static StiScaleImage EditData()
            {
                return GetImage("Actions.EditData");
            }

            public static StiScaleImage EditSmall()
            {
                return GetImage("Actions.EditSmall");
            }

            public static StiScaleImage EditTable()
            {
                return GetImage("Actions.EditTable");
            }

            public static StiScaleImage EmbedAllData()
            {
                return GetImage("Actions.EmbedAllData");
            }

            public static StiScaleImage Events()
            {
                return GetImage("Actions.Events");
            }

            public static StiScaleImage ExpandAll()
            {
                return GetImage("Actions.ExpandAll");
            }

            public static StiScaleImage ExportXml()
            {
                return GetImage("Actions.ExportXml");
            }

            public static StiScaleImage Expression()
            {
                return GetImage("Actions.Expression");
            }

            public static StiScaleImage Filter(StiImageSize size = StiImageSize.Small)
            {
                return GetImage("Actions.Filter", size: size);
            }

            public static StiScaleImage FolderOpened(StiImageSize size = StiImageSize.Small)
            {
                return GetImage("Actions.FolderOpened", size: size);
            }

            public static StiScaleImage GetCulture()
            {
                return GetImage("Actions.GetCulture");
            }

            public static StiScaleImage GetStyle()
            {
                return GetImage("Actions.GetStyle");
            }

            public static StiScaleImage Help()
            {
                return GetImage("Actions.Help");
            }

            public static StiScaleImage HorizontalPlacement()
            {
                return GetImage("Actions.HorizontalPlacement");
            }

            public static StiScaleImage ImportRelation()
            {
                return GetImage("Actions.ImportRelation");
            }

            public static StiScaleImage ImportXml()
            {
                return GetImage("Actions.ImportXml");
            }

            public static StiScaleImage InsertColumnToLeft()
            {
                return GetImage("Actions.InsertColumnToLeft");
            }

            public static StiScaleImage InsertColumnToRight()
            {
                return GetImage("Actions.InsertColumnToRight");
            }

            public static StiScaleImage InsertRowAbove()
            {
                return GetImage("Actions.InsertRowAbove");
            }

            public static StiScaleImage InsertRowBelow()
            {
                return GetImage("Actions.InsertRowBelow");
            }

            public static StiScaleImage InspectSql()
            {
                return GetImage("Actions.InspectSql");
            }

            public static StiScaleImage Interaction(StiImageSize size = StiImageSize.Small)
            {
                return GetImage("Actions.Interaction", size: size);
            }

            public static StiScaleImage JoinCells()
            {
                return GetImage("Actions.JoinCells");
            }

            public static StiScaleImage MakeRelationActive()
            {
                return GetImage("Actions.MakeRelationActive");
            }

            public static StiScaleImage MarkUsedItems()
            {
                return GetImage("Actions.MarkUsedItems");
            }

            public static StiScaleImage Measure()
            {
                return GetImage("Actions.Measure");
            }

            public static StiScaleImage MergeDictionary()
            {
                return GetImage("Actions.MergeDictionary");
            }

            public static StiScaleImage MergeXml()
            {
                return GetImage("Actions.MergeXml");
            }

            /// <summary>
            /// MoveLeft accepts a size while MoveRight does not, so MoveRight is always requested
            /// as Small.
            /// </summary>
            public static StiScaleImage MoveLeft(StiImageSize size = StiImageSize.Small)
            {
                return GetImage("Actions.MoveLeft", size: size);
            }

            public static StiScaleImage MoveRight()
            {
                return GetImage("Actions.MoveRight");
            }

            public static StiScaleImage NewBusinessObject()
            {
                return GetImage("Actions.NewBusinessObject");
            }

            public static StiScaleImage NewCalculatedColumn()
            {
                return GetImage("Actions.NewCalculatedColumn");
            }

            public static StiScaleImage NewCategory()
            {
                return GetImage("Actions.NewCategory");
            }

            public static StiScaleImage NewColorScaleCondition()
            {
                return GetImage("Actions.NewColorScaleCondition");
            }

            public static StiScaleImage NewCondition()
            {
                return GetImage("Actions.NewCondition");
            }

            public static StiScaleImage NewConstantLine()
            {
                return GetImage("Actions.NewConstantLine");
            }

            public static StiScaleImage NewCulture()
            {
                return GetImage("Actions.NewCulture");
            }

            public static StiScaleImage NewDashboard()
            {
                return GetImage("Actions.NewDashboard");
            }

            /// <summary>
            /// Like the other New accessors, this requests the Small 16 by 16 default under its
            /// Actions. path.
            /// </summary>
            public static StiScaleImage NewDataBarCondition()
            {
                return GetImage("Actions.NewDataBarCondition");
            }
        }
    }
}
