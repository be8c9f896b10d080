/*
 * Declares the same three ShowDialog overloads as IStiGetStartedWindow, each returning a nullable
 * bool.
 */
using System;

namespace Stimulsoft.Base.Server
{
    public interface IStiTrialDaysLeftWindow
    {
        #region Methods
        bool? ShowDialog();
        bool? ShowDialog(IntPtr intPtr, Drawing.PointD centerOwner);
        bool? ShowDialog(IntPtr intPtr);
        #endregion
    }
}
