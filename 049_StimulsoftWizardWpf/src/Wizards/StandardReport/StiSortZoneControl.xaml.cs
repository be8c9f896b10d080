/*
 * Builds one sort entry for a StiColumnsSort window, made of a dropdown button that hosts a tree
 * view for picking a column, an expression button, and an item view. The constructor links these
 * pieces together through Tag references. Deleting the item view hands the removal back to the
 * owning window.
 */
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Wpf;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Wizard.Wpf.Wizards.StandardReport
{
    [DesignTimeVisible(false)]
    public sealed partial class StiSortZoneControl : UserControl
    {
        #region Methods					   
        private void ItemView_DeleteClick(object sender, EventArgs e)
        {
            // The owning window performs the removal, given the item view whose Tag points back to
            // this control.
            columnsWindow.RemoveFilter(itemView);
        }
        #endregion

        #region Fields
        /// <summary>
        /// This is the owning sort window, which is assigned only outside design mode.
        /// </summary>
        private StiColumnsSort columnsWindow;
        public StiTreeView treeView;        
        #endregion

        public StiSortZoneControl(StiColumnsSort columnsWindow)
        {
            InitializeComponent();
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            // Clearing Content detaches the tree built from XAML, so its elements, such as
            // itemView, can be hosted by another parent while the fields still reference them.
            this.Content = null;
            this.itemView.Tag = this;
            this.columnsWindow = columnsWindow;

            this.treeView = new StiTreeView();
            this.buttonColumn.DropDownContent = treeView;
            StiTreeViewHelper.InitSelectionElementsOnRightButton(this.treeView);

            this.buttonExpression.Content = StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.Function());
            // The dropdown tree has no border and a fixed size of 200 by 300, and its Tag also
            // points back to this control.
            this.treeView.BorderThickness = new Thickness(0);
            this.treeView.Width = 200;
            this.treeView.Height = 300;
            this.treeView.Tag = this;
        }
    }        
}
