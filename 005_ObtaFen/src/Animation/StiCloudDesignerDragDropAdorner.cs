/*
 * Builds a semi-transparent preview of report components for dragging, shown in the adorner layer
 * over the adorned element. The constructor asks each component's painter for a bitmap and
 * converts it to a WPF image. It places the images side by side in a horizontal StackPanel and
 * sizes the adorner to their combined width and tallest height. A repeating opacity animation
 * makes the preview pulse. As the mouse moves, the caller passes new offsets to SetOffsets, which
 * makes the adorner layer call GetDesiredTransform again to move the preview.
 */
#region Using

using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Controls;
using Stimulsoft.Report;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Components;
using Stimulsoft.Base.Drawing;
using System.Windows.Media;
using System.Drawing;
using System.Windows.Interop;
using ImageSource = System.Windows.Media.ImageSource;
using Brushes = System.Windows.Media.Brushes;
using ContextMenu = System.Windows.Controls.ContextMenu;
using ContextMenuService = System.Windows.Controls.ContextMenuService;
using Cursors = System.Windows.Input.Cursors;
using DragDropEffects = System.Windows.DragDropEffects;
using MouseEventArgs = System.Windows.Input.MouseEventArgs;
using Orientation = System.Windows.Controls.Orientation;
using Size = System.Windows.Size;
using System.Windows.Media.Animation;
using Stimulsoft.Base;

#endregion

namespace ObtaFen.Animation
{
    [DesignTimeVisible(false)]
    public sealed class StiCloudDesignerDragDropAdorner : Adorner
    {
        #region Methods

        /// <summary>
        /// The panel is the only visual child, and GetVisualChild returns it whatever index is
        /// passed.
        /// </summary>
        protected override int VisualChildrenCount
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// The constraint is ignored, so the adorner always asks for the size computed from the
        /// component images.
        /// </summary>
        protected override Size MeasureOverride(Size constraint)
        {
            return this.FullSize;
        }

        protected override Visual GetVisualChild(int index)
        {
            return this.panel;
        }

        /// <summary>
        /// The panel is arranged only on the first pass, using that pass's finalSize; later passes
        /// skip it but still report FullSize.
        /// </summary>
        private bool isArrange = false;
        protected override Size ArrangeOverride(Size finalSize)
        {
            if (!this.isArrange)
            {
                this.panel.Arrange(new Rect(finalSize));
                 this.isArrange = true;   
            }
         
            return this.FullSize;
        }

        /// <summary>
        /// This is the most important thing. This method lets the adorner move with the mouse. 
        /// </summary>
        public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
        {
            // The base transform places the adorner over its element, and the added translation
            // shifts it by the current drag offsets.
            GeneralTransformGroup result = new GeneralTransformGroup();
            result.Children.Add(base.GetDesiredTransform(transform));
            result.Children.Add(new TranslateTransform(this.leftOffset, this.topOffset));

            return result;
        }

        public void SetOffsets(double leftOffset, double topOffset)
        {
            // Offsets are rounded to whole units, which keeps the images on the layout grid; for
            // example, SetOffsets(10.6, 3.2) translates by (11, 3).
            this.leftOffset = Math.Round(leftOffset);
            this.topOffset = Math.Round(topOffset);

            // Updating the adorner layer makes it request GetDesiredTransform again; without a
            // parent layer, the new offsets wait until the next layout.
            AdornerLayer parent = base.Parent as AdornerLayer;
            if (parent != null)
            {
                parent.Update(base.AdornedElement);
            }
        }

        #endregion

        #region Fields and properties

        private StackPanel panel;
        /// <summary>
        /// Width is the sum of the image widths and Height is the tallest image; both stay 0 when
        /// no image is produced.
        /// </summary>
        private Size FullSize;
        private double leftOffset;
        private double topOffset;
        #endregion

        /// <summary>
        /// With allowScale, the size is divided by StiScale.Factor, so a 200-pixel-wide image at
        /// factor 2 is shown 100 units wide.
        /// </summary>
        private static  System.Windows.Controls.Image ConvertImageToWpfImage(System.Drawing.Image image, bool allowScale)
        {
            // The copy is disposed when the method returns, after the bitmap source has been
            // created from it.
            using (var bitmap = new System.Drawing.Bitmap(image))
            {
                System.Windows.Media.Imaging.BitmapSource source = Stimulsoft.Controls.Wpf.Helpers.StiWpfControlsImageHelper.GetWpfBitmapImageFromImage(bitmap);

                return new System.Windows.Controls.Image
                {
                    Stretch = Stretch.Uniform,
                    Source = source,
                    Width = allowScale ? image.Width / StiScale.Factor : image.Width,
                    Height = allowScale ? image.Height / StiScale.Factor : image.Height,
                };
            }
        }

        public StiCloudDesignerDragDropAdorner(StiComponent[] components, UIElement adornerElement)
            : base(adornerElement)
        {
            this.UseLayoutRounding = true;

            this.panel = new StackPanel { Orientation = Orientation.Horizontal, UseLayoutRounding = true };

            var panels = new System.Windows.Controls.Image[components.Length];

            // This static painter flag stays on only while the previews are drawn and is cleared
            // after the loop.
            StiComponentWpfPainter.UseCurrentZoomForDrawDrop = true;

            FullSize = new Size(0, 0);
            for (int index = 0; index < components.Length; index++)
            {
                // This value goes into GetImage by ref, so a fresh value is set for each
                // component.
                var scaleFactor = 0.5f;
                
                var painter = StiPainter.GetPainter(components[index].GetType(), StiGuiMode.Wpf);

                if (painter is StiImageWpfPainter)
                {
                    // Image components get their preview from GetImageForDragDrop, and only this
                    // result is scaled by StiScale.Factor.
                    float zoom = 0.5f;
                    var previewImage = (painter as StiImageWpfPainter).GetImageForDragDrop(components[index], ref zoom);

                    System.Windows.Controls.Image image = ConvertImageToWpfImage(previewImage, true);

                    panels[index] = image;

                    // Images of 100×40 and 60×80 give a FullSize of 160×80.
                    FullSize.Width += image.Width;
                    if (FullSize.Height < image.Height) FullSize.Height = image.Height;

                    this.panel.Children.Add(image);
                }
                else
                {
                    // ClearType is allowed while rendering in the PDF export mode, and the
                    // previous setting is restored straight after.
                    var prev = StiOptions.Export.DisableClearTypeDuringExport;
                    StiOptions.Export.DisableClearTypeDuringExport = false;
                    var img = painter.GetImage(components[index], ref scaleFactor, StiExportFormat.Pdf);
                    StiOptions.Export.DisableClearTypeDuringExport = prev;

                    // When a painter returns no image, that component adds nothing to the panel or
                    // to FullSize.
                    if (img != null)
                    {
                        System.Windows.Controls.Image image = ConvertImageToWpfImage(img, false);

                        panels[index] = image;

                        FullSize.Width += image.Width;
                        if (FullSize.Height < image.Height) FullSize.Height = image.Height;

                        this.panel.Children.Add(image);
                    }
                }
            }

            StiComponentWpfPainter.UseCurrentZoomForDrawDrop = false;

            // Opacity rises from 0.5 to 1.0 over 1.5 seconds, then falls back because of
            // AutoReverse, so each full pulse lasts 3 seconds and repeats forever.
            DoubleAnimation animation = new DoubleAnimation(0.5, 1.0, new Duration(new TimeSpan(0, 0, 0, 0, 1500)));
            animation.EasingFunction = new CircleEase { EasingMode = EasingMode.EaseOut };
            animation.AutoReverse = true;
            animation.RepeatBehavior = RepeatBehavior.Forever;
            this.BeginAnimation(UIElement.OpacityProperty, animation);
        }
    }
}
