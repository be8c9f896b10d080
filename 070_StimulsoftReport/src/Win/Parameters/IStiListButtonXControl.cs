using System.Windows.Forms;

namespace Stimulsoft.Report.Win.Parameters
{
    /// <summary>
    /// The list input of the parameters panel as its items see it: an item removes itself from it.
    /// </summary>
    public interface IStiListButtonXControl
    {
        void RemoveItem(Control control);
    }
}
