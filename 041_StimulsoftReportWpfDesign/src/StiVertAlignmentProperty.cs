/*
 * Links one vertical alignment value, held as Value on the StiProperty base, to three boolean
 * flags and three icon slots, all exposed as WPF dependency properties for binding. Changing any
 * flag writes the matching alignment into Value. ReadParameters then recomputes all three flags
 * from Value, so when Value is Top, Center or Bottom exactly one flag is true. The locked field
 * stops the flag writes made by ReadParameters from re-entering the change handler. RefreshBinding
 * and the constructor run the same resync.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Base;
using System.Windows;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiVertAlignmentProperty : StiProperty, IStiBindingRefresh
    {
        #region IStiBindingRefresh
        /// <summary>
        /// Called through IStiBindingRefresh when Value may have changed outside this object; it
        /// recomputes the three flags so bound controls show the current alignment.
        /// </summary>
        public void RefreshBinding()
        {
            this.ReadParameters();
        }
        #endregion

        #region Properties
        public object IconContentAlignTop
        {
            get
            {
                return this.GetValue(IconContentAlignTopProperty);
            }
            set
            {
                this.SetValue(IconContentAlignTopProperty, value);
            }
        }

        public object IconContentAlignMiddle
        {
            get
            {
                return this.GetValue(IconContentAlignMiddleProperty);
            }
            set
            {
                this.SetValue(IconContentAlignMiddleProperty, value);
            }
        }

        public object IconContentAlignBottom
        {
            get
            {
                return this.GetValue(IconContentAlignBottomProperty);
            }
            set
            {
                this.SetValue(IconContentAlignBottomProperty, value);
            }
        }

        /// <summary>
        /// Binds two-way by default; changing it goes through OnPropertyChanged, which makes Top
        /// the alignment.
        /// </summary>
        public bool IsTop
        {
            get
            {
                return (bool)this.GetValue(IsTopProperty);
            }
            set
            {
                this.SetValue(IsTopProperty, value);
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

        public bool IsBottom
        {
            get
            {
                return (bool)this.GetValue(IsBottomProperty);
            }
            set
            {
                this.SetValue(IsBottomProperty, value);
            }
        }
        #endregion

        /// <summary>
        /// Typed view over the base Value; the getter casts, so reading it fails if Value holds
        /// anything other than a StiVertAlignment.
        /// </summary>
        public Base.Drawing.StiVertAlignment VertAlignment
        {
            get
            {
                return (Base.Drawing.StiVertAlignment)this.Value;
            }
            set
            {
                this.Value = value;
            }
        }

        /// <summary>
        /// Shared change callback for the three flags; the icon properties are registered without
        /// it. Example: a toggle bound to IsCenter is set true, so VertAlignment becomes Center,
        /// and ReadParameters then sets IsTop false, IsCenter true and IsBottom false.
        /// </summary>
        private static void OnPropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var prop = sender as StiVertAlignmentProperty;
            // The flag writes made by ReadParameters arrive here too; returning early stops Value
            // being written again and the handler recursing.
            if (prop.locked) return;

            if (e.Property == IsTopProperty)
                prop.VertAlignment = Base.Drawing.StiVertAlignment.Top;

            else if (e.Property == IsCenterProperty)
                prop.VertAlignment = Base.Drawing.StiVertAlignment.Center;

            else if (e.Property == IsBottomProperty)
                prop.VertAlignment = Base.Drawing.StiVertAlignment.Bottom;

            // Resync after the write so the other two flags clear.
            prop.ReadParameters();
        }

        /// <summary>
        /// True only while ReadParameters is writing the flags.
        /// </summary>
        internal bool locked = false;
        private void ReadParameters()
        {
            // Set before the three writes so that each write's change callback returns at once.
            this.locked = true;
            this.IsTop = this.VertAlignment == Base.Drawing.StiVertAlignment.Top;
            this.IsCenter = this.VertAlignment == Base.Drawing.StiVertAlignment.Center;
            this.IsBottom = this.VertAlignment == Base.Drawing.StiVertAlignment.Bottom;
            this.locked = false;
        }
       
        /// <summary>
        /// Registers all six dependency properties. The flags default to false, bind two-way by
        /// default so toggle controls write back, and invalidate render and measure when they
        /// change.
        /// </summary>
        static StiVertAlignmentProperty()
        {
            IconContentAlignTopProperty = DependencyProperty.Register("IconContentAlignTop", typeof(object), typeof(StiVertAlignmentProperty));
            IconContentAlignMiddleProperty = DependencyProperty.Register("IconContentAlignMiddle", typeof(object), typeof(StiVertAlignmentProperty));
            IconContentAlignBottomProperty = DependencyProperty.Register("IconContentAlignBottom", typeof(object), typeof(StiVertAlignmentProperty));

            IsTopProperty = DependencyProperty.Register("IsTop", typeof(bool), typeof(StiVertAlignmentProperty),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.AffectsMeasure, OnPropertyChanged));

            IsCenterProperty = DependencyProperty.Register("IsCenter", typeof(bool), typeof(StiVertAlignmentProperty),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.AffectsMeasure, OnPropertyChanged));

            IsBottomProperty = DependencyProperty.Register("IsBottom", typeof(bool), typeof(StiVertAlignmentProperty),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.AffectsMeasure, OnPropertyChanged));
        }

        public static readonly DependencyProperty IconContentAlignTopProperty;
        public static readonly DependencyProperty IconContentAlignMiddleProperty;
        public static readonly DependencyProperty IconContentAlignBottomProperty;
     
        public static readonly DependencyProperty IsTopProperty;
        public static readonly DependencyProperty IsCenterProperty;
        public static readonly DependencyProperty IsBottomProperty;

        public StiVertAlignmentProperty(object[] values, List<PropertyDescriptor> properties)
            : base(values, properties)
        {
            // Syncs the flags from the initial Value handed to the base constructor; the icons set
            // afterward do not depend on it.
            this.ReadParameters();

            // Each icon slot is filled once here, one image per alignment.
            this.IconContentAlignTop = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Layout.ContentAlignTop());
            this.IconContentAlignMiddle = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Layout.ContentAlignMiddle());
            this.IconContentAlignBottom = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Layout.ContentAlignBottom());
        }
    }
}
