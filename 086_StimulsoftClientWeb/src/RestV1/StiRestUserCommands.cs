/*
 * Turns REST user requests into server user commands. Each method builds one command object and
 * checks the HTTP verb where the operation needs one. It then fills properties from the header
 * JSON (and sometimes the body), sets the route key or name, and returns whatever
 * StiCommandToServer.RunCommand gives back. Several methods first run Get, Current or GetSettings
 * through this same path and read the result to resolve a user or settings record. Where both are
 * applied, header data goes in before the key, so the route key overrides a matching header
 * property. A failed verb check returns MakeWrongResult without reaching the server.
 */
using Stimulsoft.Base;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Server;
using Stimulsoft.Server.Objects;
using System.Collections.Generic;
using System.Web;

namespace Stimulsoft.Client.Web.RestV1
{
    internal static class StiRestUserCommands
    {
        /// <summary>
        /// No verb check and no key: the command is shaped by header data alone.
        /// </summary>
        internal static StiCommand FetchAllInvite(string headerData)
        {
            var command = new StiUserCommands.FetchAllInvite();
            if (!string.IsNullOrEmpty(headerData))
                JsonConvert.PopulateObject(headerData, command);

            return StiCommandToServer.RunCommand(command);
        }

        internal static StiCommand DeleteInvite(HttpMethod method, string key, string headerData)
        {
            var command = new StiUserCommands.DeleteInvite();

            // The verb is checked before any JSON is parsed, so a wrong verb returns without
            // touching headerData.
            if (method != HttpMethod.DELETE)
                return command.MakeWrongResult("DELETE method is required.");

            if (!string.IsNullOrEmpty(headerData))
                JsonConvert.PopulateObject(headerData, command);

            // Assigned after header population, so the route key replaces any InviteKey the header
            // JSON carried.
            command.InviteKey = key;
            return StiCommandToServer.RunCommand(command);
        }

        internal static StiCommand Invite(HttpMethod method, string key, string headerData)
        {
            var command = new StiUserCommands.Invite();

            if (method != HttpMethod.PUT)
                return command.MakeWrongResult("PUT method is required.");

            if (!string.IsNullOrEmpty(headerData))
                JsonConvert.PopulateObject(headerData, command);

            // Here the route key is taken as the user name being invited, not as an invite key.
            command.UserName = key;
            return StiCommandToServer.RunCommand(command);
        }

        /// <summary>
        /// headerData defaults to null, and a null value simply skips population.
        /// </summary>
        internal static StiCommand InviteComplete(HttpMethod method, string key, string headerData = null)
        {
            var command = new StiUserCommands.InviteComplete();

            if (method != HttpMethod.PUT)
                return command.MakeWrongResult("PUT method is required.");

            if (!string.IsNullOrEmpty(headerData))
                JsonConvert.PopulateObject(headerData, command);

            command.InviteKey = key;
            return StiCommandToServer.RunCommand(command);
        }

        internal static StiCommand Subscribe(string key, string headerData, string postData)
        {
            var command = new StiUserCommands.Subscribe();

            // Header and body populate the same command in turn, so on any property both supply,
            // the body's value wins.
            if (!string.IsNullOrEmpty(headerData))
                JsonConvert.PopulateObject(headerData, command);

            if (!string.IsNullOrEmpty(postData))
                JsonConvert.PopulateObject(postData, command);

            // An empty route key leaves whatever UserName the JSON supplied.
            if (!string.IsNullOrEmpty(key))
                command.UserName = key;

            return StiCommandToServer.RunCommand(command);
        }

        /// <summary>
        /// Reads only the body as a JSON array of event objects; key and headerData are not used.
        /// </summary>
        internal static StiCommand UnsubscribeSendPulse(string key, string headerData, string postData)
        {
            var command = new StiUserCommands.UnsubscribeSendPulse();

            if (string.IsNullOrEmpty(postData))
                return command.MakeWrongResult(StiNotice.IsNotFound("Data"));

            // A body that is not a JSON array makes JArray.Parse throw, and the exception leaves
            // this method.
            var json = JArray.Parse(postData);
            if (json == null)
                return command.MakeWrongResult(StiNotice.IsNotFound("Data"));

            var names = ParseData(json);
            // An array with no qualifying unsubscribe entries is reported as a missing UserName.
            if (names.Count == 0)
                return command.MakeWrongResult(StiNotice.IsNotFound("UserName"));

            command.UserNames = names;

            return StiCommandToServer.RunCommand(command);
        }

        /// <summary>
        /// Keeps the "email" of each element whose "event" is exactly "unsubscribe"
        /// (case-sensitive), in array order and without removing duplicates; e.g.
        /// [{"event":"unsubscribe","email":"x"},{"event":"open","email":"y"}] yields ["x"].
        /// </summary>
        private static List<string> ParseData(JArray items)
        {
            var names = new List<string>();
            foreach (var item in items)
            {
                string status = item.Value<string>("event");
                if (!string.IsNullOrEmpty(status) && status == "unsubscribe")
                {
                    var userName = item.Value<string>("email");
                    if (!string.IsNullOrEmpty(userName))
                        names.Add(userName);
                }
            }

            return names;
        }

        /// <summary>
        /// SubscriptionKey is set from the key even when it is null or empty, so it always
        /// overrides the header value.
        /// </summary>
        internal static StiCommand Unsubscribe(string key, string headerData, string postData)
        {
            var command = new StiUserCommands.Unsubscribe();

            if (!string.IsNullOrEmpty(headerData))
                JsonConvert.PopulateObject(headerData, command);

            command.SubscriptionKey = key;
            return StiCommandToServer.RunCommand(command);
        }

        /// <summary>
        /// The key can be anything Get accepts: "current", a name containing '@', or a user key.
        /// </summary>
        internal static StiCommand Activate(HttpMethod method, string key, string headerData)
        {
            var command = new StiUserCommands.Activate();

            if (method != HttpMethod.PUT)
                return command.MakeWrongResult("PUT method is required.");

            // The cast relies on RunCommand handing back the Get command; any other type would
            // throw InvalidCastException.
            var user = (StiUserCommands.Get)Get(key, headerData);
            if (user.ResultUser == null)
                return command.MakeWrongResult(StiNotice.IsNotFound("User"));

            // headerData is applied only when present, as in the other methods; the lookup
            // above has already been run with the same value.
            if (!string.IsNullOrEmpty(headerData))
                JsonConvert.PopulateObject(headerData, command);

            // The name comes from the stored record, not the key, so a user key or "current" is
            // turned into the actual user name.
            command.UserName = user.ResultUser.UserName;

            return StiCommandToServer.RunCommand(command);
        }

        /// <summary>
        /// Takes no header data; the activation key from the route is the only input.
        /// </summary>
        internal static StiCommand ActivationComplete(HttpMethod method, string key)
        {
            var command = new StiUserCommands.ActivationComplete();

            if (method != HttpMethod.PUT)
                return command.MakeWrongResult("PUT method is required.");

            command.ActivationKey = key;
            return StiCommandToServer.RunCommand(command);
        }

        /// <summary>
        /// Builds the request from header data alone; Get and GetSettings call this to resolve the
        /// literal key "current".
        /// </summary>
        internal static StiCommand Current(string headerData)
        {
            var command = new StiUserCommands.Current();

            if (!string.IsNullOrEmpty(headerData))
                JsonConvert.PopulateObject(headerData, command);

            return StiCommandToServer.RunCommand(command);
        }

        internal static StiCommand Restore(string key, string headerData)
        {
            var command = new StiUserCommands.Restore();

            if (!string.IsNullOrEmpty(headerData))
                JsonConvert.PopulateObject(headerData, command);

            // Only null is skipped here, so an empty string still overwrites a UserKey set by the
            // header.
            if (key != null)
                command.UserKey = key;

            return StiCommandToServer.RunCommand(command);
        }

        internal static StiCommand GetSettings(string key, string headerData)
        {
            var command = new StiUserCommands.GetSettings();

            if (!string.IsNullOrEmpty(headerData))
                JsonConvert.PopulateObject(headerData, command);

            // key must be non-null. The match is case-insensitive ("Current" also works), and if
            // no current user is found, Key keeps whatever the header set.
            if (key.ToLowerInvariant() == "current")
            {
                var user = (StiUserCommands.Current)Current(headerData);
                if (user.ResultUser != null)
                    command.Key = user.ResultUser.Key;
            }
            else
                command.Key = key;

            return StiCommandToServer.RunCommand(command);
        }

        internal static StiCommand ResetPasswordComplete(HttpMethod method, string key, string headerData = null)
        {
            var command = new StiUserCommands.ResetPasswordComplete();

            if (method != HttpMethod.PUT)
                return command.MakeWrongResult("PUT method is required.");

            if (!string.IsNullOrEmpty(headerData))
                JsonConvert.PopulateObject(headerData, command);

            // Assigned after header population, so the route key replaces any ResetKey from the
            // header.
            command.ResetKey = key;
            return StiCommandToServer.RunCommand(command);
        }

        internal static StiCommand ResetPassword(HttpMethod method, string key, string headerData)
        {
            var command = new StiUserCommands.ResetPassword();

            if (method != HttpMethod.PUT)
                return command.MakeWrongResult("PUT method is required.");

            if (!string.IsNullOrEmpty(headerData))
                JsonConvert.PopulateObject(headerData, command);

            // For this request the route key is the user name, not a user key.
            command.UserName = key;
            return StiCommandToServer.RunCommand(command);
        }

        internal static StiCommand ChangePassword(HttpMethod method, string key, string headerData, string postData)
        {
            var command = new StiUserCommands.ChangePassword();

            if (method != HttpMethod.PUT)
                return command.MakeWrongResult("PUT method is required.");

            if (!string.IsNullOrEmpty(headerData))
                JsonConvert.PopulateObject(headerData, command);

            // The body is applied after the header, so fields supplied by both take the body's
            // values.
            if (!string.IsNullOrEmpty(postData))
                JsonConvert.PopulateObject(postData, command);

            var user = (StiUserCommands.Get)Get(key, headerData);
            // A lookup resolves a name or "current" to the stored key; if no user is found, the
            // raw key is passed through unchanged.
            command.UserKey = (user.ResultUser != null) ? user.ResultUser.Key : key;

            return StiCommandToServer.RunCommand(command);
        }

        internal static StiCommand Delete(string key, string headerData)
        {
            var command = new StiUserCommands.Delete();

            if (!string.IsNullOrEmpty(headerData))
                JsonConvert.PopulateObject(headerData, command);

            // Only an '@' after the first character marks a user name. For example, "a@b" sets
            // UserName, while "@b" (index 0) and null set UserKey. "current" gets no special
            // handling here, unlike Get.
            if ((key != null) && (key.IndexOf('@') > 0))
                command.UserName = key;
            else
                command.UserKey = key;

            return StiCommandToServer.RunCommand(command);
        }

        /// <summary>
        /// Read-modify-write: loads the settings resolved from the key, overlays the body onto
        /// them, then puts back the stored key.
        /// </summary>
        internal static StiCommand SaveSettings(string key, string headerData, string postData)
        {
            var command = new StiUserCommands.SaveSettings();
            if (command.Settings == null)
                command.Settings = new StiUserSettings();

            if (!string.IsNullOrEmpty(headerData))
                JsonConvert.PopulateObject(headerData, command);

            // Going through GetSettings means the key "current" and plain keys are both resolved
            // here; the loaded settings replace command.Settings.
            var currTmp = (StiUserCommands.GetSettings)GetSettings(key, headerData);
            command.Settings = currTmp.ResultSettings;
            // The loaded key is saved so a Key property in the body cannot redirect the write to
            // another settings record; it is restored after population.
            var storedKey = command.Settings.Key;

            if (!string.IsNullOrEmpty(postData))
                JsonConvert.PopulateObject(postData, command.Settings);

            command.Settings.Key = storedKey;
            
            return StiCommandToServer.RunCommand(command);
        }

        internal static StiCommand Save(HttpMethod method, string key, string headerData, string postData)
        {
            var command = new StiUserCommands.Save();

            if (!string.IsNullOrEmpty(headerData))
                JsonConvert.PopulateObject(headerData, command);

            if (!string.IsNullOrEmpty(postData))
                JsonConvert.PopulateObject(postData, command);

            // POST creates a new user and is accepted only with a blank key; any other verb takes
            // the update branch.
            if (method == HttpMethod.POST)
            {
                if (string.IsNullOrWhiteSpace(key))
                {
                    // A fresh StiUser replaces any User object that header or body population may
                    // have set on the command.
                    command.User = new StiUser();

                    // We need to restore the key after updating the object!
                    string userKey = command.User.Key;
                    if (!string.IsNullOrEmpty(postData))
                        JsonConvert.PopulateObject(postData, command.User);

                    command.User.Key = userKey;

                    // Duplicate check by name. Get treats the name as a UserName only when it has
                    // '@' after the first character, and as a key otherwise.
                    var existingUser = (StiUserCommands.Get)Get(command.User.UserName, headerData);
                    if (existingUser.ResultUser != null)
                        return command.MakeWrongResult(StiNotice.AuthUserNameAlreadyExists());

                    return StiCommandToServer.RunCommand(command);
                }

                // A POST that names an existing key is rejected, directing the caller to PUT for
                // updates.
                return command.MakeWrongResult("PUT method is required.");
            }
            else
            {
                // Every non-POST verb is an update: the current record is loaded first, so the
                // body only overlays the fields it supplies.
                var userOld = (StiUserCommands.Get)Get(key, headerData);

                command.User = userOld.ResultUser;
                if (command.User != null)
                {
                    // The key is kept aside so the body cannot retarget the update to a different
                    // user; it is restored below.
                    var storedKey = command.User.Key;
                    if (!string.IsNullOrEmpty(postData))
                        JsonConvert.PopulateObject(postData, command.User);

                    command.User.Key = storedKey;

                    return StiCommandToServer.RunCommand(command);
                }

                return command.MakeWrongResult(StiNotice.IsNotFound("User"));
            }
        }

        /// <summary>
        /// key must be non-null. "current" (any case) resolves through Current; a '@' after the
        /// first character means a user name; anything else is a user key.
        /// </summary>
        internal static StiCommand Get(string key, string headerData)
        {
            var command = new StiUserCommands.Get();

            if (!string.IsNullOrEmpty(headerData))
                JsonConvert.PopulateObject(headerData, command);

            if (key.ToLowerInvariant() == "current")
            {
                var user = (StiUserCommands.Current)Current(headerData);
                if (user.ResultUser != null)
                    command.UserKey = user.ResultUser.Key;
            }
            else
            {
                if (key.IndexOf('@') > 0)
                    command.UserName = key;
                else
                    command.UserKey = key;
            }

            return StiCommandToServer.RunCommand(command);
        }

        internal static StiCommand FetchAll(string headerData)
        {
            var command = new StiUserCommands.FetchAll();

            if (!string.IsNullOrEmpty(headerData))
                JsonConvert.PopulateObject(headerData, command);

            return StiCommandToServer.RunCommand(command);
        }

        /// <summary>
        /// Accepted only for DELETE; the session details come from header data.
        /// </summary>
        internal static StiCommand Logout(HttpMethod method, string headerData)
        {
            var command = new StiUserCommands.Logout();

            if (method != HttpMethod.DELETE)
                return command.MakeWrongResult("DELETE method is required.");

            if (!string.IsNullOrEmpty(headerData))
                JsonConvert.PopulateObject(headerData, command);

            return StiCommandToServer.RunCommand(command);
        }

        /// <summary>
        /// Accepted only for GET; every command property comes from header data.
        /// </summary>
        internal static StiCommand Login(HttpMethod method, string headerData)
        {
            var command = new StiUserCommands.Login();

            if (method != HttpMethod.GET)
                return command.MakeWrongResult("GET method is required.");

            if (!string.IsNullOrEmpty(headerData))
                JsonConvert.PopulateObject(headerData, command);

            return StiCommandToServer.RunCommand(command);
        }

        internal static StiCommand SignUp(HttpMethod method, string headerData, string postData)
        {
            var command = new StiUserCommands.SignUp();

            // Accepted only for POST; header then body populate the command, with the body winning
            // on shared properties.
            if (method != HttpMethod.POST)
                return command.MakeWrongResult("POST method is required.");

            if (!string.IsNullOrEmpty(headerData))
                JsonConvert.PopulateObject(headerData, command);

            if (!string.IsNullOrEmpty(postData))
                JsonConvert.PopulateObject(postData, command);

            return StiCommandToServer.RunCommand(command);
        }
    }
}
