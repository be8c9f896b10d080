/*
 * One sort entry row owned by a StiCloudColumnsSort window. Closing the row's panel or changing
 * its check state is passed back to that window with the row itself, so the window can remove it
 * or refresh its checked state. The constructor also builds a drop-down tree view for picking a
 * column, sized and styled in code.
 */
using ObtaFen.Dictionary;
using ObtaFen.Images;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using System;
using System.ComponentModel;
using System.Windows;

namespace ObtaFen.Wizards
{
    [DesignTimeVisible(false)]
    public sealed partial class StiCloudSortZoneControl
    {
        #region Fields
        /// <summary>
        /// The owning window, which receives the close and check change notifications.
        /// </summary>
        private StiCloudColumnsSort columnsWindow;
        public Stimulsoft.Report.Wpf.ControlsV2.StiTreeView treeView;
        #endregion

        #region Properties
        public bool IsChecked
        {
            get
            {
                return panelSort.IsChecked;
            }
            set
            {
                panelSort.IsChecked = value;
            }
        }
        #endregion

        #region Methods
        private void PanelSortClosed(object sender, EventArgs e)
        {
            // The owner removes this row from its list of sort entries.
            this.columnsWindow.RemoveFilter(this);
        }

        private void PanelSortCheckedChanged(object sender, EventArgs e)
        {
            // Lets the owner react to this row being switched on or off.
            this.columnsWindow.RefreshChecked(this);
        }
        #endregion

        public StiCloudSortZoneControl(StiCloudColumnsSort columnsWindow)
        {
            InitializeComponent();

            // In the designer the constructor stops here, leaving the owner and the column tree
            // view unset.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.columnsWindow = columnsWindow;

            treeView = new StiTreeView();
            buttonColumn.DropDownContent = treeView;
            Stimulsoft.Report.Wpf.StiTreeViewHelper.InitSelectionElementsOnRightButton(treeView);
            buttonExpression.Content = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.Function());
            treeView.BorderThickness = new Thickness(0);
            treeView.Padding = new Thickness(0);
            treeView.Height = 300;

            // Tagging the tree view with this row lets code that only holds the tree view find the
            // row it belongs to.
            treeView.Tag = this;
        }
    }
}
