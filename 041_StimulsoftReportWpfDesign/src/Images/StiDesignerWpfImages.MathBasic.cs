/*
 * Maps eighteen basic math symbol names to designer icons drawn in the math color. GetByName only
 * routes: it matches the name and calls one FuncN. That FuncN passes a fixed "MathBasic."-prefixed
 * key, one or two numbers and the caller's size to GetImage. A name and its key are therefore kept
 * in two places, the case label and the key literal, and both must change together. The Func
 * methods are public, so a caller can fetch one icon without a name lookup. Nothing is stored
 * here, so each call goes through GetImage again.
 */
using Stimulsoft.Base;

namespace Stimulsoft.Report.WpfDesign.Images
{
    public static partial class StiDesignerWpfImages
    {
        #region MathBasic
        [Stimulsoft.Controls.Wpf.Images.StiScaleIconCategoryDetailsTest("ObtaFen.Images.StiDesignerWpfImages, ObtaFen", "GetNamesMathBasic")]
        public static class MathBasic
        {
            [Stimulsoft.Controls.Wpf.Images.StiScaleIconSkipMethodTest]
            public static StiScaleImage GetByName(string name, StiImageSize size = StiImageSize.Default)
            {
                // Matching is exact, case-sensitive string equality, so "Plus" or " plus" finds no
                // case. A null name also matches no case and reaches the throw below.
                switch (name)
                {
                    case "div":
                        return Func1(size);

                    case "eq":
                        return Func2(size);

                    case "lbrace":
                        return Func3(size);

                    case "lgroup":
                        return Func4(size);

                    // Callers must pass the braced form "lim_{a-rightarrow-b}". That same text,
                    // after the "MathBasic." prefix, is the key Func5 asks for.
                    case "lim_{a-rightarrow-b}":
                        return Func5(size);

                    case "minus":
                        return Func6(size);

                    case "neq":
                        return Func7(size);

                    case "overline{ab}":
                        return Func8(size);

                    case "plus":
                        return Func9(size);

                    case "quad":
                        return Func10(size);

                    case "rbrace":
                        return Func11(size);

                    case "rgroup":
                        return Func12(size);

                    case "space":
                        return Func13(size);

                    case "sqrt[n]{ab}":
                        return Func14(size);

                    case "sti":
                        return Func15(size);

                    case "sum_a^b":
                        return Func16(size);

                    case "times":
                        return Func17(size);

                    case "x_a^b":
                        return Func18(size);

                }
                // Any name without a case ends here with a bare System.Exception that carries no
                // message. Callers that take names from input must catch it or check the name
                // first.
                throw new System.Exception();
            }

            [Stimulsoft.Controls.Wpf.Images.StiScaleIconSkipMethodTest]
            public static StiScaleImage Func1(StiImageSize size = StiImageSize.Default)
            {
                //div
                return GetImage("MathBasic.div", 32, size, GetMathColor());
            }

            [Stimulsoft.Controls.Wpf.Images.StiScaleIconSkipMethodTest]
            public static StiScaleImage Func2(StiImageSize size = StiImageSize.Default)
            {
                //eq
                return GetImage("MathBasic.eq", 32, size, GetMathColor());
            }

            [Stimulsoft.Controls.Wpf.Images.StiScaleIconSkipMethodTest]
            public static StiScaleImage Func3(StiImageSize size = StiImageSize.Default)
            {
                //lbrace
                return GetImage("MathBasic.lbrace", 32, size, GetMathColor());
            }

            [Stimulsoft.Controls.Wpf.Images.StiScaleIconSkipMethodTest]
            public static StiScaleImage Func4(StiImageSize size = StiImageSize.Default)
            {
                //lgroup
                return GetImage("MathBasic.lgroup", 32, size, GetMathColor());
            }

            [Stimulsoft.Controls.Wpf.Images.StiScaleIconSkipMethodTest]
            public static StiScaleImage Func5(StiImageSize size = StiImageSize.Default)
            {
                //lim_a-rightarrow-b
                return GetImage("MathBasic.lim_{a-rightarrow-b}", 56, 32, size, GetMathColor());
            }

            [Stimulsoft.Controls.Wpf.Images.StiScaleIconSkipMethodTest]
            public static StiScaleImage Func6(StiImageSize size = StiImageSize.Default)
            {
                //minus
                return GetImage("MathBasic.minus", 32, size, GetMathColor());
            }

            [Stimulsoft.Controls.Wpf.Images.StiScaleIconSkipMethodTest]
            public static StiScaleImage Func7(StiImageSize size = StiImageSize.Default)
            {
                //neq
                return GetImage("MathBasic.neq", 32, size, GetMathColor());
            }

            [Stimulsoft.Controls.Wpf.Images.StiScaleIconSkipMethodTest]
            public static StiScaleImage Func8(StiImageSize size = StiImageSize.Default)
            {
                //overline{ab}
                return GetImage("MathBasic.overline{ab}", 32, size, GetMathColor());
            }

            [Stimulsoft.Controls.Wpf.Images.StiScaleIconSkipMethodTest]
            public static StiScaleImage Func9(StiImageSize size = StiImageSize.Default)
            {
                //plus
                return GetImage("MathBasic.plus", 32, size, GetMathColor());
            }

            [Stimulsoft.Controls.Wpf.Images.StiScaleIconSkipMethodTest]
            public static StiScaleImage Func10(StiImageSize size = StiImageSize.Default)
            {
                //quad
                return GetImage("MathBasic.quad", 32, size, GetMathColor());
            }

            [Stimulsoft.Controls.Wpf.Images.StiScaleIconSkipMethodTest]
            public static StiScaleImage Func11(StiImageSize size = StiImageSize.Default)
            {
                //rbrace
                return GetImage("MathBasic.rbrace", 32, size, GetMathColor());
            }

            [Stimulsoft.Controls.Wpf.Images.StiScaleIconSkipMethodTest]
            public static StiScaleImage Func12(StiImageSize size = StiImageSize.Default)
            {
                //rgroup
                return GetImage("MathBasic.rgroup", 32, size, GetMathColor());
            }

            [Stimulsoft.Controls.Wpf.Images.StiScaleIconSkipMethodTest]
            public static StiScaleImage Func13(StiImageSize size = StiImageSize.Default)
            {
                //space
                return GetImage("MathBasic.space", 32, size, GetMathColor());
            }

            [Stimulsoft.Controls.Wpf.Images.StiScaleIconSkipMethodTest]
            public static StiScaleImage Func14(StiImageSize size = StiImageSize.Default)
            {
                //sqrt[n]{ab}
                return GetImage("MathBasic.sqrt[n]{ab}", 40, 32, size, GetMathColor());
            }

            [Stimulsoft.Controls.Wpf.Images.StiScaleIconSkipMethodTest]
            public static StiScaleImage Func15(StiImageSize size = StiImageSize.Default)
            {
                //sti
                return GetImage("MathBasic.sti", 112, 32, size, GetMathColor());
            }

            [Stimulsoft.Controls.Wpf.Images.StiScaleIconSkipMethodTest]
            public static StiScaleImage Func16(StiImageSize size = StiImageSize.Default)
            {
                //sum_a^b
                return GetImage("MathBasic.sum_a^b", 32, size, GetMathColor());
            }

            [Stimulsoft.Controls.Wpf.Images.StiScaleIconSkipMethodTest]
            public static StiScaleImage Func17(StiImageSize size = StiImageSize.Default)
            {
                //times
                return GetImage("MathBasic.times", 32, size, GetMathColor());
            }

            [Stimulsoft.Controls.Wpf.Images.StiScaleIconSkipMethodTest]
            public static StiScaleImage Func18(StiImageSize size = StiImageSize.Default)
            {
                //x_a^b
                return GetImage("MathBasic.x_a^b", 32, size, GetMathColor());
            }
        }
        #endregion
    }
}
