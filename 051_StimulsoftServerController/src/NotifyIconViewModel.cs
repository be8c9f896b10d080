namespace Stimulsoft.Server.Controller
{
    /// <summary>
    /// The notification area icon's model: the manager window it opened, if it is open.
    /// </summary>
    public class NotifyIconViewModel
    {
        #region Properties
        public static StiManagerWindow ManagerWindow { get; set; }
        #endregion
    }
}
