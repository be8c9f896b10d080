using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace Navigator.Web
{
    public partial class MobileViewer : System.Web.UI.Page
    {
    }
}
