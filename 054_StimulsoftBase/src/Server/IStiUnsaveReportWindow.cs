/*
 * A dialog that exposes SelectedReportPath and is shown with no argument or with an IntPtr owner.
 */
using System;

namespace Stimulsoft.Base.Server
{
    public interface IStiUnsaveReportWindow
    {
        string SelectedReportPath { get; }

        bool? ShowDialog();

        bool? ShowDialog(IntPtr owner);
    }
}
