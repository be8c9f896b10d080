/*
 * Plays the element's image as an animated GIF when the atom's image object is a GIF byte array;
 * otherwise the control renders through its base class. CreateChild decodes the bytes into a GDI+
 * Bitmap, shows it in a WPF Image and registers it with ImageAnimator. Each frame change is queued
 * to the dispatcher, which advances the frame and rebuilds the BitmapSource from a fresh GDI
 * handle. Unloading stops the animation and disposes the bitmap, and loading again decodes it anew
 * from the kept bytes.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Drawing.Wpf.Atoms;
using Stimulsoft.Dashboard.Viewer.Wpf.Elements;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Helpers;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Visualizers
{
    public class StiWpfImageElementControl : StiWpfSimpleAtomElementControl
    {
        #region Fields
        /// <summary>
        /// Set only when the atom's data was a GIF byte array; it switches OnRender and allows
        /// OnLoaded to rebuild the bitmap.
        /// </summary>
        private bool isGif = false;
        private Bitmap bitmap;
        private BitmapSource source;
        /// <summary>
        /// Kept GIF bytes, so the bitmap can be decoded again after OnUnloaded disposes it.
        /// </summary>
        private byte[] buffer;
        private System.Windows.Controls.Image image;
        #endregion

        #region Methods
        /// <summary>
        /// Frees the GDI bitmap handles returned by GetHbitmap, which the garbage collector does
        /// not release.
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        public override void CreateChild()
        {
            base.CreateChild();

            // The old animation is stopped before disposing, so ImageAnimator no longer reports
            // frames for a bitmap that is gone.
            if (this.bitmap != null)
            {
                ImageAnimator.StopAnimate(this.bitmap, this.OnFrameChanged);
                this.bitmap.Dispose();
                this.bitmap = null;
            }
            this.isGif = false;
            // Clears any previous image; for non-GIF data the content stays empty.
            this.Content = null;

            var obj = ((StiWpfImageAtom)Atom).GetImageObject();
            if (obj is byte[] && StiImageHelper.IsGif((byte[])obj))
            {
                this.buffer = (byte[])obj;
                this.isGif = true;

                // The bitmap was just cleared, so GetSource decodes the buffer here, and the
                // Bitmap exists before Animate is called below.
                this.source = GetSource();
                this.image = new System.Windows.Controls.Image
                {
                    Source = source,
                    Stretch = Stretch.Uniform
                };
                this.Content = this.image;

                ImageAnimator.Animate(this.bitmap, this.OnFrameChanged);
            }
        }

        private BitmapSource GetSource()
        {
            if (this.bitmap == null)
            {
                this.bitmap = new Bitmap(new MemoryStream(this.buffer));
            }
            // GetHbitmap makes a new GDI handle for the current frame; the finally block deletes
            // it once the WPF source is built, even if that call throws.
            IntPtr hBitmap = this.bitmap.GetHbitmap();

            try
            {
                return Imaging.CreateBitmapSourceFromHBitmap(
                    hBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            }
            finally
            {
                DeleteObject(hBitmap);
            }
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // True only after an unload disposed the bitmap; on first load CreateChild has already
            // built it, so Animate is not registered twice.
            if (this.isGif && this.bitmap == null && this.image != null)
            {
                this.source = GetSource();
                this.image.Source = this.source;
                ImageAnimator.Animate(this.bitmap, this.OnFrameChanged);
            }
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            if (this.bitmap != null)
            {
                ImageAnimator.StopAnimate(this.bitmap, this.OnFrameChanged);
                this.bitmap.Dispose();
                this.bitmap = null;
            }
        }

        private void OnFrameChanged(object sender, EventArgs e)
        {
            // ImageAnimator raises frame events off the UI thread, so the update is queued on the
            // dispatcher.
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(FrameUpdatedCallback));
        }

        private void FrameUpdatedCallback()
        {
            // The bitmap may have been disposed by OnUnloaded or CreateChild after this callback
            // was queued.
            if (this.bitmap == null) return;
            // Moves animated bitmaps to their current frame before the next copy is taken.
            ImageAnimator.UpdateFrames();

            if (this.source != null) this.source.Freeze();

            this.source = GetSource();
            this.image.Source = this.source;
            this.InvalidateVisual();
        }
        #endregion

        #region Methods.Draw
        protected override void OnRender(DrawingContext drawingContext)
        {
            // The Image child shows the frames, so the GIF path paints only the progress.
            if (this.isGif)
            {
                PaintProgress(drawingContext);
                return;
            }
            base.OnRender(drawingContext);
        }
        #endregion

        #region Constructor
        public StiWpfImageElementControl(StiWpfDashboardViewerControl viewer, IStiElement element)
            : base(viewer, element)
        {
            this.Loaded += this.OnLoaded;
            this.Unloaded += this.OnUnloaded;
        }
        #endregion
    }
}
