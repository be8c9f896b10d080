/*
 * A designer panel that edits a report component's business object binding, sort and filters on
 * three tab pages, then writes the edits back to the component. Setting Component runs Build,
 * which fills each page only when the component implements the matching interface and is not a
 * StiEmptyBand, and collapses the page otherwise. Designer options can hide the sort and filter
 * pages as well. SaveData later reads page visibility to decide which settings to write, so a
 * hidden page leaves that setting on the component untouched.
 */
namespace Stimulsoft.Report.SLDesign
{
    #region using
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Media.Animation;
    using Stimulsoft.Base;
    using Stimulsoft.Report.Dictionary;
    using Stimulsoft.Controls.SL;
    using Stimulsoft.Base.Localization;
    using Stimulsoft.Report.SLDesign.Wizards;
    using Stimulsoft.Report.Components;
    using System.ComponentModel;
    using Stimulsoft.Report.SLDesign.Helpers;
    using Stimulsoft.Report.SL.Helpers;
    using Stimulsoft.Report.SL;
    #endregion

    [DesignTimeVisible(false)]
    public partial class StiBusinessObjectSelectionControl : UserControl
    {
        #region Fields
        private StiComponent component;
        /// <summary>
        /// The same builder instance fills the tree in BuildBusinessObject and also handles the
        /// tree's expand events in TreeViewExpanded.
        /// </summary>
        StiSLDataBuilder dataBuilder = new StiSLDataBuilder();
        #endregion

        #region Properties
        public StiComponent Component
        {
            get
            {
                return component; 
            }
            // A null value is stored but Build is skipped, so the pages keep their previous
            // content; any non-null value fills the pages again.
            set
            {
                component = value;

                if (value != null)
                    Build();
            }
        }

        /// <summary>
        /// Each cast yields null when the component lacks the interface; Build checks the interface
        /// before calling the methods that read these properties.
        /// </summary>
        private IStiBusinessObject BusinessObject
        {
            get
            {
                return component as IStiBusinessObject;
            }
        }

        private IStiFilter Filter
        {
            get
            {
                return component as IStiFilter;
            }
        }

        private IStiSort Sort
        {
            get
            {
                return component as IStiSort;
            }
        }
        #endregion

        #region Methods
        private void Localize()
        {
            pageBusinessObject.Header = StiLocalization.Get("PropertyMain", "BusinessObject");
            pageSort.Header = StiLocalization.Get("PropertyMain", "Sort");
            pageFilters.Header = StiLocalization.Get("PropertyMain", "Filters");
        }

        /// <summary>
        /// Each list box keeps only a top border with small vertical padding. The Office 2013 theme
        /// also draws top and right borders on the tab control.
        /// </summary>
        private void ThemeInitialize()
        {
            this.columnsSort.listBoxSorts.Margin = new Thickness(0);
            this.columnsSort.listBoxSorts.BorderThickness = new Thickness(0, 1, 0, 0);
            this.columnsSort.listBoxSorts.Padding = new Thickness(0, 2, 0, 2);

            this.filtersControl.listBoxFilters.Margin = new Thickness(0);
            this.filtersControl.listBoxFilters.BorderThickness = new Thickness(0, 1, 0, 0);
            this.filtersControl.listBoxFilters.Padding = new Thickness(0, 2, 0, 2);

            if (StiWindowInternalHelper.Options.IsOffice2013Theme)
            {
                this.tabControl.BorderThickness = new Thickness(0, 1, 1, 0);
                this.tabControl.ContentBorderThickness = new Thickness(0, 1, 0, 0);
            }
        }

        private void BuildBusinessObject()
        {
            // Clearing first makes a repeated Build replace the old nodes instead of adding to
            // them.
            tvBusinessObjects.Items.Clear();
            
            // No Tag is set on this node, so when it is selected GetSelectedBusinessObject returns
            // null and SaveData clears the binding.
            StiTreeViewItem notAssigned = new StiTreeViewItem()
            {
                Header = StiHeaderHelper.GetNodeContent("[" + StiLocalization.Get("Report", "NotAssigned") + "]", StiDictionaryImageId.Unknown),
            };
            tvBusinessObjects.Items.Add(notAssigned);
            tvBusinessObjects.SelectedItem = (StiTreeViewItem)tvBusinessObjects.Items[0];

            StiTreeViewItem businessObjects = new StiTreeViewItem();
            businessObjects.IsExpanded = true;
            businessObjects.Header = StiHeaderHelper.GetNodeContent(StiLocalization.Get("Report", "BusinessObjects"), StiDictionaryImageId.BusinessObjects);

            // This needs component.Page.Report to be set, because the tree is built from that
            // report's dictionary.
            StiDictionary dictionary = component.Page.Report.Dictionary;
            dataBuilder.BuildBusinessObjects(dictionary.BusinessObjects, businessObjects, null, false);

            tvBusinessObjects.Items.Add(businessObjects);

            // The not-assigned node is already selected when the helper receives the current
            // selection.
            StiTreeViewHelper.SelectBusinessObjectNode(this.BusinessObject, this.tvBusinessObjects.Items, this.tvBusinessObjects.SelectedItem);
        }

        private void BuildSort()
        {
            columnsSort.BusinessObject = BusinessObject.BusinessObject;
            columnsSort.Sort = Sort.Sort;
        }

        private void BuildFilters()
        {
            filtersControl.BusinessObject = BusinessObject.BusinessObject;
            filtersControl.BuildFilters(Filter.Filters);

            filtersControl.radioButtonAnd.IsChecked = Filter.FilterMode == StiFilterMode.And;
            filtersControl.radioButtonOr.IsChecked = Filter.FilterMode == StiFilterMode.Or;
            
            filtersControl.checkBoxFilterOn.IsChecked = Filter.FilterOn;
        }

        private void Build()
        {
            // A StiEmptyBand is excluded even when it implements the interface, so its page is
            // collapsed.
            if (this.component is IStiBusinessObject && !(this.component is StiEmptyBand))
            {
                BuildBusinessObject();
            }
            else
            {
                pageBusinessObject.Visibility = Visibility.Collapsed;
            }

            if (this.component is IStiSort && !(this.component is StiEmptyBand))
            {
                BuildSort();
            }
            else
            {
                pageSort.Visibility = Visibility.Collapsed;
            }
            // This check runs after the interface test, so the option hides the page even for
            // components that support sorting.
            if (!StiOptions.Designer.DataBandEditor.SortVisible)
            {
                pageSort.Visibility = Visibility.Collapsed;
            }

            if (this.component is IStiFilter && !(this.component is StiEmptyBand))
            {
                BuildFilters();
            }
            else
            {
                pageFilters.Visibility = Visibility.Collapsed;
            }
            if (!StiOptions.Designer.DataBandEditor.FiltersVisible)
            {
                pageFilters.Visibility = Visibility.Collapsed;
            }
        }

        StiBusinessObject GetSelectedBusinessObject()
        {
            // The page must be visible and the selected node must carry a Tag. The "Business
            // Objects" group node also has no Tag, so selecting it returns null.
            if (pageBusinessObject.Visibility == Visibility.Visible && tvBusinessObjects.SelectedItem != null && ((StiTreeViewItem)tvBusinessObjects.SelectedItem).Tag != null)
            {
                return (StiBusinessObject)((StiTreeViewItem)tvBusinessObjects.SelectedItem).Tag;
            }

            return null;
        }

        public void SaveData()
        {
            // The undo snapshot is taken before any property changes, so an undo restores the
            // earlier settings. No snapshot is taken when no designer is attached.
            if (component != null && component.Report != null && component.Report.Designer != null)
                component.Report.Designer.UndoRedoSave(StiLocalization.Get("Components", "StiDataBand"), true);
            
            StiBusinessObject businessObject = GetSelectedBusinessObject();
            // There are three outcomes: a tagged node stores its Guid, a visible page with an
            // untagged node stores an empty string, and a collapsed page leaves the Guid
            // unchanged.
            if (businessObject != null)
            {
                BusinessObject.BusinessObjectGuid = businessObject.Guid;
            }
            else if (pageBusinessObject.Visibility == Visibility.Visible)
            {
                BusinessObject.BusinessObjectGuid = string.Empty;
            }

            if (pageSort.Visibility == Visibility.Visible)
            {
                Sort.Sort = columnsSort.Sort;
            }

            if (pageFilters.Visibility == Visibility.Visible)
            {
                // Any state other than the And button being checked is saved as Or.
                Filter.FilterMode = filtersControl.radioButtonAnd.IsChecked ? StiFilterMode.And : StiFilterMode.Or;
                // The editor's filters are written into the component's existing Filters
                // collection rather than into a new one.
                filtersControl.FillFilters(Filter.Filters);
                Filter.FilterOn = filtersControl.checkBoxFilterOn.IsChecked;
            }
        }

        #endregion

        public StiBusinessObjectSelectionControl()
        {
            InitializeComponent();

            // In design mode, localization and theme setup are skipped, so the layout shows its
            // raw markup values.
            if (StiApplicationHelper.IsInDesignMode)
                return;

            Localize();
            ThemeInitialize();
        }

        private void TreeViewExpanded(object sender, StiTreeViewEventArgs e)
        {
            // Expanding a node hands it to the shared data builder. Collapsing calls a static
            // builder method with the node and its Tag.
            this.dataBuilder.ExpandedDataObject(e.Item, false, null, false);
        }

        private void TreeViewCollapsed(object sender, StiTreeViewEventArgs e)
        {
            StiSLDataBuilder.CollapsedDataObject(e.Item, e.Item.Tag);
        }
    }
}
