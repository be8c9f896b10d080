/*
 * Base for selection visuals that fade in and out. Show makes the visual visible and animates
 * Opacity to 1; Hide animates Opacity to 0 and sets Visibility to Hidden once that animation
 * completes. IsSelectionVisible makes repeated calls in the same direction do nothing.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace ObtaFen.Visuals
{
    abstract class StiCloudSelectionObjectVisual : StiVisual
    {
        public bool IsSelectionVisible;

        /// <summary>
        /// Durations in seconds, read each time an animation is built.
        /// </summary>
        public virtual double HideDuration => 0.1;

        public virtual double ShowDuration => 0.3;

        public virtual void Hide()
        {
            if (!IsSelectionVisible) return;

            IsSelectionVisible = false;
            var animation = new DoubleAnimation { From = Opacity, To = 0, Duration = TimeSpan.FromSeconds(ShowDuration) };

            animation.Completed += (a, b) =>
            {
                this.Visibility = Visibility.Hidden;
            };

            this.BeginAnimation(OpacityProperty, animation);
        }

        public virtual void Show()
        {
            if (IsSelectionVisible) return;

            IsSelectionVisible = true;
            // Visibility is restored before the fade so the animation is visible from the current
            // opacity.
            this.Visibility = Visibility.Visible;
            var animation = new DoubleAnimation { From = Opacity, To = 1, Duration = TimeSpan.FromSeconds(HideDuration) };

            this.BeginAnimation(OpacityProperty, animation);
        }
    }
}
