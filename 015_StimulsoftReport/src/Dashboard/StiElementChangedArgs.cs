using System;

namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// Describes a change of a dashboard element's data: nothing in particular, the deletion of one
    /// data column, or the clearing of all its columns.
    /// </summary>
    public class StiElementChangedArgs : EventArgs
    {
        #region Properties
        /// <summary>
        /// Full name of the data column that is deleted; null when no column is deleted.
        /// </summary>
        public string DeletingDataColumn { get; private set; }

        public bool IsDeleting => DeletingDataColumn != null;

        public bool IsClearingAll { get; private set; }
        #endregion

        #region Methods.static
        public static StiElementChangedArgs CreateEmptyArgs()
        {
            return new StiElementChangedArgs();
        }

        public static StiElementChangedArgs CreateDeletingArgs(string dataColumn)
        {
            return new StiElementChangedArgs { DeletingDataColumn = dataColumn };
        }

        public static StiElementChangedArgs CreateClearingAllArgs()
        {
            return new StiElementChangedArgs { IsClearingAll = true };
        }
        #endregion
    }
}
