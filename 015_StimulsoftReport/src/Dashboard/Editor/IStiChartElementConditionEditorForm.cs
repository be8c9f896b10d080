/*
 * Lets calling code show a chart condition editor modally and read its DialogResult.
 */
using System.Windows.Forms;

namespace Stimulsoft.Report.Dashboard.Editor
{
    public interface IStiChartElementConditionEditorForm
    {
        DialogResult ShowDialog();
    }
}
