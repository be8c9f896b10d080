/*
 * A folder control exposing the selected report's key, loading it asynchronously, signalling
 * double-clicks, and refreshing, optionally with IntPtr and dispatcher.
 */
using Stimulsoft.Base.Drawing;
using System;
using System.Threading.Tasks;

namespace Stimulsoft.Base.Server
{
    public interface IStiCloudFolderManagerControl
    {
        event EventHandler SelectedReportMouseDoubleClick;

        string SelectedReportItemKey { get; }

        Task<IStiReport> GetSelectedReport();

        void Refresh();

        void Refresh(IntPtr intPtr, dynamic dispatcher);
    }
}
