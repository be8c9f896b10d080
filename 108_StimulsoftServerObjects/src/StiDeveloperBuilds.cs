/*
 * Pairs the current build with the full list of builds; both start out null.
 */
#region Usings

using System.Collections.Generic;

#endregion

namespace Stimulsoft.Server.Objects
{
    #region StiDeveloperBuilds
    public class StiDeveloperBuilds
    {
        public StiDeveloperBuild Current { get; set; }

        public List<StiDeveloperBuild> All { get; set; }
    }
    #endregion
}
