/*
 * Assigns themed images to the seven sample tool buttons of the preview settings, taking each
 * image from the dashboard viewer image set.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
using Stimulsoft.Dashboard.Viewer.Images;
using Stimulsoft.Report.Helpers;

namespace Stimulsoft.Dashboard.Viewer
{
    internal static class StiPreviewSettingsHelper
    {
        /// <summary>
        /// Each button is paired with a symbol and an image getter. The chosen icon set and the
        /// dark or light choice are passed unchanged to every call.
        /// </summary>
        public static void InitIcons(StiToolButton buttonSampleEdit,
            StiToolButton buttonSampleFullScreen, StiToolButton buttonSampleParameters, StiToolButton buttonSampleResetAllFilters,
            StiToolButton buttonSampleSave, StiToolButton buttonSampleOpen, StiToolButton buttonSampleRefresh, StiDashboardViewerUIIconSet viewerIconSet, bool isDarkMode)
        {
            SetImageOrIcon(buttonSampleEdit, StiSymbolIcon.Edit, StiDashboardViewerImages.Actions.Edit, viewerIconSet, isDarkMode);
            SetImageOrIcon(buttonSampleFullScreen, StiSymbolIcon.FullScreenOpen, StiDashboardViewerImages.Actions.FullScreen, viewerIconSet, isDarkMode);
            SetImageOrIcon(buttonSampleParameters, StiSymbolIcon.Parameters, StiDashboardViewerImages.Actions.Parameters, viewerIconSet, isDarkMode);
            SetImageOrIcon(buttonSampleResetAllFilters, StiSymbolIcon.FilterRemove, StiDashboardViewerImages.Actions.RemoveFilter, viewerIconSet, isDarkMode);
            SetImageOrIcon(buttonSampleSave, StiSymbolIcon.Save, StiDashboardViewerImages.Actions.Save, viewerIconSet, isDarkMode);
            SetImageOrIcon(buttonSampleOpen, StiSymbolIcon.Open, StiDashboardViewerImages.Actions.Open, viewerIconSet, isDarkMode);
            SetImageOrIcon(buttonSampleRefresh, StiSymbolIcon.Refresh, StiDashboardViewerImages.Actions.Refresh, viewerIconSet, isDarkMode);
        }

        private static void SetImageOrIcon(StiToolButton button, StiSymbolIcon icon, StiDashboardViewerImages.GetImageDelegate getImage, StiDashboardViewerUIIconSet iconSet, bool isDarkMode)
        {
            // Symbol is cleared and Image is set from the delegate, with isDarkMode selecting
            // StiControlTheme.Dark or Light. For example, the save button in dark mode gets the
            // Actions.Save image for the given set and the dark theme. Invalidate then asks the
            // button to repaint.
            button.Symbol = "";
            button.Image = getImage(iconSet, isDarkMode ? StiControlTheme.Dark : StiControlTheme.Light);
            button.Invalidate();
        }
    }
}
