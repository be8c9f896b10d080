/*
 * A sealed Button subclass whose empty constructor adds no behavior.
 */
using System.Windows.Controls;

namespace Stimulsoft.App.Setup.Controls
{
    public sealed class StiLinkButton : Button
    {
        public StiLinkButton()
        {
        }
    }
}
