/*
 * A keyed record that links a group key and a block key to a start and end page index and a Sizes
 * string. The four indexes are marked StiTableIndex.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Databases;
namespace Stimulsoft.Server.Objects
{
    public class StiReportPageBlock : StiKeyObject
    {
        #region Properties
        [StiTableIndex]
        public string GroupKey { get; set; }

        [StiTableIndex]
        public string BlockKey { get; set; }
        
        [StiTableIndex]
        public int StartPageIndex { get; set; }

        [StiTableIndex]
        public int EndPageIndex { get; set; }

        public string Sizes { get; set; }
        #endregion
    }
}
