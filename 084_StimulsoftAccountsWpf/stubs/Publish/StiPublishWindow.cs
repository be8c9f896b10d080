// Stand-in: the publish window (src/Publish/StiPublishWindow*, left out: it needs the publish code builders of
// Stimulsoft.Report.Publish, which no part holds). Publishing is not reached: the window says so, and its dialog calls of a
// handle answer false.
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Server;
using Stimulsoft.Report;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Accounts.Wpf.Publish
{
    public class StiPublishWindow : Window, IStiPublishWindow
    {
        public StiPublishWindow(StiReport report)
        {
            Title = "Publish";
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            Content = new TextBlock { Text = "Publishing is not available.", Margin = new Thickness(20) };
        }

        public bool IsNeedToCheck { get; set; }

        public bool? ShowDialog(IntPtr intPtr)
        {
            return false;
        }

        public bool? ShowDialog(IntPtr intPtr, PointD centerOwner)
        {
            return false;
        }
    }
}
