/*
 * Builds a themed control showing an Icon, a Text and an optional pin image. When UsePin is true,
 * OnApplyTemplate builds IconPin from the pinned or unpinned editor image according to IsPinned,
 * and hooks its MouseDown. A click toggles IsPinned, rebuilds the pin image and raises PinClick.
 */
#region Using
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Report.Wpf.Images;
#endregion

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class RibbonPinButton2016 : Control, IStiWpfV2Control
    {
        #region Fields
        public static readonly DependencyProperty IconProperty = DependencyProperty.Register("Icon", typeof(Image), typeof(RibbonPinButton2016));
        public static readonly DependencyProperty IconPinProperty = DependencyProperty.Register("IconPin", typeof(Image), typeof(RibbonPinButton2016));
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(RibbonPinButton2016));
        /// <summary>
        /// The default is unpinned, so the first build uses the Pin image.
        /// </summary>
        public static readonly DependencyProperty IsPinnedProperty = DependencyProperty.Register("IsPinned", typeof(bool), typeof(RibbonPinButton2016), new PropertyMetadata(false));
        /// <summary>
        /// The default is true, so the pin image is built unless a caller turns it off before the
        /// template is applied.
        /// </summary>
        public static readonly DependencyProperty UsePinProperty = DependencyProperty.Register("UsePin", typeof(bool), typeof(RibbonPinButton2016), new PropertyMetadata(true));
        #endregion

        #region Methods
        public RibbonPinButton2016()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }

        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.RibbonPinButton2016;
        }
        #endregion

        #region Properties
        public Image Icon
        {
            get
            {
                return (Image)GetValue(IconProperty);
            }
            set
            {
                SetValue(IconProperty, value);
            }
        }

        public Image IconPin
        {
            get
            {
                return (Image)GetValue(IconPinProperty);
            }
            set
            {
                SetValue(IconPinProperty, value);
            }
        }

        public string Text
        {
            get
            {
                return (string)GetValue(TextProperty);
            }
            set
            {
                SetValue(TextProperty, value);
            }
        }

        public bool IsPinned
        {
            get
            {
                return (bool)GetValue(IsPinnedProperty);
            }
            set
            {
                SetValue(IsPinnedProperty, value);
            }
        }

        public bool UsePin
        {
            get
            {
                return (bool)GetValue(UsePinProperty);
            }
            set
            {
                SetValue(UsePinProperty, value);
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Raised after IsPinned has been toggled and the image rebuilt, so handlers read the new
        /// state.
        /// </summary>
        public event EventHandler PinClick;
        #endregion

        #region Overrides
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The pin image is created only here and after a click. Setting IsPinned from code
            // alone does not refresh it.
            this.CheckImagePin();
        }
        #endregion

        #region Handlers
        private void CheckImagePin()
        {
            // With UsePin false, IconPin keeps whatever value it already has.
            if (!this.UsePin) return;
            var iconScalePin = this.IsPinned ? StiReportWpfImages.Editor.Pinned() : StiReportWpfImages.Editor.Pin();
            // Each call creates a new Image, and the click handler below is attached to that new
            // object.
            this.IconPin = StiReportWpfImages.ToReportWpfImage(iconScalePin);
            // The handler takes RoutedEventArgs, which MouseDown accepts because
            // MouseButtonEventArgs derives from it.
            this.IconPin.MouseDown += Icon_Click;
        }

        private void Icon_Click(object sender, RoutedEventArgs e)
        {
            // Marking the event handled stops the mouse press from bubbling on to the surrounding
            // control.
            e.Handled = true;

            this.IsPinned = !this.IsPinned;
            this.CheckImagePin();
            this.PinClick?.Invoke(this, EventArgs.Empty);
        }
        #endregion
    }
}
