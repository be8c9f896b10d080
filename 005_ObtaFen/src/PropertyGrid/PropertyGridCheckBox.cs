/*
 * CheckBox that raises a single plain CheckedChanged event for both checking and unchecking, after
 * the base handling has run. A move to the indeterminate state raises nothing, because only
 * OnChecked and OnUnchecked are overridden.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace ObtaFen.PropertyGrid
{
    [DesignTimeVisible(false)]
    public sealed class PropertyGridCheckBox : CheckBox
    {
        #region Events
        public event EventHandler CheckedChanged;
        #endregion

        protected override void OnChecked(RoutedEventArgs e)
        {
            base.OnChecked(e);

            if (CheckedChanged != null)
                CheckedChanged(this, EventArgs.Empty);
        }

        protected override void OnUnchecked(RoutedEventArgs e)
        {
            base.OnUnchecked(e);

            if (CheckedChanged != null)
                CheckedChanged(this, EventArgs.Empty);
        }
    }
}
