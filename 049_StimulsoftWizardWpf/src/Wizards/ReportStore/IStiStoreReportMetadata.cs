using System;
using System.Threading.Tasks;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Stimulsoft.Base.Wizards;
using Stimulsoft.Base;
using Stimulsoft.Report;

namespace Stimulsoft.Wizard.Wpf.Wizards.ReportStore
{
    public interface IStiStoreReportMetadata
    {
        #region Properties
        string Key { get; set; }

        string Name { get; set; }

        StiDesignerWizardReportType? ReportType { get; set; }

        /// <summary>
        /// Image stays unset until a thumbnail is loaded; IsImageLoaded reports whether that has
        /// happened.
        /// </summary>
        BitmapImage Image { get; }

        System.Windows.Controls.Image Icon { get; }

        bool IsImageLoaded { get; }
        #endregion

        #region Methods
        /// <summary>
        /// Supplies a thumbnail obtained elsewhere, such as from GetThumbnailBitmapImageAsync.
        /// </summary>
        void UpdateImage(BitmapImage bitmapImage);

        /// <summary>
        /// Asynchronously loads and retrieves a thumbnail image of the report as a BitmapImage.
        /// </summary>
        /// <returns>The thumbnail image of the report as a BitmapImage.</returns>
        Task<BitmapImage> GetThumbnailBitmapImageAsync();

        /// <summary>
        /// Asynchronously loads and retrieves the original report and assigns base report properties to it.
        /// </summary>
        /// <returns>The original report associated with the report object.</returns>
        Task<StiReport> GetReportAsync(Dispatcher dispatcher, object designer, IntPtr intPtr, IStiReport baseReport);
        #endregion
    }
}
