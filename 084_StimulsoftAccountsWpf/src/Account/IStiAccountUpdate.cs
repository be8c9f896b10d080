/*
 * Contract for an account window: owner handle, closed flag, error reporting.
 */
using System;

namespace Stimulsoft.Accounts.Wpf.Account
{
    public interface IStiAccountUpdate
    {
        IntPtr IntPtrOwner { get; set; }
        bool IsClosed { get; set; }
        void SetError(string message);
    }
}
