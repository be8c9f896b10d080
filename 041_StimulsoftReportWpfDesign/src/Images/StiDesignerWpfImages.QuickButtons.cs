/*
 * Provides quick-button images in plain and pressed pairs. Each of the seven names has one method
 * for its normal key and one whose key adds the suffix "Pressed". Every method passes its key and
 * the number 12 to the shared GetImage, unlike the 16 used by the other image groups here. None of
 * them takes a size argument.
 */
namespace Stimulsoft.Report.WpfDesign.Images
{
    /// <summary>
    /// Resource image class containing some required stuff for correct work with report.
    /// </summary>
    public static partial class StiDesignerWpfImages
    {
        public static class QuickButtons
        {
            /// <summary>
            /// Band and BandPressed differ only in the key string. A caller showing pressed state
            /// picks the matching pair, for example "QuickButtons.Band" and then
            /// "QuickButtons.BandPressed", both with 12.
            /// </summary>
            public static Base.StiScaleImage Band()
            {
                return GetImage("QuickButtons.Band", 12);
            }

            public static Base.StiScaleImage BandPressed()
            {
                return GetImage("QuickButtons.BandPressed", 12);
            }

            public static Base.StiScaleImage Relation()
            {
                return GetImage("QuickButtons.Relation", 12);
            }

            public static Base.StiScaleImage RelationPressed()
            {
                return GetImage("QuickButtons.RelationPressed", 12);
            }

            public static Base.StiScaleImage DataSource()
            {
                return GetImage("QuickButtons.DataSource", 12);
            }

            public static Base.StiScaleImage DataSourcePressed()
            {
                return GetImage("QuickButtons.DataSourcePressed", 12);
            }

            public static Base.StiScaleImage Image()
            {
                return GetImage("QuickButtons.Image", 12);
            }

            public static Base.StiScaleImage ImagePressed()
            {
                return GetImage("QuickButtons.ImagePressed", 12);
            }

            public static Base.StiScaleImage MasterComponent()
            {
                return GetImage("QuickButtons.MasterComponent", 12);
            }

            public static Base.StiScaleImage MasterComponentPressed()
            {
                return GetImage("QuickButtons.MasterComponentPressed", 12);
            }

            public static Base.StiScaleImage Text()
            {
                return GetImage("QuickButtons.Text", 12);
            }

            public static Base.StiScaleImage TextPressed()
            {
                return GetImage("QuickButtons.TextPressed", 12);
            }

            /// <summary>
            /// Adding a new button means adding both methods and keeping the 12 and the
            /// "QuickButtons." prefix, so the new keys follow the same pattern as their neighbours.
            /// </summary>
            public static Base.StiScaleImage SelectAll()
            {
                return GetImage("QuickButtons.SelectAll", 12);
            }

            public static Base.StiScaleImage SelectAllPressed()
            {
                return GetImage("QuickButtons.SelectAllPressed", 12);
            }
        }
    }
}
