/*
 * A release record with version, description and creation time. The parameterless constructor
 * keeps Created at the current UTC time, while the second one replaces it with the given date.
 */
#region Usings
using System;
using Stimulsoft.Base;
#endregion

namespace Stimulsoft.Server.Objects
{
    #region StiDeveloperRelease
    public class StiDeveloperRelease : StiKeyObject
    {
        #region Properties
        public DateTime Created { get; set; } = DateTime.UtcNow;

        public string Description { get; set; }

        public string Version { get; set; }
        #endregion

        public StiDeveloperRelease()
        {
        }

        public StiDeveloperRelease(string version, DateTime date)
        {
            Version = version;
            Created = date;
        }

        public override string ToString()
        {
            // Begins with Key, inherited from StiKeyObject, so two releases with the same version
            // still print differently.
            return $"{Key}-{Version}-{Created:d}-{Description}";
        }
    }
    #endregion
}
