/*
 * Shows a ribbon entry made of an icon, a main text, a secondary type text and a pin glyph that
 * can be toggled. All state is kept in dependency properties so the theme template can bind to
 * them. When the template is applied, the part named "gridPin" gets a mouse-down handler and the
 * pin glyph is chosen from IsPinned. Each click on that part flips IsPinned, refreshes the glyph
 * and then raises PinClick. The V3 theme is loaded in the constructor, so it is in place before
 * any template is applied.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Wpf.Images;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public sealed class RibbonPinButton2016 : Control, IStiWpfV3Control
    {
        #region IStiWpfV3Control
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.RibbonPinButton2016;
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

        /// <summary>
        /// Normally written by CheckImagePin, so a value set from outside is replaced the next time
        /// the template is applied or the pin is clicked.
        /// </summary>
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

        public string TypeText
        {
            get
            {
                return (string)GetValue(TypeTextProperty);
            }
            set
            {
                SetValue(TypeTextProperty, value);
            }
        }

        /// <summary>
        /// Defaults to false. Setting it in code does not refresh IconPin by itself; call
        /// CheckImagePin afterwards so the glyph matches.
        /// </summary>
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

        /// <summary>
        /// Defaults to true; what it changes is decided by the template.
        /// </summary>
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

        public TextWrapping TextWrapping
        {
            get
            {
                return (TextWrapping)GetValue(TextWrappingProperty);
            }
            set
            {
                SetValue(TextWrappingProperty, value);
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Raised only from the pin click handler, after IsPinned and IconPin already hold their
        /// new values.
        /// </summary>
        public event EventHandler PinClick;
        #endregion

        #region Methods.Internal
        /// <summary>
        /// Picks the "pinned" glyph when IsPinned is true and the "pin" glyph otherwise, then
        /// converts it to an Image for the template. It is public so callers that change IsPinned
        /// directly can bring the glyph back in sync.
        /// </summary>
        public void CheckImagePin()
        {
            var image = IsPinned ? StiControlsWpfImages.SystemParts.Pinned() : StiControlsWpfImages.SystemParts.Pin();
            IconPin = StiControlsWpfImages.ToImage(image);
        }
        #endregion

        #region Methods.Override
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The pin part is optional: if the template has no Grid named "gridPin", clicks do
            // nothing, but the glyph is still set below.
            var gridPin = GetTemplateChild("gridPin") as Grid;
            if (gridPin != null)
                gridPin.MouseDown += Icon_Click;

            // Runs after the handler is hooked, so the first glyph shown matches the current
            // IsPinned, including a value set before the template existed.
            CheckImagePin();
        }
        #endregion

        #region Handlers
        private void Icon_Click(object sender, RoutedEventArgs e)
        {
            // Marks the mouse-down as handled so parent elements do not also react to a click that
            // only meant to pin or unpin.
            e.Handled = true;

            // The order matters: the state flips first and the glyph follows, so PinClick
            // subscribers read the new IsPinned value. For example, false becomes true, the pinned
            // glyph is shown, and then the event fires.
            IsPinned = !IsPinned;
            CheckImagePin();
            PinClick?.Invoke(this, EventArgs.Empty);
        }
        #endregion

        #region Fields
        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register(nameof(Icon), typeof(Image), typeof(RibbonPinButton2016));

        public static readonly DependencyProperty IconPinProperty =
            DependencyProperty.Register(nameof(IconPin), typeof(Image), typeof(RibbonPinButton2016));

        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register(nameof(Text), typeof(string), typeof(RibbonPinButton2016));

        public static readonly DependencyProperty TypeTextProperty =
            DependencyProperty.Register(nameof(TypeText), typeof(string), typeof(RibbonPinButton2016));

        /// <summary>
        /// Unpinned by default.
        /// </summary>
        public static readonly DependencyProperty IsPinnedProperty =
            DependencyProperty.Register(nameof(IsPinned), typeof(bool), typeof(RibbonPinButton2016), new PropertyMetadata(false));

        /// <summary>
        /// Pin use is enabled by default.
        /// </summary>
        public static readonly DependencyProperty UsePinProperty =
            DependencyProperty.Register(nameof(UsePin), typeof(bool), typeof(RibbonPinButton2016), new PropertyMetadata(true));

        public static readonly DependencyProperty TextWrappingProperty =
            DependencyProperty.Register(nameof(TextWrapping), typeof(TextWrapping), typeof(RibbonPinButton2016));
        #endregion

        #region Constructors
        public RibbonPinButton2016()
        {
            // Loads the control's V3 theme resources before WPF applies a template.
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
        #endregion
    }
}
