using System.IO;
using Stimulsoft.Base;

namespace Stimulsoft.Server.Objects
{
	public static class StiCheckSumHelper
	{
        /// <summary>
        /// Returns a checksum for file. 
        /// </summary>
        public static string Calculate(string fileName)
        {
            // Opens the file with default sharing, so other writers may block it. A missing file
            // throws.
            using (var fileStream = new FileStream(fileName, System.IO.FileMode.Open))
            {
                return Calculate(fileStream);
            }
        }

		/// <summary>
		/// Returns a checksum for file. 
		/// </summary>
		public static string Calculate(byte[] bytes)
		{
		    // A null array returns a null checksum instead of throwing.
		    if (bytes == null)
		        return null;
                    
            return System.Convert.ToBase64String(StiMD5Helper.ComputeHash(bytes));
		}

        /// <summary>
        /// Returns a checksum for file. 
        /// </summary>
        public static string Calculate(Stream stream)
		{		    
            // The checksum is an MD5 hash encoded as Base64 text.
            return System.Convert.ToBase64String(StiMD5Helper.ComputeHash(stream));
		}
	}
}
