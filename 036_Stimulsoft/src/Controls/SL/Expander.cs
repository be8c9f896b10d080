using System.Windows.Controls;

namespace Stimulsoft.Controls.SL
{
    public class Expander : System.Windows.Controls.Expander
    {
    }
}
