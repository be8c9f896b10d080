/*
 * Device whose Ident reports MonitorDevice; StiDeviceCreator builds it for that ident.
 */
namespace Stimulsoft.Server.Objects
{
    #region StiMonitorDevice
    public class StiMonitorDevice : StiDevice
    {
        #region Properties
        public override StiDeviceIdent Ident
        {
            get { return StiDeviceIdent.MonitorDevice; }
        }
        #endregion
    }
    #endregion
}
