/*
 * A tree item that holds a nullable IsChecked value and forwards CheckedChanged from its
 * template's check box as its own event.
 */
using Stimulsoft.Report.Wpf.Images;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public sealed class StiCheckBoxTreeViewItem : StiTreeViewItem
    {
        public override StiWpfV2ControlID GetV2ID() => StiWpfV2ControlID.StiCheckBoxTreeViewItem;

        /// <summary>
        /// Nullable, so a third, null state can be stored besides true and false; it defaults to
        /// false.
        /// </summary>
        public static readonly DependencyProperty IsCheckedProperty =
            DependencyProperty.Register("IsChecked", typeof(bool?), typeof(StiCheckBoxTreeViewItem), new PropertyMetadata(false));

        public bool? IsChecked
        {
            get
            {
                return (bool?)GetValue(IsCheckedProperty);
            }
            set
            {
                SetValue(IsCheckedProperty, value);
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // PART_CheckBox is optional; without it this item never raises CheckedChanged.
            var checkBox = GetTemplateChild("PART_CheckBox") as StiCheckBox;
            if (checkBox != null)
            {
                checkBox.CheckedChanged += CheckBox_CheckedChanged;
            }
        }

        /// <summary>
        /// The sender passed on is the check box, not this item.
        /// </summary>
        private void CheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.CheckedChanged?.Invoke(sender, EventArgs.Empty);
        }

        public event EventHandler CheckedChanged;
    }
}
