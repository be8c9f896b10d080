/*
 * Contract with two parameterless calls, CheckThemeState and Localize, for notification menu
 * implementers.
 */
namespace Stimulsoft.Base
{
    public interface IStiNotificationMenuControl
    {
        #region Methods
        void CheckThemeState();

        void Localize();
        #endregion
    }
}
