/*
 * Exposes two process-wide static events that report visual changes and named property changes on
 * elements. Library code raises them through the internal Invoke methods, so each subscriber hears
 * about every element. A handler stays referenced by the event until it unsubscribes.
 */
using Stimulsoft.Form.Elements.Base;

namespace Stimulsoft.Form
{
    public static class StiPropertyChangingNotifier
    {
        #region Delegates
        public delegate void StiElementVisualChangedHandler(StiElement element);
        public delegate void StiElementPropertyChangedHandler(StiElement element, string propertyName);
        #endregion

        #region Properties
        public static event StiElementVisualChangedHandler VisualChanged;
        public static event StiElementPropertyChangedHandler PropertyChanged;
        #endregion

        #region Methods
        internal static void InvokeVisualChanged(StiElement element)
        {
            // The null-conditional call does nothing when no handler is attached.
            VisualChanged?.Invoke(element);
        }

        internal static void InvokePropertyChanged(StiElement element, string propertyName)
        {
            PropertyChanged?.Invoke(element, propertyName);
        }
        #endregion
    }
}
