namespace Stimulsoft.Report.Wpf;

/// <summary>
/// Blank starts at 1, so the default value 0 names no member; an unset field holds no wizard type.
/// </summary>
public enum StiDesignerWizardServiceType
{
    /// <summary>
    /// Blank
    /// </summary>
    Blank = 1,
    /// <summary>
    /// Standard
    /// </summary>
    Standard,
    /// <summary>
    /// MasterDetail
    /// </summary>
    MasterDetail,
    /// <summary>
    /// Label
    /// </summary>
    Label,
    /// <summary>
    /// BlankDashboard
    /// </summary>
    BlankDashboard
}
