/*
 * Keeps the server license in a single row of "System-License-Keys" under one fixed key, so each
 * save overwrites the previous license. The license is stored as the UTF-8 bytes of its encrypted
 * string, together with a checksum of those bytes that GetCheckSum returns.
 */
using System.Data;
using System.Text;
using Stimulsoft.Base;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    internal class StiLicenseKeys : StiTable<StiLicenseKeyContainer>
    {
        static StiLicenseKeys table;
        public static StiLicenseKeys Table
        {
            get
            {
                return table ?? (table = new StiLicenseKeys());
            }
        }

        public override string Name {
            get {
                return "System-License-Keys";
            }
        }

        const string licenseKey = "license";

        /// <summary>
        /// Save updates the existing row when the fixed key is already stored and inserts it
        /// otherwise.
        /// </summary>
        public void SaveLicenseKey(StiLicenseKey license)
        {
            var str = license.EncryptToString();
            var bytes = Encoding.UTF8.GetBytes(str);

            Save(new StiLicenseKeyContainer
            {
                Key = licenseKey,
                CheckSum = StiCheckSumHelper.Calculate(bytes),
                License = bytes
            });
        }

        public string GetCheckSum()
        {
            return Get(licenseKey)?.CheckSum;
        }

        public StiLicenseKeyContainer GetLicenseKeyContainer()
        {
            return Table.Get(licenseKey);
        }

        /// <summary>
        /// These hide the base Delete and Exists by key with parameterless versions that always
        /// target the single license row.
        /// </summary>
        public new void Delete()
        {
            base.Delete(licenseKey);
        }

        public new bool Exists()
        {
            return base.Exists(licenseKey);
        }
    }
}
