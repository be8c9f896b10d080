using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Controls.Helpers
{
    /// <summary>
    /// Shows the data of a dashboard element in a grid.
    /// </summary>
    internal class StiViewDataWindow : Window
    {
        public StiViewDataWindow(IStiElement element)
        {
            Title = StiLocalization.Get("Buttons", "ViewData");
            Width = 800;
            Height = 600;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            var table = StiElementDataCache.GetOrCreate(element, StiDataRequestOption.All);
            Content = new DataGrid { IsReadOnly = true, ItemsSource = table?.ToNetTable()?.DefaultView };
        }
    }
}
