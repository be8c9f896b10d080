/*
 * Plain pair of a key and its raw byte content, both set at construction and still publicly
 * settable afterwards.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Newtonsoft.Json;
using Stimulsoft.Base.Databases;

namespace Stimulsoft.Server.Objects
{
    public class StiItemResource
    {
        #region Properties

        public string Key { get; set; }

        public byte[] Content { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Stores the array reference as given, without copying it.
        /// </summary>
        public StiItemResource(string key, byte[] content)
        {
            this.Key = key;
            this.Content = content;
        }

        #endregion
    }
}
