#region Using directives
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security;
using System.Text;
#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// A package of Office Open XML (ECMA-376): the parts of a document with their content types,
    /// the relationships of the package and the core and application properties; saved as a zip
    /// archive, or encrypted with a password (agile encryption) in a compound file.
    /// </summary>
    internal sealed class StiOpenXmlPackage
    {
        #region Fields
        private readonly List<KeyValuePair<string, byte[]>> parts = new List<KeyValuePair<string, byte[]>>();
        private readonly Dictionary<string, string> overrides = new Dictionary<string, string>();
        private readonly Dictionary<string, string> defaults = new Dictionary<string, string>
        {
            { "rels", "application/vnd.openxmlformats-package.relationships+xml" },
            { "xml", "application/xml" },
            { "png", "image/png" },
            { "jpeg", "image/jpeg" },
            { "jpg", "image/jpeg" }
        };
        #endregion

        #region Methods
        /// <summary>
        /// Adds the part of the path (without the leading slash) with its XML and content type (the
        /// default of its extension when null).
        /// </summary>
        public void Add(string path, string xml, string contentType)
        {
            Add(path, Encoding.UTF8.GetBytes(xml), contentType);
        }

        public void Add(string path, byte[] data, string contentType)
        {
            parts.Add(new KeyValuePair<string, byte[]>(path, data));
            if (contentType != null) overrides["/" + path] = contentType;
        }

        /// <summary>
        /// Adds the relationships part of the part (the package's for an empty part): each
        /// relationship its id, type (the last part of the Office relationship type, or a whole
        /// type) and target.
        /// </summary>
        public void AddRelationships(string part, IEnumerable<Tuple<string, string, string>> relationships)
        {
            var folder = part.Contains("/") ? part.Substring(0, part.LastIndexOf('/') + 1) : string.Empty;
            var name = part.Substring(folder.Length);
            var sb = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>\n");
            sb.Append("<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">");
            foreach (var relationship in relationships)
            {
                var type = relationship.Item2.Contains("/") ? relationship.Item2 : "http://schemas.openxmlformats.org/officeDocument/2006/relationships/" + relationship.Item2;
                var external = relationship.Item3.Contains("://") || relationship.Item3.StartsWith("mailto:", StringComparison.OrdinalIgnoreCase) ? " TargetMode=\"External\"" : string.Empty;
                sb.Append($"<Relationship Id=\"{relationship.Item1}\" Type=\"{type}\" Target=\"{Escape(relationship.Item3)}\"{external}/>");
            }
            sb.Append("</Relationships>");
            Add($"{folder}_rels/{name}.rels", sb.ToString(), null);
        }

        /// <summary>
        /// Adds the package's relationships to the main part of its type and the core and
        /// application properties of the report.
        /// </summary>
        public void AddProperties(StiReport report, string mainPart, string mainType, string company, string lastModifiedBy)
        {
            var date = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ");
            var title = string.IsNullOrEmpty(report.ReportAlias) ? report.ReportName : report.ReportAlias;
            Add("docProps/core.xml", "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>\n" +
                "<cp:coreProperties xmlns:cp=\"http://schemas.openxmlformats.org/package/2006/metadata/core-properties\" xmlns:dc=\"http://purl.org/dc/elements/1.1/\" " +
                "xmlns:dcterms=\"http://purl.org/dc/terms/\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">" +
                $"<dc:title>{Escape(title)}</dc:title><dc:subject>{Escape(report.ReportDescription)}</dc:subject><dc:creator>{Escape(report.ReportAuthor)}</dc:creator>" +
                $"<cp:lastModifiedBy>{Escape(lastModifiedBy ?? report.ReportAuthor)}</cp:lastModifiedBy>" +
                $"<dcterms:created xsi:type=\"dcterms:W3CDTF\">{date}</dcterms:created><dcterms:modified xsi:type=\"dcterms:W3CDTF\">{date}</dcterms:modified>" +
                "</cp:coreProperties>", "application/vnd.openxmlformats-package.core-properties+xml");
            Add("docProps/app.xml", "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>\n" +
                "<Properties xmlns=\"http://schemas.openxmlformats.org/officeDocument/2006/extended-properties\">" +
                $"<Application>Stimulsoft Reports</Application><Company>{Escape(company)}</Company></Properties>",
                "application/vnd.openxmlformats-officedocument.extended-properties+xml");
            AddRelationships(string.Empty, new[]
            {
                Tuple.Create("rId1", mainType, mainPart),
                Tuple.Create("rId2", "http://schemas.openxmlformats.org/package/2006/relationships/metadata/core-properties", "docProps/core.xml"),
                Tuple.Create("rId3", "extended-properties", "docProps/app.xml")
            });
        }

        /// <summary>
        /// Writes the package to the stream: a zip archive, or encrypted with the password when
        /// one is given.
        /// </summary>
        public void Save(Stream stream, string password)
        {
            if (!string.IsNullOrEmpty(password))
            {
                var zip = new MemoryStream();
                Save(zip, null);
                StiOfficeEncryption.Encrypt(zip.ToArray(), password, stream);
                return;
            }

            using (var archive = new ZipArchive(stream, ZipArchiveMode.Create, true))
            {
                var types = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>\n");
                types.Append("<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\">");
                foreach (var item in defaults)
                    types.Append($"<Default Extension=\"{item.Key}\" ContentType=\"{item.Value}\"/>");
                foreach (var item in overrides)
                    types.Append($"<Override PartName=\"{item.Key}\" ContentType=\"{item.Value}\"/>");
                types.Append("</Types>");
                Write(archive, "[Content_Types].xml", Encoding.UTF8.GetBytes(types.ToString()));

                foreach (var part in parts)
                    Write(archive, part.Key, part.Value);
            }
        }

        private static void Write(ZipArchive archive, string name, byte[] data)
        {
            using (var entry = archive.CreateEntry(name, CompressionLevel.Optimal).Open())
                entry.Write(data, 0, data.Length);
        }

        /// <summary>
        /// Returns the font data obfuscated with the key as an embedded font of Office Open XML:
        /// its first 32 bytes XOR the bytes of the key (ECMA-376, part 1, 17.8.1).
        /// </summary>
        public static byte[] Obfuscate(byte[] font, Guid key)
        {
            var hex = key.ToString("N");
            var keyBytes = new byte[16];
            for (var index = 0; index < 16; index++)
                keyBytes[index] = Convert.ToByte(hex.Substring(30 - index * 2, 2), 16);

            var result = (byte[])font.Clone();
            for (var index = 0; index < 32 && index < result.Length; index++)
                result[index] ^= keyBytes[index % 16];
            return result;
        }

        /// <summary>
        /// Returns the text escaped for XML; empty for null.
        /// </summary>
        public static string Escape(string text)
        {
            if (string.IsNullOrEmpty(text)) return string.Empty;

            var escaped = SecurityElement.Escape(text);
            // Characters that XML 1.0 cannot hold are left out.
            return new string(escaped.Where(ch => ch == '\t' || ch == '\n' || ch == '\r' || ch >= ' ').ToArray());
        }
        #endregion
    }
}
