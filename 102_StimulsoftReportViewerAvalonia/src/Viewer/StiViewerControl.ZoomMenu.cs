/*
 * Zoom menu click handlers, each assigning one fixed value (150, 100, 75, 50 or 25) to sliderZoom
 * instead of changing the view itself, so any resulting zoom comes from whatever reacts to that
 * slider.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;

namespace Stimulsoft.Report.Viewer.Avalonia.Viewer
{
    public partial class StiViewerControl : UserControl, IStiViewerControl, IStiAvaloniaInfographicsViewerControl
    {
        /// <summary>
        /// The five handlers differ only in the number they assign.
        /// </summary>
        private void MenuItemZoom150_Click(object sender, RoutedEventArgs e)
        {
            sliderZoom.Value = 150;
        }

        private void MenuItemZoom100_Click(object sender, RoutedEventArgs e)
        {
            sliderZoom.Value = 100;
        }

        private void MenuItemZoom75_Click(object sender, RoutedEventArgs e)
        {
            sliderZoom.Value = 75;
        }

        private void MenuItemZoom50_Click(object sender, RoutedEventArgs e)
        {
            sliderZoom.Value = 50;
        }

        private void MenuItemZoom25_Click(object sender, RoutedEventArgs e)
        {
            sliderZoom.Value = 25;
        }
    }
}
