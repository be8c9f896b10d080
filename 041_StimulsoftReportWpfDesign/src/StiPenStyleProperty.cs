/*
 * Splits a StiPenStyle property into seven boolean flags, one for each style, each paired with an
 * icon. Changing any flag through its dependency property runs the shared change callback. The
 * callback writes the matching style to Value and then rewrites all seven flags from the new
 * style. ReadParameters does that rewrite with the locked field raised, so its own flag writes do
 * not run the callback logic again. The constructor and RefreshBinding both call ReadParameters to
 * bring the flags in line with the current value.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Collections.Generic;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Components;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.WpfDesign.Images;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiPenStyleProperty : StiProperty, IStiBindingRefresh
    {
        /// <summary>
        /// Raised by ReadParameters for the length of a sync. While it is true, OnPropertyChanged
        /// ignores flag changes, so syncing the flags from PenStyle never writes PenStyle back.
        /// </summary>
        internal bool locked;

        /// <summary>
        /// Implements IStiBindingRefresh by syncing all seven flags again from the current
        /// PenStyle. It does not change Value.
        /// </summary>
        public void RefreshBinding()
        {
            this.ReadParameters();
        }



        #region Properties
        /// <summary>
        /// The seven icon properties hold plain object values set once in the constructor. They
        /// have no change callback and play no part in choosing the style.
        /// </summary>
        public object IconSolid
        {
            get
            {
                return (object)GetValue(StiPenStyleProperty.IconSolidProperty);
            }
            set
            {
                SetValue(StiPenStyleProperty.IconSolidProperty, value);
            }
        }

        public object IconDash
        {
            get
            {
                return (object)GetValue(StiPenStyleProperty.IconDashProperty);
            }
            set
            {
                SetValue(StiPenStyleProperty.IconDashProperty, value);
            }
        }

        public object IconDashDot
        {
            get
            {
                return (object)GetValue(StiPenStyleProperty.IconDashDotProperty);
            }
            set
            {
                SetValue(StiPenStyleProperty.IconDashDotProperty, value);
            }
        }

        public object IconDashDotDot
        {
            get
            {
                return (object)GetValue(StiPenStyleProperty.IconDashDotDotProperty);
            }
            set
            {
                SetValue(StiPenStyleProperty.IconDashDotDotProperty, value);
            }
        }

        public object IconDot
        {
            get
            {
                return (object)GetValue(StiPenStyleProperty.IconDotProperty);
            }
            set
            {
                SetValue(StiPenStyleProperty.IconDotProperty, value);
            }
        }

        public object IconDouble
        {
            get
            {
                return (object)GetValue(StiPenStyleProperty.IconDoubleProperty);
            }
            set
            {
                SetValue(StiPenStyleProperty.IconDoubleProperty, value);
            }
        }

        public object IconNone
        {
            get
            {
                return (object)GetValue(StiPenStyleProperty.IconNoneProperty);
            }
            set
            {
                SetValue(StiPenStyleProperty.IconNoneProperty, value);
            }
        }

        /// <summary>
        /// After ReadParameters, each Is* flag is true exactly when PenStyle equals the style it
        /// names. Writing to a flag selects that style through OnPropertyChanged.
        /// </summary>
        public bool IsDash
        {
            get
            {
                return (bool)GetValue(StiPenStyleProperty.IsDashProperty);
            }
            set
            {
                SetValue(StiPenStyleProperty.IsDashProperty, value);
            }
        }

        public bool IsDashDot
        {
            get
            {
                return (bool)GetValue(StiPenStyleProperty.IsDashDotProperty);
            }
            set
            {
                SetValue(StiPenStyleProperty.IsDashDotProperty, value);
            }
        }

        public bool IsDashDotDot
        {
            get
            {
                return (bool)GetValue(StiPenStyleProperty.IsDashDotDotProperty);
            }
            set
            {
                SetValue(StiPenStyleProperty.IsDashDotDotProperty, value);
            }
        }

        public bool IsDot
        {
            get
            {
                return (bool)GetValue(StiPenStyleProperty.IsDotProperty);
            }
            set
            {
                SetValue(StiPenStyleProperty.IsDotProperty, value);
            }
        }

        public bool IsDouble
        {
            get
            {
                return (bool)GetValue(StiPenStyleProperty.IsDoubleProperty);
            }
            set
            {
                SetValue(StiPenStyleProperty.IsDoubleProperty, value);
            }
        }

        public bool IsNone
        {
            get
            {
                return (bool)GetValue(StiPenStyleProperty.IsNoneProperty);
            }
            set
            {
                SetValue(StiPenStyleProperty.IsNoneProperty, value);
            }
        }

        public bool IsSolid
        {
            get
            {
                return (bool)GetValue(StiPenStyleProperty.IsSolidProperty);
            }
            set
            {
                SetValue(StiPenStyleProperty.IsSolidProperty, value);
            }
        }

        /// <summary>
        /// Typed view of the inherited Value. A read unboxes it as StiPenStyle and a write goes
        /// straight to Value.
        /// </summary>
        public StiPenStyle PenStyle
        {
            get
            {
                return (StiPenStyle)Value;
            }
            set
            {
                Value = value;
            }
        }
        #endregion

        #region DependencyProperties
        /// <summary>
        /// The icon properties are registered without metadata, so their default is null and
        /// nothing reacts when they change.
        /// </summary>
        public static readonly DependencyProperty IconSolidProperty =
            DependencyProperty.Register("IconSolid", typeof(object), typeof(StiVertAlignmentProperty));

        public static readonly DependencyProperty IconDashProperty =
            DependencyProperty.Register("IconDash", typeof(object), typeof(StiVertAlignmentProperty));

        public static readonly DependencyProperty IconDashDotProperty =
            DependencyProperty.Register("IconDashDot", typeof(object), typeof(StiVertAlignmentProperty));

        public static readonly DependencyProperty IconDashDotDotProperty =
            DependencyProperty.Register("IconDashDotDot", typeof(object), typeof(StiVertAlignmentProperty));

        public static readonly DependencyProperty IconDotProperty =
            DependencyProperty.Register("IconDot", typeof(object), typeof(StiVertAlignmentProperty));

        public static readonly DependencyProperty IconDoubleProperty =
            DependencyProperty.Register("IconDouble", typeof(object), typeof(StiVertAlignmentProperty));

        public static readonly DependencyProperty IconNoneProperty =
            DependencyProperty.Register("IconNone", typeof(object), typeof(StiVertAlignmentProperty));

        /// <summary>
        /// All seven flag properties share OnPropertyChanged and bind two-way by default, so a
        /// change made through a bound control comes back into the flag and on to PenStyle. WPF
        /// calls the callback only when the value actually changes, so setting a flag to its
        /// current value does nothing.
        /// </summary>
        public static readonly DependencyProperty IsDashProperty =
            DependencyProperty.Register("IsDash", typeof(bool), typeof(StiPenStyleProperty), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.AffectsMeasure, new PropertyChangedCallback(OnPropertyChanged)));

        public static readonly DependencyProperty IsDashDotProperty =
            DependencyProperty.Register("IsDashDot", typeof(bool), typeof(StiPenStyleProperty), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.AffectsMeasure, new PropertyChangedCallback(OnPropertyChanged)));

        public static readonly DependencyProperty IsDashDotDotProperty =
            DependencyProperty.Register("IsDashDotDot", typeof(bool), typeof(StiPenStyleProperty), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.AffectsMeasure, new PropertyChangedCallback(OnPropertyChanged)));

        public static readonly DependencyProperty IsDotProperty =
            DependencyProperty.Register("IsDot", typeof(bool), typeof(StiPenStyleProperty), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.AffectsMeasure, new PropertyChangedCallback(OnPropertyChanged)));

        public static readonly DependencyProperty IsDoubleProperty =
            DependencyProperty.Register("IsDouble", typeof(bool), typeof(StiPenStyleProperty), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.AffectsMeasure, new PropertyChangedCallback(OnPropertyChanged)));

        public static readonly DependencyProperty IsNoneProperty =
            DependencyProperty.Register("IsNone", typeof(bool), typeof(StiPenStyleProperty), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.AffectsMeasure, new PropertyChangedCallback(OnPropertyChanged)));

        public static readonly DependencyProperty IsSolidProperty =
            DependencyProperty.Register("IsSolid", typeof(bool), typeof(StiPenStyleProperty), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.AffectsMeasure, new PropertyChangedCallback(OnPropertyChanged)));
        #endregion

        /// <summary>
        /// The callback looks only at which property changed, not at the new value. Setting a flag
        /// to false therefore also selects its style, and ReadParameters then sets that flag back
        /// to true; a flag is cleared only by selecting another style. Example: with PenStyle
        /// Solid, setting IsDot to true makes PenStyle Dot. ReadParameters then leaves IsDot true
        /// and sets IsSolid and the other flags to false.
        /// </summary>
        private static void OnPropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var prop = sender as StiPenStyleProperty;
            // Returns early while ReadParameters is rewriting the flags. Without this check,
            // clearing IsSolid during a sync would set PenStyle back to Solid.
            if (prop.locked) return;

            if (e.Property == IsDashProperty)
                prop.PenStyle = StiPenStyle.Dash;

            else if (e.Property == IsDashDotProperty)
                prop.PenStyle = StiPenStyle.DashDot;

            else if (e.Property == IsDashDotDotProperty)
                prop.PenStyle = StiPenStyle.DashDotDot;

            else if (e.Property == IsDotProperty)
                prop.PenStyle = StiPenStyle.Dot;

            else if (e.Property == IsDoubleProperty)
                prop.PenStyle = StiPenStyle.Double;

            else if (e.Property == IsNoneProperty)
                prop.PenStyle = StiPenStyle.None;

            else if (e.Property == IsSolidProperty)
                prop.PenStyle = StiPenStyle.Solid;

            // Syncs all flags again so the previously selected flag is cleared.
            prop.ReadParameters();
        }

        /// <summary>
        /// Sets each flag to whether PenStyle equals its style. For any of the seven listed values
        /// exactly one flag ends up true; a value matching none of them leaves all seven false.
        /// </summary>
        private void ReadParameters()
        {
            // Must be raised before the first flag write and lowered only after the last one, or
            // the intermediate writes would each reassign PenStyle.
            this.locked = true;

            this.IsDash = PenStyle == StiPenStyle.Dash;
            this.IsDashDot = PenStyle == StiPenStyle.DashDot;
            this.IsDashDotDot = PenStyle == StiPenStyle.DashDotDot;
            this.IsDot = PenStyle == StiPenStyle.Dot;
            this.IsDouble = PenStyle == StiPenStyle.Double;
            this.IsNone = PenStyle == StiPenStyle.None;
            this.IsSolid = PenStyle == StiPenStyle.Solid;

            this.locked = false;
        }

        public StiPenStyleProperty(object[] values, List<PropertyDescriptor> properties)
            : base(values, properties)
        {
            // Runs first so the flags match the starting Value.
            ReadParameters();

            // Each icon is a designer border-style image converted by ToImage. They are set once
            // here and not changed by anything shown in this class.
            this.IconSolid = StiControlsWpfImages.ToImage(StiDesignerWpfImages.BorderStyle.Solid());
            this.IconDash = StiControlsWpfImages.ToImage(StiDesignerWpfImages.BorderStyle.Dash());
            this.IconDashDot = StiControlsWpfImages.ToImage(StiDesignerWpfImages.BorderStyle.DashDot());
            this.IconDashDotDot = StiControlsWpfImages.ToImage(StiDesignerWpfImages.BorderStyle.DashDotDot());
            this.IconDot = StiControlsWpfImages.ToImage(StiDesignerWpfImages.BorderStyle.Dot());
            this.IconDouble = StiControlsWpfImages.ToImage(StiDesignerWpfImages.BorderStyle.Double());
            this.IconNone = StiControlsWpfImages.ToImage(StiDesignerWpfImages.BorderStyle.None());
        }
    }
}
