/*
 * A themed single-selection combo box with an extra SearchControl slot. The slot is an
 * object-typed dependency property, null until set. The look comes from OneComboBoxTheme and can
 * be reloaded through UpdateTheme with other colors.
 */
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows;
using Stimulsoft.Dashboard.Viewer.Wpf.Controls;
using Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls.Helpers;

namespace Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls
{
    [ToolboxItem(false)]
    [DesignTimeVisible(false)]
    public sealed class StiWpfOneComboBox : ComboBox
    {
        #region Properties

        /// <summary>
        /// Object-typed with no metadata, so any content fits and the default is null.
        /// </summary>
        public static readonly DependencyProperty SearchControlProperty = 
            DependencyProperty.Register("SearchControl", typeof(object), typeof(StiWpfOneComboBox));
        public object SearchControl
        {
            get
            {
                return GetValue(SearchControlProperty);
            }
            set
            {
                SetValue(SearchControlProperty, value);
            }
        }

        #endregion

        #region Constructor

        public StiWpfOneComboBox(StiControlColorCollection colors)
        {
            UpdateTheme(colors);
        }

        #endregion

        #region Methods

        internal void UpdateTheme(StiControlColorCollection colors)
        {
            StiWpfThemeControlsHelper.LoadTheme(this, colors, "OneComboBoxTheme");
        }
        #endregion
    }
}
