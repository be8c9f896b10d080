/*
 * Stores an activation record that links a user key to its creation time. The constructor sets
 * that time to UTC now, and both fields are indexed.
 */
using System;

namespace Stimulsoft.Server.Objects
{
    public class StiUserActivation : Base.StiKeyObject
    {
        #region Properties
        [Base.Databases.StiTableIndex]
        public string UserKey { get; set; }

        [Base.Databases.StiTableIndex]
        public DateTime Created { get; set; }
        #endregion

        #region Constructor
        public StiUserActivation()
        {
            this.Created = DateTime.UtcNow;
        }
        #endregion
    }
}
