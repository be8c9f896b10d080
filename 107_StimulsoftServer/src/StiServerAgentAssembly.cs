/*
 * Loads the optional server agent assembly by its full name and, when it is present, uses its
 * StiServerAgentAccess type to stop the agent after the core. Failures are swallowed: a missing
 * assembly gives null, and Stop never throws.
 */
using System;
using System.Reflection;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    public static class StiServerAgentAssembly
    {
        #region Fields

        private const string AssemblyName = "Stimulsoft.Server.Agent, Version=2022.3.5.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a";
        /// <summary>
        /// Cached only once found; while it is null, every GetAssembly call tries loading again.
        /// </summary>
        private static Assembly agentAssembly = null;

        #endregion

        public static Assembly GetAssembly()
        {
            if (agentAssembly != null)
                return agentAssembly;

            try
            {
                agentAssembly = StiAssemblyFinder.GetAssembly(AssemblyName, true);
            }
            catch
            {
            }

            return agentAssembly;
        }

        public static Type GetServerAgentAccess()
		{
			var assembly = GetAssembly();

			if (assembly == null)
			    return null;

			return StiTypeFinder.GetType("Stimulsoft.Server.Agent.StiServerAgentAccess");
		}

		public static void Stop(StiCore core)
		{
            try
            {
                if (core != null)
                    core.Stop();

                var serverAgentAccess = GetServerAgentAccess();

                if (serverAgentAccess != null)
                {
                    var instance = StiActivator.CreateObject(serverAgentAccess) as IStiServerAgentAccess;

                    if (instance != null)
                        instance.Stop();
                }
            }
            catch
            {
            }
        }
    }
}
