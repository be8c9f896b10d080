/*
 * A combo box item that wraps a dashboard combo box item as its content and has a ShowSeparator
 * flag that stays collapsed unless set.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Dashboard.Components.ComboBox;

namespace Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls
{
    [ToolboxItem(false)]
    [DesignTimeVisible(false)]
    public sealed class StiWpfOneComboBoxItem : ComboBoxItem
    {
        #region Properties

        public static readonly DependencyProperty ShowSeparatorProperty = 
            DependencyProperty.Register("ShowSeparator", typeof(Visibility), typeof(StiWpfOneComboBoxItem), new PropertyMetadata(Visibility.Collapsed));

        public Visibility ShowSeparator
        {
            get
            {
                return (Visibility)GetValue(ShowSeparatorProperty);
            }
            set
            {
                SetValue(ShowSeparatorProperty, value);
            }
        }
        #endregion

        public StiWpfOneComboBoxItem(StiComboBoxItem item)
        {
            // Only Content is set; unlike the multi-select item, no Label or Value is copied.
            this.Content = item;
        }
    }
}
