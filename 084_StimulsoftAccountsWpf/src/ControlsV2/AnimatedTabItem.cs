/*
 * A radio button used as a tab header by AnimatedTabControl, carrying its page in Body along with
 * Header text and a separator visibility. XAML content goes to Body, and the inherited Content is
 * hidden behind an obsolete property. Every change of Body raises the internal BodyChanged event,
 * which the tab control and its placeholder pages use to swap or refill the page.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    [ContentProperty("Body")]
    [DefaultProperty("Body")]
    public sealed class AnimatedTabItem : RadioButton, IStiAccountV2Control
    {
        public StiAccountV2ControlID GetV2ID() => StiAccountV2ControlID.AnimatedTabItem;

        #region Properties

        /// <summary>
        /// Setting Body, including to null, runs OnBodyProperty and so raises BodyChanged.
        /// </summary>
        public static readonly DependencyProperty BodyProperty =
            DependencyProperty.Register("Body", typeof(UIElement), typeof(AnimatedTabItem), new FrameworkPropertyMetadata(null, OnBodyProperty));

        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register("Header", typeof(string), typeof(AnimatedTabItem), new FrameworkPropertyMetadata(string.Empty));

        /// <summary>
        /// Typed as Visibility rather than bool, so it can be bound straight to an element's
        /// Visibility.
        /// </summary>
        public static readonly DependencyProperty ShowSeparatorProperty =
            DependencyProperty.Register("ShowSeparator", typeof(Visibility), typeof(AnimatedTabItem), new FrameworkPropertyMetadata(Visibility.Visible));

        public AnimatedTabItem()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiAccountV2ThemeHelper.LoadControlTheme(this, StiAccountV2ThemeMode.Default);
        }

        /// <summary>
        /// Hides the inherited Content for code that uses this type, so page content is set through
        /// Body.
        /// </summary>
        [Obsolete("Need to use the Body property")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new object Content { get; set; }

        /// <summary>
        /// Runs only when Body's effective value changes; with no subscribers nothing happens.
        /// </summary>
        private static void OnBodyProperty(object sender, DependencyPropertyChangedEventArgs e)
        {
            AnimatedTabItem tabItem = (AnimatedTabItem)sender;
            tabItem.BodyChanged?.Invoke(tabItem, EventArgs.Empty);
        }

        public UIElement Body
        {
            get
            {
                return (UIElement)this.GetValue(BodyProperty);
            }
            set
            {
                this.SetValue(BodyProperty, value);
            }
        }

        public string Header

        {
            get
            {
                return (string)this.GetValue(HeaderProperty);
            }
            set
            {
                this.SetValue(HeaderProperty, value);
            }
        }

        public Visibility ShowSeparator
        {
            get
            {
                return (Visibility)this.GetValue(ShowSeparatorProperty);
            }
            set
            {
                this.SetValue(ShowSeparatorProperty, value);
            }
        }

        #endregion

        #region Event

        /// <summary>
        /// Internal, so only this assembly, such as AnimatedTabControl and its EmptyItem, can
        /// subscribe; the sender is the tab item.
        /// </summary>
        internal event EventHandler BodyChanged;

        #endregion
    }
}
