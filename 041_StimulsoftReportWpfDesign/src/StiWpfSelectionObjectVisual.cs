using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Base of the page view's overlays that come and go with the selection (the selection frame and
    /// the dimension markers): Show and Hide fade the overlay in and out over ShowDuration and
    /// HideDuration seconds; it draws nothing of its own.
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiWpfSelectionObjectVisual : StiWpfVisual
    {
        #region Properties
        public virtual double HideDuration => 0.2;

        public virtual double ShowDuration => 0.2;

        public bool IsShown { get; private set; }
        #endregion

        #region Methods
        public void Show()
        {
            this.IsShown = true;
            this.Visibility = Visibility.Visible;
            this.BeginAnimation(OpacityProperty, new DoubleAnimation(1, TimeSpan.FromSeconds(ShowDuration)));
        }

        public void Hide()
        {
            this.IsShown = false;
            var animation = new DoubleAnimation(0, TimeSpan.FromSeconds(HideDuration));
            animation.Completed += (s, e) =>
            {
                if (!this.IsShown) this.Visibility = Visibility.Collapsed;
            };
            this.BeginAnimation(OpacityProperty, animation);
        }

        protected override void DrawBackground(DrawingContext dc, Rect rect)
        {
        }
        #endregion

        public StiWpfSelectionObjectVisual()
        {
            this.IsHitTestVisible = false;
            this.Opacity = 0;
            this.Visibility = Visibility.Collapsed;
        }
    }
}
