/*
 * Creates export option sets from format identifiers, checks whether a set fits a requested file
 * type, and lets sets round-trip through JSON. The export sets shown here each wrap one Stimulsoft
 * export settings object. Their properties read and write straight through to that object,
 * converting encodings and image formats to names or enums on the way. On deserialization the
 * converter reads the Ident member, asks StiExportSetCreator for the matching default set, then
 * populates it, so the setters write into the settings object the parameterless constructor built.
 * GetSettings hands that same object on to whatever performs the export.
 */
using System;
using System.Collections.Generic;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using System.Drawing.Imaging;
using System.Text;
using Stimulsoft.Server.Objects;
using Stimulsoft.Report.Export;
using System.ComponentModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Stimulsoft.Server.Reports.Objects
{
    #region StiExportSetCreator
    /// <summary>
    /// Single place that maps an identifier to a concrete set class; the JSON converter relies on
    /// it to choose the type to fill.
    /// </summary>
    internal static class StiExportSetCreator
    {
        #region Methods
        /// <summary>
        /// Parses the name case-insensitively, so "pdf" and "Pdf" both give a PDF set. An empty or
        /// unparsable name gives null rather than an exception, which lets the converter return
        /// null for unknown input. A numeric string also parses, and a number that is no defined
        /// member reaches the default branch of the other overload and throws.
        /// </summary>
        public static StiExportSet New(string identName)
        {
            if (string.IsNullOrEmpty(identName))
                return null;
            StiExportSetIdent ident;
            if (!Enum.TryParse(identName, true, out ident))
                return null;
            return New(ident);
        }
        /// <summary>
        /// Each case returns a new set whose settings come from its parameterless constructor. An
        /// identifier with no case throws, so a new StiExportSetIdent member needs a case here
        /// before it can be created or read from JSON.
        /// </summary>
        public static StiExportSet New(StiExportSetIdent ident)
        {
            switch (ident)
            {
                case StiExportSetIdent.Pdf: return new StiPdfExportSet();
                case StiExportSetIdent.Xps: return new StiXpsExportSet();
                case StiExportSetIdent.PowerPoint: return new StiPowerPointExportSet();
                case StiExportSetIdent.Html: return new StiHtmlExportSet();
                case StiExportSetIdent.Text: return new StiTextExportSet();
                case StiExportSetIdent.RichText: return new StiRichTextExportSet();
                case StiExportSetIdent.Word: return new StiWordExportSet();
                case StiExportSetIdent.OpenDocumentWriter: return new StiOpenDocumentWriterExportSet();
                case StiExportSetIdent.Excel: return new StiExcelExportSet();
                case StiExportSetIdent.OpenDocumentCalc: return new StiOpenDocumentCalcExportSet();
                case StiExportSetIdent.Data: return new StiDataExportSet();
                case StiExportSetIdent.Image: return new StiImageExportSet();
                default: throw StiNotRecognizedException.Get(ident);
            }
        }
        #endregion Methods
    }
    #endregion

    #region StiExportSetHelper
    /// <summary>
    /// Holds the compatibility check between file types and sets, and the two-way mappings that let
    /// sets expose encodings and image formats as names or enums instead of framework objects.
    /// </summary>
    internal static class StiExportSetHelper
    {
        #region Methods
        /// <summary>
        /// Builds the notice a caller can report when Allow returns false; a null set appears as
        /// "null" in the text.
        /// </summary>
        internal static StiNotice DoesNotAllowNotice(StiFileType exportType, StiExportSet set)
        {
            string setName = set != null ? set.Ident.ToString() : "null";
            return StiNotice.Create($"'{setName}' ExportSet does not compatible with '{exportType} FileType");
        }

        /// <summary>
        /// A null set means no custom options and returns true before the switch, so even a file
        /// type without a case is accepted. Most file types need the matching set class. The data
        /// formats all share StiDataExportSet and also need its DataType to match: Csv with a data
        /// set whose DataType is Dif returns false, while StiFileType.Data accepts a data set of
        /// any DataType.
        /// </summary>
        public static bool Allow(StiFileType exportType, StiExportSet set)
        {
            if (set == null)
                return true;

            switch (exportType)
            {
                #region PDF
                case StiFileType.Pdf:
                    {
                        return set is StiPdfExportSet;
                    }
                #endregion

                #region XPS
                case StiFileType.Xps:
                    {
                        return set is StiXpsExportSet;
                    }
                #endregion

                #region PowerPoint
                case StiFileType.Pptx:
                    {
                        return set is StiPowerPointExportSet;
                    }
                #endregion

                #region Html
                case StiFileType.Html:
                    {
                        return set is StiHtmlExportSet;
                    }
                #endregion

                #region Text
                case StiFileType.Txt:
                    {
                        return set is StiTextExportSet;
                    }
                #endregion

                #region Rich Text
                case StiFileType.Rtf:
                    {
                        return set is StiRichTextExportSet;
                    }
                #endregion

                #region Word
                case StiFileType.Word2007:
                    {
                        return set is StiWordExportSet;
                    }
                #endregion

                #region Open Office Writer
                case StiFileType.OpenDocumentWriter:
                    {
                        return set is StiOpenDocumentWriterExportSet;
                    }
                #endregion

                #region Excel
                case StiFileType.Excel2007:
                    {
                        return set is StiExcelExportSet;
                    }
                #endregion

                #region Open Office Calc
                case StiFileType.OpenDocumentCalc:
                    {
                        return set is StiOpenDocumentCalcExportSet;
                    }
                #endregion

                #region Data
                case StiFileType.Data:
                    {
                        return set is StiDataExportSet;
                    }
                #endregion

                #region CSV
                case StiFileType.Csv:
                    {
                        // The type test runs first and && short-circuits, so the cast only runs on
                        // a data set; the same holds for the four cases below.
                        return set is StiDataExportSet && ((StiDataExportSet)set).DataType == StiDataType.Csv;
                    }
                #endregion

                #region Dif
                case StiFileType.Dif:
                    {
                        return set is StiDataExportSet && ((StiDataExportSet)set).DataType == StiDataType.Dif;
                    }
                #endregion

                #region Dbf
                case StiFileType.Dbf:
                    {
                        return set is StiDataExportSet && ((StiDataExportSet)set).DataType == StiDataType.Dbf;
                    }
                #endregion

                #region Sylk
                case StiFileType.Slk:
                    {
                        return set is StiDataExportSet && ((StiDataExportSet)set).DataType == StiDataType.Sylk;
                    }
                #endregion

                #region Xml
                case StiFileType.Xml:
                    {
                        return set is StiDataExportSet && ((StiDataExportSet)set).DataType == StiDataType.Xml;
                    }
                #endregion

                #region Image
                case StiFileType.Image:
                    {
                        return set is StiImageExportSet;
                    }
                #endregion

                // Reached only with a non-null set, since a null set returns earlier.
                default:
                    throw new StiNotSupportedException($"An '{exportType} ExportType does not supported!");
            }
        }


        /// <summary>
        /// Compares by reference against the static Encoding instances, so only those exact objects
        /// get a name. Any other encoding object, and null, becomes "Default".
        /// </summary>
        public static string ConvertEncodingToString(Encoding encoding)
        {
            if (encoding == Encoding.ASCII) return "ASCII";
            if (encoding == Encoding.BigEndianUnicode) return "BigEndianUnicode";
            if (encoding == Encoding.UTF32) return "UTF32";
            if (encoding == Encoding.UTF7) return "UTF7";
            if (encoding == Encoding.UTF8) return "UTF8";
            if (encoding == Encoding.Unicode) return "Unicode";
            return "Default";
        }

        /// <summary>
        /// Inverse of the method above for its six names. The match is case-sensitive, so "utf8",
        /// null, an empty string and "Default" all give Encoding.Default. Round trip: Encoding.UTF8
        /// gives "UTF8", which gives Encoding.UTF8 back.
        /// </summary>
        public static Encoding ConvertStringToEncoding(string encoding)
        {
            if (encoding == "ASCII") return Encoding.ASCII;
            if (encoding == "BigEndianUnicode") return Encoding.BigEndianUnicode;
            if (encoding == "UTF32") return Encoding.UTF32;
            if (encoding == "UTF7") return Encoding.UTF7;
            if (encoding == "UTF8") return Encoding.UTF8;
            if (encoding == "Unicode") return Encoding.Unicode;
            return Encoding.Default;
        }


        /// <summary>
        /// Bmp has no branch of its own; it and any format not matched above, null included, come
        /// back as StiExportImageFormat.Bmp.
        /// </summary>
        public static StiExportImageFormat ConvertFromImageFormat(ImageFormat format)
        {
            if (format == ImageFormat.Emf) return StiExportImageFormat.Emf;
            if (format == ImageFormat.Exif) return StiExportImageFormat.Exif;
            if (format == ImageFormat.Gif) return StiExportImageFormat.Gif;
            if (format == ImageFormat.Icon) return StiExportImageFormat.Icon;
            if (format == ImageFormat.Jpeg) return StiExportImageFormat.Jpeg;
            if (format == ImageFormat.MemoryBmp) return StiExportImageFormat.MemoryBmp;
            if (format == ImageFormat.Png) return StiExportImageFormat.Png;
            if (format == ImageFormat.Tiff) return StiExportImageFormat.Tiff;
            if (format == ImageFormat.Wmf) return StiExportImageFormat.Wmf;
            return StiExportImageFormat.Bmp;
        }

        /// <summary>
        /// Inverse mapping; an enum value without a branch, Bmp included, gives ImageFormat.Bmp.
        /// Together the two methods let the HTML set keep an ImageFormat in its settings while
        /// exposing an enum.
        /// </summary>
        public static ImageFormat ConvertToImageFormat(StiExportImageFormat format)
        {
            if (format == StiExportImageFormat.Emf) return ImageFormat.Emf;
            if (format == StiExportImageFormat.Exif) return ImageFormat.Exif;
            if (format == StiExportImageFormat.Gif) return ImageFormat.Gif;
            if (format == StiExportImageFormat.Icon) return ImageFormat.Icon;
            if (format == StiExportImageFormat.Jpeg) return ImageFormat.Jpeg;
            if (format == StiExportImageFormat.MemoryBmp) return ImageFormat.MemoryBmp;
            if (format == StiExportImageFormat.Png) return ImageFormat.Png;
            if (format == StiExportImageFormat.Tiff) return ImageFormat.Tiff;
            if (format == StiExportImageFormat.Wmf) return ImageFormat.Wmf;
            return ImageFormat.Bmp;
        }
        #endregion Methods
    }
    #endregion

    #region StiExportSetJsonConvertor
    /// <summary>
    /// Lets a value typed as the abstract StiExportSet be read from JSON by picking the concrete
    /// class from the object's Ident member before filling it in.
    /// </summary>
    internal class StiExportSetJsonConverter : CustomCreationConverter<StiExportSet>
    {
        #region Methods.StiExportSetJsonConvertor
        /// <summary>
        /// A JSON null gives null. Otherwise the whole token is buffered so it can be read twice:
        /// once to find Ident and once by Populate. A missing or unknown Ident gives null instead
        /// of an error. Example: {"Ident":"Data","DataType":"Dif"} creates a StiDataExportSet, and
        /// Populate then sets DataType to Dif through its setter.
        /// </summary>
        public override object ReadJson(JsonReader reader, Type objectType, Object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
                return null;

            var val = JToken.ReadFrom(reader);

            // For a JSON object the token enumerates as name/value pairs. When no Ident member
            // exists, FirstOrDefault yields a default pair with a null Value, the ?. turns that
            // into a null name, and New returns null.
            var set = StiExportSetCreator.New(val.Cast<KeyValuePair<string, JToken>>().FirstOrDefault(a => a.Key == "Ident").Value?.ToString());
            if (set == null)
                return null;

            // Populate writes each matching member through the set's property setters, which
            // forward into its settings object; members absent from the JSON keep the values that
            // object already had.
            serializer.Populate(val.CreateReader(), set);
            return set;

        }

        /// <summary>
        /// Creates an instance when the base converter builds one itself; the true argument lets
        /// Activator use a non-public parameterless constructor. The as cast gives null for a type
        /// that is not an export set.
        /// </summary>
        public override StiExportSet Create(Type objectType)
        {
            return Activator.CreateInstance(objectType, true) as StiExportSet;
        }
        #endregion Methods.StiExportSetJsonConvertor
    }
    #endregion

    #region StiExportSet
    /// <summary>
    /// Base for export option sets: Ident tells which format a set serves and GetSettings returns
    /// the object that carries the options. The attribute routes JSON reading of StiExportSet
    /// values through the converter above.
    /// </summary>
    [JsonConverter(typeof(StiExportSetJsonConverter))]
	public abstract class StiExportSet : StiObject
	{
		#region Properties
		public abstract StiExportSetIdent Ident { get; }
		#endregion

		#region Methods
		public abstract StiExportSettings GetSettings();
        #endregion

		#region Methods.static
		/// <summary>
		/// Two nulls are equal and one null is not. Sets with different Ident values are unequal
		/// without serializing. Otherwise the strings from SaveToString are compared ordinally, so
		/// two sets are equal exactly when they save to the same text.
		/// </summary>
		public static bool Equals(StiExportSet set1, StiExportSet set2)
		{
			if (set1 == null && set2 == null) return true;
			if (set1 != null && set2 == null) return false;
			// Only reached with set1 null and set2 not null, since the two checks above cover the
			// other null cases.
			if (set1 == null) return false;

			if (set1.Ident != set2.Ident) 
				return false;

			string data1 = set1.SaveToString();
			string data2 = set2.SaveToString();
			return data1 == data2;
		}
		#endregion
    }
    #endregion

    #region StiHtmlExportSet
	/// <summary>
	/// HTML export options exposed over a single StiHtmlExportSettings. Apart from the fixed Ident,
	/// every property reads and writes that object, so GetSettings reflects every write made
	/// through the set.
	/// </summary>
	public class StiHtmlExportSet : StiExportSet
	{
        #region Fields
        /// <summary>
        /// Not null after construction: both constructors assign it, and a null argument is
        /// replaced by a new instance.
        /// </summary>
        private StiHtmlExportSettings settings;
        #endregion

        #region Properties
        public override StiExportSetIdent Ident => StiExportSetIdent.Html;
        public virtual StiPagesRange PageRange { get => settings.PageRange; set => settings.PageRange = value; }
        /// <summary>
        /// DefaultValue attributes here describe defaults to tools and serializers that read them;
        /// they assign nothing, and each getter returns whatever the settings object holds.
        /// </summary>
        [System.ComponentModel.DefaultValue(StiHtmlType.Html)]
        [JsonConverter(typeof(StringEnumConverter))]
        public StiHtmlType HtmlType { get => settings.HtmlType; set => settings.HtmlType = value; }
        [System.ComponentModel.DefaultValue(0.75f)]
        public float ImageQuality { get => settings.ImageQuality; set => settings.ImageQuality = value; }
        [System.ComponentModel.DefaultValue(100f)]
        public float ImageResolution { get => settings.ImageResolution; set => settings.ImageResolution = value; }
        [System.ComponentModel.DefaultValue(1f)]
        public double Zoom { get => settings.Zoom; set => settings.Zoom = value; }
        [System.ComponentModel.DefaultValue(StiExportImageFormat.Png)]
        [JsonConverter(typeof(StringEnumConverter))]
        public StiExportImageFormat ImageFormat { get => StiExportSetHelper.ConvertFromImageFormat(settings.ImageFormat); set => settings.ImageFormat = StiExportSetHelper.ConvertToImageFormat(value); }
        [System.ComponentModel.DefaultValue(StiHtmlExportMode.Table)]
        [JsonConverter(typeof(StringEnumConverter))]
        public StiHtmlExportMode ExportMode { get => settings.ExportMode; set => settings.ExportMode = value; }
        [System.ComponentModel.DefaultValue(StiHtmlExportQuality.High)]
        [JsonConverter(typeof(StringEnumConverter))]
        public StiHtmlExportQuality ExportQuality { get => settings.ExportQuality; set => settings.ExportQuality = value; }
        /// <summary>
        /// Exposed as a name from the helper. An encoding the helper cannot name reads as
        /// "Default", and writing that back replaces it with Encoding.Default.
        /// </summary>
        public string Encoding { get => StiExportSetHelper.ConvertEncodingToString(settings.Encoding); set => settings.Encoding = StiExportSetHelper.ConvertStringToEncoding(value); }
        [System.ComponentModel.DefaultValue(false)]
        public bool AddPageBreaks { get => settings.AddPageBreaks; set => settings.AddPageBreaks = value; }
        [System.ComponentModel.DefaultValue(150)]
        public int BookmarksTreeWidth { get => settings.BookmarksTreeWidth; set => settings.BookmarksTreeWidth = value; }
        [System.ComponentModel.DefaultValue(StiHtmlExportBookmarksMode.All)]
        public StiHtmlExportBookmarksMode ExportBookmarksMode { get => settings.ExportBookmarksMode; set => settings.ExportBookmarksMode = value; }
        [System.ComponentModel.DefaultValue(true)]
        public bool UseStylesTable { get => settings.UseStylesTable; set => settings.UseStylesTable = value; }
        public bool RemoveEmptySpaceAtBottom { get => settings.RemoveEmptySpaceAtBottom; set => settings.RemoveEmptySpaceAtBottom = value; }
        [System.ComponentModel.DefaultValue(StiHorAlignment.Center)]
        public StiHorAlignment PageHorAlignment { get => settings.PageHorAlignment; set => settings.PageHorAlignment = value; }
        public bool CompressToArchive { get => settings.CompressToArchive; set => settings.CompressToArchive = value; }
        [System.ComponentModel.DefaultValue(true)]
        public bool ContinuousPages { get => settings.ContinuousPages; set => settings.ContinuousPages = value; }
        public bool UseEmbeddedImages { get => settings.UseEmbeddedImages; set => settings.UseEmbeddedImages = value; }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the wrapped object itself, so later writes through the set's properties still
        /// change what the caller holds.
        /// </summary>
        public override StiExportSettings GetSettings()
        {
            return settings;
        }
        #endregion

        #region Constructors
        public StiHtmlExportSet()
            : this(new StiHtmlExportSettings())
        {
        }

        /// <summary>
        /// A null argument gets a new default settings object. A non-null one is kept as given, so
        /// changes made through the set and through the caller's reference act on the same object.
        /// </summary>
        public StiHtmlExportSet(StiHtmlExportSettings settings)
        {
            if (settings == null)
                settings = new StiHtmlExportSettings();

            this.settings = settings;
        }
        #endregion
    }
    #endregion

    #region StiExcelExportSet
    /// <summary>
    /// Excel export options over StiExcelExportSettings, using the same pass-through pattern as the
    /// HTML set.
    /// </summary>
    public class StiExcelExportSet : StiExportSet
	{
        #region Fields
        private StiExcelExportSettings settings;
        #endregion

        #region Properties
        public override StiExportSetIdent Ident => StiExportSetIdent.Excel;
        public virtual StiPagesRange PageRange { get => settings.PageRange; set => settings.PageRange = value; }
        [System.ComponentModel.DefaultValue(StiExcelType.Excel2007)]
        [JsonConverter(typeof(StringEnumConverter))]
        public virtual StiExcelType ExcelType { get => settings.ExcelType; set => settings.ExcelType = value; }
        public bool UseOnePageHeaderAndFooter { get => settings.UseOnePageHeaderAndFooter; set => settings.UseOnePageHeaderAndFooter = value; }
        public bool ExportDataOnly { get => settings.ExportDataOnly; set => settings.ExportDataOnly = value; }
        public bool ExportPageBreaks { get => settings.ExportPageBreaks; set => settings.ExportPageBreaks = value; }
        [System.ComponentModel.DefaultValue(true)]
        public bool ExportObjectFormatting { get => settings.ExportObjectFormatting; set => settings.ExportObjectFormatting = value; }
        public bool ExportEachPageToSheet { get => settings.ExportEachPageToSheet; set => settings.ExportEachPageToSheet = value; }
        [System.ComponentModel.DefaultValue(0.75f)]
        public float ImageQuality { get => settings.ImageQuality; set => settings.ImageQuality = value; }
        [System.ComponentModel.DefaultValue(100f)]
        public float ImageResolution { get => settings.ImageResolution; set => settings.ImageResolution = value; }
        [System.ComponentModel.DefaultValue((string)null)]
        public string CompanyString { get => settings.CompanyString; set => settings.CompanyString = value; }
        [System.ComponentModel.DefaultValue((string)null)]
        public string LastModifiedString { get => settings.LastModifiedString; set => settings.LastModifiedString = value; }
        [System.ComponentModel.DefaultValue(StiExcel2007RestrictEditing.No)]
        public StiExcel2007RestrictEditing RestrictEditing { get => settings.RestrictEditing; set => settings.RestrictEditing = value; }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the wrapped object itself, not a copy.
        /// </summary>
        public override StiExportSettings GetSettings()
        {
            return settings;
        }
        #endregion

        #region Constructors
        public StiExcelExportSet()
            : this(new StiExcelExportSettings())
        {
        }

        /// <summary>
        /// A null argument is replaced by a new default settings object, so the field is always
        /// set.
        /// </summary>
        public StiExcelExportSet(StiExcelExportSettings settings)
        {
            if (settings == null)
                settings = new StiExcelExportSettings();

            this.settings = settings;
        }
        #endregion
    }
    #endregion

    #region StiOpenDocumentCalcExportSet
    /// <summary>
    /// Exposes only page range and image options; other members of StiOdsExportSettings keep the
    /// values of the object passed in or created.
    /// </summary>
    public class StiOpenDocumentCalcExportSet : StiExportSet
	{
        #region Fields
        private StiOdsExportSettings settings;
        #endregion

        #region Properties
        public override StiExportSetIdent Ident => StiExportSetIdent.OpenDocumentCalc;
        public virtual StiPagesRange PageRange { get => settings.PageRange; set => settings.PageRange = value; }
        [System.ComponentModel.DefaultValue(0.75f)]
        public float ImageQuality { get => settings.ImageQuality; set => settings.ImageQuality = value; }
        [System.ComponentModel.DefaultValue(100f)]
        public float ImageResolution { get => settings.ImageResolution; set => settings.ImageResolution = value; }
        #endregion

        #region Methods
        public override StiExportSettings GetSettings()
        {
            return settings;
        }
        #endregion

        #region Constructors
        public StiOpenDocumentCalcExportSet()
            : this(new StiOdsExportSettings())
        {
        }

        public StiOpenDocumentCalcExportSet(StiOdsExportSettings settings)
        {
            if (settings == null)
                settings = new StiOdsExportSettings();

            this.settings = settings;
        }
        #endregion
    }
    #endregion

    #region StiDataExportSet
    /// <summary>
    /// One set covers several data formats. DataType picks the format, and Allow checks it against
    /// Csv, Dif, Dbf, Slk and Xml file types, while StiFileType.Data accepts any DataType.
    /// </summary>
    public class StiDataExportSet : StiExportSet
	{
        #region Fields
        private StiDataExportSettings settings;
        #endregion

        #region Properties
        public override StiExportSetIdent Ident => StiExportSetIdent.Data;
        public virtual StiPagesRange PageRange { get => settings.PageRange; set => settings.PageRange = value; }
        [System.ComponentModel.DefaultValue(StiDataType.Csv)]
        [JsonConverter(typeof(StringEnumConverter))]
        public virtual StiDataType DataType { get => settings.DataType; set => settings.DataType = value; }
        [System.ComponentModel.DefaultValue(StiDataExportMode.Data)]
        [JsonConverter(typeof(StringEnumConverter))]
        public StiDataExportMode DataExportMode { get => settings.DataExportMode; set => settings.DataExportMode = value; }
        /// <summary>
        /// Same name mapping as the HTML set: an encoding outside the helper's six reads as
        /// "Default" and is written back as Encoding.Default.
        /// </summary>
        public string Encoding { get => StiExportSetHelper.ConvertEncodingToString(settings.Encoding); set => settings.Encoding = StiExportSetHelper.ConvertStringToEncoding(value); }
        [System.ComponentModel.DefaultValue(false)]
        public bool ExportDataOnly { get => settings.ExportDataOnly; set => settings.ExportDataOnly = value; }
        [System.ComponentModel.DefaultValue(StiDbfCodePages.CP_Default)]
        [JsonConverter(typeof(StringEnumConverter))]
        public StiDbfCodePages CodePage { get => settings.CodePage; set => settings.CodePage = value; }
        public string Separator { get => settings.Separator; set => settings.Separator = value; }
        [System.ComponentModel.DefaultValue(false)]
        public bool SkipColumnHeaders { get => settings.SkipColumnHeaders; set => settings.SkipColumnHeaders = value; }
        [System.ComponentModel.DefaultValue(true)]
        public bool UseDefaultSystemEncoding { get => settings.UseDefaultSystemEncoding; set => settings.UseDefaultSystemEncoding = value; }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the wrapped object itself, not a copy.
        /// </summary>
        public override StiExportSettings GetSettings()
        {
            return settings;
        }
        #endregion

        #region Constructors
        public StiDataExportSet()
            : this(new StiDataExportSettings())
        {
        }

        /// <summary>
        /// A null argument is replaced by a new default settings object.
        /// </summary>
        public StiDataExportSet(StiDataExportSettings settings)
        {
            if (settings == null)
                settings = new StiDataExportSettings();

            this.settings = settings;
        }
        #endregion
    }
    #endregion

    #region StiImageExportSet
    /// <summary>
    /// Image export options over StiImageExportSettings. Unlike the HTML set, ImageFormat here is a
    /// StiImageFormat passed straight through with no conversion.
    /// </summary>
    public class StiImageExportSet : StiExportSet
	{
        #region Fields
        private StiImageExportSettings settings;
        #endregion

        #region Properties
        public override StiExportSetIdent Ident => StiExportSetIdent.Image;
        public virtual StiPagesRange PageRange { get => settings.PageRange; set => settings.PageRange = value; }
        [System.ComponentModel.DefaultValue(StiImageType.Png)]
        [JsonConverter(typeof(StringEnumConverter))]
        public virtual StiImageType ImageType { get => settings.ImageType; set => settings.ImageType = value; }
        [System.ComponentModel.DefaultValue(1.0)]
        public double ImageZoom { get => settings.ImageZoom; set => settings.ImageZoom = value; }
        /// <summary>
        /// An int here, while the HTML, Excel and OpenDocument Calc sets expose a float of the same
        /// name.
        /// </summary>
        [System.ComponentModel.DefaultValue(100)]
        public int ImageResolution { get => settings.ImageResolution; set => settings.ImageResolution = value; }
        [System.ComponentModel.DefaultValue(false)]
        public bool CutEdges { get => settings.CutEdges; set => settings.CutEdges = value; }
        [System.ComponentModel.DefaultValue(StiImageFormat.Color)]
        [JsonConverter(typeof(StringEnumConverter))]
        public StiImageFormat ImageFormat { get => settings.ImageFormat; set => settings.ImageFormat = value; }
        [System.ComponentModel.DefaultValue(false)]
        public virtual bool MultipleFiles { get => settings.MultipleFiles; set => settings.MultipleFiles = value; }
        [System.ComponentModel.DefaultValue(StiMonochromeDitheringType.FloydSteinberg)]
        [JsonConverter(typeof(StringEnumConverter))]
        public StiMonochromeDitheringType DitheringType { get => settings.DitheringType; set => settings.DitheringType = value; }
        [System.ComponentModel.DefaultValue(StiTiffCompressionScheme.CompressionDefault)]
        [JsonConverter(typeof(StringEnumConverter))]
        public StiTiffCompressionScheme TiffCompressionScheme { get => settings.TiffCompressionScheme; set => settings.TiffCompressionScheme = value; }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the wrapped object itself, not a copy.
        /// </summary>
        public override StiExportSettings GetSettings()
        {
            return settings;
        }
        #endregion

        #region Constructors
        public StiImageExportSet()
            : this(new StiImageExportSettings())
        {
        }

        /// <summary>
        /// A null argument is replaced by a new default settings object.
        /// </summary>
        public StiImageExportSet(StiImageExportSettings settings)
        {
            if (settings == null)
                settings = new StiImageExportSettings();

            this.settings = settings;
        }
        #endregion
    }
    #endregion
}
