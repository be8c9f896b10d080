using System.Windows.Controls;

namespace Stimulsoft.Controls.SL
{
    public class GroupBox : System.Windows.Controls.GroupBox
    {
    }
}
