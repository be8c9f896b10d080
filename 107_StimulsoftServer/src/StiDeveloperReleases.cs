/*
 * Reads every row of the "Developer-Releases" table as StiDeveloperRelease objects, using a
 * TableClass instance that is created on the first read of Table and reused afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Plans;
using Stimulsoft.Server.Objects;
using System.Net.Http;
using Newtonsoft.Json;
using Devart.Data.MySql;

namespace Stimulsoft.Server
{
    internal class StiDeveloperReleases
    {
        #region Static

        private static TableClass table;

        public static TableClass Table => table ?? (table = new TableClass());

        #endregion

        #region Methods

        internal class TableClass : StiTable<StiDeveloperRelease>
        {
            #region override

            public override string Name => "Developer-Releases";
            #endregion

            #region Methods

            public List<StiDeveloperRelease> FetchAll()
            {
                // No filter or ordering is applied, so the rows come back in whatever order the
                // query returns them.
                return PriviVel.SelectQuery(this).FetchAll<StiDeveloperRelease>().ToList();
            }
            #endregion
        }
        #endregion
    }
}
