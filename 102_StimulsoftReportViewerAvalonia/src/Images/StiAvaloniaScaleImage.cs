using Avalonia;
using Avalonia.Media.Imaging;
using Avalonia.Platform;

namespace Stimulsoft.Report.Viewer.Avalonia.Images;

/// <summary>
/// A picture of the viewer at the size it is shown; the pictures are in no part, so each is a blank (transparent)
/// placeholder of the asked size.
/// </summary>
public sealed class StiAvaloniaScaleImage
{
    private Bitmap bitmap;

    public string Name { get; }

    public double Width { get; }

    public double Height { get; }

    public Bitmap Bitmap => bitmap ??= new WriteableBitmap(new PixelSize((int)Width, (int)Height), new Vector(96, 96), PixelFormat.Bgra8888, AlphaFormat.Premul);

    /// <summary>
    /// An image control that shows the picture at its size.
    /// </summary>
    public global::Avalonia.Controls.Image ToImage()
    {
        return new global::Avalonia.Controls.Image
        {
            Source = Bitmap,
            Width = Width,
            Height = Height
        };
    }

    public StiAvaloniaScaleImage(string name, double width, double height)
    {
        Name = name;
        Width = width;
        Height = height;
    }
}
