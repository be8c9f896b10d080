/*
 * Handler signature for mouse movement, taking Silverlight's MouseEventArgs.
 */
using System.Windows.Input;

namespace Stimulsoft.Report.SLDesign
{
    public delegate void StiMouseMoveDelegate(object sender, MouseEventArgs e);
}
