namespace Stimulsoft.Base.Server
{
    /// <summary>
    /// The share menu of a viewer, made by the accounts assembly (IStiAccountCreator.GetShareMenuControl).
    /// </summary>
    public interface IStiShareMenuControl
    {
    }
}
