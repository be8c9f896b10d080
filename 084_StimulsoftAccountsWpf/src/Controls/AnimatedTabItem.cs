/*
 * Radio button used as one tab of AnimatedTabControl: the button itself sits in the control's
 * header row, while Body holds the page it selects. XAML content goes to Body. Each Body change
 * raises BodyChanged, which the tab control and its placeholder pages use to put the new page in
 * place.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Stimulsoft.Accounts.Wpf.Controls
{
    [DesignTimeVisible(false)]
    [ContentProperty(nameof(Body))]
    [DefaultProperty(nameof(Body))]
    public sealed class AnimatedTabItem : RadioButton
    {
        /// <summary>
        /// Use Body property for inserting inner content
        /// </summary>
        [Obsolete("Need to use the Body property")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public object Content { get; set; }


        #region Fields
        public static readonly DependencyProperty BodyProperty = DependencyProperty.Register(
            nameof(Body), typeof(UIElement), typeof(AnimatedTabItem), new FrameworkPropertyMetadata(null, OnBodyProperty));

        /// <summary>
        /// Header (empty by default) and ShowSeparator (Visible by default) are only stored; this
        /// class's own code doesn't read them.
        /// </summary>
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register(
            nameof(Header), typeof(string), typeof(AnimatedTabItem), new FrameworkPropertyMetadata(string.Empty));

        public static readonly DependencyProperty ShowSeparatorProperty = DependencyProperty.Register(
            nameof(ShowSeparator), typeof(Visibility), typeof(AnimatedTabItem), new FrameworkPropertyMetadata(Visibility.Visible));
        #endregion

        #region Methods
        /// <summary>
        /// Runs on every Body change, including a change to null; when no handler is attached,
        /// nothing happens.
        /// </summary>
        private static void OnBodyProperty(object sender, DependencyPropertyChangedEventArgs e)
        {
            AnimatedTabItem item = (AnimatedTabItem)sender;
            item.BodyChanged?.Invoke(item, EventArgs.Empty);
        }
        #endregion

        #region Properties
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

        #region Handlers
        /// <summary>
        /// Internal, so only code in this assembly, such as AnimatedTabControl and its placeholder
        /// pages, can subscribe.
        /// </summary>
        internal event EventHandler BodyChanged;
        #endregion
    }
}
