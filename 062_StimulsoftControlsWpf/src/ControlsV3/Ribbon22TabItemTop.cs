/*
 * A radio-button tab header for Ribbon22TabControlTop that carries its page in Body and reports
 * each Body change through an internal event, which the tab control's placeholder uses to show a
 * body assigned after the tab was selected.
 */
#region Using
using System;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.ComponentModel;
// ReSharper disable UnusedVariable
// ReSharper disable RedundantAssignment
// ReSharper disable ConditionIsAlwaysTrueOrFalse
// ReSharper disable RedundantNameQualifier
#endregion

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// Ribbon Item
    /// </summary>
    [DesignTimeVisible(false)]
    [ContentProperty("Body")]
    [DefaultProperty("Body")]
    public sealed class Ribbon22TabItemTop : RadioButton, IStiWpfV3Control
    {
        #region Constructor
        public Ribbon22TabItemTop() : base()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
        #endregion

        #region IStiWpfV3Control
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.Ribbon22TabItemTop;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Hides the inherited Content with a plain auto property that does not touch the base
        /// content, so callers are steered to Body.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("Need to use the Body property")]
        public new object Content { get; set; }

        /// <summary>
        /// Raised on every Body change, including a change to null.
        /// </summary>
        private static void OnBodyProperty(object sender, DependencyPropertyChangedEventArgs e)
        {
            ((Ribbon22TabItemTop)sender).BodyChanged?.Invoke(sender, EventArgs.Empty);
        }

        internal event EventHandler BodyChanged;

        /// <summary>
        /// XAML child content lands here through the ContentProperty attribute, and the tab control
        /// shows it while this tab is checked.
        /// </summary>
        public UIElement Body
        {
            get { return (UIElement)GetValue(BodyProperty); }
            set { SetValue(BodyProperty, value); }
        }

        public static readonly DependencyProperty BodyProperty =
            DependencyProperty.Register("Body",
                typeof(UIElement),
                typeof(Ribbon22TabItemTop),
                new FrameworkPropertyMetadata(null, OnBodyProperty));

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(Ribbon22TabItemTop));
        #endregion
    }
}
