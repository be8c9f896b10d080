#if STIDRAWING
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls
{
    [DesignTimeVisible(false)]
    [ToolboxItem(false)]
    public class StiWpfTabButton : RadioButton
    {
        #region Events
        public event EventHandler CloseClick;

        private void InvokeCloseClick()
        {
            this.CloseClick?.Invoke(this, EventArgs.Empty);
        }
        #endregion

        #region Methods
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            var button = GetTemplateChild("buttonClose") as Button;
            if (button != null)
            {
                button.Click -= ButtonClose_Click;
                button.Click += ButtonClose_Click;
            }
        }

        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.InvokeCloseClick();
        }
        #endregion
    }
}
#endif
