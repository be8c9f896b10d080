/*
 * Exposes one shared connector instance, created by reflection from a type resolved by its full
 * assembly-qualified name.
 */
using System;

namespace Stimulsoft.Base.DraleBex
{
    public static class StiDraleBexConnectorHelper
    {
        /// <summary>
        /// Runs once, on first access to the class; any exception during lookup or creation is
        /// swallowed and leaves Connector null, so callers must check it.
        /// </summary>
        static StiDraleBexConnectorHelper()
        {
            try
            {
                Connector = StiActivator.CreateObject(Type.GetType("Stimulsoft.Accounts.Wpf.DraleBex.StiDraleBexConnector, Stimulsoft.Accounts.Wpf, Version=2026.4.3.0, Culture=neutral, PublicKeyToken=73df5cf8c5255bdd")) as IStiDraleBexConnector;
            }
            catch { }
        }

        /// <summary>
        /// Assigned only by the static constructor.
        /// </summary>
        public static IStiDraleBexConnector Connector { get; }
    }
}
