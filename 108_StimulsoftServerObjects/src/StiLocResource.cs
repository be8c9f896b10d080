/*
 * Describes a localization entry by culture code, name and localized name, and offers a lazily
 * built English default. Equality and hashing use only those three strings, so two entries with
 * different keys but the same texts compare equal. ToString shows the localized name.
 */
using System;
using System.Collections.Generic;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Newtonsoft.Json;

namespace Stimulsoft.Server.Objects
{
    public class StiLocResource : StiKeyObject
    {
        #region Properties

        private static StiLocResource defaultValue;
        [JsonIgnore]
        public static StiLocResource Default
        {
            get
            {
                // Built on first access and cached in the static field, so later calls return the
                // same instance.
                return defaultValue ?? (defaultValue = new StiLocResource
                {
                    Key = "en",
                    Name = "English",
                    LocalizedName = "English",
                    Culture = "en"
                });
            }
        }

        public string Culture { get; set; }

        public string Name { get; set; }

        public string LocalizedName { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// Key is left out of the comparison, and a null or non-StiLocResource argument gives
        /// false.
        /// </summary>
        public override bool Equals(object obj)
        {
            StiLocResource res = obj as StiLocResource;
            if (res == null) return false;
            return string.Equals(this.Culture, res.Culture) &&
                string.Equals(this.Name, res.Name) &&
                string.Equals(this.LocalizedName, res.LocalizedName);
        }

        public override int GetHashCode()
        {
            int hash = (this.Culture != null ? this.Culture.GetHashCode() : 0);
            // Multiplying by 397 before each XOR keeps field order significant, so swapping Name
            // and LocalizedName usually changes the hash.
            hash = (hash * 397) ^ (this.Name != null ? this.Name.GetHashCode() : 0);
            hash = (hash * 397) ^ (this.LocalizedName != null ? this.LocalizedName.GetHashCode() : 0);
            return hash;
        }

        public override string ToString()
        {
            return this.LocalizedName;
        }

        /// <summary>
        /// Wraps this entry in a new single-element list.
        /// </summary>
        public List<StiLocResource> ToList()
        {
            return new List<StiLocResource> { this };
        }
        #endregion
    }
}
