/*
 * Sealed designer launcher window whose parameterless constructor passes false for the
 * start-screen flag.
 */
using ObtaFen.Native;

namespace ObtaFen
{
    public sealed class StiDesigner : StiDesignerLauncherWindow
    {
        public StiDesigner() : this(false)
        {
        }

        public StiDesigner(bool isStartScreen) : base(isStartScreen)
        {
        }
    }
}
