/*
 * Turns any operator name into the key "MathOperators." plus that name and asks GetImage for it at
 * 32 in the math color. Nothing here checks whether the name exists.
 */
using Stimulsoft.Base;

namespace Stimulsoft.Report.WpfDesign.Images
{
    public static partial class StiDesignerWpfImages
    {
        #region MathOperators
        [Stimulsoft.Controls.Wpf.Images.StiScaleIconCategoryDetailsTest("ObtaFen.Images.StiDesignerWpfImages, ObtaFen", "GetNamesMathOperators")]
        public static class MathOperators
        {
            [Stimulsoft.Controls.Wpf.Images.StiScaleIconSkipMethodTest]
            public static StiScaleImage GetByName(string name, StiImageSize size = StiImageSize.Default)
            {
                return GetImage($"MathOperators.{name}", 32, size, GetMathColor());
            }
        }
        #endregion
    }
}
