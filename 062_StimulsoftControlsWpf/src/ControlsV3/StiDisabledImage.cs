/*
 * An Image that swaps its source between the normal and grayscale renditions of a StiScaleImage,
 * following the IsEnabled state of the element that holds it. When its visual parent changes, it
 * unsubscribes from the old parent's IsEnabledChanged, subscribes to the new parent (the logical
 * Parent if there is one, otherwise the visual tree parent) and refreshes the source at once. The
 * scale image can be passed to the constructor or set later through InitScaleImage. Until one is
 * set, no source is assigned.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf.Images;

#pragma warning disable 1591

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public sealed class StiDisabledImage : Image
    {
        /// <summary>
        /// The image set this control shows. It stays null after the parameterless constructor
        /// until InitScaleImage is called.
        /// </summary>
        private StiScaleImage scaleImage;

        public StiDisabledImage()
        {
        }

        public StiDisabledImage(StiScaleImage scaleImage)
        {
            this.scaleImage = scaleImage;
        }

        internal void InitScaleImage(StiScaleImage scaleImage)
        {
            this.scaleImage = scaleImage;
            // This uses only the logical Parent. When the image has just a visual parent, the
            // source is not refreshed here but on the next parent change or IsEnabledChanged.
            UpdateEnabledState(this.Parent as UIElement);
        }

        protected override void OnVisualParentChanged(DependencyObject oldParent)
        {
            base.OnVisualParentChanged(oldParent);
            // Unsubscribe first so that a former parent no longer changes this image.
            if (oldParent != null)
            {
                if (oldParent is UIElement uiParent)
                    uiParent.IsEnabledChanged -= Owner_IsEnabledChanged;
            }
            if (this.Parent != null)
            {
                if (this.Parent is UIElement uiParent)
                {
                    uiParent.IsEnabledChanged += Owner_IsEnabledChanged;

                    UpdateEnabledState(uiParent);
                }
            }
            else
            {
                // There is no logical parent, so the visual tree parent serves as the owner whose
                // IsEnabled is followed.
                if (System.Windows.Media.VisualTreeHelper.GetParent(this) is UIElement uiParent)
                {
                    uiParent.IsEnabledChanged += Owner_IsEnabledChanged;

                    UpdateEnabledState(uiParent);
                }
            }
        }

        private void UpdateEnabledState(UIElement owner)
        {
            // Either input missing means nothing is assigned, and the current source is kept.
            if (owner == null || scaleImage == null)
                return;

            if (owner.IsEnabled)
            {
                // InitImage is called only when the source is not already the wanted rendition, so
                // repeated enable events do not reload the image.
                if (this.Source == null || this.Source != scaleImage.WpfImage)
                    StiControlsWpfImages.InitImage(scaleImage, this, StiScaleImageMode.Normal, false);
            }
            else
            {
                if (this.Source == null || this.Source != scaleImage.WpfGrayscaleImage)
                    StiControlsWpfImages.InitImage(scaleImage, this, StiScaleImageMode.Grayscale, false);
            }
        }

        private void Owner_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The sender is the parent element that was subscribed in OnVisualParentChanged.
            UpdateEnabledState((UIElement)sender);
        }
    }
}
