/*
 * Data table source for pivot tables with no members of its own; the two-argument constructor
 * passes name as both the second and third base arguments.
 */
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Dictionary;


namespace Stimulsoft.Dashboard.Components.PivotTable
{
    internal class StiPivotTableSource :  StiDataTableSource
    {
        #region  constructors
        public StiPivotTableSource(string nameInSource, string name): base(nameInSource, name, name)
        {
           
        }

        public StiPivotTableSource()
        {
          
        }
        #endregion constructors
    }
}
