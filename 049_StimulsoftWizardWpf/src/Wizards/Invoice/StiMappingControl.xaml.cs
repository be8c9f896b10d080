/*
 * Builds the mapping step: one row per header text of the invoice template, each with a label and
 * a combo box listing the numeric and string columns of the selected data source. FillControls
 * rebuilds the rows whenever the data source has changed, both on load and each time the window
 * re-enters the step. OnNext then writes one column per row, or null for the placeholder, into the
 * window's Columns list in header order. Finish matches that list by index with the header and
 * data texts.
 */
using System.ComponentModel;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Controls.Wpf.Images;

namespace Stimulsoft.Wizard.Wpf.Wizards.Invoice
{
    [DesignTimeVisible(false)]
    public partial class StiMappingControl
    {
        private IStiMappingDataWizardWindow wizardWindow;
        private System.Collections.Generic.List<Stimulsoft.Controls.Wpf.ControlsV3.StiComboBox> comboBoxList = new System.Collections.Generic.List<Stimulsoft.Controls.Wpf.ControlsV3.StiComboBox>();
        /// <summary>
        /// The data source the rows were last built for. It is compared by reference to skip
        /// rebuilding, which keeps the user's selections when stepping back and forth.
        /// </summary>
        private Stimulsoft.Report.Dictionary.StiDataSource lastDataSource;

        public StiMappingControl(IStiMappingDataWizardWindow wizardWindow)
        {
            this.InitializeComponent();
            this.wizardWindow = wizardWindow;
            this.Loaded += this.OnLoaded;
        }

        /// <summary>
        /// Set by the window before each FillControls call. CreateComboBox reads its columns.
        /// </summary>
        internal Stimulsoft.Report.Dictionary.StiDataSource DataSource { get; set; }

        internal void FillControls()
        {
            if (this.lastDataSource == this.DataSource) return;

            this.lastDataSource = this.DataSource;

            // Rows, children and the combo list are cleared together, so comboBoxList stays
            // aligned one-to-one with HeaderComps.
            this.panelRoot.Children.Clear();
            this.panelRoot.RowDefinitions.Clear();
            this.comboBoxList.Clear();

            int i = 0;
            foreach (Stimulsoft.Report.Components.StiText comp in this.wizardWindow.HeaderComps)
            {
                // Rows are a fixed 30 pixels high. The label sits in the default column 0 and the
                // combo box in column 2.
                this.panelRoot.RowDefinitions.Add(new System.Windows.Controls.RowDefinition { Height = new System.Windows.GridLength(30, System.Windows.GridUnitType.Pixel) });
                var label = new Stimulsoft.Controls.Wpf.ControlsV3.StiLabel
                {
                    FontWeight = System.Windows.FontWeights.SemiBold,
                    Text = comp.Text.Value,
                    VerticalAlignment = System.Windows.VerticalAlignment.Center,
                    HorizontalAlignment = System.Windows.HorizontalAlignment.Right
                };

                var cbx = this.CreateComboBox();

                label.SetValue(System.Windows.Controls.Grid.RowProperty, i);
                cbx.SetValue(System.Windows.Controls.Grid.RowProperty, i);
                cbx.SetValue(System.Windows.Controls.Grid.ColumnProperty, 2);

                this.panelRoot.Children.Add(label);
                this.panelRoot.Children.Add(cbx);
                this.comboBoxList.Add(cbx);

                i++;
            }
        }

        private Stimulsoft.Controls.Wpf.ControlsV3.StiComboBox CreateComboBox()
        {
            var comboBox = new Stimulsoft.Controls.Wpf.ControlsV3.StiComboBox { VerticalAlignment = System.Windows.VerticalAlignment.Center };
            // Index 0 is the localized placeholder, which OnNext treats as no column.
            comboBox.Items.Add(Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuSelectColumn"));

            foreach (Stimulsoft.Report.Dictionary.StiDataColumn column in this.DataSource.Columns)
            {
                // Only numeric and string columns are offered; columns of any other type are left
                // out.
                if ((column.IsNumericType() || column.Type == typeof(string)))
                {
                    Stimulsoft.Controls.Wpf.ControlsV3.StiComboBoxItem item = this.CreateColumnItem(column.Name, Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Dictionary.DataColumn().ToImage(), column);
                    comboBox.Items.Add(item);
                }
            }
            comboBox.SelectedIndex = 0;
            return comboBox;
        }

        private Stimulsoft.Controls.Wpf.ControlsV3.StiComboBoxItem CreateColumnItem(string text, System.Windows.Controls.Image image, Stimulsoft.Report.Dictionary.StiDataColumn column)
        {
            image.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            image.Margin = new System.Windows.Thickness(0, 0, 4, 0);

            var textBlock = new System.Windows.Controls.TextBlock
            {
                Text = text,
                IsHitTestVisible = false,
                VerticalAlignment = System.Windows.VerticalAlignment.Center
            };

            var panel = new System.Windows.Controls.StackPanel
            {
                Orientation = System.Windows.Controls.Orientation.Horizontal
            };
            panel.Children.Add(image);
            panel.Children.Add(textBlock);

            // The column travels in Tag, and OnNext reads it back from the selected item.
            return new Stimulsoft.Controls.Wpf.ControlsV3.StiComboBoxItem
            {
                Content = panel,
                Tag = column
            };
        }

        public void OnNext()
        {
            this.wizardWindow.Columns.Clear();
            foreach (Stimulsoft.Controls.Wpf.ControlsV3.StiComboBox cbx in this.comboBoxList)
            {
                // SelectedIndex below 1 covers both the placeholder and no selection (-1). Adding
                // null keeps the list length equal to the row count.
                if (cbx.SelectedIndex < 1)
                {
                    this.wizardWindow.Columns.Add(null);
                }
                else
                {
                    this.wizardWindow.Columns.Add(((System.Windows.Controls.ComboBoxItem)cbx.SelectedItem).Tag as Stimulsoft.Report.Dictionary.StiDataColumn);
                }
            }
        }

        private void OnLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            e.Handled = true;

            this.FillControls();
        }
    }
}
