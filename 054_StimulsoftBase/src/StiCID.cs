using System;

namespace Stimulsoft.Base
{
    /// <summary>
    /// The identity of the client's machine that the account commands (login, sign-up, activation) send to the server
    /// as their machine name.
    /// </summary>
    public sealed class StiCID
    {
        #region Properties
        public string MachineName { get; set; }

        public string MachineGuid { get; set; }

        public string MachineAddress { get; set; }

        public string MachineUserName { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Whether the string is a packed identity (its JSON form with the machine's name), not a plain machine name.
        /// </summary>
        public static bool IsCID(string value)
        {
            if (string.IsNullOrWhiteSpace(value) || !value.TrimStart().StartsWith("{")) return false;

            try
            {
                return new StiCID(value).MachineName != null;
            }
            catch (Newtonsoft.Json.JsonException)
            {
                return false;
            }
        }

        public string SaveToString()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        /// <summary>
        /// The identity in the program's own encrypted form, which is not written here (no encoder of the program's
        /// hidden strings is made): it refuses, as the program's encryption does.
        /// </summary>
        public string GetEncrypt()
        {
            throw new NotSupportedException("The program's encryption is not available here.");
        }

        /// <summary>
        /// Returns the identity of this machine: its network name.
        /// </summary>
        public static string GetDefault()
        {
            return Environment.MachineName;
        }
        #endregion

        public StiCID()
        {
        }

        public StiCID(string machineGuid, string machineAddress, string machineName)
        {
            this.MachineGuid = machineGuid;
            this.MachineAddress = machineAddress;
            this.MachineName = machineName;
        }

        /// <summary>
        /// Unpacks the identity from its JSON form.
        /// </summary>
        public StiCID(string cid)
        {
            Newtonsoft.Json.JsonConvert.PopulateObject(cid, this);
        }
    }
}
