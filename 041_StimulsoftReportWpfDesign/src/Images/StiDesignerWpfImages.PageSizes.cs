/*
 * Offers one method per page-size icon. Each returns GetImage's result for "PageSizes." plus the
 * method's own name, at 16 and the requested size. Unlike the math sets, no color argument is
 * passed and there is no GetByName, so callers choose an icon by calling its method. Every method
 * here follows that pattern, with no branching or state.
 */
using Stimulsoft.Base;

namespace Stimulsoft.Report.WpfDesign.Images
{
    public static partial class StiDesignerWpfImages
    {
        #region PageSizes
        public static partial class PageSizes
        {
            /// <summary>
            /// The key repeats the method name, e.g. "PageSizes.Landscape_Size_A4". Renaming one
            /// without the other leaves them out of step.
            /// </summary>
            public static StiScaleImage Landscape_Size_A4(StiImageSize size = StiImageSize.Default)
            {
                //Landscape_Size_A4
                return GetImage("PageSizes.Landscape_Size_A4", 16, size);
            }

            public static StiScaleImage Landscape_Size_A5(StiImageSize size = StiImageSize.Default)
            {
                //Landscape_Size_A5
                return GetImage("PageSizes.Landscape_Size_A5", 16, size);
            }

            public static StiScaleImage Landscape_Size_Executive(StiImageSize size = StiImageSize.Default)
            {
                //Landscape_Size_Executive
                return GetImage("PageSizes.Landscape_Size_Executive", 16, size);
            }

            public static StiScaleImage Landscape_Size_Legal(StiImageSize size = StiImageSize.Default)
            {
                //Landscape_Size_Legal
                return GetImage("PageSizes.Landscape_Size_Legal", 16, size);
            }

            public static StiScaleImage Landscape_Size_Letter(StiImageSize size = StiImageSize.Default)
            {
                //Landscape_Size_Letter
                return GetImage("PageSizes.Landscape_Size_Letter", 16, size);
            }

            /// <summary>
            /// The ratio-named icons from here on keep the same pattern: key equal to "PageSizes."
            /// plus the method name, and 16 with the caller's size.
            /// </summary>
            public static StiScaleImage Size_1x1(StiImageSize size = StiImageSize.Default)
            {
                //Size_1x1
                return GetImage("PageSizes.Size_1x1", 16, size);
            }

            public static StiScaleImage Size_16x10(StiImageSize size = StiImageSize.Default)
            {
                //Size_16x10
                return GetImage("PageSizes.Size_16x10", 16, size);
            }

            public static StiScaleImage Size_5x4(StiImageSize size = StiImageSize.Default)
            {
                //Size_5x4
                return GetImage("PageSizes.Size_5x4", 16, size);
            }

            public static StiScaleImage Size_9x16(StiImageSize size = StiImageSize.Default)
            {
                //Size_9x16
                return GetImage("PageSizes.Size_9x16", 16, size);
            }

            public static StiScaleImage Size_9x18(StiImageSize size = StiImageSize.Default)
            {
                //Size_9x18
                return GetImage("PageSizes.Size_9x18", 16, size);
            }

            /// <summary>
            /// The portrait A4 icon has no "Landscape_" prefix in its key, unlike the landscape
            /// icon of the same paper size.
            /// </summary>
            public static StiScaleImage Size_A4(StiImageSize size = StiImageSize.Default)
            {
                //Size_A4
                return GetImage("PageSizes.Size_A4", 16, size);
            }

            /// <summary>
            /// Last method. Adding a size means a method whose key repeats its name, with 16 and no
            /// color argument.
            /// </summary>
            public static StiScaleImage Size_A5(StiImageSize size = StiImageSize.Default)
            {
                //Size_A5
                return GetImage("PageSizes.Size_A5", 16, size);
            }
        }
        #endregion
    }
}
