using Stimulsoft.Form.Components.Base;
using Stimulsoft.Form.Systems;
using System.Runtime.CompilerServices;

namespace Stimulsoft.Form;

/// <summary>
/// Represents single change transaction.
/// </summary>
public sealed class StiFormChangeTransaction : IDisposable
{
    private StiFormManager? manager;
    /// <summary>
    /// A second Dispose does nothing, because the manager reference is cleared after the first
    /// EndChange.
    /// </summary>
    public void Dispose()
    {
        manager?.EndChange();

        manager = null;
    }

    /// <summary>
    /// With no manager the report is dropped; the property name defaults to the calling member's
    /// name.
    /// </summary>
    internal void Report(StiChangeReportingComponent? changedComponent, [CallerMemberName] string? propertyName = null)
    {
        manager?.ReportChange(changedComponent, propertyName);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="StiFormChangeTransaction"/> class.
    /// </summary>
    internal StiFormChangeTransaction(StiFormManager? manager)
    {
        this.manager = manager;
        // StartChange runs on construction, so each transaction must be disposed to balance it
        // with EndChange.
        this.manager?.StartChange();
    }
}
