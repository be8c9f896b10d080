using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Server;
using System;
using System.Windows;
using System.Windows.Interop;

namespace Stimulsoft.Accounts.Wpf.GetStarted
{
    /// <summary>
    /// The get-started window that the designers open from their help menu, modal over the designer.
    /// </summary>
    public class StiGetStartedWindow : Window, IStiDialogCenterWindow
    {
        public bool? ShowDialog(IntPtr intPtr)
        {
            new WindowInteropHelper(this) { Owner = intPtr };
            return ShowDialog();
        }

        public bool? ShowDialog(IntPtr intPtr, PointD centerOwner)
        {
            Left = centerOwner.X - (Width / 2);
            Top = centerOwner.Y - (Height / 2);

            return ShowDialog(intPtr);
        }

        public StiGetStartedWindow()
        {
            Width = 800;
            Height = 600;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
        }
    }
}
