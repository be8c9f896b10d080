/*
 * A themed check box that merges the checked and unchecked notifications into one CheckedChanged
 * event, with its look loaded from the AllCheckBox theme using the given colors.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.ComponentModel;
using Stimulsoft.Dashboard.Viewer.Wpf.Controls;
using Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls.Helpers;

namespace Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls
{
    [ToolboxItem(false)]
    [DesignTimeVisible(false)]
    public class StiWpfAllCheckBox : CheckBox
    {
        #region Constructor

        public StiWpfAllCheckBox(StiControlColorCollection colors)
        {
            UpdateTheme(colors);
        }
        #endregion

        #region Event

        protected override void OnChecked(RoutedEventArgs e)
        {
            base.OnChecked(e);

            // Raised after the base handling; entering the indeterminate state raises nothing,
            // because OnIndeterminate is not overridden.
            CheckedChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnUnchecked(RoutedEventArgs e)
        {
            base.OnUnchecked(e);

            CheckedChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler CheckedChanged;

        #endregion

        #region Method

        /// <summary>
        /// Can be called again to reload the theme with other colors.
        /// </summary>
        internal void UpdateTheme(StiControlColorCollection colors)
        {
            StiWpfThemeControlsHelper.LoadTheme(this, colors, "AllCheckBox");
        }
        #endregion
    }
}
