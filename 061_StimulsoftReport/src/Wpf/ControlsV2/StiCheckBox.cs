using System;
using System.ComponentModel;
using System.Windows;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// A check box that loads its V2 theme; its subclasses give another identifier or theme mode.
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiCheckBox : System.Windows.Controls.CheckBox, IStiWpfV2Control
    {
        public StiCheckBox()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, ThemeMode);
        }

        public virtual StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiCheckBox;
        }

        public virtual StiWpfV2ThemeMode ThemeMode => StiWpfV2ThemeMode.Default;

        /// <summary>
        /// Occurs when the check box is checked, unchecked or set indeterminate.
        /// </summary>
        public event EventHandler CheckedChanged;

        protected override void OnChecked(RoutedEventArgs e)
        {
            base.OnChecked(e);
            CheckedChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnUnchecked(RoutedEventArgs e)
        {
            base.OnUnchecked(e);
            CheckedChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnIndeterminate(RoutedEventArgs e)
        {
            base.OnIndeterminate(e);
            CheckedChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
