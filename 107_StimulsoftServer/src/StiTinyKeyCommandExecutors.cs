/*
 * Looks up a stored tiny-key record by its tiny key and returns it in ResultTinyKey.
 */
using System;
using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Server.Objects;
using Stimulsoft.Server.Connect;
using System.Xml.Serialization;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Server
{
    #region TinyKeys
    internal static class StiTinyKeyCommandExecutors
    {
        internal class GetObject : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as Stimulsoft.Server.Objects.StiTinyKeyCommands.GetObject;
                try
                {
                    // Only null is rejected here; any other string, including an empty one, goes
                    // to the lookup.
                    if (command.MakeWrong().IsNull(command.TinyKey).IsNotSpecified(nameof(command.TinyKey))) return;

                    command.ResultTinyKey = StiTinyKeys.Table.GetByTinyKey(command.TinyKey);
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex, true);
                    return;
                }

                command.MakeFine(true);
            }
        }
    }
    #endregion
}
