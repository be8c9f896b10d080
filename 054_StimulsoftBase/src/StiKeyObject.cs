/*
 * Base for keyed objects: each new instance gets a key from StiKeyHelper.GenerateKey, and IsStored
 * is excluded from table fields and JSON.
 */
using Stimulsoft.Base.Databases;
using Newtonsoft.Json;

namespace Stimulsoft.Base
{
    public abstract class StiKeyObject : StiObject
    {
        #region Properties
        [StiTableField]
        public string Key { get; set; }
        #endregion
        
        #region Properties.Calculated
        [StiIgnoreTableField]
        [JsonIgnore]
        protected internal bool? IsStored { get; set; }
        #endregion

        #region Ctor
        public StiKeyObject()
        {
            this.Key = StiKeyHelper.GenerateKey();
        }
        #endregion
    }
}
