/*
 * Exposes the style images named for positions. There are nine cells across the Top, Middle and
 * Bottom rows, four edges, two centre axes, and one general Style image. Each method passes a
 * "Styles."-prefixed key matching its own name, with the number 16 and no size, to GetImage from
 * the enclosing partial class. It returns the StiScaleImage that call gives back.
 */
namespace Stimulsoft.Report.WpfDesign.Images
{
    /// <summary>
    /// Resource image class containing some required stuff for correct work with report.
    /// </summary>
    public static partial class StiDesignerWpfImages
    {
        public static class Styles
        {
            /// <summary>
            /// Bottom names an edge, while BottomCenter, BottomLeft and BottomRight name cells.
            /// Each has its own key, so the edge image is not reused for the cell ones.
            /// </summary>
            public static Base.StiScaleImage Bottom()
            {
                return GetImage("Styles.Bottom", 16);
            }

            public static Base.StiScaleImage BottomCenter()
            {
                return GetImage("Styles.BottomCenter", 16);
            }

            public static Base.StiScaleImage BottomLeft()
            {
                return GetImage("Styles.BottomLeft", 16);
            }

            public static Base.StiScaleImage BottomRight()
            {
                return GetImage("Styles.BottomRight", 16);
            }

            public static Base.StiScaleImage CenterHorizontal()
            {
                return GetImage("Styles.CenterHorizontal", 16);
            }

            public static Base.StiScaleImage CenterVertical()
            {
                return GetImage("Styles.CenterVertical", 16);
            }

            public static Base.StiScaleImage Left()
            {
                return GetImage("Styles.Left", 16);
            }

            public static Base.StiScaleImage MiddleCenter()
            {
                return GetImage("Styles.MiddleCenter", 16);
            }

            public static Base.StiScaleImage MiddleLeft()
            {
                return GetImage("Styles.MiddleLeft", 16);
            }

            public static Base.StiScaleImage MiddleRight()
            {
                return GetImage("Styles.MiddleRight", 16);
            }

            public static Base.StiScaleImage Right()
            {
                return GetImage("Styles.Right", 16);
            }

            public static Base.StiScaleImage Top()
            {
                return GetImage("Styles.Top", 16);
            }

            public static Base.StiScaleImage TopCenter()
            {
                return GetImage("Styles.TopCenter", 16);
            }

            public static Base.StiScaleImage TopLeft()
            {
                return GetImage("Styles.TopLeft", 16);
            }

            public static Base.StiScaleImage TopRight()
            {
                return GetImage("Styles.TopRight", 16);
            }

            /// <summary>
            /// Style is the only key here not tied to a position name. Like the rest, it uses the
            /// two-argument GetImage, so the caller cannot choose its size.
            /// </summary>
            public static Base.StiScaleImage Style()
            {
                return GetImage("Styles.Style", 16);
            }
        }
    }
}
