using System.Collections.Generic;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Engine
{
    public partial class StiParser
    {
        /// <summary>
        /// Describes a data column read by an expression (through the parent relations named in turn for
        /// Source.Relation….Column); for the Component.Source.Column form also the component
        /// and the data band the total runs over.
        /// </summary>
        public class StiParserDataSourceFieldInfo
        {
            #region Properties
            public StiDataSource DataSource { get; set; }

            public List<string> RelationNames { get; set; }

            public string ColumnName { get; set; }

            public StiComponent AggregateComponent { get; set; }

            public StiDataBand AggregateDataBand { get; set; }
            #endregion
        }
    }
}
