/*
 * Base for property-grid entries that tracks which StiPropertyGrid an item belongs to. When a grid
 * is assigned to a StiPropertyCollection, the same grid is pushed down through its items and any
 * nested collections, so one assignment at the root reaches the whole tree.
 */
using System.Windows;
using System.Collections;

namespace Stimulsoft.Report.WpfDesign
{
    public abstract class StiItem : DependencyObject
    {
        #region Properties
        private StiPropertyGrid propertyGrid;
        public StiPropertyGrid PropertyGrid
        {
            get
            {
                return propertyGrid;
            }
            set
            {
                // The equality check keeps a repeated assignment from walking the tree again. A
                // null grid is stored but not passed down to children.
                if (propertyGrid != value)
                {
                    this.propertyGrid = value;

                    if (value != null && this is StiPropertyCollection)
                    {
                        var propertyCollection = (StiPropertyCollection)this;
                        UpdatePropertyGrid(propertyCollection.Items);
                    }
                }
            }
        }
        
        private void UpdatePropertyGrid(IList properties)
        {
            // Setting each child's PropertyGrid runs this same setter, so nested collections are
            // filled in as well.
            foreach (StiItem item in properties)
            {
                item.PropertyGrid = this.PropertyGrid;

                var collection = item as StiPropertyCollection;
                if (collection != null)
                    UpdatePropertyGrid(collection.Items);
            }
        }

        /// <summary>
        /// Does nothing while the item has no grid.
        /// </summary>
        public void RefreshPropertyGrid()
        {
            if (this.PropertyGrid != null)
                this.PropertyGrid.RefreshPropertyGrid();
        }
        #endregion
    }
}
