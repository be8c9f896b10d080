/*
 * One change entry for a build, with type, product, version and description. It defaults to an Add
 * entry for Ultimate, created now in UTC.
 */
#region Usings
using System;
#endregion

namespace Stimulsoft.Server.Objects
{
    #region StiDeveloperBuildModification
    public class StiDeveloperBuildModification
    {
        #region Properties
        public int Id { get; set; }

        public DateTime Created { get; set; } = DateTime.UtcNow;

        public StiDeveloperBuildModificationType Type { get; set; } = StiDeveloperBuildModificationType.Add;

        public StiDeveloperBuildModificationProduct Product { get; set; } = StiDeveloperBuildModificationProduct.Ultimate;

        public string Description { get; set; }

        public string Version { get; set; }
        #endregion

        public override string ToString()
        {
            // Example: an Add entry for version "2.1" gives "Add-2.1-<short date>-<description>",
            // where the date uses the current culture's short format.
            return $"{Type}-{Version}-{Created:d}-{Description}";
        }
    }
    #endregion
}
