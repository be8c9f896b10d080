/*
 * Read-only viewer that shows each table of a DataSet on its own tab, in a grid that generates its
 * columns and binds to the table's default view. Pressing Escape closes the window.
 */
using System.Data;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Controls.Wpf.ControlsV3;
using System.Windows.Input;

namespace Stimulsoft.Report.WpfDesign.Dictionary
{
    #region StiViewDataSetWindow.xaml.cs
    public partial class StiViewDataSetWindow : StiWindow
    {
        #region Fields
        private System.Data.DataSet dataSet;
        #endregion

        public StiViewDataSetWindow(System.Data.DataSet dataSet)
        {
            this.InitializeComponent();
            
            Localize();

            this.dataSet = dataSet;
            Build();
        }

        private void Build()
        {
            // One tab per table, in collection order, each tab titled with the table name. A
            // DataSet with no tables leaves the tab control empty.
            foreach (System.Data.DataTable dataTable in this.dataSet.Tables)
            {
                var tabItem = new StiTabItem { Header = dataTable.TableName };
                this.tabControl.Items.Add(tabItem);

                var dataGridView = new StiDataGrid
                {
                    AutoGenerateColumns = true,
                    ItemsSource = dataTable.DefaultView
                };

                tabItem.Content = dataGridView;
            }
        }

        private void Localize()
        {
            base.Title = Base.Localization.StiLocalization.Get("FormTitles", "ViewDataForm");
        }

        #region Methods
        private void StiWindow_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Marked handled so the Escape key press does not travel further before the window
                // closes.
                e.Handled = true;
                base.Close();
            }
        }
        #endregion
    }
    #endregion
}
