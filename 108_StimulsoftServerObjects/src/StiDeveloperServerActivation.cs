/*
 * Records one server activation: who activated it, a description of the machine, the workspace and
 * device, and the activation period. New instances default to a temporary-server activation for
 * one day, dated now in UTC.
 */
#region Usings
using System;
using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Base.Licenses;
#endregion

namespace Stimulsoft.Server.Objects
{
    #region StiDeveloperServerActivation
    public class StiDeveloperServerActivation : StiKeyObject
    {
        #region Properties
        public string UserKey { get; set; }

        public string UserName { get; set; }

        public string MachineName { get; set; }

        public string MachineAddress { get; set; }

        public string MachineGuid { get; set; }

        public string MachineUserName { get; set; }

        public string MachineUserDomainName { get; set; }

        public string MachineOSVersion { get; set; }

        public DateTime Activated { get; set; }

        public DateTime LastDate { get; set; }

        public int Days { get; set; }

        [DefaultValue(StiActivationType.TemporaryServer)]
        public StiActivationType Type { get; set; } = StiActivationType.TemporaryServer;

        public string DeviceId { get; set; }

        public string WorkspaceKey { get; set; }
        #endregion

        public StiDeveloperServerActivation()
        {
            // Activated and LastDate come from two separate calls to DateTime.UtcNow, so they can
            // differ by a few ticks.
            Activated = DateTime.UtcNow;
            LastDate = DateTime.UtcNow;
            Days = 1;
        }
    }
    #endregion
}
