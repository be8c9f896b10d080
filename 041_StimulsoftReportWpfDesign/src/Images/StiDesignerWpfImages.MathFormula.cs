/*
 * Maps nine whole-formula names to icons in the math color, in the same way as MathBasic.
 * GetByName matches the name and calls one FuncN, which builds a "MathFormula."-prefixed key and
 * calls GetImage with one or two numbers and the requested size. The names contain braces,
 * hyphens, carets and a semicolon, and must be passed exactly as in the case labels. An unknown or
 * null name throws.
 */
using Stimulsoft.Base;

namespace Stimulsoft.Report.WpfDesign.Images
{
    public static partial class StiDesignerWpfImages
    {
        #region MathFormula
        [Stimulsoft.Controls.Wpf.Images.StiScaleIconCategoryDetailsTest("ObtaFen.Images.StiDesignerWpfImages, ObtaFen", "GetNamesMathFormula")]
        public static class MathFormula
        {
            [Stimulsoft.Controls.Wpf.Images.StiScaleIconSkipMethodTest]
            public static StiScaleImage GetByName(string name, StiImageSize size = StiImageSize.Default)
            {
                // Names are compared verbatim, so "frac{1}{k}log_2-c(f);" needs its trailing
                // semicolon and "_e=mc^2" its leading underscore.
                switch (name)
                {
                    case "_e=mc^2":
                        return Func1(size);

                    case "displaystylesumlimits_{i=0}^n-i^3":
                        return Func2(size);

                    case "frac{1}{k}log_2-c(f);":
                        return Func3(size);

                    case "frac{1+frac{a}{b}}{1+frac{1}{1+frac{1}{a}}}":
                        return Func4(size);

                    case "left(begin{array}{c}a-bend{array}right)":
                        return Func5(size);

                    case "left(frac{a^2}{b^3}right)":
                        return Func6(size);

                    case "left.frac{a^3}{3}right_0^1":
                        return Func7(size);

                    case "sqrt{frac{n}{n-1}-_s}":
                        return Func8(size);

                    case "x^n-+-y^n-=-z^n":
                        return Func9(size);
                }
                // A bare System.Exception with no message signals that the name has no case here.
                throw new System.Exception();
            }

            [Stimulsoft.Controls.Wpf.Images.StiScaleIconSkipMethodTest]
            public static StiScaleImage Func1(StiImageSize size = StiImageSize.Default)
            {
                //_e=mc^2
                return GetImage("MathFormula._e=mc^2", 56, 32, size, GetMathColor());
            }

            [Stimulsoft.Controls.Wpf.Images.StiScaleIconSkipMethodTest]
            public static StiScaleImage Func2(StiImageSize size = StiImageSize.Default)
            {
                //displaystylesumlimits_{i=0}^n-i^3
                return GetImage("MathFormula.displaystylesumlimits_{i=0}^n-i^3", 48, size, GetMathColor());
            }

            [Stimulsoft.Controls.Wpf.Images.StiScaleIconSkipMethodTest]
            public static StiScaleImage Func3(StiImageSize size = StiImageSize.Default)
            {
                //frac{1}{k}log_2-c(f);
                return GetImage("MathFormula.frac{1}{k}log_2-c(f);", 72, 48, size, GetMathColor());
            }

            [Stimulsoft.Controls.Wpf.Images.StiScaleIconSkipMethodTest]
            public static StiScaleImage Func4(StiImageSize size = StiImageSize.Default)
            {
                //frac{1+frac{a}{b}}{1+frac{1}{1+frac{1}{a}}}
                return GetImage("MathFormula.frac{1+frac{a}{b}}{1+frac{1}{1+frac{1}{a}}}", 64, size, GetMathColor());
            }

            [Stimulsoft.Controls.Wpf.Images.StiScaleIconSkipMethodTest]
            public static StiScaleImage Func5(StiImageSize size = StiImageSize.Default)
            {
                //left(begin{array}{c}a-bend{array}right)
                return GetImage("MathFormula.left(begin{array}{c}a-bend{array}right)", 48, size, GetMathColor());
            }

            [Stimulsoft.Controls.Wpf.Images.StiScaleIconSkipMethodTest]
            public static StiScaleImage Func6(StiImageSize size = StiImageSize.Default)
            {
                //left(frac{a^2}{b^3}right)
                return GetImage("MathFormula.left(frac{a^2}{b^3}right)", 48, size, GetMathColor());
            }

            [Stimulsoft.Controls.Wpf.Images.StiScaleIconSkipMethodTest]
            public static StiScaleImage Func7(StiImageSize size = StiImageSize.Default)
            {
                //left.frac{a^3}{3}right_0^1
                return GetImage("MathFormula.left.frac{a^3}{3}right_0^1", 48, size, GetMathColor());
            }

            [Stimulsoft.Controls.Wpf.Images.StiScaleIconSkipMethodTest]
            public static StiScaleImage Func8(StiImageSize size = StiImageSize.Default)
            {
                //sqrt{frac{n}{n-1}-_s}
                return GetImage("MathFormula.sqrt{frac{n}{n-1}-_s}", 72, 48, size, GetMathColor());
            }

            [Stimulsoft.Controls.Wpf.Images.StiScaleIconSkipMethodTest]
            public static StiScaleImage Func9(StiImageSize size = StiImageSize.Default)
            {
                //x^n-+-y^n-=-z^n
                return GetImage("MathFormula.x^n-+-y^n-=-z^n", 72, 32, size, GetMathColor());
            }
        }
        #endregion
    }
}
