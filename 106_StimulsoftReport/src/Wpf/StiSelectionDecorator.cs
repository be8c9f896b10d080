/*
 * A WPF Decorator that can draw a selection glow around its content. Three dependency properties,
 * color, corner radius and a Show flag, are all marked AffectsRender, so changing any of them
 * re-runs OnRender. When Show is true, OnRender passes a rectangle 4 units larger on each side to
 * the shared drop-shadow helper. Because this is the decorator's own drawing, it sits beneath its
 * child.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using StiDropShadowHelper = Stimulsoft.Controls.Wpf.Helpers.StiDropShadowHelper;

namespace Stimulsoft.Report.Wpf
{
    public sealed class StiSelectionDecorator : Decorator
    {
        #region Dependency Properties

        /// <summary>
        /// Defaults to gold.
        /// </summary>
        public static readonly DependencyProperty SelectionColorProperty = DependencyProperty.Register(
            "SelectionColor", typeof(Color), typeof(StiSelectionDecorator),
            new FrameworkPropertyMetadata(System.Windows.Media.Colors.Gold, FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register(
            "CornerRadius", typeof(CornerRadius), typeof(StiSelectionDecorator),
            new FrameworkPropertyMetadata(new CornerRadius(), FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// Defaults to false, so nothing is drawn until Show is set.
        /// </summary>
        public static readonly DependencyProperty ShowProperty = DependencyProperty.Register(
            "Show", typeof(bool), typeof(StiSelectionDecorator),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender));        

        #endregion

        protected override void OnRender(DrawingContext dc)
        {
            if (!this.Show) return;
            // The shadow rectangle extends 4 units past each edge; for a 100 by 50 element it runs
            // from (-4,-4) and is 108 by 58.
            Rect renderRect = new Rect(-4, -4, this.ActualWidth + 8, this.ActualHeight + 8);

            StiDropShadowHelper.DrawShadow(dc, this.CornerRadius, renderRect, this.SelectionColor);
        }

        #region Properties

        public Color SelectionColor
        {
            get { return (Color)GetValue(SelectionColorProperty); }
            set { SetValue(SelectionColorProperty, value); }
        }

        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }

        public bool Show
        {
            get { return (bool)GetValue(ShowProperty); }
            set { SetValue(ShowProperty, value); }
        } 

        #endregion
    }
}
