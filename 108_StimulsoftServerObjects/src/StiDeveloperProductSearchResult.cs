/*
 * Read-only view of one product inside a search result; the setters are internal, so only code in
 * this assembly can fill these values.
 */
#region Usings

using System;

#endregion

namespace Stimulsoft.Server.Objects
{
    #region StiDeveloperProductSearchResult
    public class StiDeveloperProductSearchResult
    {
        public string Name { get; internal set; }

        public bool IsExpiried { get; internal set; }

        public DateTime OrderDate { get; internal set; }

        public DateTime ExpiredDate { get; internal set; }

        public string WorkspaceKey { get; internal set; }
    }
    #endregion
}
