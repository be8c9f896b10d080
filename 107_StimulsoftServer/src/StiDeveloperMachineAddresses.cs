/*
 * Queries the "Developer-Machine-Addresses" table for records matching an address alone, an
 * address with a machine name, or an address with a user name and machine name. Each method builds
 * a new select query through PriviVel and adds one equality filter for each argument.
 */
using Stimulsoft.Base.Databases;
using Stimulsoft.Server.Objects;
using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Server
{
    internal class StiDeveloperMachineAddresses
    {
        private static TableClass table;
        public static TableClass Table
        {
            get
            {
                return table ?? (table = new TableClass());
            }
        }

        internal class TableClass : StiTable<StiDeveloperMachineAddress>
        {
            public override string Name
            {
                get
                {
                    return "Developer-Machine-Addresses";
                }
            }

            public virtual bool ExistsByAddressAndUserNameAndMachineName(string address, string userName, string machineName)
            {
                // A null, empty or whitespace address returns false without running a query. The
                // user and machine names get no such check and are matched as given.
                if (string.IsNullOrWhiteSpace(address))
                    return false;

                var q = PriviVel.SelectQuery(this, null);
                q.Where("Address", address);
                q.Where("UserName", userName);
                q.Where("MachineName", machineName);
                // True when at least one row matches all three columns.
                return q.Any();
            }

            public List<StiDeveloperMachineAddress> FetchAll(string address)
            {
                var q = PriviVel.SelectQuery(this, null);
                q.Where("Address", address);
                return q.FetchAll<StiDeveloperMachineAddress>().ToList();
            }

            public List<StiDeveloperMachineAddress> FetchAll(string address, string name)
            {
                var q = PriviVel.SelectQuery(this, null);
                q.Where("Address", address);
                // Unlike the existence check, a blank address is not rejected here and goes into
                // the filter as is.
                q.Where("MachineName", name);
                return q.FetchAll<StiDeveloperMachineAddress>().ToList();
            }
        }
    }
}
