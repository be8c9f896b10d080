/*
 * Describes a stored file resource whose FileType decides most of its behaviour: whether it acts
 * as a folder and a data source, which connection kind and connection string it yields, which
 * extension it reports and what it may attach. An Xml file may carry an attached Xsd file, and
 * that file's key becomes the schema key passed into the Xml connection string. Attached keys also
 * join the used list, so dependency checks see them. The constructors set the key, the type and a
 * Private share level.
 */
using System;
using System.Linq;
using Stimulsoft.Base;
using Newtonsoft.Json;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Server.Objects
{
    public class StiFileItem : StiResourceItem, IStiSharedItem, IStiFolder, IStiAttachedItems, IStiStateKey
    {
        #region IStiAttachedItems
        [System.ComponentModel.DefaultValue(default(System.Collections.Generic.List<string>))]
        public System.Collections.Generic.List<string> AttachedItems { get; set; }
        #endregion IStiAttachedItems

        #region IStiSharedItem
        /// <summary>
        /// Fixed at false, unlike the dashboard item, and kept out of JSON.
        /// </summary>
        [JsonIgnore]
        [System.ComponentModel.DefaultValue(false)]
        public bool AllowMultiple => false;

        /// <summary>
        /// Only an Xml file accepts an attachment, and only from an Xsd file item; any other
        /// pairing, including an Xsd under a non-Xml file, returns false.
        /// </summary>
        public bool CanAttach(StiItem item)
        {
            if (item is StiFileItem file && this.FileType == StiFileType.Xml && file.FileType == StiFileType.Xsd)
            {
                return true;
            }

            return false;
        }
        #endregion IStiSharedItem

        /// <summary>
        /// Has no initializer here; both constructors set it to Private explicitly.
        /// </summary>
        [System.ComponentModel.DefaultValue(StiShareLevel.Private)]
        public StiShareLevel ShareLevel { get; set; }

        [System.ComponentModel.DefaultValue(null)]
        public DateTime? ShareExpires { get; set; }


        #region IStiFolder

        [System.ComponentModel.DefaultValue(false)]
        public bool HasItems { get; set; }

        /// <summary>
        /// Excel, Xml, Data, Csv, Dbf and Json files count as folders, and every other type, such
        /// as Pdf or Image, does not.
        /// </summary>
        [JsonIgnore]
        [Base.Databases.StiIgnoreTableField]
        public override bool IsFolder => this.FileType == StiFileType.Excel ||
                                         this.FileType == StiFileType.Xml ||
                                         this.FileType == StiFileType.Data ||
                                         this.FileType == StiFileType.Csv ||
                                         this.FileType == StiFileType.Dbf ||
                                         this.FileType == StiFileType.Json;
        #endregion IStiFolder


        #region IStiStateKey
        [System.ComponentModel.DefaultValue(default(string))]
        public string StateKey { get; set; }
        #endregion IStiStateKey


        #region IStiIdent
        public override StiItemIdent Ident => StiItemIdent.FileItem;
        #endregion IStiIdent


        #region Properties
        [System.ComponentModel.DefaultValue(StiFileType.Pdf)]
        public StiFileType FileType { get; set; }

        /// <summary>
        /// Uses the same test as IsFolder, so the folder and data-source notions always agree for
        /// file items.
        /// </summary>
        [JsonIgnore]
        [Base.Databases.StiIgnoreTableField]
        public bool IsDataSource => this.IsFolder;

        [JsonIgnore]
        [Base.Databases.StiIgnoreTableField]
        public StiConnectionIdent ConnectionIdent
        {
            get
            {
                if (this.FileType == StiFileType.Csv)
                    return StiConnectionIdent.StiCsvDatabase;

                if (this.FileType == StiFileType.Dbf)
                    return StiConnectionIdent.StiDBaseDatabase;

                if (this.FileType == StiFileType.Excel)
                    return StiConnectionIdent.StiExcelDatabase;

                if (this.FileType == StiFileType.Json)
                    return StiConnectionIdent.StiJsonDatabase;

                if (this.FileType == StiFileType.Xml)
                    return StiConnectionIdent.StiXmlDatabase;

                return StiConnectionIdent.Unknown;
            }
        }
        #endregion Properties

        #region Methods
        public override System.Collections.Generic.List<string> GetUsed()
        {
            var used = base.GetUsed();

            this.AttachedItems?.ForEach(used.Add);

            return used;
        }

        /// <summary>
        /// Returns the first attached key for an Xml file, or null for any other type or when
        /// nothing is attached; an empty list also gives null through FirstOrDefault.
        /// </summary>
        public string GetSchemaKey()
        {
            if (this.FileType != StiFileType.Xml || this.AttachedItems == null)
                return null;

            return this.AttachedItems.FirstOrDefault();
        }

        /// <summary>
        /// Chooses the helper by ConnectionIdent and passes the item's own key; Xml also receives
        /// the schema key, and Excel a true flag. Unknown, for example a Data or Pdf file, throws
        /// StiNotSupportedException, so callers should check ConnectionIdent first.
        /// </summary>
        public string GetConnectionString()
        {
            switch (this.ConnectionIdent)
            {
                case StiConnectionIdent.StiCsvDatabase: return StiFileConnectionStringHelper.GetCsv(this.Key);
                case StiConnectionIdent.StiDBaseDatabase: return StiFileConnectionStringHelper.GetDBase(this.Key);
                case StiConnectionIdent.StiExcelDatabase: return StiFileConnectionStringHelper.GetExcel(this.Key, true);
                case StiConnectionIdent.StiJsonDatabase: return StiFileConnectionStringHelper.GetJson(this.Key);
                case StiConnectionIdent.StiXmlDatabase: return StiFileConnectionStringHelper.GetXml(this.GetSchemaKey(), this.Key);
            }

            throw new StiNotSupportedException();
        }

        /// <summary>
        /// Html maps to zip, Image to bmp, and both Data and Csv map to csv; any type not listed
        /// falls back to the base extension.
        /// </summary>
        public override string GetFileExtension()
        {
            switch (this.FileType)
            {
                case StiFileType.Pdf: return "pdf";
                case StiFileType.Xps: return "xps";
                case StiFileType.PowerPoint: return "pptx";
                case StiFileType.Html: return "zip";
                case StiFileType.Text: return "txt";
                case StiFileType.RichText: return "rtf";
                case StiFileType.Word: return "docx";
                case StiFileType.OpenDocumentWriter: return "odt";
                case StiFileType.Excel: return "xlsx";
                case StiFileType.OpenDocumentCalc: return "ods";
                case StiFileType.Data: return "csv";
                case StiFileType.Json: return "json";
                case StiFileType.Csv: return "csv";
                case StiFileType.Dbf: return "dbf";
                case StiFileType.Dif: return "dif";
                case StiFileType.Sylk: return "slk";
                case StiFileType.Image: return "bmp";
                case StiFileType.Xml: return "xml";
                case StiFileType.Xsd: return "xsd";
                default: return base.GetFileExtension();
            }
        }
        #endregion Methods

        #region Constructors
        /// <summary>
        /// Generates a new key and sets the type to Pdf, matching the declared default of FileType.
        /// </summary>
        public StiFileItem()
            : this(StiKeyHelper.GenerateKey(), StiFileType.Pdf)
        {
        }

        public StiFileItem(string itemKey, StiFileType type)
        {
            this.Key = itemKey;
            this.FileType = type;
            this.ShareLevel = StiShareLevel.Private;
        }
        #endregion Constructors
    }
}
