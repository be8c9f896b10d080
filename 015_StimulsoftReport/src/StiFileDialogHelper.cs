using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report
{
    /// <summary>
    /// The filters of the file dialogs of the designer and the viewer.
    /// </summary>
    public static class StiFileDialogHelper
    {
        #region Methods
        /// <summary>
        /// Returns the filter of the image files that the report's images take; where no language holds
        /// its text, the filter is named by its key.
        /// </summary>
        public static string GetImageFilter()
        {
            const string pattern = "*.bmp;*.gif;*.jpg;*.jpeg;*.png;*.tif;*.tiff;*.ico;*.emf;*.wmf;*.svg";
            var name = StiLocalization.Get("FileFilters", "ImageFiles", false) ?? "ImageFiles";
            return $"{name} ({pattern})|{pattern}";
        }
        #endregion
    }
}
