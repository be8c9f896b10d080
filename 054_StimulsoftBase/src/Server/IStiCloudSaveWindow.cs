/*
 * A save dialog exposing a report and its item key; SetShareMode switches it into share mode.
 */
using System;

namespace Stimulsoft.Base.Server
{
    public interface IStiCloudSaveWindow
    {
        string ReportItemKey { get; }

        IStiReport Report { get; }

        bool? ShowDialog(IntPtr intPtr, double? left, double? top);

        void SetShareMode();
    }
}
