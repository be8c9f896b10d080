using System;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.WpfDesign.Designer;

/// <summary>
/// Represents the class for events of inplace editors.
/// </summary>
public static class StiWpfInplaceEvents
{
    #region Events
    /// <summary>
    /// Occurs when the component changes.
    /// </summary>
    public static event EventHandler Changed;

    /// <summary>
    /// Raises the Changed event.
    /// </summary>
    public static void InvokeChanged(StiComponent component)
    {
        // The changed component is passed as the sender.
        Changed?.Invoke(component, EventArgs.Empty);
    }
    #endregion
}
