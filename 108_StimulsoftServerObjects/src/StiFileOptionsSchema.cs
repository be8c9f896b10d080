/*
 * Schema entry for one file with a name and remote and local paths. The name constructor sets only
 * Name and leaves both paths null.
 */
using Stimulsoft.Base;

namespace Stimulsoft.Server.Objects
{
    public class StiFileOptionsSchema : StiObjectSchema
    {
        #region Methods
        public StiFileOptionsSchema()
        {
        }
        
        public StiFileOptionsSchema(string name)
        {
            this.Name = name;
        }
        #endregion

        #region Properties
        public string RemoteFilePath { get; set; }

        public string LocalFilePath { get; set; }
        #endregion
    }
}
