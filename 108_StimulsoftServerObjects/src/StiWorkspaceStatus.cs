/*
 * A keyed entity that holds only a workspace status type.
 */
namespace Stimulsoft.Server.Objects
{
    public class StiWorkspaceStatus : Base.StiKeyObject
    {
        #region Properties
        public StiWorkspaceStatusType Type { get; set; }
        #endregion
    }
}
