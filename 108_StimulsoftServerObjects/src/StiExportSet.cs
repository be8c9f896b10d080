/*
 * Defines the common base of the export sets, a JSON converter that rebuilds the right concrete
 * set from its Ident, and helpers that check whether a set fits a file type and translate
 * encodings and image formats to and from stored names. Concrete sets report their kind through
 * Ident and expose their settings through GetSettings. The converter reads Ident first, creates an
 * empty set through StiExportSetCreator and then lets the serializer fill in its properties. The
 * conversion helpers fall back to a default value for an unknown input instead of failing.
 */
using Stimulsoft.Base;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using Stimulsoft.Report.Export;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StiExportSetJsonConverter))]
    public abstract class StiExportSet : StiObject
    {
        /// <summary>
        /// Identifies the concrete kind of set: ReadJson reads it back from the "Ident" JSON
        /// property to choose which class to create, and Equals uses it as a quick first check.
        /// </summary>
        public abstract StiExportSetIdent Ident
        {
            get;
        }

        public abstract StiExportSettings GetSettings();

        /// <summary>
        /// Two nulls are equal and a single null is unequal. Sets of different kinds differ at
        /// once, and sets of the same kind are equal only when their SaveToString outputs match
        /// exactly, so equality follows serialized content rather than object identity.
        /// </summary>
        public static bool Equals(StiExportSet set1, StiExportSet set2)
        {
            if (set1 == null && set2 == null)
                return true;

            else if (set1 != null && set2 == null)
                return false;

            else if (set1 == null && set2 != null)
                return false;

            if (set1.Ident != set2.Ident)
                return false;

            var str1 = set1.SaveToString();
            var str2 = set2.SaveToString();

            return str1 == str2;
        }
    }

    internal class StiExportSetJsonConverter : CustomCreationConverter<StiExportSet>
    {
        /// <summary>
        /// The whole JSON object is buffered into a token first, so "Ident" can be read before the
        /// other properties wherever it appears in the text.
        /// </summary>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
                return null;

            var token = JToken.ReadFrom(reader);
            // The key comparison is exact and case-sensitive, so a property spelled "ident" is not
            // matched.
            var ident = token.Cast<KeyValuePair<string, JToken>>().FirstOrDefault(a => a.Key == "Ident").Value.ToString();
            var exportSet = StiExportSetCreator.New(ident);

            // When StiExportSetCreator returns no set, the value deserializes to null instead of
            // raising an error.
            if (exportSet == null)
                return null;

            // Populate writes the remaining JSON properties onto the new instance. Because each
            // property forwards to the wrapped settings object, the values end up in those
            // settings.
            serializer.Populate(token.CreateReader(), exportSet);

            return exportSet;
        }

        public override StiExportSet Create(Type objectType)
        {
            return Activator.CreateInstance(objectType, true) as StiExportSet;
        }
    }

    internal static class StiExportSetHelper
    {
        /// <summary>
        /// The message names the set's Ident, or the word null when no set is given, together with
        /// the requested file type.
        /// </summary>
        internal static StiNotice DoesNotAllowNotice(StiFileType exportType, StiExportSet set)
        {
            var setName = set != null ? set.Ident.ToString() : "null";

            return StiNotice.Create($"'{setName}' ExportSet does not compatible with '{exportType} FileType");
        }

        /// <summary>
        /// A null set is accepted before the switch runs, so no exception is thrown for any file
        /// type when no set is given. Csv, Dif, Dbf, Sylk, Xml and Json also need the data set's
        /// DataType to match, while Data accepts a data set of any DataType. Example: a
        /// StiDataExportSet with DataType Dbf passes for Data and Dbf but fails for Csv.
        /// </summary>
        public static bool Allow(StiFileType exportType, StiExportSet set)
        {
            if (set == null)
                return true;

            switch (exportType)
            {
                case StiFileType.Pdf:
                    return set is StiPdfExportSet;

                case StiFileType.Xps:
                    return set is StiXpsExportSet;

                case StiFileType.PowerPoint:
                    return set is StiPowerPointExportSet;

                case StiFileType.Html:
                    return set is StiHtmlExportSet;

                case StiFileType.Text:
                    return set is StiTextExportSet;

                case StiFileType.RichText:
                    return set is StiRichTextExportSet;

                case StiFileType.Word:
                    return set is StiWordExportSet;

                case StiFileType.OpenDocumentWriter:
                    return set is StiOpenDocumentWriterExportSet;

                case StiFileType.Excel:
                    return set is StiExcelExportSet;

                case StiFileType.OpenDocumentCalc:
                    return set is StiOpenDocumentCalcExportSet;

                case StiFileType.Data:
                    return set is StiDataExportSet;

                case StiFileType.Csv:
                    return (set is StiDataExportSet && ((StiDataExportSet)set).DataType == StiDataType.Csv);

                case StiFileType.Dif:
                    return (set is StiDataExportSet && ((StiDataExportSet)set).DataType == StiDataType.Dif);

                case StiFileType.Dbf:
                    return (set is StiDataExportSet && ((StiDataExportSet)set).DataType == StiDataType.Dbf);

                case StiFileType.Sylk:
                    return (set is StiDataExportSet && ((StiDataExportSet)set).DataType == StiDataType.Sylk);

                case StiFileType.Xml:
                    return (set is StiDataExportSet && ((StiDataExportSet)set).DataType == StiDataType.Xml);

                case StiFileType.Json:
                    return (set is StiDataExportSet && ((StiDataExportSet)set).DataType == StiDataType.Json);

                case StiFileType.Image:
                    return set is StiImageExportSet;

                // Reached only with a non-null set and a file type not listed above.
                default:
                    throw new StiNotSupportedException($"The '{exportType} ExportType does not supported!");
            }
        }

        /// <summary>
        /// Compares against the static Encoding instances in order, and anything else, null
        /// included, becomes "Default". Each name returned here is one that ConvertStringToEncoding
        /// maps back to the same static instance.
        /// </summary>
        public static string ConvertEncodingToString(Encoding encoding)
        {
            if (encoding == Encoding.ASCII)
                return nameof(Encoding.ASCII);

            else if (encoding == Encoding.BigEndianUnicode)
                return nameof(Encoding.BigEndianUnicode);

            else if (encoding == Encoding.UTF32)
                return nameof(Encoding.UTF32);

            else if (encoding == Encoding.UTF7)
                return nameof(Encoding.UTF7);

            else if (encoding == Encoding.UTF8)
                return "UTF8";

            else if (encoding == Encoding.Unicode)
                return nameof(Encoding.Unicode);

            return "Default";
        }

        /// <summary>
        /// Names are matched case-sensitively, so "utf8", null or "Default" all give
        /// Encoding.Default. Example: "UTF32" returns Encoding.UTF32, which ConvertEncodingToString
        /// turns back into "UTF32".
        /// </summary>
        public static Encoding ConvertStringToEncoding(string encoding)
        {
            switch (encoding)
            {
                case "ASCII":
                    return Encoding.ASCII;

                case "BigEndianUnicode":
                    return Encoding.BigEndianUnicode;

                case "UTF32":
                    return Encoding.UTF32;

                case "UTF7":
                    return Encoding.UTF7;

                case "UTF8":
                    return Encoding.UTF8;

                case "Unicode":
                    return Encoding.Unicode;

                default:
                    return Encoding.Default;
            }
        }

        /// <summary>
        /// Compares against the static ImageFormat properties. Bmp and any unmatched format, null
        /// included, fall through to StiExportImageFormat.Bmp.
        /// </summary>
        public static StiExportImageFormat ConvertFromImageFormat(System.Drawing.Imaging.ImageFormat format)
        {
            if (format == System.Drawing.Imaging.ImageFormat.Emf)
                return StiExportImageFormat.Emf;

            else if (format == System.Drawing.Imaging.ImageFormat.Exif)
                return StiExportImageFormat.Exif;

            else if (format == System.Drawing.Imaging.ImageFormat.Gif)
                return StiExportImageFormat.Gif;

            else if (format == System.Drawing.Imaging.ImageFormat.Icon)
                return StiExportImageFormat.Icon;

            else if (format == System.Drawing.Imaging.ImageFormat.Jpeg)
                return StiExportImageFormat.Jpeg;

            else if (format == System.Drawing.Imaging.ImageFormat.MemoryBmp)
                return StiExportImageFormat.MemoryBmp;

            else if (format == System.Drawing.Imaging.ImageFormat.Png)
                return StiExportImageFormat.Png;

            else if (format == System.Drawing.Imaging.ImageFormat.Tiff)
                return StiExportImageFormat.Tiff;

            else if (format == System.Drawing.Imaging.ImageFormat.Wmf)
                return StiExportImageFormat.Wmf;

            return StiExportImageFormat.Bmp;
        }

        /// <summary>
        /// Inverse of ConvertFromImageFormat for the listed values. Bmp and any enum value not
        /// listed become ImageFormat.Bmp, so Bmp round-trips through the fallback in both
        /// directions.
        /// </summary>
        public static System.Drawing.Imaging.ImageFormat ConvertToImageFormat(StiExportImageFormat format)
        {
            if (format == StiExportImageFormat.Emf)
                return System.Drawing.Imaging.ImageFormat.Emf;

            else if (format == StiExportImageFormat.Exif)
                return System.Drawing.Imaging.ImageFormat.Exif;

            else if (format == StiExportImageFormat.Gif)
                return System.Drawing.Imaging.ImageFormat.Gif;

            else if (format == StiExportImageFormat.Icon)
                return System.Drawing.Imaging.ImageFormat.Icon;

            else if (format == StiExportImageFormat.Jpeg)
                return System.Drawing.Imaging.ImageFormat.Jpeg;

            else if (format == StiExportImageFormat.MemoryBmp)
                return System.Drawing.Imaging.ImageFormat.MemoryBmp;

            else if (format == StiExportImageFormat.Png)
                return System.Drawing.Imaging.ImageFormat.Png;

            else if (format == StiExportImageFormat.Tiff)
                return System.Drawing.Imaging.ImageFormat.Tiff;

            else if (format == StiExportImageFormat.Wmf)
                return System.Drawing.Imaging.ImageFormat.Wmf;

            return System.Drawing.Imaging.ImageFormat.Bmp;
        }
    }
}
