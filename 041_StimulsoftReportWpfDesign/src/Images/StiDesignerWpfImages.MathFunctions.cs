/*
 * Builds the key from the caller's name without a list of allowed names, so "sin" becomes
 * "MathFunctions.sin". The key goes to GetImage with 32, the size and the math color, and nothing
 * here throws for an unknown name.
 */
using Stimulsoft.Base;

namespace Stimulsoft.Report.WpfDesign.Images
{
    public static partial class StiDesignerWpfImages
    {
        #region MathFunctions
        [Stimulsoft.Controls.Wpf.Images.StiScaleIconCategoryDetailsTest("ObtaFen.Images.StiDesignerWpfImages, ObtaFen", "GetNamesMathFunctions")]
        public static class MathFunctions
        {
            [Stimulsoft.Controls.Wpf.Images.StiScaleIconSkipMethodTest]
            public static StiScaleImage GetByName(string name, StiImageSize size = StiImageSize.Default)
            {
                return GetImage($"MathFunctions.{name}", 32, size, GetMathColor());
            }
        }
        #endregion
    }
}
