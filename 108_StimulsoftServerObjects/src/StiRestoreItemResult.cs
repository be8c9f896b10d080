/*
 * Carries the outcome of restoring items: either a success tied to a workspace key, or a failure
 * holding a notice that is given directly or built from an exception. None of the factories sets
 * RestoredItems or UpdatedItems, so both stay null until a caller fills them.
 */
using System.Collections.Generic;
using Stimulsoft.Base;

namespace Stimulsoft.Server.Objects
{
    internal class StiRestoreItemResult : StiItemResult
    {
        #region Properties
        public List<StiItem> RestoredItems { get; set; }

        public List<StiItem> UpdatedItems { get; set; }

        internal static StiRestoreItemResult MakeFine(string workspaceKey)
        {
            return new StiRestoreItemResult
            {
                ResultSuccess = true,
                WorkspaceKey = workspaceKey
            };
        }

        internal static StiRestoreItemResult MakeWrong(StiNotice notice)
        {
            return new StiRestoreItemResult
            {
                ResultSuccess = false,
                ResultNotice = notice
            };
        }

        internal static StiRestoreItemResult MakeWrong(System.Exception exception)
        {
            return new StiRestoreItemResult
            {
                ResultSuccess = false,
                ResultNotice = StiNotice.Create(exception)
            };
        }
        #endregion Properties
    }
}
