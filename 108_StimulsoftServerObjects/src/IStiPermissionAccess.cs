namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Defines interface for using methods of the StiPermissions class.
    /// </summary>
    public interface IStiPermissionAccess
    {
        /// <summary>
        /// Determines whether the command can be performed by specified object using specified permissions.
        /// </summary>
        /// <param name="item">The object to check permissions.</param>
        /// <param name="permissions">Existing permissions.</param>
        /// <param name="command">The initial command.</param>
        bool Check(StiItem item, StiPermissions permissions, StiCommand command);

        /// <summary>
        /// Determines whether the command can be performed by specified permissions.
        /// </summary>
        /// <param name="permissions">The permission configuration for objects.</param>
        /// <param name="command">The initial command.</param>
        StiPermissionsResult Check(StiCommandPermissions permissions, StiCommand command);

        /// <summary>
        /// Determines whether the command can be performed by specified object using specified permissions.
        /// </summary>
        /// <param name="item">The object to check permissions.</param>
        /// <param name="permissions">Existing permissions.</param>
        /// <param name="sessionKey">The session key.</param>
        StiPermissionsResult Check(StiItem item, StiPermissions permissions, string sessionKey);
    }
}
