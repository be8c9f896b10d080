/*
 * Draws a selection highlight, a rounded rectangle in FillColor with a 2-unit BorderColor outline,
 * and animates either color. Both colors are dependency properties whose changes redraw the
 * highlight, so AnimateFillColorTo and AnimateBorderColorTo can run storyboards on them.
 * GetFillColor and GetSelectedFillColor give the translucent gold and blue fills; the gold one is
 * also FillColor's default.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using Stimulsoft.Report.Wpf;
using System.Windows.Media.Animation;
using StiWpfDrawing = Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing;
using System.Windows.Data;

namespace Stimulsoft.Report.Viewer
{
    public class StiSelectionVisual : StiVisual
    {
        #region Fields
        internal bool needRemove = false;
        #endregion

        #region FillColor
        public static readonly DependencyProperty FillColorProperty;
        public Color FillColor
        {
            get
            {
                return (Color)GetValue(FillColorProperty);
            }
            set
            {
                SetValue(FillColorProperty, value);
            }
        }
        #endregion

        #region BorderColor
        public static readonly DependencyProperty BorderColorProperty;
        public Color BorderColor
        {
            get
            {
                return (Color)GetValue(BorderColorProperty);
            }
            set
            {
                SetValue(BorderColorProperty, value);
            }
        }
        #endregion

        #region Methods
        protected override void DrawBackground(DrawingContext dc, Rect rect)
        {
            // A new brush is made on every render, so each render uses the current FillColor,
            // including values in the middle of an animation.
            Brush brush = new SolidColorBrush(this.FillColor);
            StiWpfDrawing.DrawRoundedRectangle(dc, brush, new Pen(new SolidColorBrush(this.BorderColor), 2), rect, 2, 2);
        }

        public void AnimateFillColorTo(Color fillColor, TimeSpan duration, TimeSpan delay)
        {
            // Returns without starting anything when the color already matches; otherwise it
            // animates from the current FillColor to fillColor over duration, after delay.
            if (this.FillColor != fillColor)
            {
                var storyboard = new Storyboard();

                if (this.FillColor != fillColor)
                {
                    ColorAnimation animFillColor = new ColorAnimation();
                    animFillColor.From = this.FillColor;
                    animFillColor.To = fillColor;
                    animFillColor.Duration = duration;
                    animFillColor.BeginTime = delay;
                    // Targets this element by its Name, which the constructor makes unique per
                    // instance, and Begin(this) resolves that name against this element.
                    Storyboard.SetTargetName(animFillColor, this.Name);
                    Storyboard.SetTargetProperty(animFillColor, new PropertyPath(FillColorProperty));
                    storyboard.Children.Add(animFillColor);
                }

                storyboard.Begin(this);
            }
        }

        public void AnimateBorderColorTo(Color borderColor, TimeSpan duration, TimeSpan delay)
        {

            // Same pattern as AnimateFillColorTo, but for the outline: no storyboard is built when
            // the color already matches.
            if (this.BorderColor != borderColor)
            {
                var storyboard = new Storyboard();

                if (this.BorderColor != borderColor)
                {
                    ColorAnimation anim = new ColorAnimation();
                    anim.From = this.BorderColor;
                    anim.To = borderColor;
                    anim.Duration = duration;
                    anim.BeginTime = delay;
                    Storyboard.SetTargetName(anim, this.Name);
                    Storyboard.SetTargetProperty(anim, new PropertyPath(BorderColorProperty));
                    storyboard.Children.Add(anim);
                }
                
                storyboard.Begin(this);
            }
        }

        /// <summary>
        /// Gold at alpha 50 of 255, roughly 20 percent opaque, so whatever lies under the selection
        /// stays visible.
        /// </summary>
        public static Color GetFillColor()
        {
            var color = Colors.Gold;
            color.A = 50;
            return color;
        }

        /// <summary>
        /// Blue at the same alpha of 50, the counterpart of GetFillColor; callers can pass it to
        /// AnimateFillColorTo to switch the highlight.
        /// </summary>
        public static Color GetSelectedFillColor()
        {
            var color = Colors.Blue;
            color.A = 50;
            return color;
        }
        #endregion

        #region Ctor
        public StiSelectionVisual()
        {
            // The 'n' prefix and the removed dashes turn a Guid into a unique name that is valid
            // for a WPF element, which the storyboards need in order to find this element.
            this.Name = "n" + Guid.NewGuid().ToString().Replace("-", "");
        }

        /// <summary>
        /// FillColor defaults to GetFillColor's translucent gold and BorderColor to gray; both are
        /// registered once per type, before any instance exists.
        /// </summary>
        static StiSelectionVisual()
        {
            var mProps = new FrameworkPropertyMetadata();
            mProps.AffectsRender = true; //для изменения свойств при перерисовке
            mProps.DefaultValue = StiSelectionVisual.GetFillColor();
            mProps.Inherits = true; // Для наследования в порядке в котором рисуются элементы
            mProps.DefaultUpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            FillColorProperty = DependencyProperty.Register("FillColor", typeof(Color), typeof(StiSelectionVisual), mProps);

            var mProps2 = new FrameworkPropertyMetadata();
            mProps2.AffectsRender = true; //для изменения свойств при перерисовке
            mProps2.DefaultValue = Colors.Gray;
            mProps2.Inherits = true; // Для наследования в порядке в котором рисуются элементы
            mProps2.DefaultUpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            BorderColorProperty = DependencyProperty.Register("BorderColor", typeof(Color), typeof(StiSelectionVisual), mProps2);
        }
        #endregion
    }
}
