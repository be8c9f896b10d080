/*
 * Renders the components being dragged in the report designer as a horizontal row of images that
 * floats over an element and pulses in opacity. The constructor asks each component's WPF painter
 * for a bitmap, converts it to a WPF Image, adds it to a StackPanel and adds it to the row's total
 * size; measure and arrange then report that fixed size. Callers move the row with SetOffsets,
 * which rounds the offsets and asks the AdornerLayer to re-place it, and GetDesiredTransform
 * applies them after the base transform.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Painters;

namespace Stimulsoft.Report.WpfDesign.Animation
{
    [DesignTimeVisible(false)]
    public sealed class StiWpfDesignerDragDropAdorner : Adorner
    {
        #region Fields
        private readonly StackPanel panel;
        /// <summary>
        /// Set after the first arrange, so later layout passes leave the panel's arrangement alone.
        /// </summary>
        private bool isArrange;
        /// <summary>
        /// Sum of the image widths and the largest image height, computed once in the constructor.
        /// </summary>
        private Size FullSize;
        private double leftOffset;
        private double topOffset;
        #endregion

        #region Properties
        protected override int VisualChildrenCount => 1;
        #endregion

        #region override
        protected override Size MeasureOverride(Size constraint)
        {
            // Ignores the constraint; the size is fixed by the images collected in the
            // constructor.
            return FullSize;
        }

        protected override Visual GetVisualChild(int index)
        {
            return panel;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            // Only the first arrange places the panel, so its size stays whatever finalSize was at
            // that time.
            if (!isArrange)
            {
                this.panel.Arrange(new Rect(finalSize));
                isArrange = true;
            }
            return FullSize;
        }

        public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
        {
            var group = new GeneralTransformGroup();
            group.Children.Add(base.GetDesiredTransform(transform));
            group.Children.Add(new TranslateTransform(leftOffset, topOffset));
            return group;
        }
        #endregion

        /// <summary>
        /// Updates position of adorner relative to linked element (set by constructor).
        /// </summary>
        /// <param name="leftOffset">The left property offset, relative to linked element.</param>
        /// <param name="topOffset">The top property offset, relative to linked element.</param>
        public void SetOffsets(double leftOffset, double topOffset)
        {
            // Math.Round rounds halves to even by default: 2.5 becomes 2 and 3.5 becomes 4.
            // Whole-unit offsets match the layout rounding turned on in the constructor.
            this.leftOffset = Math.Round(leftOffset);
            this.topOffset = Math.Round(topOffset);
            // Before the adorner is in a layer nothing is re-placed, but GetDesiredTransform still
            // uses the rounded offsets later.
            if (Parent is AdornerLayer adornerLayer)
            {
                adornerLayer.Update(AdornedElement);
            }
        }

        /// <summary>
        /// Copies the GDI+ image into a Bitmap that is disposed once conversion is done. With
        /// allowScale the WPF size is the pixel size divided by StiScaleUI.Factor, so a
        /// 200-pixel-wide image with a factor of 2 becomes 100 wide; without it the pixel size is
        /// kept.
        /// </summary>
        private static Image ConvertImageToWpfImage(System.Drawing.Image image, bool allowScale)
        {
            using (var bmp = new System.Drawing.Bitmap(image))
            {
                var bitmap = Stimulsoft.Controls.Wpf.Helpers.StiWpfControlsImageHelper.GetWpfBitmapImageFromImage(bmp);
                return new Image
                {
                    Stretch = Stretch.Uniform,
                    Source = bitmap,
                    Width = allowScale ? image.Width / Base.StiScaleUI.Factor : image.Width,
                    Height = allowScale ? image.Height / Base.StiScaleUI.Factor : image.Height
                };
            }
        }

        #region methods.events
        /// <summary>
        /// Initializes a new <see cref="StiWpfDesignerDragDropAdorner"/>.
        /// </summary>
        /// <param name="components">Components to be drawn in the adorner.</param>
        /// <param name="adornerElement">Linked element.</param>
        public StiWpfDesignerDragDropAdorner(StiComponent[] components, UIElement adornerElement) : base(adornerElement)
        {
            UseLayoutRounding = true;
            panel = new StackPanel
            {
                Orientation = Orientation.Horizontal,
                UseLayoutRounding = true
            };
            // Puts the panel in this adorner's visual tree, which GetVisualChild and
            // VisualChildrenCount rely on.
            AddVisualChild(panel);
            var images = new Image[components.Length];

            // Static flag read by the painters; it is on only while the images below are produced
            // and is turned off after the loop.
            StiComponentWpfPainter.UseCurrentZoomForDrawDrop = true;
            FullSize = new Size(0, 0);
            for (int index = 0; index < components.Length; index++)
            {
                var component = components[index];
                // Reset to 0.5 for each component, since the painter takes it by reference and may
                // change it.
                float factor = 0.5f;
                StiPainter painter = StiPainter.GetPainter(component.GetType(), Base.StiGuiMode.Wpf);
                // Image components get a special drag-drop image scaled by StiScaleUI.Factor; all
                // others are drawn as for a PDF export and kept at their pixel size.
                if (painter is StiImageWpfPainter)
                {
                    var image = ConvertImageToWpfImage(((StiImageWpfPainter)painter).GetImageForDragDrop(component, ref factor), true);
                    images[index] = image;

                    // The row grows sideways: images of 40x20 and 60x30 give a FullSize of 100x30.
                    FullSize.Width += image.Width;
                    if (FullSize.Height < image.Height)
                        FullSize.Height = image.Height;

                    this.panel.Children.Add(image);
                }
                else
                {
                    // ClearType disabling is switched off for this one render, and the saved value
                    // is put back right after, so the global export option is the same for later
                    // exports.
                    var disableClearTypeDuringExport = StiOptions.Export.DisableClearTypeDuringExport;
                    StiOptions.Export.DisableClearTypeDuringExport = false;
                    var tmpImage = painter.GetImage(component, ref factor, StiExportFormat.Pdf);
                    StiOptions.Export.DisableClearTypeDuringExport = disableClearTypeDuringExport;

                    // A painter can return no image; that component is then left out of the row
                    // and its slot in images stays null.
                    if (tmpImage != null)
                    {
                        var image = ConvertImageToWpfImage(tmpImage, false);
                        images[index] = image;

                        FullSize.Width += image.Width;
                        if (FullSize.Height < image.Height)
                            FullSize.Height = image.Height;

                        this.panel.Children.Add(image);
                    }
                }
            }
            StiComponentWpfPainter.UseCurrentZoomForDrawDrop = false;

            // Opacity goes from 0.5 to 1 over 1.5 seconds with a circular ease-in, then back,
            // forever.
            var doubleAnimation = new DoubleAnimation(0.5, 1, new Duration(TimeSpan.FromSeconds(1.5)))
            {
                EasingFunction = new CircleEase() { EasingMode = EasingMode.EaseIn },
                AutoReverse = true,
                RepeatBehavior = RepeatBehavior.Forever
            };
            this.BeginAnimation(OpacityProperty, doubleAnimation);
        }
        #endregion
    }
}
