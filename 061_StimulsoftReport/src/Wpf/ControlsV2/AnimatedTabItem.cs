/*
 * Defines one tab of AnimatedTabControl as a RadioButton: the button itself is the header entry,
 * while Body holds the page element the control places in its contents grid. Each change of Body
 * raises the internal BodyChanged event, which the control uses to swap the displayed page. The
 * inherited Content is hidden behind a plain property, so the page is supplied through Body, which
 * is also the XAML content property.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    [ContentProperty("Body")]
    [DefaultProperty("Body")]
    public sealed class AnimatedTabItem : RadioButton, IStiWpfV2Control
    {
		#region Fields
		public static readonly DependencyProperty BodyProperty = DependencyProperty.Register(
                "Body",
                typeof(UIElement),
                typeof(AnimatedTabItem),
                new FrameworkPropertyMetadata(null, OnBodyProperty));

        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register(
                "Header",
                typeof(string),
                typeof(AnimatedTabItem),
                new FrameworkPropertyMetadata(String.Empty));

        public static readonly DependencyProperty ShowSeparatorProperty = DependencyProperty.Register(
                "ShowSeparator",
                typeof(Visibility),
                typeof(AnimatedTabItem),
                new FrameworkPropertyMetadata(Visibility.Visible));
        #endregion

        #region Constructors
        public AnimatedTabItem()
		{
			if (DesignerProperties.GetIsInDesignMode(this))
			{
				return;
			}

			StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
		}
		#endregion

		#region Methods

		public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.AnimatedTabItem;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Plain CLR property shadowing ContentControl.Content; values set here never reach the
        /// button's real content.
        /// </summary>
        [Obsolete("Need to use the Body property")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new object Content { get; set; }

        /// <summary>
        /// Runs only when Body's value actually changes, as with any dependency property callback,
        /// and forwards the change to BodyChanged subscribers.
        /// </summary>
        private static void OnBodyProperty(object sender, DependencyPropertyChangedEventArgs e)
        {
            var tabItem = (AnimatedTabItem) sender;
            if (tabItem.BodyChanged != null)
                tabItem.BodyChanged.Invoke(tabItem, EventArgs.Empty);
        }

		internal event EventHandler BodyChanged;
        public UIElement Body
        {
            get => (UIElement)GetValue(BodyProperty);
            set => SetValue(BodyProperty, value);
        }

        public string Header
        {
            get => (string)GetValue(HeaderProperty);
            set => SetValue(HeaderProperty, value);
        }

        public Visibility ShowSeparator
        {
            get => (Visibility)GetValue(ShowSeparatorProperty);
            set => SetValue(ShowSeparatorProperty, value);
        }
        #endregion
    }
}
