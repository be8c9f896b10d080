/*
 * Device whose Ident reports WinDevice; StiDeviceCreator builds it for that ident.
 */
namespace Stimulsoft.Server.Objects
{
    #region StiWinDevice
    public class StiWinDevice : StiDevice
    {
        #region Properties
        public override StiDeviceIdent Ident
        {
            get { return StiDeviceIdent.WinDevice; }
        }
        #endregion
    }
    #endregion
}
