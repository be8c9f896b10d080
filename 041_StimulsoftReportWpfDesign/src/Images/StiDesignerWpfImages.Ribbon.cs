namespace Stimulsoft.Report.WpfDesign.Images
{
    /// <summary>
    /// Resource image class containing some required stuff for correct work with report.
    /// </summary>
    public static partial class StiDesignerWpfImages
    {
        /// <summary>
        /// Ribbon tab pictures take no size argument and are always requested under a "Ribbon." key
        /// with the fixed 16.
        /// </summary>
        public static class Ribbon
        {
            public static Base.StiScaleImage Folder()
            {
                return GetImage("Ribbon.Folder", 16);
            }

            public static Base.StiScaleImage Home()
            {
                return GetImage("Ribbon.Home", 16);
            }

            public static Base.StiScaleImage Report()
            {
                return GetImage("Ribbon.Report", 16);
            }
        }
    }
}
