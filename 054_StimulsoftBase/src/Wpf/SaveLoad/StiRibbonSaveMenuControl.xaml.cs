using Stimulsoft.Base.Server;

namespace Stimulsoft.Base.Wpf.SaveLoad
{
    /// <summary>
    /// Implemented by the Get Started page of the ribbon menu (Stimulsoft.Controls.Wpf).
    /// </summary>
    public interface IStiRibbonGetStartedUserControl
    {
        void Localize();
    }
}
