/*
 * Declares a contract of hundreds of public methods, each taking no arguments and returning a
 * StiPropertyObject, grouped under labels for report elements such as pages, bands, text, charts,
 * gauges, barcodes, data sources, dialogs and export settings. The interface has no properties,
 * events or parameters, so a caller can only ask for a result by method name, and an implementer
 * must draw any context, such as the selected component, from its own instance state. Nothing here
 * imposes a call order or shared state between members; each method is independent as far as the
 * contract goes. The labels and regions only organise the source and have no effect on compilation
 * or on how members are resolved.
 */
namespace Stimulsoft.Report.PropertyGrid
{
    public partial interface IStiPropertiesHelper
    {
        #region bands

        // Global Properties
        StiPropertyObject SignatureMode();
        StiPropertyObject SignatureIcon();
        /// <summary>
        /// SignatureMode through SignatureText form six separate members. The interface offers no
        /// method that returns them together, so a caller that needs the whole signature group has
        /// to call each one, and an implementer has to supply six bodies.
        /// </summary>
        StiPropertyObject SignatureDescription();
        StiPropertyObject SignatureDraw();
        StiPropertyObject SignatureImage();
        StiPropertyObject SignatureText();

        // Chart
        StiPropertyObject ChartOptions3D();
        /// <summary>
        /// The three Summary members sit under the chart label next to ChartOptions3D. A label is
        /// only a comment, so moving a declaration between labels changes nothing for implementers
        /// or callers.
        /// </summary>
        StiPropertyObject SummarySortDirection();
        StiPropertyObject SummaryExpression();
        StiPropertyObject SummaryType();

        // Page
        StiPropertyObject PaperSize();
        /// <summary>
        /// PaperSize, PageWidth, PageHeight and PageOrientation are independent methods. The
        /// interface does not tie their results to one another, so any agreement between a paper
        /// size and an explicit width or height has to be kept by the implementer.
        /// </summary>
        StiPropertyObject PageWidth();
        StiPropertyObject PageHeight();
        StiPropertyObject PageOrientation();
        StiPropertyObject Watermark();
        StiPropertyObject Margins();
        StiPropertyObject MirrorMargins();
        StiPropertyObject NumberOfCopies();
        StiPropertyObject StopBeforePrint();

        // StiPage
        StiPropertyObject TitleBeforeHeader();
        /// <summary>
        /// The page-layout members under this label include paired members such as SegmentPerWidth
        /// with SegmentPerHeight, and Columns with ColumnWidth and ColumnGaps. Each pair member is
        /// still a separate contract entry that must be implemented on its own.
        /// </summary>
        StiPropertyObject StretchToPrintArea();
        StiPropertyObject UnlimitedHeight();
        StiPropertyObject UnlimitedBreakable();
        StiPropertyObject SegmentPerWidth();
        StiPropertyObject SegmentPerHeight();
        StiPropertyObject Columns();
        StiPropertyObject ColumnWidth();
        StiPropertyObject ColumnGaps();
        StiPropertyObject GapAfterLastColumn();
        StiPropertyObject RightToLeft();

        // StiPageHeaderFooter
        StiPropertyObject Appearance();
        /// <summary>
        /// Border here and BorderColor, BorderSize, BorderBrush and BorderWidth further down are
        /// distinct names. Each is therefore a separate obligation for any implementer.
        /// </summary>
        StiPropertyObject Trimming();
        StiPropertyObject PageBrush();
        StiPropertyObject Border();

        // StiComponentStyle
        StiPropertyObject Conditions();
        StiPropertyObject ComponentStyle();

        // StiBand
        StiPropertyObject OddStyle();
        /// <summary>
        /// OddStyle and EvenStyle complement ComponentStyle above. Removing one of them from the
        /// interface breaks every caller that invokes it, even where an implementation still
        /// defines the method.
        /// </summary>
        StiPropertyObject EvenStyle();
        StiPropertyObject Enabled();
        StiPropertyObject UpperMarks();

        // StiDataTableConnector
        StiPropertyObject InteractionEditor();
        StiPropertyObject PrintOnPreviousPage();
        StiPropertyObject PrintHeadersFootersFromPreviousPage();
        StiPropertyObject ResetPageNumber();
        /// <summary>
        /// Name and Alias are declared here, while PageName, PageAlias, ReportName and ReportAlias
        /// appear under later labels. The prefixes are what keep these signatures unique, since all
        /// of them are parameterless.
        /// </summary>
        StiPropertyObject Name();
        StiPropertyObject Alias();
        StiPropertyObject ConnectOnStart();
        StiPropertyObject Path();
        StiPropertyObject CodePage();
        /// <summary>
        /// Separator is distinct from EnumeratorSeparator under the Cross label. A search for one
        /// name will not find the other.
        /// </summary>
        StiPropertyObject Separator();
        StiPropertyObject ConvertEmptyStringToNull();
        StiPropertyObject FilterOn();
        StiPropertyObject AllowExpressions();
        StiPropertyObject DataSourceType();
        StiPropertyObject CommandTimeout();
        StiPropertyObject ReconnectOnEachRow();
        StiPropertyObject SqlCommand();
        StiPropertyObject Query();
        StiPropertyObject PathData();
        StiPropertyObject PathSchema();
        StiPropertyObject XmlType();
        /// <summary>
        /// ConnectionString is the generic member. OracleConnectionString, declared with the Oracle
        /// group, is a separate method, so an implementer supplies both.
        /// </summary>
        StiPropertyObject ConnectionString();

        // StiReportPage
        StiPropertyObject PageName();
        StiPropertyObject PageAlias();
        /// <summary>
        /// PageIcon is separate from ReportIcon and Icon. All three are parameterless and must each
        /// have an implementation.
        /// </summary>
        StiPropertyObject PageIcon();

        // StiBandWithExcelSheet
        StiPropertyObject Category();
        StiPropertyObject LargeHeight();
        StiPropertyObject LargeHeightFactor();
        StiPropertyObject ExcelSheet();

        // StiText
        StiPropertyObject Text();

        // StiTextEditor
        StiPropertyObject TextEditor();

        // StiText
        StiPropertyObject TextBrush();
        /// <summary>
        /// Font and ExpressionFont are different members. TickLabelMajorFont and
        /// TickLabelMinorFont, under the gauge members, are separate again.
        /// </summary>
        StiPropertyObject Font();
        StiPropertyObject ExpressionFont();
        StiPropertyObject HorAlignment();
        StiPropertyObject BackgroundColor();
        StiPropertyObject TextColor();

        // StiRichText and StiText
        StiPropertyObject VertAlignment();

        // StiFormattedText
        StiPropertyObject ShowLabelText();
        StiPropertyObject ShowQuickButtons();
        /// <summary>
        /// TextFormat here differs from TextFormatStr in the gauge block. Likewise, Text differs
        /// from TextStr, so renaming either member of these pairs to the other collides at compile
        /// time.
        /// </summary>
        StiPropertyObject TextFormat();
        StiPropertyObject TextAngle();
        StiPropertyObject HideZeros();
        StiPropertyObject WordWrap();
        StiPropertyObject Wysiwyg();
        StiPropertyObject FullConvertExpression();
        StiPropertyObject AllowHtmlTags();
        StiPropertyObject Editable();
        StiPropertyObject LinesOfUnderline();
        StiPropertyObject LineSpacing();
        StiPropertyObject MaxNumberOfLines();
        StiPropertyObject OnlyText();
        StiPropertyObject DetectUrls();
        StiPropertyObject ProcessingDuplicates();
        StiPropertyObject TextQuality();
        StiPropertyObject ProcessAtEnd();
        StiPropertyObject ShrinkFontToFit();
        StiPropertyObject ShrinkFontToFitMinimumSize();
        StiPropertyObject TextOptions();

        // StiComponent
        StiPropertyObject Left();
        /// <summary>
        /// Left, Top, Width and Height have counterparts LeftF, TopF, fWidth and fHeight elsewhere.
        /// Each spelling is a separate member, and name case and prefixes are what distinguish
        /// them.
        /// </summary>
        StiPropertyObject Top();
        StiPropertyObject Width();
        StiPropertyObject Height();
        StiPropertyObject MinSize();
        StiPropertyObject MaxSize();
        StiPropertyObject Brush();
        StiPropertyObject NegativeTextBrush();
        StiPropertyObject CapBrush();
        StiPropertyObject CapBorderBrush();
        StiPropertyObject AutoWidth();
        StiPropertyObject UseParentStyles();
        /// <summary>
        /// CanGrow, CanShrink and CanBreak have mirrored Header- and Footer-prefixed versions under
        /// the StiTable label. The prefixes exist so that all three families can coexist as
        /// parameterless methods.
        /// </summary>
        StiPropertyObject CanGrow();
        StiPropertyObject CalcInvisible();
        StiPropertyObject CanShrink();
        StiPropertyObject GrowToHeight();
        StiPropertyObject CanBreak();
        /// <summary>
        /// DockStyle and CellDockStyle under StiCell are separate members. The same holds for
        /// AutoWidth and TableAutoWidth.
        /// </summary>
        StiPropertyObject DockStyle();
        StiPropertyObject PrintOn();
        StiPropertyObject Printable();
        StiPropertyObject AnchorMode();
        StiPropertyObject ShiftMode();
        StiPropertyObject GlobalizedName();
        StiPropertyObject Restrictions();
        StiPropertyObject Locked();
        StiPropertyObject Linked();
        StiPropertyObject ExcelValue();
        StiPropertyObject ExportAsImage();

        // StiReport
        StiPropertyObject ReportName();
        /// <summary>
        /// ReportName, ReportAlias, ReportAuthor and the other Report-prefixed members are separate
        /// from the generic Name, Alias and Description. An implementer that wants them to agree
        /// must do so in its own code.
        /// </summary>
        StiPropertyObject ReportAlias();
        StiPropertyObject ReportAuthor();
        StiPropertyObject ReportDescription();
        StiPropertyObject ReportIcon();
        StiPropertyObject ReportImage();
        StiPropertyObject ConvertNulls();
        StiPropertyObject ReportCulture();
        StiPropertyObject ReportEngineVersion();
        StiPropertyObject NumberOfPass();
        StiPropertyObject CacheTotals();
        StiPropertyObject PreviewSettings();
        StiPropertyObject ExportSettings();
        StiPropertyObject ReportPrinterSettings();
        StiPropertyObject ReferencedAssemblies();
        StiPropertyObject ReportUnit();
        StiPropertyObject RetrieveOnlyUsedData();
        StiPropertyObject ScriptLanguage();
        StiPropertyObject ParametersOrientation();
        StiPropertyObject AutoLocalizeReportOnRun();
        StiPropertyObject CacheAllData();
        StiPropertyObject CalculationMode();
        StiPropertyObject Collate();
        StiPropertyObject GlobalizationStrings();
        StiPropertyObject ReportCacheMode();
        StiPropertyObject StopBeforePage();
        StiPropertyObject ReportStyles();
        StiPropertyObject RefreshTime();

        // StiChart
        StiPropertyObject Legend();
        /// <summary>
        /// Each chart area kind gets its own member, ending in Area. Supporting another area kind
        /// therefore means adding a method here and an implementation in every implementing class.
        /// </summary>
        StiPropertyObject ClusteredColumnArea();
        StiPropertyObject PieArea();
        StiPropertyObject WaterfallArea();
        StiPropertyObject BoxAndWhiskerArea();
        StiPropertyObject PictorialArea();
        StiPropertyObject HeatmapArea();
        StiPropertyObject TreemapArea();
        StiPropertyObject FunnelArea();
        StiPropertyObject RadarAreaArea();
        StiPropertyObject RadarLineArea();
        StiPropertyObject RadarPointArea();
        StiPropertyObject StackedColumnArea();
        StiPropertyObject RibbonColumnArea();
        StiPropertyObject GridLines();
        StiPropertyObject Interlacing();
        StiPropertyObject XAxis();
        StiPropertyObject XTopAxis();
        /// <summary>
        /// StiYAxis and YAxis, under the StiSeries label, are distinct names. C# names are case-
        /// and prefix-sensitive, so both must be implemented, and renaming one to the other would
        /// clash.
        /// </summary>
        StiPropertyObject StiYAxis();
        StiPropertyObject YRightAxis();
        StiPropertyObject RadarGridLines();
        StiPropertyObject XRadarAxis();
        StiPropertyObject YRadarAxis();
        /// <summary>
        /// The SeriesXxxLabels members cover one label placement each, from None through
        /// CenterTreemap. The interface has no member that takes the placement as an argument, so
        /// each variant is reached through its own method.
        /// </summary>
        StiPropertyObject SeriesNoneLabels();
        StiPropertyObject SeriesOutsideAxisLabels();
        StiPropertyObject SeriesCenterPieLabels();
        StiPropertyObject SeriesOutsidePieLabels();
        StiPropertyObject SeriesTwoColumnsPieLabels();
        StiPropertyObject SeriesCenterFunnelLabels();
        StiPropertyObject SeriesOutsideLeftFunnelLabels();
        StiPropertyObject SeriesOutsideRightFunnelLabels();
        StiPropertyObject SeriesInsideEndAxisLabels();
        StiPropertyObject SeriesInsideBaseAxisLabels();
        StiPropertyObject SeriesCenterAxisLabels();
        StiPropertyObject SeriesOutsideEndAxisLabels();
        StiPropertyObject SeriesOutsideBaseAxisLabels();
        StiPropertyObject SeriesLeftAxisLabels();
        StiPropertyObject SeriesValueAxisLabels();
        StiPropertyObject SeriesRightAxisLabels();
        StiPropertyObject SeriesCenterHeatmapLabels();
        StiPropertyObject SeriesCenterTreemapLabels();

        // Appearance
        StiPropertyObject ChartStyle();

        // StiChartContainer
        StiPropertyObject AllowApplyStyle();
        StiPropertyObject Rotation();
        /// <summary>
        /// iHorSpacing and iVertSpacing sit alongside HorSpacing and VertSpacing under StiCell. The
        /// leading letter is all that separates the two pairs, so the names must stay as they are.
        /// </summary>
        StiPropertyObject iHorSpacing();
        StiPropertyObject iVertSpacing();
        StiPropertyObject ChartTitle();
        StiPropertyObject ChartTable();
        StiPropertyObject ChartTopN();
        StiPropertyObject ChartTrendLine();

        // StiComponentWithDataBase
        StiPropertyObject DataSource();
        /// <summary>
        /// DataSource, BusinessObject, DataRelation and MasterComponent are independent methods.
        /// The interface does not say which takes precedence when more than one applies.
        /// </summary>
        StiPropertyObject BusinessObject();
        StiPropertyObject DataRelation();
        StiPropertyObject MasterComponent();
        StiPropertyObject CountData();
        StiPropertyObject Filters();
        StiPropertyObject FilterEngine();
        StiPropertyObject FilterMode();
        StiPropertyObject Sort();

        // BarCode
        StiPropertyObject BarCodeEditor();

        // ColorCellType
        StiPropertyObject ForeColor();
        /// <summary>
        /// The color members under this label are all separate. Adding a color variant means a new
        /// method name, because a parameterless signature cannot carry the variant.
        /// </summary>
        StiPropertyObject TrackColor();
        StiPropertyObject SeriesColors();
        StiPropertyObject IconColor();
        StiPropertyObject BackColor();
        StiPropertyObject BandColor();
        StiPropertyObject GlyphColor();
        StiPropertyObject HotBackColor();
        StiPropertyObject NegativeColor();
        StiPropertyObject PositiveColor();
        StiPropertyObject HotForeColor();
        StiPropertyObject DefaultColor();

        // CheckBoxCellType
        StiPropertyObject Checked();
        StiPropertyObject CheckStyleForTrue();
        /// <summary>
        /// Size here and SizeFloat under SpiralLine are distinct members, kept apart only by their
        /// names.
        /// </summary>
        StiPropertyObject Size();
        StiPropertyObject SpaceRatio();
        StiPropertyObject CheckStyleForFalse();
        StiPropertyObject ContourColor();
        StiPropertyObject CheckBoxValues();

        // StiColumn
        StiPropertyObject NewPageBefore();
        /// <summary>
        /// NewPageBefore, NewPageAfter, NewColumnBefore and NewColumnAfter form before/after pairs.
        /// Each still needs its own implementation.
        /// </summary>
        StiPropertyObject NewPageAfter();
        StiPropertyObject NewColumnBefore();
        StiPropertyObject NewColumnAfter();
        StiPropertyObject SkipFirst();
        StiPropertyObject LimitRows();
        StiPropertyObject BreakIfLessThan();
        StiPropertyObject MaxHeight();
        StiPropertyObject MinHeight();
        StiPropertyObject KeepChildTogether();
        /// <summary>
        /// PrintAtBottom, PrintIfEmpty, PrintOnAllPages and PrintOnEvenOddPages each have Header
        /// and Footer twins under the StiTable label. A change to one member of the set does not
        /// propagate to the others.
        /// </summary>
        StiPropertyObject PrintAtBottom();
        StiPropertyObject PrintIfParentDisabled();

        // StiDataBand
        StiPropertyObject CloneEditor();
        StiPropertyObject KeepFooterTogether();
        StiPropertyObject PrintIfEmpty();
        StiPropertyObject PrintOnAllPages();
        StiPropertyObject PrintOnEvenOddPages();
        StiPropertyObject KeepHeaderTogether();
        StiPropertyObject KeepGroupFooterTogether();
        StiPropertyObject MinWidth();
        StiPropertyObject MaxWidth();
        StiPropertyObject StartNewPageIfLessThan();

        // StiGroupHeaderBand
        StiPropertyObject GroupHeaderEditor();
        StiPropertyObject GroupHeaderExpression();
        StiPropertyObject RenderTo();
        StiPropertyObject SortDirection();

        // StiTable
        StiPropertyObject KeepDetailsTogether();
        StiPropertyObject KeepDetails();
        StiPropertyObject MinRowsInColumn();
        StiPropertyObject ColumnDirection();
        StiPropertyObject PrintIfDetailEmpty();

        // StiPictureConnector
        StiPropertyObject SizeMode();

        // StiGroupHeaderBand
        StiPropertyObject KeepGroupHeaderTogether();
        StiPropertyObject KeepGroupTogether();

        // StiBandWithLabel
        StiPropertyObject Indent();
        /// <summary>
        /// Indent and Color belong to the band-with-label group. Color is distinct from the many
        /// Xxx-Color members; each of those is a separate method.
        /// </summary>
        StiPropertyObject Color();

        // StiCross
        StiPropertyObject HeaderColor();
        StiPropertyObject HeaderForeground();
        StiPropertyObject FooterForeground();
        StiPropertyObject DataColor();
        StiPropertyObject DataForeground();

        // StiGauge
        StiPropertyObject GridColor();

        // SpiralLine
        StiPropertyObject SizeFloat();

        // TableLine
        StiPropertyObject Style();

        // LineWithShadowSimpleConnector
        StiPropertyObject StartCap();
        /// <summary>
        /// StartCap and EndCap are paired but independent entries.
        /// </summary>
        StiPropertyObject EndCap();

        // StiSignatureConnector
        StiPropertyObject SignatureEditor();

        // StiPictureConnector
        StiPropertyObject ImageEditor();

        // StiRichTextConnector
        StiPropertyObject RichTextEditor();

        // StiBarCode
        StiPropertyObject DataColumn();

        // StiBarCodeConnector
        StiPropertyObject AspectRatio();
        StiPropertyObject Stretch();
        StiPropertyObject Smoothing();
        StiPropertyObject ImageRotation();
        StiPropertyObject MultipleFactor();
        /// <summary>
        /// LeftSide, TopSide, RightSide and BottomSide form one set of four. Each side must be
        /// implemented separately; the interface has no member covering all four.
        /// </summary>
        StiPropertyObject LeftSide();
        StiPropertyObject TopSide();
        StiPropertyObject RightSide();
        StiPropertyObject BottomSide();

        // StiContainerBand
        StiPropertyObject KeepReportSummaryTogether();

        // StiBandWithShadowsConnector
        StiPropertyObject Round();

        // Shape
        StiPropertyObject ShapeRound();
        StiPropertyObject ShapeEditor();
        StiPropertyObject BorderColor();
        StiPropertyObject BorderSize();
        /// <summary>
        /// ChartAreaBorderColor, ChartAreaBorderThickness and ChartAreaBrush sit under the Shape
        /// label. ChartAreaShowShadow comes later under StiChartContainer, so related chart-area
        /// members are spread across labels.
        /// </summary>
        StiPropertyObject ChartAreaBorderColor();
        StiPropertyObject ChartAreaBorderThickness();
        StiPropertyObject ChartAreaBrush();

        // StiChartContainer
        StiPropertyObject SeriesLighting();
        /// <summary>
        /// The Series-prefixed styling members here are distinct from BorderColor and the
        /// unprefixed ShowShadow.
        /// </summary>
        StiPropertyObject SeriesBorderColor();
        StiPropertyObject SeriesBorderThickness();
        StiPropertyObject SeriesCornerRadius();

        // StiAreaSeriesLabels
        StiPropertyObject SeriesShowShadow();
        StiPropertyObject SeriesShowBorder();

        // StiSubReport
        StiPropertyObject KeepSubReportTogether();
        StiPropertyObject SubReportDesigner();

        // StiTable
        StiPropertyObject TableAutoWidth();
        StiPropertyObject AutoWidthType();
        StiPropertyObject ColumnCount();
        StiPropertyObject RowCount();
        StiPropertyObject HeaderRowsCount();
        StiPropertyObject FooterRowsCount();
        StiPropertyObject DockableTable();

        /// <summary>
        /// These eight Header members mirror the Footer block that follows and the unprefixed
        /// CanGrow, CanShrink, CanBreak, PrintOn, PrintAtBottom, PrintIfEmpty, PrintOnAllPages and
        /// PrintOnEvenOddPages. Adding a member to one family without the others breaks that
        /// symmetry, though the compiler will not notice.
        /// </summary>
        StiPropertyObject HeaderPrintOn();
        StiPropertyObject HeaderCanGrow();
        StiPropertyObject HeaderCanShrink();
        StiPropertyObject HeaderCanBreak();
        StiPropertyObject HeaderPrintAtBottom();
        StiPropertyObject HeaderPrintIfEmpty();
        StiPropertyObject HeaderPrintOnAllPages();
        StiPropertyObject HeaderPrintOnEvenOddPages();

        /// <summary>
        /// This block has the same eight names as the Header block with a Footer prefix. Keep the
        /// two lists aligned when editing either one.
        /// </summary>
        StiPropertyObject FooterPrintOn();
        StiPropertyObject FooterCanGrow();
        StiPropertyObject FooterCanShrink();
        StiPropertyObject FooterCanBreak();
        StiPropertyObject FooterPrintAtBottom();
        StiPropertyObject FooterPrintIfEmpty();
        StiPropertyObject FooterPrintOnAllPages();
        StiPropertyObject FooterPrintOnEvenOddPages();

        // StiCell
        StiPropertyObject CellDockStyle();
        StiPropertyObject CellType();
        StiPropertyObject ProcessAt();
        StiPropertyObject FixedWidth();
        StiPropertyObject CellWidth();
        StiPropertyObject CellHeight();
        /// <summary>
        /// HorSpacing and VertSpacing are the unprefixed counterparts of iHorSpacing and
        /// iVertSpacing.
        /// </summary>
        StiPropertyObject HorSpacing();
        StiPropertyObject VertSpacing();
        StiPropertyObject ContinuousText();

        // StiDataColumn
        StiPropertyObject Code();
        /// <summary>
        /// Ratio differs from fRatio and RatioY under the barcode members. All three are required
        /// separately.
        /// </summary>
        StiPropertyObject Ratio();
        StiPropertyObject NameInSource();
        StiPropertyObject CastColumnType();
        StiPropertyObject Type();

        //Dialogs
        StiPropertyObject StringDialogInfoKey();
        /// <summary>
        /// There are ten typed key members: String, Guid, Char, Bool, Image, Date, Time, Double,
        /// Decimal and Long. DialogInfoValue is the only value member beside them, so value access
        /// is not split by type the way keys are.
        /// </summary>
        StiPropertyObject DialogInfoValue();
        StiPropertyObject GuidDialogInfoKey();
        StiPropertyObject CharDialogInfoKey();
        StiPropertyObject BoolDialogInfoKey();
        StiPropertyObject ImageDialogInfoKey();
        StiPropertyObject DateDialogInfoKey();
        StiPropertyObject TimeDialogInfoKey();
        StiPropertyObject DoubleDialogInfoKey();
        StiPropertyObject DecimalDialogInfoKey();
        StiPropertyObject LongDialogInfoKey();
        /// <summary>
        /// The range members come in From/To pairs for nine kinds: String, Guid, Char, Date, Time,
        /// Double, Decimal, Long and Expression, giving eighteen methods. Bool and Image have key
        /// members but no range pair.
        /// </summary>
        StiPropertyObject RangeStringFromDialogInfo();
        StiPropertyObject RangeStringToDialogInfo();
        StiPropertyObject RangeGuidFromDialogInfo();
        StiPropertyObject RangeGuidToDialogInfo();
        StiPropertyObject RangeCharFromDialogInfo();
        StiPropertyObject RangeCharToDialogInfo();
        StiPropertyObject RangeDateFromDialogInfo();
        StiPropertyObject RangeDateToDialogInfo();
        StiPropertyObject RangeTimeFromDialogInfo();
        StiPropertyObject RangeTimeToDialogInfo();
        StiPropertyObject RangeDoubleFromDialogInfo();
        StiPropertyObject RangeDoubleToDialogInfo();
        StiPropertyObject RangeDecimalFromDialogInfo();
        StiPropertyObject RangeDecimalToDialogInfo();
        StiPropertyObject RangeLongFromDialogInfo();
        StiPropertyObject RangeLongToDialogInfo();
        StiPropertyObject RangeExpressionFromDialogInfo();
        StiPropertyObject RangeExpressionToDialogInfo();

        // StiInteractionDblClickProperties
        StiPropertyObject StyleName();
        /// <summary>
        /// StyleCollectionName here and StylesCollectionName under StiSeries differ by one letter
        /// and are separate members.
        /// </summary>
        StiPropertyObject StyleCollectionName();

        // StiStyle
        StiPropertyObject Description();
        StiPropertyObject SimpleImage();
        /// <summary>
        /// The AllowUse members each cover one style aspect, including BorderFormatting,
        /// BorderSides, Brush, Font, Image, TextBrush, NegativeTextBrush, TextOptions, TextFormat,
        /// both alignments, BackColor and ForeColor. MarkerVisible, BasicStyleColor and BrushType
        /// are interleaved among them but do not follow the AllowUse pattern.
        /// </summary>
        StiPropertyObject AllowUseBorderFormatting();
        StiPropertyObject AllowUseBorderSidesFromLocation();
        StiPropertyObject AllowUseBorderSides();
        StiPropertyObject AllowUseBrush();
        StiPropertyObject MarkerVisible();
        StiPropertyObject AllowUseFont();
        StiPropertyObject AllowUseImage();
        StiPropertyObject AllowUseTextBrush();
        StiPropertyObject AllowUseNegativeTextBrush();
        StiPropertyObject AllowUseTextOptions();
        StiPropertyObject AllowUseTextFormat();
        StiPropertyObject AllowUseHorAlignment();
        StiPropertyObject AllowUseVertAlignment();
        StiPropertyObject BasicStyleColor();
        StiPropertyObject BrushType();
        StiPropertyObject AllowUseBackColor();
        StiPropertyObject AllowUseForeColor();

        // StiOracleDatabase
        StiPropertyObject OracleConnectionString();
        /// <summary>
        /// The thirteen Oracle-prefixed members split the connection settings into separate
        /// methods. Implementers supply each one, and nothing in the interface keeps them
        /// consistent with OracleConnectionString.
        /// </summary>
        StiPropertyObject OracleOmitOracleConnectionName();
        StiPropertyObject OracleUnicode();
        StiPropertyObject OracleEnlist();
        StiPropertyObject OracleLoadBalanceTimeout();
        StiPropertyObject OracleMaxPoolSize();
        StiPropertyObject OracleMinPoolSize();
        StiPropertyObject OraclePooling();
        StiPropertyObject OracleIntegratedSecurity();
        StiPropertyObject OraclePassword();
        StiPropertyObject OraclePersistSecurityInfo();
        StiPropertyObject OracleUserID();
        StiPropertyObject OracleDataSource();

        // StiDataColumn
        StiPropertyObject Expression();
        /// <summary>
        /// Expression and StringExpression are distinct. ValueExpr, RangeExpressionFromDialogInfo
        /// and LaTexExpression are separate again.
        /// </summary>
        StiPropertyObject StringExpression();

        // StiSqlDataSource
        StiPropertyObject DataParameterSize();
        /// <summary>
        /// DataParameterSize and DataParameterType sit under the StiSqlDataSource label, apart from
        /// the other data-source members.
        /// </summary>
        StiPropertyObject DataParameterType();

        // StiDataColumn
        StiPropertyObject Format();
        StiPropertyObject SortBy();
        /// <summary>
        /// The AutoSeries members each name one data column: key, color or title. They are separate
        /// from KeyDataColumn and the Map-prefixed data columns.
        /// </summary>
        StiPropertyObject AutoSeriesKeyDataColumn();
        StiPropertyObject AutoSeriesColorDataColumn();
        StiPropertyObject AutoSeriesTitleDataColumn();
        StiPropertyObject LabelsOffset();
        StiPropertyObject ShowShadow();

        // StiChartContainer
        StiPropertyObject ChartAreaShowShadow();
        /// <summary>
        /// The StiChartContainer label appears three times in the file, so chart-container members
        /// are spread across those places.
        /// </summary>
        StiPropertyObject SeriesInteraction();
        StiPropertyObject Icon();
        StiPropertyObject ShowInLegend();
        StiPropertyObject ShowNulls();

        // StiSeries
        StiPropertyObject ShowSeriesLabels();
        StiPropertyObject Title();
        StiPropertyObject YAxis();
        /// <summary>
        /// The argument, value and weight members follow a pattern: a DataColumn member, a
        /// single-value member and a ListOf member. Value, ValueDataColumn and ListOfValues also
        /// have Open, Close, High, Low and End variants, with the ValueDataColumnOpen to Low set
        /// declared further down.
        /// </summary>
        StiPropertyObject ArgumentDataColumn();
        StiPropertyObject Argument();
        StiPropertyObject ListOfArguments();
        StiPropertyObject ValueDataColumn();
        StiPropertyObject ValueDataColumnEnd();
        StiPropertyObject Value();
        StiPropertyObject ValueOpen();
        StiPropertyObject ValueClose();
        StiPropertyObject ValueHigh();
        StiPropertyObject ValueLow();
        StiPropertyObject ValueEnd();
        StiPropertyObject ListOfValues();
        StiPropertyObject ListOfValuesOpen();
        StiPropertyObject ListOfValuesClose();
        StiPropertyObject ListOfValuesHigh();
        StiPropertyObject ListOfValuesLow();
        StiPropertyObject ListOfValuesEnd();
        StiPropertyObject WeightDataColumn();
        StiPropertyObject Weight();
        StiPropertyObject ListOfWeights();
        StiPropertyObject ShowZeros();
        StiPropertyObject fWidth();
        StiPropertyObject Lighting();

        #region StiLineSeriesBase

        /// <summary>
        /// LineColor, LineMarker, Marker, LineStyle, LineWidth, Tension and PointAtCenter are each
        /// separate. LineColorNegative under the gauge members is another distinct entry.
        /// </summary>
        StiPropertyObject LineColor();
        StiPropertyObject LineMarker();
        StiPropertyObject Marker();
        StiPropertyObject LineStyle();
        StiPropertyObject LineWidth();
        StiPropertyObject Tension();
        StiPropertyObject PointAtCenter();

        #endregion StiLineSeriesBase

        StiPropertyObject AllowApplyBorderColor();
        StiPropertyObject AllowApplyBrush();

        // StiPieSeriesBase
        StiPropertyObject Diameter();
        /// <summary>
        /// Diameter, CutPieList, Distance and StartAngle are independent methods. Their names carry
        /// no ordering requirement.
        /// </summary>
        StiPropertyObject CutPieList();
        StiPropertyObject Distance();
        StiPropertyObject StartAngle();

        // StiSeriesLabels
        StiPropertyObject MinValue();
        /// <summary>
        /// MinValue and MaxValue are distinct from Minimum, Maximum, NullableMinimumValue and
        /// NullableMaximumValue in the gauge block. Each must be implemented on its own.
        /// </summary>
        StiPropertyObject MaxValue();
        StiPropertyObject Orientation();
        StiPropertyObject ShowBehind();
        StiPropertyObject StripBrush();
        StiPropertyObject Visible();
        StiPropertyObject Antialiasing();

        // StiAxisRange
        StiPropertyObject TitleColor();
        StiPropertyObject TitleVisible();
        /// <summary>
        /// AxisValue is separate from Value, ValueF and ShowValue.
        /// </summary>
        StiPropertyObject AxisValue();

        // StiConstantLine
        StiPropertyObject Position();

        // StiStyleCondition
        StiPropertyObject TextNotEdit();

        // StiSeries
        StiPropertyObject StylesCollectionName();
        /// <summary>
        /// StylesCollectionName and StyleConditions differ from StyleCollectionName and Conditions.
        /// Each pair is kept apart only by spelling.
        /// </summary>
        StiPropertyObject StyleConditions();

        // StiCalculatedByDataColumn
        StiPropertyObject Colors();
        StiPropertyObject StyleColors();

        // Gauge
        StiPropertyObject Heatmap();
        StiPropertyObject HeatmapWithGroup();

        /// <summary>
        /// These four complete the ValueDataColumn family started under StiSeries with
        /// ValueDataColumn and ValueDataColumnEnd.
        /// </summary>
        StiPropertyObject ValueDataColumnOpen();
        StiPropertyObject ValueDataColumnClose();
        StiPropertyObject ValueDataColumnHigh();
        StiPropertyObject ValueDataColumnLow();

        #region StiHiLoSeriesBase

        StiPropertyObject TopmostLine();
        /// <summary>
        /// TopmostLine and MarkerBrush belong to this region only. The region markers must stay
        /// balanced, though the text after #endregion is ignored by the compiler.
        /// </summary>
        StiPropertyObject MarkerBrush();

        #endregion StiHiLoSeriesBase

        // StiInteractionCollapsingProperties
        StiPropertyObject KeyDataColumn();
        /// <summary>
        /// KeyDataColumn, MasterKeyDataColumn and ParentValue are independent. The interface does
        /// not link a key to its master.
        /// </summary>
        StiPropertyObject MasterKeyDataColumn();
        StiPropertyObject ParentValue();

        // StiCrossColumn
        StiPropertyObject Headers();
        /// <summary>
        /// Headers and Footers here are collection-level members, distinct from the Header- and
        /// Footer-prefixed members under StiTable.
        /// </summary>
        StiPropertyObject Footers();

        // StiTextInCells
        StiPropertyObject DisplayValue();
        StiPropertyObject SortType();
        /// <summary>
        /// fAngle is distinct from BarCodeAngle, StartAngle, SweepAngle, OffsetAngle and TextAngle.
        /// </summary>
        StiPropertyObject fAngle();

        // StiBarCode2D
        StiPropertyObject BarCodeAngle();
        StiPropertyObject AutoScale();

        // Cross
        StiPropertyObject EnumeratorSeparator();
        StiPropertyObject KeepMergedCellsTogether();
        /// <summary>
        /// EnumeratorSeparator and EnumeratorType pair up, but each is still its own obligation.
        /// </summary>
        StiPropertyObject EnumeratorType();
        StiPropertyObject MergeHeaders();
        StiPropertyObject ShowTotal();
        StiPropertyObject ShowPercents();
        StiPropertyObject Summary();
        /// <summary>
        /// Summary and SummaryValues join SummaryType, SummaryExpression and SummarySortDirection
        /// declared near the top. These are five separate members.
        /// </summary>
        StiPropertyObject SummaryValues();

        #region ImageHorAlignment

        StiPropertyObject ImageHorAlignment();
        /// <summary>
        /// ImageHorAlignment and ImageVertAlignment differ from HorAlignment and VertAlignment by
        /// the Image prefix.
        /// </summary>
        StiPropertyObject ImageVertAlignment();

        #endregion ImageHorAlignment

        // StiCrossTab
        StiPropertyObject UseStyleOfSummaryInRowTotal();
        StiPropertyObject UseStyleOfSummaryInColumnTotal();
        StiPropertyObject EmptyValue();
        StiPropertyObject Wrap();
        StiPropertyObject WrapGap();
        StiPropertyObject PrintTitleOnAllPages();
        StiPropertyObject KeepCrossTabTogether();
        /// <summary>
        /// Zoom ends the cross-tab list. KeepCrossTabTogether is one of many Keep...Together
        /// members, each declared separately.
        /// </summary>
        StiPropertyObject Zoom();

        #region StiRequestFromUserParameters

        /// <summary>
        /// RequestParameters, ParameterAlignment and ParameterWidth form the last region inside the
        /// bands region. Both regions need their #endregion lines for the file to compile.
        /// </summary>
        StiPropertyObject RequestParameters();
        StiPropertyObject ParameterAlignment();
        StiPropertyObject ParameterWidth();

        #endregion StiRequestFromUserParameters

        #endregion bands

        #region editors

        /// <summary>
        /// The editors region holds five members. Other Editor-suffixed members are declared
        /// elsewhere, so this region is not the full list.
        /// </summary>
        StiPropertyObject ChartEditor();
        StiPropertyObject DataBandEditor();
        StiPropertyObject CrossTabEditor();
        StiPropertyObject MapEditor();
        StiPropertyObject DataSourceEditor();

        #endregion editors

        // Gauge
        StiPropertyObject BrushNegative();
        /// <summary>
        /// The Negative members, BrushNegative, AllowApplyBrushNegative, LineColorNegative and
        /// AllowApplyColorNegative, parallel AllowApplyBrush and LineColor. They are nonetheless
        /// independent entries.
        /// </summary>
        StiPropertyObject AllowApplyBrushNegative();
        StiPropertyObject LineColorNegative();
        StiPropertyObject AllowApplyColorNegative();
        StiPropertyObject ShortValue();
        /// <summary>
        /// Minimum, Maximum, MajorInterval and MinorInterval are separate methods. The interface
        /// does not require Minimum to stay below Maximum; any such rule lives in implementations.
        /// </summary>
        StiPropertyObject Minimum();
        StiPropertyObject Maximum();
        StiPropertyObject MajorInterval();
        StiPropertyObject MinorInterval();
        StiPropertyObject StartWidth();
        StiPropertyObject EndWidth();
        StiPropertyObject IsReversed();

        StiPropertyObject SweepAngle();
        /// <summary>
        /// Radius and RadiusMode, like SweepAngle and Center, are independent parameterless
        /// members.
        /// </summary>
        StiPropertyObject Radius();
        StiPropertyObject RadiusMode();
        StiPropertyObject Skin();
        StiPropertyObject Center();
        StiPropertyObject LeftF();
        StiPropertyObject TopF();

        StiPropertyObject BorderBrush();
        StiPropertyObject RelativeHeight();
        /// <summary>
        /// Several members here have Nullable-prefixed twins: Offset, OffsetAngle, Placement,
        /// RelativeHeight, RelativeWidth, BorderWidth and LabelRotationMode. Each twin is a
        /// separate method, and renaming either half of a pair collides with the other.
        /// </summary>
        StiPropertyObject NullableMaximumValue();
        StiPropertyObject NullableMinimumValue();
        StiPropertyObject Offset();
        StiPropertyObject OffsetNeedle();
        StiPropertyObject SkipIndices();
        StiPropertyObject SkipValues();
        StiPropertyObject OffsetAngle();
        StiPropertyObject NullablePlacement();
        StiPropertyObject Placement();
        StiPropertyObject RelativeWidth();
        StiPropertyObject BorderWidth();
        StiPropertyObject CapBorderWidth();
        StiPropertyObject SkipMajorValues();
        StiPropertyObject ValueExpr();
        StiPropertyObject LabelRotationMode();
        StiPropertyObject TextFormatStr();
        StiPropertyObject NullableOffset();
        StiPropertyObject NullableOffsetAngle();
        StiPropertyObject ValueF();
        StiPropertyObject NullableRelativeHeight();
        StiPropertyObject NullableRelativeWidth();
        StiPropertyObject NullableBorderWidth();
        StiPropertyObject NullableLabelRotationMode();
        StiPropertyObject TextStr();
        StiPropertyObject EndValue();

        #region StiIndicatorRange

        /// <summary>
        /// StartValue sits alone in the StiIndicatorRange region, while EndValue is declared just
        /// above it. The region covers only one of the pair.
        /// </summary>
        StiPropertyObject StartValue();

        #endregion StiIndicatorRange

        StiPropertyObject UseValuesFromTheSpecifiedRange();
        StiPropertyObject UseRangeColor();
        /// <summary>
        /// EmptyBrush, EmptyBorderBrush and EmptyBorderWidth parallel BorderBrush and BorderWidth.
        /// Each is separate.
        /// </summary>
        StiPropertyObject EmptyBrush();
        StiPropertyObject EmptyBorderBrush();
        StiPropertyObject EmptyBorderWidth();
        StiPropertyObject ShowValue();
        StiPropertyObject MapType();
        /// <summary>
        /// MapType and MapID are independent of the Map-prefixed data-column members declared
        /// later.
        /// </summary>
        StiPropertyObject MapID();
        StiPropertyObject ShowLegend();
        StiPropertyObject AutoCalculateCenterPoint();
        StiPropertyObject CenterPoint();
        StiPropertyObject RangeColorMode();

        /// <summary>
        /// These twenty members cover tick marks, tick labels, linear and radial bars, and needle
        /// parts. Each part has its own border or brush method, so changing one style aspect
        /// touches only the matching member.
        /// </summary>
        StiPropertyObject TickMarkMajorBorder();
        StiPropertyObject TickMarkMajorBrush();
        StiPropertyObject TickMarkMinorBorder();
        StiPropertyObject TickMarkMinorBrush();
        StiPropertyObject TickLabelMajorTextBrush();
        StiPropertyObject TickLabelMajorFont();
        StiPropertyObject TickLabelMinorTextBrush();
        StiPropertyObject TickLabelMinorFont();
        StiPropertyObject LinearBarBorderBrush();
        StiPropertyObject LinearBarBrush();
        StiPropertyObject LinearBarEmptyBorderBrush();
        StiPropertyObject LinearBarEmptyBrush();
        StiPropertyObject RadialBarBorderBrush();
        StiPropertyObject RadialBarBrush();
        StiPropertyObject RadialBarEmptyBorderBrush();
        StiPropertyObject RadialBarEmptyBrush();
        StiPropertyObject NeedleBorderBrush();
        StiPropertyObject NeedleBrush();
        StiPropertyObject NeedleCapBorderBrush();
        StiPropertyObject NeedleCapBrush();

        // GaugeContainer
        StiPropertyObject Direction();

        // ArrowLine
        StiPropertyObject ArrowWidth();
        /// <summary>
        /// ArrowWidth and ArrowHeight are distinct from Width, Height, fWidth and fHeight.
        /// </summary>
        StiPropertyObject ArrowHeight();

        // FixedSizeText
        StiPropertyObject AutoSize();
        StiPropertyObject Bevel();
        StiPropertyObject Mode();
        StiPropertyObject ProcessTilde();

        // StiBarCode
        StiPropertyObject TrimExcessData();
        /// <summary>
        /// StructuredAppendPosition and StructuredAppendTotal form a pair. The interface does not
        /// relate their values.
        /// </summary>
        StiPropertyObject StructuredAppendPosition();
        StiPropertyObject StructuredAppendTotal();
        StiPropertyObject Image();
        /// <summary>
        /// ImageMultipleFactor is separate from MultipleFactor, declared earlier.
        /// </summary>
        StiPropertyObject ImageMultipleFactor();

        // StiDataBarBarCode
        StiPropertyObject Module();

        // StiCode39
        StiPropertyObject BarCodeChecksum();

        // StiDataMatrix
        StiPropertyObject fHeight();
        /// <summary>
        /// fHeight and fRatio are kept apart from Height and Ratio only by their leading letter.
        /// </summary>
        StiPropertyObject fRatio();

        // StiQRCode
        StiPropertyObject EncodingType();
        StiPropertyObject MatrixSize();

        // StiRapidCode, StiMicroPdf417, StiCode16K,
        StiPropertyObject UseRectangularSymbols();

        // StiRoyalMail
        StiPropertyObject SupplementCode();
        StiPropertyObject ShowQuietZoneIndicator();
        /// <summary>
        /// SupplementCode, ShowQuietZoneIndicator and SupplementType are separate methods.
        /// </summary>
        StiPropertyObject SupplementType();

        // StiUSPSIntelligent
        StiPropertyObject AddClearZone();
        StiPropertyObject PrintVerticalBars();
        StiPropertyObject CheckSum1();
        /// <summary>
        /// CheckSum1 and CheckSum2 are distinct from CheckSum and BarCodeChecksum. Every spelling
        /// is a separate obligation.
        /// </summary>
        StiPropertyObject CheckSum2();

        // StiShapeBarCode
        StiPropertyObject fAspectRatio();

        StiPropertyObject AutoDataColumns();
        StiPropertyObject AutoDataRows();
        StiPropertyObject DataColumns();
        StiPropertyObject DataRows();
        StiPropertyObject EncodingMode();
        /// <summary>
        /// ErrorsCorrectionLevel here and ErrorCorrectionLevel under StiCode128 differ by one
        /// letter, and both must be implemented.
        /// </summary>
        StiPropertyObject ErrorsCorrectionLevel();
        StiPropertyObject RatioY();
        StiPropertyObject Space();

        // StiAustralianPost
        StiPropertyObject CheckSum();
        StiPropertyObject CompanyPrefix();
        StiPropertyObject ExtensionDigit();
        StiPropertyObject SerialNumber();

        // StiCode128, StiGS1_128
        StiPropertyObject ErrorCorrectionLevel();

        // AdvancedTablixColumn
        StiPropertyObject Column();
        /// <summary>
        /// Column and Label are short generic names. Columns, ColumnCount and LabelForeground are
        /// different members.
        /// </summary>
        StiPropertyObject Label();

        // InteractionSortByProperties
        StiPropertyObject ShowNullValues();

        // CrossTab
        StiPropertyObject TextAllignment();
        /// <summary>
        /// TextAllignment is a distinct name from HorAlignment and the other Alignment members.
        /// Match its spelling exactly when calling or implementing it.
        /// </summary>
        StiPropertyObject DimensionFunction();
        StiPropertyObject MeasureFunction();

        StiPropertyObject ShowTitles();
        /// <summary>
        /// TitleStr differs from Title and ChartTitle. SubTitle and Footnote are separate too.
        /// </summary>
        StiPropertyObject TitleStr();
        StiPropertyObject SubTitle();
        StiPropertyObject Footnote();
        StiPropertyObject SeriesLabelsBorderColor();
        StiPropertyObject SeriesLabelsColor();
        StiPropertyObject SeriesLabelsLineColor();
        StiPropertyObject SeriesLabelsBrush();
        StiPropertyObject ToolTipBorder();
        StiPropertyObject ToolTipBrush();
        StiPropertyObject ToolTipCornerRadius();
        StiPropertyObject ToolTipTextBrush();
        StiPropertyObject TrendLineShowShadow();
        /// <summary>
        /// TrendLineShowShadow and TrendLineColor sit apart from ChartTrendLine. Each is
        /// implemented separately.
        /// </summary>
        StiPropertyObject TrendLineColor();
        StiPropertyObject LegendBorderColor();
        StiPropertyObject LegendLabelsColor();
        StiPropertyObject LegendTitleColor();
        StiPropertyObject LegendBrush();
        StiPropertyObject AxisLabelsColor();
        StiPropertyObject AxisLineColor();
        StiPropertyObject AxisTitleColor();
        StiPropertyObject InterlacingHorBrush();
        StiPropertyObject InterlacingVertBrush();
        StiPropertyObject GridLinesHorColor();
        /// <summary>
        /// The Legend, Axis, Interlacing and GridLines color members are distinct from Legend,
        /// XAxis, Interlacing and GridLines declared under StiChart.
        /// </summary>
        StiPropertyObject GridLinesVertColor();

        // Map
        StiPropertyObject MapColorDataColumn();
        StiPropertyObject MapGroupDataColumn();
        StiPropertyObject MapKeyDataColumn();
        StiPropertyObject MapGssDataColumn();
        StiPropertyObject MapNameDataColumn();
        /// <summary>
        /// The six Map data-column members each name one column role. None of them share an
        /// implementation through the interface.
        /// </summary>
        StiPropertyObject MapValueDataColumn();

        // StiLaTexElement
        StiPropertyObject AvailableinTheViewer();
        /// <summary>
        /// AvailableinTheViewer keeps its capitalisation as declared, and callers must match it
        /// exactly.
        /// </summary>
        StiPropertyObject LaTexExpression();

        // StiQRCodeLogo
        StiPropertyObject BodyBrush();
        StiPropertyObject BodyShape();
        StiPropertyObject EyeBallBrush();
        StiPropertyObject EyeBallShape();
        StiPropertyObject EyeFrameBrush();
        StiPropertyObject EyeFrameShape();
        StiPropertyObject LabelForeground();
        /// <summary>
        /// Body, EyeBall and EyeFrame each have a Brush and a Shape member. LabelForeground and
        /// LabelShadowForeground complete this group.
        /// </summary>
        StiPropertyObject LabelShadowForeground();

        // Export settings
        StiPropertyObject CommonExportSettings();
        StiPropertyObject ImagesExportSettings();
        StiPropertyObject SecurityExportSettings();
        StiPropertyObject DigitalSignatureExportSettings();
        /// <summary>
        /// The export-settings members return one StiPropertyObject per settings area.
        /// ExportSettings under StiReport is a separate member again.
        /// </summary>
        StiPropertyObject ComplianceModeExportSettings();
    }
}
