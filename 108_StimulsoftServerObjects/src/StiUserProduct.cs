/*
 * Links a user key to a product key; both are indexed, so lookups work in either direction.
 */
namespace Stimulsoft.Server.Objects
{
    public class StiUserProduct : Base.StiKeyObject
    {
        #region Properties
        [Base.Databases.StiTableIndex]
        public string UserKey { get; set; }
        [Base.Databases.StiTableIndex]
        public string ProductKey { get; set; }
        #endregion
    }
}
