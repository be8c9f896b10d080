/*
 * Turns a report bookmark into bytes or a Base64 string and back. Save serializes the bookmark
 * under the root name "temp" and passes the result through CydeRoer.Pack. Load reverses this with
 * CydeRoer.Unpack and deserializes into a fresh StiBookmark. The string methods only add Base64 on
 * top, so the same root name must be used on both sides.
 */
using System;
using System.IO;
using Stimulsoft.Base.Helpers;

namespace Stimulsoft.Server.Reports.Objects
{
    public static class StiBookmarkHelper
    {
        public static string SaveToString(Stimulsoft.Report.Components.StiBookmark bookmark)
        {
            // A null bookmark gives an empty string rather than null, so callers can store the
            // result directly.
            if (bookmark == null) return string.Empty;

            var bytes = Save(bookmark);

            if (bytes == null) return string.Empty;

            return Convert.ToBase64String(bytes);
        }

        public static byte[] Save(Stimulsoft.Report.Components.StiBookmark bookmark)
        {
            byte[] datas;

            // Returns null for a null bookmark; SaveToString relies on this to produce its empty
            // string.
            if (bookmark != null)
            {
                using (var stream = new MemoryStream())
                {
                    // CheckSerializable is set here and again in Load, so both directions use the
                    // same serializer settings.
                    var sr = new Stimulsoft.Base.Serializing.StiSerializing(new Stimulsoft.Report.StiReportObjectStringConverter())
                    {
                        CheckSerializable = true
                    };

                    // The root name "temp" must match the one Deserialize expects in Load.
                    sr.Serialize(bookmark, stream, "temp");
                    datas = CydeRoer.Pack(stream.ToArray());
                }
            }
            else
                return null;

            return datas;
        }

        public static Stimulsoft.Report.Components.StiBookmark LoadFromString(string str)
        {
            // Null or empty input gives null without calling Convert.FromBase64String, which would
            // otherwise run on an empty string.
            if (!string.IsNullOrEmpty(str))
            {
                return Load(Convert.FromBase64String(str));
            }

            return null;
        }

        public static Stimulsoft.Report.Components.StiBookmark Load(byte[] bytes)
        {
            // Null or empty bytes give null, not an empty bookmark.
            if (bytes == null || bytes.Length == 0) return null;

            var bookmark = new Stimulsoft.Report.Components.StiBookmark();
            using (var stream = new MemoryStream(CydeRoer.Unpack(bytes)))
            {
                var sr = new Stimulsoft.Base.Serializing.StiSerializing(new Stimulsoft.Report.StiReportObjectStringConverter())
                {
                    CheckSerializable = true
                };
                // Deserialize fills the instance created above rather than returning a new one.
                sr.Deserialize(bookmark, stream, "temp");
                return bookmark;
            }
        }
    }
}
