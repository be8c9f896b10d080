/*
 * A WPF list box that shows one row per export settings object. AddItem builds each row from an
 * optional icon and a format name, stores the settings on the row, and selects it. Every row,
 * whether added by AddItem or generated as a container, is an StiExportSettingsListBoxItem bound
 * to this list. The Delete key and both DeleteItem overloads remove a row between BeginInit and
 * EndInit, then move the selection to a remaining row if any are left.
 */
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Wpf.Helpers;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ObtaFen.Controls
{
    [DesignTimeVisible(false)]
    public sealed class StiExportSettingsListBox : StiListBoxInternal
    {
        #region Methods.Override
        protected override DependencyObject GetContainerForItemOverride()
        {
            // Generated containers are the same row type as AddItem's rows, so the type checks in
            // the delete methods also match them.
            return new StiExportSettingsListBoxItem(this);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // The base key handling runs first. Delete is then marked handled and removes the
            // selected row, which does nothing unless an export settings row is selected.
            if (e.Key == Key.Delete)
            {
                e.Handled = true;
                DeleteItem();
            }
        }
        #endregion

        #region Methods
        public void AddItem(StiExportSettings settings)
        {
            var stackPanel = new StackPanel { Orientation = Orientation.Horizontal };

            // The icon is optional: when the helper returns null the row shows only its text.
            var image = StiWpfComponentImageHelper.GetImageFromSettings(settings);
            if (image != null)
            {
                image.VerticalAlignment = VerticalAlignment.Center;
                image.Margin = new Thickness(0, 0, 8, 0);

                stackPanel.Children.Add(image);
            }

            stackPanel.Children.Add(new TextBlock { Text = GetSettingsString(settings), VerticalAlignment = VerticalAlignment.Center });

            var listBoxItem = new StiExportSettingsListBoxItem(this)
            {
                Content = stackPanel,
                ExportSettings = settings
            };

            Items.Add(listBoxItem);

            // Selecting the new row makes the most recently added settings the current entry.
            this.SelectedItem = listBoxItem;
        }

        /// <summary>
        /// The checks run in order and the first match wins, so settings that fit several of these
        /// types get the earliest name. Anything unmatched falls back to the ToString of its export
        /// format.
        /// </summary>
        private static string GetSettingsString(StiExportSettings settings)
        {
            if (settings is IStiPdfExportSettings)
                return "PDF";

            if (settings is StiXpsExportSettings)
                return "XPS";

            if (settings is StiPowerPointExportSettings)
                return "Power Point";

            if (settings is IStiHtmlExportSettings)
                return "HTML";

            if (settings is StiTxtExportSettings)
                return "Text";

            if (settings is StiRtfExportSettings)
                return "RTF";

            if (settings is StiWordExportSettings)
                return "MS Word";

            if (settings is StiOdtExportSettings)
                return "Open Document Writer";

            if (settings is IStiExcelExportSettings)
                return "MS Excel";

            if (settings is StiOdsExportSettings)
                return "Open Document Calc";

            if (settings is IStiImageExportSettings)
                return "Image";

            if (settings is IStiDataExportSettings)
                return "Data";

            return settings.GetExportFormat().ToString();
        }

        public override void DeleteItem(StiListBoxItemInternal item)
        {
            var exportsListBoxItemWPF = item as StiExportSettingsListBoxItem;
            // Items of any other type are ignored.
            if (exportsListBoxItemWPF == null)
                return;

            BeginInit();

            var index = Items.IndexOf(exportsListBoxItemWPF);
            Items.Remove(exportsListBoxItemWPF);

            // With rows left, the last row is selected when the removed row was at or past the new
            // end, otherwise the first row. For example, removing index 3 of 4 selects index 2,
            // and removing index 1 of 4 selects index 0.
            if (Items.Count > 0)
            {
                if (index >= Items.Count)
                    SelectedIndex = Items.Count - 1;

                else
                    SelectedIndex = 0;
            }

            EndInit();
        }

        /// <summary>
        /// Removes the selected row, but only when it is an export settings row.
        /// </summary>
        public void DeleteItem()
        {
            if (!(SelectedItem is StiExportSettingsListBoxItem))
                return;

            BeginInit();

            var index = SelectedIndex;
            Items.Remove(SelectedItem);

            if (Items.Count > 0)
            {
                // The selection keeps its position, which now holds the following row, unless the
                // removed row was last. Removing index 1 of 3 selects the new index 1, and
                // removing index 2 of 3 selects index 1.
                if (index >= Items.Count)
                    SelectedIndex = Items.Count - 1;

                else
                    SelectedIndex = index;
            }

            EndInit();
        }
        #endregion
    }
}
