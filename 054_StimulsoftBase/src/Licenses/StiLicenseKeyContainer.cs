using Stimulsoft.Base.Databases;

namespace Stimulsoft.Base.Licenses
{
    /// <summary>
    /// A stored licence: the bytes of the encrypted licence key as they were saved, and their check sum.
    /// </summary>
    public class StiLicenseKeyContainer : StiKeyObject
    {
        public string CheckSum { get; set; }

        public byte[] License { get; set; }
    }
}
