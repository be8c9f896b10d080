using System.Windows.Controls;

namespace Stimulsoft.Controls.SL
{
    public class StiToolBar : ToolBar
    {
    }
}
