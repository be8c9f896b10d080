/*
 * Declares three ShowDialog overloads, each returning a nullable bool; two also take an IntPtr,
 * and one also takes a PointD.
 */
using System;

namespace Stimulsoft.Base.Server
{
    public interface IStiGetStartedWindow
    {
        #region Methods
        bool? ShowDialog();
        bool? ShowDialog(IntPtr intPtr, Drawing.PointD centerOwner);
        bool? ShowDialog(IntPtr intPtr);
        #endregion
    }
}
