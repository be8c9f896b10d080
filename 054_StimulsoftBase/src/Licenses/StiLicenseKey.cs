using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Stimulsoft.Base.Plans;

namespace Stimulsoft.Base.Licenses
{
    /// <summary>
    /// A licence key: its owner, its products and the signature over the rest. No key ships with the
    /// program and none is read from text, so the program always runs as the trial.
    /// </summary>
    public class StiLicenseKey : ICloneable
    {
        #region Properties
        public string UserName { get; set; }

        public string Owner { get; set; }

        public List<StiLicenseProduct> Products { get; set; }

        public StiPlanIdent? PlanId { get; set; }

        public string DeviceId { get; set; }

        public string ProductName { get; set; }

        public string ProductDescription { get; set; }

        public string ProductUrl { get; set; }

        public byte[] ProductLogo { get; set; }

        public byte[] ProductFavIcon { get; set; }

        /// <summary>
        /// Base64 text of the signature over GetCheckBytes.
        /// </summary>
        public string Signature { get; set; }

        /// <summary>
        /// True for the key of a product built on the program (the key names its product); read from the key's own
        /// data, which only a signed key holds.
        /// </summary>
        [JsonIgnore]
        public bool IsProductLicense => !string.IsNullOrEmpty(ProductName);
        #endregion

        #region Methods
        public object Clone()
        {
            var key = (StiLicenseKey)MemberwiseClone();
            key.Products = Products?.Select(p => new StiLicenseProduct { Ident = p.Ident, ExpirationDate = p.ExpirationDate }).ToList();
            return key;
        }

        /// <summary>
        /// The signed data: the key as JSON without its signature.
        /// </summary>
        public byte[] GetCheckBytes()
        {
            var key = (StiLicenseKey)Clone();
            key.Signature = null;
            return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(key));
        }

        /// <summary>
        /// The key as JSON (its signature too, where it is set).
        /// </summary>
        public byte[] SaveToBytes()
        {
            return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(this));
        }

        public byte[] GetSignatureBytes()
        {
            return string.IsNullOrEmpty(Signature) ? new byte[0] : Convert.FromBase64String(Signature);
        }
        #endregion

        #region Methods.Static
        /// <summary>
        /// The key text is not read: no key is accepted, so the answer is always null (no licence).
        /// </summary>
        public static StiLicenseKey Get(string key)
        {
            return null;
        }

        /// <summary>
        /// The key data is not read: no key is accepted, so the answer is always null (no licence).
        /// </summary>
        public static StiLicenseKey Get(byte[] bytes)
        {
            return null;
        }
        #endregion
    }
}
