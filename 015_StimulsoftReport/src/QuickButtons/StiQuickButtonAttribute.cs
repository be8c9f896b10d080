using System;

namespace Stimulsoft.Report.QuickButtons
{
    /// <summary>
    /// Names a quick button that the designers show on a component, by its type name (the button
    /// is in a designer assembly that the engine does not reference); buttons are shown by their order.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public class StiQuickButtonAttribute : Attribute
    {
        #region Properties
        public string QuickButtonTypeName { get; }

        public int Order { get; }
        #endregion

        public StiQuickButtonAttribute(string quickButtonTypeName, int order = 0)
        {
            this.QuickButtonTypeName = quickButtonTypeName;
            this.Order = order;
        }
    }
}
