/*
 * The static constructor tries once, on first use of the class, to create a connector from a fixed
 * assembly-qualified type name. It casts the result with "as" and ignores any exception. So
 * Connector stays null when creation throws or the object does not implement
 * IStiAppDatabaseConnector, and callers must check for null.
 */
using Stimulsoft.Base.Services;
using System;

namespace Stimulsoft.Base.Server
{
    public static class StiAppDatabaseConnectorHelper
    {
        #region Properties
        /// <summary>
        /// Getter-only, so it can be assigned only by the static constructor below and never
        /// changes afterwards.
        /// </summary>
        public static IStiAppDatabaseConnector Connector { get; }

        static StiAppDatabaseConnectorHelper()
        {
            try
            {
                Connector = StiActivator.CreateObject(Type.GetType("Stimulsoft.Accounts.Wpf.AppDatabase.StiAppDatabaseConnector, Stimulsoft.Accounts.Wpf, Version=2026.4.3.0, Culture=neutral, PublicKeyToken=73df5cf8c5255bdd")) as IStiAppDatabaseConnector;
            }
            catch { }
        }
        #endregion
    }
}
