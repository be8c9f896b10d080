#region Using

using System.Collections.Generic;
using System.Data;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Describes what a database holds: its tables, views, stored procedures and relations, each as an empty table with its columns.
    /// </summary>
    public class PriviVelInformation
    {
        #region Properties
        public List<DataTable> Tables { get; set; } = new List<DataTable>();

        public List<DataTable> Views { get; set; } = new List<DataTable>();

        public List<DataTable> StoredProcedures { get; set; } = new List<DataTable>();

        public List<DataRelation> Relations { get; set; } = new List<DataRelation>();
        #endregion

        #region Constructors
        public PriviVelInformation()
        {
        }

        public PriviVelInformation(List<DataTable> tables, List<DataTable> views, List<DataTable> storedProcedures)
        {
            this.Tables = tables ?? new List<DataTable>();
            this.Views = views ?? new List<DataTable>();
            this.StoredProcedures = storedProcedures ?? new List<DataTable>();
        }
        #endregion
    }
}
