/*
 * Image that follows the enabled state of the element hosting it. It shows the normal rendering of
 * its StiScaleImage while that element is enabled and the grayscale rendering while it is
 * disabled. It hooks IsEnabledChanged on the new parent whenever its visual parent changes, and
 * unhooks from the previous one.
 */
namespace Stimulsoft.Controls.Wpf.Images
{
    public sealed class StiDisabledImage : System.Windows.Controls.Image
    {
        /// <summary>
        /// Supplies both the normal and the grayscale rendering. It is set once, in the
        /// constructor.
        /// </summary>
        private Base.StiScaleImage scaleImage;
        
        public StiDisabledImage(Base.StiScaleImage scaleImage)
        {
            this.scaleImage = scaleImage;
        }

        /// <summary>
        /// Unhooks from the previous parent first. It then hooks the logical Parent if there is
        /// one, otherwise the visual parent, and applies the current state at once so the image is
        /// right before any change event fires. A Parent that is not a UIElement is not hooked.
        /// </summary>
        protected override void OnVisualParentChanged(System.Windows.DependencyObject oldParent)
        {
            base.OnVisualParentChanged(oldParent);

            if (oldParent != null)
            {
                var parentInfo = oldParent as System.Windows.UIElement;
                if (parentInfo != null)
                    parentInfo.IsEnabledChanged -= Owner_IsEnabledChanged;
            }

            if (this.Parent != null)
            {
                var parentInfo = this.Parent as System.Windows.UIElement;
                if (parentInfo != null)
                {
                    parentInfo.IsEnabledChanged += Owner_IsEnabledChanged;
                    UpdateEnabledState(parentInfo);
                }
            }
            else
            {
                var owner = System.Windows.Media.VisualTreeHelper.GetParent(this) as System.Windows.UIElement;
                if (owner != null)
                {
                    owner.IsEnabledChanged += Owner_IsEnabledChanged;
                    UpdateEnabledState(owner);
                }
            }
        }

        private void UpdateEnabledState(System.Windows.UIElement owner)
        {
            if (owner.IsEnabled)
            {
                // InitImage runs only when Source is not already the wanted rendering, so repeated
                // events do not reload the image.
                if (this.Source == null || this.Source != this.scaleImage.WpfImage)
                    Images.StiControlsWpfImages.InitImage(this.scaleImage, this, Base.StiScaleImageMode.Normal, false);
            }
            else
            {
                if (this.Source == null || this.Source != this.scaleImage.WpfGrayscaleImage)
                    Images.StiControlsWpfImages.InitImage(this.scaleImage, this, Base.StiScaleImageMode.Grayscale, false);
            }
        }

        private void Owner_IsEnabledChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            // sender is the element whose IsEnabled changed, which is the one hooked in
            // OnVisualParentChanged.
            UpdateEnabledState(sender as System.Windows.UIElement);
        }
    }
}
