/*
 * A keyed record tying a page index to an item version key and a workspace key. All three
 * properties are marked StiTableIndex, and PageIndex defaults to 0.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Databases;
using System.ComponentModel;
namespace Stimulsoft.Server.Objects
{
    public class StiReportPageIteration : StiKeyObject
    {
        #region Properties
        [StiTableIndex]
        public string ItemVersionKey { get; set; }
        
        [StiTableIndex]
        [DefaultValue(0)]
        public long PageIndex { get; set; }

        [StiTableIndex]
        public string WorkspaceKey { get; set; }
        #endregion
    }
}
