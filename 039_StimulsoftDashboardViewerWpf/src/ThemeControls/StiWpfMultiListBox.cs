/*
 * A themed list box of check items that passes on their check changes and collects the checked
 * ones. Items find this list box through their parent chain and call InvokeCheckedChanged with
 * themselves as sender. GetCheckedItems returns the wrapped combo box items whose IsChecked is
 * true.
 */
using System;
using System.Windows.Controls;
using Stimulsoft.Dashboard.Viewer.Wpf.Controls;
using Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls.Helpers;
using Stimulsoft.Dashboard.Viewer.Wpf.Controls.ListBox;
using System.Collections.Generic;
using Stimulsoft.Dashboard.Components.ComboBox;
using System.ComponentModel;

namespace Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls
{
    [ToolboxItem(false)]
    [DesignTimeVisible(false)]
    public sealed class StiWpfMultiListBox : ListBox
    {
        #region Events

        public event EventHandler CheckedChanged;

        internal void InvokeCheckedChanged(StiWpfMultiListBoxItem node)
        {
            CheckedChanged?.Invoke(node, EventArgs.Empty);
        }

        #endregion

        #region Properties

        public List<StiComboBoxItem> GetCheckedItems()
        {
            var checkedItems = new List<StiComboBoxItem>();

            // Every entry in Items must be a StiWpfMultiListBoxItem because of the foreach cast;
            // items wrapping anything other than a StiComboBoxItem are skipped.
            foreach (StiWpfMultiListBoxItem item in this.Items)
            {
                if (item.Content is StiComboBoxItem comboBoxItem)
                {
                    if (item.IsChecked == true)
                    {
                        checkedItems.Add(comboBoxItem);
                    }
                }
            }
            
            return checkedItems;
        }

        #endregion

        #region Constructor

        public StiWpfMultiListBox(StiControlColorCollection colors)
        {
            // The theme is loaded once here; this class has no UpdateTheme method.
            StiWpfThemeControlsHelper.LoadTheme(this, colors, "MultiListBoxTheme");
        }

        #endregion
    }
}
