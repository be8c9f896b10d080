/*
 * Stores a named, typed parameter value scoped by user, role and workspace keys, each of which is
 * indexed.
 */
using System.ComponentModel;

namespace Stimulsoft.Server.Objects
{
    public class StiUserParameter : Base.StiKeyObject
    {
        #region Properties
        [Base.Databases.StiTableIndex]
        public string UserKey { get; set; }
        [Base.Databases.StiTableIndex]
        public string RoleKey { get; set; }
        [Base.Databases.StiTableIndex]
        public string WorkspaceKey { get; set; }
        /// <summary>
        /// Name and Value start as empty strings rather than null, and Type defaults to String.
        /// </summary>
        public string Name { get; set; } = "";
        public string Value { get; set; } = "";
        [DefaultValue(StiUserParameterType.String)]
        public StiUserParameterType Type { get; set; }
        #endregion
    }
}
