/*
 * Edits a component's dock style through six mutually exclusive boolean flags, one per direction,
 * plus one icon per direction. Setting any flag calls OnPropertyChanged. That callback writes the
 * matching StiDockStyle into Value, then rebuilds all six flags from Value through ReadParameters.
 * The internal locked field is raised around that rebuild, so the flag changes it makes return
 * early instead of re-entering the callback. Through IStiBindingRefresh, RefreshBinding lets a
 * caller sync the flags to Value again.
 */
using System.ComponentModel;
using System.Windows;
using Stimulsoft.Report.Components;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.WpfDesign.Images;
using System.Collections.Generic;
using Stimulsoft.Report.CrossTab;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiDockStyleProperty : StiProperty, IStiBindingRefresh
    {
        /// <summary>
        /// True while ReadParameters writes the flags. OnPropertyChanged returns at once while it
        /// is set, which stops the flags from writing Value back in a loop.
        /// </summary>
        internal bool locked;

        /// <summary>
        /// Icon content for each direction, stored as object and filled once by the constructor
        /// from the designer image set.
        /// </summary>
        public static readonly DependencyProperty IconDockStyleFillProperty = DependencyProperty.Register(
            "IconDockStyleFill",
            typeof(object),
            typeof(StiDockStyleProperty));

        public static readonly DependencyProperty IconDockStyleNoneProperty = DependencyProperty.Register(
            "IconDockStyleNone",
            typeof(object),
            typeof(StiDockStyleProperty));

        public static readonly DependencyProperty IconDockStyleTopProperty = DependencyProperty.Register(
            "IconDockStyleTop",
            typeof(object),
            typeof(StiDockStyleProperty));

        public static readonly DependencyProperty IconDockStyleLeftProperty = DependencyProperty.Register(
            "IconDockStyleLeft",
            typeof(object),
            typeof(StiDockStyleProperty));

        public static readonly DependencyProperty IconDockStyleBottomProperty = DependencyProperty.Register(
            "IconDockStyleBottom",
            typeof(object),
            typeof(StiDockStyleProperty));

        public static readonly DependencyProperty IconDockStyleRightProperty = DependencyProperty.Register(
            "IconDockStyleRight",
            typeof(object),
            typeof(StiDockStyleProperty));

        /// <summary>
        /// Each flag binds two-way by default and sends every change into OnPropertyChanged. All
        /// six flags share that one callback, which tells them apart by e.Property.
        /// </summary>
        public static readonly DependencyProperty IsLeftProperty = DependencyProperty.Register(
            "IsLeft",
            typeof(bool),
            typeof(StiDockStyleProperty),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.AffectsMeasure, OnPropertyChanged));

        public static readonly DependencyProperty IsRightProperty = DependencyProperty.Register(
            "IsRight",
            typeof(bool),
            typeof(StiDockStyleProperty),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.AffectsMeasure, OnPropertyChanged));

        public static readonly DependencyProperty IsTopProperty = DependencyProperty.Register(
            "IsTop",
            typeof(bool),
            typeof(StiDockStyleProperty),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.AffectsMeasure, OnPropertyChanged));

        public static readonly DependencyProperty IsBottomProperty = DependencyProperty.Register(
            "IsBottom",
            typeof(bool),
            typeof(StiDockStyleProperty),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.AffectsMeasure, OnPropertyChanged));

        public static readonly DependencyProperty IsFillProperty = DependencyProperty.Register(
            "IsFill",
            typeof(bool),
            typeof(StiDockStyleProperty),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.AffectsMeasure, OnPropertyChanged));

        public static readonly DependencyProperty IsNoneProperty = DependencyProperty.Register(
            "IsNone",
            typeof(bool),
            typeof(StiDockStyleProperty),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.AffectsMeasure, OnPropertyChanged));

        /// <summary>
        /// Derives the six flags again from the current Value. The lock in ReadParameters keeps
        /// this from writing back.
        /// </summary>
        public void RefreshBinding()
        {
            ReadParameters();
        }

        public object IconDockStyleFill
        {
            get
            {
                return GetValue(IconDockStyleFillProperty);
            }
            set
            {
                SetValue(IconDockStyleFillProperty, value);
            }
        }

        public object IconDockStyleNone
        {
            get
            {
                return GetValue(IconDockStyleNoneProperty);
            }
            set
            {
                SetValue(IconDockStyleNoneProperty, value);
            }
        }

        public object IconDockStyleTop
        {
            get
            {
                return GetValue(IconDockStyleTopProperty);
            }
            set
            {
                SetValue(IconDockStyleTopProperty, value);
            }
        }

        public object IconDockStyleLeft
        {
            get
            {
                return GetValue(IconDockStyleLeftProperty);
            }
            set
            {
                SetValue(IconDockStyleLeftProperty, value);
            }
        }

        public object IconDockStyleBottom
        {
            get
            {
                return GetValue(IconDockStyleBottomProperty);
            }
            set
            {
                SetValue(IconDockStyleBottomProperty, value);
            }
        }

        public object IconDockStyleRight
        {
            get
            {
                return GetValue(IconDockStyleRightProperty);
            }
            set
            {
                SetValue(IconDockStyleRightProperty, value);
            }
        }

        public bool IsLeft
        {
            get
            {
                return (bool)GetValue(IsLeftProperty);
            }
            set
            {
                SetValue(IsLeftProperty, value);
            }
        }

        public bool IsRight
        {
            get
            {
                return (bool)GetValue(IsRightProperty);
            }
            set
            {
                SetValue(IsRightProperty, value);
            }
        }

        public bool IsTop
        {
            get
            {
                return (bool)GetValue(IsTopProperty);
            }
            set
            {
                SetValue(IsTopProperty, value);
            }
        }

        public bool IsBottom
        {
            get
            {
                return (bool)GetValue(IsBottomProperty);
            }
            set
            {
                SetValue(IsBottomProperty, value);
            }
        }

        public bool IsFill
        {
            get
            {
                return (bool)GetValue(IsFillProperty);
            }
            set
            {
                SetValue(IsFillProperty, value);
            }
        }

        public bool IsNone
        {
            get
            {
                return (bool)GetValue(IsNoneProperty);
            }
            set
            {
                SetValue(IsNoneProperty, value);
            }
        }

        /// <summary>
        /// Typed view of Value: the getter unboxes it as StiDockStyle and the setter stores the
        /// enum back. The flags and the base value therefore share one storage.
        /// </summary>
        public StiDockStyle DockStyle
        {
            get
            {
                return (StiDockStyle)Value;
            }
            set
            {
                Value = value;
            }
        }

        /// <summary>
        /// Any change to a flag, whether to true or false, selects that flag's direction, because
        /// only e.Property is tested and not e.NewValue. Example: DockStyle is Left and IsTop
        /// becomes true, so DockStyle becomes Top. ReadParameters then sets IsLeft to false and
        /// leaves IsTop true, and both of those writes hit the lock and return.
        /// </summary>
        private static void OnPropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var sth = sender as StiDockStyleProperty;
            // Changes made by ReadParameters end here, so its writes never alter Value.
            if (sth.locked) return;

            #region Set Direction			
            if (e.Property == IsLeftProperty)
                sth.DockStyle = StiDockStyle.Left;

            else if (e.Property == IsRightProperty)
                sth.DockStyle = StiDockStyle.Right;

            else if (e.Property == IsTopProperty)
                sth.DockStyle = StiDockStyle.Top;

            else if (e.Property == IsBottomProperty)
                sth.DockStyle = StiDockStyle.Bottom;

            else if (e.Property == IsFillProperty)
                sth.DockStyle = StiDockStyle.Fill;

            else if (e.Property == IsNoneProperty)
                sth.DockStyle = StiDockStyle.None;
            #endregion

            // Rebuilds every flag, so the flag just set stays true and the previous one is
            // cleared.
            sth.ReadParameters();
        }

        /// <summary>
        /// Sets each flag to whether DockStyle equals its direction. Exactly one flag is true when
        /// Value is one of the six listed styles, and all are false for any other value. The lock
        /// must go up before the first write and come down after the last. Otherwise clearing a
        /// flag would fire OnPropertyChanged and set DockStyle to that flag's direction.
        /// </summary>
        private void ReadParameters()
        {
            locked = true;
            IsLeft = DockStyle == StiDockStyle.Left;
            IsRight = DockStyle == StiDockStyle.Right;
            IsTop = DockStyle == StiDockStyle.Top;
            IsBottom = DockStyle == StiDockStyle.Bottom;
            IsFill = DockStyle == StiDockStyle.Fill;
            IsNone = DockStyle == StiDockStyle.None;
            locked = false;
        }
        
        public StiDockStyleProperty(object[] values, List<PropertyDescriptor> properties)
            : base(values, properties)
        {
            // Sets the flags from the initial Value under the lock, so construction never writes
            // Value.
            ReadParameters();

            // Each editor image is converted with ToImage into content that can be assigned to the
            // icon properties.
            IconDockStyleFill = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Editor.DockStyleFill());
            IconDockStyleNone = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Editor.DockStyleNone());
            IconDockStyleTop = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Editor.DockStyleTop());
            IconDockStyleLeft = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Editor.DockStyleLeft());
            IconDockStyleBottom = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Editor.DockStyleBottom());
            IconDockStyleRight = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Editor.DockStyleRight());
        }
    }
}
