using Stimulsoft.Form.Components.Base;

namespace Stimulsoft.Form.Components;

/// <summary>
/// This component serves as a bridge for StiSignatureCheckBoxControl to access its own private
/// change transaction, allowing the control to report overall form changes in a unified manner.
/// Such an approach was chosen to maintain access modifier restrictions on control properties.
/// </summary>
internal class StiTransactionAccessComponent : StiChangeReportingComponent
{
    /// <summary>
    /// Each call creates a new transaction bound to the current Manager. Dispose it, as the setters
    /// do with using.
    /// </summary>
    internal StiFormChangeTransaction GetTransaction() => GetChangeTransaction();
}
