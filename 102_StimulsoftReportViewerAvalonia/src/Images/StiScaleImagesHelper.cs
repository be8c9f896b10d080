using Avalonia.Controls;
using Avalonia.Media.Imaging;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Viewer.Avalonia.Images;

/// <summary>
/// Puts the viewer's pictures into its controls: as a new Image control, as a bitmap, or into an Image control already
/// on a window, at the picture's size.
/// </summary>
public static class StiScaleImagesHelper
{
    public static Image ToImage(this StiAvaloniaScaleImage scaleImage)
    {
        var image = new Image();
        InitImage(scaleImage, image);
        return image;
    }

    public static Bitmap ToBitmapImage(StiAvaloniaScaleImage scaleImage)
    {
        return scaleImage?.Bitmap;
    }

    /// <summary>
    /// Shows the picture in the image control; with setSize the control takes the picture's size (the mode tells how a
    /// picture drawn at another scale is resized, which a placeholder does not need).
    /// </summary>
    public static void InitImage(StiAvaloniaScaleImage scaleImage, Image image, StiScaleImageMode mode = StiScaleImageMode.Default, bool setSize = true)
    {
        if (scaleImage == null || image == null) return;

        image.Source = scaleImage.Bitmap;
        if (setSize)
        {
            image.Width = scaleImage.Width;
            image.Height = scaleImage.Height;
        }
    }
}
