/*
 * A themed toggle button with two object-typed dependency properties, DropDownContent and
 * SearchControl, and a look loaded from MultiComboBoxTheme. The class only stores the two values;
 * its checked state comes from ToggleButton.
 */
using System.ComponentModel;
using System.Windows.Controls.Primitives;
using System.Windows;
using Stimulsoft.Dashboard.Viewer.Wpf.Controls;
using Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls.Helpers;

namespace Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls
{
    [ToolboxItem(false)]
    [DesignTimeVisible(false)]
    public sealed class StiWpfMultiComboBox : ToggleButton
    {
        #region Properties

        /// <summary>
        /// Typed as object so any element or data fits; with no metadata it is null by default.
        /// </summary>
        public static readonly DependencyProperty DropDownContentProperty =
            DependencyProperty.Register("DropDownContent", typeof(object), typeof(StiWpfMultiComboBox));

        public object DropDownContent
        {
            get
            {
                return GetValue(DropDownContentProperty);
            }
            set
            {
                SetValue(DropDownContentProperty, value);
            }
        }

        /// <summary>
        /// Object-typed like DropDownContent and null until assigned.
        /// </summary>
        public static readonly DependencyProperty SearchControlProperty = 
            DependencyProperty.Register("SearchControl", typeof(object), typeof(StiWpfMultiComboBox));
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

        public StiWpfMultiComboBox(StiControlColorCollection colors)
        {
            UpdateTheme(colors);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Internal and callable again to reload the theme with other colors.
        /// </summary>
        internal void UpdateTheme(StiControlColorCollection colors)
        {
            StiWpfThemeControlsHelper.LoadTheme(this, colors, "MultiComboBoxTheme");
        }

        #endregion
    }
}
