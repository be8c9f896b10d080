/*
 * Contract for an object that holds title padding settings.
 */
namespace Stimulsoft.Report.Dashboard
{
    public interface IStiTitlePadding
    {
        #region Properties
        public StiTitlePadding Padding { get; set; }
        #endregion
    }
}
