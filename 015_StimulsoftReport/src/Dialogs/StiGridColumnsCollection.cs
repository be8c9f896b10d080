using System.Collections;

namespace Stimulsoft.Report.Dialogs
{
    /// <summary>
    /// The columns of a grid of a report form (StiGridControl.Columns); each column added knows the collection it stands in.
    /// </summary>
    public class StiGridColumnsCollection : CollectionBase
    {
        #region Properties
        /// <summary>
        /// Gets the grid that the columns belong to.
        /// </summary>
        public StiGridControl GridControl { get; }

        public StiGridColumn this[int index] => (StiGridColumn)List[index];
        #endregion

        #region Methods
        public void Add(StiGridColumn column)
        {
            List.Add(column);
        }

        public void Remove(StiGridColumn column)
        {
            List.Remove(column);
        }

        protected override void OnInsertComplete(int index, object value)
        {
            base.OnInsertComplete(index, value);
            ((StiGridColumn)value).GridColumnCollection = this;
        }
        #endregion

        public StiGridColumnsCollection(StiGridControl gridControl)
        {
            GridControl = gridControl;
        }
    }
}
