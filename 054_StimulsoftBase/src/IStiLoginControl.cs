/*
 * Contract for a control with a write-only style flag and a localization call.
 */
namespace Stimulsoft.Base
{
    public interface IStiLoginControl
    {
        bool IsUseStyle2016 { set; }

        void Localize();
    }
}
