using System;

namespace Stimulsoft.Base
{
    /// <summary>
    /// The user interface that a component type is made for; the designers' toolboxes count a type without it as Gdi.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class StiGuiModeAttribute : Attribute
    {
        public StiGuiMode Mode { get; }

        public StiGuiModeAttribute(StiGuiMode mode)
        {
            this.Mode = mode;
        }
    }
}
