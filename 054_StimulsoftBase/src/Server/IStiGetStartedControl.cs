/*
 * A get-started control that can localize itself and initialize for either WinForms or WPF mode.
 */
namespace Stimulsoft.Base.Server
{
    public interface IStiGetStartedControl
    {
        void Localize();

        void InitWinFormsMode();

        void InitWpfMode();
    }
}
