/*
 * Image Loaded handler that detaches itself, so it runs once per image, and freezes the image's
 * Source when CanFreeze allows it.
 */
#region Using directives

using System.Windows.Controls;
using System.Windows;

#endregion

namespace ObtaFen.Helpers
{
    #region StiFreezeHelper
    internal static class StiFreezeHelper
    {
        public static void FreezeImageLoaded(object sender, RoutedEventArgs e)
        {
            Image image = (Image)sender;
            image.Loaded -= FreezeImageLoaded;
            if (image.Source.CanFreeze)
            {
                image.Source.Freeze();
            }
        }
    }
    #endregion
}
