/*
 * Defines a modal Windows Forms dialog contract that can remove a given dashboard element.
 */
using System.Windows.Forms;
namespace Stimulsoft.Report.Dashboard.Editor
{
    public interface IStiUnplacedElementsForm
    {
        DialogResult ShowDialog();
        void RemoveElement(IStiElement element);
    }
}
