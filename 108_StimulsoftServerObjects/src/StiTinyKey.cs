/*
 * Keyed record holding an indexed ShortKey and a document type, which the constructor sets to
 * ReportsItem.
 */
using Stimulsoft.Base;
using Newtonsoft.Json;
using Stimulsoft.Base.Databases;


namespace Stimulsoft.Server.Objects
{
    public class StiTinyKey : StiKeyObject
    {
        #region Properties

        [StiTableField]
        [StiTableIndex]
        public string ShortKey { get; set; }

        public StiTinyKeyDocType DocType { get; set; }

        #endregion

        public StiTinyKey()
        {
            this.DocType = StiTinyKeyDocType.ReportsItem;
        }
    }
}
