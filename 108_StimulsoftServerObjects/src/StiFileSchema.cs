/*
 * Schema holding a list of file entries. The constructor creates an empty list so Files starts
 * non-null, though the setter accepts null.
 */
using Stimulsoft.Base;
using System.Collections.Generic;

namespace Stimulsoft.Server.Objects
{
    public class StiFileSchema : StiObjectSchema
    {
        #region Methods
        public StiFileSchema()
        {
            this.Files = new List<StiFileOptionsSchema>();
        }
        #endregion

        #region Properties
        public List<StiFileOptionsSchema> Files { get; set; }
        #endregion
    }
}
