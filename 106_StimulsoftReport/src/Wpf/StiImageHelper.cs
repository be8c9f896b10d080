/*
 * Converts images between System.Drawing, WPF imaging types and WPF Image controls, and loads
 * images from resources and URIs. Service images come from manifest resources in the service
 * type's assembly and are decoded fully into a BitmapImage before the stream is closed. GDI+
 * bitmaps reach WPF through a GDI bitmap handle passed to CreateBitmapSourceFromHBitmap, and each
 * of these methods deletes that handle in a finally block through the imported DeleteObject. The
 * reverse direction renders WPF content into a RenderTargetBitmap and carries it back to a
 * System.Drawing Image as PNG. Methods that take a resource name return null for a null or empty
 * name.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Runtime.InteropServices;
using Stimulsoft.Base.Services;

namespace Stimulsoft.Report.Wpf
{
    public sealed class StiImageHelper
    {
        /// <summary>
        /// Releases a GDI object handle; used here to free the handles that GetHbitmap creates.
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// The resource name comes from the service type's bitmap attribute and is looked up in the
        /// assembly that defines that type.
        /// </summary>
        public static BitmapImage GetImageFromBitmapService(StiService service)
        {
            string linkTrueName = StiServiceBitmapAttribute.GetImagePath(service.GetType());
            Stream stream = service.GetType().Assembly.GetManifestResourceStream(linkTrueName);

            BitmapImage bitmap = new BitmapImage();
            bitmap.BeginInit();
            // OnLoad makes EndInit decode the whole image at once, which is what lets the stream
            // be closed and disposed right after.
            bitmap.CacheOption = BitmapCacheOption.OnLoad;
            bitmap.StreamSource = stream;
            bitmap.EndInit();

            stream.Close();
            stream.Dispose();

            return bitmap;
        }

        /// <summary>
        /// The GDI+ image is disposed as soon as its WPF copy has been built, so the returned
        /// control does not depend on it.
        /// </summary>
        public static System.Windows.Controls.Image GetPixelBitmapFromBitmapService(StiService service)
        {
            using (Image image = StiServiceBitmapAttribute.GetImage(service.GetType()))
            {
                return GetPixelBitmapFromImage(image);
            }
        }

        /// <summary>
        /// Works like GetImageFromBitmapService but takes the path from the category bitmap
        /// attribute instead.
        /// </summary>
        public static BitmapImage GetImageFromCategoryBitmapService(StiService service)
        {
            string linkTrueName = StiServiceCategoryBitmapAttribute.GetImagePath(service.GetType());
            Stream stream = service.GetType().Assembly.GetManifestResourceStream(linkTrueName);

            BitmapImage bitmap = new BitmapImage();
            bitmap.BeginInit();
            bitmap.CacheOption = BitmapCacheOption.OnLoad;
            bitmap.StreamSource = stream;
            bitmap.EndInit();

            stream.Close();
            stream.Dispose();

            return bitmap;
        }

        #region ImageSource
        
        [System.Security.SecuritySafeCritical]
        public static ImageSource GetImageSource(Image image)
        {
            // A null image gives null. Bitmaps are converted directly, and any other image is
            // handled as a metafile below.
            if (image == null) return null;

            if (image is Bitmap)
            {
                IntPtr handleBitmap = IntPtr.Zero;
                try
                {
                    handleBitmap = (image as Bitmap).GetHbitmap();
                    return System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                        handleBitmap, IntPtr.Zero, System.Windows.Int32Rect.Empty, 
                        BitmapSizeOptions.FromEmptyOptions());
                }
                finally
                {
                    // The handle is deleted even if the conversion throws.
                    DeleteObject(handleBitmap);
                }
            }

            System.Drawing.Imaging.Metafile meta = image as System.Drawing.Imaging.Metafile;
            GraphicsUnit pixel = GraphicsUnit.Pixel;
            // The metafile's bounds in pixels set the raster size, and fractional sizes are
            // rounded up so nothing is cut off; a width of 10.3 becomes 11.
            RectangleF metaRect = meta.GetBounds(ref pixel);
            int x = (int)metaRect.Width;
            int y = (int)metaRect.Height;

            if (x < metaRect.Width) x++;
            if (y < metaRect.Height) y++;

            using (Bitmap bmp = new Bitmap(x, y))
            {
                using (Graphics graph = Graphics.FromImage(bmp))
                {
                    // The new bitmap is cleared to white first, so any area the metafile leaves
                    // undrawn comes out white instead of transparent.
                    graph.Clear(System.Drawing.Color.White);
                    graph.DrawImage(meta, new Rectangle(0, 0, x, y));
                    
                    IntPtr handleMeta = IntPtr.Zero;
                    try
                    {
                        handleMeta = bmp.GetHbitmap();
                        return System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                            handleMeta, IntPtr.Zero, System.Windows.Int32Rect.Empty, 
                            BitmapSizeOptions.FromEmptyOptions());
                    }
                    finally
                    {
                        DeleteObject(handleMeta);
                    }
                }
            }
        }

        #endregion

        #region Bitmap

        /// <summary>
        /// Converts a DrawingVisual to an Image
        /// </summary>
        /// <param name="visual">Drawing visual from which to create the image</param>
        /// <param name="width">Shape width</param>
        /// <param name="height">Shape height</param>
        public static Image GetImage(DrawingVisual visual, int width, int height)
        {
            // Rendering at 96 DPI maps one device-independent unit to one pixel, so width and
            // height are both units and pixels.
            var bmpRender = new RenderTargetBitmap(width, height, 96, 96, PixelFormats.Pbgra32);
            bmpRender.Render(visual);

            // Convert the render bmp to a png stream and finally to an Image
            var bmpEnc = new PngBitmapEncoder();
            bmpEnc.Frames.Add(BitmapFrame.Create(bmpRender));
            var ioStream = new MemoryStream();
            // The rendered frame is written to PNG and read back with Image.FromStream. The memory
            // stream is left open because GDI+ needs the source stream for as long as the Image
            // lives.
            bmpEnc.Save(ioStream);
            ioStream.Seek(0, SeekOrigin.Begin);
            Image resultBmp = Image.FromStream(ioStream);

            return resultBmp;
        }

        /// <summary>
        /// Converts a ImageSource to an Image
        /// </summary>
        /// <param name="imageSource">ImageSource from which to create the image</param>
        /// <param name="width">Image width</param>
        /// <param name="height">Image height</param>
        public static Image GetImage(ImageSource imageSource, int width, int height)
        {
            // The source is drawn into a width by height rectangle, so it is stretched to that
            // size. The context must be closed before the visual is rendered.
            DrawingVisual visual = new DrawingVisual();
            DrawingContext dc = visual.RenderOpen();
            dc.DrawImage(imageSource, new System.Windows.Rect(0, 0, width, height));
            dc.Close();
            return GetImage(visual, width, height);
        }

        #endregion

        #region Image

        public static System.Windows.Controls.Image GetImageFromResource(string imageName)
        {
            System.Windows.Controls.Image img = null;
            // A null or empty name gives null. Otherwise RelativeOrAbsolute lets the name be
            // either a full URI or a relative path.
            if (imageName != null && imageName.Length > 0)
            {
                ImageSource imageSource = new BitmapImage(new Uri(imageName, UriKind.RelativeOrAbsolute));
                img = new System.Windows.Controls.Image();
                img.Source = imageSource;
            }
            return img;
        }

        /// <summary>
        /// Returns just the source, with no Image control around it; null or empty names give null.
        /// </summary>
        public static ImageSource GetImageSourceFromResource(string imageName)
        {
            ImageSource imageSource = null;
            if (imageName != null && imageName.Length > 0)
            {
                imageSource = new BitmapImage(new Uri(imageName, UriKind.RelativeOrAbsolute));
            }
            return imageSource;
        }

        #endregion

        #region PixelBitmap

        public static System.Windows.Controls.Image GetPixelBitmapFromResource(string imageName)
        {
            System.Windows.Controls.Image img = null;
            if (imageName != null && imageName.Length > 0)
            {
                BitmapImage imageSource = new BitmapImage(new Uri(imageName, UriKind.RelativeOrAbsolute));
                img = new System.Windows.Controls.Image();
                // Stretch.None shows the bitmap at its natural pixel size instead of scaling it to
                // fit its layout slot.
                img.Stretch = Stretch.None;
                img.Source = imageSource;
            }
            return img;
        }

        /// <summary>
        /// This is the handle-based conversion used by GetPixelBitmapFromBitmapService; it sets
        /// Stretch.None on the returned control.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        public static System.Windows.Controls.Image GetPixelBitmapFromImage(Image image)
        {
            System.Windows.Controls.Image img = null;            
            IntPtr handle = IntPtr.Zero;
            try
            {
                handle = (image as Bitmap).GetHbitmap();                
                img = new System.Windows.Controls.Image();
                img.Stretch = Stretch.None;
                img.Source = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                    handle, IntPtr.Zero, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            }
            finally 
            { 
                DeleteObject(handle); 
            }
            return img;
        }        

        #endregion

        #region WpfImage

        /// <summary>
        /// The same conversion as GetPixelBitmapFromImage, but the control keeps its default
        /// Stretch, so it scales to its layout size.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        public static System.Windows.Controls.Image GetWpfImageFromImage(Image image)
        {
            System.Windows.Controls.Image img = null;
            IntPtr handle = IntPtr.Zero;
            try
            {
                handle = (image as Bitmap).GetHbitmap();                
                img = new System.Windows.Controls.Image();                
                img.Source = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                    handle, IntPtr.Zero, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            }
            finally 
            { 
                DeleteObject(handle); 
            }
            return img;
        }

        #endregion

        #region BitmapImage

        /// <summary>
        /// Returns the bare BitmapSource with no control; the handle is freed after the return
        /// value has been created.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        public static BitmapSource GetWpfBitmapImageFromImage(Image image)
        {
            IntPtr handle = IntPtr.Zero;            
            try
            {
                handle = (image as Bitmap).GetHbitmap();                
                var img = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                    handle, IntPtr.Zero, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());                
                return img;
            }
            finally 
            { 
                DeleteObject(handle); 
            }
        }

        /// <summary>
        /// Gives the same result as GetWpfBitmapImageFromImage by the same handle-based route.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        public static BitmapSource GetBitmapImageFromImage(Image image)
        {
            IntPtr handle = IntPtr.Zero;
            try
            {
                handle = (image as Bitmap).GetHbitmap();
                return System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                    handle, IntPtr.Zero, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());                
            }
            finally 
            { 
                DeleteObject(handle); 
            }
        }
        
        #endregion
    }
}
