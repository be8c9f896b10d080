// Stand-in: a data source and its columns as the AI service's requests describe them (Stimulsoft.AI, which no part holds).
using System.Collections.Generic;

namespace Stimulsoft.AI.Objects.Data
{
    public class StiDataTableDetail
    {
        public string TableName { get; set; }

        public List<StiColumnDetail> Columns { get; set; }
    }
}
