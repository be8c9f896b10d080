using System;

namespace Stimulsoft.Report.Wpf
{
    /// <summary>
    /// The body text of the super tooltip of a component type, read when the component does not give its own
    /// localized text (IStiSuperToolTipLocalization).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class StiSuperToolTipTextAttribute : Attribute
    {
        public string Text { get; }

        public StiSuperToolTipTextAttribute(string text)
        {
            Text = text;
        }
    }
}
