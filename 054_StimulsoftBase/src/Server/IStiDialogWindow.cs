/*
 * A dialog shown with no argument or with an IntPtr, returning a nullable bool.
 */
using System;

namespace Stimulsoft.Base.Server
{
    public interface IStiDialogWindow
    {
        bool? ShowDialog();

        bool? ShowDialog(IntPtr intPtr);
    }
}
