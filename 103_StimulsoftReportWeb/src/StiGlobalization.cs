/*
 * Holds the captions a report viewer shows and lets callers replace them one by one or from a
 * localization XML file. The captions cover navigation, printing, month and day names, export
 * format names, parameter labels and button texts. Each property is a plain wrapper over a private
 * field that starts with an English default. Load(string) opens a file and passes the stream to
 * Load(Stream). That overload checks for a Localization root, looks for known section elements and
 * copies the text of each known child element into the matching property. Anything missing from
 * the XML keeps its earlier value, so each load is applied on top of the defaults and any earlier
 * assignments.
 */
namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// Globalization strings for components of web report viewer
    /// </summary>
    public class StiGlobalization
    {
        #region Fields
        /// <summary>
        /// Like every field in this region, it starts as an English default and changes only
        /// through its property or through Load. Load sets it from the PrintToPdf element of the
        /// A_WebViewer section.
        /// </summary>
        private string printToPdf = "Print to Pdf";
        /// <summary>
        /// Load sets this from the PrintWithPreview element in A_WebViewer.
        /// </summary>
        private string printWithPreview = "Print with Preview";
        /// <summary>
        /// Load sets this from PrintWithoutPreview in A_WebViewer, which is the first element name
        /// tested in that section.
        /// </summary>
        private string printWithoutPreview = "Print without Preview";
        /// <summary>
        /// Load sets this from the Parameters element of the PropertyMain section, not from
        /// A_WebViewer like the navigation texts around it.
        /// </summary>
        private string parameters = "Parameters";
        /// <summary>
        /// Load sets this from FirstPage in A_WebViewer.
        /// </summary>
        private string firstPage = "First Page";
        /// <summary>
        /// Load sets this from PreviousPage in A_WebViewer.
        /// </summary>
        private string previousPage = "Previous Page";
        /// <summary>
        /// Load sets this from NextPage in A_WebViewer.
        /// </summary>
        private string nextPage = "Next Page";
        /// <summary>
        /// Load sets this from LastPage in A_WebViewer.
        /// </summary>
        private string lastPage = "Last Page";
        /// <summary>
        /// Load sets this from Page in A_WebViewer. Names are compared whole, so FirstPage,
        /// LastPage and similar elements never reach it.
        /// </summary>
        private string page = "Page";
        /// <summary>
        /// Load sets this from PageOf in A_WebViewer. The default is the bare word, with no
        /// surrounding spaces or numbers.
        /// </summary>
        private string pageOf = "of";
        /// <summary>
        /// Load sets this from PrintReport in A_WebViewer.
        /// </summary>
        private string printReport = "Print";
        /// <summary>
        /// Load sets this from WholeReport in A_WebViewer.
        /// </summary>
        private string wholeReport = "Whole Report";
        /// <summary>
        /// Load sets this from OnePage in A_WebViewer.
        /// </summary>
        private string onePage = "One Page";
        /// <summary>
        /// Load sets this from SaveReport in A_WebViewer.
        /// </summary>
        private string saveReport = "Save";
        /// <summary>
        /// Load sets this from Loading in A_WebViewer. The ellipsis is part of the stored text, so
        /// a replacement keeps one only if the XML text has it.
        /// </summary>
        private string loading = "Loading...";
        /// <summary>
        /// Each month name from here to December is set from the A_WebViewer element of the same
        /// name, such as MonthJanuary. A file that lists only some months leaves the rest in
        /// English.
        /// </summary>
        private string monthJanuary = "January";
        private string monthFebruary = "February";
        private string monthMarch = "March";		
        private string monthApril = "April";
        private string monthMay = "May";		
        private string monthJune = "June";
        private string monthJuly = "July";
        private string monthAugust = "August";
        private string monthSeptember = "September";
        private string monthOctober = "October";
        private string monthNovember = "November";
        private string monthDecember = "December";
        /// <summary>
        /// The day names through Sunday follow the same rule: each is set from its same-named
        /// A_WebViewer element, such as DayMonday, and any that are absent stay in English.
        /// </summary>
        private string dayMonday = "Monday";
        private string dayTuesday = "Tuesday";
        private string dayWednesday = "Wednesday";
        private string dayThursday = "Thursday";
        private string dayFriday = "Friday";
        private string daySaturday = "Saturday";
        private string daySunday = "Sunday";
        /// <summary>
        /// Load sets this from TodayDate, the last caption element tested in A_WebViewer.
        /// </summary>
        private string todayDate = "Today";

        /// <summary>
        /// The export names keep a trailing ellipsis in their defaults. This one is set from
        /// DocumentFile in the FormViewer section, not from the Export section that feeds the
        /// others.
        /// </summary>
        private string exportNameDocument = "Document File...";
        /// <summary>
        /// Load sets this from ExportTypePdfFile in the Export section.
        /// </summary>
        private string exportNamePdf = "Adobe PDF File...";
        /// <summary>
        /// Load sets this from ExportTypeXpsFile in Export.
        /// </summary>
        private string exportNameXps = "Microsoft XPS File...";
        /// <summary>
        /// Load sets this from ExportTypePpt2007File in Export. The verbatim string prefix changes
        /// nothing, since the text holds no backslashes.
        /// </summary>
        private string exportNamePowerPoint = @"Microsoft PowerPoint 2007/2010 File...";
        /// <summary>
        /// Load sets this from ExportTypeHtmlFile in Export.
        /// </summary>
        private string exportNameHtml = "HTML File...";
		/// <summary>
		/// Load sets this from ExportTypeMhtFile in Export.
		/// </summary>
		private string exportNameMht = "MHT Web Archive...";
		/// <summary>
		/// Load sets this from ExportTypeTxtFile; the element name is shorter than this field's
		/// name.
		/// </summary>
		private string exportNameText = "Text File...";
		/// <summary>
		/// Load sets this from ExportTypeRtfFile in Export.
		/// </summary>
		private string exportNameRtf = "Rich Text File...";
		/// <summary>
		/// Load sets this from ExportTypeWord2007File in Export.
		/// </summary>
		private string exportNameWord2007 = "Microsoft Word 2007/2010 File...";
		/// <summary>
		/// Load sets this from ExportTypeWriterFile, whose name does not follow this field's name.
		/// </summary>
		private string exportNameOdt = "OpenDocument Writer File...";
        /// <summary>
        /// Load sets this from ExportTypeExcelFile in Export.
        /// </summary>
        private string exportNameExcel = "Microsoft Excel File...";
        /// <summary>
        /// Load sets this from ExportTypeExcelXmlFile in Export.
        /// </summary>
        private string exportNameExcelXml = "Microsoft Excel Xml File...";
        /// <summary>
        /// Load sets this from ExportTypeExcel2007File in Export.
        /// </summary>
        private string exportNameExcel2007 = "Microsoft Excel 2007/2010 File...";
		/// <summary>
		/// Load sets this from ExportTypeCalcFile, not from an element named after this field.
		/// </summary>
		private string exportNameOds = "OpenDocument Calc File...";
        /// <summary>
        /// Load sets this from ExportTypeCsvFile in Export.
        /// </summary>
        private string exportNameCsv = "CSV File...";
        /// <summary>
        /// Load sets this from ExportTypeDbfFile in Export.
        /// </summary>
        private string exportNameDbf = "dBase DBF File...";
        /// <summary>
        /// Load sets this from ExportTypeXmlFile in Export.
        /// </summary>
        private string exportNameXml = "XML File...";
        /// <summary>
        /// Load sets this from ExportTypeDifFile in Export.
        /// </summary>
        private string exportNameDif = "Data Interchange Format (DIF) File...";
        /// <summary>
        /// Load sets this from ExportTypeSylkFile. Load writes this field directly instead of going
        /// through ExportNameSylk; since that setter only assigns, the result is the same.
        /// </summary>
        private string exportNameSylk = "Symbolic Link (SYLK) File...";
        /// <summary>
        /// The image format names through TIFF are set from ExportTypeBmpFile, ExportTypeGifFile,
        /// ExportTypeJpegFile, ExportTypePcxFile, ExportTypePngFile and ExportTypeTiffFile in
        /// Export.
        /// </summary>
        private string exportNameBmp = "BMP Image...";
        private string exportNameGif = "GIF Image...";
        private string exportNameJpeg = "JPEG Image...";
        private string exportNamePcx = "PCX Image...";
        private string exportNamePng = "PNG Image...";
        private string exportNameTiff = "TIFF Image...";
        /// <summary>
        /// Load sets this from ExportTypeMetafile, the only export element name without the File
        /// suffix.
        /// </summary>
        private string exportNameMetafile = "Windows Metafile...";
        /// <summary>
        /// Load sets this from ExportTypeSvgFile in Export.
        /// </summary>
        private string exportNameSvg = "Scalable Vector Graphics (SVG) File...";
        /// <summary>
        /// Load sets this from ExportTypeSvgzFile in Export.
        /// </summary>
        private string exportNameSvgz = "Compressed SVG (SVGZ) File...";
        /// <summary>
        /// Both category captions come from the Data and Image elements of PropertyMain rather than
        /// from Export.
        /// </summary>
        private string exportCategoryData = "Data";
        private string exportCategoryImage = "Image";        

        /// <summary>
        /// The two range labels are set from the From and To elements of PropertyMain.
        /// </summary>
        private string variableFrom = "From";
        private string variableTo = "To";

        /// <summary>
        /// Load sets this from Submit in the Buttons section.
        /// </summary>
        private string buttonSubmit = "Submit";
        /// <summary>
        /// Load sets this from cust_pm_reset in the Gui section, not from Buttons like the other
        /// button texts.
        /// </summary>
        private string buttonReset = "Reset";
        /// <summary>
        /// Load sets this from Close in Buttons.
        /// </summary>
        private string buttonClose = "Close";
        /// <summary>
        /// Load sets this from RemoveAll in Buttons.
        /// </summary>
        private string buttonRemoveAll = "Remove All";
        /// <summary>
        /// Load sets this from NewItem in the FormDictionaryDesigner section.
        /// </summary>
        private string buttonNewItem = "New Item";

        /// <summary>
        /// Load sets this from Bookmarks in the FormViewer section.
        /// </summary>
        private string bookmarks = "Bookmarks";
        #endregion

        #region Properties        
        /// <summary>
        /// Gets or sets string 'Print to PDF'
        /// </summary>
        public string PrintToPdf
        {
            // Returns whatever was last stored: the English default, a value from the setter, or
            // text from Load. No culture lookup happens when the value is read.
            get
            {
                return this.printToPdf;
            }
            // Stores the value unchanged with no null or empty check. A null assigned here is
            // returned as null until the setter or a later Load replaces it.
            set
            {
                this.printToPdf = value;
            }
        }

        /// <summary>
        /// Gets or sets string 'Print with Preview'
        /// </summary>
        public string PrintWithPreview
        {
            get
            {
                return this.printWithPreview;
            }
            set
            {
                this.printWithPreview = value;
            }
        }

        /// <summary>
        /// Gets or sets string 'Print without Preview'
        /// </summary>
        public string PrintWithoutPreview
        {
            get
            {
                return this.printWithoutPreview;
            }
            set
            {
                this.printWithoutPreview = value;
            }
        }

        /// <summary>
        /// Gets or sets string 'Parameters'
        /// </summary>
        public string Parameters
        {
            get
            {
                return this.parameters;
            }
            set
            {
                this.parameters = value;
            }
        }

        /// <summary>
        /// Gets or sets string 'First Page'
        /// </summary>
        public string FirstPage
        {
            get
            {
                return this.firstPage;
            }
            set
            {
                this.firstPage = value;
            }
        }

        /// <summary>
        /// Gets or sets string 'Previous Page'
        /// </summary>
        public string PreviousPage
        {
            get
            {
                return this.previousPage;
            }
            set
            {
                this.previousPage = value;
            }
        }

        /// <summary>
        /// Gets or sets string 'Next Page'
        /// </summary>
        public string NextPage
        {
            get
            {
                return this.nextPage;
            }
            set
            {
                this.nextPage = value;
            }
        }

        /// <summary>
        /// Gets or sets string 'Last Page'
        /// </summary>
        public string LastPage
        {
            get
            {
                return this.lastPage;
            }
            set
            {
                this.lastPage = value;
            }
        }

        /// <summary>
        /// Gets or sets string 'Page'
        /// </summary>
        public string Page
        {
            get
            {
                return this.page;
            }
            // Load compares element names whole, so only the Page element reaches this setter,
            // despite the word it shares with the other navigation names.
            set
            {
                this.page = value;
            }
        }

        /// <summary>
        /// Gets or sets string 'of'
        /// </summary>
        public string PageOf
        {
            // Holds only the connecting word. Any spacing or page numbers around it must be added
            // by the code that reads it.
            get
            {
                return this.pageOf;
            }
            set
            {
                this.pageOf = value;
            }
        }

        /// <summary>
        /// Gets or sets string 'Print'
        /// </summary>
        public string PrintReport
        {
            get
            {
                return this.printReport;
            }
            set
            {
                this.printReport = value;
            }
        }

        /// <summary>
        /// Gets or sets string 'Whole Report'
        /// </summary>
        public string WholeReport
        {
            get
            {
                return this.wholeReport;
            }
            set
            {
                this.wholeReport = value;
            }
        }

        /// <summary>
        /// Gets or sets string 'One Page'
        /// </summary>
        public string OnePage
        {
            get
            {
                return this.onePage;
            }
            set
            {
                this.onePage = value;
            }
        }

        /// <summary>
        /// Gets or sets string 'Save'
        /// </summary>
        public string SaveReport
        {
            get
            {
                return this.saveReport;
            }
            set
            {
                this.saveReport = value;
            }
        }

        /// <summary>
        /// Gets or sets string 'Loading...'
        /// </summary>
        public string Loading
        {
            // A replacement from Load is taken verbatim, including or omitting the ellipsis that
            // the default carries.
            get
            {
                return this.loading;
            }
            set
            {
                this.loading = value;
            }
        }

        /// <summary>
        /// Gets or sets string 'January'
        /// </summary>
        public string MonthJanuary
        {
            // The month and day names are independent properties. Nothing keeps them consistent
            // with each other or with any CultureInfo, so a partial file produces a mix of
            // languages.
            get
            {
                return this.monthJanuary;
            }
            set
            {
                this.monthJanuary = value;
            }
        }

        /// <summary>
        /// Gets or sets string 'February'
        /// </summary>
        public string MonthFebruary
        {
            get
            {
                return this.monthFebruary;
            }
            set
            {
                this.monthFebruary = value;
            }
        }    

        /// <summary>
        /// Gets or sets string 'March'
        /// </summary>
        public string MonthMarch
        {
            get
            {
                return this.monthMarch;
            }
            set
            {
                this.monthMarch = value;
            }
        }        

        /// <summary>
        /// Gets or sets string 'April'
        /// </summary>
        public string MonthApril
        {
            get
            {
                return this.monthApril;
            }
            set
            {
                this.monthApril = value;
            }
        }                

        /// <summary>
        /// Gets or sets string 'May'
        /// </summary>
        public string MonthMay
        {
            get
            {
                return this.monthMay;
            }
            set
            {
                this.monthMay = value;
            }
        }        

        /// <summary>
        /// Gets or sets string 'June'
        /// </summary>
        public string MonthJune
        {
            get
            {
                return this.monthJune;
            }
            set
            {
                this.monthJune = value;
            }
        }
        
        /// <summary>
        /// Gets or sets string 'July'
        /// </summary>
        public string MonthJuly
        {
            get
            {
                return this.monthJuly;
            }
            set
            {
                this.monthJuly = value;
            }
        }        

        /// <summary>
        /// Gets or sets string 'August'
        /// </summary>
        public string MonthAugust
        {
            get
            {
                return this.monthAugust;
            }
            set
            {
                this.monthAugust = value;
            }
        }

        /// <summary>
        /// Gets or sets string 'September'
        /// </summary>
        public string MonthSeptember
        {
            get
            {
                return this.monthSeptember;
            }
            set
            {
                this.monthSeptember = value;
            }
        }        

        /// <summary>
        /// Gets or sets string 'October'
        /// </summary>
        public string MonthOctober
        {
            get
            {
                return this.monthOctober;
            }
            set
            {
                this.monthOctober = value;
            }
        }

        /// <summary>
        /// Gets or sets string 'November'
        /// </summary>
        public string MonthNovember
        {
            get
            {
                return this.monthNovember;
            }
            set
            {
                this.monthNovember = value;
            }
        }

        /// <summary>
        /// Gets or sets string 'December'
        /// </summary>
        public string MonthDecember
        {
            get
            {
                return this.monthDecember;
            }
            set
            {
                this.monthDecember = value;
            }
        }

        /// <summary>
        /// Gets or sets string 'Monday'
        /// </summary>
        public string DayMonday
        {
            get
            {
                return this.dayMonday;
            }
            set
            {
                this.dayMonday = value;
            }
        }

        /// <summary>
        /// Gets or sets string 'Tuesday'
        /// </summary>
        public string DayTuesday
        {
            get
            {
                return this.dayTuesday;
            }
            set
            {
                this.dayTuesday = value;
            }
        }        

        /// <summary>
        /// Gets or sets string 'Wednesday'
        /// </summary>
        public string DayWednesday
        {
            get
            {
                return this.dayWednesday;
            }
            set
            {
                this.dayWednesday = value;
            }
        }        

        /// <summary>
        /// Gets or sets string 'Thursday'
        /// </summary>
        public string DayThursday
        {
            get
            {
                return this.dayThursday;
            }
            set
            {
                this.dayThursday = value;
            }
        }        

        /// <summary>
        /// Gets or sets string 'Friday'
        /// </summary>
        public string DayFriday
        {
            get
            {
                return this.dayFriday;
            }
            set
            {
                this.dayFriday = value;
            }
        }        

        /// <summary>
        /// Gets or sets string 'Saturday'
        /// </summary>
        public string DaySaturday
        {
            get
            {
                return this.daySaturday;
            }
            set
            {
                this.daySaturday = value;
            }
        }

        /// <summary>
        /// Gets or sets string 'Sunday'
        /// </summary>
        public string DaySunday
        {
            get
            {
                return this.daySunday;
            }
            set
            {
                this.daySunday = value;
            }
        }        

        /// <summary>
        /// Gets or sets string 'Today'
        /// </summary>
        public string TodayDate
        {
            get
            {
                return this.todayDate;
            }
            set
            {
                this.todayDate = value;
            }
        }

        /// <summary>
        /// Gets or sets string descripton 'Document File...'
        /// </summary>
        public string ExportNameDocument
        {
            get
            {
                return this.exportNameDocument;
            }
            set
            {
                this.exportNameDocument = value;
            }
        }

        /// <summary>
        /// Gets or sets string descripton 'Adobe PDF File...'
        /// </summary>
        public string ExportNamePdf
        {
            get
            {
                return this.exportNamePdf;
            }
            set
            {
                this.exportNamePdf = value;
            }
        }

        /// <summary>
        /// Gets or sets string descripton 'Microsoft XPS File...'
        /// </summary>
        public string ExportNameXps
        {
            get
            {
                return this.exportNameXps;
            }
            set
            {
                this.exportNameXps = value;
            }
        }

        /// <summary>
        /// Gets or sets string descripton 'Microsoft PowerPoint 2007/2010 File...'
        /// </summary>
        public string ExportNamePowerPoint
        {
            get
            {
                return this.exportNamePowerPoint;
            }
            set
            {
                this.exportNamePowerPoint = value;
            }
        }

        /// <summary>
        /// Gets or sets string descripton 'HTML File...'
        /// </summary>
        public string ExportNameHtml
        {
            get
            {
                return this.exportNameHtml;
            }
            set
            {
                this.exportNameHtml = value;
            }
        }

        /// <summary>
        /// Gets or sets string descripton 'MHT Web Archive...'
        /// </summary>
        public string ExportNameMht
        {
            get
            {
                return this.exportNameMht;
            }
            set
            {
                this.exportNameMht = value;
            }
        }        

		/// <summary>
		/// Gets or sets string descripton 'Text File...'
		/// </summary>
		public string ExportNameText
		{
			get
			{
				return this.exportNameText;
			}
			set
			{
				this.exportNameText = value;
			}
		}

		/// <summary>
		/// Gets or sets string descripton 'Rich Text File...'
		/// </summary>
		public string ExportNameRtf
		{
			get
			{
				return this.exportNameRtf;
			}
			set
			{
				this.exportNameRtf = value;
			}
		}

		/// <summary>
		/// Gets or sets string descripton 'Microsoft Word 2007/2010 File...'
		/// </summary>
		public string ExportNameWord2007
		{
			get
			{
				return this.exportNameWord2007;
			}
			set
			{
				this.exportNameWord2007 = value;
			}
		}

		/// <summary>
		/// Gets or sets string descripton 'OpenDocument Writer File...'
		/// </summary>
		public string ExportNameOdt
		{
			get
			{
				return this.exportNameOdt;
			}
			set
			{
				this.exportNameOdt = value;
			}
		}		

        /// <summary>
        /// Gets or sets string descripton 'Microsoft Excel File...'
        /// </summary>
        public string ExportNameExcel
        {
            get
            {
                return this.exportNameExcel;
            }
            set
            {
                this.exportNameExcel = value;
            }
        }

        /// <summary>
        /// Gets or sets string descripton 'Microsoft Excel xml File...'
        /// </summary>
        public string ExportNameExcelXml
        {
            get
            {
                return this.exportNameExcelXml;
            }
            set
            {
                this.exportNameExcelXml = value;
            }
        }

        /// <summary>
        /// Gets or sets string descripton 'Microsoft Excel 2007/2010 File...'
        /// </summary>
        public string ExportNameExcel2007
        {
            get
            {
                return this.exportNameExcel2007;
            }
            set
            {
                this.exportNameExcel2007 = value;
            }
        }

		/// <summary>
		/// Gets or sets string descripton 'OpenDocument Calc File...'
		/// </summary>
		public string ExportNameOds
		{
			get
			{
				return this.exportNameOds;
			}
			set
			{
				this.exportNameOds = value;
			}
		}        

        /// <summary>
        /// Gets or sets string descripton 'CSV File...'
        /// </summary>
        public string ExportNameCsv
        {
            get
            {
                return this.exportNameCsv;
            }
            set
            {
                this.exportNameCsv = value;
            }
        }

        /// <summary>
        /// Gets or sets string descripton 'dBase DBF File...'
        /// </summary>
        public string ExportNameDbf
        {
            get
            {
                return this.exportNameDbf;
            }
            set
            {
                this.exportNameDbf = value;
            }
        }

        /// <summary>
        /// Gets or sets string descripton 'XML File...'
        /// </summary>
        public string ExportNameXml
        {
            get
            {
                return this.exportNameXml;
            }
            set
            {
                this.exportNameXml = value;
            }
        }

        /// <summary>
        /// Gets or sets string descripton 'Data Interchange Format (DIF) File...'
        /// </summary>
        public string ExportNameDif
        {
            get
            {
                return this.exportNameDif;
            }
            set
            {
                this.exportNameDif = value;
            }
        }

        /// <summary>
        /// Gets or sets string descripton 'Symbolic Link (SYLK) File...'
        /// </summary>
        public string ExportNameSylk
        {
            get
            {
                return this.exportNameSylk;
            }
            // This setter is bypassed by Load, which assigns the backing field directly; code that
            // changes this setter will not affect values read from XML.
            set
            {
                this.exportNameSylk = value;
            }
        }

        /// <summary>
        /// Gets or sets string descripton 'BMP Image...'
        /// </summary>
        public string ExportNameBmp
        {
            get
            {
                return this.exportNameBmp;
            }
            set
            {
                this.exportNameBmp = value;
            }
        }

        /// <summary>
        /// Gets or sets string descripton 'GIF Image...'
        /// </summary>
        public string ExportNameGif
        {
            get
            {
                return this.exportNameGif;
            }
            set
            {
                this.exportNameGif = value;
            }
        }

        /// <summary>
        /// Gets or sets string descripton 'JPEG Image...'
        /// </summary>
        public string ExportNameJpeg
        {
            get
            {
                return this.exportNameJpeg;
            }
            set
            {
                this.exportNameJpeg = value;
            }
        }

        /// <summary>
        /// Gets or sets string descripton 'PCX Image...'
        /// </summary>
        public string ExportNamePcx
        {
            get
            {
                return this.exportNamePcx;
            }
            set
            {
                this.exportNamePcx = value;
            }
        }

        /// <summary>
        /// Gets or sets string descripton 'PNG Image...'
        /// </summary>
        public string ExportNamePng
        {
            get
            {
                return this.exportNamePng;
            }
            set
            {
                this.exportNamePng = value;
            }
        }

        /// <summary>
        /// Gets or sets string descripton 'TIFF Image...'
        /// </summary>
        public string ExportNameTiff
        {
            get
            {
                return this.exportNameTiff;
            }
            set
            {
                this.exportNameTiff = value;
            }
        }

        /// <summary>
        /// Gets or sets string descripton 'Windows Metafile...'
        /// </summary>
        public string ExportNameMetafile
        {
            get
            {
                return this.exportNameMetafile;
            }
            set
            {
                this.exportNameMetafile = value;
            }
        }
        /// <summary>
        /// Gets or sets string descripton 'Scalable Vector Graphics (SVG) File...'
        /// </summary>
        public string ExportNameSvg
        {
            get
            {
                return this.exportNameSvg;
            }
            set
            {
                this.exportNameSvg = value;
            }
        }

        /// <summary>
        /// Gets or sets string descripton 'Compressed SVG (SVGZ) File...'
        /// </summary>
        public string ExportNameSvgz
        {
            get
            {
                return this.exportNameSvgz;
            }
            set
            {
                this.exportNameSvgz = value;
            }
        }

        /// <summary>
        /// Gets or sets 'Data' category name
        /// </summary>
        public string ExportCategoryData
        {
            get
            {
                return this.exportCategoryData;
            }
            set
            {
                this.exportCategoryData = value;
            }
        }

        /// <summary>
        /// Gets or sets 'Image' category name
        /// </summary>
        public string ExportCategoryImage
        {
            get
            {
                return this.exportCategoryImage;
            }
            set
            {
                this.exportCategoryImage = value;
            }
        }                

        /// <summary>
        /// Gets or sets 'From' variable name
        /// </summary>
        public string VariableFrom
        {
            get
            {
                return this.variableFrom;
            }
            set
            {
                this.variableFrom = value;
            }
        }

        /// <summary>
        /// Gets or sets TO variable name
        /// </summary>
        public string VariableTo
        {
            get
            {
                return this.variableTo;
            }
            set
            {
                this.variableTo = value;
            }
        }

        /// <summary>
        /// Gets or sets 'submit' button name
        /// </summary>
        public string ButtonSubmit
        {
            get
            {
                return this.buttonSubmit;
            }
            set
            {
                this.buttonSubmit = value;
            }
        }

        /// <summary>
        /// Gets or sets 'reset button' name
        /// </summary>
        public string ButtonReset
        {
            get
            {
                return this.buttonReset;
            }
            set
            {
                this.buttonReset = value;
            }
        }

        /// <summary>
        /// Gets or sets 'close button' name
        /// </summary>
        public string ButtonClose
        {
            get
            {
                return this.buttonClose;
            }
            set
            {
                this.buttonClose = value;
            }
        }

        /// <summary>
        /// Gets or sets 'remove all' button name
        /// </summary>
        public string ButtonRemoveAll
        {
            get
            {
                return this.buttonRemoveAll;
            }
            set
            {
                this.buttonRemoveAll = value;
            }
        }

        /// <summary>
        /// Gets or sets 'new item' button name
        /// </summary>
        public string ButtonNewItem
        {
            get
            {
                return this.buttonNewItem;
            }
            set
            {
                this.buttonNewItem = value;
            }
        }        

        /// <summary>
        /// Gets or sets 'bookmarks' name
        /// </summary>
        public string Bookmarks
        {
            get
            {
                return this.bookmarks;
            }
            // Like every setter here, it raises no change notification. A consumer that already
            // read the old text keeps it until it reads the property again.
            set
            {
                this.bookmarks = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Opens an existing file read-only and parses it with the Stream overload. FileMode.Open
        /// makes a missing path throw before anything is read, so every property keeps its value.
        /// </summary>
        public void Load(string file)
        {
            // The stream opened here is closed here, because the Stream overload never closes what
            // it is given.
            System.IO.FileStream stream = new System.IO.FileStream(file, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            this.Load(stream);
            stream.Close();
        }

        /// <summary>
        /// Reads localization XML from the stream's current position and copies recognized texts
        /// into the properties. The stream is left open for the caller. Element names are compared
        /// case-sensitively and whole, and unknown elements are skipped. A repeated element simply
        /// overwrites the value set by the earlier one.
        /// </summary>
        public void Load(System.IO.Stream stream)
        {
            // Saved so that the finally block can restore the application culture whether parsing
            // succeeds or throws.
            System.Globalization.CultureInfo cultureOld = System.Windows.Forms.Application.CurrentCulture;
            try
            {
                // Parsing runs under a fixed en-US culture with user overrides turned off (the
                // false argument). Any culture-sensitive handling during the read therefore does
                // not depend on the machine's regional settings.
                System.Windows.Forms.Application.CurrentCulture = new System.Globalization.CultureInfo("en-US", false);

                // XmlTextReader only reads forward, so each section is handled in one pass with no
                // way to go back to an earlier node.
                System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(stream);
                // With no resolver, external DTDs or entities that the document refers to are not
                // fetched.
                reader.XmlResolver = null;
                // These two reads move past the first nodes, such as an XML declaration.
                // IsStartElement then skips remaining non-content nodes and tests whether the
                // reader is on the root. If the root element were the very first node, the reader
                // would already be inside it and the check would fail.
                reader.Read();
                reader.Read();

                // If the root is not Localization, the method returns without error and every
                // property keeps its current value.
                if (reader.IsStartElement() && (reader.Name == "Localization"))
                {
                    // Moves off the Localization start tag; the Read in the loop header then takes
                    // the node after that.
                    reader.Read();
                    // Outer scan over the rest of the document. Each node's name is compared with
                    // the known section names, and a match hands control to an inner loop that
                    // consumes that section up to its end tag. Nodes outside known sections fail
                    // every test and are passed over.
                    while (reader.Read())
                    {
                        #region Viewer
                        // The viewer section supplies the navigation, print, save and loading
                        // captions plus the month and day names and the today label.
                        if (reader.Name == "A_WebViewer")
                        {
                            // Every section below uses the same loop shape: read node by node,
                            // skip nameless nodes, assign on a known child name, and stop at the
                            // section's own end tag. If that end tag never appears, the loop runs
                            // to the end of the stream, which also ends the outer loop.
                            while (reader.Read())
                            {
                                // Text and whitespace nodes have an empty Name, so only elements
                                // and end tags reach the name comparisons.
                                if (reader.Name.Length > 0)
                                {
                                    // ReadString returns the text content of the current element
                                    // and advances through it. For example, with the reader on
                                    // <PrintWithoutPreview>Quick print</PrintWithoutPreview>, the
                                    // property becomes "Quick print" and the next Read continues
                                    // after that element.
                                    if (reader.Name == "PrintWithoutPreview")
                                        this.PrintWithoutPreview = reader.ReadString();

                                    else if (reader.Name == "FirstPage")
                                        this.FirstPage = reader.ReadString();

                                    else if (reader.Name == "LastPage")
                                        this.LastPage = reader.ReadString();

                                    else if (reader.Name == "NextPage")
                                        this.NextPage = reader.ReadString();

                                    else if (reader.Name == "OnePage")
                                        this.OnePage = reader.ReadString();

                                    else if (reader.Name == "Page")
                                        this.Page = reader.ReadString();

                                    else if (reader.Name == "PageOf")
                                        this.PageOf = reader.ReadString();

                                    else if (reader.Name == "PreviousPage")
                                        this.PreviousPage = reader.ReadString();

                                    else if (reader.Name == "PrintReport")
                                        this.PrintReport = reader.ReadString();

                                    else if (reader.Name == "PrintToPdf")
                                        this.PrintToPdf = reader.ReadString();

                                    else if (reader.Name == "PrintWithPreview")
                                        this.PrintWithPreview = reader.ReadString();

                                    else if (reader.Name == "SaveReport")
                                        this.SaveReport = reader.ReadString();

                                    else if (reader.Name == "WholeReport")
                                        this.WholeReport = reader.ReadString();

                                    else if (reader.Name == "Loading")
                                        this.Loading = reader.ReadString();

                                    else if (reader.Name == "MonthJanuary")
                                        this.MonthJanuary = reader.ReadString();

                                    else if (reader.Name == "MonthFebruary")
                                        this.MonthFebruary = reader.ReadString();

                                    else if (reader.Name == "MonthMarch")
                                        this.MonthMarch = reader.ReadString();

                                    else if (reader.Name == "MonthApril")
                                        this.MonthApril = reader.ReadString();

                                    else if (reader.Name == "MonthMay")
                                        this.MonthMay = reader.ReadString();

                                    else if (reader.Name == "MonthJune")
                                        this.MonthJune = reader.ReadString();

                                    else if (reader.Name == "MonthJuly")
                                        this.MonthJuly = reader.ReadString();

                                    else if (reader.Name == "MonthAugust")
                                        this.MonthAugust = reader.ReadString();

                                    else if (reader.Name == "MonthSeptember")
                                        this.MonthSeptember = reader.ReadString();

                                    else if (reader.Name == "MonthOctober")
                                        this.MonthOctober = reader.ReadString();

                                    else if (reader.Name == "MonthNovember")
                                        this.MonthNovember = reader.ReadString();

                                    else if (reader.Name == "MonthDecember")
                                        this.MonthDecember = reader.ReadString();

                                    else if (reader.Name == "DayMonday")
                                        this.DayMonday = reader.ReadString();

                                    else if (reader.Name == "DayTuesday")
                                        this.DayTuesday = reader.ReadString();

                                    else if (reader.Name == "DayWednesday")
                                        this.DayWednesday = reader.ReadString();

                                    else if (reader.Name == "DayThursday")
                                        this.DayThursday = reader.ReadString();

                                    else if (reader.Name == "DayFriday")
                                        this.DayFriday = reader.ReadString();

                                    else if (reader.Name == "DaySaturday")
                                        this.DaySaturday = reader.ReadString();

                                    else if (reader.Name == "DaySunday")
                                        this.DaySunday = reader.ReadString();

                                    else if (reader.Name == "TodayDate")
                                        this.TodayDate = reader.ReadString();

                                    else if ((reader.Name == "A_WebViewer")
                                        && (reader.NodeType == System.Xml.XmlNodeType.EndElement))
                                        break;
                                }
                            }

                        }
                        else if (reader.Name == "FormViewer")
                        {
                            // FormViewer supplies only the document export name and the bookmarks
                            // caption; all its other children are ignored.
                            while (reader.Read())
                            {
                                if (reader.Name.Length > 0)
                                {
                                    // The element here is DocumentFile rather than an ExportType
                                    // name, even though it feeds ExportNameDocument.
                                    if (reader.Name == "DocumentFile")
                                        this.ExportNameDocument = reader.ReadString();

                                    else if (reader.Name == "Bookmarks")
                                        this.Bookmarks = reader.ReadString();

                                    else if ((reader.Name == "FormViewer")
                                        && (reader.NodeType == System.Xml.XmlNodeType.EndElement))
                                        break;
                                }
                            }
                        }
                        #endregion

                        #region Export
                        else if (reader.Name == "Export")
                        {
                            // Export children named ExportType followed by a format and File map
                            // to the export captions, with ExportTypeMetafile as the one name that
                            // breaks that pattern.
                            while (reader.Read())
                            {
                                if (reader.Name.Length > 0)
                                {
                                    // For example, <ExportTypePdfFile>PDF
                                    // file...</ExportTypePdfFile> makes ExportNamePdf return that
                                    // text. An export name absent from the file keeps its earlier
                                    // value.
                                    if (reader.Name == "ExportTypePdfFile")
                                        this.ExportNamePdf = reader.ReadString();

                                    else if (reader.Name == "ExportTypeXpsFile")
                                        this.ExportNameXps = reader.ReadString();

                                    else if (reader.Name == "ExportTypePpt2007File")
                                        this.ExportNamePowerPoint = reader.ReadString();

                                    else if (reader.Name == "ExportTypeHtmlFile")
                                        this.ExportNameHtml = reader.ReadString();

                                    else if (reader.Name == "ExportTypeMhtFile")
                                        this.ExportNameMht = reader.ReadString();

                                    else if (reader.Name == "ExportTypeTxtFile")
                                        this.ExportNameText = reader.ReadString();

                                    else if (reader.Name == "ExportTypeRtfFile")
                                        this.ExportNameRtf = reader.ReadString();

                                    else if (reader.Name == "ExportTypeWord2007File")
                                        this.ExportNameWord2007 = reader.ReadString();

                                    else if (reader.Name == "ExportTypeWriterFile")
                                        this.ExportNameOdt = reader.ReadString();

                                    else if (reader.Name == "ExportTypeExcelFile")
                                        this.ExportNameExcel = reader.ReadString();

                                    else if (reader.Name == "ExportTypeExcelXmlFile")
                                        this.ExportNameExcelXml = reader.ReadString();

                                    else if (reader.Name == "ExportTypeExcel2007File")
                                        this.ExportNameExcel2007 = reader.ReadString();

                                    else if (reader.Name == "ExportTypeCalcFile")
                                        this.ExportNameOds = reader.ReadString();

                                    else if (reader.Name == "ExportTypeCsvFile")
                                        this.ExportNameCsv = reader.ReadString();

                                    else if (reader.Name == "ExportTypeDbfFile")
                                        this.ExportNameDbf = reader.ReadString();

                                    else if (reader.Name == "ExportTypeXmlFile")
                                        this.ExportNameXml = reader.ReadString();

                                    else if (reader.Name == "ExportTypeDifFile")
                                        this.ExportNameDif = reader.ReadString();

                                    else if (reader.Name == "ExportTypeSylkFile")
                                        this.exportNameSylk = reader.ReadString();

                                    else if (reader.Name == "ExportTypeBmpFile")
                                        this.ExportNameBmp = reader.ReadString();

                                    else if (reader.Name == "ExportTypeGifFile")
                                        this.ExportNameGif = reader.ReadString();

                                    else if (reader.Name == "ExportTypeJpegFile")
                                        this.ExportNameJpeg = reader.ReadString();

                                    else if (reader.Name == "ExportTypePcxFile")
                                        this.ExportNamePcx = reader.ReadString();

                                    else if (reader.Name == "ExportTypePngFile")
                                        this.ExportNamePng = reader.ReadString();

                                    else if (reader.Name == "ExportTypeTiffFile")
                                        this.ExportNameTiff = reader.ReadString();

                                    else if (reader.Name == "ExportTypeSvgFile")
                                        this.ExportNameSvg = reader.ReadString();

                                    else if (reader.Name == "ExportTypeSvgzFile")
                                        this.ExportNameSvgz = reader.ReadString();

                                    else if (reader.Name == "ExportTypeMetafile")
                                        this.ExportNameMetafile = reader.ReadString();

                                    else if ((reader.Name == "Export")
                                        && (reader.NodeType == System.Xml.XmlNodeType.EndElement))
                                        break;
                                }
                            }
                        }
                        #endregion

                        #region Parameters
                        else if (reader.Name == "PropertyMain")
                        {
                            // PropertyMain supplies the two export category names, the From and To
                            // range labels and the Parameters caption.
                            while (reader.Read())
                            {
                                if (reader.Name.Length > 0)
                                {
                                    // These short child names (Data, Image, From, To) are acted on
                                    // only inside PropertyMain; the outer loop does not test for
                                    // them, so the same names elsewhere are ignored.
                                    if (reader.Name == "Data")
                                        this.ExportCategoryData = reader.ReadString();

                                    else if (reader.Name == "Image")
                                        this.ExportCategoryImage = reader.ReadString();

                                    else if (reader.Name == "From")
                                        this.VariableFrom = reader.ReadString();

                                    else if (reader.Name == "To")
                                        this.VariableTo = reader.ReadString();

                                    else if (reader.Name == "Parameters")
                                        this.Parameters = reader.ReadString();

                                    else if ((reader.Name == "PropertyMain")
                                        && (reader.NodeType == System.Xml.XmlNodeType.EndElement))
                                        break;
                                }
                            }
                        }
                        #endregion

                        #region Buttons
                        else if (reader.Name == "Buttons")
                        {
                            // Buttons supplies only Submit, RemoveAll and Close. ButtonReset and
                            // ButtonNewItem come from the Gui and FormDictionaryDesigner sections
                            // instead.
                            while (reader.Read())
                            {
                                if (reader.Name.Length > 0)
                                {
                                    if (reader.Name == "Submit")
                                        this.ButtonSubmit = reader.ReadString();

                                    else if (reader.Name == "RemoveAll")
                                        this.ButtonRemoveAll = reader.ReadString();

                                    else if (reader.Name == "Close")
                                        this.ButtonClose = reader.ReadString();

                                    else if ((reader.Name == "Buttons")
                                        && (reader.NodeType == System.Xml.XmlNodeType.EndElement))
                                        break;
                                }
                            }
                        }
                        else if (reader.Name == "Gui")
                        {
                            // Gui has a single recognized child, cust_pm_reset, whose text becomes
                            // ButtonReset.
                            while (reader.Read())
                            {
                                if (reader.Name.Length > 0)
                                {
                                    if (reader.Name == "cust_pm_reset")
                                        this.ButtonReset = reader.ReadString();

                                    else if ((reader.Name == "Gui")
                                        && (reader.NodeType == System.Xml.XmlNodeType.EndElement))
                                        break;
                                }
                            }
                        }
                        else if (reader.Name == "FormDictionaryDesigner")
                        {
                            // FormDictionaryDesigner contributes only NewItem, whose text becomes
                            // ButtonNewItem.
                            while (reader.Read())
                            {
                                if (reader.Name.Length > 0)
                                {
                                    if (reader.Name == "NewItem")
                                        this.ButtonNewItem = reader.ReadString();

                                    else if ((reader.Name == "FormDictionaryDesigner")
                                        && (reader.NodeType == System.Xml.XmlNodeType.EndElement))
                                        break;
                                }
                            }
                        }
                        #endregion
                    }
                }
            }
            finally
            {
                // Restores the culture saved before parsing, including when the XML is malformed
                // and the reader throws. Properties already assigned before the failure keep their
                // new values.
                System.Windows.Forms.Application.CurrentCulture = cultureOld;
            }
        }
        #endregion
    }
}
