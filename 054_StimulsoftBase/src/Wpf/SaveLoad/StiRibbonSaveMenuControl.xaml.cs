using Stimulsoft.Base.Server;

namespace Stimulsoft.Base.Wpf.SaveLoad
{
    /// <summary>
    /// Internal, so only this assembly can implement or call it.
    /// </summary>
    internal interface IStiRibbonGetStartedUserControl
    {
        void Localize();
    }
}
