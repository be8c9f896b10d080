/*
 * Stores one submission of a form. The form key may be a full key or a tiny share key, and a tiny
 * key is resolved to the full one. A response row is created with the current UTC time and a newly
 * generated key. Then every field in the URL-encoded post data is saved as a field row linked to
 * that response by the generated key. No workspace or permission check is made.
 */
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;
using static Stimulsoft.Server.Objects.StiFormCommands;
using System;
using System.Web;

namespace Stimulsoft.Server
{
    internal static partial class StiFormCommandExecutors
    {
        internal class SaveResponse : StiCommandExecutor
        {
            #region Properties.override
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiFormCommands.SaveResponse;

                try
                {
                    // A key that fails the format check is tried as a tiny key, and the command
                    // goes on only if the lookup gives a key in the correct format.
                    if (command.MakeWrong().IsNotCorrectKey(command.FormKey).IsNotCorrect(nameof(command.FormKey)))
                    {
                        command.FormKey = StiTinyKeys.Table.GetFullKeyByTinyKey(command.FormKey);
                        if (!StiKeyHelper.IsCorrectKey(command.FormKey))
                            return;
                    }

                    if (command.MakeWrong().IsEmptyKey(command.FormKey).IsNotSpecified(nameof(command.FormKey)))
                        return;

                    var form = StiItems.Table.Get(command.FormKey);
                    if (command.MakeWrong().IsNull(form).IsNotRecognized(StiItemScopes.Form))
                        return;

                    var created = DateTime.UtcNow;
                    var responseFormKey = StiKeyHelper.GenerateKey();

                    var response = new StiFormResponse { Created = created, FormKey = command.FormKey, ResponseFormKey = responseFormKey };
                    // The response row is written before the field rows, and every field row
                    // carries the same generated responseFormKey.
                    StiFormResponses.Table.Create(response);

                    // ParseQueryString splits data such as "a=1&b=2" into two entries, so two
                    // field rows are stored. A repeated key such as "a=1&a=2" becomes one entry
                    // whose indexer returns "1,2".
                    var postData = HttpUtility.ParseQueryString(command.PostData);
                    foreach (var postDataKey in postData)
                    {
                        string key = postDataKey as string;
                        var fieldResponse = new StiFormFieldResponse { ResponseFormKey = responseFormKey, FieldName = key, FieldValue = postData[key] };
                        StiFormFieldResponses.Table.Create(fieldResponse);
                    }
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex);
                    return;
                }

                command.MakeFine();
            }
            #endregion
        }
    }
}
