/*
 * Shows an image element and plays animated GIFs frame by frame in a WPF Image; other images are
 * left to the base atom rendering. CreateChild applies the element's parsed style when its name
 * changes and stops any running animation. If the atom's image object is GIF bytes, CreateChild
 * decodes them into a System.Drawing.Bitmap, converts the current frame into a BitmapSource and
 * starts ImageAnimator. Frame-change callbacks are sent to the dispatcher, where the frame is
 * advanced, converted again and assigned to the image. While a GIF is shown, OnRender draws only
 * progress.
 */
#region Usings
using Stimulsoft.Dashboard;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using Image = System.Windows.Controls.Image;
using System;
using System.Windows.Threading;
using System.Windows.Media.Imaging;
using Stimulsoft.Dashboard.Drawing;
using Stimulsoft.Dashboard.Drawing.Wpf.Atoms;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report;
using Stimulsoft.Report.App;
using Stimulsoft.Report.Helpers;
#endregion

#pragma warning disable

namespace Stimulsoft.Dashboard.Viewer.Wpf.Elements.Images
{
    using Image = System.Windows.Controls.Image;

    public class StiWpfImageElementControl : StiWpfSimpleAtomElementControl
    {
        #region Fields
        /// <summary>
        /// True while a GIF is hosted; it makes OnRender skip the base rendering.
        /// </summary>
        private bool isGif;
        /// <summary>
        /// Decoded from buffer on first use and then reused for every frame conversion.
        /// </summary>
        private System.Drawing.Bitmap bitmap;
        private BitmapSource source;
        private byte[] buffer;
        private Image image;
        /// <summary>
        /// Last style applied, so a style is applied again only when the parsed name changes.
        /// </summary>
        private string oldStyleName;
        #endregion

        #region Methods

        #region events

        public override void CreateChild()
        {
            base.CreateChild();

            // The name comes from the component's "Style" expression and falls back to
            // ComponentStyle.
            var currentStyleName = this.GetStyleName();
            if (!string.IsNullOrWhiteSpace(currentStyleName) && this.oldStyleName != currentStyleName)
            {
                RefreshStyle(currentStyleName);
                this.oldStyleName = currentStyleName;
                this.InvalidateVisual();
            }

            // Stops the old animation and drops its bitmap, so GetSource decodes the new buffer
            // and not the old frames.
            if (this.bitmap != null)
            {
                System.Drawing.ImageAnimator.StopAnimate(this.bitmap, this.OnFrameChanged);
                this.bitmap = null;
            }
            // These values are reset so that a non-GIF image goes back to base rendering with no
            // leftover Image content.
            isGif = false;
            Content = null;

            var imageObject = ((StiWpfImageAtom)Atom).GetImageObject();
            // Only a byte array recognised as GIF takes the animated path.
            if (imageObject is byte[] && Stimulsoft.Report.Helpers.StiImageHelper.IsGif((byte[])imageObject))
            {
                this.buffer = (byte[])imageObject;

                isGif = true;

                source = GetSource();

                this.image = new Image
                {
                    Source = source,
                    Stretch = Stretch.Uniform
                };

                Content = this.image;

                // Animation can start only now, because GetSource has just created the bitmap.
                System.Drawing.ImageAnimator.Animate(bitmap, this.OnFrameChanged);
            }
        }

        /// <summary>
        /// Does nothing when the component has no report or the report has no style with that name.
        /// </summary>
        private void RefreshStyle(string styleName)
        {
            if ((Element as StiComponent).Report != null)
            {
                StiBaseStyle style = (Element as StiComponent).Report.Styles[styleName];
                if (style != null)
                {
                    style.SetStyleToComponent(Element as StiComponent);
                }
            }
        }

        private string GetStyleName()
        {
            StiComponent component = Element as StiComponent;
            return StiAppParser.ParseStringExpressionOrDefault(component, "Style", component.ComponentStyle, true);
        }

        /// <summary>
        /// Decodes the bitmap once and converts its current frame on each call.
        /// </summary>
        private BitmapSource GetSource()
        {
            #region make this.bitmap
            if (bitmap == null)
            {
                this.bitmap = new System.Drawing.Bitmap(new System.IO.MemoryStream(this.buffer));
            }
            #endregion

            #region convert
            var imageSource = Stimulsoft.Controls.Wpf.Helpers.StiWpfControlsImageHelper.GetWpfBitmapImageFromImage(this.bitmap);
            #endregion

            return imageSource;
        }

        private void OnFrameChanged(object sender, EventArgs e)
        {
            // ImageAnimator raises this callback away from the UI thread, so the update is queued
            // on the dispatcher at Background priority.
            this.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(this.FrameUpdatedCallback));
        }

        private void FrameUpdatedCallback()
        {
            // Moves the bitmap to its current frame before it is converted again.
            System.Drawing.ImageAnimator.UpdateFrames();

            if (source != null)
            {
                // The outgoing source is frozen before it is replaced by the new frame.
                this.source.Freeze();
            }
            this.source = GetSource();
            this.image.Source = this.source;

            this.InvalidateVisual();
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            // For a GIF, only progress is painted and the picture is left to the hosted Image.
            if (isGif)
            {
                this.PaintProgress(drawingContext);
                return;
            }


            base.OnRender(drawingContext);
        }

        #endregion



        #endregion

        public StiWpfImageElementControl(StiWpfDashboardViewerControl viewer, Stimulsoft.Report.Dashboard.IStiElement element)
            : base(viewer, element)
        {
        }
    }
}
