/*
 * Exposes StiPermissionsHelper through the IStiPermissionAccess interface: each Check overload
 * passes its arguments on unchanged, along with the isCore flag set by the constructor.
 */
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    internal class StiPermissionAccess : IStiPermissionAccess
    {
        /// <summary>
        /// Passed as the first argument of every check.
        /// </summary>
        private bool isCore;

        public bool Check(StiItem item, StiPermissions permissions, StiCommand command)
        {
            return StiPermissionsHelper.Check(this.isCore, item, permissions, command);
        }

        public StiPermissionsResult Check(StiCommandPermissions permissions, StiCommand command)
        {
            return StiPermissionsHelper.Check(this.isCore, permissions, command);
        }

        public StiPermissionsResult Check(StiItem item, StiPermissions permissions, string sessionKey)
        {
            return StiPermissionsHelper.Check(this.isCore, item, permissions, sessionKey);
        }

        public StiPermissionAccess(bool isCore)
        {
            this.isCore = isCore;
        }
    }
}
