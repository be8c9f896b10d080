/*
 * Declares the public command-list run task. It is a StiTask subclass whose Ident is fixed to
 * CommandListRun, and its only data of its own is a list of StiCommand objects.
 */
using Stimulsoft.Base;
using System.Collections.Generic;
using Newtonsoft.Json;

#region Stimulsoft.Server.Objects.StiCommandListTasks
namespace Stimulsoft.Server.Objects
{
    public static class StiCommandListTasks
    {
        public class Run : StiTask
        {
            public override StiTaskIdent Ident
            {
                get
                {
                    return StiTaskIdent.CommandListRun;
                }
            }

            public List<StiCommand> Commands { get; set; }
        }
    }
}
#endregion Stimulsoft.Server.Objects.StiCommandListTasks
