/*
 * Builds one row of a column-sort editor. The constructor stores the owner and creates a tree view
 * that serves as the drop-down of the column button. The delete handler passes the row's itemView
 * to the owner's RemoveFilter.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using System.ComponentModel;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Wpf;

namespace Stimulsoft.Report.WpfDesign
{
    [DesignTimeVisible(false)]
    public partial class StiSortZoneControl : UserControl
    {
        #region Fields
        private StiColumnsSort columnsWindow;
        /// <summary>
        /// Public field so other code can fill the column tree; it is created in the constructor.
        /// </summary>
        public StiTreeView TreeView;
        #endregion

        #region Methods
        private void ListBoxItem_Delete(object sender, EventArgs e)
        {
            this.columnsWindow.RemoveFilter(this.itemView);
        }
        #endregion

        public StiSortZoneControl(StiColumnsSort columnsWindow)
        {
            // The owner is stored before InitializeComponent, so the field is set even when the
            // design-time return below is taken.
            this.columnsWindow = columnsWindow;
            InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this)) return;

            // Detaches the loaded tree from the control; itemView.Tag then points back to this
            // row.
            this.Content = null;
            this.itemView.Tag = this;

            // The tree is built in code rather than XAML, sized 200 by 300 with no border, and
            // tagged with this row.
            this.TreeView = new StiTreeView();
            this.buttonColumn.DropDownContent = this.TreeView;
            StiTreeViewHelper.InitSelectionElementsOnRightButton(this.TreeView);

            this.buttonExpression.Content = StiControlsWpfImages.Dictionary.Function().ToImage();

            this.TreeView.BorderThickness = new Thickness(0);
            this.TreeView.Width = 200;
            this.TreeView.Height = 300;

            this.TreeView.Tag = this;
        }
    }
}
