/*
 * Maps twenty-five math-structure names to icons in the math color. GetByName matches the exact
 * name and calls one of Func1 to Func25, and each builds a "MathMaths."-prefixed key for GetImage
 * with a single 32 or two numbers, plus the requested size. Several names also appear in
 * MathBasic: lim, overline, sqrt[n], sum_a^b and x_a^b. The different prefix gives them separate
 * keys, so the two classes may ask for different images under one name. Nothing is cached, and an
 * unmatched name throws.
 */
using Stimulsoft.Base;

namespace Stimulsoft.Report.WpfDesign.Images
{
    public static partial class StiDesignerWpfImages
    {
        #region MathMaths
        [Stimulsoft.Controls.Wpf.Images.StiScaleIconCategoryDetailsTest("ObtaFen.Images.StiDesignerWpfImages, ObtaFen", "GetNamesMathMaths")]
        public static class MathMaths
        {
            [Stimulsoft.Controls.Wpf.Images.StiScaleIconSkipMethodTest]
            public static StiScaleImage GetByName(string name, StiImageSize size = StiImageSize.Default)
            {
                // Matching is exact and case-sensitive, and brace style differs between entries.
                // "int_{a}^{b}" keeps its braces but "sum_a^b" has none, so "sum_{a}^{b}" finds no
                // case and each name must be copied as written.
                switch (name)
                {
                    case "a^{b}":
                        return Func1(size);

                    case "a_{b}":
                        return Func2(size);

                    case "bigcap":
                        return Func3(size);

                    // The plain operator and its form with limits are separate cases with separate
                    // keys, so "bigcap" and "bigcap_a^b" resolve to different icons.
                    case "bigcap_a^b":
                        return Func4(size);

                    case "bigcup":
                        return Func5(size);

                    case "bigcup_a^b":
                        return Func6(size);

                    case "coprod":
                        return Func7(size);

                    case "coprod_a^b":
                        return Func8(size);

                    case "frac{ab}{cd}":
                        return Func9(size);

                    case "int":
                        return Func10(size);

                    case "int_{a}^{b}":
                        return Func11(size);

                    // "lg{ab}" and "log_{a}{b}" are distinct entries. Only the second uses the
                    // two-number overload.
                    case "lg{ab}":
                        return Func12(size);

                    case "lim_{a-rightarrow-b}":
                        return Func13(size);

                    case "log_{a}{b}":
                        return Func14(size);

                    case "oint":
                        return Func15(size);

                    case "oint_a^b":
                        return Func16(size);

                    case "overline{ab}":
                        return Func17(size);

                    case "prod":
                        return Func18(size);

                    case "prod_a^b":
                        return Func19(size);

                    case "sqrt[n]{ab}":
                        return Func20(size);

                    case "sqrt{ab}":
                        return Func21(size);

                    case "sum":
                        return Func22(size);

                    case "sum_a^b":
                        return Func23(size);

                    case "underline{ab}":
                        return Func24(size);

                    case "x_a^b":
                        return Func25(size);
                }
                // Reached for any unmatched or null name. It throws a System.Exception that
                // carries no message.
                throw new System.Exception();
            }

            [Stimulsoft.Controls.Wpf.Images.StiScaleIconSkipMethodTest]
            public static StiScaleImage Func1(StiImageSize size = StiImageSize.Default)
            {
                //a^{b}
                return GetImage("MathMaths.a^{b}", 32, size, GetMathColor());
            }

            [Stimulsoft.Controls.Wpf.Images.StiScaleIconSkipMethodTest]
            public static StiScaleImage Func2(StiImageSize size = StiImageSize.Default)
            {
                //a_{b}
                return GetImage("MathMaths.a_{b}", 32, size, GetMathColor());
            }

            [Stimulsoft.Controls.Wpf.Images.StiScaleIconSkipMethodTest]
            public static StiScaleImage Func3(StiImageSize size = StiImageSize.Default)
            {
                //bigcap
                return GetImage("MathMaths.bigcap", 32, size, GetMathColor());
            }

            [Stimulsoft.Controls.Wpf.Images.StiScaleIconSkipMethodTest]
            public static StiScaleImage Func4(StiImageSize size = StiImageSize.Default)
            {
                //bigcap_a^b
                return GetImage("MathMaths.bigcap_a^b", 32, size, GetMathColor());
            }

            [Stimulsoft.Controls.Wpf.Images.StiScaleIconSkipMethodTest]
            public static StiScaleImage Func5(StiImageSize size = StiImageSize.Default)
            {
                //bigcup
                return GetImage("MathMaths.bigcup", 32, size, GetMathColor());
            }

            [Stimulsoft.Controls.Wpf.Images.StiScaleIconSkipMethodTest]
            public static StiScaleImage Func6(StiImageSize size = StiImageSize.Default)
            {
                //bigcup_a^b
                return GetImage("MathMaths.bigcup_a^b", 32, size, GetMathColor());
            }

            [Stimulsoft.Controls.Wpf.Images.StiScaleIconSkipMethodTest]
            public static StiScaleImage Func7(StiImageSize size = StiImageSize.Default)
            {
                //coprod
                return GetImage("MathMaths.coprod", 32, size, GetMathColor());
            }

            [Stimulsoft.Controls.Wpf.Images.StiScaleIconSkipMethodTest]
            public static StiScaleImage Func8(StiImageSize size = StiImageSize.Default)
            {
                //coprod_a^b
                return GetImage("MathMaths.coprod_a^b", 32, size, GetMathColor());
            }

            [Stimulsoft.Controls.Wpf.Images.StiScaleIconSkipMethodTest]
            public static StiScaleImage Func9(StiImageSize size = StiImageSize.Default)
            {
                //frac{ab}{cd}
                return GetImage("MathMaths.frac{ab}{cd}", 32, size, GetMathColor());
            }

            [Stimulsoft.Controls.Wpf.Images.StiScaleIconSkipMethodTest]
            public static StiScaleImage Func10(StiImageSize size = StiImageSize.Default)
            {
                //int
                return GetImage("MathMaths.int", 32, size, GetMathColor());
            }

            [Stimulsoft.Controls.Wpf.Images.StiScaleIconSkipMethodTest]
            public static StiScaleImage Func11(StiImageSize size = StiImageSize.Default)
            {
                //int_{a}^{b}
                return GetImage("MathMaths.int_{a}^{b}", 32, size, GetMathColor());
            }

            [Stimulsoft.Controls.Wpf.Images.StiScaleIconSkipMethodTest]
            public static StiScaleImage Func12(StiImageSize size = StiImageSize.Default)
            {
                //lg{ab}
                return GetImage("MathMaths.lg{ab}", 32, size, GetMathColor());
            }

            [Stimulsoft.Controls.Wpf.Images.StiScaleIconSkipMethodTest]
            public static StiScaleImage Func13(StiImageSize size = StiImageSize.Default)
            {
                //lim_a-rightarrow-b
                return GetImage("MathMaths.lim_{a-rightarrow-b}", 64, 32, size, GetMathColor());
            }

            [Stimulsoft.Controls.Wpf.Images.StiScaleIconSkipMethodTest]
            public static StiScaleImage Func14(StiImageSize size = StiImageSize.Default)
            {
                //log_{a}{b}
                return GetImage("MathMaths.log_{a}{b}", 48, 32, size, GetMathColor());
            }

            [Stimulsoft.Controls.Wpf.Images.StiScaleIconSkipMethodTest]
            public static StiScaleImage Func15(StiImageSize size = StiImageSize.Default)
            {
                //oint
                return GetImage("MathMaths.oint", 32, size, GetMathColor());
            }

            [Stimulsoft.Controls.Wpf.Images.StiScaleIconSkipMethodTest]
            public static StiScaleImage Func16(StiImageSize size = StiImageSize.Default)
            {
                //oint_a^b
                return GetImage("MathMaths.oint_a^b", 32, size, GetMathColor());
            }

            [Stimulsoft.Controls.Wpf.Images.StiScaleIconSkipMethodTest]
            public static StiScaleImage Func17(StiImageSize size = StiImageSize.Default)
            {
                //overline{ab}
                return GetImage("MathMaths.overline{ab}", 32, size, GetMathColor());
            }

            [Stimulsoft.Controls.Wpf.Images.StiScaleIconSkipMethodTest]
            public static StiScaleImage Func18(StiImageSize size = StiImageSize.Default)
            {
                //prod
                return GetImage("MathMaths.prod", 32, size, GetMathColor());
            }

            [Stimulsoft.Controls.Wpf.Images.StiScaleIconSkipMethodTest]
            public static StiScaleImage Func19(StiImageSize size = StiImageSize.Default)
            {
                //prod_a^b
                return GetImage("MathMaths.prod_a^b", 32, size, GetMathColor());
            }

            [Stimulsoft.Controls.Wpf.Images.StiScaleIconSkipMethodTest]
            public static StiScaleImage Func20(StiImageSize size = StiImageSize.Default)
            {
                //sqrt[n]{ab}
                return GetImage("MathMaths.sqrt[n]{ab}", 40, 32, size, GetMathColor());
            }

            [Stimulsoft.Controls.Wpf.Images.StiScaleIconSkipMethodTest]
            public static StiScaleImage Func21(StiImageSize size = StiImageSize.Default)
            {
                //sqrt{ab}
                return GetImage("MathMaths.sqrt{ab}", 40, 32, size, GetMathColor());
            }

            [Stimulsoft.Controls.Wpf.Images.StiScaleIconSkipMethodTest]
            public static StiScaleImage Func22(StiImageSize size = StiImageSize.Default)
            {
                //sum
                return GetImage("MathMaths.sum", 32, size, GetMathColor());
            }

            [Stimulsoft.Controls.Wpf.Images.StiScaleIconSkipMethodTest]
            public static StiScaleImage Func23(StiImageSize size = StiImageSize.Default)
            {
                //sum_a^b
                return GetImage("MathMaths.sum_a^b", 32, size, GetMathColor());
            }

            [Stimulsoft.Controls.Wpf.Images.StiScaleIconSkipMethodTest]
            public static StiScaleImage Func24(StiImageSize size = StiImageSize.Default)
            {
                //underline{ab}
                return GetImage("MathMaths.underline{ab}", 32, size, GetMathColor());
            }

            [Stimulsoft.Controls.Wpf.Images.StiScaleIconSkipMethodTest]
            public static StiScaleImage Func25(StiImageSize size = StiImageSize.Default)
            {
                //x_a^b
                return GetImage("MathMaths.x_a^b", 32, size, GetMathColor());
            }
        }
        #endregion
    }
}
