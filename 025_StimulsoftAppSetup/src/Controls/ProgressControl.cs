/*
 * A WPF control that exposes a bitmap and an active flag as dependency properties for its template
 * to bind to. Outside the designer, the constructor sets Bitmap to one static image. That image is
 * built from the blue progress resource by the first instance and reused by all later ones.
 * IsActive is never set here and is left to callers.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Stimulsoft.App.Setup.Images;

namespace Stimulsoft.App.Setup.Controls
{
    public sealed class ProgressControl : Control
    {
        #region Fields.Static

        public static readonly DependencyProperty BitmapProperty = DependencyProperty.Register(nameof(Bitmap), typeof(BitmapImage), typeof(ProgressControl));
        public static readonly DependencyProperty IsActiveProperty = DependencyProperty.Register(nameof(IsActive), typeof(bool), typeof(ProgressControl));

        /// <summary>
        /// Filled by the first instance built outside the designer and shared by every later one,
        /// so the resource conversion runs only once.
        /// </summary>
        private static BitmapImage source;
        #endregion

        #region Properties
        public BitmapImage Bitmap
        {
            get
            {
                return (BitmapImage) GetValue(BitmapProperty);
            }
            set
            {
                SetValue(BitmapProperty, value);
            }
        }

        public bool IsActive
        {
            get
            {
                return (bool) GetValue(IsActiveProperty);
            }
            set
            {
                SetValue(IsActiveProperty, value);
            }
        }
        #endregion

        public ProgressControl()
        {
            // In the designer, Bitmap is never set and keeps its default.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            if (source == null)
                source = StiSetupImages.Progress.Blue().ToBitmapImage();

            SetValue(BitmapProperty, source);
        }
    }
}
