/*
 * An open dialog exposing the chosen report with its item key and name; left and top are optional
 * only in the IntPtr overload.
 */
using System;

namespace Stimulsoft.Base.Server
{
    public interface IStiCloudOpenWindow
    {
        string ReportItemKey { get; }

        string ReportItemName { get; }

        IStiReport Report { get; }

        bool? ShowDialog(IntPtr intPtr, double? left = null, double? top = null);

        bool? ShowDialog(dynamic owner, double? left, double? top);
    }
}
