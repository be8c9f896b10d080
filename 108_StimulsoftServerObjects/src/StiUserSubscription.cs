/*
 * Stores a subscription record for a user key, with an indexed creation time that the constructor
 * sets to UTC now.
 */
using System;

namespace Stimulsoft.Server.Objects
{
    public class StiUserSubscription : Base.StiKeyObject
    {
        #region Properties
        [Base.Databases.StiTableIndex]
        public string UserKey { get; set; }

        [Base.Databases.StiTableIndex]
        public DateTime Created { get; set; }
        #endregion

        #region Constructor
        public StiUserSubscription()
        {
            this.Created = DateTime.UtcNow;
        }
        #endregion
    }
}
