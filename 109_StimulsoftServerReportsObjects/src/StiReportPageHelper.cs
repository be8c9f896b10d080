/*
 * Serializes an StiPage into bytes and restores it. Each Save overload ends in the four-argument
 * Save, which writes the page under the root name "StiCache" and passes the result through
 * CydeRoer.Pack. Each Load path calls CydeRoer.Unpack and then deserializes into a page under the
 * same root name. Overloads without a serializer build a new StiSerializing with the report string
 * converter for each call.
 */
using System.IO;
using Stimulsoft.Base.Helpers;

namespace Stimulsoft.Server.Reports.Objects
{
    public static class StiReportPageHelper
    {
        public static byte[] Save(Stimulsoft.Report.Components.StiPage page, bool allowPacking)
        {
            return Save(new Stimulsoft.Base.Serializing.StiSerializing(new Stimulsoft.Report.StiReportObjectStringConverter()), page, false);
        }

        public static byte[] Save(Stimulsoft.Report.Components.StiPage page)
        {
            return Save(new Stimulsoft.Base.Serializing.StiSerializing(new Stimulsoft.Report.StiReportObjectStringConverter()), page);
        }

        public static byte[] Save(Stimulsoft.Base.Serializing.StiSerializing sr, Stimulsoft.Report.Components.StiPage page)
        {
            // Passes CydeRoer.AllowPacking as the flag when no value is given.
            return Save(sr, page, CydeRoer.AllowPacking);
        }

        public static byte[] Save(Stimulsoft.Base.Serializing.StiSerializing sr, Stimulsoft.Report.Components.StiPage page, bool allowPacking)
        {
            using (var stream = new MemoryStream())
            {
                // Property names are registered on the serializer before use, and the settings
                // below are written onto the caller's serializer, so they remain set after the
                // call returns.
                Stimulsoft.Report.SaveLoad.StiXmlDocumentSLService.RegPropertyNames(sr);
                sr.SortProperties = false;
                sr.CheckSerializable = true;
                sr.IgnoreSerializableForContainer = true;

                // The root name "StiCache" must match the one Deserialize uses in Load.
                sr.Serialize(page, stream, "StiCache", Stimulsoft.Base.Serializing.StiSerializeTypes.SerializeToDocument);
                stream.Flush();
                stream.Close();

                // MemoryStream.ToArray still returns the data after Close, so the stream can be
                // closed first.
                return CydeRoer.Pack(stream.ToArray());
            }
        }

        /// <summary>
        /// Returns silently on null or empty data, leaving the given page unchanged.
        /// </summary>
        public static void Load(Stimulsoft.Report.Components.StiPage page, byte[] datas)
        {
            if (datas == null || datas.Length == 0) return;

            Load(new Stimulsoft.Base.Serializing.StiSerializing(new Stimulsoft.Report.StiReportObjectStringConverter()), page, datas);
        }

        public static Stimulsoft.Report.Components.StiPage Load(byte[] datas)
        {
            var page = new Stimulsoft.Report.Components.StiPage();
            // Empty input gives a new blank page instead of null.
            if (datas == null || datas.Length == 0) return page;

            Load(new Stimulsoft.Base.Serializing.StiSerializing(new Stimulsoft.Report.StiReportObjectStringConverter()), page, datas);
            return page;
        }

        public static void Load(Stimulsoft.Base.Serializing.StiSerializing sr, Stimulsoft.Report.Components.StiPage page, byte[] datas)
        {
            if (datas == null || datas.Length == 0) return;
            // Bytes are unpacked before parsing, matching the Pack call in Save.
            datas = CydeRoer.Unpack(datas);

            using (var stream = new MemoryStream(datas))
            {
                Stimulsoft.Report.SaveLoad.StiXmlDocumentSLService.RegPropertyNames(sr);
                sr.IgnoreSerializableForContainer = true;

                // Fills the existing page in place rather than returning a new one.
                sr.Deserialize(page, stream, "StiCache");
                stream.Flush();
                stream.Close();
            }
        }
    }
}
