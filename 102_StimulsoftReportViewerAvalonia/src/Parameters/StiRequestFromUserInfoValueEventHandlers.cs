namespace Stimulsoft.Report.Viewer.Avalonia.Parameters
{
    public delegate void StiRequestFromUserInfoValueEventHandlers(object sender, StiRequestFromUserInfoValueEventArgs e);
}
