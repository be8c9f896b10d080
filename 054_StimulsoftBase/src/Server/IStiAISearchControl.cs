/*
 * Three calls: localize the text, report the control height, handle being opened.
 */
namespace Stimulsoft.Base.Server
{
    public interface IStiAISearchControl
    {
        void Localize();
        int GetHeightControl();
        void ProcessOpened();
    }
}
