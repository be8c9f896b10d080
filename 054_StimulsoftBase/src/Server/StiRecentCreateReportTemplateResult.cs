/*
 * Result of creating a report template: an error text plus item and folder keys, all null until
 * set.
 */
namespace Stimulsoft.Base.Server
{
    public sealed class StiRecentCreateReportTemplateResult
    {
        #region Properties
        public string Error { get; set; }
        
        public string ItemKey { get; set; }
        
        public string FolderKey { get; set; }
        #endregion
    }
}
