/*
 * Serializes StiPage and dashboard pages to bytes and back. Every Save overload ends in the
 * four-argument Save, which registers property names, writes the page under the root name
 * StiCache, or StiCache-dbs for dashboards, and optionally packs the result with CydeRoer.Pack.
 * The Load overloads unpack with CydeRoer.Unpack and deserialize with a root name that must match.
 * Load(byte[]) finds that name by searching the decoded text, and so decides between building a
 * StiDashboard and a plain StiPage.
 */
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.SaveLoad;
using System;
using System.IO;
using System.Text;

namespace Stimulsoft.Server.Objects
{
    public static class StiReportPageHelper
    {
        #region Methods

        public static byte[] Save(StiPage page, bool allowPacking)
        {
            var sr = new StiSerializing(new StiReportObjectStringConverter());
            return Save(sr, page, allowPacking);
        }

        /// <summary>
        /// Packing here follows the shared CydeRoer.AllowPacking setting, while the page-only
        /// overload always packs.
        /// </summary>
        public static byte[] Save(StiSerializing sr, StiPage page)
        {
            return Save(sr, page, CydeRoer.AllowPacking);
        }

        public static byte[] Save(StiPage page)
        {
            var sr = new StiSerializing(new StiReportObjectStringConverter());
            return Save(sr, page, true);
        }

        public static byte[] Save(StiSerializing sr, StiPage page, bool allowPacking)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                // The settings are applied to the passed serializer itself, so a caller that
                // reuses sr keeps SortProperties false and the other flags afterwards.
                StiXmlDocumentSLService.RegPropertyNames(sr);
                sr.SortProperties = false;
                sr.CheckSerializable = true;

                sr.IgnoreSerializableForContainer = true;
                sr.Serialize(page, stream, page.IsDashboard ? "StiCache-dbs" : "StiCache",
                    StiSerializeTypes.SerializeToDocument);

                stream.Flush();
                stream.Close();

                // ToArray still returns the buffer after Close, because a MemoryStream keeps its
                // contents once closed.
                return allowPacking ? CydeRoer.Pack(stream.ToArray()) : stream.ToArray();
            }
        }

        /// <summary>
        /// Null or empty data leaves the page untouched, and the root name defaults to StiCache.
        /// </summary>
        public static void Load(StiPage page, byte[] datas)
        {
            if (datas == null || datas.Length == 0)
                return;

            var sr = new StiSerializing(new StiReportObjectStringConverter());
            Load(sr, page, datas);
        }

        public static StiPage Load(byte[] datas)
        {
            if (datas == null || datas.Length == 0)
                return new StiPage();

            datas = CydeRoer.Unpack(datas);

            string str = Encoding.UTF8.GetString(datas);

            // A plain text search for the dashboard root name decides the page type: content
            // written as StiCache-dbs becomes a StiDashboard, and anything else becomes a StiPage.
            bool isDashboard = str.Contains("StiCache-dbs");

            StiPage page = isDashboard ? new Dashboard.Components.StiDashboard() as StiPage : new StiPage() as StiPage;

            if (datas == null || datas.Length == 0)
                return page;

            var sr = new StiSerializing(new StiReportObjectStringConverter());
            Load(sr, page, str, isDashboard ? "StiCache-dbs" : "StiCache");

            return page;
        }

        /// <summary>
        /// The type argument must equal the root name used by Save, so dashboard content needs
        /// StiCache-dbs here.
        /// </summary>
        public static void Load(StiSerializing sr, StiPage page, byte[] datas, string type = "StiCache")
        {
            if (datas == null || datas.Length == 0)
                return;

            datas = CydeRoer.Unpack(datas);

            using (MemoryStream stream = new MemoryStream(datas))
            {
                StiXmlDocumentSLService.RegPropertyNames(sr);
                sr.IgnoreSerializableForContainer = true;
                sr.Deserialize(page, stream, type);
                stream.Flush();
                stream.Close();
            }
        }

        public static void Load(StiSerializing sr, StiPage page, string str, string type = "StiCache")
        {
            if (string.IsNullOrWhiteSpace(str))
                return;

            using (var stream = GenerateStreamFromString(str))
            {
                StiXmlDocumentSLService.RegPropertyNames(sr);
                sr.IgnoreSerializableForContainer = true;
                sr.Deserialize(page, stream, type);
            }
        }

        /// <summary>
        /// The writer is flushed but not disposed, because disposing it would close the stream it
        /// wraps, and Position is reset to 0 so deserialization reads from the start; the caller
        /// owns the returned stream.
        /// </summary>
        public static Stream GenerateStreamFromString(string s)
        {
            var stream = new MemoryStream();
            var writer = new StreamWriter(stream);

            writer.Write(s);
            writer.Flush();
            stream.Position = 0;

            return stream;
        }
        #endregion
    }
}
