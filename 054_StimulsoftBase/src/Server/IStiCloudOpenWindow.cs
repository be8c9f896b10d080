using System;

namespace Stimulsoft.Base.Server
{
    public interface IStiCloudOpenWindow
    {
        string ReportItemKey { get; }

        string ReportItemName { get; }

        IStiReport Report { get; }

        bool? ShowDialog(IntPtr intPtr, double? left, double? top);

        /// <summary>
        /// A dynamic argument defers the choice between these two overloads to run time.
        /// </summary>
        bool? ShowDialog(dynamic owner, double? left, double? top);
    }
}
