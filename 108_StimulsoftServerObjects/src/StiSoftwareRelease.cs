/*
 * Describes a software release with its version text, links, checksum and images. It orders two
 * releases by comparing their dotted version numbers part by part, and LoadFromFile fills the
 * object from a file's text through LoadFromString.
 */
using System;
using Stimulsoft.Base;
using Newtonsoft.Json;
using Stimulsoft.Base.Databases;
using System.IO;

namespace Stimulsoft.Server.Objects
{
    public class StiSoftwareRelease : StiObject
    {
        #region Properties

        public string ProductName { get; set; }

        public string Version { get; set; }

        public string Description { get; set; }

        public DateTime Created { get; set; }

        public string DetailsUrl { get; set; }

        public string HomeUrl { get; set; }

        public string Crc { get; set; }

        public byte[] Logo { get; set; }

        public byte[] FavIcon { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// Returns a negative, zero or positive value in the manner of CompareTo. Both versions
        /// need at least two dot-separated parts, and every compared part must parse as an integer,
        /// or an exception is thrown. Parts compare as numbers, so 1.10 is greater than 1.9. If
        /// this version has more parts and the shared ones match, it counts as greater: 1.2.3
        /// against 1.2 gives 1. The reverse, 1.2 against 1.2.3, stops after two equal parts and
        /// gives 0.
        /// </summary>
        public int CompareVersionTo(StiSoftwareRelease software)
        {
            string version1 = this.Version;
            string version2 = software.Version;

            if (string.IsNullOrEmpty(version1)) throw new Exception("Software: Version is not specified!");
            if (string.IsNullOrEmpty(version2)) throw new Exception("Software: Version is not specified!");

            string[] version1Array = version1.Split('.');
            string[] version2Array = version2.Split('.');

            if (version1Array.Length < 2) throw new Exception("Software: Version is not correct!");
            if (version2Array.Length < 2) throw new Exception("Software: Version is not correct!");

            for (int i = 0; i < version1Array.Length; i++)
            {
                if (version2Array.Length <= i) return 1;

                string version1Num = version1Array[i];
                string version2Num = version2Array[i];

                int v1;
                if (!int.TryParse(version1Num, out v1)) throw new Exception("Software: Version is not correct!");

                int v2;
                if (!int.TryParse(version2Num, out v2)) throw new Exception("Software: Version is not correct!");

                int result = v1.CompareTo(v2);
                if (result != 0) return result;
            }

            return 0;
        }

        public void LoadFromFile(string file)
        {
            // Reads the whole file as a single string before loading, so the file must fit in
            // memory.
            this.LoadFromString(File.ReadAllText(file));
        }
        #endregion
    }
}
