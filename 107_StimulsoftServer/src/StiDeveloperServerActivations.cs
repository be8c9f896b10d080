/*
 * Stores developer server activation records in the "Developer-Server-Activations" table and looks
 * them up either by workspace or by machine. The outer class only holds a lazily created
 * TableClass instance, so all access goes through Table.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    internal class StiDeveloperServerActivations
    {
        static TableClass table;
        public static TableClass Table
        {
            get
            {
                return table ?? (table = new TableClass());
            }
        }

        internal class TableClass : StiTable<StiDeveloperServerActivation>
        {
            public override string Name {
                get {
                    return "Developer-Server-Activations";
                }
            }

            /// <summary>
            /// Returns every activation recorded for one workspace, or an empty list when none
            /// match.
            /// </summary>
            public List<StiDeveloperServerActivation> FetchAll(string workspaceKey)
            {
                return PriviVel.SelectQuery(this).Where("WorkspaceKey", workspaceKey).FetchAll<StiDeveloperServerActivation>().ToList();
            }

            /// <summary>
            /// Both filters must match, so a row with the same machine address but another machine
            /// name is not returned.
            /// </summary>
            public List<StiDeveloperServerActivation> FetchAll(string address, string name)
            {
                return PriviVel.SelectQuery(this).Where("MachineAddress", address).Where("MachineName", name).FetchAll<StiDeveloperServerActivation>().ToList();
            }

            public void DeleteAll(string workspaceKey)
            {
                PriviVel.DeleteQuery(this).Where("WorkspaceKey", workspaceKey).Execute();
            }
        }
    }
}
