namespace Stimulsoft.Base.Server
{
    public interface IStiLoginMenuControl
    {
        /// <summary>
        /// IsFirstStart is read-only, so only the implementation decides when the first start is
        /// over.
        /// </summary>
        bool IsFirstStart { get; }

        /// <summary>
        /// Call after a theme change so the control's visuals follow it.
        /// </summary>
        void CheckThemeState();

        /// <summary>
        /// Opens the authorization window and returns True if the user chose the option to log in.
        /// </summary>
        /// <param name="checkClose">Indicates that the authorization window will not close until an answer is received from the server that the user has been successfully authenticated.</param>
        /// <returns>True if the user has completed authorization, otherwise False.</returns>
        bool ShowAuthorizationWindow(bool checkClose = false);

        void Localize();
    }
}
