/*
 * Maps REST v1 role requests onto server role commands. Each method creates a command, fills it
 * from the header JSON and then sets the key or name from the route, so route values win over the
 * header. Lookups accept either a role key or a role name, tried in that order.
 */
namespace Stimulsoft.Client.Web.RestV1
{
    using Stimulsoft.Base;
    using Newtonsoft.Json;
    using Stimulsoft.Server;
    using Stimulsoft.Server.Objects;
    using static Stimulsoft.Server.Objects.StiRoleCommands;

    internal static class StiRestRoleCommands
    {
        #region PUT

        internal static StiCommand Restore(string key, string headerData)
        {
            var command = new Restore();
            if (!string.IsNullOrEmpty(headerData)) JsonConvert.PopulateObject(headerData, command);
            if (!string.IsNullOrEmpty(key)) command.RoleKey = key;

            return StiCommandToServer.RunCommand(command);
        }

        #endregion

        #region DELETE

        /// <summary>
        /// The route value may be a key or a name; Get resolves it, and the key of the role found
        /// is used, or the raw value when no role is found.
        /// </summary>
        internal static StiCommand Delete(string key, string headerData)
        {
            var command = new Delete();
            if (!string.IsNullOrEmpty(headerData)) JsonConvert.PopulateObject(headerData, command);

            var getRoleCommand = (Get)Get(key, headerData);
            if (getRoleCommand.ResultRole != null)
                command.RoleKey = getRoleCommand.ResultRole.Key;
            else
                command.RoleKey = key;

            return StiCommandToServer.RunCommand(command);
        }

        #endregion

        #region GET

        internal static StiCommand FetchAll(string headerData)
        {
            var command = new FetchAll();
            if (!string.IsNullOrEmpty(headerData)) JsonConvert.PopulateObject(headerData, command);

            return StiCommandToServer.RunCommand(command);
        }

        /// <summary>
        /// Tries the value as a key first and falls back to a name lookup only when no role comes
        /// back; the name lookup's command is returned even if it finds nothing too.
        /// </summary>
        internal static StiCommand Get(string key, string headerData)
        {
            var result = GetByKey(key, headerData) as Get;
            if (result?.ResultRole != null) return result;

            return GetByName(key, headerData);
        }

        internal static StiCommand GetByKey(string key, string headerData)
        {
            var command = new Get();
            if (!string.IsNullOrEmpty(headerData)) JsonConvert.PopulateObject(headerData, command);

            command.RoleKey = key;

            return StiCommandToServer.RunCommand(command);
        }

        internal static StiCommand GetByName(string name, string headerData)
        {
            var command = new Get();
            if (!string.IsNullOrEmpty(headerData)) JsonConvert.PopulateObject(headerData, command);

            command.RoleName = name;

            return StiCommandToServer.RunCommand(command);
        }

        #endregion

        #region POST

        /// <summary>
        /// POST creates a role and returns a PUT-required result if a route key is given; other
        /// methods update an existing role found by key or name. In both cases the body is merged
        /// into the role and the role key is then put back, so the body cannot change it. A missing
        /// role gives a not-found result.
        /// </summary>
        internal static StiCommand Save(HttpMethod method, string key, string headerData, string postData)
        {
            var command = new Save();
            if (!string.IsNullOrEmpty(headerData)) JsonConvert.PopulateObject(headerData, command);

            if (method == HttpMethod.POST)
            {
                if (!string.IsNullOrWhiteSpace(key))
                    return command.MakeWrongResult("PUT method is required.");

                command.Role = new StiRole();
                // The key the new StiRole starts with is kept before the body is merged and
                // written back after it.
                var itemKey = command.Role.Key;

                if (!string.IsNullOrEmpty(postData)) JsonConvert.PopulateObject(postData, command.Role);
                command.Role.Key = itemKey;

                return StiCommandToServer.RunCommand(command);
            }

            var getItemCommand = (Get)Get(key, headerData);

            command.Role = getItemCommand.ResultRole;
            if (command.Role != null)
            {
                var storedKey = command.Role.Key;
                if (!string.IsNullOrEmpty(postData)) JsonConvert.PopulateObject(postData, command.Role);
                command.Role.Key = storedKey;

                return StiCommandToServer.RunCommand(command);
            }

            return command.MakeWrongResult(StiNotice.IsNotFound("Role"));
        }
        #endregion
    }
}
