/*
 * Backs a property-grid editor for horizontal text alignment with four boolean flags, one each for
 * the StiTextHorAlignment values Left, Center, Right and Width, plus an icon for each. Setting a
 * flag runs OnPropertyChanged, which writes the matching alignment into Value through
 * TextHorAlignment. It then calls ReadParameters to recompute all four flags from Value. The
 * locked field stops the flag writes inside ReadParameters from being handled as new choices.
 */
using Stimulsoft.Base.Drawing;
using System.Collections.Generic;
using System.Windows;
using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf.Images;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiTextHorAlignmentProperty : StiProperty, IStiBindingRefresh
    {
        #region Fields
        /// <summary>
        /// True only while ReadParameters writes the flags; OnPropertyChanged ignores any change
        /// made during that time.
        /// </summary>
        internal bool locked = false;
        #endregion

        #region Properties
        /// <summary>
        /// Public hook that recomputes the flags after Value was changed from elsewhere.
        /// </summary>
        public void RefreshBinding()
        {
            ReadParameters();
        }

        /// <summary>
        /// Image objects for binding beside each choice; they are set once in the constructor.
        /// </summary>
        public object IconContentAlignLeft
        {
            get
            {
                return this.GetValue(IconContentAlignLeftProperty);
            }
            set
            {
                this.SetValue(IconContentAlignLeftProperty, value);
            }
        }

        public object IconContentAlignCenter
        {
            get
            {
                return this.GetValue(IconContentAlignCenterProperty);
            }
            set
            {
                this.SetValue(IconContentAlignCenterProperty, value);
            }
        }

        public object IconContentAlignRight
        {
            get
            {
                return this.GetValue(IconContentAlignRightProperty);
            }
            set
            {
                this.SetValue(IconContentAlignRightProperty, value);
            }
        }

        public object IconContentAlignWidth
        {
            get
            {
                return this.GetValue(IconContentAlignWidthProperty);
            }
            set
            {
                this.SetValue(IconContentAlignWidthProperty, value);
            }
        }

        /// <summary>
        /// One flag per alignment; after ReadParameters at most one is true.
        /// </summary>
        public bool IsLeft
        {
            get
            {
                return (bool)this.GetValue(IsLeftProperty);
            }
            set
            {
                this.SetValue(IsLeftProperty, value);
            }
        }

        public bool IsCenter
        {
            get
            {
                return (bool)this.GetValue(IsCenterProperty);
            }
            set
            {
                this.SetValue(IsCenterProperty, value);
            }
        }
        
        public bool IsRight
        {
            get
            {
                return (bool)this.GetValue(IsRightProperty);
            }
            set
            {
                this.SetValue(IsRightProperty, value);
            }
        }

        public bool IsWidth
        {
            get
            {
                return (bool)this.GetValue(IsWidthProperty);
            }
            set
            {
                this.SetValue(IsWidthProperty, value);
            }
        }

        /// <summary>
        /// Typed view of the base Value. The getter unboxes, so Value must hold a
        /// StiTextHorAlignment; a null or a value of another type makes the cast throw.
        /// </summary>
        public StiTextHorAlignment TextHorAlignment
        {
            get
            {
                return (StiTextHorAlignment)this.Value;
            }
            set 
            {
                this.Value = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Handles a change to any of the four flags. The target alignment is picked from which
        /// property changed, not from its new value. Example: checking Center sets TextHorAlignment
        /// to Center, and ReadParameters then turns IsLeft off and keeps IsCenter on, all under the
        /// lock.
        /// </summary>
        private static void OnPropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var textHorAlignmentProperty = sender as StiTextHorAlignmentProperty;
            if (textHorAlignmentProperty.locked) return;

            if (e.Property == IsLeftProperty)
                textHorAlignmentProperty.TextHorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Left;

            else if (e.Property == IsCenterProperty)
                textHorAlignmentProperty.TextHorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;

            else if (e.Property == IsRightProperty)
                textHorAlignmentProperty.TextHorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Right;

            else if (e.Property == IsWidthProperty)
                textHorAlignmentProperty.TextHorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Width;

            // Runs after every unlocked change, so the flags always mirror Value, including the
            // flag that just changed.
            textHorAlignmentProperty.ReadParameters();
        }

        /// <summary>
        /// Each flag is the result of comparing Value with one alignment, so no separate clearing
        /// step is needed. If Value holds none of the four values, all flags end false.
        /// </summary>
        private void ReadParameters()
        {
            // Raised before the four writes below; each write that changes a flag fires
            // OnPropertyChanged, which returns early while this is true.
            this.locked = true;

            this.IsLeft = this.TextHorAlignment == Stimulsoft.Base.Drawing.StiTextHorAlignment.Left;
            this.IsCenter = this.TextHorAlignment == Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
            this.IsRight = this.TextHorAlignment == Stimulsoft.Base.Drawing.StiTextHorAlignment.Right;
            this.IsWidth = this.TextHorAlignment == Stimulsoft.Base.Drawing.StiTextHorAlignment.Width;

            this.locked = false;
        }
        #endregion

        /// <summary>
        /// Derives the flags from the starting Value under the lock, then assigns the icons, which
        /// do not depend on Value.
        /// </summary>
        public StiTextHorAlignmentProperty(object[] values, List<System.ComponentModel.PropertyDescriptor> properties)
            : base(values, properties)
        {
            this.ReadParameters();

            #region IconNew
            // Only the left icon is requested at Small size; the others use the methods' default
            // arguments. The Width choice shows the ContentAlignMiddle image.
            this.IconContentAlignLeft = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Layout.ContentAlignLeft(StiImageSize.Small).ToImage();
            this.IconContentAlignCenter = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Layout.ContentAlignCenter().ToImage();
            this.IconContentAlignRight = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Layout.ContentAlignRight().ToImage();
            this.IconContentAlignWidth = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Layout.ContentAlignMiddle().ToImage();
            #endregion
        }

        #region Dependency Property
        
        /// <summary>
        /// Icon properties are registered without metadata, so they default to null and have no
        /// callback.
        /// </summary>
        public static readonly System.Windows.DependencyProperty IconContentAlignLeftProperty =
            System.Windows.DependencyProperty.Register("IconContentAlignLeft", typeof(object), typeof(StiTextHorAlignmentProperty));

        public static readonly System.Windows.DependencyProperty IconContentAlignCenterProperty =
            System.Windows.DependencyProperty.Register("IconContentAlignCenter", typeof(object), typeof(StiTextHorAlignmentProperty));

        public static readonly System.Windows.DependencyProperty IconContentAlignRightProperty =
            System.Windows.DependencyProperty.Register("IconContentAlignRight", typeof(object), typeof(StiTextHorAlignmentProperty));

        public static readonly System.Windows.DependencyProperty IconContentAlignWidthProperty =
            System.Windows.DependencyProperty.Register("IconContentAlignWidth", typeof(object), typeof(StiTextHorAlignmentProperty));


        /// <summary>
        /// Flags default to false, bind two-way by default, invalidate measure and render on
        /// change, and share OnPropertyChanged.
        /// </summary>
        public static readonly System.Windows.DependencyProperty IsLeftProperty =
            System.Windows.DependencyProperty.Register("IsLeft", typeof(bool), typeof(StiTextHorAlignmentProperty),
            new System.Windows.FrameworkPropertyMetadata(
                false,
                System.Windows.FrameworkPropertyMetadataOptions.AffectsMeasure |
                System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                System.Windows.FrameworkPropertyMetadataOptions.AffectsRender,
                new System.Windows.PropertyChangedCallback(StiTextHorAlignmentProperty.OnPropertyChanged)));

        public static readonly System.Windows.DependencyProperty IsCenterProperty =
            System.Windows.DependencyProperty.Register("IsCenter", typeof(bool), typeof(StiTextHorAlignmentProperty),
            new System.Windows.FrameworkPropertyMetadata(
                false,
                System.Windows.FrameworkPropertyMetadataOptions.AffectsMeasure |
                System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                System.Windows.FrameworkPropertyMetadataOptions.AffectsRender,
                new System.Windows.PropertyChangedCallback(StiTextHorAlignmentProperty.OnPropertyChanged)));

        public static readonly System.Windows.DependencyProperty IsRightProperty =
            System.Windows.DependencyProperty.Register("IsRight", typeof(bool), typeof(StiTextHorAlignmentProperty),
            new System.Windows.FrameworkPropertyMetadata(
                false,
                System.Windows.FrameworkPropertyMetadataOptions.AffectsMeasure |
                System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                System.Windows.FrameworkPropertyMetadataOptions.AffectsRender,
                new System.Windows.PropertyChangedCallback(StiTextHorAlignmentProperty.OnPropertyChanged)));

        public static readonly System.Windows.DependencyProperty IsWidthProperty =
            System.Windows.DependencyProperty.Register("IsWidth", typeof(bool), typeof(StiTextHorAlignmentProperty),
            new System.Windows.FrameworkPropertyMetadata(
                false,
                System.Windows.FrameworkPropertyMetadataOptions.AffectsMeasure |
                System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                System.Windows.FrameworkPropertyMetadataOptions.AffectsRender,
                new System.Windows.PropertyChangedCallback(StiTextHorAlignmentProperty.OnPropertyChanged)));
        
        #endregion
    }
}
