/*
 * Records one AI search a user made in a workspace: who asked, when and the query text.
 */
using System;

namespace Stimulsoft.Server.Objects
{
    public class StiAISearchRequest : Base.StiKeyObject

    {
        #region Properties
        [Base.Databases.StiTableIndex]
        public string UserKey { get; set; }

        [Base.Databases.StiTableIndex]
        public string? WorkspaceKey { get; set; }

        /// <summary>
        /// Defaults to local server time, not UTC.
        /// </summary>
        public DateTime Date { get; set; } = DateTime.Now;

        public string? Value { get; set; }
        #endregion
    }
}
