/*
 * Keyed record pairing a user key with an integer Source value.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Newtonsoft.Json;
using Stimulsoft.Base.Databases;

namespace Stimulsoft.Server.Objects
{
    internal class StiMonitorReceiver : StiKeyObject
    {
        #region Properties

        public int Source { get; set; }

        public string UserKey { get; set; }
        #endregion
    }
}
