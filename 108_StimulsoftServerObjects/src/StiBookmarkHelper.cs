/*
 * Turns a report StiBookmark into bytes or a Base64 string and back. Save serializes the bookmark
 * with StiSerializing under the root name "temp" and passes the result through CydeRoer.Pack. Load
 * reverses this with CydeRoer.Unpack and deserializes into a fresh StiBookmark, so both sides must
 * keep the same root name and the same packing step. The string methods only add Base64 encoding
 * around Save and Load.
 */
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using System;
using System.IO;

namespace Stimulsoft.Server.Objects
{
    public static class StiBookmarkHelper
    {
        #region Methods

        /// <summary>
        /// A null bookmark, or a null result from Save, gives an empty string rather than null, and
        /// LoadFromString maps an empty string back to null.
        /// </summary>
        public static string SaveToString(StiBookmark bookmark)
        {
            if (bookmark == null)
                return string.Empty;

            byte[] content = Save(bookmark);
            
            if (content == null)
                return string.Empty;

            return Convert.ToBase64String(content);
        }

        public static byte[] Save(StiBookmark bookmark)
        {
            if (bookmark == null)
                return null;

            using (MemoryStream stream = new MemoryStream())
            {
                var sr = new StiSerializing(new StiReportObjectStringConverter());
                sr.CheckSerializable = true;
                sr.Serialize(bookmark, stream, "temp");
                return CydeRoer.Pack(stream.ToArray());
            }
        }
       
        public static StiBookmark LoadFromString(string str)
        {
            if (!string.IsNullOrEmpty(str))
            {
                byte[] bytes = Convert.FromBase64String(str);
                return Load(bytes);
            }

            return null;
        }

        public static StiBookmark Load(byte[] bytes)
        {
            if (bytes == null || bytes.Length == 0)
                return null;

            var bookmark = new StiBookmark();

            using (MemoryStream stream = new MemoryStream(CydeRoer.Unpack(bytes)))
            {
                var sr = new StiSerializing(new StiReportObjectStringConverter());
                sr.CheckSerializable = true;
                sr.Deserialize(bookmark, stream, "temp");

                return bookmark;
            }
        }
        #endregion
    }
}
