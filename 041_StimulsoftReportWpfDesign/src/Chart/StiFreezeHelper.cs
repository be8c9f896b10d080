/*
 * A Loaded handler that detaches itself first, so it runs only once, and then freezes the image's
 * source if that source can be frozen.
 */
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.WpfDesign.Chart
{
    internal static class StiFreezeHelper
    {
        public static void FreezeImageLoaded(object sender, RoutedEventArgs e)
        {
            var image = (Image)sender;
            image.Loaded -= FreezeImageLoaded;

            var imageSource = image.Source;
            // Freeze throws on a Freezable that cannot be frozen, so CanFreeze is checked first.
            if (imageSource.CanFreeze)
            {
                imageSource.Freeze();
            }
        }
    }
}
