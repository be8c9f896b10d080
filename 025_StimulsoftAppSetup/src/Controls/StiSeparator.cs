/*
 * A sealed bare Control with no members; any look it has comes from a template applied to it.
 */
using System.Windows.Controls;

namespace Stimulsoft.App.Setup.Controls
{
    public sealed class StiSeparator : Control
    {
        public StiSeparator()
        {
        }
    }
}
