using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Stimulsoft.Base;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Xbap;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Viewer
{
    /// <summary>
    /// Represents the viewer for WPF.
    /// </summary>
    public partial class StiWpfViewerControl : UserControl, IStiViewerControl, IStiThemeCustom, IStiParentPopup
    {
        #region Properties
        /// <summary>
        /// Gets and sets the value, so that, the close button was available or not.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsCloseEnabled
        {
            // Browsable(false) and DesignerSerializationVisibility.Hidden keep this out of the
            // property grid and out of designer-written code. It is meant to be set from code,
            // markup or a binding rather than through the designer.
            get
            {
                // The value lives in IsCloseEnabledProperty rather than a field, so bindings,
                // styles and triggers can supply it. The cast assumes the property was registered
                // with type bool and a bool default, because GetValue returns object.
                return (bool)GetValue(IsCloseEnabledProperty);
            }
            set
            {
                // WPF bindings and markup set the dependency property through SetValue directly
                // and bypass this wrapper. Logic added here would therefore not run for them; it
                // belongs in the property's metadata callbacks.
                SetValue(IsCloseEnabledProperty, value);
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator, to the button that prints the report.
        /// </summary>
        public static string LocalizationReportPrint
        {
            get
            {
                // Every read calls StiLocalization.Get again and nothing is cached, so the text
                // follows whatever localization is active at the moment of the read. A control
                // that read it earlier keeps the old text until it reads it again. Captions for
                // toolbar actions pass through StiHint.CreateHint, while export format names,
                // panel titles, navigation captions and Close are returned as StiLocalization
                // gives them. New captions should follow the group they belong to.
                return StiHint.CreateHint(StiLocalization.Get("FormViewer", "Print"));
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the button of opening of the report.
        /// </summary>
        public static string LocalizationReportOpen
        {
            get
            {
                // The property is static, so it cannot depend on a particular viewer. All
                // instances in the process read the same caption from the same localization.
                return StiHint.CreateHint(StiLocalization.Get("FormViewer", "Open"));
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the button which is intended for saving reports.
        /// </summary>
        public static string LocalizationReportSave
        {
            get
            {
                return StiHint.CreateHint(StiLocalization.Get("FormViewer", "Save"));
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the button of sending the report by the e-mail.
        /// </summary>
        public static string LocalizationReportSendEMail
        {
            get
            {
                return StiHint.CreateHint(StiLocalization.Get("FormViewer", "SendEMail"));
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the item of the menu which is intended for saving of report in the format of document STI.
        /// </summary>
        public static string LocalizationReportSaveDocument
        {
            get
            {
                // The native document entry is read from FormViewer under "DocumentFile", while
                // every other save format reads an "ExportType…" key from the Export section.
                return StiLocalization.Get("FormViewer", "DocumentFile");
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the item of the menu which is intended for saving of report in the format of document PDF.
        /// </summary>
        public static string LocalizationReportSavePdf
        {
            get
            {
                return StiLocalization.Get("Export", "ExportTypePdfFile");
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the item of the menu which is intended for saving of report in the format of document XPS.
        /// </summary>
        public static string LocalizationReportSaveXps
        {
            get
            {
                return StiLocalization.Get("Export", "ExportTypeXpsFile");
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the item of the menu which is intended for saving of report in the format of document Microsoft PowerPoint, which uses XML.
        /// </summary>
        public static string LocalizationReportSavePpt2007
        {
            get
            {
                return StiLocalization.Get("Export", "ExportTypePpt2007File");
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the item of the menu which is intended for saving of report in the format of document HTML.
        /// </summary>
        public static string LocalizationReportSaveHtml
        {
            get
            {
                return StiLocalization.Get("Export", "ExportTypeHtmlFile");
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the item of the menu which is intended for saving of report in the format of document MHT.
        /// </summary>
        public static string LocalizationReportSaveMht
        {
            get
            {
                return StiLocalization.Get("Export", "ExportTypeMhtFile");
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the item of the menu which is intended for saving of report in the format of document text.
        /// </summary>
        public static string LocalizationReportSaveText
        {
            get
            {
                // The text format key is "ExportTypeTxtFile", although the property says Text.
                return StiLocalization.Get("Export", "ExportTypeTxtFile");
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the element of the menu which is intended for saving of report in the RTF document format.
        /// </summary>
        public static string LocalizationReportSaveRtf
        {
            get
            {
                return StiLocalization.Get("Export", "ExportTypeRtfFile");
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the element of the menu which is intended for saving of report in the Microsoft Word document format, which uses XML.
        /// </summary>
        public static string LocalizationReportSaveWord2007
        {
            get
            {
                return StiLocalization.Get("Export", "ExportTypeWord2007File");
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the element of the menu which is intended for saving of report in the Open Document Writer format.
        /// </summary>
        public static string LocalizationReportSaveOpenDocumentWriter
        {
            get
            {
                // The Open Document writer key is "ExportTypeWriterFile" and the calc key below is
                // "ExportTypeCalcFile". Neither contains "OpenDocument", so the property names
                // cannot be used to derive the keys.
                return StiLocalization.Get("Export", "ExportTypeWriterFile");
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the element of the menu which is intended for saving of report in the Microsoft Excel format.
        /// </summary>
        public static string LocalizationReportSaveExcel
        {
            get
            {
                return StiLocalization.Get("Export", "ExportTypeExcelFile");
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the item of the menu which is intended for saving of report in the Microsoft Excel format, which uses XML.
        /// </summary>
        public static string LocalizationReportSaveExcelXml
        {
            get
            {
                return StiLocalization.Get("Export", "ExportTypeExcelXmlFile");
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the item of the menu which is intended for saving of report in the Microsoft Excel 2007 format.
        /// </summary>
        public static string LocalizationReportSaveExcel2007
        {
            get
            {
                return StiLocalization.Get("Export", "ExportTypeExcel2007File");
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the item of the menu which is intended for saving of report in the Open Document Calc format.
        /// </summary>
        public static string LocalizationReportSaveOpenDocumentCalc
        {
            get
            {
                return StiLocalization.Get("Export", "ExportTypeCalcFile");
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the item of the menu which is intended for saving of report in the format of document database.
        /// </summary>
        public static string LocalizationReportSaveData
        {
            get
            {
                // The Data caption is read from PropertyMain rather than Export. It returns
                // whatever that general entry holds and not an export-type string, so it follows
                // any change to the PropertyMain text.
                return StiLocalization.Get("PropertyMain", "Data");
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the item of the menu which is intended for saving of report in CSV format.
        /// </summary>
        public static string LocalizationReportSaveCsv
        {
            get
            {
                return StiLocalization.Get("Export", "ExportTypeCsvFile");
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the item of the menu which is intended for saving of report in the DBF format.
        /// </summary>
        public static string LocalizationReportSaveDbf
        {
            get
            {
                return StiLocalization.Get("Export", "ExportTypeDbfFile");
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the item of the menu which is intended for saving of report in the XML format.
        /// </summary>
        public static string LocalizationReportSaveXml
        {
            get
            {
                return StiLocalization.Get("Export", "ExportTypeXmlFile");
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the item of the menu which is intended for saving of report in the DIF format.
        /// </summary>
        public static string LocalizationReportSaveDif
        {
            get
            {
                return StiLocalization.Get("Export", "ExportTypeDifFile");
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the item of the menu which is intended for saving of report in the SYLK format.
        /// </summary>
        public static string LocalizationReportSaveSylk
        {
            get
            {
                return StiLocalization.Get("Export", "ExportTypeSylkFile");
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the item of menu which is intended for saving of report in the format of image.
        /// </summary>
        public static string LocalizationReportSaveImage
        {
            get
            {
                // Like LocalizationReportSaveData, the Image caption is read from PropertyMain and
                // not from the Export section used by the individual image formats below.
                return StiLocalization.Get("PropertyMain", "Image");
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the item of the menu which is intended for saving of report in the BMP format.
        /// </summary>
        public static string LocalizationReportSaveBmp
        {
            get
            {
                return StiLocalization.Get("Export", "ExportTypeBmpFile");
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the item of the menu which is intended for saving of report in the GIF format.
        /// </summary>
        public static string LocalizationReportSaveGif
        {
            get
            {
                return StiLocalization.Get("Export", "ExportTypeGifFile");
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the item of the menu which is intended for saving of report in the JPEG format.
        /// </summary>
        public static string LocalizationReportSaveJpeg
        {
            get
            {
                return StiLocalization.Get("Export", "ExportTypeJpegFile");
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the item of the menu which is intended for saving of report in the PCX format.
        /// </summary>
        public static string LocalizationReportSavePcx
        {
            get
            {
                return StiLocalization.Get("Export", "ExportTypePcxFile");
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the item of the menu which is intended for saving of report in the format of PNG.
        /// </summary>
        public static string LocalizationReportSavePng
        {
            get
            {
                return StiLocalization.Get("Export", "ExportTypePngFile");
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the item of the menu which is intended for saving of report in the format of TIFF.
        /// </summary>
        public static string LocalizationReportSaveTiff
        {
            get
            {
                return StiLocalization.Get("Export", "ExportTypeTiffFile");
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the item of the menu which is intended for saving of report in the Microsoft Windows Metafile format.
        /// </summary>
        public static string LocalizationReportSaveMetafile
        {
            get
            {
                // The key is "ExportTypeMetafile", without the "File" suffix that the other export
                // keys carry. Adding the suffix would look up a different entry.
                return StiLocalization.Get("Export", "ExportTypeMetafile");
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the item of the menu which is intended for saving of report in the SVG format.
        /// </summary>
        public static string LocalizationReportSaveSvg
        {
            get
            {
                return StiLocalization.Get("Export", "ExportTypeSvgFile");
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the item of the menu which is intended for saving of report in the SVGZ format.
        /// </summary>
        public static string LocalizationReportSaveSvgz
        {
            get
            {
                return StiLocalization.Get("Export", "ExportTypeSvgzFile");
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the button, which is intended for adding report pages.
        /// </summary>
        public static string LocalizationPageNew
        {
            get
            {
                return StiHint.CreateHint(StiLocalization.Get("FormViewer", "PageNew"));
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the button, which is intended for deleting the report pages.
        /// </summary>
        public static string LocalizationPageDelete
        {
            get
            {
                return StiHint.CreateHint(StiLocalization.Get("FormViewer", "PageDelete"));
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator, to the button which is intended for changing the page size.
        /// </summary>
        public static string LocalizationPageSize
        {
            get
            {
                return StiHint.CreateHint(StiLocalization.Get("FormViewer", "PageSize"));
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the button, which is intended for opening search panel.
        /// </summary>
        public static string LocalizationToolFind
        {
            get
            {
                return StiHint.CreateHint(StiLocalization.Get("FormViewer", "Find"));
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the button, which is intended for changing the work with the mode editor.
        /// </summary>
        public static string LocalizationToolEditor
        {
            get
            {
                return StiHint.CreateHint(StiLocalization.Get("FormViewer", "Editor"));
            }
        }
    
        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the button, which is intended for one page.
        /// </summary>
        public static string LocalizationZoomOnePage
        {
            get
            {
                return StiHint.CreateHint(StiLocalization.Get("FormViewer", "ZoomOnePage"));
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the button, which is intended for two pages.
        /// </summary>
        public static string LocalizationZoomTwoPages
        {
            get
            {
                return StiHint.CreateHint(StiLocalization.Get("FormViewer", "ZoomTwoPages"));
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the button, which is intended for viewing several pages of the report.
        /// </summary>
        public static string LocalizationZoomMultiplePages
        {
            get
            {
                return StiHint.CreateHint(StiLocalization.Get("FormViewer", "ZoomMultiplePages"));
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the button, which is intended for adaptation of the document size to the width.
        /// </summary>
        public static string LocalizationZoomPageWidth
        {
            get
            {
                return StiHint.CreateHint(StiLocalization.Get("FormViewer", "ZoomPageWidth"));
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the button, which is intended for putting the document in FullScreen mode directly.
        /// </summary>
        public static string LocalizationFullScreen
        {
            get
            {
                return StiHint.CreateHint(StiLocalization.Get("FormViewer", "FullScreen"));
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the button, which is intended for indicating matrix mode.
        /// </summary>
        public static string LocalizationDotMatrixMode
        {
            get
            {
                // The dot-matrix caption comes from the Export section, unlike every other view
                // button here, which reads FormViewer.
                return StiHint.CreateHint(StiLocalization.Get("Export", "DotMatrixMode"));
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the button, which is intended for closing the document.
        /// </summary>
        public static string LocalizationClose
        {
            get
            {
                // FormViewer "Close" is one of three separate Close entries, alongside
                // FormViewerFind "Close" and Buttons "Close". Each can be translated on its own,
                // so they are not interchangeable.
                return StiLocalization.Get("FormViewer", "Close");
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator on the panel of bookmarks of the report.
        /// </summary>
        public static string LocalizationBookmarks
        {
            get
            {
                return StiLocalization.Get("FormViewer", "Bookmarks");
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator on the panel of parameters of the report.
        /// </summary>
        public static string LocalizationParameters
        {
            get
            {
                return StiLocalization.Get("FormViewer", "Parameters");
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator on the panel which is intended for the pages of the document.
        /// </summary>
        public static string LocalizationThumbnails
        {
            get
            {
                return StiLocalization.Get("FormViewer", "Thumbnails");
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the button, which is intended for going to the first page of the document.
        /// </summary>
        public static string LocalizationPageFirst
        {
            get
            {
                return StiLocalization.Get("FormViewer", "FirstPage");
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the button, which is intended for going to the previous page of the document.
        /// </summary>
        public static string LocalizationPagePrevious
        {
            get
            {
                return StiLocalization.Get("FormViewer", "PrevPage");
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the button, which allows you passing to the indicated page of the document.
        /// </summary>
        public static string LocalizationPageGoTo
        {
            get
            {
                return StiLocalization.Get("FormViewer", "GoToPage");
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the button, which is intended for moving to the next page of the document.
        /// </summary>
        public static string LocalizationPageNext
        {
            get
            {
                return StiLocalization.Get("FormViewer", "NextPage");
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the button, which is intended for going to the last page of the document.
        /// </summary>
        public static string LocalizationPageLast
        {
            get
            {
                return StiLocalization.Get("FormViewer", "LastPage");
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the button, which is intended for defining how to the pages are represented.
        /// </summary>
        public static string LocalizationViewModeSinglePage
        {
            get
            {
                // The shortcut suffix is fixed text appended after the localized name. For
                // example, a translated "Single Page" becomes that translation followed by "
                // (Shift + F2)". These caption properties carry the shortcut themselves, unlike
                // the zoom captions, which put it only in the header tooltip.
                return StiLocalization.Get("FormViewer", "PageViewModeSinglePage") + " (Shift + F2)";
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the button, which is intended for showing pages in a row.
        /// </summary>
        public static string LocalizationViewModeContinuous
        {
            get
            {
                // The continuous view mode is given Shift + F3, next to Shift + F2 for single page
                // and Shift + F4 for multiple pages.
                return StiLocalization.Get("FormViewer", "PageViewModeContinuous") + " (Shift + F3)";
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the button, which is intended for showing several pages.
        /// </summary>
        public static string LocalizationViewModeMultiplePages
        {
            get
            {
                return StiLocalization.Get("FormViewer", "PageViewModeMultiplePages") + " (Shift + F4)";
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator in the column of the text of the search.
        /// </summary>
        public static string LocalizationFindWhat
        {
            get
            {
                // The find-panel strings come from the FormViewerFind section and are returned
                // without CreateHint.
                return StiLocalization.Get("FormViewerFind", "FindWhat");
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the button of searching of the previous page.
        /// </summary>
        public static string LocalizationFindPrevious
        {
            get
            {
                return StiLocalization.Get("FormViewerFind", "FindPrevious");
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the button of searching to the next page.
        /// </summary>
        public static string LocalizationFindNext
        {
            get
            {
                return StiLocalization.Get("FormViewerFind", "FindNext");
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the box of option you be the searching of a register.
        /// </summary>
        public static string LocalizationFindMatchCase
        {
            get
            {
                // Match case and whole word come from the Editor section and are passed through
                // CreateHint, unlike the other find-panel strings.
                return StiHint.CreateHint(StiLocalization.Get("Editor", "MatchCase"));
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the box of option of the paragraph Whole Words.
        /// </summary>
        public static string LocalizationFindMatchWholeWord
        {
            get
            {
                return StiHint.CreateHint(StiLocalization.Get("Editor", "MatchWholeWord"));
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator of the button of closing the find panel.
        /// </summary>
        public static string LocalizationFindClose
        {
            get
            {
                // This Close comes from the FormViewerFind section. It can differ from the viewer
                // Close and the generic button Close.
                return StiLocalization.Get("FormViewerFind", "Close");
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator for group FileRibbon.
        /// </summary>
        public static string LocalizationFileRibbonGroup
        {
            get
            {
                // Ribbon group captions read the MainMenu menu entries and pass them through
                // CreateHint.
                return StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuFile"));
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator for group EditRibbon.
        /// </summary>
        public static string LocalizationEditRibbonGroup
        {
            get
            {
                return StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuEdit"));
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator for group ToolsRibbon.
        /// </summary>
        public static string LocalizationToolsRibbonGroup
        {
            get
            {
                return StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuTools"));
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator for group ViewRibbon.
        /// </summary>
        public static string LocalizationViewRibbonGroup
        {
            get
            {
                return StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuView"));
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator for group PanelsRibbon.
        /// </summary>
        public static string LocalizationPanelsRibbonGroup
        {
            get
            {
                // The panels group reads "categoryPanels" from the Services section rather than
                // MainMenu, unlike the other ribbon groups.
                return StiHint.CreateHint(StiLocalization.Get("Services", "categoryPanels"));
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator of the button of data updating.
        /// </summary>
        public static string LocalizationButtonRefresh
        {
            get
            {
                // Refresh and Default (below) come from the PropertyMain section, not from
                // FormViewer.
                return StiLocalization.Get("PropertyMain", "Refresh");
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator of the button of default values restoring.
        /// </summary>
        public static string LocalizationButtonDefault
        {
            get
            {
                return StiLocalization.Get("PropertyMain", "Default");
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator of the button of closing.
        /// </summary>
        public static string LocalizationButtonClose
        {
            get
            {
                // This button caption reads the Buttons section, not FormViewer or FormViewerFind.
                return StiLocalization.Get("Buttons", "Close");
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator of the background of tool-tip window.
        /// </summary>
        public static LinearGradientBrush LinearGradientBrushSuperToolTip
        {
            get
            {
                // This returns the static field itself, so every caller and every viewer instance
                // gets the same brush object. Changing its stops or opacity through this reference
                // changes it everywhere it is used. If the brush is not frozen, WPF allows it to
                // be used only on the thread that created it.
                return linearGradientBrushSuperToolTip;
            }
        }
        #endregion        
    
        #region Properties.ToolTips
        /// <summary>
        /// Gets and sets localized string so that it be the prompt to the button, which is intended for printing report.
        /// </summary>
        public static string LocalizationReportPrintToolTip
        {
            get
            {
                // Tooltip bodies come from the HelpViewer section. Most keys match the FormViewer
                // caption keys, but several differ: ToolEditor, PageFirst, PagePrevious, PageGoTo,
                // PageNext, PageLast and the ViewMode… keys. Copy keys from this region rather
                // than from the caption properties.
                return StiLocalization.Get("HelpViewer", "Print");
            }
        }
    
        /// <summary>
        /// Gets and sets localized string so that it be the hint to the button, which is intended for opening the report.
        /// </summary>
        public static string LocalizationReportOpenToolTip
        {
            get
            {
                return StiLocalization.Get("HelpViewer", "Open");
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the hint to the button, which is intended for saving the report.
        /// </summary>
        public static string LocalizationReportSaveToolTip
        {
            get
            {
                return StiLocalization.Get("HelpViewer", "Save");
            }
        }
    
        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the button, which is intended for sending the report by the e-mail.
        /// </summary>
        public static string LocalizationReportSendEMailToolTip
        {
            get
            {
                return StiLocalization.Get("HelpViewer", "SendEMail");
            }
        }
    
        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the button, which is intended for adding report page.
        /// </summary>
        public static string LocalizationPageNewToolTip
        {
            get
            {
                return StiLocalization.Get("HelpViewer", "PageNew");
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the button, which is intended for deleting report page.
        /// </summary>
        public static string LocalizationPageDeleteToolTip
        {
            get
            {
                return StiLocalization.Get("HelpViewer", "PageDelete");
            }
        }
    
        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the button, which is intended for determining the page size.
        /// </summary>
        public static string LocalizationPageSizeToolTip
        {
            get
            {
                return StiLocalization.Get("HelpViewer", "PageSize");
            }
        }
    
        /// <summary>
        /// Gets and sets localized string so that it be the hint to the panel of bookmarks.
        /// </summary>
        public static string LocalizationBookmarksToolTip
        {
            get
            {
                return StiLocalization.Get("HelpViewer", "Bookmarks");
            }
        }
    
        /// <summary>
        /// Gets and sets localized string so that it be the hint to the panel of parameters.
        /// </summary>
        public static string LocalizationParametersToolTip
        {
            get
            {
                return StiLocalization.Get("HelpViewer", "Parameters");
            }
        }
    
        /// <summary>
        /// Gets and sets localized string so that it be the hint to the panel, which is intended for showing pages of the report.
        /// </summary>
        public static string LocalizationThumbnailsToolTip
        {
            get
            {
                return StiLocalization.Get("HelpViewer", "Thumbnails");
            }
        }
    
        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the button, which is intended for opening panel of searching.
        /// </summary>
        public static string LocalizationToolFindToolTip
        {
            get
            {
                return StiLocalization.Get("HelpViewer", "Find");
            }
        }
    
        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the button, which is intended for changing the mode of work with the editor.
        /// </summary>
        public static string LocalizationToolEditorToolTip
        {
            get
            {
                // The key is "ToolEditor" here, while the caption uses "Editor".
                return StiLocalization.Get("HelpViewer", "ToolEditor");
            }
        }
    
        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the button, which is intended for putting the document in FullScreen mode directly.
        /// </summary>
        public static string LocalizationFullScreenToolTip
        {
            get
            {
                return StiLocalization.Get("HelpViewer", "FullScreen");
            }
        }
    
        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the button, which is intended for one page.
        /// </summary>
        public static string LocalizationZoomOnePageToolTip
        {
            get
            {
                return StiLocalization.Get("HelpViewer", "ZoomOnePage");
            }
        }
    
        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the button, which is intended for two pages.
        /// </summary>
        public static string LocalizationZoomTwoPagesToolTip
        {
            get
            {
                return StiLocalization.Get("HelpViewer", "ZoomTwoPages");
            }
        }
    
        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the button, which is intended for showing several pages of the report.
        /// </summary>
        public static string LocalizationZoomMultiplePagesToolTip
        {
            get
            {
                return StiLocalization.Get("HelpViewer", "ZoomMultiplePages");
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the button, which allows adapting the size of document to size of equipment.
        /// </summary>
        public static string LocalizationZoomPageWidthToolTip
        {
            get
            {
                return StiLocalization.Get("HelpViewer", "ZoomPageWidth");
            }
        }
    
        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the button, which is intended for indicating the matrix mode.
        /// </summary>
        public static string LocalizationDotMatrixModeToolTip
        {
            get
            {
                return StiLocalization.Get("HelpViewer", "DotMatrixMode");
            }
        }
    
        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the button, which is intended for changing the mode, in which are the pages represented in the document.
        /// </summary>
        public static string LocalizationViewModeSinglePageToolTip
        {
            get
            {
                // The key is "ViewModeSinglePage" here, while the caption uses
                // "PageViewModeSinglePage".
                return StiLocalization.Get("HelpViewer", "ViewModeSinglePage");
            }
        }
    
        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the button, which indicates the scale of viewing in the mode of carrying out the work of viewer.
        /// </summary>
        public static string LocalizationViewModeContinuousToolTip
        {
            get
            {
                return StiLocalization.Get("HelpViewer", "ViewModeContinuous");
            }
        }
    
        /// <summary>
        /// Gets and sets localized string so that it be the prompt to the button which is intended for showing several pages.
        /// </summary>
        public static string LocalizationViewModeMultiplePagesToolTip
        {
            get
            {
                return StiLocalization.Get("HelpViewer", "ViewModeMultiplePages");
            }
        }
    
        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the button, which is intended for passing to the first page of the document.
        /// </summary>
        public static string LocalizationPageFirstToolTip
        {
            get
            {
                // The key is "PageFirst" here, while the caption uses "FirstPage". The navigation
                // tooltips put Page before the action; the captions put it after.
                return StiLocalization.Get("HelpViewer", "PageFirst");
            }
        }
    
    
        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the button, which is intended for passing to the previous page of the document.
        /// </summary>
        public static string LocalizationPagePreviousToolTip
        {
            get
            {
                return StiLocalization.Get("HelpViewer", "PagePrevious");
            }
        }

        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the button, which is intended for passing to the specified page of the document.
        /// </summary>
        public static string LocalizationPageGoToToolTip
        {
            get
            {
                return StiLocalization.Get("HelpViewer", "PageGoTo");
            }
        }
    
        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the button, which is intended for passing to the next page of the document.
        /// </summary>
        public static string LocalizationPageNextToolTip
        {
            get
            {
                return StiLocalization.Get("HelpViewer", "PageNext");
            }
        }
    
        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the button, which is intended for passing to the last page of the document.
        /// </summary>
        public static string LocalizationPageLastToolTip
        {
            get
            {
                return StiLocalization.Get("HelpViewer", "PageLast");
            }
        }
    
        /// <summary>
        /// Gets and sets localized string so that it be the indicator to the button, which is intended for closing the document.
        /// </summary>
        public static string LocalizationCloseToolTip
        {
            get
            {
                // HelpViewer "Close" is separate from FormViewer "Close", so the tooltip body and
                // the caption can be translated independently.
                return StiLocalization.Get("HelpViewer", "Close");
            }
        }
        #endregion

        #region Properties.ToolTips.Header
        /// <summary>
        /// Gets and sets localized string of the header window of hint for the action Report.Print.
        /// </summary>
        public static string LocalizationReportPrintHeaderToolTip
        {
            get
            {
                // The header joins the same hinted caption as LocalizationReportPrint with a fixed
                // shortcut, for example CreateHint(Get("FormViewer", "Print")) + " (Ctrl + P)".
                // The suffix stays outside CreateHint, so whatever CreateHint does to the caption
                // is not applied to it. The suffix is also never translated.
                return StiHint.CreateHint(StiLocalization.Get("FormViewer", "Print")) + " (Ctrl + P)";
            }
        }
    
        /// <summary>
        /// Gets and sets localized string of the header window of hint for the action Report.Open.
        /// </summary>
        public static string LocalizationReportOpenHeaderToolTip
        {
            get
            {
                // The shortcut text is a literal, not localized. If the key assigned to opening
                // changes, this string has to be edited separately.
                return StiHint.CreateHint(StiLocalization.Get("FormViewer", "Open")) + " (Ctrl + O)";
            }
        }
    
        /// <summary>
        /// Gets and sets localized string of the header window of hint for the action Page.New.
        /// </summary>
        public static string LocalizationPageNewHeaderToolTip
        {
            get
            {
                // Page actions use Ctrl + Shift combinations (N, D, S below). The header text has
                // to stay in step with whatever keys the viewer actually handles.
                return StiHint.CreateHint(StiLocalization.Get("FormViewer", "PageNew")) + " (Ctrl + Shift + N)";
            }
        }
    
        /// <summary>
        /// Gets and sets localized string of the header window of hint for the action Page.Delete.
        /// </summary>
        public static string LocalizationPageDeleteHeaderToolTip
        {
            get
            {
                return StiHint.CreateHint(StiLocalization.Get("FormViewer", "PageDelete")) + " (Ctrl + Shift + D)";
            }
        }
    
        /// <summary>
        /// Gets and sets localized string of the header window of hint for the action Page.PageSize.
        /// </summary>
        public static string LocalizationPageSizeHeaderToolTip
        {
            get
            {
                return StiHint.CreateHint(StiLocalization.Get("FormViewer", "PageSize")) + " (Ctrl + Shift + S)";
            }
        }
    
        /// <summary>
        /// Gets and sets localized string of the header window of hint for the panel of bookmarks.
        /// </summary>
        public static string LocalizationBookmarksHeaderToolTip
        {
            get
            {
                // Panel headers skip CreateHint, matching LocalizationBookmarks, and only append
                // the shortcut. They therefore read the same as the panel caption plus the key.
                return StiLocalization.Get("FormViewer", "Bookmarks") + " (Ctrl + B)";
            }
        }
    
        /// <summary>
        /// Gets and sets localized string of the header window of hint for the panel of parameters.
        /// </summary>
        public static string LocalizationParametersHeaderToolTip
        {
            get
            {
                // The suffix is "Ctrl + Enter", not a letter key like the other panels. It is
                // still plain text appended after localization.
                return StiLocalization.Get("FormViewer", "Parameters") + " (Ctrl + Enter)";
            }
        }
    
        /// <summary>
        /// Gets and sets localized string of the header window of hint for the panel, which is intended for showing pages of the report.
        /// </summary>
        public static string LocalizationThumbnailsHeaderToolTip
        {
            get
            {
                return StiLocalization.Get("FormViewer", "Thumbnails") + " (Ctrl + T)";
            }
        }
    
        /// <summary>
        /// Gets and sets localized string so that it be the hint to the button, which is intended for opening panel of searching.
        /// </summary>
        public static string LocalizationToolFindHeaderToolTip
        {
            get
            {
                // Find is the only tooltip header placed after the panel headers that still wraps
                // its caption in CreateHint, matching LocalizationToolFind.
                return StiHint.CreateHint(StiLocalization.Get("FormViewer", "Find")) + " (Ctrl + F)";
            }
        }
    
        /// <summary>
        /// Gets and sets localized string of the header window of hint for the action Tool.Editor.
        /// </summary>
        public static string LocalizationToolEditorHeaderToolTip
        {
            get
            {
                return StiHint.CreateHint(StiLocalization.Get("FormViewer", "Editor")) + " (Ctrl + E)";
            }
        }
    
        /// <summary>
        /// Gets and sets localized string of the header window of hint for the action View.FullScreen.
        /// </summary>
        public static string LocalizationFullScreenHeaderToolTip
        {
            get
            {
                // The hint says plain F2 for full screen, while LocalizationViewModeSinglePage
                // shows Shift + F2. The two hints must stay different, or the tooltips will claim
                // the same key for two actions.
                return StiHint.CreateHint(StiLocalization.Get("FormViewer", "FullScreen")) + " (F2)";
            }
        }
    
        /// <summary>
        /// Gets and sets localized string of the header window of hint for the action View.ZoomOnePage.
        /// </summary>
        public static string LocalizationZoomOnePageHeaderToolTip
        {
            get
            {
                // F3 here and Shift + F3 for continuous view are separate shortcuts, in the same
                // way as F2 and Shift + F2.
                return StiHint.CreateHint(StiLocalization.Get("FormViewer", "ZoomOnePage")) + " (F3)";
            }
        }
    
        /// <summary>
        /// Gets and sets localized string of the header window of hint for the action View.ZoomTwoPages.
        /// </summary>
        public static string LocalizationZoomTwoPagesHeaderToolTip
        {
            get
            {
                return StiHint.CreateHint(StiLocalization.Get("FormViewer", "ZoomTwoPages")) + " (F4)";
            }
        }
    
        /// <summary>
        /// Gets and sets localized string of the header window of hint for the action View.ZoomPageWidth.
        /// </summary>
        public static string LocalizationZoomPageWidthHeaderToolTip
        {
            get
            {
                return StiHint.CreateHint(StiLocalization.Get("FormViewer", "ZoomPageWidth")) + " (F5)";
            }
        }
    
        /// <summary>
        /// Gets and sets localized string of the header window of hint for the action ViewDotMatrixMode.
        /// </summary>
        public static string LocalizationDotMatrixModeHeaderToolTip
        {
            get
            {
                // This uses the Export section, like LocalizationDotMatrixMode, and not
                // FormViewer. Moving it to FormViewer would look up a different entry.
                return StiHint.CreateHint(StiLocalization.Get("Export", "DotMatrixMode")) + " (Ctrl + D)";
            }
        }
        #endregion

        #region Toolbar
        /// <summary>
        /// Gets and sets value, that indicates whether the print button will show or not.
        /// </summary>
        [DefaultValue(true)]
        [Category("Parameters")]
        public bool ShowReportPrint
        {
            get
            {
                // DefaultValue(true) only tells the designer which value it may leave out when
                // serializing; it does not set the field. The field must also start as true for
                // this and every other flag in this region. Otherwise a form that relies on the
                // default would get a different value from the one the designer assumed.
                return showReportPrint;
            }
            set
            {
                // The equality check makes assigning the current value a no-op, so
                // UpdateControlsState runs only on a real change. Every toolbar flag below follows
                // the same pattern, and the flags that do refresh call it in the same order.
                if (showReportPrint != value)
                {
                    showReportPrint = value;
                    // The field is assigned before the refresh so that UpdateControlsState reads
                    // the new value. Reversing the two lines would redraw the toolbar with the
                    // previous state.
                    UpdateControlsState();
                }
            }
        }

        /// <summary>
        /// Gets and sets value, that indicates whether the open button will show or not.
        /// </summary>
        [DefaultValue(true)]
        [Category("Parameters")]
        public bool ShowReportOpen
        {
            get
            {
                return showReportOpen;
            }
            set
            {
                if (showReportOpen != value)
                {
                    showReportOpen = value;
                    UpdateControlsState();
                }
            }
        }

        /// <summary>
        /// Gets and sets value, that indicates whether the save button will show or not.
        /// </summary>
        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowReportSave
        {
            get
            {
                return showReportSave;
            }
            set
            {
                if (showReportSave != value)
                {
                    showReportSave = value;
                    UpdateControlsState();
                }
            }
        }

        /// <summary>
        /// Gets and sets value, that indicates whether the send e-mail button will show or not.
        /// </summary>
        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowReportSendEMail
        {
            get
            {
                return showReportSendEMail;
            }
            set
            {
                if (showReportSendEMail != value)
                {
                    showReportSendEMail = value;
                    UpdateControlsState();
                }
            }
        }

        /// <summary>
        /// Gets and sets value, that indicates whether the save dcoument button will show or not.
        /// </summary>
        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowReportSaveDocument
        {
            get
            {
                return showReportSaveDocument;
            }
            set
            {
                // This setter only stores the flag. Unlike the other toolbar flags, it does not
                // call UpdateControlsState, so changing it alone does not redraw any toolbar
                // control.
                if (showReportSaveDocument != value)
                {
                    showReportSaveDocument = value;
                }
            }
        }

        /// <summary>
        /// Gets and sets value, that indicates whether the send e-mail dcoument button will show or not.
        /// </summary>
        [DefaultValue(true)]
        [Category("Parameters")]
        public bool ShowReportSendEMailDocument
        {
            get
            {
                return showReportSendEMailDocument;
            }
            set
            {
                // This setter only stores the flag, like ShowReportSaveDocument. No
                // UpdateControlsState call follows, so the assignment by itself leaves the visible
                // controls as they are.
                if (showReportSendEMailDocument != value)
                {
                    showReportSendEMailDocument = value;
                }
            }
        }

        /// <summary>
        /// Gets and sets value, that indicates whether the bookmarks panel button will show or not.
        /// </summary>
        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowBookmarks
        {
            get
            {
                return showBookmarks;
            }
            set
            {
                if (showBookmarks != value)
                {
                    showBookmarks = value;
                    UpdateControlsState();
                }
            }
        }

        /// <summary>
        /// Gets and sets value, that indicates whether the thumbnails panel button will show or not.
        /// </summary>
        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowThumbnails
        {
            get
            {
                return showThumbnails;
            }
            set
            {
                if (showThumbnails != value)
                {
                    showThumbnails = value;
                    UpdateControlsState();
                }
            }
        }

        /// <summary>
        /// Gets and sets value, that indicates whether the find button will show or not.
        /// </summary>
        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowToolFind
        {
            get
            {
                return showToolFind;
            }
            set
            {
                if (showToolFind != value)
                {
                    showToolFind = value;
                    UpdateControlsState();
                }
            }
        }

        /// <summary>
        /// Gets and sets value, that indicates whether the tool editor button will show or not.
        /// </summary>
        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowToolEditor
        {
            get
            {
                return showToolEditor;
            }
            set
            {
                if (showToolEditor != value)
                {
                    showToolEditor = value;
                    UpdateControlsState();
                }
            }
        }

        /// <summary>
        /// Gets and sets value, that indicates whether the Full Screen button will show or not.
        /// </summary>
        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowFullScreen
        {
            get
            {
                return showFullScreen;
            }
            set
            {
                if (showFullScreen != value)
                {
                    showFullScreen = value;
                    UpdateControlsState();
                }
            }
        }

        /// <summary>
        /// Gets and sets value, that indicates whether the Zoom One Page button will show or not.
        /// </summary>
        [DefaultValue(true)]
        [Category("Parameters")]
        public bool ShowZoomOnePage
        {
            get
            {
                return showZoomOnePage;
            }
            set
            {
                if (showZoomOnePage != value)
                {
                    showZoomOnePage = value;
                    UpdateControlsState();
                }
            }
        }

        /// <summary>
        /// Gets and sets value, that indicates whether the Zoom Two Pages button will show or not.
        /// </summary>
        [DefaultValue(true)]
        [Category("Parameters")]
        public bool ShowZoomTwoPages
        {
            get
            {
                return showZoomTwoPages;
            }
            set
            {
                if (showZoomTwoPages != value)
                {
                    showZoomTwoPages = value;
                    UpdateControlsState();
                }
            }
        }

        /// <summary>
        /// Gets and sets value, that indicates whether the Zoom Multiple Pages button will show or not.
        /// </summary>
        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowZoomMultiplePages
        {
            get
            {
                return showZoomMultiplePages;
            }
            set
            {
                if (showZoomMultiplePages != value)
                {
                    showZoomMultiplePages = value;
                    UpdateControlsState();
                }
            }
        }

        /// <summary>
        /// Gets and sets value, that indicates whether the Zoom Page Width button will show or not.
        /// </summary>
        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowZoomPageWidth
        {
            get
            {
                return showZoomPageWidth;
            }
            set
            {
                if (showZoomPageWidth != value)
                {
                    showZoomPageWidth = value;
                    UpdateControlsState();
                }
            }
        }

        /// <summary>
        /// This switch is hidden from the property grid and carries no DefaultValue, so the
        /// designer never writes it. Designer files hold the four individual zoom flags instead,
        /// and this combined switch is for code.
        /// </summary>
        [Browsable(false)]
        public bool ShowZoom
        {
            get
            {
                // Only the one-page flag is read. This returns true whenever ShowZoomOnePage is
                // true, even if the two-page, multiple-page or page-width buttons were hidden one
                // by one. It reflects all four zoom buttons only after the setter has assigned
                // them together.
                return ShowZoomOnePage;
            }
            set
            {
                // Each assignment goes through that flag's own setter. Up to four
                // UpdateControlsState calls can run here, one for each flag whose value actually
                // changes. Flags that already equal the value trigger nothing, so calling this
                // with the current state costs no refresh.
                ShowZoomOnePage = value;
                ShowZoomTwoPages = value;
                ShowZoomMultiplePages = value;
                ShowZoomPageWidth = value;
            }
        }

        /// <summary>
        /// Gets and sets value, that indicates whether the slider zoom will show or not.
        /// </summary>
        [DefaultValue(true)]
        [Category("Parameters")]
        public bool ShowSliderZoom
        {
            get
            {
                return showSliderZoom;
            }
            set
            {
                if (showSliderZoom != value)
                {
                    // The slider is controlled separately from the four zoom buttons, so ShowZoom
                    // does not hide it.
                    showSliderZoom = value;
                    UpdateControlsState();
                }
            }
        }

        /// <summary>
        /// Gets and sets value, that indicates whether the View Mode SinglePage button will show or not.
        /// </summary>
        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowViewModeSinglePage
        {
            get
            {
                return showViewModeSinglePage;
            }
            set
            {
                if (showViewModeSinglePage != value)
                {
                    showViewModeSinglePage = value;
                    UpdateControlsState();
                }
            }
        }

        /// <summary>
        /// Gets and sets value, that indicates whether the View Mode Continuous button will show or not.
        /// </summary>
        [DefaultValue(true)]
        [Category("Parameters")]
        public bool ShowViewModeContinuous
        {
            get
            {
                return showViewModeContinuous;
            }
            set
            {
                if (showViewModeContinuous != value)
                {
                    showViewModeContinuous = value;
                    UpdateControlsState();
                }
            }
        }

        /// <summary>
        /// Gets and sets value, that indicates whether the View Mode Multiple Pages button will show or not.
        /// </summary>
        [DefaultValue(true)]
        [Category("Parameters")]
        public bool ShowViewModeMultiplePages
        {
            get
            {
                return showViewModeMultiplePages;
            }
            set
            {
                if (showViewModeMultiplePages != value)
                {
                    showViewModeMultiplePages = value;
                    UpdateControlsState();
                }
            }
        }

        /// <summary>
        /// Gets and sets value, that indicates whether the Dot Matrix Mode button will show or not.
        /// </summary>
        [DefaultValue(true)]
        [Category("Parameters")]
        public bool ShowDotMatrixMode
        {
            get
            {
                return showDotMatrixMode;
            }
            set
            {
                if (showDotMatrixMode != value)
                {
                    showDotMatrixMode = value;
                    UpdateControlsState();
                }
            }
        }

        /// <summary>
        /// Gets and sets value, that indicates whether the page first button will show or not.
        /// </summary>
        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowPageFirst
        {
            get
            {
                return showPageFirst;
            }
            set
            {
                if (showPageFirst != value)
                {
                    showPageFirst = value;
                    UpdateControlsState();
                }
            }
        }

        /// <summary>
        /// Gets and sets value, that indicates whether the page previous button will show or not.
        /// </summary>
        [DefaultValue(true)]
        [Category("Parameters")]
        public bool ShowPagePrevious
        {
            get
            {
                return showPagePrevious;
            }
            set
            {
                if (showPagePrevious != value)
                {
                    showPagePrevious = value;
                    UpdateControlsState();
                }
            }
        }

        /// <summary>
        /// Gets and sets value, that indicates whether the page go to button will show or not.
        /// </summary>
        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowPageGoTo
        {
            get
            {
                return showPageGoTo;
            }
            set
            {
                if (showPageGoTo != value)
                {
                    showPageGoTo = value;
                    UpdateControlsState();
                }
            }
        }

        /// <summary>
        /// Gets and sets value, that indicates whether the page next button will show or not.
        /// </summary>
        [DefaultValue(true)]
        [Category("Parameters")]
        public bool ShowPageNext
        {
            get
            {
                return showPageNext;
            }
            set
            {
                if (showPageNext != value)
                {
                    showPageNext = value;
                    UpdateControlsState();
                }
            }
        }

        /// <summary>
        /// Gets and sets value, that indicates whether the page last button will show or not.
        /// </summary>
        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowPageLast
        {
            get
            {
                return showPageLast;
            }
            set
            {
                if (showPageLast != value)
                {
                    showPageLast = value;
                    UpdateControlsState();
                }
            }
        }

        /// <summary>
        /// Gets and sets value, that indicates whether the page new button will show or not.
        /// </summary>
        [DefaultValue(true)]
        [Category("Parameters")]
        public bool ShowPageNew
        {
            get
            {
                return showPageNew;
            }
            set
            {
                if (showPageNew != value)
                {
                    showPageNew = value;
                    UpdateControlsState();
                }
            }
        }

        /// <summary>
        /// Gets and sets value, that indicates whether the page delete button will show or not.
        /// </summary>
        [DefaultValue(true)]
        [Category("Parameters")]
        public bool ShowPageDelete
        {
            get
            {
                return showPageDelete;
            }
            set
            {
                if (showPageDelete != value)
                {
                    showPageDelete = value;
                    UpdateControlsState();
                }
            }
        }

        /// <summary>
        /// Gets and sets value, that indicates whether the page design button will show or not.
        /// </summary>
        [DefaultValue(true)]
        [Category("Parameters")]
        public bool ShowPageDesign
        {
            get
            {
                return showPageDesign;
            }
            set
            {
                if (showPageDesign != value)
                {
                    // Like the other flags, this refreshes only when the value changes.
                    showPageDesign = value;
                    UpdateControlsState();
                }
            }
        }      
        #endregion               
    }
}
