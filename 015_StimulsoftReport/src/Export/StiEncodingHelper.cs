using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// The encodings that the export setup forms offer, by their names (Encoding.EncodingName).
    /// </summary>
    public static class StiEncodingHelper
    {
        #region Fields
        private static List<Encoding> encodings;
        #endregion

        #region Methods
        private static List<Encoding> GetEncodingList()
        {
            if (encodings == null)
            {
                var list = new List<Encoding>();
                foreach (var info in Encoding.GetEncodings())
                {
                    try
                    {
                        var encoding = info.GetEncoding();
                        if (list.All(e => e.EncodingName != encoding.EncodingName))
                            list.Add(encoding);
                    }
                    catch (NotSupportedException)
                    {
                    }
                }
                encodings = list.OrderBy(e => e.EncodingName, StringComparer.CurrentCulture).ToList();
            }
            return encodings;
        }

        /// <summary>
        /// Returns the names of the encodings, in the order of the lists of the setup forms.
        /// </summary>
        public static string[] GetEncodingNames()
        {
            return GetEncodingList().Select(e => e.EncodingName).ToArray();
        }

        /// <summary>
        /// Returns the encoding of the name; the default encoding of the system for a name that
        /// is not known.
        /// </summary>
        public static Encoding GetEncodingFromName(string name)
        {
            return GetEncodingList().FirstOrDefault(e => e.EncodingName == name) ?? Encoding.Default;
        }

        /// <summary>
        /// Returns the encodings, in the order of their names.
        /// </summary>
        public static Encoding[] GetEncodings()
        {
            return GetEncodingList().ToArray();
        }

        /// <summary>
        /// Returns the names of the encodings given.
        /// </summary>
        public static string[] GetEncodingNames(Encoding[] encodings)
        {
            return encodings.Select(e => e.EncodingName).ToArray();
        }

        /// <summary>
        /// Returns the encoding of the name among the encodings given; the default encoding of the system for a name that is not there.
        /// </summary>
        public static Encoding GetEncodingFromName(string name, Encoding[] encodings)
        {
            return encodings.FirstOrDefault(e => e.EncodingName == name) ?? Encoding.Default;
        }
        #endregion
    }
}
