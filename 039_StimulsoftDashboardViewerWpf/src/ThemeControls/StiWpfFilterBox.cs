/*
 * A themed text box for filter input that also carries a hint text. ShowHint is recomputed on
 * every text change: Collapsed while any text is present and Visible when the box is empty. The
 * class only stores Hint; its look comes from FilterBoxTheme.
 */
using System.Windows.Controls;
using System.Windows;
using System.ComponentModel;
using Stimulsoft.Dashboard.Viewer.Wpf.Controls;
using Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls.Helpers;

namespace Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls
{
    [ToolboxItem(false)]
    [DesignTimeVisible(false)]
    public class StiWpfFilterBox : TextBox
    {
        #region Properties

        /// <summary>
        /// No default is given, so Hint is null until set.
        /// </summary>
        public static readonly DependencyProperty HintProperty = 
            DependencyProperty.Register("Hint", typeof(string), typeof(StiWpfFilterBox));

        public string Hint
        {
            get
            {
                return (string)GetValue(HintProperty);
            }
            set
            {
                SetValue(HintProperty, value);
            }
        }

        /// <summary>
        /// With no metadata the default is Visible, the first Visibility value, so the hint counts
        /// as shown before any text change.
        /// </summary>
        public static readonly DependencyProperty ShowHintProperty =
            DependencyProperty.Register("ShowHint", typeof(Visibility), typeof(StiWpfFilterBox));

        public Visibility ShowHint
        {
            get
            {
                return (Visibility)GetValue(ShowHintProperty);
            }
            set
            {
                SetValue(ShowHintProperty, value);
            }
        }

        #endregion

        #region Constructor

        public StiWpfFilterBox(StiControlColorCollection colors)
        {
            UpdateTheme(colors);
        }
        #endregion

        #region Methods

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);

            // Any character, even a space, hides the hint; clearing the box shows it again.
            ShowHint = Text.Length > 0 ? Visibility.Collapsed : Visibility.Visible;
        }

        internal void UpdateTheme(StiControlColorCollection colors)
        {
            StiWpfThemeControlsHelper.LoadTheme(this, colors, "FilterBoxTheme");
        }

        #endregion
    }
}
