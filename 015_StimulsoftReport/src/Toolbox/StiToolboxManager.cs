namespace Stimulsoft.Report.Toolbox;

#region StiToolboxMode
/// <summary>
/// Not marked Flags, so modes are not meant to be combined.
/// </summary>
public enum StiToolboxMode
{
    Reports,
    /// <summary>
    /// The name the ribbon's toolbox uses for the mode of reports.
    /// </summary>
    Report = Reports,
    Dashboards,
    Dialogs,
    ComponentUIs
}
#endregion

#region StiInfographicsItemType
public enum StiInfographicsItemType
{
    Chart,
    Gauge,
    Map,
    Signature
}
#endregion
