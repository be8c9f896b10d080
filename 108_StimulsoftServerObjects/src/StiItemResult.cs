/*
 * Base for the results of item operations; it adds a workspace key to the general result.
 */
using Stimulsoft.Base;

namespace Stimulsoft.Server.Objects
{
    internal abstract class StiItemResult :
        StiResult
    {
        #region Properties
        public string WorkspaceKey { get; set; }
        #endregion
    }
}
