using System;
using System.ComponentModel;
using System.Windows;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// A tree item with a check box (its theme template binds one to IsChecked); every change of
    /// IsChecked, by the user or by code, raises CheckedChanged with the item as sender.
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiTreeViewItemWithCheckBox : StiTreeViewItem
    {
        #region Properties
        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register(
            nameof(IsChecked), typeof(bool?), typeof(StiTreeViewItemWithCheckBox),
            new PropertyMetadata(false, (d, e) => ((StiTreeViewItemWithCheckBox)d).CheckedChanged?.Invoke(d, EventArgs.Empty)));

        public bool? IsChecked
        {
            get => (bool?)GetValue(IsCheckedProperty);
            set => SetValue(IsCheckedProperty, value);
        }
        #endregion

        #region Events
        public event EventHandler CheckedChanged;
        #endregion

        #region IStiWpfV3Control
        public override StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiTreeViewItemWithCheckBox;
        }
        #endregion
    }
}
