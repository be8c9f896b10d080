/*
 * Device whose Ident reports WebDevice; StiDeviceCreator builds this class when it is given that
 * ident.
 */
namespace Stimulsoft.Server.Objects
{
    #region DorlaRelDevice
    public class DorlaRelDevice : StiDevice
    {
        #region Properties
        public override StiDeviceIdent Ident
        {
            get { return StiDeviceIdent.WebDevice; }
        }
        #endregion
    }
    #endregion
}
