/*
 * Shows or hides its child by collapsing the decorator itself. A change to IsExpanded goes through
 * the property callback into UpdateHeight. When expanded, UpdateHeight sets Visible with automatic
 * height; otherwise it sets zero height and Collapsed. Changes before the Loaded event are
 * skipped, and the Loaded handler applies the current state once, so a value set in markup takes
 * effect when the element enters the tree.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public class ExpanderDecorator : Decorator
    {
        #region Fields
        /// <summary>
        /// Set only by the Loaded handler; until then UpdateHeight returns without touching Height
        /// or Visibility.
        /// </summary>
        private bool isLoaded;

        public static readonly DependencyProperty IsExpandedProperty =
            DependencyProperty.Register("IsExpanded", typeof(bool), typeof(ExpanderDecorator), new FrameworkPropertyMetadata(false, OnIsExpandedChanged));

        public bool IsExpanded
        {
            get { return (bool)GetValue(IsExpandedProperty); }
            set { SetValue(IsExpandedProperty, value); }
        }

        public static TimeSpan AnimationTime = TimeSpan.FromSeconds(0.4);
        #endregion

        #region Methods
        internal void UpdateHeight(bool allowAnimation = true)
        {
            if (!isLoaded) return;

            if (IsExpanded)
            {
                Visibility = Visibility.Visible;
                // NaN restores automatic sizing, so the decorator takes the child's measured
                // height again.
                Height = double.NaN;
            }
            else
            {
                Height = 0;
                Visibility = Visibility.Collapsed;
            }
        }
        #endregion

        #region Handlers
        private static void OnIsExpandedChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ExpanderDecorator expander = (ExpanderDecorator)sender;
            expander.UpdateHeight();
        }
        #endregion

        #region Base
        private double GetActualHeight()
        {
            // Returns 0.0 unless the child is a ContentPresenter whose content is a
            // FrameworkElement.
            if (Child is ContentPresenter presenter && presenter.Content is FrameworkElement element)
            {
                // Invalidating first forces a fresh measure pass instead of reusing a cached
                // DesiredSize, and the large constraint lets the element report its natural
                // height.
                element.InvalidateMeasure();
                element.Measure(new Size(9999, 9999));
                return element.DesiredSize.Height;
            }
            return 0.0;
        }
        #endregion

        #region Ctor
        public ExpanderDecorator() : base()
        {
            Loaded += (d, e) =>
            {
                isLoaded = true;
                UpdateHeight(false);
            };
        }
        #endregion
    }
}
