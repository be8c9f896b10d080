/*
 * A content control whose template may hold a button named PART_ButtonClose; a click on it is
 * marked handled and becomes the CloseClick event.
 */
using System;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows;
using System.ComponentModel;

namespace Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls
{
    [ToolboxItem(false)]
    [DesignTimeVisible(false)]
    public sealed class StiWpfMultiComboBoxZoneControl : ContentControl
    {
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // A template without that button means CloseClick is never raised.
            if (GetTemplateChild("PART_ButtonClose") is Button buttonClose)
            {
                buttonClose.Click += ButtonClose_Click;
            }
        }

        #region Event

        public event EventHandler CloseClick;

        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            // Handled keeps the click from bubbling to the elements around this control.
            e.Handled = true;

            CloseClick?.Invoke(this, EventArgs.Empty);
        }
        #endregion
    }
}
