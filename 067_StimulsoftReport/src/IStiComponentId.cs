/*
 * Declares a contract for exposing a read-only component identifier.
 */
namespace Stimulsoft.Report
{
    public interface IStiComponentId
    {
        #region Properties
        StiComponentId ComponentId { get; }
        #endregion
    }
}
