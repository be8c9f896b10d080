/*
 * Declares an account user with name fields, user and session keys and an optional session date,
 * disposable through IDisposable.
 */
using System;

namespace Stimulsoft.Report.ServerAccount
{
    public interface IStiAccountUser : IDisposable
    {
        string FirstName { get; set; }
        string LastName { get; set; }
        string UserName { get; set; }
        string UserKey { get; set; }
        string SessionKey { get; set; }
        DateTime? SessionDate { get; set; }
    }
}
