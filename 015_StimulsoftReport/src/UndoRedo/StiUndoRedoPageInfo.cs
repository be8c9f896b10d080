/*
 * Holds undo/redo snapshots of report components as plain public fields, one class per component
 * kind: page, footer, page footer, page header, report title and data bands, check box, rich text,
 * text-in-cells and text. Each snapshot becomes a live component again through ConvertFrom.
 * ConvertFrom builds a new instance of the matching type and passes the snapshot to that
 * instance's SetUndoRedoState. The page snapshot also walks the rebuilt page's component tree
 * afterwards, so nested components point to the new page. Each class validates its license in a
 * static constructor, so the check runs once per type before its first use.
 */
namespace Stimulsoft.Report.UndoRedo
{
	using System;
	using System.ComponentModel;
	using System.Data;
	using System.Drawing;
	using System.Drawing.Design;
	using System.Drawing.Printing;
	using Stimulsoft.Report.Events;
	using Stimulsoft.Report.Export;
	using Stimulsoft.Report.Print;
	using Stimulsoft.Report.CodeDom;
	using Stimulsoft.Base;
	using Stimulsoft.Base.Drawing;
	using Stimulsoft.Report.Components;
	using Stimulsoft.Base.Localization;
	using System.ComponentModel.Design;
	
	#region StiUndoRedoPageInfo
	/// <summary>
	/// Page-level snapshot covering column layout, segment counts, paper and print options, size
	/// and orientation, margins, watermark, report unit, and designer flags such as highlight lock
	/// and drill-down. ConvertFrom returns a new StiPage, not the page the snapshot was taken from,
	/// so the caller gets a separate object.
	/// </summary>
	[LicenseProvider(typeof(Stimulsoft.Base.StiLicenseProvider))]
	public class StiUndoRedoPageInfo : StiUndoRedoContainerInfo
	{
		public bool RightToLeft;
		public double ColumnGaps = 0;
		public double ColumnWidth;
		public int Columns = 0;
		public bool ResetPageNumber = false;
		public bool DenyDrawSegmentMode = false;
		public string ExcelSheetValue;
		
		public bool IsPrinted = false;
		public bool PrintOnPreviousPage = false;
		public bool PrintHeadersFootersFromPreviousPage = false;
		public PaperKind PaperSize;
		public PaperSourceKind PaperSourceFirstPage;
		public string PaperSourceOfFirstPage;
		public PaperSourceKind PaperSourceOtherPages;
		public string PaperSourceOfOtherPages;
		public int NumberOfCopies;
		public bool UnlimitedBreakable;
		public RectangleD OffsetRectangle;
		public StiPageOrientation Orientation;
		public bool LargeHeight = false;
		public int LargeHeightFactor;
		public int CurrentWidthSegment = 0;
		public int CurrentHeightSegment = 0;
		public int StopBeforePrint;
		public bool Skip = false;
		public bool StretchToPrintArea = false;
		public bool TitleBeforeHeader = false;
		public bool UnlimitedHeight = false;
		public bool UnlimitedWidth = false;
		public double PageWidth;
		public double PageHeight;

		public int SegmentPerWidth;
		public int SegmentPerHeight;
		public StiWatermarkInfo Watermark;
		
		public StiMarginsInfo Margins;
		public StiUnitInfo ReportUnit;

		public bool LockHighlight;
		public bool DrillDownActivated;
		public string CacheGuid;

		/// <summary>
		/// Order matters here. State is restored first, and then SetPage walks whatever child
		/// components the page holds at that point and rebinds their Page. Done the other way
		/// round, the walk would see only the children a fresh StiPage starts with.
		/// </summary>
		public override StiComponent ConvertFrom()
		{
			StiPage page = new StiPage();
			
			page.SetUndoRedoState(this);

			SetPage(page, page);

			return page;
		}

		/// <summary>
		/// Recursively sets Page on every component under container, descending into each child
		/// that is itself a container, so the recursion depth equals the nesting depth. For
		/// example, a page holding a panel that holds a text gets both panel.Page and text.Page set
		/// to page. The container argument itself is not assigned, only its descendants. A
		/// container with no components ends its branch at once.
		/// </summary>
		private void SetPage(StiContainer container, StiPage page)
		{
			foreach (StiComponent comp in container.Components)
			{
				comp.Page = page;
				if (comp is StiContainer)
				{
					SetPage(comp as StiContainer, page);
				}
			}
		}

		/// <summary>
		/// A static constructor runs once, before the first instance is created or a static member
		/// is used. LicenseManager.Validate throws a LicenseException if the provider named in the
		/// attribute grants no license. Type initialization then fails, and every later use of the
		/// type fails as well.
		/// </summary>
		static StiUndoRedoPageInfo()
		{
			LicenseManager.Validate(typeof(StiUndoRedoPageInfo));
		}
	}
	#endregion

	#region StiUndoRedoFooterBandInfo
	/// <summary>
	/// Footer band snapshot with height bounds, page and column break flags, keep-together,
	/// print-at-bottom and even/odd page settings.
	/// </summary>
	[LicenseProvider(typeof(Stimulsoft.Base.StiLicenseProvider))]
	public class StiUndoRedoFooterBandInfo : StiUndoRedoContainerInfo
	{
		public bool ResetPageNumber;
		public double MinHeight;
		public double MaxHeight;
		public bool PrintAtBottom;
		public bool NewPageBefore;
		public bool NewPageAfter;
		public bool NewColumnBefore;
		public bool NewColumnAfter;
		public bool SkipFirst;
		public float BreakIfLessThan;
		public bool KeepFooterTogether;
		public bool StartNewPage;
		public float StartNewPageIfLessThan;
		public bool PrintIfEmpty;
		public StiPrintOnEvenOddPagesType PrintOnEvenOddPages;
		public bool PrintOnAllPages;

		/// <summary>
		/// Unlike the page snapshot, band conversions do not rebind the Page of child components
		/// after restoring state.
		/// </summary>
		public override StiComponent ConvertFrom()
		{
			StiFooterBand band = new StiFooterBand();

			band.SetUndoRedoState(this);

			return band;
		}

		static StiUndoRedoFooterBandInfo()
		{
			// Same once-per-type license check as the other snapshot classes; a failure here makes
			// this type unusable.
			LicenseManager.Validate(typeof(StiUndoRedoFooterBandInfo));
		}
	}
	#endregion

	#region StiUndoRedoPageFooterBandInfo
	/// <summary>
	/// Same field set as the page header snapshot below; the only difference is the band type that
	/// ConvertFrom creates, so a snapshot must be converted by the class matching its band.
	/// </summary>
	[LicenseProvider(typeof(Stimulsoft.Base.StiLicenseProvider))]
	public class StiUndoRedoPageFooterBandInfo : StiUndoRedoContainerInfo
	{
		public bool ResetPageNumber;
		public double MinHeight;
		public double MaxHeight;
		public bool PrintOnFirstPage;
		public StiPrintOnEvenOddPagesType PrintOnEvenOddPages;

		public override StiComponent ConvertFrom()
		{
			StiPageFooterBand band = new StiPageFooterBand();

			band.SetUndoRedoState(this);

			return band;
		}

		static StiUndoRedoPageFooterBandInfo()
		{
			LicenseManager.Validate(typeof(StiUndoRedoPageFooterBandInfo));
		}
	}
	#endregion

	#region StiUndoRedoPageHeaderBandInfo
	[LicenseProvider(typeof(Stimulsoft.Base.StiLicenseProvider))]
	public class StiUndoRedoPageHeaderBandInfo : StiUndoRedoContainerInfo
	{
		public bool ResetPageNumber;
		public double MinHeight;
		public double MaxHeight;
		public StiPrintOnEvenOddPagesType PrintOnEvenOddPages;
		public bool PrintOnFirstPage;

		public override StiComponent ConvertFrom()
		{
			StiPageHeaderBand band = new StiPageHeaderBand();

			band.SetUndoRedoState(this);

			return band;
		}

		static StiUndoRedoPageHeaderBandInfo()
		{
			LicenseManager.Validate(typeof(StiUndoRedoPageHeaderBandInfo));
		}
	}
	#endregion

	#region StiUndoRedoReportTitleBandInfo
	/// <summary>
	/// Smallest band snapshot: height bounds, page-number reset and print-if-empty only.
	/// </summary>
	[LicenseProvider(typeof(Stimulsoft.Base.StiLicenseProvider))]
	public class StiUndoRedoReportTitleBandInfo : StiUndoRedoContainerInfo
	{
		public bool ResetPageNumber;
		public double MinHeight;
		public double MaxHeight;
		public bool PrintIfEmpty;

		public override StiComponent ConvertFrom()
		{
			StiReportTitleBand band = new StiReportTitleBand();

			band.SetUndoRedoState(this);

			return band;
		}

		static StiUndoRedoReportTitleBandInfo()
		{
			LicenseManager.Validate(typeof(StiUndoRedoReportTitleBandInfo));
		}
	}
	#endregion

	#region StiUndoRedoDataBandInfo
	/// <summary>
	/// Data band snapshot with page and column break flags, keep-together options, sorting,
	/// filters, even/odd row styles, column layout and row position counters.
	/// </summary>
	[LicenseProvider(typeof(Stimulsoft.Base.StiLicenseProvider))]
	public class StiUndoRedoDataBandInfo : StiUndoRedoContainerInfo
	{
		public bool ResetPageNumber;
		public double MinHeight;
		public double MaxHeight;
		public bool PrintAtBottom;
		public bool NewPageBefore;
		public bool NewPageAfter;
		public bool NewColumnBefore;
		public bool NewColumnAfter;
		public bool SkipFirst;
		public float BreakIfLessThan;
		public bool StartNewPage;
		public float StartNewPageIfLessThan;
		public bool KeepGroupTogether;
		public bool KeepHeaderTogether;
		public bool KeepFooterTogether;
		public bool KeepChildTogether;
		public StiKeepDetails KeepDetails;

		public string[] Sort;
		public bool PrintOnAllPages;
		public bool PrintIfDetailEmpty = false;
		/// <summary>
		/// Data source, business object and relation are held as strings, a name or a guid, rather
		/// than as object references.
		/// </summary>
		public string DataSourceName;
		public string BusinessObjectGuid;
		public string DataRelationName;
		/// <summary>
		/// FilterMode, FilterEngine, the Filters array and the FilterOn switch are stored
		/// separately, so a snapshot can keep filter definitions while filtering is turned off.
		/// </summary>
		public StiFilterMode FilterMode;
		public StiFilterEngine FilterEngine;
		public StiFilterInfo[] Filters;
		public bool FilterOn = false;

		public string EvenStyle;
		public string OddStyle;
		public bool RightToLeft = false;

		/// <summary>
		/// Column fields mirror the page snapshot's ColumnGaps, ColumnWidth and Columns, and add
		/// MinRowsInColumn and ColumnDirection for the band.
		/// </summary>
		public double ColumnGaps = 0;
		public double ColumnWidth;
		public int Columns = 0;
		public int MinRowsInColumn;
		public StiColumnDirection ColumnDirection;

		public int LineThrough;
		public int Line;
		public int SelectedLine;
		public bool ResetDataSource;
		public bool CalcInvisible;
		public int CountData = 0;

		public override StiComponent ConvertFrom()
		{
			StiDataBand band = new StiDataBand();

			band.SetUndoRedoState(this);

			return band;
		}

		static StiUndoRedoDataBandInfo()
		{
			LicenseManager.Validate(typeof(StiUndoRedoDataBandInfo));
		}
	}
	#endregion

	#region StiUndoRedoCheckBoxInfo
	/// <summary>
	/// Check box snapshot: Checked is kept as a string and CheckedValue as an object of any type,
	/// with separate check styles for the true and false states and separate brushes for background
	/// and text.
	/// </summary>
	[LicenseProvider(typeof(Stimulsoft.Base.StiLicenseProvider))]
	public class StiUndoRedoCheckBoxInfo : StiUndoRedoComponentInfo
	{
		public StiBrushInfo Brush;
		public StiBorderInfo Border;
		public StiBrushInfo TextBrush;
		public bool Editable;
		public bool CanBreak;
		public object CheckedValue;
		public string Checked;
		
		public string ExcelDataValue;
		public string ExcelValue;
		public Color ContourColor;
		public double Size;
		public string Values;

		public StiCheckStyle CheckStyleForTrue;
		public StiCheckStyle CheckStyleForFalse;
		
		public override StiComponent ConvertFrom()
		{
			StiCheckBox checkBox = new StiCheckBox();

			checkBox.SetUndoRedoState(this);

			return checkBox;
		}

		static StiUndoRedoCheckBoxInfo()
		{
			LicenseManager.Validate(typeof(StiUndoRedoCheckBoxInfo));
		}
	}
	#endregion

	#region StiUndoRedoRichTextInfo
	/// <summary>
	/// Rich text snapshot: the formatted content is held as a single RtfText string, alongside
	/// text-component settings such as expression text, processing options, default font and color,
	/// and margins.
	/// </summary>
	[LicenseProvider(typeof(Stimulsoft.Base.StiLicenseProvider))]
	public class StiUndoRedoRichTextInfo : StiUndoRedoComponentInfo
	{
		public string GlobalizedName;

		public StiPenStyle LinesOfUnderline;
		public bool LinesOfUnderlining;
		public bool HideZeros;
		public StiProcessingDuplicatesType ProcessingDuplicates;
		public int MaxNumberOfLines;
		public bool OnlyText;
		public bool Editable;
		public bool ProcessAtEnd;
		public StiProcessAt ProcessAt;
		public string StiExpressionText;
		public string TextValue;
		public string TotalValueHelp;
		public string ComponentGuid;
		public bool CanBreak;

		public StiBorderInfo Border;
		public StiMarginsInfo Margins;
		/// <summary>
		/// DefaultFont and DefaultColor are System.Drawing values, while borders and margins use
		/// the Sti info types.
		/// </summary>
		public Font DefaultFont;
		public Color DefaultColor;
		public bool WordWrap;
		public bool DetectUrls;
		public Color BackColor;
		public string DataColumn;
		public bool FullConvertExpression;

		public bool Wysiwyg;
		public bool RightToLeft;

		public string RtfText;

		public override StiComponent ConvertFrom()
		{
			StiRichText richText = new StiRichText();

			richText.SetUndoRedoState(this);

			return richText;
		}

		static StiUndoRedoRichTextInfo()
		{
			LicenseManager.Validate(typeof(StiUndoRedoRichTextInfo));
		}
	}
	#endregion

	#region StiUndoRedoTextInCellsInfo
	/// <summary>
	/// Contains every field of the plain text snapshot below, plus cell size, spacing,
	/// right-to-left and continuous-text settings. Neither class inherits from the other, so a
	/// change to the shared fields has to be made in both.
	/// </summary>
	[LicenseProvider(typeof(Stimulsoft.Base.StiLicenseProvider))]
	public class StiUndoRedoTextInCellsInfo : StiUndoRedoComponentInfo
	{
		public string GlobalizedName;

		public StiPenStyle LinesOfUnderline;
		public bool LinesOfUnderlining;
		public bool HideZeros;
		public StiProcessingDuplicatesType ProcessingDuplicates;
		public int MaxNumberOfLines;
		public bool OnlyText;
		public bool Editable;
		public bool ProcessAtEnd;
		public StiProcessAt ProcessAt;
		public string StiExpressionText;
		public string TextValue;
		public string TotalValueHelp;
		public string ComponentGuid;
		public StiIndicator Indicator;
		public bool CanBreak;
		public bool AutoWidth;
		public string RenderTo;
		public StiTextHorAlignment HorAlignment;
		public StiVertAlignment VertAlignment;
		public Font Font;
		public StiBorderInfo Border;
		public StiBrushInfo Brush;
		public StiBrushInfo TextBrush;
		public string Format;
		public StiTextOptions TextOptions;
		public string NullValue;
		public StiSystemTextType Type;
		public bool WordWrap;
		public float Angle;
		public bool ExportAsImage;
		public StiTextQuality TextQuality;
		public bool AllowHtmlTags;
		public StiMarginsInfo Margins;
		public bool ShrinkFontToFit;
		public float ShrinkFontToFitMinimumSize;
		/// <summary>
		/// Cell dimensions and spacing are float, unlike the double heights used by the band
		/// snapshots.
		/// </summary>
		public float CellWidth;
		public float CellHeight;
		public float HorSpacing;
		public float VertSpacing;
		public bool RightToLeft;
		public bool ContinuousText;

		public override StiComponent ConvertFrom()
		{
			StiTextInCells text = new StiTextInCells();

			text.SetUndoRedoState(this);

			return text;
		}

		static StiUndoRedoTextInCellsInfo()
		{
			LicenseManager.Validate(typeof(StiUndoRedoTextInCellsInfo));
		}
	}
	#endregion

	#region StiUndoRedoTextInfo
	/// <summary>
	/// Plain text snapshot holding expression text, formatting, alignment, font, border and
	/// brushes, margins and shrink-to-fit settings; ConvertFrom rebuilds it as a StiText.
	/// </summary>
	[LicenseProvider(typeof(Stimulsoft.Base.StiLicenseProvider))]
	public class StiUndoRedoTextInfo : StiUndoRedoComponentInfo
	{
		public string GlobalizedName;

		public StiPenStyle LinesOfUnderline;
		public bool LinesOfUnderlining;
		public bool HideZeros;
		public StiProcessingDuplicatesType ProcessingDuplicates;
		public int MaxNumberOfLines;
		public bool OnlyText;
		public bool Editable;
		public bool ProcessAtEnd;
		public StiProcessAt ProcessAt;
		public string StiExpressionText;
		public string TextValue;
		public string TotalValueHelp;
		public string ComponentGuid;
		public StiIndicator Indicator;
		public bool CanBreak;
		public bool AutoWidth;
		public string RenderTo;
		public StiTextHorAlignment HorAlignment;
		public StiVertAlignment VertAlignment;
		public Font Font;
		public StiBorderInfo Border;
		public StiBrushInfo Brush;
		public StiBrushInfo TextBrush;
		public string Format;
		public StiTextOptions TextOptions;
		public string NullValue;
		public StiSystemTextType Type;
		public bool WordWrap;
		public float Angle;
		public bool ExportAsImage;
		public StiTextQuality TextQuality;
		public bool AllowHtmlTags;
		public StiMarginsInfo Margins;
		public bool ShrinkFontToFit;
		/// <summary>
		/// ShrinkFontToFitMinimumSize is the lower limit paired with the ShrinkFontToFit flag just
		/// above it.
		/// </summary>
		public float ShrinkFontToFitMinimumSize;

		public override StiComponent ConvertFrom()
		{
			StiText text = new StiText();

			text.SetUndoRedoState(this);

			return text;
		}

		static StiUndoRedoTextInfo()
		{
			LicenseManager.Validate(typeof(StiUndoRedoTextInfo));
		}
	}
	#endregion
}
