/*
 * Shows every table of the given DataSet in its own tab, each holding a grid whose columns are
 * generated from that table, and closes the window when Escape is pressed.
 */
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.Controls.Wpf.ControlsV3;
using StiWindow = Stimulsoft.Report.Wpf.ControlsV2.StiWindow;

namespace ObtaFen.Dictionary
{
    /// <summary>
    /// Logika interakcji dla klasy StiCloudViewDataSetWindow.xaml
    /// </summary>
    public partial class StiCloudViewDataSetWindow : StiWindow
    {
        private DataSet dataSet;

        //--------------------------------------------------------------------------

        public StiCloudViewDataSetWindow(DataSet dataSet)
        {
            // Must run first, because Build adds tabs to tabControl, which this call creates from
            // the markup.
            InitializeComponent();
            Localize();
            // Assigned before Build, which loops over it; a null DataSet would throw there.
            this.dataSet = dataSet;
            Build();
        }

        private void Build()
        {
            foreach (DataTable table in dataSet.Tables)
            {
                // The tab header is the table name, so tables with equal names produce tabs that
                // look alike.
                var item = new TabItem { Header = table.TableName };
                tabControl.Items.Add(item);


                var dataGrid = new StiDataGrid
                {
                    AutoGenerateColumns = true,
                    ItemsSource = table.DefaultView
                };

                item.Content = dataGrid;
            }
        }

        public void Localize()
        {
            Title = StiLocalization.Get("FormTitles", "ViewDataForm");
        }

        //--------------------------------------------------------------------------

        private void OnWindowKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Marked handled so the Escape press goes no further once the window closes.
                e.Handled = true;
                Close();
            }
        }
    }
}
