/*
 * Base for selection overlays that fade in and out by animating Opacity. IsSelectionVisible stops
 * a fade from restarting when it is already heading the requested way. Subclasses override the two
 * durations to change the fade timing.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Stimulsoft.Base.Drawing;
using ObtaFen.Tools;
using Stimulsoft.Report.Components;
using Point = System.Windows.Point;
using Rectangle = System.Windows.Shapes.Rectangle;

namespace ObtaFen.Visuals
{
    [DesignTimeVisible(false)]
    internal abstract class StiSelectionObjectVisual : StiVisual
    {
        /// <summary>
        /// Holds the requested state, not the current opacity. It flips at the start of each fade,
        /// so a Show issued mid-Hide goes ahead and starts from whatever opacity the Hide had
        /// reached.
        /// </summary>
        public bool IsSelectionVisible;

        public virtual double HideDuration => 0.1d;

        public virtual double ShowDuration => 0.3d;
        
        public virtual void Hide()
        {
            if (!IsSelectionVisible)
                return;

            IsSelectionVisible = false;
                        
            var animation = new DoubleAnimation
            {
                From = Opacity,
                To = 0,
                Duration = TimeSpan.FromSeconds(ShowDuration)
            };

            // Visibility becomes Hidden only once the fade ends, so the overlay stays on screen
            // while it fades out.
            animation.Completed += (_, _) =>
            {
                Visibility = Visibility.Hidden;
            };

            BeginAnimation(OpacityProperty, animation);
        }

        public virtual void Show()
        {
            if (IsSelectionVisible)
                return;

            IsSelectionVisible = true;
            Visibility = Visibility.Visible;

            var animation = new DoubleAnimation
            {
                From = Opacity,
                To = 1,
                Duration = TimeSpan.FromSeconds(HideDuration)
            };

            BeginAnimation(OpacityProperty, animation);
        }
    }
}
