/*
 * Plain settable holder for a data connection's name, type, file paths, connection and query
 * strings, and the names of the data sources it feeds.
 */
using System;
using System.Collections;

namespace Stimulsoft.Report.NetCore
{
    public class StiConnectionParams
    {
        public string Name { get; set; }

        public ArrayList DataSourceNames { get; set; }


        public StiConnectionType Type { get; set; }

        public string PathData { get; set; }

        public string PathSchema { get; set; }


        public string ConnectionString { get; set; }

        public string QueryString { get; set; }
    }
}
