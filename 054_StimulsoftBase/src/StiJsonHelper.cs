using Newtonsoft.Json;

namespace Stimulsoft.Base
{
    public static class StiJsonHelper
    {
        #region Properties
        /// <summary>
        /// The settings that objects are saved to JSON with: properties that hold null are left out.
        /// </summary>
        public static JsonSerializerSettings DefaultSerializerSettings { get; } = new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore
        };
        #endregion
    }
}
