/*
 * Builds the descriptor objects a property grid asks for, through the IStiPropertiesHelper
 * interface this class implements. Each public method is a small factory that picks a
 * StiPropertyObject subclass by value kind (bool, string, enum, expression, data column, color,
 * float, nullable, brush, char, int, double, image, text, date, decimal, cap, guid, style, long,
 * min/max size, time, point, or a class devoted to one property). It passes that class a
 * StiPropertyObjectId and, for some properties, a name string and a run of boolean flags. There
 * are no fields, so calls share no state and need no order, and each call returns a newly
 * constructed object.
 */
namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    /// <summary>
    /// Declares no constructor and no fields, so every instance behaves the same and any one can
    /// serve all callers. Each method is independent, and the order of methods in the class has no
    /// effect on what they return.
    /// </summary>
    public class StiPropertiesHelper : Stimulsoft.Report.SL.PropertyGrid.IStiPropertiesHelper
    {

        /// <summary>
        /// Oracle connection flags use the not-localizable bool class and pass a name that is the
        /// id name with its leading Oracle prefix removed. OracleEnlist gives "Enlist". None of the
        /// six Oracle bool factories passes flag arguments, unlike several StiBoolPropertyObject
        /// factories below.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject OracleEnlist()
        {
            return new StiNotLocalizableBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.OracleEnlist, "Enlist");
        }
        /// <summary>
        /// Same shape as OracleEnlist. The id OracleIntegratedSecurity maps to the name
        /// "IntegratedSecurity" by dropping the prefix. The literal is written out by hand, so
        /// renaming the id leaves this string unchanged.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject OracleIntegratedSecurity()
        {
            return new StiNotLocalizableBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.OracleIntegratedSecurity, "IntegratedSecurity");
        }
        /// <summary>
        /// Only the leading prefix is dropped. The id OracleOmitOracleConnectionName gives
        /// "OmitOracleConnectionName", which keeps the inner Oracle. The name is not the id with
        /// every occurrence of Oracle removed.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject OracleOmitOracleConnectionName()
        {
            return new StiNotLocalizableBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.OracleOmitOracleConnectionName, "OmitOracleConnectionName");
        }
        /// <summary>
        /// The id OraclePersistSecurityInfo gives the name "PersistSecurityInfo" by the same prefix
        /// rule, with no flags after the name.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject OraclePersistSecurityInfo()
        {
            return new StiNotLocalizableBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.OraclePersistSecurityInfo, "PersistSecurityInfo");
        }
        /// <summary>
        /// The id OraclePooling gives the name "Pooling". Pooling sizes are built as
        /// not-localizable ints further down, in OracleMaxPoolSize and OracleMinPoolSize.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject OraclePooling()
        {
            return new StiNotLocalizableBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.OraclePooling, "Pooling");
        }
        /// <summary>
        /// Last of the six Oracle bool factories: the id OracleUnicode gives the name "Unicode",
        /// built the same way as the other five.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject OracleUnicode()
        {
            return new StiNotLocalizableBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.OracleUnicode, "Unicode");
        }

        /// <summary>
        /// The plain StiBoolPropertyObject factories start here. Most pass only the id, so any name
        /// or flags are left to the single-argument constructor of that class. The few that pass
        /// more are noted where they appear.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject AllowApplyBorderColor()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.AllowApplyBorderColor);
        }
        /// <summary>
        /// Id-only bool, like AllowApplyBorderColor and AllowApplyStyle. AllowApplyBrushNegative,
        /// near the end of the bool group, is built the same way.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject AllowApplyBrush()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.AllowApplyBrush);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject AllowApplyStyle()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.AllowApplyStyle);
        }
        /// <summary>
        /// One of thirteen bool factories that pass the four flags false, true, false, false after
        /// the id. The others are AspectRatio, AutoScale, BottomSide, LeftSide, Linked, Locked,
        /// LogarithmicScale, RightSide, ShowLabelText, Stretch, TopSide and WordWrap. Compare
        /// against all of them before changing this run.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject AllowHtmlTags()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.AllowHtmlTags, false, true, false,
    false);
        }
        /// <summary>
        /// The AllowUse... factories that follow all pass only their id. They differ from each
        /// other by id alone, so the constructor treats them the same way.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject AllowUseBackColor()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.AllowUseBackColor);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject AllowUseBorderFormatting()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.AllowUseBorderFormatting);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject AllowUseBorderSides()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.AllowUseBorderSides);
        }
        /// <summary>
        /// The AllowUse... family continues id-only here. BorderSidesFromLocation is a separate id
        /// from AllowUseBorderSides, though the two calls have the same shape.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject AllowUseBorderSidesFromLocation()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.AllowUseBorderSidesFromLocation);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject AllowUseBrush()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.AllowUseBrush);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject AllowUseFont()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.AllowUseFont);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject AllowUseForeColor()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.AllowUseForeColor);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject AllowUseHorAlignment()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.AllowUseHorAlignment);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject AllowUseImage()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.AllowUseImage);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject AllowUseTextBrush()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.AllowUseTextBrush);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject AllowUseTextOptions()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.AllowUseTextOptions);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject AllowUseVertAlignment()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.AllowUseVertAlignment);
        }
        /// <summary>
        /// Uses the false, true, false, false run shared with AllowHtmlTags, so it goes through the
        /// five-argument constructor, not the single-argument one.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject AspectRatio()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.AspectRatio, false, true, false,
    false);
        }
        /// <summary>
        /// Id-only bool. It has no name string, unlike the Oracle flags, which name themselves.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject AutoLocalizeReportOnRun()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.AutoLocalizeReportOnRun);
        }
        /// <summary>
        /// Same false, true, false, false run as AspectRatio. The flags go on a continuation line,
        /// but the call has the same five arguments.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject AutoScale()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.AutoScale, false, true, false, 
					false);
        }
        /// <summary>
        /// Id-only bool. TableAutoWidth further down is an enum with the name "AutoWidth", and
        /// AutoWidthType is an enum built from its id alone, so three descriptors carry AutoWidth
        /// in their names.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject AutoWidth()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.AutoWidth);
        }
        /// <summary>
        /// The only bool factory with a name argument. It passes "Key" and the run false, false,
        /// false, true. The string, char, double, date, decimal, guid, long and time key factories
        /// also pass "Key", so several descriptors with different ids and classes carry the same
        /// name.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject BoolDialogInfoKey()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.BoolDialogInfoKey, "Key", 
					false, false, false, true);
        }
        /// <summary>
        /// BottomSide, LeftSide, RightSide and TopSide all pass false, true, false, false. The four
        /// side toggles are built identically except for their id.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject BottomSide()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.BottomSide, false, true, false, 
					false);
        }
        /// <summary>
        /// Id-only bool, one of the long run of single-argument factories from here to the Keep...
        /// group.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject CacheAllData()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.CacheAllData);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject CalcInvisible()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.CalcInvisible);
        }
        /// <summary>
        /// CanBreak, CanGrow and CanShrink are id-only. The Footer... and Header... variants below
        /// repeat the three with their own ids.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject CanBreak()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.CanBreak);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject CanGrow()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.CanGrow);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject CanShrink()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.CanShrink);
        }
        /// <summary>
        /// Id-only bool. ContinuousText and ConvertNulls differ only by the id passed.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ContinuousText()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.ContinuousText);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ConvertNulls()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.ConvertNulls);
        }
        /// <summary>
        /// Id-only bool. Nothing here links it to the docking enum returned by CellDockStyle or the
        /// class returned by DockStyle.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject DockableTable()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.DockableTable);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Editable()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.Editable);
        }
        /// <summary>
        /// Id-only bool, built the same way as Editable above and ExportAsImage below.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Enabled()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.Enabled);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ExportAsImage()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.ExportAsImage);
        }
        /// <summary>
        /// Id-only bool. The filter list itself comes from Filters, and chart filters from
        /// ChartFilters, both of which are parameterless classes.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject FilterOn()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.FilterOn);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject FixedWidth()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.FixedWidth);
        }
        /// <summary>
        /// The six Footer... bool factories mirror the six Header... factories further down:
        /// CanBreak, CanGrow, CanShrink, PrintAtBottom, PrintIfEmpty and PrintOnAllPages. All
        /// twelve pass only their id.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject FooterCanBreak()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.FooterCanBreak);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject FooterCanGrow()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.FooterCanGrow);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject FooterCanShrink()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.FooterCanShrink);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject FooterPrintAtBottom()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.FooterPrintAtBottom);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject FooterPrintIfEmpty()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.FooterPrintIfEmpty);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject FooterPrintOnAllPages()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.FooterPrintOnAllPages);
        }
        /// <summary>
        /// Id-only bool between the footer and header groups. It has no paired header or footer
        /// variant.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject GrowToHeight()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.GrowToHeight);
        }
        /// <summary>
        /// Header counterparts of the Footer... factories above, each passing only its own id.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject HeaderCanBreak()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.HeaderCanBreak);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject HeaderCanGrow()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.HeaderCanGrow);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject HeaderCanShrink()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.HeaderCanShrink);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject HeaderPrintAtBottom()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.HeaderPrintAtBottom);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject HeaderPrintIfEmpty()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.HeaderPrintIfEmpty);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject HeaderPrintOnAllPages()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.HeaderPrintOnAllPages);
        }
        /// <summary>
        /// Id-only bool. ShowZeros further down is a separate id built the same way.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject HideZeros()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.HideZeros);
        }
        /// <summary>
        /// Ten Keep...Together bool factories are id-only: the nine from here to
        /// KeepSubReportTogether, plus KeepCrossTabTogether placed after Antialiasing.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject KeepChildTogether()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.KeepChildTogether);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject KeepDetailsTogether()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.KeepDetailsTogether);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject KeepFooterTogether()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.KeepFooterTogether);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject KeepGroupFooterTogether()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.KeepGroupFooterTogether);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject KeepGroupHeaderTogether()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.KeepGroupHeaderTogether);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject KeepGroupTogether()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.KeepGroupTogether);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject KeepHeaderTogether()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.KeepHeaderTogether);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject KeepReportSummaryTogether()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.KeepReportSummaryTogether);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject KeepSubReportTogether()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.KeepSubReportTogether);
        }
        /// <summary>
        /// Differs from every other five-argument bool factory. Its run is true, false, false,
        /// false, while the others pass false, true, false, false. LargeHeightFactor, the int
        /// factory below, also sets the first of its three flags.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject LargeHeight()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.LargeHeight, true, false, false, 
					false);
        }
        /// <summary>
        /// Side toggle with the false, true, false, false run, the same as BottomSide, RightSide
        /// and TopSide.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject LeftSide()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.LeftSide, false, true, false, 
					false);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Lighting()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.Lighting);
        }
        /// <summary>
        /// Linked and Locked both pass false, true, false, false, so the designer gets both through
        /// the same five-argument constructor.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Linked()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.Linked, false, true, false, 
					false);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Locked()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.Locked, false, true, false, 
					false);
        }
        /// <summary>
        /// Uses the same flag set as Locked.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject LogarithmicScale()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.LogarithmicScale, false, true, false, 
					false);
        }
        /// <summary>
        /// Antialiasing and KeepCrossTabTogether sit outside the alphabetical run but are ordinary
        /// id-only bool factories. Moving them would change nothing, since each method stands
        /// alone.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Antialiasing()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.Antialiasing);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject KeepCrossTabTogether()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.KeepCrossTabTogether);
        }
        /// <summary>
        /// Id-only bool, as are NewColumnAfter, NewColumnBefore, NewPageAfter and NewPageBefore,
        /// which follow it.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject MergeHeaders()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.MergeHeaders);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject NewColumnAfter()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.NewColumnAfter);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject NewColumnBefore()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.NewColumnBefore);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject NewPageAfter()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.NewPageAfter);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject NewPageBefore()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.NewPageBefore); 
        }
        /// <summary>
        /// Id-only bool. OnlyText and PointAtCenter are built the same way.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject OnlyText()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.OnlyText);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject PointAtCenter()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.PointAtCenter);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Printable()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.Printable);
        }
        /// <summary>
        /// The Print... bool factories from here to PrintTitleOnAllPages pass only their id.
        /// PrintOn and PrintOnEvenOddPages further down are enums, not bools.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject PrintAtBottom()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.PrintAtBottom);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject PrintHeadersFootersFromPreviousPage()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.PrintHeadersFootersFromPreviousPage);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject PrintIfDetailEmpty()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.PrintIfDetailEmpty);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject PrintIfEmpty()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.PrintIfEmpty);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject PrintOnAllPages()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.PrintOnAllPages);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject PrintOnPreviousPage()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.PrintOnPreviousPage);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject PrintTitleOnAllPages()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.PrintTitleOnAllPages);
        }
        /// <summary>
        /// Id-only bool. Ratio and ResetPageNumber below are built the same way, so the three
        /// differ by id alone.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ProcessAtEnd()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.ProcessAtEnd);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Ratio()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.Ratio);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ResetPageNumber()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.ResetPageNumber);
        }
        /// <summary>
        /// Side toggle using the false, true, false, false run, the same as LeftSide.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject RightSide()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.RightSide, false, true, false, 
					false);
        }
        /// <summary>
        /// Id-only bool. The Show... factories that follow are also id-only, except ShowLabelText.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject RightToLeft()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.RightToLeft);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ShowBehind()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.ShowBehind);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ShowInLegend()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.ShowInLegend);
        }
        /// <summary>
        /// The only Show... bool with flags. It passes false, true, false, false, while ShowBehind,
        /// ShowInLegend, ShowNulls, ShowPercents, ShowQuietZones, ShowShadow, ShowTotal, ShowZeros
        /// and ShowValue pass only the id.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ShowLabelText()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.ShowLabelText, false, true, false, 
					false);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ShowNulls()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.ShowNulls);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ShowPercents()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.ShowPercents);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ShowQuietZones()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.ShowQuietZones);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ShowShadow()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.ShowShadow);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ShowTotal()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.ShowTotal);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ShowZeros()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.ShowZeros);
        }
        /// <summary>
        /// Id-only bool. The minimum font size it pairs with is the float
        /// ShrinkFontToFitMinimumSize, which is also id-only.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ShrinkFontToFit()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.ShrinkFontToFit);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject SkipFirst()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.SkipFirst);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject StoreImagesInResources()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.StoreImagesInResources);
        }
        /// <summary>
        /// Stretch passes the false, true, false, false run, while UnlimitedBreakable and
        /// UnlimitedHeight below pass only the id.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Stretch()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.Stretch, false, true, false, 
					false);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject TitleBeforeHeader()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.TitleBeforeHeader);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject TitleVisible()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.TitleVisible);
        }
        /// <summary>
        /// Last of the four side toggles, all with the same false, true, false, false run.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject TopSide()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.TopSide, false, true, false, 
					false);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject UnlimitedBreakable()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.UnlimitedBreakable);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject UnlimitedHeight()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.UnlimitedHeight);
        }
        /// <summary>
        /// Id-only bool. UseParentStyles and the two UseStyleOfSummary... factories are built the
        /// same way.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject UseExternalReport()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.UseExternalReport);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject UseParentStyles()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.UseParentStyles);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject UseStyleOfSummaryInColumnTotal()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.UseStyleOfSummaryInColumnTotal);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject UseStyleOfSummaryInRowTotal()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.UseStyleOfSummaryInRowTotal);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Visible()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.Visible);
        }
        /// <summary>
        /// WordWrap passes false, true, false, false, but Wrap on the next method passes only its
        /// id. The two have similar names but are built differently.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject WordWrap()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.WordWrap, false, true, false, 
					false);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Wrap()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.Wrap);
        }
        /// <summary>
        /// Id-only bool, placed after the alphabetical run together with the Negative, IsReversed,
        /// SkipMajorValues and range factories that follow.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject RequestParameters()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.RequestParameters);
        }
        /// <summary>
        /// AllowApplyBrushNegative and AllowApplyColorNegative are id-only. The brush and color
        /// values they relate to by name are built separately, in BrushNegative and
        /// LineColorNegative.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject AllowApplyBrushNegative()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.AllowApplyBrushNegative);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject AllowApplyColorNegative()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.AllowApplyColorNegative);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject IsReversed()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.IsReversed);
        }
        /// <summary>
        /// Id-only bool. SkipIndices and SkipValues further down are expression descriptors, not
        /// bools.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject SkipMajorValues()
        {
            return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.SkipMajorValues);
        }
        /// <summary>
        /// The last five bool factories here (UseValuesFromTheSpecifiedRange, UseRangeColor,
        /// ShowValue, AutoCalculateCenterPoint, TopmostLine) each pass only their id.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject UseValuesFromTheSpecifiedRange()
        {
			return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.UseValuesFromTheSpecifiedRange);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject UseRangeColor()
        {
			return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.UseRangeColor);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ShowValue()
        {
			return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.ShowValue);
        }
        /// <summary>
        /// Id-only bool. The point it relates to by name is CenterPoint, built at the end of the
        /// class as a point descriptor.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject AutoCalculateCenterPoint()
        {
			return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.AutoCalculateCenterPoint);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject TopmostLine()
        {
			return new StiBoolPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.TopmostLine);
        }


        /// <summary>
        /// String descriptors start here. Alias passes seven booleans: false, false, false, true,
        /// true, false, false. ReportAlias, ReportAuthor, ReportDescription and ReportName pass
        /// exactly this run, while Name differs in the fifth and sixth positions.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Alias()
        {
            return new StiStringPropertyObject(
                Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.Alias, 
                false, false, false, true, true, false, false);
        }
        /// <summary>
        /// Id-only string. Format, MaxValue and MinValue below are also built from the id alone.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject AxisValue()
        {
            return new StiStringPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.AxisValue);
        }
        /// <summary>
        /// Description, EnumeratorSeparator, Expression, Footers, GlobalizedName, Headers,
        /// NameInSource and ParentValue all pass the three flags true, false, false and no name.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Description()
        {
            return new StiStringPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.Description, 
					true, false, false);
        }
        /// <summary>
        /// Passes the name "Value" with true, true, false. EmptyValue, OracleDataSource,
        /// OraclePassword, OracleUserID, the four Range...DialogInfo string factories and
        /// StringDialogInfoKey use the same flags. The expression Value and the float ValueF also
        /// present the name Value through other classes.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject DialogInfoValue()
        {
            return new StiStringPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.DialogInfoValue, "Value", 
					true, true, false);
        }
        /// <summary>
        /// Same true, true, false flags as DialogInfoValue but with no name argument. Because the
        /// second argument is a bool rather than a string, this call reaches a different
        /// StiStringPropertyObject constructor.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject EmptyValue()
        {
            return new StiStringPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.EmptyValue,
					true, true, false);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject EnumeratorSeparator()
        {
            return new StiStringPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.EnumeratorSeparator, 
					true, false, false);
        }
        /// <summary>
        /// Expression here is a string descriptor with true, false, false. The
        /// StiExpressionPropertyObject factories further down use other ids, so this one is not
        /// among them.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Expression()
        {
            return new StiStringPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.Expression, 
					true, false, false);
        }
        /// <summary>
        /// Footers and Headers, a few methods apart, have the same true, false, false shape and
        /// differ only in id.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Footers()
        {
            return new StiStringPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.Footers, 
					true, false, false);
        }
        /// <summary>
        /// Id-only string. Nothing here links it to TextFormat, which builds its own class, or to
        /// TextFormatStr.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Format()
        {
            return new StiStringPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.Format);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject GlobalizedName()
        {
            return new StiStringPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.GlobalizedName, 
					true, false, false);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Headers()
        {
            return new StiStringPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.Headers, 
					true, false, false);
        }
        /// <summary>
        /// MaxValue and MinValue are id-only strings. The float Maximum/Minimum and the nullable
        /// MaximumValue/MinimumValue descriptors are built by other factories.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject MaxValue()
        {
            return new StiStringPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.MaxValue);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject MinValue()
        {
            return new StiStringPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.MinValue);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject NameInSource()
        {
            return new StiStringPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.NameInSource, 
					true, false, false);
        }
        /// <summary>
        /// Shares the leading false, false, false, true with Alias and the report metadata strings,
        /// but sets the sixth flag instead of the fifth. What each position means is set by the
        /// StiStringPropertyObject constructor, so check there before copying this run.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Name()
        {
            return new StiStringPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.Name, false, 
					false, false, true, false, true, false);
        }
        /// <summary>
        /// Unlike the other three Oracle string factories, which pass true, true, false, this one
        /// passes true, false, true. Its name "ConnectionString" drops the Oracle prefix, as the
        /// Oracle bool and int names do.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject OracleConnectionString()
        {
            return new StiStringPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.OracleConnectionString,
					"ConnectionString", true, false, true);
        }
        /// <summary>
        /// Its name is "DataSource". DataSource() near the end returns a separate
        /// StiDataSourcePropertyObject, so the two share a word but not a class or an id.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject OracleDataSource()
        {
            return new StiStringPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.OracleDataSource, 
					"DataSource", true, true, false);
        }
        /// <summary>
        /// String descriptor with the name "Password" and the true, true, false flags shared with
        /// OracleDataSource and OracleUserID.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject OraclePassword()
        {
            return new StiStringPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.OraclePassword, 
					"Password", true, true, false);
        }
        /// <summary>
        /// The id OracleUserID gives the name "UserID", following the same prefix-dropping rule and
        /// the true, true, false flags.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject OracleUserID()
        {
            return new StiStringPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.OracleUserID, "UserID", 
					true, true, false);
        }
        /// <summary>
        /// Last of the true, false, false strings that take no name, the same shape as Description.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ParentValue()
        {
            return new StiStringPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.ParentValue, true, 
					false, false);
        }
        /// <summary>
        /// The range factories come in From/To pairs that differ only in id and in the names "From"
        /// and "To". The expression pair and the string pair here are both string descriptors with
        /// true, true, false.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject RangeExpressionFromDialogInfo()
        {
            return new StiStringPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.RangeExpressionFromDialogInfo,
					"From", true, true, false);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject RangeExpressionToDialogInfo()
        {
            return new StiStringPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.RangeExpressionToDialogInfo,
					"To", true, true, false);
        }
        /// <summary>
        /// The string range pair repeats the expression pair's shape exactly, with the ids
        /// RangeStringFromDialogInfo and RangeStringToDialogInfo.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject RangeStringFromDialogInfo()
        {
            return new StiStringPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.RangeStringFromDialogInfo,
					"From", true, true, false);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject RangeStringToDialogInfo()
        {
            return new StiStringPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.RangeStringToDialogInfo,
					"To", true, true, false);
        }
        /// <summary>
        /// The four report metadata strings (ReportAlias, ReportAuthor, ReportDescription,
        /// ReportName) pass the same seven-flag run as Alias, so changing that run for one means
        /// deciding whether it holds for all five.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ReportAlias()
        {
            return new StiStringPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.ReportAlias, false,
					false, false, true, true, false, false);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ReportAuthor()
        {
            return new StiStringPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.ReportAuthor, false,
					false, false, true, true, false, false);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ReportDescription()
        {
            return new StiStringPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.ReportDescription, false,
					false, false, true, true, false, false);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ReportName()
        {
            return new StiStringPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.ReportName, false,
					false, false, true, true, false, false);
        }
        /// <summary>
        /// String key named "Key" with true, true, false, while BoolDialogInfoKey passes "Key" with
        /// four flags of its own.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject StringDialogInfoKey()
        {
            return new StiStringPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.StringDialogInfoKey, "Key", 
					true, true, false);
        }
        /// <summary>
        /// Passes the name "Name" with false, true, false. Name() itself passes no name string and
        /// uses seven flags, so the two ids reach different constructors.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject StyleName()
        {
            return new StiStringPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.StyleName, "Name", 
					false, true, false);
        }
        /// <summary>
        /// StyleCollectionName and StylesCollectionName both pass the name "CollectionName", but
        /// this one uses true, false, false while StylesCollectionName uses false, true, false.
        /// Beyond that the id is the only difference, so take care not to swap the two.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject StyleCollectionName()
        {
            return new StiStringPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.StyleCollectionName,
					"CollectionName", true, false, false);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject StylesCollectionName()
        {
            return new StiStringPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.StylesCollectionName,
					"CollectionName", false, true, false);
        }
        /// <summary>
        /// The Str suffix is not part of the name. TextFormatStr passes "TextFormat" and TextStr
        /// passes "Text", giving string descriptors whose names match those used by TextFormat()
        /// and Text(), which build other classes.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject TextFormatStr()
        {
			return new StiStringPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.TextFormatStr, "TextFormat");
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject TextStr()
        {
			return new StiStringPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.TextStr, "Text");
        }

        
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject CellType()
        {
		    return new StiNotLocalizableEnumPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.CellType, false, 
					true, false);
        }        
        /// <summary>
        /// Enum Angle. fAngle and TextAngle further down are float descriptors that pass the name
        /// "Angle", so three different descriptors can present that name.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Angle()
        {
            return new StiEnumPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.Angle, false, true, false);
        }
        /// <summary>
        /// Id-only enum. AutoWidthType, BrushType, CalculationMode and CellDockStyle are built
        /// identically apart from the id.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject AutoWidthType()
        {
            return new StiEnumPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.AutoWidthType);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject BrushType()
        {
            return new StiEnumPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.BrushType);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject CalculationMode()
        {
            return new StiEnumPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.CalculationMode);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject CellDockStyle()
        {
            return new StiEnumPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.CellDockStyle);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject CheckStyleForFalse()
        {
            return new StiEnumPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.CheckStyleForFalse, false, 
					true, false);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject CheckStyleForTrue()
        {
            return new StiEnumPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.CheckStyleForTrue, false, 
					true, false);
        }
        /// <summary>
        /// Enum with false, true, false. EnumeratorType and FilterEngine below pass only their id.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ColumnDirection()
        {
            return new StiEnumPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.ColumnDirection, false, 
					true, false);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject EnumeratorType()
        {
            return new StiEnumPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.EnumeratorType);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject FilterEngine()
        {
            return new StiEnumPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.FilterEngine);
        }
        /// <summary>
        /// FooterPrintOnEvenOddPages, FooterPrintOn and their Header... and plain PrintOn...
        /// counterparts are all id-only enums, matching the header/footer bool groups above.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject FooterPrintOnEvenOddPages()
        {
            return new StiEnumPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.FooterPrintOnEvenOddPages);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject FooterPrintOn()
        {
            return new StiEnumPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.FooterPrintOn);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject HeaderPrintOnEvenOddPages()
        {
            return new StiEnumPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.HeaderPrintOnEvenOddPages);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject HeaderPrintOn()
        {
            return new StiEnumPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.HeaderPrintOn);
        }
        /// <summary>
        /// ImageHorAlignment and ImageVertAlignment are id-only, while ImageRotation between them
        /// passes false, true, false.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ImageHorAlignment()
        {
            return new StiEnumPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.ImageHorAlignment);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ImageRotation()
        {
            return new StiEnumPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.ImageRotation, false, 
					true, false);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ImageVertAlignment()
        {
            return new StiEnumPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.ImageVertAlignment);
        }
        /// <summary>
        /// Id-only enum. NumberOfPass and Orientation are both built from the id alone.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject NumberOfPass()
        {
            return new StiEnumPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.NumberOfPass);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Orientation()
        {
            return new StiEnumPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.Orientation);
        }
        /// <summary>
        /// Passes the name "Orientation" with true, false, true, while Orientation() passes only
        /// its id. Both build StiEnumPropertyObject, so they share a class and a name but differ in
        /// id and flags.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject PageOrientation()
        {
            return new StiEnumPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.PageOrientation, "Orientation", 
					true, false, true);
        }
        /// <summary>
        /// Id-only enum. ParametersOrientation is a separate id from Orientation and
        /// PageOrientation.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ParametersOrientation()
        {
            return new StiEnumPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.ParametersOrientation);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Position()
        {
            return new StiEnumPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.Position);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject PreviewMode()
        {
            return new StiEnumPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.PreviewMode);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject PrintOnEvenOddPages()
        {
            return new StiEnumPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.PrintOnEvenOddPages);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject PrintOn()
        {
            return new StiEnumPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.PrintOn);
        }
        /// <summary>
        /// Id-only enums. ProcessingDuplicates, ReportCacheMode, ReportUnit, Rotation and
        /// ScriptLanguage share the single-argument shape.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ProcessingDuplicates()
        {
            return new StiEnumPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.ProcessingDuplicates);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ReportCacheMode()
        {
            return new StiEnumPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.ReportCacheMode);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ReportUnit()
        {
            return new StiEnumPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.ReportUnit);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Rotation()
        {
            return new StiEnumPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.Rotation);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ScriptLanguage()
        {
            return new StiEnumPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.ScriptLanguage);
        }
        /// <summary>
        /// Enum-typed ShowSeriesLabels. SeriesLabels() further down builds its own parameterless
        /// class for a related id.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ShowSeriesLabels()
        {
            return new StiEnumPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.ShowSeriesLabels);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject SizeMode()
        {
            return new StiEnumPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.SizeMode);
        }
        /// <summary>
        /// SortBy, SortDirection and SortType are id-only enums. The sort list itself comes from
        /// the parameterless Sort().
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject SortBy()
        {
            return new StiEnumPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.SortBy);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject SortDirection()
        {
            return new StiEnumPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.SortDirection);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject SortType()
        {
            return new StiEnumPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.SortType);
        }
        /// <summary>
        /// Summary and SummaryValues are id-only enums.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Summary()
        {
            return new StiEnumPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.Summary);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject SummaryValues()
        {
            return new StiEnumPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.SummaryValues);
        }
        /// <summary>
        /// Enum with the name "AutoWidth". AutoWidth() above is a bool with no name, so the same
        /// name can come from two classes.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject TableAutoWidth()
        {
            return new StiEnumPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.TableAutoWidth, "AutoWidth");
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject YAxis()
        {
            return new StiEnumPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.YAxis);
        }
        /// <summary>
        /// HorAlignment and VertAlignment pass false, true, false, the same as CellType, while
        /// ImageHorAlignment and ImageVertAlignment pass only the id.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject HorAlignment()
        {
            return new StiEnumPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.HorAlignment, false, true, false);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject VertAlignment()
        {
            return new StiEnumPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.VertAlignment, false, true, false);
        }
        /// <summary>
        /// RadiusMode, Skin, LabelRotationMode, Placement and RangeColorMode are id-only enums
        /// placed after the alphabetical run.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject RadiusMode()
        {
			return new StiEnumPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.RadiusMode);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Skin()
        {
			return new StiEnumPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.Skin);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject LabelRotationMode()
        {
			return new StiEnumPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.LabelRotationMode);
        }
        /// <summary>
        /// Plain enum Placement. NullablePlacement further down builds the nullable enum class and
        /// passes the name "Placement" itself.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Placement()
        {
			return new StiEnumPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.Placement);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject RangeColorMode()
        {
			return new StiEnumPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.RangeColorMode);
        }
        

        /// <summary>
        /// Expression descriptors start here. Most pass only the id, so any name or flags come from
        /// the single-argument StiExpressionPropertyObject constructor.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ExcelValue()
        {
            return new StiExpressionPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.ExcelValue);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ExcelSheet()
        {
            return new StiExpressionPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.ExcelSheet);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Checked()
        {
            return new StiExpressionPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.Checked);
        }
        /// <summary>
        /// The only not-localizable expression descriptor, built from its own class with just the
        /// id.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject CutPieList()
        {
            return new StiNotLocalizableExpressionPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.CutPieList);
        }
        /// <summary>
        /// Id-only expression. ArgumentDataColumn further down builds the data-column class for a
        /// related id.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Argument()
        {
            return new StiExpressionPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.Argument);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject DisplayValue()
        {
            return new StiExpressionPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.DisplayValue);
        }
        /// <summary>
        /// The List... factories pair with the single-value factories below: ListOfArguments with
        /// Argument, ListOfValues with Value, ListOfValuesOpen with ValueOpen, and so on through
        /// Close, High, Low and End, plus ListOfWeights with Weight. Each passes only its own id.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ListOfArguments()
        {
            return new StiExpressionPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.ListOfArguments);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ListOfValues()
        {
            return new StiExpressionPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.ListOfValues);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ListOfValuesOpen()
        {
            return new StiExpressionPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.ListOfValuesOpen);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ListOfValuesClose()
        {
            return new StiExpressionPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.ListOfValuesClose);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ListOfValuesHigh()
        {
            return new StiExpressionPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.ListOfValuesHigh);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ListOfValuesLow()
        {
            return new StiExpressionPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.ListOfValuesLow);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ListOfValuesEnd()
        {
            return new StiExpressionPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.ListOfValuesEnd);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ListOfWeights()
        {
            return new StiExpressionPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.ListOfWeights);
        }
        /// <summary>
        /// Id-only expression. ChartTitle() near the end builds a separate parameterless class.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Title()
        {
            return new StiExpressionPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.Title);
        }
        /// <summary>
        /// Value (expression, id Value), ValueExpr (expression, id ValueExpr, name "Value") and
        /// ValueF (float, id ValueF, name "Value") are three separate descriptors that can present
        /// the same name.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Value()
        {
            return new StiExpressionPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.Value);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ValueOpen()
        {
            return new StiExpressionPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.ValueOpen);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ValueClose()
        {
            return new StiExpressionPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.ValueClose);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ValueHigh()
        {
            return new StiExpressionPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.ValueHigh);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ValueLow()
        {
            return new StiExpressionPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.ValueLow);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ValueEnd()
        {
            return new StiExpressionPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.ValueEnd);
        }
        /// <summary>
        /// Single-value counterpart of ListOfWeights. WeightDataColumn further down is the
        /// data-column variant.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Weight()
        {
            return new StiExpressionPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.Weight);
        }
        /// <summary>
        /// SkipIndices and SkipValues are id-only expressions. SkipMajorValues above is a bool.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject SkipIndices()
        {
            return new StiExpressionPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.SkipIndices);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject SkipValues()
        {
            return new StiExpressionPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.SkipValues);
        }
        /// <summary>
        /// Passes the name "Value" through the two-argument expression constructor. It is the only
        /// named expression factory.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ValueExpr()
        {
			return new StiExpressionPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.ValueExpr, "Value");
        }

        
        /// <summary>
        /// Expression with the flags false, true, false. It is the only expression factory here
        /// that passes flags.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Code()
        {
            return new StiExpressionPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.Code, false, true, false);
        }

        
        /// <summary>
        /// Data-column descriptors take one boolean after the id. It is true for the argument,
        /// value, weight and auto-series columns and false only for KeyDataColumn and
        /// MasterKeyDataColumn.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ArgumentDataColumn()
        {
            return new StiDataColumnPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.ArgumentDataColumn, true);
        }
        /// <summary>
        /// Passes false, as MasterKeyDataColumn does. These two key columns are the only
        /// data-column factories with that value.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject KeyDataColumn()
        {
            return new StiDataColumnPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.KeyDataColumn, false);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject MasterKeyDataColumn()
        {
            return new StiDataColumnPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.MasterKeyDataColumn, false);
        }
        /// <summary>
        /// The Value... data-column factories cover the same Open, Close, High, Low and End set as
        /// the Value... and ListOfValues... expressions, each passing true.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ValueDataColumn()
        {
            return new StiDataColumnPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.ValueDataColumn, true);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ValueDataColumnOpen()
        {
            return new StiDataColumnPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.ValueDataColumnOpen, true);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ValueDataColumnClose()
        {
            return new StiDataColumnPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.ValueDataColumnClose, true);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ValueDataColumnHigh()
        {
            return new StiDataColumnPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.ValueDataColumnHigh, true);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ValueDataColumnLow()
        {
            return new StiDataColumnPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.ValueDataColumnLow, true);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ValueDataColumnEnd()
        {
            return new StiDataColumnPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.ValueDataColumnEnd, true);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject WeightDataColumn()
        {
            return new StiDataColumnPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.WeightDataColumn, true);
        }
        /// <summary>
        /// The three AutoSeries... data-column factories (Color, Key, Title) pass true like the
        /// value columns.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject AutoSeriesColorDataColumn()
        {
            return new StiDataColumnPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.AutoSeriesColorDataColumn, true);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject AutoSeriesKeyDataColumn()
        {
            return new StiDataColumnPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.AutoSeriesKeyDataColumn, true);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject AutoSeriesTitleDataColumn()
        {
            return new StiDataColumnPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.AutoSeriesTitleDataColumn, true);
        }

        
        /// <summary>
        /// Color descriptors. BackColor, BorderColor, Color, ContourColor, ForeColor and LineColor
        /// pass false, true, false, while BasicStyleColor, TitleColor and LineColorNegative pass
        /// only the id.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject BackColor()
        {
            return new StiColorPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.BackColor, false, true, false);
        }
        /// <summary>
        /// Id-only color, unlike the flag-passing BackColor above it.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject BasicStyleColor()
        {
            return new StiColorPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.BasicStyleColor);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject BorderColor()
        {
            return new StiColorPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.BorderColor, false, true, 
					false);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Color()
        {
            return new StiColorPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.Color, false, true, false);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ContourColor()
        {
            return new StiColorPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.ContourColor, false, true, 
					false);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ForeColor()
        {
            return new StiColorPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.ForeColor, false, true, false);
        }
        /// <summary>
        /// Passes false, true, false. LineColorNegative below is built from its id alone, so the
        /// two line colors reach different constructors.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject LineColor()
        {
            return new StiColorPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.LineColor, false, true, 
					false);
        }
        /// <summary>
        /// Id-only color. TitleColor and BasicStyleColor share this shape.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject TitleColor()
        {
            return new StiColorPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.TitleColor);
        }
        /// <summary>
        /// Id-only color, built like BasicStyleColor and TitleColor rather than with the flags
        /// LineColor uses.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject LineColorNegative()
        {
            return new StiColorPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.LineColorNegative);
        }
        
        
        /// <summary>
        /// Float descriptors start here. fAngle, fWidth, SizeFloat, TextAngle and ValueF pass names
        /// ("Angle", "Width", "Size", "Angle", "Value"). The other float factories pass the id
        /// alone or add false, true, false.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject BreakIfLessThan()
        {
            return new StiFloatPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.BreakIfLessThan);
        }
        /// <summary>
        /// CellHeight and CellWidth pass false, true, false, as HorSpacing, Round and VertSpacing
        /// do.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject CellHeight()
        {
            return new StiFloatPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.CellHeight, false, true, false);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject CellWidth()
        {
            return new StiFloatPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.CellWidth, false, true, false);
        }
        /// <summary>
        /// Diameter and Distance are id-only floats.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Diameter()
        {
            return new StiFloatPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.Diameter);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Distance()
        {
            return new StiFloatPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.Distance);
        }
        /// <summary>
        /// The id fAngle gives the name "Angle", and fWidth below gives "Width". These are the only
        /// two-argument float calls besides ValueF.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject fAngle()
        {
            return new StiFloatPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.fAngle, "Angle");
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject fWidth()
        {
            return new StiFloatPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.fWidth, "Width");
        }
        /// <summary>
        /// Float HorSpacing with false, true, false. iHorSpacing below is an int that passes the
        /// name "HorSpacing", so the name can come from either class depending on which factory the
        /// caller uses.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject HorSpacing()
        {
            return new StiFloatPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.HorSpacing, false, true, false);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject LineWidth()
        {
            return new StiFloatPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.LineWidth);
        }
        /// <summary>
        /// Float with false, true, false. It is a separate id from RadiusMode, which is an enum.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Round()
        {
            return new StiFloatPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.Round, false, true, false);
        }
        /// <summary>
        /// Id-only float. The bool ShrinkFontToFit above is also id-only.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ShrinkFontToFitMinimumSize()
        {
            return new StiFloatPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.ShrinkFontToFitMinimumSize);
        }
        /// <summary>
        /// Float with the name "Size" and false, true, false. Size() further down is a double with
        /// id Size and true, false, false, and DataParameterSize is an int also named "Size".
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject SizeFloat()
        {
            return new StiFloatPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.SizeFloat, "Size", false, 
					true, false);
        }
        /// <summary>
        /// Id-only float. StartAngle and SweepAngle differ only by id.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject StartAngle()
        {
            return new StiFloatPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.StartAngle);
        }
        /// <summary>
        /// Id-only float. BreakIfLessThan at the top of the float group has the same shape.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject StartNewPageIfLessThan()
        {
            return new StiFloatPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.StartNewPageIfLessThan);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Tension()
        {
            return new StiFloatPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.Tension);
        }
        /// <summary>
        /// The only float factory with four flags: false, true, false, true after the name "Angle".
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject TextAngle()
        {
            return new StiFloatPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.TextAngle, "Angle", false, 
					true, false, true);
        }
        /// <summary>
        /// Float VertSpacing with false, true, false. iVertSpacing below is its int counterpart
        /// named "VertSpacing".
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject VertSpacing()
        {
            return new StiFloatPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.VertSpacing, false, true, false);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject SweepAngle()
        {
            return new StiFloatPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.SweepAngle);
        }
        /// <summary>
        /// Minimum, Maximum, MajorInterval and MinorInterval are id-only floats.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Minimum()
        {
            return new StiFloatPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.Minimum);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Maximum()
        {
            return new StiFloatPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.Maximum);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject MajorInterval()
        {
            return new StiFloatPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.MajorInterval);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject MinorInterval()
        {
            return new StiFloatPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.MinorInterval);
        }
        /// <summary>
        /// StartWidth, EndWidth and Radius are id-only floats.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject StartWidth()
        {
            return new StiFloatPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.StartWidth);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject EndWidth()
        {
            return new StiFloatPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.EndWidth);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Radius()
        {
            return new StiFloatPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.Radius);
        }
        /// <summary>
        /// Built from the Left id, which Left() further down also passes to a double descriptor.
        /// LeftF wraps it in the float class with no name or flags. TopF does the same with the Top
        /// id.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject LeftF()
        {
            return new StiFloatPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.Left);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject TopF()
        {
            return new StiFloatPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.Top);
        }
        /// <summary>
        /// RelativeHeight, Offset, OffsetAngle and RelativeWidth are id-only floats. Each has a
        /// Nullable... counterpart below that names itself.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject RelativeHeight()
        {
            return new StiFloatPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.RelativeHeight);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Offset()
        {
            return new StiFloatPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.Offset);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject OffsetAngle()
        {
            return new StiFloatPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.OffsetAngle);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject RelativeWidth()
        {
            return new StiFloatPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.RelativeWidth);
        }
        /// <summary>
        /// Id-only float. EmptyBorderWidth at the end of the group has the same shape.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject BorderWidth()
        {
            return new StiFloatPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.BorderWidth);
        }
        /// <summary>
        /// Float with the name "Value". See Value() above for the other descriptors that present
        /// that name.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ValueF()
        {
            return new StiFloatPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.ValueF, "Value");
        }
        /// <summary>
        /// EndValue and StartValue are id-only floats.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject EndValue()
        {
            return new StiFloatPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.EndValue);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject StartValue()
        {
            return new StiFloatPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.StartValue);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject EmptyBorderWidth()
        {
            return new StiFloatPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.EmptyBorderWidth);
        }
        

        /// <summary>
        /// Nullable descriptors pass a name equal to the id name without its Nullable prefix. Here
        /// NullableMaximumValue gives "MaximumValue", and NullableMinimumValue, NullableOffset,
        /// NullableOffsetAngle, NullablePlacement, NullableRelativeHeight, NullableRelativeWidth
        /// and NullableLabelRotationMode follow the same rule.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject NullableMaximumValue()
        {
            return new StiNullableFloatPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.NullableMaximumValue, "MaximumValue");
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject NullableMinimumValue()
        {
            return new StiNullableFloatPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.NullableMinimumValue, "MinimumValue");
        }
        /// <summary>
        /// Nullable counterpart of Offset(). Offset() passes only its id to the plain float class,
        /// while this factory uses the nullable float class and an explicit "Offset" name.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject NullableOffset()
        {
			return new StiNullableFloatPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.NullableOffset, "Offset");
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject NullableOffsetAngle()
        {
            return new StiNullableFloatPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.NullableOffsetAngle, "OffsetAngle");
        }
        /// <summary>
        /// An enum, not a float. The nullable enum class pairs with Placement(), which builds the
        /// plain enum class from its id alone.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject NullablePlacement()
        {
			return new StiNullableEnumPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.NullablePlacement, "Placement");
        }
        /// <summary>
        /// The id NullableRelativeHeight gives the name "RelativeHeight", built through the
        /// nullable float class.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject NullableRelativeHeight()
        {
			return new StiNullableFloatPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.NullableRelativeHeight, "RelativeHeight");
        }
        /// <summary>
        /// The id NullableRelativeWidth gives the name "RelativeWidth". It counterparts
        /// RelativeWidth(), which passes only its id.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject NullableRelativeWidth()
        {
			return new StiNullableFloatPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.NullableRelativeWidth, "RelativeWidth");
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject NullableBorderWidth()
        {
			return new StiNullableFloatPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.NullableRelativeHeight, "BorderWidth");
        }
        /// <summary>
        /// The second nullable enum factory. It pairs with LabelRotationMode(), an id-only enum,
        /// and names itself "LabelRotationMode".
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject NullableLabelRotationMode()
        {
			return new StiNullableEnumPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.NullableLabelRotationMode, "LabelRotationMode");
        }
        

        /// <summary>
        /// Brush and TextBrush pass false, true, false. PageBrush passes the name "Brush" with
        /// true, false, false, while StripBrush, BorderBrush, EmptyBrush and EmptyBorderBrush pass
        /// only their ids.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Brush()
        {
            return new StiBrushPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.Brush, false, true, false);
        }
        /// <summary>
        /// Shares the name "Brush" with Brush() but has its own id, PageBrush, and sets the first
        /// flag instead of the second.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject PageBrush()
        {
            return new StiBrushPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.PageBrush, "Brush", 
					true, false, false);
        }
        /// <summary>
        /// Id-only brush. Strips() near the end builds a separate parameterless class.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject StripBrush()
        {
            return new StiBrushPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.StripBrush);
        }
        /// <summary>
        /// Text brush with false, true, false, the same as Brush().
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject TextBrush()
        {
            return new StiBrushPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.TextBrush, false, true, 
					false);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject BrushNegative()
        {
            return new StiBrushPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.Brush, "BrushNegative");
        }
        /// <summary>
        /// BorderBrush, EmptyBrush and EmptyBorderBrush are id-only brushes.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject BorderBrush()
        {
            return new StiBrushPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.BorderBrush);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject EmptyBrush()
        {
			return new StiBrushPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.EmptyBrush);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject EmptyBorderBrush()
        {
			return new StiBrushPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.EmptyBorderBrush);
        }

        
        /// <summary>
        /// The char, date, decimal, guid, long and time types each get a key factory named "Key"
        /// and a From/To pair named "From" and "To", with no flags. The typed class decides what
        /// kind of value each holds.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject CharDialogInfoKey()
        {
            return new StiCharPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.CharDialogInfoKey, "Key");
        }
        /// <summary>
        /// Char range pair. From and To differ only in id and name, as in every range pair in this
        /// class.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject RangeCharFromDialogInfo()
        {
            return new StiCharPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.RangeCharFromDialogInfo, "From");
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject RangeCharToDialogInfo()
        {
            return new StiCharPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.RangeCharToDialogInfo, "To");
        }

        
        /// <summary>
        /// Int descriptors start here. Collate passes only its id.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Collate()
        {
            return new StiIntPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.Collate);
        }
        /// <summary>
        /// ColumnCount, Columns, LargeHeightFactor, RowCount, SegmentPerHeight and SegmentPerWidth
        /// all pass true, false, false. LabelsOffset alone passes false, true, false.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ColumnCount()
        {
            return new StiIntPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.ColumnCount, true, false, false);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Columns()
        {
            return new StiIntPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.Columns, true, false, false);
        }
        /// <summary>
        /// Id-only int, as are FooterRowsCount and HeaderRowsCount.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject CountData()
        {
            return new StiIntPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.CountData);
        }
        /// <summary>
        /// Int with the name "Size". SizeFloat is a float with the same name, and Size() is a
        /// double with id Size.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject DataParameterSize()
        {
            return new StiIntPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.DataParameterSize, "Size");
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject FooterRowsCount()
        {
            return new StiIntPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.FooterRowsCount);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject HeaderRowsCount()
        {
            return new StiIntPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.HeaderRowsCount);
        }
        /// <summary>
        /// iHorSpacing and iVertSpacing pass the names "HorSpacing" and "VertSpacing", which match
        /// the ids of the float HorSpacing and VertSpacing factories.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject iHorSpacing()
        {
            return new StiIntPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.iHorSpacing, "HorSpacing");
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject iVertSpacing()
        {
            return new StiIntPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.iVertSpacing, "VertSpacing");
        }
        /// <summary>
        /// The only int with false, true, false. Every other flagged int here sets the first flag.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject LabelsOffset()
        {
            return new StiIntPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.LabelsOffset, false, true, false);
        }
        /// <summary>
        /// Passes true, false, false. LargeHeight, the bool, is also the only factory in its group
        /// whose first flag is true.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject LargeHeightFactor()
        {
            return new StiIntPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.LargeHeightFactor, true, false, 
					false);
        }
       /// <summary>
       /// MaxNumberOfLines, MinRowsInColumn and NumberOfCopies are id-only ints.
       /// </summary>
       public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject MaxNumberOfLines()
        {
            return new StiIntPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.MaxNumberOfLines);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject MinRowsInColumn()
        {
            return new StiIntPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.MinRowsInColumn);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject NumberOfCopies()
        {
            return new StiIntPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.NumberOfCopies);
        }
        /// <summary>
        /// Oracle ints use the not-localizable int class with a prefix-free name and four flags.
        /// LoadBalanceTimeout passes false, false, true, true, while MaxPoolSize and MinPoolSize
        /// pass false, false, false, true, so only the third flag separates them.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject OracleLoadBalanceTimeout()
        {
            return new StiNotLocalizableIntPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.OracleLoadBalanceTimeout,
					"LoadBalanceTimeout", false, false, true, true);
        }
        /// <summary>
        /// The name "MaxPoolSize" is the id OracleMaxPoolSize without its prefix. Its flags match
        /// OracleMinPoolSize.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject OracleMaxPoolSize()
        {
			return new StiNotLocalizableIntPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.OracleMaxPoolSize, "MaxPoolSize",
					false, false, false, true);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject OracleMinPoolSize()
        {
            return new StiNotLocalizableIntPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.OracleMinPoolSize,
					"MinPoolSize", false, false, false, true);
        }
        /// <summary>
        /// Int with true, false, false, like ColumnCount.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject RowCount()
        {
            return new StiIntPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.RowCount, true, false, false);
        }
        /// <summary>
        /// SegmentPerHeight and SegmentPerWidth pass true, false, false and differ only in id.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject SegmentPerHeight()
        {
            return new StiIntPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.SegmentPerHeight, true, false, 
					false);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject SegmentPerWidth()
        {
            return new StiIntPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.SegmentPerWidth, true, false, 
					false);
        }
        /// <summary>
        /// StopBeforePage and StopBeforePrint are id-only ints.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject StopBeforePage()
        {
            return new StiIntPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.StopBeforePage);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject StopBeforePrint()
        {
            return new StiIntPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.StopBeforePrint);
        }

        
        /// <summary>
        /// Double descriptors start here. ColumnGaps, ColumnWidth, MaxHeight, MaxWidth, MinHeight,
        /// MinWidth, PageHeight, PageWidth and Size pass true, false, false, while Indent,
        /// MultipleFactor, WrapGap and Zoom pass all three false.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ColumnGaps()
        {
            return new StiDoublePropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.ColumnGaps, true, false, 
					false);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ColumnWidth()
        {
            return new StiDoublePropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.ColumnWidth, true, false, 
					false);
        }
        /// <summary>
        /// Passes "Key" with five flags, false, false, false, true, true, the same run the double
        /// From/To range factories use. The other typed key factories pass no flags.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject DoubleDialogInfoKey()
        {
            return new StiDoublePropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.DoubleDialogInfoKey, "Key", 
					false, false, false, true, true);
        }
        /// <summary>
        /// Height, Left, Top and Width are the four six-flag double factories, all with true,
        /// false, true, false, false, true. They are the only calls here with six booleans after
        /// the id and no name.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Height()
        {
            return new StiDoublePropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.Height, true, false, true, 
					false, false, true);
        }
        /// <summary>
        /// Double with all three flags false, like MultipleFactor, WrapGap and Zoom.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Indent()
        {
            return new StiDoublePropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.Indent, false, false, false);
        }
        /// <summary>
        /// Part of the six-flag group with Height, Top and Width. LeftF above reuses this Left id
        /// in a float descriptor.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Left()
        {
            return new StiDoublePropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.Left, true, false, true, 
					false, false, true);
        }
        /// <summary>
        /// MaxHeight, MaxWidth, MinHeight and MinWidth pass true, false, false. MaxSize and MinSize
        /// use the same flags in their own class.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject MaxHeight()
        {
            return new StiDoublePropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.MaxHeight, true, false, false);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject MaxWidth()
        {
            return new StiDoublePropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.MaxWidth, true, false, false);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject MinHeight()
        {
            return new StiDoublePropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.MinHeight, true, false, false);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject MinWidth()
        {
            return new StiDoublePropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.MinWidth, true, false, false);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject MultipleFactor()
        {
            return new StiDoublePropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.MultipleFactor, false, false, 
					false);
        }
        /// <summary>
        /// PageHeight and PageWidth pass true, false, false and differ only in id.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject PageHeight()
        {
            return new StiDoublePropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.PageHeight, true, false, false);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject PageWidth()
        {
            return new StiDoublePropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.PageWidth, true, false, false);
        }
        /// <summary>
        /// Double range pair with the names "From" and "To" and the same five-flag run as
        /// DoubleDialogInfoKey.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject RangeDoubleFromDialogInfo()
        {
			return new StiDoublePropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.RangeDoubleFromDialogInfo, "From", false, false, false, true, true);
        }
		public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject RangeDoubleToDialogInfo()
        {
            return new StiDoublePropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.RangeDoubleToDialogInfo, "To", false, false, false, true, true);
        }
        /// <summary>
        /// Double with id Size and true, false, false. SizeFloat and DataParameterSize present the
        /// name "Size" through other classes.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Size()
        {
            return new StiDoublePropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.Size, true, false, false);
        }
        /// <summary>
        /// Six-flag double. TopF above reuses this Top id in a float descriptor.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Top()
        {
            return new StiDoublePropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.Top, true, false, true, false, 
					false, true);
        }
        /// <summary>
        /// Six-flag double like Height. fWidth above is a float that passes the name "Width".
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Width()
        {
            return new StiDoublePropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.Width, true, false, true, 
					false, false, true);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject WrapGap()
        {
            return new StiDoublePropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.WrapGap, false, false, false);
        }
        /// <summary>
        /// Double with all three flags false, the same as WrapGap.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Zoom()
        {
            return new StiDoublePropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.Zoom, false, false, false);
        }

        
        /// <summary>
        /// Image descriptors pass false, true, false plus a StiSLImageEditorWindow.StartTab member
        /// named like the method: DataColumn, ImageData, Image and ImageURL. This DataColumn()
        /// builds StiImagePropertyObject, not the data-column class used above. Any new image
        /// factory must also supply a StartTab member, since each call here passes one.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject DataColumn()
        {
            return new StiImagePropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.DataColumn, false, true, false, 
					StiSLImageEditorWindow.StartTab.DataColumn);
        }
        /// <summary>
        /// Image descriptor with StartTab.ImageData and the same flags as the other three image
        /// factories.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ImageData()
        {
            return new StiImagePropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.ImageData, false, true, false, 
					StiSLImageEditorWindow.StartTab.ImageData);
        }
        /// <summary>
        /// Image descriptor with StartTab.Image. SimpleImage() near the end builds a separate
        /// parameterless class.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Image()
        {
            return new StiImagePropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.Image, false, true, false, 
					StiSLImageEditorWindow.StartTab.Image);
        }
        /// <summary>
        /// Image descriptor with StartTab.ImageURL. Only the id and the tab member distinguish the
        /// four image factories.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ImageURL()
        {
            return new StiImagePropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.ImageURL, false, true, false, 
					StiSLImageEditorWindow.StartTab.ImageURL);
        }

        
        /// <summary>
        /// Text and TextNotEdit both pass the name "Text" to StiTextPropertyObject. Text passes
        /// false, true, false, true and TextNotEdit passes all four false, so with the same name
        /// the two differ only in id and flags.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Text()
        {
            return new StiTextPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.Text, "Text", false, true, false, 
					true);
        }
        /// <summary>
        /// Same name as Text() but with every flag false. TextStr is a third descriptor presenting
        /// "Text", through the string class.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject TextNotEdit()
        {
            return new StiTextPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.TextNotEdit, "Text", false, false, false, 
					false);
        }

        
        /// <summary>
        /// Date key named "Key", with From/To range factories below, each passing only the id and
        /// its name.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject DateDialogInfoKey()
        {
            return new StiDatePropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.DateDialogInfoKey, "Key");
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject RangeDateFromDialogInfo()
        {
            return new StiDatePropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.RangeDateFromDialogInfo, "From");
        }
		public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject RangeDateToDialogInfo()
        {
            return new StiDatePropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.RangeDateToDialogInfo, "To");
        }

        /// <summary>
        /// Decimal key and range factories follow the same Key/From/To pattern as the date group.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject DecimalDialogInfoKey()
        {
            return new StiDecimalPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.DecimalDialogInfoKey, "Key");
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject RangeDecimalFromDialogInfo()
        {
            return new StiDecimalPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.RangeDecimalFromDialogInfo, "From");
        }
		public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject RangeDecimalToDialogInfo()
        {
            return new StiDecimalPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.RangeDecimalToDialogInfo, "To");
        }

        
        /// <summary>
        /// EndCap and StartCap both pass false, true, false to StiCapPropertyObject and differ only
        /// in id.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject EndCap()
        {
            return new StiCapPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.EndCap, false, true, false);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject StartCap()
        {
            return new StiCapPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.StartCap, false, true, false);
        }

        
        /// <summary>
        /// Guid key and range factories, with no flags, following the shared Key/From/To pattern.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject GuidDialogInfoKey()
        {
            return new StiGuidPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.GuidDialogInfoKey, "Key");
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject RangeGuidFromDialogInfo()
        {
            return new StiGuidPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.RangeGuidFromDialogInfo, "From");
        }
		public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject RangeGuidToDialogInfo()
        {
            return new StiGuidPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.RangeGuidToDialogInfo, "To");
        }

        
        /// <summary>
        /// Style descriptors. LineStyle passes false, true, false, while LinesOfUnderline and Style
        /// pass all three false.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject LineStyle()
        {
            return new StiStylePropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.LineStyle, false, true, false);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject LinesOfUnderline()
        {
            return new StiStylePropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.LinesOfUnderline, false, 
					false, false);
        }
        /// <summary>
        /// Uses the style class with all flags false. ComponentStyle, OddStyle and EvenStyle below
        /// use a different class.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Style()
        {
            return new StiStylePropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.Style, false, false, false);
        }

        
        /// <summary>
        /// Long key and range factories, built the same way as the guid group.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject LongDialogInfoKey()
        {
            return new StiLongPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.LongDialogInfoKey, "Key");
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject RangeLongFromDialogInfo()
        {
            return new StiLongPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.RangeLongFromDialogInfo, "From");
        }
		public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject RangeLongToDialogInfo()
        {
            return new StiLongPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.RangeLongToDialogInfo, "To");
        }

        
        /// <summary>
        /// MaxSize and MinSize both pass true, false, false to StiMinMaxSizePropertyObject and
        /// differ only in id.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject MaxSize()
        {
            return new StiMinMaxSizePropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.MaxSize, true, false, false);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject MinSize()
        {
            return new StiMinMaxSizePropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.MinSize, true, false, false);
        }


        /// <summary>
        /// Time range pair. Unlike the other typed groups, the key factory comes after the range
        /// pair here, which changes nothing at run time.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject RangeTimeFromDialogInfo()
        {
			return new StiTimePropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.RangeTimeFromDialogInfo, "From");
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject RangeTimeToDialogInfo()
        {
			return new StiTimePropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.RangeTimeToDialogInfo, "To");
        }
        /// <summary>
        /// Time key named "Key". It is the last of the typed key factories that pass "Key"
        /// themselves.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject TimeDialogInfoKey()
        {
            return new StiTimePropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.TimeDialogInfoKey, "Key" );
        }

        /// <summary>
        /// From here, most factories construct a class devoted to one property and pass nothing, so
        /// any id, name or flags come from inside that class. To change them, edit the class rather
        /// than this method.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Area()
        {
            return new StiAreaPropertyObject();
        }
        /// <summary>
        /// Parameterless class for the barcode expression. BarCodeType() below has its own
        /// parameterless class.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject BarCodeExpression()
        {
            return new StiBarCodeExpressionPropertyObject();
        }
        /// <summary>
        /// Parameterless, like the others in this block. It holds no id argument that would link it
        /// to another factory.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ReferencedAssemblies()
        {
            return new StiReferencedAssembliesPropertyObject();
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject BarCodeType()
        {
            return new StiBarCodeTypePropertyObject();
        }
        /// <summary>
        /// Parameterless class. BorderColor, BorderBrush and BorderWidth above are separate typed
        /// descriptors.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Border()
        {
            return new StiBorderPropertyObject();
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject BusinessObject()
        {
            return new StiBusinessObjectPropertyObject();
        }
        /// <summary>
        /// ChartStyle, ChartTitle and ChartTable each construct their own parameterless class.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ChartStyle()
        {
            return new StiChartStylePropertyObject();
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ChartTitle()
        {
            return new StiChartTitlePropertyObject();
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ChartTable()
        {
            return new StiChartTablePropertyObject();
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject CheckBoxValues()
        {
            return new StiCheckBoxValuesPropertyObject();
        }
        /// <summary>
        /// ComponentStyle, OddStyle and EvenStyle are the exception in this block. They share
        /// StiComponentStylePropertyObject and pass only their own id.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ComponentStyle()
        {
			return new StiComponentStylePropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.ComponentStyle);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject OddStyle()
        {
			return new StiComponentStylePropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.OddStyle);
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject EvenStyle()
        {
			return new StiComponentStylePropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.EvenStyle);
        }
        /// <summary>
        /// Condition and Conditions are separate parameterless classes. ChartConditions and
        /// StyleConditions below have classes of their own as well.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Condition()
        {
            return new StiConditionPropertyObject();
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Conditions()
        {
            return new StiConditionsPropertyObject();
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject StyleConditions()
        {
            return new StiStyleConditionsPropertyObject();
        }
        /// <summary>
        /// Parameterless class. It is unrelated in construction to BasicStyleColor, which is an
        /// id-only color.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject StyleColors()
        {
            return new StiStyleColorsPropertyObject();
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Container()
        {
            return new StiContainerPropertyObject();
        }
        /// <summary>
        /// Parameterless class. DataParameterSize above is the int descriptor for the related size.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject DataParameterType()
        {
            return new StiDataParameterTypePropertyObject();
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject DataRelation()
        {
            return new StiDataRelationPropertyObject();
        }
        /// <summary>
        /// Parameterless, unlike OracleDataSource, which is a string descriptor named "DataSource".
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject DataSource()
        {
            return new StiDataSourcePropertyObject();
        }
        /// <summary>
        /// Parameterless dock style, separate from the CellDockStyle enum and the DockableTable
        /// bool.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject DockStyle()
        {
            return new StiDockStylePropertyObject();
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Filters()
        {
            return new StiFiltersPropertyObject();
        }
        /// <summary>
        /// Parameterless font class. AllowUseFont above is only a bool.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Font()
        {
            return new StiFontPropertyObject();
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject GlobalizationStrings()
        {
            return new StiGlobalizationStringsPropertyObject();
        }
        /// <summary>
        /// The image key is the only dialog-info key built from a parameterless class devoted to
        /// it. Every other typed key passes its id and "Key" itself.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ImageDialogInfoKey()
        {
            return new StiImageDialogInfoKeyPropertyObject();
        }
        /// <summary>
        /// Interaction, BandInteraction and SeriesInteraction each build a separate parameterless
        /// class.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Interaction()
        {
            return new StiInteractionPropertyObject();
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject BandInteraction()
        {
            return new StiBandInteractionPropertyObject();
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Legend()
        {
            return new StiLegendPropertyObject();
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject LineMarker()
        {
            return new StiLineMarkerPropertyObject();
        }
        /// <summary>
        /// Parameterless classes for margins and markers. LineMarker above is separate from Marker.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Margins()
        {
            return new StiMarginsPropertyObject();
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Marker()
        {
            return new StiMarkerPropertyObject();
        }
        /// <summary>
        /// Parameterless class. KeyDataColumn and MasterKeyDataColumn are the related data-column
        /// descriptors.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject MasterComponent()
        {
			return new StiMasterComponentPropertyObject();
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject PaperSize()
        {
            return new StiPaperSizePropertyObject();
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Restrictions()
        {
            return new StiRestrictionsPropertyObject();
        }
        /// <summary>
        /// Series, SeriesInteraction and SeriesLabels are three parameterless classes. The
        /// ShowSeriesLabels enum is a separate descriptor.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Series()
        {
            return new StiSeriesPropertyObject();
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject SeriesInteraction()
        {
            return new StiSeriesInteractionPropertyObject();
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject SeriesLabels()
        {
            return new StiSeriesLabelsPropertyObject();
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ShapeType()
        {
            return new StiShapeTypePropertyObject();
        }
        /// <summary>
        /// Parameterless classes for shape type and shift mode.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ShiftMode()
        {
            return new StiShiftModePropertyObject();
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject SimpleImage()
        {
            return new StiSimpleImagePropertyObject();
        }
        /// <summary>
        /// Parameterless sort class. SortBy, SortDirection and SortType are its enum neighbours
        /// above.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Sort()
        {
            return new StiSortPropertyObject();
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject SubReportPage()
        {
            return new StiSubReportPagePropertyObject();
        }
        /// <summary>
        /// Builds its own class with no arguments, while TextFormatStr above is a string descriptor
        /// named "TextFormat".
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject TextFormat()
        {
            return new StiTextFormatPropertyObject();
        }
        /// <summary>
        /// Parameterless class. AllowUseTextOptions above is the matching bool.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject TextOptions()
        {
            return new StiTextOptionsPropertyObject();
        }
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Type()
        {
            return new StiTypePropertyObject();
        }
        /// <summary>
        /// Type and Watermark construct parameterless classes like the rest of this block.
        /// </summary>
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Watermark()
        {
            return new StiWatermarkPropertyObject();
        }
		/// <summary>
		/// Strips and ConstantLines are parameterless chart-related classes, separate from
		/// StripBrush above.
		/// </summary>
		public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Strips()
		{
			return new StiStripsPropertyObject();
		}
		public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ConstantLines()
		{
			return new StiConstantLinesPropertyObject();
		}
		/// <summary>
		/// ChartConditions and ChartFilters have their own classes, separate from Conditions and
		/// Filters, so edits to one pair do not reach the other.
		/// </summary>
		public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ChartConditions()
		{
			return new StiChartConditionsPropertyObject();
		}
		public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject ChartFilters()
		{
			return new StiChartFiltersPropertyObject();
		}
		/// <summary>
		/// Point descriptors pass a name identical to the id name, "Center" here and "CenterPoint"
		/// below. Most other named factories drop a prefix or suffix or use a shorter word.
		/// </summary>
		public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject Center()
		{
			return new StiPointFPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.Center, "Center");
		}
		/// <summary>
		/// Point descriptor named "CenterPoint". The bool AutoCalculateCenterPoint above is a
		/// separate descriptor for a related id.
		/// </summary>
		public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject CenterPoint()
		{
			return new StiPointFPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId.CenterPoint, "CenterPoint");
		}
	}
}
