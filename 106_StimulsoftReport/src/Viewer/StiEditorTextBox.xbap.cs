extern alias res;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.ComponentModel;

using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Viewer
{
    #region StiEditorTextBox
    /// <summary>
    /// Represents the class that provide work with TextBox (Text) in the Viewer.
    /// </summary>
    [System.ComponentModel.ToolboxItem(false)]
    public class StiEditorTextBox : System.Windows.Controls.TextBox, IStiEditorControl
    {
        #region Fields
        /// <summary>
        /// Moves an object in two-dimensional space.
        /// </summary>
        private TranslateTransform translateTransform = new TranslateTransform();

        /// <summary>
        /// Scales an object in two-dimensional space.
        /// </summary>
        private ScaleTransform scaleTransform = new ScaleTransform();
        #endregion

        #region IStiEditorControl override
        /// <summary>
        /// Gets or sets a x-coordinate of a left-upper corner of the control.
        /// </summary>
        public double Left
        {
            get
            {
                return this.translateTransform.X;
            }
            set
            {
                // Skipping the assignment when the value is unchanged avoids a needless change
                // notification on the transform.
                if (translateTransform.X != value) translateTransform.X = value;
            }
        }

        /// <summary>
        /// Gets or sets an y-coordinate of a left-upper corner of the control.
        /// </summary>
        public double Top
        {
            get
            {
                return this.translateTransform.Y;
            }
            set
            {
                if (translateTransform.Y != value) translateTransform.Y = value;
            }
        }

        /// <summary>
        /// Gets or sets an x-scale of the control.
        /// </summary>
        public double ScaleX
        {
            get
            {
                return scaleTransform.ScaleX;
            }
            set
            {
                // Writes go through the ScaleTransform property, which returns the same instance
                // the getter reads, so both sides stay on one transform.
                if (ScaleTransform.ScaleX != value) ScaleTransform.ScaleX = value;
            }
        }

        /// <summary>
        /// Gets or sets an y-scale of a control.
        /// </summary>
        public double ScaleY
        {
            get
            {
                return scaleTransform.ScaleY;
            }
            set
            {
                if (ScaleTransform.ScaleY != value) ScaleTransform.ScaleY = value;
            }
        }

        /// <summary>
        /// Moves an object in two-dimensional space.
        /// </summary>
        public TranslateTransform TranslateTransform
        {
            get
            {
                return translateTransform;
            }
        }

        /// <summary>
        /// Scales an object in two-dimensional space.
        /// </summary>
        public ScaleTransform ScaleTransform
        {
            get
            {
                return scaleTransform;
            }
        }

        /// <summary>
        /// Gets a name of a translate transform object.
        /// </summary>
        public string TranslateTransformName
        {
            get
            {
                // Storyboard targets are looked up by name, so this must stay in step with the
                // name the translate transform is registered under; it changes if Name changes.
                return this.Name + "Translate";
            }
        }

        /// <summary>
        /// Gets a name of a scale transform object.
        /// </summary>
        public string ScaleTransformName
        {
            get
            {
                // Same rule as the translate name: an animation targeting this name only works if
                // the scale transform is registered under it.
                return this.Name + "Scale";
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Animates a transparency of an object (control).
        /// </summary>
        /// <param name="opacity">Transparency</param>
        /// <param name="duration">Duration of animation</param>
        /// <param name="delay">Delay of animation</param>
        public void AnimateOpacityTo(double opacity, TimeSpan duration, TimeSpan delay)
        {
            // Starting an animation to the current opacity is skipped, so a repeated call with the
            // same target does nothing.
            if (this.Opacity != opacity)
            {
                var storyboard = new Storyboard();

                // Create DoubleAnimations and set their properties. 
                DoubleAnimation OpacityAnimation = new DoubleAnimation();
                OpacityAnimation.From = this.Opacity;
                OpacityAnimation.To = opacity;
                OpacityAnimation.Duration = duration;
                OpacityAnimation.BeginTime = delay;

                // The target is looked up by Name within this element's scope, so Name must be
                // set, as the constructor does, before any animation runs.
                Storyboard.SetTargetName(OpacityAnimation, Name);
                Storyboard.SetTargetProperty(OpacityAnimation, new PropertyPath(UIElement.OpacityProperty));

                storyboard.Children.Add(OpacityAnimation);
                // Begin with this element as the containing object resolves the target names; an
                // unregistered name makes Begin fail.
                storyboard.Begin(this);
            }
        }

        /// <summary>
        /// Animates a scale of an object (control).
        /// </summary>
        /// <param name="scaleX">X-axis</param>
        /// <param name="scaleY">Y-axis</param>
        /// <param name="duration">Duration of animation</param>
        /// <param name="delay">Delay of animation</param>
        public void AnimateScaleTo(double scaleX, double scaleY, TimeSpan duration, TimeSpan delay)
        {
            if (ScaleX != scaleX || ScaleY != scaleY)
            {
                var storyboard = new Storyboard();

                // Only the axes that differ get an animation, so a call changing X alone leaves
                // any running Y animation untouched.
                if (ScaleX != scaleX)
                {
                    // Create DoubleAnimations and set their properties. 
                    DoubleAnimation ScaleXAnimation = new DoubleAnimation();
                    ScaleXAnimation.From = ScaleX;
                    ScaleXAnimation.To = scaleX;
                    ScaleXAnimation.Duration = duration;
                    ScaleXAnimation.BeginTime = delay;

                    Storyboard.SetTargetName(ScaleXAnimation, ScaleTransformName);
                    Storyboard.SetTargetProperty(ScaleXAnimation, new PropertyPath(ScaleTransform.ScaleXProperty));

                    storyboard.Children.Add(ScaleXAnimation);
                }

                if (ScaleY != scaleY)
                {
                    // Create DoubleAnimations and set their properties. 
                    DoubleAnimation ScaleYAnimation = new DoubleAnimation();
                    ScaleYAnimation.From = ScaleY;
                    ScaleYAnimation.To = scaleY;
                    ScaleYAnimation.Duration = duration;
                    ScaleYAnimation.BeginTime = delay;

                    Storyboard.SetTargetName(ScaleYAnimation, ScaleTransformName);
                    Storyboard.SetTargetProperty(ScaleYAnimation, new PropertyPath(ScaleTransform.ScaleYProperty));

                    storyboard.Children.Add(ScaleYAnimation);
                }

                storyboard.Begin(this);
            }
        }

        /// <summary>
        /// Animates a translate of an object (control).
        /// </summary>
        /// <param name="left">x-value</param>
        /// <param name="top">y-value</param>
        /// <param name="duration">Duration of animation</param>
        /// <param name="delay">Delay of animation</param>
        public void AnimateTo(double left, double top, double width, double height, TimeSpan duration, TimeSpan delay)
        {
            // Width and height count towards whether anything changed, but only left and top are
            // animated below; a call that changes only the size builds an empty storyboard.
            if (left != Left || top != Top || width != Width || height != Height)
            {
                var storyboard = new Storyboard();

                if (left != Left)
                {
                    // Create DoubleAnimations and set their properties. 
                    DoubleAnimation TranslateXAnimation = new DoubleAnimation();
                    TranslateXAnimation.From = Left;
                    TranslateXAnimation.To = left;
                    TranslateXAnimation.Duration = duration;
                    TranslateXAnimation.BeginTime = delay;

                    Storyboard.SetTargetName(TranslateXAnimation, TranslateTransformName);
                    Storyboard.SetTargetProperty(TranslateXAnimation, new PropertyPath(System.Windows.Media.TranslateTransform.XProperty));

                    storyboard.Children.Add(TranslateXAnimation);
                }

                if (top != Top)
                {
                    // Create DoubleAnimations and set their properties. 
                    DoubleAnimation TranslateYAnimation = new DoubleAnimation();
                    TranslateYAnimation.From = Top;
                    TranslateYAnimation.To = top;
                    TranslateYAnimation.Duration = duration;
                    TranslateYAnimation.BeginTime = delay;

                    Storyboard.SetTargetName(TranslateYAnimation, TranslateTransformName);
                    Storyboard.SetTargetProperty(TranslateYAnimation, new PropertyPath(System.Windows.Media.TranslateTransform.YProperty));

                    storyboard.Children.Add(TranslateYAnimation);
                }

                // The X and Y moves share one storyboard, so they start together with the same
                // duration and delay.
                storyboard.Begin(this);
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Creates a new instance of the class.
        /// </summary>
        public StiEditorTextBox()
        {
            this.SnapsToDevicePixels = true;
            var group = new TransformGroup();
            // Scale comes before translate in the group, so the offset is applied after scaling
            // and is not multiplied by the scale.
            group.Children.Add(ScaleTransform);
            group.Children.Add(TranslateTransform);
            this.RenderTransform = group;

            Width = 200;
            Height = 280;

            // The "n" prefix keeps the name from starting with a digit, and the hyphens are
            // removed because they are not valid in element names.
            Name = "n" + Guid.NewGuid().ToString().Replace("-", "");
        }
        #endregion
    }
    #endregion
}
