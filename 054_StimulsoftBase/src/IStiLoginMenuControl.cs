/*
 * Contract with two parameterless calls, CheckThemeState and Localize, for login menu
 * implementers.
 */
namespace Stimulsoft.Base
{
    public interface IStiLoginMenuControl
    {
        #region Methods
        void CheckThemeState();

        void Localize();
        #endregion
    }
}
