using System.Windows.Controls;

namespace Stimulsoft.Controls.SL
{
    /// <summary>
    /// A button of the ribbon and of its main menu pages (in no part; written from its callers, which set its
    /// content in their layouts, handle Click and switch IsEnabled).
    /// </summary>
    public class RibbonButton : Button
    {
    }
}
