/*
 * A 24-by-24 check box that starts hidden and adds a plain CheckedChanged event. The event is
 * raised after both checking and unchecking, so one handler can follow either transition.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Controls
{
    [ToolboxItem(false), DesignTimeVisible(false)]
    public class StiActionCheckBox : CheckBox
    {
        #region Fields

        internal const int ButtonSize = 24;

        #endregion

        #region Events
        public event EventHandler CheckedChanged;
        #endregion

        #region Methods
        protected override void OnChecked(RoutedEventArgs e)
        {
            base.OnChecked(e);
            // Raised after the base class has run, so subscribers see IsChecked already updated
            // and the routed Checked event already sent.
            this.CheckedChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnUnchecked(RoutedEventArgs e)
        {
            base.OnUnchecked(e);
            this.CheckedChanged?.Invoke(this, EventArgs.Empty);
        }
        #endregion

        #region Constructors
        public StiActionCheckBox()
        {
            this.Width = ButtonSize;
            this.Height = ButtonSize;
            this.Visibility = Visibility.Hidden;
        }
        #endregion
    }
}
