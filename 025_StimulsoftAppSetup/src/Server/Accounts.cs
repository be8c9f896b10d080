/*
 * Account and session timing defaults, kept in public static fields that any code in the process
 * can read or overwrite at runtime. Lifetimes run from 10 minutes for anonymous use up to 365 days
 * for the session timeout.
 */
using System;
using System.ComponentModel;

namespace Stimulsoft.App.Setup.Server
{
    public static partial class StiServerConfig
    {
        public static partial class Accounts
        {
            [DefaultValue(false)]
            public static bool ActivationByEmail = false;
            /// <summary>
            /// TimeSpan cannot be an attribute argument, so these fields carry no DefaultValue and
            /// the initializer alone holds the default.
            /// </summary>
            public static TimeSpan ActivationLifeTime = TimeSpan.FromDays(30);
            public static TimeSpan AnonymousLifeTime = TimeSpan.FromMinutes(10);
            public static TimeSpan ResetPasswordLifeTime = TimeSpan.FromDays(2);
            public static TimeSpan InviteLifeTime = TimeSpan.FromDays(2);
            public static TimeSpan SessionTimeOut = TimeSpan.FromDays(365);
            public static TimeSpan SessionSleepTime = TimeSpan.FromMinutes(5);
            public static TimeSpan SessionExpiredLifeTime = TimeSpan.FromDays(1);
        }
    }
}
