/*
 * Shows each table of a given DataSet on its own tab, in a grid whose columns are generated from
 * the table's default view. The constructor loads the layout, sets the icon and localized title,
 * stores the data set and then builds the tabs. Pressing Escape closes the window.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using ObtaFen.Helpers;
using Stimulsoft.Controls.Wpf.ControlsV3;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Input;

namespace ObtaFen.Dictionary
{
    public partial class StiViewDataSetWindow : StiWindow
    {
        #region Fields

        private DataSet dataSet;

        #endregion

        #region Constructor

        public StiViewDataSetWindow(DataSet dataSet)
        {
            InitializeComponent();
            Icon = StiDesignerIconHelper.Get();
            Localize();

            // Must be stored before Build, which reads this field; a null field there would throw.
            this.dataSet = dataSet;
            Build();
        }

        private void Build()
        {
            foreach (DataTable table in dataSet.Tables)
            {
                // One tab per table, in Tables order; a data set without tables leaves the tab
                // control empty.
                this.tabControl.Items.Add(new StiTopTabItem
                {
                    Header = table.TableName,
                    Content = new StiDataGridV2
                    {
                        AutoGenerateColumns = true,
                        ItemsSource = table.DefaultView
                    }
                });
            }
        }
        #endregion

        #region Methods
        public void Localize()
        {
            this.Title = StiLocalization.Get("FormTitles", "ViewDataForm");
        }
        #endregion

        #region Events
        private void This_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Marking the key handled stops further routing of this Escape press.
                e.Handled = true;
                Close();
            }
        }
        #endregion
    }
}
