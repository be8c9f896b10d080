using System;
using System.ComponentModel;
using System.Windows.Controls;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Wpf;

namespace ObtaFen.Wizards
{
    /// <summary>
    /// One sort level of StiColumnsSort (written from it, as StiFilterZoneControl is for the filters): the list item
    /// with its "Sort by"/"Then by" label, order, column picker tree and expression button. The item is detached to be
    /// hosted in the sort list; its Tag and the tree's Tag lead back here.
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed partial class StiSortZoneControl : UserControl
    {
        #region Fields
        private StiColumnsSort columnsWindow;
        #endregion

        #region Methods.EventHandlers
        private void ItemView_DeleteClick(object sender, EventArgs e)
        {
            this.columnsWindow.RemoveFilter(this.itemView);
        }
        #endregion

        public StiSortZoneControl(StiColumnsSort columnsWindow)
        {
            InitializeComponent();
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.columnsWindow = columnsWindow;
            this.Content = null;
            this.itemView.Tag = this;

            StiTreeViewHelper.InitSelectionElementsOnRightButton(this.treeView);
            this.buttonExpression.Content = StiControlsWpfImages.Dictionary.Function().ToImage();
            this.treeView.Tag = this;
        }
    }
}
