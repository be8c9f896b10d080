/*
 * Shows the columns found in a business object's data as a checkable tree and copies the checked
 * ones into the business object on OK. The tree is built once, when the window loads. A column is
 * matched to an existing business-object column by NameInSource, both when choosing the initial
 * check state and when applying the result. Existing matches are overwritten in place and others
 * are appended. DateTime and TimeSpan types become nullable when the dictionary options ask for
 * it.
 */
using ObtaFen.Images;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;
using System.Windows;

namespace ObtaFen.Dictionary
{
    public sealed partial class StiCloudRetrieveColumnsWindow : StiWindow
    {
        #region Fields
        private StiDesignerControl designerControl;
        private StiBusinessObject businessObject;
        #endregion

        public StiCloudRetrieveColumnsWindow(StiDesignerControl designerControl, StiBusinessObject businessObject)
        {
            InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.designerControl = designerControl;

            Localize();

            this.businessObject = businessObject;
        }

        #region  Methods
        public void Localize()
        {
            Title = StiLocalization.Get("FormDictionaryDesigner", "RetrieveColumns");
            buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
        }

        /// <summary>
        /// The columns come from the business object's own data. If that data is null, only the
        /// root node is shown and OK changes nothing.
        /// </summary>
        private void Build(StiBusinessObject businessObject)
        {
            //just get columns
            var data = businessObject.GetBusinessObjectData(true);
            StiDataColumnsCollection columns = data != null
                ? StiBusinessObjectHelper.GetColumnsFromData(data, true)
                : null;

            tvColumns.Items.Clear();

            // Only the root node subscribes to Checked and Unchecked, so ticking it sets every
            // column at once.
            var rootNode = NodeTreeViewItem.GetCheckedNodeTreeViewItem(StiLocalization.Get("PropertyMain", "Columns"), StiDesignerWpfImages.Dictionary16.ColumnsOrder().ToDesignerImage());
            rootNode.Checked += nodeChecked;
            rootNode.Unchecked += nodeChecked;
            tvColumns.Items.Add(rootNode);

            if (columns != null)
            {
                foreach (StiDataColumn col in columns)
                {
                    var existsInBusinesObject = false;
                    foreach (StiDataColumn innerCol in businessObject.Columns)
                    {
                        if (innerCol.NameInSource == col.NameInSource)
                        {
                            existsInBusinesObject = true;
                            break;
                        }
                    }

                    var newNode = NodeTreeViewItem.GetCheckedNodeTreeViewItem(col.Name, StiDesignerWpfImages.Dictionary16.ColumnsOrder().ToDesignerImage());
                    newNode.Tag = col;
                    // Pre-checks only columns the business object lacks. If data yields A and B
                    // and the object already has A, only B starts checked, and B too is unchecked
                    // when IsDataColumn rejects its type.
                    newNode.IsChecked = !existsInBusinesObject;
                    if (newNode.IsChecked && !StiBusinessObjectHelper.IsDataColumn(col.Type)) //if the type is not supported
                        newNode.IsChecked = false;                        
                    rootNode.Items.Add(newNode);
                }
            }

            rootNode.IsExpanded = true;
        }
        #endregion

        #region Handlers
        private void ThisKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                Close();
            }
        }

        private void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            // Detached at once so the tree is built only on the first load.
            Loaded -= OnWindowLoaded;
            this.Build(businessObject);

            StiTreeViewHelper.InitSelectionElementsOnRightButton(tvColumns);
        }

        private void buttonCancelClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void buttonOKClick(object sender, RoutedEventArgs e)
        {
            // Items[0] is the root node added by Build, and its direct children are the column
            // nodes.
            foreach (StiTreeViewItem item in ((StiTreeViewItem)tvColumns.Items[0]).Items)
            {
                var nodeTreeViewItem = item as NodeTreeViewItem;
                if (nodeTreeViewItem != null && nodeTreeViewItem.IsChecked)
                {
                    var exists = false;

                    //Update BusinessObject
                    var col = nodeTreeViewItem.Tag as StiDataColumn;
                    foreach (StiDataColumn innerCol in businessObject.Columns)
                    {
                        if (innerCol.NameInSource == col.NameInSource)
                        {
                            // An existing column keeps its object but takes the retrieved name,
                            // alias and type.
                            innerCol.Name = col.Name;
                            innerCol.Alias = col.Alias;
                            innerCol.Type = col.Type;
                            // Here DateTime and DateTime? both end as DateTime? when the option is
                            // on, and the TimeSpan branch works the same way.
                            if (((innerCol.Type == typeof (System.DateTime) || 
                                innerCol.Type == typeof (System.DateTime?)) && 
                                Stimulsoft.Report.StiOptions.Dictionary.UseNullableDateTime))
                            {
                                innerCol.Type = typeof (System.DateTime?);
                            }
                            else if ((innerCol.Type == typeof (System.TimeSpan) || 
                                innerCol.Type == typeof(System.TimeSpan?)) && 
                                Stimulsoft.Report.StiOptions.Dictionary.UseNullableTimeSpan)
                            {
                                innerCol.Type = typeof(System.TimeSpan?);                                    
                            }
                            exists = true;
                            break;
                        }
                    }                    
                    if (!exists)
                    {
                        // A new column only needs a check for the non-nullable types, since an
                        // already nullable type is left unchanged.
                        if (col.Type == typeof(System.DateTime) && Stimulsoft.Report.StiOptions.Dictionary.UseNullableDateTime)
                            col.Type = typeof(System.DateTime?);
                        else if (col.Type == typeof(System.TimeSpan) && Stimulsoft.Report.StiOptions.Dictionary.UseNullableTimeSpan)
                            col.Type = typeof(System.TimeSpan?);

                        businessObject.Columns.Add(col); //add column
                    }
                }
            }

            // Setting DialogResult closes the window when it was opened as a dialog and reports OK
            // to the caller.
            DialogResult = true;
        }

        /// <summary>
        /// Copies the sender's check state to its direct children only, and non-NodeTreeViewItem
        /// children are skipped.
        /// </summary>
        private void nodeChecked(object sender, RoutedEventArgs e)
        {
            var node = sender as NodeTreeViewItem;
            if (node == null) return;
            foreach (StiTreeViewItem item in node.Items)
            {
                var nodeTreeViewItem = item as NodeTreeViewItem;
                if (nodeTreeViewItem != null)
                    nodeTreeViewItem.IsChecked = node.IsChecked;
            }
        }
        #endregion
    }
}
