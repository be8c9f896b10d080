/*
 * Holds the popup width and height, 350 and 450 passed through StiScale.I.
 */
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
namespace Stimulsoft.Base.Drawing.Design
{
    internal class StiPopupConsts
    {
        internal static int PopupWidth => StiScale.I(350);

        internal static int PopupHeight => StiScale.I(450);
    }
}
