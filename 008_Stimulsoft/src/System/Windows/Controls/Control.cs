/*
 * Control adds no members; it inherits element state and the virtual render and mouse hooks from
 * FrameworkElement and UIElement.
 */
using System.ComponentModel.Design;
using Stimulsoft.System.Drawing;
using Stimulsoft.System.Windows.Input;
using Stimulsoft.System.Windows.Media;

namespace Stimulsoft.System.Windows.Controls
{
    public class Control : FrameworkElement
    {

    }
}
