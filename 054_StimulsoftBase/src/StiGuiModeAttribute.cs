using System;

namespace Stimulsoft.Base
{
    /// <summary>
    /// Names the kind of designer (WinForms, WPF…) that a component is made for; the toolboxes leave out the
    /// components made for another kind.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class StiGuiModeAttribute : Attribute
    {
        public StiGuiMode Mode { get; }

        public StiGuiModeAttribute(StiGuiMode mode)
        {
            this.Mode = mode;
        }
    }
}
