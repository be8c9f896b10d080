/*
 * Turns three page-size names into StiScaleImage values. Each method passes a fixed resource key,
 * the number 16 and the caller's StiImageSize to the shared GetImage helper of
 * StiDesignerWpfImages. Each key is "PageSizes." followed by the method's own name.
 */
namespace Stimulsoft.Report.WpfDesign.Images
{
    /// <summary>
    /// Resource image class containing some required stuff for correct work with report.
    /// </summary>
    public static partial class StiDesignerWpfImages
    {
        #region class PageSizes
        public static partial class PageSizes
        {
            public static Base.StiScaleImage Size_Executive(Base.StiImageSize size = Base.StiImageSize.Size16x16)
        	{
                return GetImage("PageSizes.Size_Executive", 16, size);
            }

            public static Base.StiScaleImage Size_Legal(Base.StiImageSize size = Base.StiImageSize.Size16x16)
	        {
                return GetImage("PageSizes.Size_Legal", 16, size);
            }

            public static Base.StiScaleImage Size_Letter(Base.StiImageSize size = Base.StiImageSize.Size16x16)
	        {
                return GetImage("PageSizes.Size_Letter", 16, size);
            }
        }
        #endregion
    }
}
