/*
 * A decorator that, while Show is true, paints a colored halo around its child. It does this by
 * passing StiDropShadowHelper.DrawShadow a rectangle 4 units larger on each side. The color and
 * corner rounding come from dependency properties, and all three properties are flagged
 * AffectsRender, so changing any of them repaints the halo.
 */
#region Using directives
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using StiDropShadowHelper = Stimulsoft.Controls.Wpf.Helpers.StiDropShadowHelper;

#endregion

namespace Stimulsoft.Report.Wpf
{
    public sealed class SelectionDecorator : Decorator
    {
        public static readonly DependencyProperty SelectionColorProperty = DependencyProperty.Register("SelectionColor", typeof(Color), typeof(SelectionDecorator),
            new FrameworkPropertyMetadata(Colors.Gold,
            FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(SelectionDecorator),
            new FrameworkPropertyMetadata(new CornerRadius(),
            FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty ShowProperty = DependencyProperty.Register("Show", typeof(bool), typeof(SelectionDecorator),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// The decorator's own drawing sits beneath its child. When Show is false nothing is drawn
        /// at all.
        /// </summary>
        protected override void OnRender(DrawingContext dc)
        {
            if (!this.Show)
                return;

            // The rectangle reaches 4 units past every edge. For a 100 × 20 decorator it is (-4,
            // -4, 108, 28), so the effect shows outside the child's bounds.
            Rect windowRect = new Rect(-4, -4, this.ActualWidth + 8, this.ActualHeight + 8);

            StiDropShadowHelper.DrawShadow(dc, this.CornerRadius, windowRect, this.SelectionColor);
        }

        public Color SelectionColor
        {
            get { return (Color)GetValue(SelectionColorProperty); }
            set { SetValue(SelectionColorProperty, value);}
        }

        public CornerRadius CornerRadius 
        {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }

        public bool Show
        {
            get { return (bool)GetValue(ShowProperty); }
            set { SetValue(ShowProperty, value);}
        }
    }
}
