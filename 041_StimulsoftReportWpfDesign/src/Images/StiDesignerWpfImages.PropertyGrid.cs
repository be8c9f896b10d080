/*
 * Supplies the property grid's images. Each method passes the key "PropertyGrid." plus its own
 * name, and the number 16, to the two-argument GetImage of the enclosing partial class. None of
 * them takes a size, so callers cannot choose a size here as they can with the Tasks and PageSizes
 * accessors.
 */
namespace Stimulsoft.Report.WpfDesign.Images
{
    /// <summary>
    /// Resource image class containing some required stuff for correct work with report.
    /// </summary>
    public static partial class StiDesignerWpfImages
    {
        public static class PropertyGrid
        {
            /// <summary>
            /// The key is a string literal, so renaming this method leaves the lookup unchanged,
            /// and a misspelled key still compiles without error.
            /// </summary>
            public static Base.StiScaleImage Categorized()
            {
                return GetImage("PropertyGrid.Categorized", 16);
            }

            public static Base.StiScaleImage Height()
            {
                return GetImage("PropertyGrid.Height", 16);
            }

            public static Base.StiScaleImage MarginsBottom()
            {
                return GetImage("PropertyGrid.MarginsBottom", 16);
            }

            public static Base.StiScaleImage MarginsLeft()
            {
                return GetImage("PropertyGrid.MarginsLeft", 16);
            }

            public static Base.StiScaleImage MarginsRight()
            {
                return GetImage("PropertyGrid.MarginsRight", 16);
            }

            public static Base.StiScaleImage MarginsTop()
            {
                return GetImage("PropertyGrid.MarginsTop", 16);
            }

            public static Base.StiScaleImage Properties()
            {
                return GetImage("PropertyGrid.Properties", 16);
            }

            public static Base.StiScaleImage Width()
            {
                return GetImage("PropertyGrid.Width", 16);
            }
        }
    }
}
