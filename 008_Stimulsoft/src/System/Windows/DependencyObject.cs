/*
 * Links Visual and the rest of the element chain to DispatcherObject; its public parameterless
 * constructor does no work.
 */
using Stimulsoft.System.Windows.Media;
using Stimulsoft.System.Windows;
using Stimulsoft.System.Windows.Threading;

namespace Stimulsoft.System.Windows
{
    public class DependencyObject : DispatcherObject
    {
        public DependencyObject()
        {
        }
    }
}
