/*
 * Defines a single tab for Ribbon22TabControlTop as a themed radio button. Its Text is shown in
 * the header, and its Body is displayed in the tab control's presenter while the tab is checked.
 * Changing Body raises the internal BodyChanged event, which is how a placeholder in the tab
 * control learns that a Body arrived late.
 */
#region Using
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
#endregion

namespace Stimulsoft.Report.Wpf.ControlsV2 
{
    [DesignTimeVisible(false)]
    [ContentProperty("Body")]
    [DefaultProperty("Body")]
    public sealed class Ribbon22TabItemTop : RadioButton, IStiWpfV2Control
    {
        #region Fields
        /// <summary>
        /// The change callback turns every Body change into a BodyChanged event.
        /// </summary>
        public static readonly DependencyProperty BodyProperty = DependencyProperty.Register("Body", typeof(UIElement), typeof(Ribbon22TabItemTop), new FrameworkPropertyMetadata(null, OnBodyProperty));
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(Ribbon22TabItemTop));
        #endregion

        #region Methods
        public Ribbon22TabItemTop()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }

        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.Ribbon22TabItemTop;
        }
        #endregion

        #region Properties
        /// <summary>
        /// This is a plain auto-property that hides the inherited Content. Values stored here stay
        /// on this object and are not displayed by the button.
        /// </summary>
        [Obsolete("Need to use the Body property"), EditorBrowsable(EditorBrowsableState.Never)]
        public object Content { get; set; }

        public UIElement Body
        {
            get
            {
                return (UIElement)GetValue(BodyProperty);
            }
            set
            {
                SetValue(BodyProperty, value);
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
        #endregion

        #region Events
        /// <summary>
        /// Raised on every Body change, including a change back to null.
        /// </summary>
        internal event EventHandler BodyChanged;
        #endregion

        #region Handlers
        private static void OnBodyProperty(object sender, DependencyPropertyChangedEventArgs e)
        {
            Ribbon22TabItemTop tabItem = (Ribbon22TabItemTop)sender;
            tabItem.BodyChanged?.Invoke(tabItem, EventArgs.Empty);
        }
        #endregion
    }
}
