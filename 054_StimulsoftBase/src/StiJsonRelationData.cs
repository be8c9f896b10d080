/*
 * Record pairing a child table and its column with the name of the parent table in one relation.
 */
using System.Data;

namespace Stimulsoft.Base
{
    internal class StiJsonRelationData
    {
        #region Properties
        public DataColumn ChildColumn { get; set; }

        public DataTable ChildTable { get; set; }

        public string ParentTableName { get; set; }
        #endregion
    }
}
