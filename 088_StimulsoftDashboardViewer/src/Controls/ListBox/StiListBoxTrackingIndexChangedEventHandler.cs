namespace Stimulsoft.Dashboard.Viewer.Controls.ListBox
{
    public delegate void StiListBoxTrackingIndexChangedEventHandler(object sender, StiListBoxTrackingIndexChangedEventArgs e);
}
