/*
 * A dialog that can also be shown with an IntPtr and a PointD centerOwner.
 */
using Stimulsoft.Base.Drawing;
using System;

namespace Stimulsoft.Base.Server
{
    public interface IStiDialogCenterWindow : IStiDialogWindow
    {
        bool? ShowDialog(IntPtr intPtr, PointD centerOwner);
    }
}
