/*
 * An update dialog that raises StartInstall and is shown with no argument or with an IntPtr.
 */
using System;

namespace Stimulsoft.Base.Server
{
    public interface IStiUpdateWindow
    {
        event EventHandler StartInstall;

        bool? ShowDialog();

        bool? ShowDialog(IntPtr intPtr);
    }
}
