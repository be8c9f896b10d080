/*
 * Builds one table of interface texts from the localization store. GetWords creates a new
 * Hashtable and fills it with several hundred entries. Each entry pairs a fixed key with the text
 * StiLocalization.Get returns for a section and entry name, and some texts lose '&', '...' or
 * spaces, or have a placeholder filled, on the way in. Two string arrays then drive loops that
 * derive keys with an 'Area_' prefix or a 'Help' suffix. Nothing is cached between calls, and a
 * Hashtable assignment replaces an existing key, so a key written twice keeps its later value and
 * statement order decides some results.
 */
using System.Collections;
using Stimulsoft.Base.Localization;


namespace Stimulsoft.Report.MvcMobile
{
	/// <summary>
	/// Static-only holder with internal access: GetWords is its one member and it keeps no fields,
	/// so nothing persists from one call to the next.
	/// </summary>
	internal class StiLocalizationWords
	{
		#region object.GetWords()
		/// <summary>
		/// Returns a Hashtable from string keys to localized texts; values are typed as object, so
		/// a caller casts them to string. Each call repeats every lookup, so the texts are whatever
		/// the localization store returns at call time. A key often differs from the entry it is
		/// read from, e.g. 'NestedFactor' comes from 'LabelFactorLevel', so a lookup must use the
		/// key written here, not the entry name.
		/// </summary>
		public static Hashtable GetWords()
		{
			// A fresh table per call. The default Hashtable comparer makes string keys
			// case-sensitive, so 'Ok' and 'OK' would be different entries. Enumerating the table
			// does not give insertion order.
			Hashtable lweWords = new Hashtable();

            #region Chart
            
            // 'ChartCategory' reads a PropertyCategory entry even though its key has the chart
            // prefix.
            lweWords["ChartCategory"] = StiLocalization.Get("PropertyCategory", "ChartCategory");
            lweWords["ChartSerieses"] = StiLocalization.Get("Chart", "Serieses");
            lweWords["ChartArea"] = StiLocalization.Get("Chart", "Area");
            lweWords["ChartLabels"] = StiLocalization.Get("Chart", "Labels");
            // 'ChartStyles' reads PropertyMain/Styles rather than a Chart entry.
            lweWords["ChartStyles"] = StiLocalization.Get("PropertyMain", "Styles");

            // Every '&' is removed from the looked-up text, so a text like 'Add &Series' would be
            // stored as 'Add Series'. Replace is called on the result of Get, so a null result
            // would throw here. A line without Replace would store the null instead.
            lweWords["ChartAddSeries"] = StiLocalization.Get("Chart", "AddSeries").Replace("&", "");
            lweWords["ChartRemoveSeries"] = StiLocalization.Get("Chart", "RemoveSeries").Replace("&", "");
            // Unlike the add and remove texts just above, these two are stored as returned, so any
            // '&' in them stays in the value.
            lweWords["ChartMoveSeriesUp"] = StiLocalization.Get("Chart", "MoveSeriesUp");
            lweWords["ChartMoveSeriesDown"] = StiLocalization.Get("Chart", "MoveSeriesDown");
            // 'AddCondition' reads the Chart section but has no 'Chart' prefix, so it sits among
            // the unprefixed property keys that follow.
            lweWords["AddCondition"] = StiLocalization.Get("Chart", "AddCondition");
            
            // These PropertyMain entries use the entry name itself as the key, the most common
            // pattern in the method.
            lweWords["Conditions"] = StiLocalization.Get("PropertyMain", "Conditions");
            lweWords["Marker"] = StiLocalization.Get("PropertyMain", "Marker");
            lweWords["LineMarker"] = StiLocalization.Get("PropertyMain", "LineMarker");
            // 'Interaction' is assigned again near the end from the same entry. The later write
            // replaces this one with identical text, so removing only one of the two lines still
            // leaves the key present.
            lweWords["Interaction"] = StiLocalization.Get("PropertyMain", "Interaction");
            lweWords["TrendLine"] = StiLocalization.Get("PropertyMain", "TrendLine");
            lweWords["TopN"] = StiLocalization.Get("PropertyMain", "TopN");
            lweWords["SeriesLabels"] = StiLocalization.Get("PropertyMain", "SeriesLabels");

            // Chart type names follow one rule: the key is 'Chart' plus the entry name in the
            // Chart section, e.g. entry 'StackedColumn' gives key 'ChartStackedColumn'. Keeping
            // that rule lets a key be formed from an entry name.
            lweWords["ChartClusteredColumn"] = StiLocalization.Get("Chart", "ClusteredColumn");
            lweWords["ChartLine"] = StiLocalization.Get("Chart", "Line");
            // 'ChartArea' was already set above from the same Chart/Area entry. This write
            // replaces it with an identical lookup, so the key still holds one value.
            lweWords["ChartArea"] = StiLocalization.Get("Chart", "Area");
            lweWords["ChartRange"] = StiLocalization.Get("Chart", "Range");
            lweWords["ChartClusteredBar"] = StiLocalization.Get("Chart", "ClusteredBar");
            lweWords["ChartScatter"] = StiLocalization.Get("Chart", "Scatter");
            lweWords["ChartPie"] = StiLocalization.Get("Chart", "Pie");
            lweWords["ChartRadar"] = StiLocalization.Get("Chart", "Radar");
            lweWords["ChartFunnel"] = StiLocalization.Get("Chart", "Funnel");
            lweWords["ChartFinancial"] = StiLocalization.Get("Chart", "Financial");
            // This is the only chart-type key read from outside the Chart section. It takes the
            // colour popup's 'Others' text and removes every '...', so 'Others...' would become
            // 'Others'.
            lweWords["ChartOthers"] = StiLocalization.Get("FormColorBoxPopup", "Others").Replace("...", "");
            lweWords["ChartStackedColumn"] = StiLocalization.Get("Chart", "StackedColumn");
            lweWords["ChartFullStackedColumn"] = StiLocalization.Get("Chart", "FullStackedColumn");
            lweWords["ChartStackedLine"] = StiLocalization.Get("Chart", "StackedLine");
            lweWords["ChartFullStackedLine"] = StiLocalization.Get("Chart", "FullStackedLine");
            lweWords["ChartSpline"] = StiLocalization.Get("Chart", "Spline");
            lweWords["ChartStackedSpline"] = StiLocalization.Get("Chart", "StackedSpline");
            lweWords["ChartFullStackedSpline"] = StiLocalization.Get("Chart", "FullStackedSpline");
            lweWords["ChartSteppedLine"] = StiLocalization.Get("Chart", "SteppedLine");
            lweWords["ChartFullStackedArea"] = StiLocalization.Get("Chart", "FullStackedArea");
            lweWords["ChartStackedArea"] = StiLocalization.Get("Chart", "StackedArea");
            lweWords["ChartSplineArea"] = StiLocalization.Get("Chart", "SplineArea");
            lweWords["ChartStackedSplineArea"] = StiLocalization.Get("Chart", "StackedSplineArea");
            lweWords["ChartSteppedArea"] = StiLocalization.Get("Chart", "SteppedArea");
            lweWords["ChartFullStackedSplineArea"] = StiLocalization.Get("Chart", "FullStackedSplineArea");
            lweWords["ChartSplineRange"] = StiLocalization.Get("Chart", "SplineRange");
            lweWords["ChartSteppedRange"] = StiLocalization.Get("Chart", "SteppedRange");
            lweWords["ChartRangeBar"] = StiLocalization.Get("Chart", "RangeBar");
            lweWords["ChartStackedBar"] = StiLocalization.Get("Chart", "StackedBar");
            lweWords["ChartFullStackedBar"] = StiLocalization.Get("Chart", "FullStackedBar");
            lweWords["ChartScatterLine"] = StiLocalization.Get("Chart", "ScatterLine");
            lweWords["ChartScatterSpline"] = StiLocalization.Get("Chart", "ScatterSpline");
            lweWords["ChartRadarPoint"] = StiLocalization.Get("Chart", "RadarPoint");
            lweWords["ChartRadarLine"] = StiLocalization.Get("Chart", "RadarLine");
            lweWords["ChartRadarArea"] = StiLocalization.Get("Chart", "RadarArea");
            lweWords["ChartFunnelWeightedSlices"] = StiLocalization.Get("Chart", "FunnelWeightedSlices");
            lweWords["ChartCandlestick"] = StiLocalization.Get("Chart", "Candlestick");
            lweWords["ChartStock"] = StiLocalization.Get("Chart", "Stock");
            lweWords["ChartGantt"] = StiLocalization.Get("Chart", "Gantt");
            lweWords["ChartDoughnut"] = StiLocalization.Get("Chart", "Doughnut");
            lweWords["ChartBubble"] = StiLocalization.Get("Chart", "Bubble");

            // Nine PropertyMain entry names for chart area parts. Each one is both the entry the
            // loop looks up and the suffix of the key it builds, so the names must match the
            // entries exactly.
            string[] areaStrings = new string[] {
                "GridLinesHor", "GridLinesHorRight", "GridLinesVert", "InterlacingHor", "InterlacingVert",
                "XAxis", "XTopAxis", "YAxis", "YRightAxis"}; ;

            // Runs once per element and adds nine keys. None can collide with a hand-written key
            // in this method, because each carries the 'Area_' prefix.
            foreach (string str in areaStrings)
            {
                // The key and the entry share one name: for str = 'XAxis' the key is 'Area_XAxis'
                // and the text comes from PropertyMain/XAxis. 'GridLinesHor', 'GridLinesVert' and
                // 'YAxis' are also stored later under their plain names from the same entries, so
                // each of these texts has two keys.
                lweWords["Area_" + str] = StiLocalization.Get("PropertyMain", str);
            }


            #endregion

            #region StyleDesigner

            // 'Error' reads the Errors section, which no other line in the method uses.
            lweWords["Error"] = StiLocalization.Get("Errors", "Error");
            // Three enum texts whose keys keep the enum entry names unchanged, so the key equals
            // the 'StiNestedFactor' value name.
            lweWords["StiNestedFactorHigh"] = StiLocalization.Get("PropertyEnum", "StiNestedFactorHigh");
            lweWords["StiNestedFactorNormal"] = StiLocalization.Get("PropertyEnum", "StiNestedFactorNormal");
            lweWords["StiNestedFactorLow"] = StiLocalization.Get("PropertyEnum", "StiNestedFactorLow");

            // Most FormStyleDesigner entries keep their names as keys. A few lines below rename
            // theirs, such as 'Duplicate' stored as 'DuplicateStyle'.
            lweWords["RemoveExistingStyles"] = StiLocalization.Get("FormStyleDesigner", "RemoveExistingStyles");
            lweWords["Collection"] = StiLocalization.Get("Report", "Collection");
            // The key and entry name differ: 'NestedFactor' reads 'LabelFactorLevel' and
            // 'NestedLevel' reads 'LabelNestedLevel' from the Report section. A separate key
            // 'Level' further down reads PropertyMain/NestedLevel, so the two level texts come
            // from different entries.
            lweWords["NestedFactor"] = StiLocalization.Get("Report", "LabelFactorLevel");
            lweWords["NestedLevel"] = StiLocalization.Get("Report", "LabelNestedLevel");
            lweWords["StyleCollectionsNotFound"] = StiLocalization.Get("FormStyleDesigner", "StyleCollectionsNotFound");
            // The key repeats the entry name, but the section is Dialogs, the only use of that
            // section in the method.
            lweWords["StiReportControl"] = StiLocalization.Get("Dialogs", "StiReportControl");

            // Eleven AllowUse flags, each keyed by its PropertyMain entry name.
            lweWords["AllowUseBackColor"] = StiLocalization.Get("PropertyMain", "AllowUseBackColor");
            lweWords["AllowUseForeColor"] = StiLocalization.Get("PropertyMain", "AllowUseForeColor");
            lweWords["AllowUseVertAlignment"] = StiLocalization.Get("PropertyMain", "AllowUseVertAlignment");
            lweWords["AllowUseHorAlignment"] = StiLocalization.Get("PropertyMain", "AllowUseHorAlignment");
            lweWords["AllowUseTextBrush"] = StiLocalization.Get("PropertyMain", "AllowUseTextBrush");
            lweWords["AllowUseImage"] = StiLocalization.Get("PropertyMain", "AllowUseImage");
            lweWords["AllowUseFont"] = StiLocalization.Get("PropertyMain", "AllowUseFont");
            lweWords["AllowUseBrush"] = StiLocalization.Get("PropertyMain", "AllowUseBrush");
            lweWords["AllowUseBorderSidesFromLocation"] = StiLocalization.Get("PropertyMain", "AllowUseBorderSidesFromLocation");
            lweWords["AllowUseBorderSides"] = StiLocalization.Get("PropertyMain", "AllowUseBorderSides");
            lweWords["AllowUseBorderFormatting"] = StiLocalization.Get("PropertyMain", "AllowUseBorderFormatting");

            // 'Description' is written again further down from the same entry. That later write
            // replaces this one with identical text.
            lweWords["Description"] = StiLocalization.Get("PropertyMain", "Description");
            lweWords["CollectionName"] = StiLocalization.Get("PropertyMain", "CollectionName");
            // The key 'Parameters' is filled from the category entry 'ParametersCategory' of
            // PropertyCategory, not from a PropertyMain entry.
            lweWords["Parameters"] = StiLocalization.Get("PropertyCategory", "ParametersCategory");
            lweWords["GetStyle"] = StiLocalization.Get("FormStyleDesigner", "GetStyle");
            // The FormStyleDesigner entries 'Duplicate', 'Remove' and 'Add' are stored under keys
            // that add 'Style'. This keeps them apart from the generic 'Remove' key set later from
            // the main menu.
            lweWords["DuplicateStyle"] = StiLocalization.Get("FormStyleDesigner", "Duplicate");
            lweWords["CreateStyleCollection"] = StiLocalization.Get("FormStyleDesigner", "CreateStyleCollection");
            lweWords["ApplyStyles"] = StiLocalization.Get("FormStyleDesigner", "ApplyStyles");
            // The two keys differ only by the 'ToolTip' suffix, while their FormStyleDesigner
            // entries differ in full.
            lweWords["ApplyStylesToolTip"] = StiLocalization.Get("FormStyleDesigner", "ApplyStyleCollectionToReportComponents");
            lweWords["RemoveStyle"] = StiLocalization.Get("FormStyleDesigner", "Remove");
            lweWords["AddStyle"] = StiLocalization.Get("FormStyleDesigner", "Add");

            // Two style designer texts from different sections: a HelpDesigner text under a
            // 'Help'-prefixed key, and the plain name from Toolbars.
            lweWords["HelpStyleDesigner"] = StiLocalization.Get("HelpDesigner", "StyleDesigner");
            lweWords["StyleDesigner"] = StiLocalization.Get("Toolbars", "StyleDesigner");
            
            #endregion

            #region Additional
            
            // The largest block. It mixes property, enum, menu, wizard, viewer and component
            // texts, so a key's section can only be learned from its own line.
            lweWords["ProcessAtEnd"] = StiLocalization.Get("PropertyMain", "ProcessAtEnd");
            lweWords["Rotation"] = StiLocalization.Get("PropertyMain", "Rotation");
            lweWords["HorSpacing"] = StiLocalization.Get("PropertyMain", "HorSpacing");
            lweWords["VertSpacing"] = StiLocalization.Get("PropertyMain", "VertSpacing");
            lweWords["HideSeriesWithEmptyTitle"] = StiLocalization.Get("PropertyMain", "HideSeriesWithEmptyTitle");
            
            // Ten legend alignment texts keyed by their enum entry names. The horizontal values
            // run LeftOutside, Left, Center, Right, RightOutside; the vertical values run
            // TopOutside to BottomOutside.
            lweWords["StiLegendHorAlignmentLeftOutside"] = StiLocalization.Get("PropertyEnum", "StiLegendHorAlignmentLeftOutside");
            lweWords["StiLegendHorAlignmentLeft"] = StiLocalization.Get("PropertyEnum", "StiLegendHorAlignmentLeft");
            lweWords["StiLegendHorAlignmentCenter"] = StiLocalization.Get("PropertyEnum", "StiLegendHorAlignmentCenter");
            lweWords["StiLegendHorAlignmentRight"] = StiLocalization.Get("PropertyEnum", "StiLegendHorAlignmentRight");
            lweWords["StiLegendHorAlignmentRightOutside"] = StiLocalization.Get("PropertyEnum", "StiLegendHorAlignmentRightOutside");
            lweWords["StiLegendVertAlignmentTopOutside"] = StiLocalization.Get("PropertyEnum", "StiLegendVertAlignmentTopOutside");
            lweWords["StiLegendVertAlignmentTop"] = StiLocalization.Get("PropertyEnum", "StiLegendVertAlignmentTop");
            lweWords["StiLegendVertAlignmentCenter"] = StiLocalization.Get("PropertyEnum", "StiLegendVertAlignmentCenter");
            lweWords["StiLegendVertAlignmentBottom"] = StiLocalization.Get("PropertyEnum", "StiLegendVertAlignmentBottom");
            lweWords["StiLegendVertAlignmentBottomOutside"] = StiLocalization.Get("PropertyEnum", "StiLegendVertAlignmentBottomOutside");
            
            lweWords["MarkerBorder"] = StiLocalization.Get("PropertyMain", "MarkerBorder");
            lweWords["TitleColor"] = StiLocalization.Get("PropertyMain", "TitleColor");
            lweWords["TitleFont"] = StiLocalization.Get("PropertyMain", "TitleFont");
            lweWords["Dock"] = StiLocalization.Get("PropertyMain", "Dock");
            lweWords["Spacing"] = StiLocalization.Get("PropertyMain", "Spacing");
            lweWords["GridLineColor"] = StiLocalization.Get("PropertyMain", "GridLineColor");
            // 'PropertyTextColor' reads PropertyMain/TextColor. The plain key 'TextColor' is set
            // later from HelpDesigner/TextColor, so the prefix keeps the two texts under separate
            // keys.
            lweWords["PropertyTextColor"] = StiLocalization.Get("PropertyMain", "TextColor");
            // These are the same entries that the loop stored as 'Area_GridLinesHor' and
            // 'Area_GridLinesVert', now under unprefixed keys.
            lweWords["GridLinesHor"] = StiLocalization.Get("PropertyMain", "GridLinesHor");
            lweWords["GridLinesVert"] = StiLocalization.Get("PropertyMain", "GridLinesVert");
            lweWords["GridOutline"] = StiLocalization.Get("PropertyMain", "GridOutline");
            

            // 'MiscCategory' keeps the full category entry name as its key. 'Parameters' above
            // drops the 'Category' suffix instead.
            lweWords["MiscCategory"] = StiLocalization.Get("PropertyCategory", "MiscCategory");
            lweWords["AxisValue"] = StiLocalization.Get("PropertyMain", "AxisValue");


            
            lweWords["StiOrientationHorizontal"] = StiLocalization.Get("PropertyEnum", "StiOrientationHorizontal");
            lweWords["StiOrientationVertical"] = StiLocalization.Get("PropertyEnum", "StiOrientationVertical");
            lweWords["StiOrientationHorizontalRight"] = StiLocalization.Get("PropertyEnum", "StiOrientationHorizontalRight");
            // 'ShowBehind' is set again later from the same entry, so that second write leaves the
            // same text.
            lweWords["ShowBehind"] = StiLocalization.Get("PropertyMain", "ShowBehind");
            lweWords["StiTextPositionLeftTop"] = StiLocalization.Get("PropertyEnum", "StiTextPositionLeftTop");
            lweWords["StiTextPositionLeftBottom"] = StiLocalization.Get("PropertyEnum", "StiTextPositionLeftBottom");
            lweWords["StiTextPositionCenterTop"] = StiLocalization.Get("PropertyEnum", "StiTextPositionCenterTop");
            lweWords["StiTextPositionCenterBottom"] = StiLocalization.Get("PropertyEnum", "StiTextPositionCenterBottom");
            lweWords["StiTextPositionRightTop"] = StiLocalization.Get("PropertyEnum", "StiTextPositionRightTop");
            lweWords["StiTextPositionRightBottom"] = StiLocalization.Get("PropertyEnum", "StiTextPositionRightBottom");
            // 'MaxValue' and 'MinValue' are separate keys from 'Maximum' and 'Minimum', which are
            // set later from other PropertyMain entries.
            lweWords["MaxValue"] = StiLocalization.Get("PropertyMain", "MaxValue");
            lweWords["MinValue"] = StiLocalization.Get("PropertyMain", "MinValue");
            lweWords["StripBrush"] = StiLocalization.Get("PropertyMain", "StripBrush");
            
            lweWords["LargeHeight"] = StiLocalization.Get("PropertyMain", "LargeHeight");
            lweWords["LargeHeightFactor"] = StiLocalization.Get("PropertyMain", "LargeHeightFactor");
            lweWords["ParentColumns"] = StiLocalization.Get("PropertyMain", "ParentColumns");
            lweWords["ChildColumns"] = StiLocalization.Get("PropertyMain", "ChildColumns");
            lweWords["DependentValue"] = StiLocalization.Get("PropertyMain", "DependentValue");
            lweWords["DependentColumn"] = StiLocalization.Get("PropertyMain", "DependentColumn");
            lweWords["Variable"] = StiLocalization.Get("PropertyMain", "Variable");
            
            // 'ImageURL' keeps the entry's capitalisation. Keys are case-sensitive, so a lookup
            // with 'ImageUrl' would not find it.
            lweWords["ImageURL"] = StiLocalization.Get("PropertyMain", "ImageURL");
            // 'TellMeMore' reads the HelpDesigner section rather than PropertyMain.
            lweWords["TellMeMore"] = StiLocalization.Get("HelpDesigner", "TellMeMore");
            
            lweWords["Key"] = StiLocalization.Get("PropertyMain", "Key");
            lweWords["InitBy"] = StiLocalization.Get("PropertyMain", "InitBy");
            // The keys 'From' and 'To' are shorter than their entries 'RangeFrom' and 'RangeTo'.
            lweWords["From"] = StiLocalization.Get("PropertyMain", "RangeFrom");
            lweWords["To"] = StiLocalization.Get("PropertyMain", "RangeTo");
            // The key keeps the 'Label' prefix of the Report entry, so it is 'LabelDefaultValue',
            // not 'DefaultValue'.
            lweWords["LabelDefaultValue"] = StiLocalization.Get("Report", "LabelDefaultValue");
            lweWords["ReadOnly"] = StiLocalization.Get("PropertyMain", "ReadOnly");
            lweWords["RequestFromUser"] = StiLocalization.Get("PropertyMain", "RequestFromUser");
            lweWords["AllowUserValues"] = StiLocalization.Get("PropertyMain", "AllowUserValues");
            lweWords["DataColumns"] = StiLocalization.Get("PropertyMain", "DataColumns");
            lweWords["Items"] = StiLocalization.Get("PropertyMain", "Items");
            lweWords["Keys"] = StiLocalization.Get("PropertyMain", "Keys");

            // FormFormatEditor supplies the mask and date-time format texts. The three date-time
            // type keys below drop the 'Sti' prefix of their enum entries, e.g.
            // 'StiDateTimeTypeDate' becomes key 'DateTimeTypeDate'.
            lweWords["FormatMask"] = StiLocalization.Get("FormFormatEditor", "FormatMask");
            lweWords["DateTimeFormat"] = StiLocalization.Get("FormFormatEditor", "DateTimeFormat");
            lweWords["DateTimeTypeDateAndTime"] = StiLocalization.Get("PropertyEnum", "StiDateTimeTypeDateAndTime");
            lweWords["DateTimeTypeDate"] = StiLocalization.Get("PropertyEnum", "StiDateTimeTypeDate");
            lweWords["DateTimeTypeTime"] = StiLocalization.Get("PropertyEnum", "StiDateTimeTypeTime");

            // 'ConnectionSelectForm' is read from FormTitles, the only line that uses that
            // section.
            lweWords["ConnectionSelectForm"] = StiLocalization.Get("FormTitles", "ConnectionSelectForm");
            
            // Type-mode keys shorten their entries: 'StiTypeModeValue' is stored as 'TypeValue'
            // and 'StiTypeModeNullableValue' as 'TypeNullableValue'.
            lweWords["TypeValue"] = StiLocalization.Get("PropertyEnum", "StiTypeModeValue");
            lweWords["TypeNullableValue"] = StiLocalization.Get("PropertyEnum", "StiTypeModeNullableValue");
            lweWords["TypeRange"] = StiLocalization.Get("PropertyEnum", "StiTypeModeRange");
            lweWords["TypeList"] = StiLocalization.Get("PropertyEnum", "StiTypeModeList");

            // The 'DefaultName' keys hold texts with every space removed, so 'Business Object'
            // would become 'BusinessObject'. Only the ordinary space character is removed; tabs or
            // non-breaking spaces in a translation stay. The plain keys such as 'Category' keep
            // their spaces.
            lweWords["DefaultNameCategory"] = StiLocalization.Get("PropertyMain", "Category").Replace(" ", "");
            lweWords["DefaultNameDataBase"] = StiLocalization.Get("Database", "Connection").Replace(" ", "");
            lweWords["DefaultNameDataSource"] = StiLocalization.Get("PropertyMain", "DataSource").Replace(" ", "");
            lweWords["DefaultNameBusinessObject"] = StiLocalization.Get("PropertyMain", "BusinessObject").Replace(" ", "");
            lweWords["DefaultNameRelation"] = StiLocalization.Get("PropertyMain", "Relation").Replace(" ", "");
            lweWords["DefaultNameColumn"] = StiLocalization.Get("PropertyMain", "Column").Replace(" ", "");
            lweWords["DefaultNameVariable"] = StiLocalization.Get("PropertyMain", "Variable").Replace(" ", "");

            // This second write uses the same entry as the style designer line above, so the
            // stored text does not change. 'Category' on the next line keeps its spaces, unlike
            // 'DefaultNameCategory'.
            lweWords["Description"] = StiLocalization.Get("PropertyMain", "Description");
            lweWords["Category"] = StiLocalization.Get("PropertyMain", "Category");

            // Both 'SelectColumns' and 'WizardSelectColumns' further down read
            // Wizards/SelectColumns, under two keys.
            lweWords["SelectColumns"] = StiLocalization.Get("Wizards", "SelectColumns");
            lweWords["ExpressionNew"] = StiLocalization.Get("FormDictionaryDesigner", "ExpressionNew");
            lweWords["ValueNew"] = StiLocalization.Get("FormDictionaryDesigner", "ValueNew");
            lweWords["RetrieveColumns"] = StiLocalization.Get("FormDictionaryDesigner", "RetrieveColumns");
            lweWords["QueryText"] = StiLocalization.Get("FormDictionaryDesigner", "QueryText");

            // 'Table' holds the SQL source type text. The chart table text is under 'ChartTable'
            // and the component name under 'StiTable', so these three table keys are not
            // interchangeable.
            lweWords["Table"] = StiLocalization.Get("PropertyEnum", "StiSqlSourceTypeTable");
            lweWords["StoredProcedure"] = StiLocalization.Get("PropertyEnum", "StiSqlSourceTypeStoredProcedure");

            // The adapter keys are service-style names ending in 'AdapterService', while each text
            // comes from an Adapters entry with a different name, e.g. 'StiSqlAdapterService'
            // reads 'AdapterSqlConnection'.
            lweWords["StiDataTableAdapterService"] = StiLocalization.Get("Adapters", "AdapterDataTables");
            lweWords["StiOleDbAdapterService"] = StiLocalization.Get("Adapters", "AdapterOleDbConnection");
            lweWords["StiSqlAdapterService"] = StiLocalization.Get("Adapters", "AdapterSqlConnection");
            lweWords["StiOdbcAdapterService"] = StiLocalization.Get("Adapters", "AdapterOdbcConnection");
            // Uses Replace, not string.Format, to fill the placeholder. Every exact '{0}' becomes
            // the literal name, so a text '{0} Connection' would become that name followed by '
            // Connection'. Stray or other-numbered braces are left as they are and never throw,
            // unlike the Format calls used for the preview keys.
            lweWords["StiMSAccessAdapterService"] = StiLocalization.Get("Adapters", "AdapterConnection").Replace("{0}", "MS Access");
            lweWords["StiDBaseAdapterService"] = StiLocalization.Get("Adapters", "AdapterDBaseFiles");
            lweWords["StiMySqlAdapterService"] = StiLocalization.Get("Adapters", "AdapterMySQLConnection");
            lweWords["StiCrossTabAdapterService"] = StiLocalization.Get("Adapters", "AdapterCrossTabDataSource");
            lweWords["StiCsvAdapterService"] = StiLocalization.Get("Adapters", "AdapterCsvFiles");
            lweWords["StiDataViewAdapterService"] = StiLocalization.Get("Adapters", "AdapterDataViews");
            lweWords["StiUserAdapterService"] = StiLocalization.Get("Adapters", "AdapterUserSources");
            lweWords["StiBusinessObjectAdapterService"] = StiLocalization.Get("Adapters", "AdapterBusinessObjects");
            lweWords["StiVirtualAdapterService"] = StiLocalization.Get("Adapters", "AdapterVirtualSource");
            
            lweWords["BusinessObjects"] = StiLocalization.Get("Report", "BusinessObjects");
            lweWords["DataSources"] = StiLocalization.Get("PropertyMain", "DataSources");
            lweWords["VariableEdit"] = StiLocalization.Get("FormDictionaryDesigner", "VariableEdit");
            // 'VariableNew' is overwritten later by the MainMenu entry 'menuEditVariableNew' with
            // '...' removed, so the table ends up with the menu text, not this
            // FormDictionaryDesigner text. The same happens to 'CategoryNew', 'DataSourceNew',
            // 'CalcColumnNew', 'RelationNew' and 'ColumnNew' in this block.
            lweWords["VariableNew"] = StiLocalization.Get("FormDictionaryDesigner", "VariableNew");
            lweWords["CategoryEdit"] = StiLocalization.Get("FormDictionaryDesigner", "CategoryEdit");
            lweWords["CategoryNew"] = StiLocalization.Get("FormDictionaryDesigner", "CategoryNew");
            lweWords["BusinessObjectEdit"] = StiLocalization.Get("FormDictionaryDesigner", "BusinessObjectEdit");
            // 'BusinessObjectNew' is not overwritten: the later menu text goes to a different key,
            // 'NewBusinessObject', so both business-object texts stay in the table.
            lweWords["BusinessObjectNew"] = StiLocalization.Get("FormDictionaryDesigner", "NewBusinessObject");
            lweWords["DataSourceEdit"] = StiLocalization.Get("FormDictionaryDesigner", "DataSourceEdit");
            lweWords["DataSourceNew"] = StiLocalization.Get("FormDictionaryDesigner", "DataSourceNew");
            // 'DesignerTitle' reads the lower-case entry 'title' of FormDesigner. Entry names are
            // passed exactly as written, case included.
            lweWords["DesignerTitle"] = StiLocalization.Get("FormDesigner", "title");
            lweWords["Value"] = StiLocalization.Get("PropertyMain", "Value");
            lweWords["CalcColumnNew"] = StiLocalization.Get("FormDictionaryDesigner", "CalcColumnNew");
            lweWords["CalcColumnEdit"] = StiLocalization.Get("FormDictionaryDesigner", "CalcColumnEdit");
            lweWords["ChildDataSource"] = StiLocalization.Get("PropertyMain", "ChildSource");
            lweWords["ParentDataSource"] = StiLocalization.Get("PropertyMain", "ParentSource");
            lweWords["RelationNew"] = StiLocalization.Get("FormDictionaryDesigner", "RelationNew");
            lweWords["RelationEdit"] = StiLocalization.Get("FormDictionaryDesigner", "RelationEdit");
            lweWords["ColumnEdit"] = StiLocalization.Get("FormDictionaryDesigner", "ColumnEdit");
            lweWords["ColumnNew"] = StiLocalization.Get("FormDictionaryDesigner", "ColumnNew");
            lweWords["Relation"] = StiLocalization.Get("PropertyMain", "Relation");
            lweWords["NameInSource"] = StiLocalization.Get("PropertyMain", "NameInSource");
            // The key capitalises 'Qn', while the Questions entry is 'qnRemove'.
            lweWords["QnRemove"] = StiLocalization.Get("Questions", "qnRemove");
            lweWords["BusinessObject"] = StiLocalization.Get("PropertyMain", "BusinessObject");
            lweWords["Variables"] = StiLocalization.Get("PropertyMain", "Variables");

            // 'DatabaseConnection' takes Database/Database and 'XmlDataConnection' takes
            // Database/DatabaseXml. The plain 'Connection' key below reads Database/Connection.
            lweWords["DatabaseConnection"] = StiLocalization.Get("Database", "Database");
            lweWords["XmlDataConnection"] = StiLocalization.Get("Database", "DatabaseXml");
            
            lweWords["Connection"] = StiLocalization.Get("Database", "Connection");
            lweWords["EditConnection"] = StiLocalization.Get("FormDatabaseEdit", "EditConnection");
            lweWords["NewConnection"] = StiLocalization.Get("FormDatabaseEdit", "NewConnection");
            lweWords["XmlEdit"] = StiLocalization.Get("FormDatabaseEdit", "XmlEdit");
            lweWords["XmlNew"] = StiLocalization.Get("FormDatabaseEdit", "XmlNew");
            lweWords["PathData"] = StiLocalization.Get("FormDatabaseEdit", "PathData");
            lweWords["PathSchema"] = StiLocalization.Get("FormDatabaseEdit", "PathSchema");
            lweWords["ConnectionString"] = StiLocalization.Get("FormDatabaseEdit", "ConnectionString");
            lweWords["PromptUserNameAndPassword"] = StiLocalization.Get("FormDatabaseEdit", "PromptUserNameAndPassword");

            // Menu texts with every '...' removed, so 'New Data Source...' would become 'New Data
            // Source'. These lines run after the dictionary block, so their texts are the final
            // values of the keys they share with it. 'ConnectionNew' and 'ParameterNew' are set
            // only here.
            lweWords["ConnectionNew"] = StiLocalization.Get("MainMenu", "menuEditConnectionNew").Replace("...", "");
            lweWords["DataSourceNew"] = StiLocalization.Get("MainMenu", "menuEditDataSourceNew").Replace("...", "");
            lweWords["ColumnNew"] = StiLocalization.Get("MainMenu", "menuEditColumnNew").Replace("...", "");
            lweWords["CalcColumnNew"] = StiLocalization.Get("MainMenu", "menuEditCalcColumnNew").Replace("...", "");
            lweWords["ParameterNew"] = StiLocalization.Get("MainMenu", "menuEditDataParameterNew").Replace("...", "");
            lweWords["RelationNew"] = StiLocalization.Get("MainMenu", "menuEditRelationNew").Replace("...", "");
            lweWords["CategoryNew"] = StiLocalization.Get("MainMenu", "menuEditCategoryNew").Replace("...", "");
            lweWords["VariableNew"] = StiLocalization.Get("MainMenu", "menuEditVariableNew").Replace("...", "");
            // 'NewBusinessObject' is a different key from 'BusinessObjectNew', so this line adds a
            // key instead of replacing one.
            lweWords["NewBusinessObject"] = StiLocalization.Get("MainMenu", "menuEditBusinessObjectNew").Replace("...", "");
            // Button texts for 'Up' and 'Down'. Separate 'MoveUp' and 'MoveDown' keys come later
            // from the QueryBuilder section.
            lweWords["Up"] = StiLocalization.Get("Buttons", "Up");
            lweWords["Down"] = StiLocalization.Get("Buttons", "Down");
            lweWords["DictionaryNewItem"] = StiLocalization.Get("FormDictionaryDesigner", "NewItem");
            lweWords["Dictionary"] = StiLocalization.Get("Panels", "Dictionary");
            // Only '&' is removed from the exit menu text; a trailing '...' would stay.
            lweWords["Exit"] = StiLocalization.Get("MainMenu", "menuFileExit").Replace("&", "");
            // The key 'ResizeWindow' reads PropertyMain/Resize.
            lweWords["ResizeWindow"] = StiLocalization.Get("PropertyMain", "Resize");

            // Each 'Watermark' help text is a separate HelpDesigner entry, not derived from the
            // plain font-style text.
            lweWords["FontStyleBold"] = StiLocalization.Get("HelpDesigner", "FontStyleBold");
            lweWords["FontStyleItalic"] = StiLocalization.Get("HelpDesigner", "FontStyleItalic");
            lweWords["FontStyleUnderline"] = StiLocalization.Get("HelpDesigner", "FontStyleUnderline");
            lweWords["FontStyleBoldWatermark"] = StiLocalization.Get("HelpDesigner", "FontStyleBoldWatermark");
            lweWords["FontStyleItalicWatermark"] = StiLocalization.Get("HelpDesigner", "FontStyleItalicWatermark");
            lweWords["FontStyleUnderlineWatermark"] = StiLocalization.Get("HelpDesigner", "FontStyleUnderlineWatermark");

            // HelpDesigner texts stored under keys with a 'Help' suffix. This keeps them apart
            // from the plain 'Margins', 'Orientation' and 'Columns' keys set later from
            // PropertyMain.
            lweWords["TextFormatHelp"] = StiLocalization.Get("HelpDesigner", "TextFormat");
            lweWords["MarginsHelp"] = StiLocalization.Get("HelpDesigner", "Margins");
            lweWords["OrientationHelp"] = StiLocalization.Get("HelpDesigner", "Orientation");
            lweWords["PageSizeHelp"] = StiLocalization.Get("HelpDesigner", "PageSize");
            lweWords["ColumnsHelp"] = StiLocalization.Get("HelpDesigner", "Columns");

            lweWords["BlankReport"] = StiLocalization.Get("Wizards", "BlankReport");
            lweWords["StandardReport"] = StiLocalization.Get("Wizards", "StandardReport");
            lweWords["MasterDetailReport"] = StiLocalization.Get("Wizards", "MasterDetailReport");
            
            // Wizard step texts are prefixed 'Wizard'. 'WizardTitle' reads the lower-case entry
            // 'title' of Wizards, which is distinct from the FormDesigner 'title' behind
            // 'DesignerTitle'.
            lweWords["WizardTitle"] = StiLocalization.Get("Wizards", "title");
            lweWords["WizardDataSource"] = StiLocalization.Get("Wizards", "DataSource");
            lweWords["WizardLayout"] = StiLocalization.Get("Wizards", "Layout");
            lweWords["WizardColumnsOrder"] = StiLocalization.Get("Wizards", "ColumnsOrder");
            lweWords["WizardSelectColumns"] = StiLocalization.Get("Wizards", "SelectColumns");
            lweWords["WizardGroups"] = StiLocalization.Get("Wizards", "Groups");
            lweWords["WizardTotals"] = StiLocalization.Get("Wizards", "Totals");

            // The wizard's navigation buttons lose every '&', so '&Next' would become 'Next'.
            lweWords["ButtonFinish"] = StiLocalization.Get("Wizards", "ButtonFinish").Replace("&", "");
            lweWords["ButtonBack"] = StiLocalization.Get("Wizards", "ButtonBack").Replace("&", "");
            lweWords["ButtonNext"] = StiLocalization.Get("Wizards", "ButtonNext").Replace("&", "");

            // The keys capitalise 'Info', while the Wizards entries start with a lower-case
            // 'info'.
            lweWords["InfoDataSources"] = StiLocalization.Get("Wizards", "infoDataSources");
            lweWords["InfoDataSource"] = StiLocalization.Get("Wizards", "infoDataSource");
            lweWords["InfoSelectColumns"] = StiLocalization.Get("Wizards", "infoSelectColumns");
            lweWords["InfoColumnsOrder"] = StiLocalization.Get("Wizards", "infoColumnsOrder");
            lweWords["InfoFilters"] = StiLocalization.Get("Wizards", "infoFilters");
            lweWords["InfoSort"] = StiLocalization.Get("Wizards", "infoSort");
            lweWords["InfoLayout"] = StiLocalization.Get("Wizards", "infoLayout");
            lweWords["InfoGroups"] = StiLocalization.Get("Wizards", "infoGroups");
            lweWords["InfoTotals"] = StiLocalization.Get("Wizards", "infoTotals");
            // 'MarkAll' and 'Reset' get the 'Wizard' prefix and lose every '&'.
            lweWords["WizardMarkAll"] = StiLocalization.Get("Wizards", "MarkAll").Replace("&", "");
            lweWords["WizardReset"] = StiLocalization.Get("Wizards", "Reset").Replace("&", "");

            lweWords["Function"] = StiLocalization.Get("PropertyMain", "Function");
            lweWords["Unit"] = StiLocalization.Get("PropertyMain", "Unit");
            lweWords["Language"] = StiLocalization.Get("PropertyMain", "Language");

            lweWords["WizardThemes"] = StiLocalization.Get("Wizards", "Themes");
            lweWords["InfoThemes"] = StiLocalization.Get("Wizards", "infoThemes");

            lweWords["Relations"] = StiLocalization.Get("PropertyMain", "Relations");

            lweWords["OddStyle"] = StiLocalization.Get("PropertyMain", "OddStyle");
            lweWords["EvenStyle"] = StiLocalization.Get("PropertyMain", "EvenStyle");
            lweWords["Sides"] = StiLocalization.Get("PropertyMain", "Sides");

            lweWords["Properties"] = StiLocalization.Get("Panels", "Properties");
            // 'Appearance' drops the 'Category' suffix of its entry. 'HorizontalAlignment' and
            // 'VerticalAlignment' are longer than their entries 'HorAlignment' and
            // 'VertAlignment'.
            lweWords["Appearance"] = StiLocalization.Get("PropertyCategory", "AppearanceCategory");
            lweWords["Brush"] = StiLocalization.Get("PropertyMain", "Brush");
            lweWords["ComponentStyle"] = StiLocalization.Get("PropertyMain", "ComponentStyle");
            lweWords["HorizontalAlignment"] = StiLocalization.Get("PropertyMain", "HorAlignment");
            lweWords["VerticalAlignment"] = StiLocalization.Get("PropertyMain", "VertAlignment");

            // 'TextAdditional', 'ImageAdditional' and 'BarCodeAdditional' are each written again
            // later from the same entries, so the repeats do not change their values.
            lweWords["TextAdditional"] = StiLocalization.Get("PropertyCategory", "TextAdditionalCategory");
            lweWords["ImageAdditional"] = StiLocalization.Get("PropertyCategory", "ImageAdditionalCategory");
            lweWords["PageAdditional"] = StiLocalization.Get("PropertyCategory", "PageAdditionalCategory");
            lweWords["BarCode"] = StiLocalization.Get("PropertyCategory", "BarCodeCategory");
            lweWords["BarCodeAdditional"] = StiLocalization.Get("PropertyCategory", "BarCodeAdditionalCategory");
            // 'BorderColor' is replaced later by HelpDesigner/BorderColor, so the table returns
            // that help text under this key. This PropertyMain text stays reachable only through
            // 'ChartBorderColor', which reads the same entry.
            lweWords["BorderColor"] = StiLocalization.Get("PropertyMain", "BorderColor");
            lweWords["SubReport"] = StiLocalization.Get("PropertyCategory", "SubReportCategory");
            lweWords["ZipCode"] = StiLocalization.Get("PropertyCategory", "ZipCodeCategory");
            lweWords["CheckCategory"] = StiLocalization.Get("PropertyCategory", "CheckCategory");
            lweWords["CrossTab"] = StiLocalization.Get("PropertyCategory", "CrossTabCategory");
            lweWords["Filters"] = StiLocalization.Get("PropertyMain", "Filters");
            lweWords["StopBeforePrint"] = StiLocalization.Get("PropertyMain", "StopBeforePrint");

            lweWords["TitleBeforeHeader"] = StiLocalization.Get("PropertyMain", "TitleBeforeHeader");
            lweWords["ImageRotation"] = StiLocalization.Get("PropertyMain", "ImageRotation");
            lweWords["EmptyValue"] = StiLocalization.Get("PropertyMain", "EmptyValue");
            lweWords["PrintIfEmpty"] = StiLocalization.Get("PropertyMain", "PrintIfEmpty");
            lweWords["Wrap"] = StiLocalization.Get("PropertyMain", "Wrap");
            lweWords["WrapGap"] = StiLocalization.Get("PropertyMain", "WrapGap");
            // The key 'PrintTitle' reads 'PrintTitleOnAllPages'.
            lweWords["PrintTitle"] = StiLocalization.Get("PropertyMain", "PrintTitleOnAllPages");
            // 'Hierarchical' drops the 'Category' suffix of its PropertyCategory entry.
            lweWords["Hierarchical"] = StiLocalization.Get("PropertyCategory", "HierarchicalCategory");
            lweWords["KeyDataColumn"] = StiLocalization.Get("PropertyMain", "KeyDataColumn");
            lweWords["MasterKeyDataColumn"] = StiLocalization.Get("PropertyMain", "MasterKeyDataColumn");
            lweWords["ParentValue"] = StiLocalization.Get("PropertyMain", "ParentValue");
            lweWords["Indent"] = StiLocalization.Get("PropertyMain", "Indent");
            lweWords["Headers"] = StiLocalization.Get("PropertyMain", "Headers");
            lweWords["Footers"] = StiLocalization.Get("PropertyMain", "Footers");

            lweWords["Name"] = StiLocalization.Get("PropertyMain", "Name");
            lweWords["Alias"] = StiLocalization.Get("PropertyMain", "Alias");
            lweWords["DesignCategory"] = StiLocalization.Get("PropertyCategory", "DesignCategory");

            // The undo and redo menu texts lose every '&'.
            lweWords["Undo"] = StiLocalization.Get("MainMenu", "menuEditUndo").Replace("&", "");
            lweWords["Redo"] = StiLocalization.Get("MainMenu", "menuEditRedo").Replace("&", "");

            // The viewer's loading text without '...', so 'Loading...' would become 'Loading'.
            lweWords["Loading"] = StiLocalization.Get("A_WebViewer", "Loading").Replace("...", "");
            // 'RemoveImage' comes from an enum entry rather than a menu or button text.
            lweWords["RemoveImage"] = StiLocalization.Get("PropertyEnum", "StiImageProcessingDuplicatesTypeRemoveImage");
            // Only '...' is removed here; an '&' in the text would stay.
            lweWords["LoadImage"] = StiLocalization.Get("FormDesigner", "LoadImage").Replace("...", "");
            // 'OpenError' reads the DesignerFx entry 'CanNotLoadThisReportTemplate'.
            lweWords["OpenError"] = StiLocalization.Get("DesignerFx", "CanNotLoadThisReportTemplate");
            lweWords["Synchronize"] = StiLocalization.Get("FormDictionaryDesigner", "Synchronize");
            lweWords["Actions"] = StiLocalization.Get("FormDictionaryDesigner", "Actions");
            lweWords["Zoom"] = StiLocalization.Get("FormViewer", "Zoom");

            // 'Yes' and 'No' read the same FormFormatEditor entries as 'NameYes' and 'NameNo'
            // below, so two keys hold each text.
            lweWords["Yes"] = StiLocalization.Get("FormFormatEditor", "nameYes");
            lweWords["No"] = StiLocalization.Get("FormFormatEditor", "nameNo");
            lweWords["SaveChanges"] = StiLocalization.Get("Questions", "qnSaveChanges");

            // 'Designer' reads the Services entry 'categoryDesigner', not a FormDesigner entry.
            lweWords["Designer"] = StiLocalization.Get("Services", "categoryDesigner");

            // Rotation keys drop the 'StiImage' prefix of the enum entries, e.g.
            // 'StiImageRotationRotate90CW' becomes 'RotationRotate90CW'.
            lweWords["RotationNone"] = StiLocalization.Get("PropertyEnum", "StiImageRotationNone");
            lweWords["RotationRotate90CW"] = StiLocalization.Get("PropertyEnum", "StiImageRotationRotate90CW");
            lweWords["RotationRotate90CCW"] = StiLocalization.Get("PropertyEnum", "StiImageRotationRotate90CCW");
            lweWords["RotationRotate180"] = StiLocalization.Get("PropertyEnum", "StiImageRotationRotate180");
            lweWords["RotationFlipHorizontal"] = StiLocalization.Get("PropertyEnum", "StiImageRotationFlipHorizontal");
            lweWords["RotationFlipVertical"] = StiLocalization.Get("PropertyEnum", "StiImageRotationFlipVertical");

            // The localized text is used as a composite format string with one argument, so
            // 'Preview as {0}' would give 'Preview as PDF'. A text with no '{0}' is stored
            // unchanged. A text with an unpaired brace or an index above 0 makes string.Format
            // throw FormatException, which ends the whole method. The same entry is read once per
            // format name.
            lweWords["PreviewAsPDF"] = string.Format(StiLocalization.Get("DesignerFx", "PreviewAs"), "PDF");
            lweWords["PreviewAsHTML"] = string.Format(StiLocalization.Get("DesignerFx", "PreviewAs"), "HTML");
            
            // Page navigation texts, mostly from the web viewer section; 'PrevPage' reads
            // 'PreviousPage'.
            lweWords["Navigation"] = StiLocalization.Get("PropertyCategory", "NavigationCategory");
            lweWords["FirstPage"] = StiLocalization.Get("A_WebViewer", "FirstPage");
            lweWords["PrevPage"] = StiLocalization.Get("A_WebViewer", "PreviousPage");
            lweWords["NextPage"] = StiLocalization.Get("A_WebViewer", "NextPage");
            lweWords["LastPage"] = StiLocalization.Get("A_WebViewer", "LastPage");
            lweWords["WholeReport"] = StiLocalization.Get("A_WebViewer", "WholeReport");
            lweWords["OnePage"] = StiLocalization.Get("A_WebViewer", "OnePage");
            lweWords["PageOf"] = StiLocalization.Get("A_WebViewer", "PageOf");
            lweWords["ViewMode"] = StiLocalization.Get("FormViewer", "ViewMode");

            // Filter condition keys drop the 'StiFilterCondition' prefix of their enum entries,
            // e.g. 'StiFilterConditionBetween' becomes 'Between'.
            lweWords["EqualTo"] = StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo");
			lweWords["NotEqualTo"] = StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo");
			lweWords["Containing"] = StiLocalization.Get("PropertyEnum", "StiFilterConditionContaining");
			lweWords["NotContaining"] = StiLocalization.Get("PropertyEnum", "StiFilterConditionNotContaining");
			lweWords["BeginningWith"] = StiLocalization.Get("PropertyEnum", "StiFilterConditionBeginningWith");
			lweWords["EndingWith"] = StiLocalization.Get("PropertyEnum", "StiFilterConditionEndingWith");
			lweWords["Between"] = StiLocalization.Get("PropertyEnum", "StiFilterConditionBetween");
			lweWords["NotBetween"] = StiLocalization.Get("PropertyEnum", "StiFilterConditionNotBetween");
			lweWords["GreaterThan"] = StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThan");
			lweWords["GreaterThanOrEqualTo"] = StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThanOrEqualTo");
			lweWords["LessThan"] = StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThan");
			lweWords["LessThanOrEqualTo"] = StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThanOrEqualTo");

			// 'StiFilterItemValue' is stored as 'FilterValue', while the data type keys drop only
			// the 'Sti' prefix, e.g. 'FilterDataTypeNumeric'.
			lweWords["FilterValue"] = StiLocalization.Get("PropertyEnum", "StiFilterItemValue");
			lweWords["FilterExpression"] = StiLocalization.Get("PropertyEnum", "StiFilterItemExpression");

			lweWords["FilterDataTypeNumeric"] = StiLocalization.Get("PropertyEnum", "StiFilterDataTypeNumeric");
			lweWords["FilterDataTypeString"] = StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString");
			lweWords["FilterDataTypeDateTime"] = StiLocalization.Get("PropertyEnum", "StiFilterDataTypeDateTime");
			lweWords["FilterDataTypeBoolean"] = StiLocalization.Get("PropertyEnum", "StiFilterDataTypeBoolean");
			lweWords["FilterDataTypeExpression"] = StiLocalization.Get("PropertyEnum", "StiFilterDataTypeExpression");

			// Filter engine keys drop the whole enum prefix, leaving 'ReportEngine' and
			// 'SQLQuery'.
			lweWords["ReportEngine"] = StiLocalization.Get("PropertyEnum", "StiFilterEngineReportEngine");
			lweWords["SQLQuery"] = StiLocalization.Get("PropertyEnum", "StiFilterEngineSQLQuery");

		    lweWords["FieldIs"] = StiLocalization.Get("PropertyMain", "FieldIs");

            
			lweWords["DataType"] = StiLocalization.Get("PropertyMain", "DataType");
            lweWords["Column"] = StiLocalization.Get("PropertyMain", "Column");
            lweWords["ReportName"] = StiLocalization.Get("PropertyMain", "ReportName");
            lweWords["Type"] = StiLocalization.Get("PropertyMain", "Type");

			// 'FilterAnd' and 'FilterOr' read enum entries, while 'FilterOn' reads a PropertyMain
			// entry.
			lweWords["FilterAnd"] = StiLocalization.Get("PropertyEnum", "StiFilterModeAnd");
			lweWords["FilterOr"] = StiLocalization.Get("PropertyEnum", "StiFilterModeOr");
			lweWords["FilterOn"] = StiLocalization.Get("PropertyMain", "FilterOn");


			lweWords["Filter"] =StiLocalization.Get("PropertyMain", "Filter");

            // Band dialog texts: the add and remove entries lose every '&', while 'NoFilters' and
            // 'NoSort' are stored as returned.
            lweWords["NoFilters"] = StiLocalization.Get("FormBand", "NoFilters");
            lweWords["AddFilter"] = StiLocalization.Get("FormBand", "AddFilter").Replace("&", "");
            lweWords["RemoveFilter"] = StiLocalization.Get("FormBand", "RemoveFilter").Replace("&", "");

            lweWords["NoSort"] = StiLocalization.Get("FormBand", "NoSort");
            // 'SortBy' is overwritten further down by PropertyMain/SortBy, so this FormBand text
            // does not remain in the returned table.
            lweWords["SortBy"] = StiLocalization.Get("FormBand", "SortBy");
            lweWords["Sort"] = StiLocalization.Get("PropertyMain", "Sort");
            lweWords["AddSort"] = StiLocalization.Get("FormBand", "AddSort").Replace("&", "");
			lweWords["RemoveSort"] = StiLocalization.Get("FormBand", "RemoveSort").Replace("&", "");
            
			// 'Edit' reads the QueryBuilder section.
			lweWords["Edit"] = StiLocalization.Get("QueryBuilder", "Edit");

			lweWords["SortDirection"] = StiLocalization.Get("PropertyMain", "SortDirection");
			lweWords["SummarySortDirection"] = StiLocalization.Get("PropertyMain", "SummarySortDirection");
			lweWords["SummaryExpression"] = StiLocalization.Get("PropertyMain", "SummaryExpression");
			lweWords["SummaryType"] = StiLocalization.Get("PropertyMain", "SummaryType");

			lweWords["SortDirectionAsc"] = StiLocalization.Get("PropertyEnum", "StiSortDirectionAsc");
			lweWords["SortDirectionDesc"] = StiLocalization.Get("PropertyEnum", "StiSortDirectionDesc");
			lweWords["SortDirectionNone"] = StiLocalization.Get("PropertyEnum", "StiSortDirectionNone");
            
			// Value names with the suffixes Open, Close, High, Low and End. The DataColumn and
			// ListOf groups below use the same suffixes, with one key per suffix in each group.
			lweWords["Argument"] = StiLocalization.Get("PropertyMain", "Argument");
			lweWords["Weight"] = StiLocalization.Get("PropertyMain", "Weight");
			lweWords["ValueOpen"] = StiLocalization.Get("PropertyMain", "ValueOpen");
			lweWords["ValueClose"] = StiLocalization.Get("PropertyMain", "ValueClose");
			lweWords["ValueHigh"] = StiLocalization.Get("PropertyMain", "ValueHigh");
			lweWords["ValueLow"] = StiLocalization.Get("PropertyMain", "ValueLow");
			lweWords["ValueEnd"] = StiLocalization.Get("PropertyMain", "ValueEnd");

			lweWords["ArgumentDataColumn"] = StiLocalization.Get("PropertyMain", "ArgumentDataColumn");
			lweWords["WeightDataColumn"] = StiLocalization.Get("PropertyMain", "WeightDataColumn");
			lweWords["ValueDataColumn"] = StiLocalization.Get("PropertyMain", "ValueDataColumn");
			lweWords["ValueDataColumnOpen"] = StiLocalization.Get("PropertyMain", "ValueDataColumnOpen");
			lweWords["ValueDataColumnClose"] = StiLocalization.Get("PropertyMain", "ValueDataColumnClose");
			lweWords["ValueDataColumnHigh"] = StiLocalization.Get("PropertyMain", "ValueDataColumnHigh");
			lweWords["ValueDataColumnLow"] = StiLocalization.Get("PropertyMain", "ValueDataColumnLow");
			lweWords["ValueDataColumnEnd"] = StiLocalization.Get("PropertyMain", "ValueDataColumnEnd");

			lweWords["ListOfArguments"] = StiLocalization.Get("PropertyMain", "ListOfArguments");
			lweWords["ListOfWeights"] = StiLocalization.Get("PropertyMain", "ListOfWeights");
			lweWords["ListOfValues"] = StiLocalization.Get("PropertyMain", "ListOfValues");
			lweWords["ListOfValuesOpen"] = StiLocalization.Get("PropertyMain", "ListOfValuesOpen");
			lweWords["ListOfValuesClose"] = StiLocalization.Get("PropertyMain", "ListOfValuesClose");
			lweWords["ListOfValuesHigh"] = StiLocalization.Get("PropertyMain", "ListOfValuesHigh");
			lweWords["ListOfValuesLow"] = StiLocalization.Get("PropertyMain", "ListOfValuesLow");
			lweWords["ListOfValuesEnd"] = StiLocalization.Get("PropertyMain", "ListOfValuesEnd");

			lweWords["Format"] = StiLocalization.Get("PropertyMain", "Format");
			// Replaces the FormBand 'SortBy' text set earlier, so this PropertyMain text is the
			// one returned. Moving this line above the earlier one would reverse which text wins.
			lweWords["SortBy"] = StiLocalization.Get("PropertyMain", "SortBy");
			lweWords["AutoSeriesKeyDataColumn"] = StiLocalization.Get("PropertyMain", "AutoSeriesKeyDataColumn");
			lweWords["AutoSeriesColorDataColumn"] = StiLocalization.Get("PropertyMain", "AutoSeriesColorDataColumn");
			lweWords["AutoSeriesTitleDataColumn"] = StiLocalization.Get("PropertyMain", "AutoSeriesTitleDataColumn");
			// 'ChartBorderColor' reads the same PropertyMain entry as the earlier, overwritten
			// 'BorderColor'. 'BorderWidth' on the next line reads PropertyMain/Width, the same
			// entry as the plain 'Width' key.
			lweWords["ChartBorderColor"] = StiLocalization.Get("PropertyMain", "BorderColor");
			lweWords["BorderWidth"] = StiLocalization.Get("PropertyMain", "Width");
			lweWords["BrushNegative"] = StiLocalization.Get("PropertyMain", "BrushNegative");
			lweWords["ShowShadow"] = StiLocalization.Get("PropertyMain", "ShowShadow");
			// Series-label source keys drop 'StiShow' from their enum entries.
			lweWords["SeriesLabelsFromChart"] = StiLocalization.Get("PropertyEnum", "StiShowSeriesLabelsFromChart");
			lweWords["SeriesLabelsFromSeries"] = StiLocalization.Get("PropertyEnum", "StiShowSeriesLabelsFromSeries");
			lweWords["AllowApplyStyle"] = StiLocalization.Get("PropertyMain", "AllowApplyStyle");
			lweWords["AllowApplyBrushNegative"] = StiLocalization.Get("PropertyMain", "AllowApplyBrushNegative");
			lweWords["AllowApplyColorNegative"] = StiLocalization.Get("PropertyMain", "AllowApplyColorNegative");
			lweWords["AllowApplyBorderColor"] = StiLocalization.Get("PropertyMain", "AllowApplyBorderColor");
			lweWords["AllowApplyBrush"] = StiLocalization.Get("PropertyMain", "AllowApplyBrush");
			lweWords["ShowInLegend"] = StiLocalization.Get("PropertyMain", "ShowInLegend");
			lweWords["ShowSeriesLabels"] = StiLocalization.Get("PropertyMain", "ShowSeriesLabels");
			lweWords["ShowZeros"] = StiLocalization.Get("PropertyMain", "ShowZeros");
			lweWords["Title"] = StiLocalization.Get("PropertyMain", "Title");
			lweWords["ShowNulls"] = StiLocalization.Get("PropertyMain", "ShowNulls");
			lweWords["Diameter"] = StiLocalization.Get("PropertyMain", "Diameter");
			lweWords["StiSeriesYAxisLeftYAxis"] = StiLocalization.Get("PropertyEnum", "StiSeriesYAxisLeftYAxis");
			lweWords["StiSeriesYAxisRightYAxis"] = StiLocalization.Get("PropertyEnum", "StiSeriesYAxisRightYAxis");
			lweWords["Lighting"] = StiLocalization.Get("PropertyMain", "Lighting");
			lweWords["LabelsOffset"] = StiLocalization.Get("PropertyMain", "LabelsOffset");
			lweWords["LineColor"] = StiLocalization.Get("PropertyMain", "LineColor");
			lweWords["LineColorNegative"] = StiLocalization.Get("PropertyMain", "LineColorNegative");
			lweWords["LineStyle"] = StiLocalization.Get("PropertyMain", "LineStyle");
			lweWords["LineWidth"] = StiLocalization.Get("PropertyMain", "LineWidth");
			lweWords["TopmostLine"] = StiLocalization.Get("PropertyMain", "TopmostLine");
			lweWords["CutPieList"] = StiLocalization.Get("PropertyMain", "CutPieList");
			lweWords["Distance"] = StiLocalization.Get("PropertyMain", "Distance");
			lweWords["PointAtCenter"] = StiLocalization.Get("PropertyMain", "PointAtCenter");
			lweWords["Tension"] = StiLocalization.Get("PropertyMain", "Tension");
			// The plain 'YAxis' reads the same entry as 'Area_YAxis' from the loop.
			lweWords["YAxis"] = StiLocalization.Get("PropertyMain", "YAxis");
			lweWords["StartAngle"] = StiLocalization.Get("PropertyMain", "StartAngle");
			lweWords["Visible"] = StiLocalization.Get("PropertyMain", "Visible");
			lweWords["Step"] = StiLocalization.Get("PropertyMain", "Step");
			lweWords["AllowSeries"] = StiLocalization.Get("PropertyMain", "AllowSeries");
			lweWords["AllowSeriesElements"] = StiLocalization.Get("PropertyMain", "AllowSeriesElements");
			lweWords["DrillDownEnabled"] = StiLocalization.Get("PropertyMain", "DrillDownEnabled");
			lweWords["DrillDownPage"] = StiLocalization.Get("PropertyMain", "DrillDownPage");
			lweWords["DrillDownReport"] = StiLocalization.Get("PropertyMain", "DrillDownReport");
			lweWords["HyperlinkDataColumn"] = StiLocalization.Get("PropertyMain", "HyperlinkDataColumn");
			lweWords["TagDataColumn"] = StiLocalization.Get("PropertyMain", "TagDataColumn");
			lweWords["ToolTipDataColumn"] = StiLocalization.Get("PropertyMain", "ToolTipDataColumn");
			lweWords["Hyperlink"] = StiLocalization.Get("PropertyMain", "Hyperlink");
			lweWords["Tag"] = StiLocalization.Get("PropertyMain", "Tag");
			lweWords["ToolTip"] = StiLocalization.Get("PropertyMain", "ToolTip");
			lweWords["ListOfHyperlinks"] = StiLocalization.Get("PropertyMain", "ListOfHyperlinks");
			lweWords["ListOfTags"] = StiLocalization.Get("PropertyMain", "ListOfTags");
			lweWords["ListOfToolTips"] = StiLocalization.Get("PropertyMain", "ListOfToolTips");
			lweWords["Count"] = StiLocalization.Get("PropertyMain", "Count");
			lweWords["OthersText"] = StiLocalization.Get("PropertyMain", "OthersText");
			lweWords["ShowOthers"] = StiLocalization.Get("PropertyMain", "ShowOthers");
			lweWords["Mode"] = StiLocalization.Get("PropertyMain", "Mode");
			// Marker shape keys keep the full enum names, including the Star5 to Star8 variants.
			lweWords["StiMarkerTypeRectangle"] = StiLocalization.Get("PropertyEnum", "StiMarkerTypeRectangle");
			lweWords["StiMarkerTypeTriangle"] = StiLocalization.Get("PropertyEnum", "StiMarkerTypeTriangle");
			lweWords["StiMarkerTypeCircle"] = StiLocalization.Get("PropertyEnum", "StiMarkerTypeCircle");
			lweWords["StiMarkerTypeStar5"] = StiLocalization.Get("PropertyEnum", "StiMarkerTypeStar5");
			lweWords["StiMarkerTypeStar6"] = StiLocalization.Get("PropertyEnum", "StiMarkerTypeStar6");
			lweWords["StiMarkerTypeStar7"] = StiLocalization.Get("PropertyEnum", "StiMarkerTypeStar7");
			lweWords["StiMarkerTypeStar8"] = StiLocalization.Get("PropertyEnum", "StiMarkerTypeStar8");
			lweWords["StiMarkerTypeHexagon"] = StiLocalization.Get("PropertyEnum", "StiMarkerTypeHexagon");
			lweWords["ConditionOptions"] = StiLocalization.Get("PropertyMain", "ConditionOptions");
			lweWords["Condition"] = StiLocalization.Get("PropertyMain", "Condition");
			lweWords["CountData"] = StiLocalization.Get("PropertyMain", "CountData");
			lweWords["FilterEngine"] = StiLocalization.Get("PropertyMain", "FilterEngine");
			lweWords["MasterComponent"] = StiLocalization.Get("PropertyMain", "MasterComponent");
			lweWords["Data"] = StiLocalization.Get("PropertyMain", "Data");
			// 'PageColumnBreak' reads its PropertyCategory entry without the 'Category' suffix.
			// The four page and column break keys after it read PropertyMain.
			lweWords["PageColumnBreak"] = StiLocalization.Get("PropertyCategory", "PageColumnBreakCategory");
			lweWords["NewPageBefore"] = StiLocalization.Get("PropertyMain", "NewPageBefore");
			lweWords["NewPageAfter"] = StiLocalization.Get("PropertyMain", "NewPageAfter");
			lweWords["NewColumnBefore"] = StiLocalization.Get("PropertyMain", "NewColumnBefore");
			lweWords["NewColumnAfter"] = StiLocalization.Get("PropertyMain", "NewColumnAfter");
			lweWords["SkipFirst"] = StiLocalization.Get("PropertyMain", "SkipFirst");
			lweWords["SubReportPage"] = StiLocalization.Get("PropertyMain", "SubReportPage");
			lweWords["Ratio"] = StiLocalization.Get("PropertyMain", "Ratio");
			// Six word texts from FormFormatEditor whose keys capitalise the lower-case entries,
			// e.g. 'nameTrue' becomes 'NameTrue'.
			lweWords["NameTrue"] = StiLocalization.Get("FormFormatEditor", "nameTrue");
			lweWords["NameFalse"] = StiLocalization.Get("FormFormatEditor", "nameFalse");
			lweWords["NameYes"] = StiLocalization.Get("FormFormatEditor", "nameYes");
			lweWords["NameNo"] = StiLocalization.Get("FormFormatEditor", "nameNo");
			lweWords["NameOn"] = StiLocalization.Get("FormFormatEditor", "nameOn");
			lweWords["NameOff"] = StiLocalization.Get("FormFormatEditor", "nameOff");
			lweWords["ContourColor"] = StiLocalization.Get("PropertyMain", "ContourColor");
			lweWords["Values"] = StiLocalization.Get("PropertyMain", "Values");
			lweWords["Container"] = StiLocalization.Get("PropertyMain", "Container");
			lweWords["Checked"] = StiLocalization.Get("PropertyMain", "Checked");
			lweWords["StyleForFalse"] = StiLocalization.Get("PropertyMain", "CheckStyleForFalse");
			lweWords["StyleForTrue"] = StiLocalization.Get("PropertyMain", "CheckStyleForTrue");
			lweWords["Editable"] = StiLocalization.Get("PropertyMain", "Editable");
			lweWords["OnlyText"] = StiLocalization.Get("PropertyMain", "OnlyText");
			lweWords["MaxNumberOfLines"] = StiLocalization.Get("PropertyMain", "MaxNumberOfLines");
			lweWords["AllowHtmlTags"] = StiLocalization.Get("PropertyMain", "AllowHtmlTags");
			lweWords["CellWidth"] = StiLocalization.Get("PropertyMain", "CellWidth");
			lweWords["CellHeight"] = StiLocalization.Get("PropertyMain", "CellHeight");
			// 'HorizontalSpacing' and 'VerticalSpacing' read the same entries as 'HorSpacing' and
			// 'VertSpacing' in the first block, giving two keys for each text.
			lweWords["HorizontalSpacing"] = StiLocalization.Get("PropertyMain", "HorSpacing");
			lweWords["VerticalSpacing"] = StiLocalization.Get("PropertyMain", "VertSpacing");
			lweWords["Printable"] = StiLocalization.Get("PropertyMain", "Printable");
			// Print-on choices drop the 'StiPrintOnType' prefix, e.g.
			// 'StiPrintOnTypeExceptLastPage' becomes 'ExceptLastPage'.
			lweWords["AllPages"] = StiLocalization.Get("PropertyEnum", "StiPrintOnTypeAllPages");
			lweWords["ExceptFirstPage"] = StiLocalization.Get("PropertyEnum", "StiPrintOnTypeExceptFirstPage");
			lweWords["ExceptLastPage"] = StiLocalization.Get("PropertyEnum", "StiPrintOnTypeExceptLastPage");
			lweWords["ExceptFirstAndLastPage"] = StiLocalization.Get("PropertyEnum", "StiPrintOnTypeExceptFirstAndLastPage");
			lweWords["OnlyFirstPage"] = StiLocalization.Get("PropertyEnum", "StiPrintOnTypeOnlyFirstPage");
			lweWords["OnlyLastPage"] = StiLocalization.Get("PropertyEnum", "StiPrintOnTypeOnlyLastPage");
			lweWords["OnlyFirstAndLastPage"] = StiLocalization.Get("PropertyEnum", "StiPrintOnTypeOnlyFirstAndLastPage");
			lweWords["PrintOn"] = StiLocalization.Get("PropertyMain", "PrintOn");
			// Check style keys drop 'StiCheckStyle', e.g. 'StiCheckStyleCrossCircle' becomes
			// 'CrossCircle'.
			lweWords["Cross"] = StiLocalization.Get("PropertyEnum", "StiCheckStyleCross");
			lweWords["Check"] = StiLocalization.Get("PropertyEnum", "StiCheckStyleCheck");
			lweWords["CrossRectangle"] = StiLocalization.Get("PropertyEnum", "StiCheckStyleCrossRectangle");
			lweWords["CheckRectangle"] = StiLocalization.Get("PropertyEnum", "StiCheckStyleCheckRectangle");
			lweWords["CrossCircle"] = StiLocalization.Get("PropertyEnum", "StiCheckStyleCrossCircle");
			lweWords["DotCircle"] = StiLocalization.Get("PropertyEnum", "StiCheckStyleDotCircle");
			lweWords["DotRectangle"] = StiLocalization.Get("PropertyEnum", "StiCheckStyleDotRectangle");
			lweWords["NoneCircle"] = StiLocalization.Get("PropertyEnum", "StiCheckStyleNoneCircle");
			lweWords["NoneRectangle"] = StiLocalization.Get("PropertyEnum", "StiCheckStyleNoneRectangle");
			// 'None' is overwritten near the end of the method by PropertyEnum/StiBorderSidesNone,
			// so this check-style text is not the one returned under 'None'.
			lweWords["None"] = StiLocalization.Get("PropertyEnum", "StiCheckStyleNone");
			// 'All' comes from the border-sides enum, which the later 'Left', 'Top', 'Right',
			// 'Bottom' and final 'None' keys also read.
			lweWords["All"] = StiLocalization.Get("PropertyEnum", "StiBorderSidesAll");
			// Shape keys are 'Shape' plus the Shapes entry name, e.g. 'Oval' becomes 'ShapeOval'.
			lweWords["ShapeArrow"] = StiLocalization.Get("Shapes", "Arrow");
			lweWords["ShapeDiagonalDownLine"] = StiLocalization.Get("Shapes", "DiagonalDownLine");
			lweWords["ShapeDiagonalUpLine"] = StiLocalization.Get("Shapes", "DiagonalUpLine");
			lweWords["ShapeHorizontalLine"] = StiLocalization.Get("Shapes", "HorizontalLine");
			lweWords["ShapeLeftAndRightLine"] = StiLocalization.Get("Shapes", "LeftAndRightLine");
			lweWords["ShapeOval"] = StiLocalization.Get("Shapes", "Oval");
			lweWords["ShapeRectangle"] = StiLocalization.Get("Shapes", "Rectangle");
			lweWords["ShapeRoundedRectangle"] = StiLocalization.Get("Shapes", "RoundedRectangle");
			lweWords["ShapeTopAndBottomLine"] = StiLocalization.Get("Shapes", "TopAndBottomLine");
			lweWords["ShapeTriangle"] = StiLocalization.Get("Shapes", "Triangle");
			lweWords["ShapeVerticalLine"] = StiLocalization.Get("Shapes", "VerticalLine");
			lweWords["ShapeComplexArrow"] = StiLocalization.Get("Shapes", "ComplexArrow");
			lweWords["ShapeBentArrow"] = StiLocalization.Get("Shapes", "BentArrow");
			lweWords["ShapeChevron"] = StiLocalization.Get("Shapes", "Chevron");
			lweWords["ShapeDivision"] = StiLocalization.Get("Shapes", "Division");
			lweWords["ShapeEqual"] = StiLocalization.Get("Shapes", "Equal");
			lweWords["ShapeFlowchartCard"] = StiLocalization.Get("Shapes", "FlowchartCard");
			lweWords["ShapeFlowchartCollate"] = StiLocalization.Get("Shapes", "FlowchartCollate");
			lweWords["ShapeFlowchartDecision"] = StiLocalization.Get("Shapes", "FlowchartDecision");
			lweWords["ShapeFlowchartManualInput"] = StiLocalization.Get("Shapes", "FlowchartManualInput");
			lweWords["ShapeFlowchartOffPageConnector"] = StiLocalization.Get("Shapes", "FlowchartOffPageConnector");
			lweWords["ShapeFlowchartPreparation"] = StiLocalization.Get("Shapes", "FlowchartPreparation");
			lweWords["ShapeFlowchartSort"] = StiLocalization.Get("Shapes", "FlowchartSort");
			lweWords["ShapeFrame"] = StiLocalization.Get("Shapes", "Frame");
			lweWords["ShapeMinus"] = StiLocalization.Get("Shapes", "Minus");
			lweWords["ShapeMultiply"] = StiLocalization.Get("Shapes", "Multiply");
			lweWords["ShapeParallelogram"] = StiLocalization.Get("Shapes", "Parallelogram");
			lweWords["ShapePlus"] = StiLocalization.Get("Shapes", "Plus");
			lweWords["ShapeRegularPentagon"] = StiLocalization.Get("Shapes", "RegularPentagon");
			lweWords["ShapeTrapezoid"] = StiLocalization.Get("Shapes", "Trapezoid");
			lweWords["ShapeSnipSameSideCornerRectangle"] = StiLocalization.Get("Shapes", "SnipSameSideCornerRectangle");
			lweWords["ShapeSnipDiagonalSideCornerRectangle"] = StiLocalization.Get("Shapes", "SnipDiagonalSideCornerRectangle");
			// 'Level' reads PropertyMain/NestedLevel, while the style designer key 'NestedLevel'
			// reads Report/LabelNestedLevel.
			lweWords["Level"] = StiLocalization.Get("PropertyMain", "NestedLevel");
			lweWords["DataRelation"] = StiLocalization.Get("PropertyMain", "DataRelation");
			lweWords["DataSource"] = StiLocalization.Get("PropertyMain", "DataSource");
			lweWords["TextEditor"] = StiLocalization.Get("Toolbox", "TextEditor");
			lweWords["Expression"] = StiLocalization.Get("PropertyMain", "Expression");
			lweWords["DataColumn"] = StiLocalization.Get("PropertyMain", "DataColumn");
			lweWords["Position"] = StiLocalization.Get("PropertyMain", "Position");
			lweWords["Behavior"] = StiLocalization.Get("PropertyCategory", "BehaviorCategory");
			lweWords["CanGrow"] = StiLocalization.Get("PropertyMain", "CanGrow");
			lweWords["CanShrink"] = StiLocalization.Get("PropertyMain", "CanShrink");
			lweWords["CanBreak"] = StiLocalization.Get("PropertyMain", "CanBreak");
			lweWords["GrowToHeight"] = StiLocalization.Get("PropertyMain", "GrowToHeight");
			lweWords["AutoWidth"] = StiLocalization.Get("PropertyMain", "AutoWidth");
			// 'Enabled' is written again later from the same entry, with no change in value.
			lweWords["Enabled"] = StiLocalization.Get("PropertyMain", "Enabled");
			lweWords["Code"] = StiLocalization.Get("PropertyMain", "Code");
			lweWords["HideZeros"] = StiLocalization.Get("PropertyMain", "HideZeros");
			lweWords["ContinuousText"] = StiLocalization.Get("PropertyMain", "ContinuousText");
			lweWords["TextAdditional"] = StiLocalization.Get("PropertyCategory", "TextAdditionalCategory");
			lweWords["ImageAdditional"] = StiLocalization.Get("PropertyCategory", "ImageAdditionalCategory");
			// 'Image' reads the image category entry, while 'StiImage' below holds the component
			// name.
			lweWords["Image"] = StiLocalization.Get("PropertyCategory", "ImageCategory");
			lweWords["BarCodeType"] = StiLocalization.Get("PropertyMain", "BarCodeType");
			lweWords["BarCodeAdditional"] = StiLocalization.Get("PropertyCategory", "BarCodeAdditionalCategory");
			lweWords["AutoScale"] = StiLocalization.Get("PropertyMain", "AutoScale");
			lweWords["ShowLabelText"] = StiLocalization.Get("PropertyMain", "ShowLabelText");
			lweWords["ShapeType"] = StiLocalization.Get("PropertyMain", "ShapeType");
			lweWords["Shape"] = StiLocalization.Get("PropertyCategory", "ShapeCategory");
			// Angle keys drop the 'StiAngle' prefix, leaving names such as 'Angle90'.
			lweWords["Angle0"] = StiLocalization.Get("PropertyEnum", "StiAngleAngle0");
			lweWords["Angle45"] = StiLocalization.Get("PropertyEnum", "StiAngleAngle45");
			lweWords["Angle90"] = StiLocalization.Get("PropertyEnum", "StiAngleAngle90");
			lweWords["Angle180"] = StiLocalization.Get("PropertyEnum", "StiAngleAngle180");
			lweWords["Angle270"] = StiLocalization.Get("PropertyEnum", "StiAngleAngle270");
			// Format category keys add 'Format' to the FormFormatEditor entry names, e.g.
			// 'Currency' becomes 'CurrencyFormat'. This keeps them apart from 'TextFormat' and
			// 'Format'.
			lweWords["GeneralFormat"] = StiLocalization.Get("FormFormatEditor", "General");
			lweWords["NumberFormat"] = StiLocalization.Get("FormFormatEditor", "Number");
			lweWords["CurrencyFormat"] = StiLocalization.Get("FormFormatEditor", "Currency");
			lweWords["DateFormat"] = StiLocalization.Get("FormFormatEditor", "Date");
			lweWords["TimeFormat"] = StiLocalization.Get("FormFormatEditor", "Time");
			lweWords["PercentageFormat"] = StiLocalization.Get("FormFormatEditor", "Percentage");
			lweWords["BooleanFormat"] = StiLocalization.Get("FormFormatEditor", "Boolean");
			// 'Clipboard' reads 'ToolbarClipboard' from Toolbars.
			lweWords["Clipboard"] = StiLocalization.Get("Toolbars", "ToolbarClipboard");
			lweWords["Alignment"] = StiLocalization.Get("PropertyMain", "Alignment");
			lweWords["Borders"] = StiLocalization.Get("PropertyMain", "Borders");
			lweWords["TextFormat"] = StiLocalization.Get("PropertyMain", "TextFormat");
			// 'Style' is written again later from the same entry, with no change in value.
			lweWords["Style"] = StiLocalization.Get("PropertyMain", "Style");
			// Edit menu texts lose every '&'. 'Remove' reads the delete entry 'menuEditDelete'.
			lweWords["Copy"] = StiLocalization.Get("MainMenu", "menuEditCopy").Replace("&", "");
			lweWords["Cut"] = StiLocalization.Get("MainMenu", "menuEditCut").Replace("&", "");
			lweWords["Remove"] = StiLocalization.Get("MainMenu", "menuEditDelete").Replace("&", "");
			lweWords["Paste"] = StiLocalization.Get("MainMenu", "menuEditPaste").Replace("&", "");
			// These HelpDesigner entries share the menu entry names and are stored under keys
			// ending in 'Component'.
			lweWords["RemoveComponent"] = StiLocalization.Get("HelpDesigner", "menuEditDelete");
			lweWords["PasteComponent"] = StiLocalization.Get("HelpDesigner", "menuEditPaste");
			lweWords["CopyComponent"] = StiLocalization.Get("HelpDesigner", "menuEditCopy");
			lweWords["CutComponent"] = StiLocalization.Get("HelpDesigner", "menuEditCut");
			// Writes 'CutComponent' a second time with the same lookup, leaving the value
			// unchanged.
			lweWords["CutComponent"] = StiLocalization.Get("HelpDesigner", "menuEditCut");
			// Border style keys replace the 'StiPenStyle' prefix with 'BorderStyle', e.g.
			// 'StiPenStyleDashDot' becomes 'BorderStyleDashDot'.
			lweWords["BorderStyleSolid"] = StiLocalization.Get("PropertyEnum", "StiPenStyleSolid");
			lweWords["BorderStyleDash"] = StiLocalization.Get("PropertyEnum", "StiPenStyleDash");
			lweWords["BorderStyleDashDot"] = StiLocalization.Get("PropertyEnum", "StiPenStyleDashDot");
			lweWords["BorderStyleDashDotDot"] = StiLocalization.Get("PropertyEnum", "StiPenStyleDashDotDot");
			lweWords["BorderStyleDot"] = StiLocalization.Get("PropertyEnum", "StiPenStyleDot");
			lweWords["BorderStyleDouble"] = StiLocalization.Get("PropertyEnum", "StiPenStyleDouble");
			lweWords["BorderStyleNone"] = StiLocalization.Get("PropertyEnum", "StiPenStyleNone");
			// Border side keys read HelpDesigner entries, e.g. 'BorderSidesLeft' is stored as
			// 'BorderLeft'. The plain 'Left' key reads a PropertyEnum text instead.
			lweWords["BorderAll"] = StiLocalization.Get("HelpDesigner", "BorderSidesAll");
			lweWords["BorderNone"] = StiLocalization.Get("HelpDesigner", "BorderSidesNone");
			lweWords["BorderLeft"] = StiLocalization.Get("HelpDesigner", "BorderSidesLeft");
			lweWords["BorderRight"] = StiLocalization.Get("HelpDesigner", "BorderSidesRight");
			lweWords["BorderTop"] = StiLocalization.Get("HelpDesigner", "BorderSidesTop");
			lweWords["BorderBottom"] = StiLocalization.Get("HelpDesigner", "BorderSidesBottom");
			// This HelpDesigner text replaces the PropertyMain value written to 'BorderColor'
			// earlier, so it is the one returned.
			lweWords["BorderColor"] = StiLocalization.Get("HelpDesigner", "BorderColor");
			lweWords["BorderStyle"] = StiLocalization.Get("HelpDesigner", "BorderStyle");
			lweWords["Background"] = StiLocalization.Get("HelpDesigner", "Background");
			// 'ShadowToolTip' holds the HelpDesigner 'Shadow' text, while 'Shadow' itself reads
			// PropertyMain.
			lweWords["ShadowToolTip"] = StiLocalization.Get("HelpDesigner", "Shadow");
			lweWords["DropShadow"] = StiLocalization.Get("PropertyMain", "DropShadow");
			lweWords["Shadow"] = StiLocalization.Get("PropertyMain", "Shadow");
			lweWords["ShadowSize"] = StiLocalization.Get("PropertyMain", "ShadowSize");
			lweWords["TextColor"] = StiLocalization.Get("HelpDesigner", "TextColor");
			lweWords["FontName"] = StiLocalization.Get("HelpDesigner", "FontName");
			lweWords["FontSize"] = StiLocalization.Get("HelpDesigner", "FontSize");
			// Alignment help texts carry a 'Help' suffix; the unsuffixed keys after them read enum
			// texts.
			lweWords["AlignBottomHelp"] = StiLocalization.Get("HelpDesigner", "AlignBottom");
			lweWords["AlignCenterHelp"] = StiLocalization.Get("HelpDesigner", "AlignCenter");
			lweWords["AlignLeftHelp"] = StiLocalization.Get("HelpDesigner", "AlignLeft");
			lweWords["AlignMiddleHelp"] = StiLocalization.Get("HelpDesigner", "AlignMiddle");
			lweWords["AlignRightHelp"] = StiLocalization.Get("HelpDesigner", "AlignRight");
			lweWords["AlignTopHelp"] = StiLocalization.Get("HelpDesigner", "AlignTop");
			lweWords["AlignWidthHelp"] = StiLocalization.Get("HelpDesigner", "AlignWidth");
			// The unsuffixed alignment keys mix three enums. 'AlignBottom', 'AlignMiddle' and
			// 'AlignTop' read vertical entries; 'AlignCenter', 'AlignLeft', 'AlignRight' and
			// 'AlignWidth' read horizontal text entries; 'AlignNone' reads a cross-alignment
			// entry. 'AlignMiddle' reads 'StiVertAlignmentCenter', so the two Center entries land
			// on different keys.
			lweWords["AlignBottom"] = StiLocalization.Get("PropertyEnum", "StiVertAlignmentBottom");
			lweWords["AlignCenter"] = StiLocalization.Get("PropertyEnum", "StiTextHorAlignmentCenter");
			lweWords["AlignLeft"] = StiLocalization.Get("PropertyEnum", "StiTextHorAlignmentLeft");
			lweWords["AlignMiddle"] = StiLocalization.Get("PropertyEnum", "StiVertAlignmentCenter");
			lweWords["AlignRight"] = StiLocalization.Get("PropertyEnum", "StiTextHorAlignmentRight");
			lweWords["AlignTop"] = StiLocalization.Get("PropertyEnum", "StiVertAlignmentTop");
			lweWords["AlignWidth"] = StiLocalization.Get("PropertyEnum", "StiTextHorAlignmentWidth");
			lweWords["AlignNone"] = StiLocalization.Get("PropertyEnum", "StiCrossHorAlignmentNone");
			lweWords["WordWrap"] = StiLocalization.Get("PropertyMain", "WordWrap");
			// Content alignment keys drop 'ContentAlignment', leaving nine positions from
			// 'TopLeft' to 'BottomRight'.
			lweWords["TopLeft"] = StiLocalization.Get("PropertyEnum", "ContentAlignmentTopLeft");
			lweWords["TopCenter"] = StiLocalization.Get("PropertyEnum", "ContentAlignmentTopCenter");
			lweWords["TopRight"] = StiLocalization.Get("PropertyEnum", "ContentAlignmentTopRight");
			lweWords["MiddleLeft"] = StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleLeft");
			lweWords["MiddleCenter"] = StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleCenter");
			lweWords["MiddleRight"] = StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleRight");
			lweWords["BottomLeft"] = StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomLeft");
			lweWords["BottomCenter"] = StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomCenter");
			lweWords["BottomRight"] = StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomRight");
			lweWords["Bold"] = StiLocalization.Get("PropertyMain", "Bold");
			lweWords["Italic"] = StiLocalization.Get("PropertyMain", "Italic");
			lweWords["Underline"] = StiLocalization.Get("PropertyMain", "Underline");
			// 'Strikeout' reads 'FontStrikeout'.
			lweWords["Strikeout"] = StiLocalization.Get("PropertyMain", "FontStrikeout");
			lweWords["Enabled"] = StiLocalization.Get("PropertyMain", "Enabled");
			lweWords["AspectRatio"] = StiLocalization.Get("PropertyMain", "AspectRatio");
			lweWords["ShowBehind"] = StiLocalization.Get("PropertyMain", "ShowBehind");
			lweWords["ShowImageBehind"] = StiLocalization.Get("PropertyMain", "ShowImageBehind");
			lweWords["ImageAlignment"] = StiLocalization.Get("PropertyMain", "ImageAlignment");
			lweWords["ImageMultipleFactor"] = StiLocalization.Get("PropertyMain", "ImageMultipleFactor");
			lweWords["ImageTransparency"] = StiLocalization.Get("PropertyMain", "ImageTransparency");
			lweWords["ImageStretch"] = StiLocalization.Get("PropertyMain", "ImageStretch");
			lweWords["ImageTiling"] = StiLocalization.Get("PropertyMain", "ImageTiling");
			lweWords["TextBrush"] = StiLocalization.Get("PropertyMain", "TextBrush");
			lweWords["Font"] = StiLocalization.Get("PropertyMain", "Font");
			lweWords["Text"] = StiLocalization.Get("PropertyMain", "Text");
			// Watermark keys drop the 'Toolbar' prefix of their entries.
			lweWords["WatermarkImage"] = StiLocalization.Get("Toolbars", "ToolbarWatermarkImage");
			lweWords["WatermarkText"] = StiLocalization.Get("Toolbars", "ToolbarWatermarkText");
			// 'WebColors' reads FormColorBoxPopup/Web, while 'Custom' keeps its entry name.
			lweWords["Custom"] = StiLocalization.Get("FormColorBoxPopup", "Custom");
			lweWords["WebColors"] = StiLocalization.Get("FormColorBoxPopup", "Web");
			lweWords["Paper"] = StiLocalization.Get("PropertyMain", "Paper");
			lweWords["Watermark"] = StiLocalization.Get("PropertyMain", "Watermark");
			lweWords["RightToLeft"] = StiLocalization.Get("PropertyMain", "RightToLeft");
			lweWords["ColumnGaps"] = StiLocalization.Get("PropertyMain", "ColumnGaps");
			lweWords["ColumnWidth"] = StiLocalization.Get("PropertyMain", "ColumnWidth");
			// 'PageMargins' reads the FormPageSetup entry 'groupMargins' and is separate from the
			// plain 'Margins' key.
			lweWords["NumberOfColumns"] = StiLocalization.Get("FormPageSetup", "NumberOfColumns");
			lweWords["PageMargins"] = StiLocalization.Get("FormPageSetup", "groupMargins");
			lweWords["Size"] = StiLocalization.Get("PropertyMain", "Size");
			lweWords["ColorEach"] = StiLocalization.Get("PropertyMain", "ColorEach");
			lweWords["ReverseHor"] = StiLocalization.Get("PropertyMain", "ReverseHor");
			lweWords["ReverseVert"] = StiLocalization.Get("PropertyMain", "ReverseVert");
			lweWords["RadarStyle"] = StiLocalization.Get("PropertyMain", "RadarStyle");
			lweWords["StiRadarStyleXFPolygon"] = StiLocalization.Get("PropertyEnum", "StiRadarStyleXFPolygon");
			lweWords["StiRadarStyleXFCircle"] = StiLocalization.Get("PropertyEnum", "StiRadarStyleXFCircle");
			lweWords["StiArrowStyleTriangle"] = StiLocalization.Get("PropertyEnum", "StiArrowStyleTriangle");
			lweWords["StiArrowStyleLines"] = StiLocalization.Get("PropertyEnum", "StiArrowStyleLines");
			lweWords["StiArrowStyleCircle"] = StiLocalization.Get("PropertyEnum", "StiArrowStyleCircle");
			lweWords["StiArrowStyleArc"] = StiLocalization.Get("PropertyEnum", "StiArrowStyleArc");
			lweWords["StiArrowStyleArcAndCircle"] = StiLocalization.Get("PropertyEnum", "StiArrowStyleArcAndCircle");
			lweWords["StiLabelsPlacementOneLine"] = StiLocalization.Get("PropertyEnum", "StiLabelsPlacementOneLine");
			lweWords["StiLabelsPlacementTwoLines"] = StiLocalization.Get("PropertyEnum", "StiLabelsPlacementTwoLines");
			lweWords["StringAlignmentNear"] = StiLocalization.Get("PropertyEnum", "StringAlignmentNear");
			lweWords["StringAlignmentCenter"] = StiLocalization.Get("PropertyEnum", "StringAlignmentCenter");
			lweWords["StringAlignmentFar"] = StiLocalization.Get("PropertyEnum", "StringAlignmentFar");
			lweWords["StiLegendDirectionLeftToRight"] = StiLocalization.Get("PropertyEnum", "StiLegendDirectionLeftToRight");
			lweWords["StiLegendDirectionRightToLeft"] = StiLocalization.Get("PropertyEnum", "StiLegendDirectionRightToLeft");
			lweWords["StiLegendDirectionTopToBottom"] = StiLocalization.Get("PropertyEnum", "StiLegendDirectionTopToBottom");
			lweWords["StiLegendDirectionBottomToTop"] = StiLocalization.Get("PropertyEnum", "StiLegendDirectionBottomToTop");
			lweWords["StiShowXAxisBottom"] = StiLocalization.Get("PropertyEnum", "StiShowXAxisBottom");
			lweWords["StiShowYAxisCenter"] = StiLocalization.Get("PropertyEnum", "StiShowYAxisCenter");
			lweWords["StiShowYAxisBoth"] = StiLocalization.Get("PropertyEnum", "StiShowYAxisBoth");
			// Strip and constant-line texts take the 'Chart' prefix, like the chart types.
			lweWords["ChartAddStrip"] = StiLocalization.Get("Chart", "AddStrip");
			lweWords["ChartRemoveStrip"] = StiLocalization.Get("Chart", "RemoveStrip");
			lweWords["ChartAddConstantLine"] = StiLocalization.Get("Chart", "AddConstantLine");
			lweWords["ChartRemoveConstantLine"] = StiLocalization.Get("Chart", "RemoveConstantLine");
			// 'MoveUp' and 'MoveDown' read QueryBuilder entries and exist beside the button keys
			// 'Up' and 'Down'.
			lweWords["MoveUp"] = StiLocalization.Get("QueryBuilder", "MoveUp");
			lweWords["MoveDown"] = StiLocalization.Get("QueryBuilder", "MoveDown");
			lweWords["Legend"] = StiLocalization.Get("PropertyMain", "Legend");
			lweWords["ConstantLines"] = StiLocalization.Get("PropertyMain", "ConstantLines");
			lweWords["Strips"] = StiLocalization.Get("PropertyMain", "Strips");
			// The key 'ChartTable' reads PropertyMain/Table.
			lweWords["ChartTable"] = StiLocalization.Get("PropertyMain", "Table");
			lweWords["ArrowStyle"] = StiLocalization.Get("PropertyMain", "ArrowStyle");
			lweWords["DateTimeStep"] = StiLocalization.Get("PropertyMain", "DateTimeStep");
			lweWords["Interpolation"] = StiLocalization.Get("PropertyMain", "Interpolation");
			lweWords["NumberOfValues"] = StiLocalization.Get("PropertyMain", "NumberOfValues");
			lweWords["RangeScrollEnabled"] = StiLocalization.Get("PropertyMain", "RangeScrollEnabled");
			// Same lookup as the 'Interaction' line in the chart block; this later write is the
			// final one.
			lweWords["Interaction"] = StiLocalization.Get("PropertyMain", "Interaction");
			lweWords["ShowScrollBar"] = StiLocalization.Get("PropertyMain", "ShowScrollBar");
			lweWords["Antialiasing"] = StiLocalization.Get("PropertyMain", "Antialiasing");
			lweWords["DrawBorder"] = StiLocalization.Get("PropertyMain", "DrawBorder");
			lweWords["RotationLabels"] = StiLocalization.Get("PropertyMain", "RotationLabels");
			lweWords["Placement"] = StiLocalization.Get("PropertyMain", "Placement");
			lweWords["TextAfter"] = StiLocalization.Get("PropertyMain", "TextAfter");
			lweWords["TextAlignment"] = StiLocalization.Get("PropertyMain", "TextAlignment");
			lweWords["TextBefore"] = StiLocalization.Get("PropertyMain", "TextBefore");
			lweWords["LogarithmicScale"] = StiLocalization.Get("PropertyMain", "LogarithmicScale");
			lweWords["Auto"] = StiLocalization.Get("PropertyMain", "Auto");
			lweWords["Minimum"] = StiLocalization.Get("PropertyMain", "Minimum");
			lweWords["Maximum"] = StiLocalization.Get("PropertyMain", "Maximum");
			lweWords["ShowEdgeValues"] = StiLocalization.Get("PropertyMain", "ShowEdgeValues");
			lweWords["ShowXAxis"] = StiLocalization.Get("PropertyMain", "ShowXAxis");
			lweWords["StartFromZero"] = StiLocalization.Get("PropertyMain", "StartFromZero");
			lweWords["Ticks"] = StiLocalization.Get("PropertyMain", "Ticks");
			lweWords["Length"] = StiLocalization.Get("PropertyMain", "Length");
			lweWords["LengthUnderLabels"] = StiLocalization.Get("PropertyMain", "LengthUnderLabels");
			lweWords["MinorCount"] = StiLocalization.Get("PropertyMain", "MinorCount");
			lweWords["MinorLength"] = StiLocalization.Get("PropertyMain", "MinorLength");
			// 'TitleCategory' keeps the category suffix in its key.
			lweWords["TitleCategory"] = StiLocalization.Get("PropertyCategory", "TitleCategory");
			lweWords["Direction"] = StiLocalization.Get("PropertyMain", "Direction");
			lweWords["InterlacedBrush"] = StiLocalization.Get("PropertyMain", "InterlacedBrush");
			lweWords["MinorColor"] = StiLocalization.Get("PropertyMain", "MinorColor");
			lweWords["MinorStyle"] = StiLocalization.Get("PropertyMain", "MinorStyle");
			lweWords["MinorVisible"] = StiLocalization.Get("PropertyMain", "MinorVisible");
			lweWords["LabelColor"] = StiLocalization.Get("PropertyMain", "LabelColor");
			// Series-label value types are keyed by their full enum names. Combined types such as
			// 'ValueArgument' and 'ArgumentValue' are separate entries with separate keys.
			lweWords["StiSeriesLabelsValueTypeValue"] = StiLocalization.Get("PropertyEnum", "StiSeriesLabelsValueTypeValue");
			lweWords["StiSeriesLabelsValueTypeSeriesTitle"] = StiLocalization.Get("PropertyEnum", "StiSeriesLabelsValueTypeSeriesTitle");
			lweWords["StiSeriesLabelsValueTypeArgument"] = StiLocalization.Get("PropertyEnum", "StiSeriesLabelsValueTypeArgument");
			lweWords["StiSeriesLabelsValueTypeTag"] = StiLocalization.Get("PropertyEnum", "StiSeriesLabelsValueTypeTag");
			lweWords["StiSeriesLabelsValueTypeWeight"] = StiLocalization.Get("PropertyEnum", "StiSeriesLabelsValueTypeWeight");
			lweWords["StiSeriesLabelsValueTypeValueArgument"] = StiLocalization.Get("PropertyEnum", "StiSeriesLabelsValueTypeValueArgument");
			lweWords["StiSeriesLabelsValueTypeArgumentValue"] = StiLocalization.Get("PropertyEnum", "StiSeriesLabelsValueTypeArgumentValue");
			lweWords["StiSeriesLabelsValueTypeSeriesTitleValue"] = StiLocalization.Get("PropertyEnum", "StiSeriesLabelsValueTypeSeriesTitleValue");
			lweWords["StiSeriesLabelsValueTypeSeriesTitleArgument"] = StiLocalization.Get("PropertyEnum", "StiSeriesLabelsValueTypeSeriesTitleArgument");
			lweWords["LegendValueType"] = StiLocalization.Get("PropertyMain", "LegendValueType");
			lweWords["MarkerAlignment"] = StiLocalization.Get("PropertyMain", "MarkerAlignment");
			lweWords["MarkerSize"] = StiLocalization.Get("PropertyMain", "MarkerSize");
			lweWords["MarkerVisible"] = StiLocalization.Get("PropertyMain", "MarkerVisible");
			lweWords["PreventIntersection"] = StiLocalization.Get("PropertyMain", "PreventIntersection");
			lweWords["ShowInPercent"] = StiLocalization.Get("PropertyMain", "ShowInPercent");
			lweWords["UseSeriesColor"] = StiLocalization.Get("PropertyMain", "UseSeriesColor");
			lweWords["ValueType"] = StiLocalization.Get("PropertyMain", "ValueType");
			lweWords["ValueTypeSeparator"] = StiLocalization.Get("PropertyMain", "ValueTypeSeparator");
			// Side keys drop 'StiBorderSides', e.g. 'StiBorderSidesLeft' becomes 'Left'.
			lweWords["Left"] = StiLocalization.Get("PropertyEnum", "StiBorderSidesLeft");
			lweWords["Top"] = StiLocalization.Get("PropertyEnum", "StiBorderSidesTop");
			lweWords["Right"] = StiLocalization.Get("PropertyEnum", "StiBorderSidesRight");
			lweWords["Bottom"] = StiLocalization.Get("PropertyEnum", "StiBorderSidesBottom");
			lweWords["Width"] = StiLocalization.Get("PropertyMain", "Width");
			lweWords["Height"] = StiLocalization.Get("PropertyMain", "Height");
			lweWords["ForeColor"] = StiLocalization.Get("PropertyMain", "ForeColor");
			lweWords["BackColor"] = StiLocalization.Get("PropertyMain", "BackColor");
			lweWords["StartColor"] = StiLocalization.Get("PropertyMain", "StartColor");
			lweWords["EndColor"] = StiLocalization.Get("PropertyMain", "EndColor");
			lweWords["Blend"] = StiLocalization.Get("PropertyMain", "Blend");
			lweWords["Angle"] = StiLocalization.Get("PropertyMain", "Angle");
			lweWords["Focus"] = StiLocalization.Get("PropertyMain", "Focus");
			lweWords["Scale"] = StiLocalization.Get("PropertyMain", "Scale");
			lweWords["Style"] = StiLocalization.Get("PropertyMain", "Style");
			lweWords["ImageData"] = StiLocalization.Get("PropertyMain", "ImageData");
			lweWords["DrawHatch"] = StiLocalization.Get("PropertyMain", "DrawHatch");
			// Brush type keys drop the 'Sti' prefix and 'Brush' suffix of the Report entries, e.g.
			// 'StiGradientBrush' becomes 'Gradient'.
			lweWords["Empty"] = StiLocalization.Get("Report", "StiEmptyBrush");
			lweWords["Solid"] = StiLocalization.Get("Report", "StiSolidBrush");
			lweWords["Hatch"] = StiLocalization.Get("Report", "StiHatchBrush");
			lweWords["Gradient"] = StiLocalization.Get("Report", "StiGradientBrush");
			lweWords["Glare"] = StiLocalization.Get("Report", "StiGlareBrush");
			lweWords["Glass"] = StiLocalization.Get("Report", "StiGlassBrush");
			lweWords["Color"] = StiLocalization.Get("PropertyMain", "Color");
			lweWords["Colors"] = StiLocalization.Get("PropertyCategory", "ColorsCategory");
			// Colour picker texts come from the Gui section with lower-case entry names. The key
			// 'StandartColors' reads the entry 'colorpicker_standardcolorslabel'.
			lweWords["ThemeColors"] = StiLocalization.Get("Gui", "colorpicker_themecolorslabel");
			lweWords["StandartColors"] = StiLocalization.Get("Gui", "colorpicker_standardcolorslabel");
			// Of the colour picker texts, only this one loses its '&'.
			lweWords["MoreColors"] = StiLocalization.Get("Gui", "colorpicker_morecolors").Replace("&", "");
			lweWords["Red"] = StiLocalization.Get("PropertyColor", "Red");
			lweWords["Green"] = StiLocalization.Get("PropertyColor", "Green");
			lweWords["Blue"] = StiLocalization.Get("PropertyColor", "Blue");
			lweWords["Gray"] = StiLocalization.Get("PropertyColor", "Gray");
			// Final write of 'None': this border-sides text replaces the check-style text stored
			// earlier, so it is the value returned.
			lweWords["None"] = StiLocalization.Get("PropertyEnum", "StiBorderSidesNone");
			lweWords["NotAssigned"] = StiLocalization.Get("Report", "NotAssigned");
			lweWords["MarginsNarrow"] = StiLocalization.Get("FormDesigner", "MarginsNarrow");
			lweWords["MarginsNormal"] = StiLocalization.Get("FormDesigner", "MarginsNormal");
			lweWords["MarginsWide"] = StiLocalization.Get("FormDesigner", "MarginsWide");
			lweWords["Margins"] = StiLocalization.Get("PropertyMain", "Margins");
			lweWords["Orientation"] = StiLocalization.Get("PropertyMain", "Orientation");
			lweWords["PaperSize"] = StiLocalization.Get("PropertyMain", "PaperSize");
			lweWords["Columns"] = StiLocalization.Get("PropertyMain", "Columns");
			// The keys 'One', 'Two' and 'Three' read FormDesigner entries prefixed 'Columns'.
			lweWords["One"] = StiLocalization.Get("FormDesigner", "ColumnsOne");
			lweWords["Two"] = StiLocalization.Get("FormDesigner", "ColumnsTwo");
			lweWords["Three"] = StiLocalization.Get("FormDesigner", "ColumnsThree");
			lweWords["PageSetup"] = StiLocalization.Get("Toolbars", "ToolbarPageSetup");
			// The page menu texts are stored as returned, with no '&' removal, unlike the file
			// menu texts below.
			lweWords["AddPage"] = StiLocalization.Get("MainMenu", "menuFilePageNew");
			lweWords["RemovePage"] = StiLocalization.Get("MainMenu", "menuFilePageDelete");
			lweWords["Groups"] = StiLocalization.Get("Wizards", "Groups");
			lweWords["Main"] = StiLocalization.Get("PropertyCategory", "MainCategory");
			// 'File' reads the menu entry and loses every '&'.
			lweWords["File"] = StiLocalization.Get("MainMenu", "menuFile").Replace("&", "");
			// 'Home' and 'Page' read tab entries from Toolbars.
			lweWords["Home"] = StiLocalization.Get("Toolbars", "TabHome");
			lweWords["Page"] = StiLocalization.Get("Toolbars", "TabPage");
			lweWords["Design"] = StiLocalization.Get("Buttons", "Design");
			lweWords["Preview"] = StiLocalization.Get("Wizards", "Preview");
			lweWords["Insert"] = StiLocalization.Get("PropertyMain", "Insert");
			lweWords["Portrait"] = StiLocalization.Get("FormPageSetup", "PageOrientationPortrait");
			lweWords["Landscape"] = StiLocalization.Get("FormPageSetup", "PageOrientationLandscape");
			lweWords["Ok"] = StiLocalization.Get("Buttons", "Ok").Replace("&", "");
			lweWords["Cancel"] = StiLocalization.Get("Buttons", "Cancel").Replace("&", "");
			lweWords["New"] = StiLocalization.Get("MainMenu", "menuFileNew").Replace("&", "");
			// Two replacements run in order, first every '&' and then every '...'. So '&Open...'
			// would become 'Open...' and then 'Open'.
			lweWords["Open"] = StiLocalization.Get("MainMenu", "menuFileOpen").Replace("&", "").Replace("...", "");
            // 'Save' reads the web viewer's save text and applies no replacement, unlike 'New',
            // 'Open' and 'Close' around it.
            lweWords["Save"] = StiLocalization.Get("A_WebViewer", "SaveReport"); 
			lweWords["Close"] = StiLocalization.Get("MainMenu", "menuFileClose").Replace("&", "");
			// The about text passes through both replacements. Its key is 'About', while the entry
			// is 'menuHelpAboutProgramm'.
			lweWords["About"] = StiLocalization.Get("MainMenu", "menuHelpAboutProgramm").Replace("&", "").Replace("...", "");
			// Component names keyed by their Components entry names. These 34 keys name the same
			// components as the array below, which adds a matching help key for each, so a
			// component added here also needs an array entry to get help text.
			lweWords["StiText"] = StiLocalization.Get("Components", "StiText");
			lweWords["StiTextInCells"] = StiLocalization.Get("Components", "StiTextInCells");
			lweWords["StiRichText"] = StiLocalization.Get("Components", "StiRichText");
			lweWords["StiImage"] = StiLocalization.Get("Components", "StiImage");
			lweWords["StiBarCode"] = StiLocalization.Get("Components", "StiBarCode");
			lweWords["StiShape"] = StiLocalization.Get("Components", "StiShape");
			lweWords["StiPanel"] = StiLocalization.Get("Components", "StiPanel");
			lweWords["StiClone"] = StiLocalization.Get("Components", "StiClone");
			lweWords["StiCheckBox"] = StiLocalization.Get("Components", "StiCheckBox");
			lweWords["StiSubReport"] = StiLocalization.Get("Components", "StiSubReport");
			lweWords["StiZipCode"] = StiLocalization.Get("Components", "StiZipCode");
			lweWords["StiChart"] = StiLocalization.Get("Components", "StiChart");
			lweWords["StiReportTitleBand"] = StiLocalization.Get("Components", "StiReportTitleBand");
			lweWords["StiReportSummaryBand"] = StiLocalization.Get("Components", "StiReportSummaryBand");
			lweWords["StiPageHeaderBand"] = StiLocalization.Get("Components", "StiPageHeaderBand");
			lweWords["StiPageFooterBand"] = StiLocalization.Get("Components", "StiPageFooterBand");
			lweWords["StiGroupHeaderBand"] = StiLocalization.Get("Components", "StiGroupHeaderBand");
			lweWords["StiGroupFooterBand"] = StiLocalization.Get("Components", "StiGroupFooterBand");
			lweWords["StiHeaderBand"] = StiLocalization.Get("Components", "StiHeaderBand");
			lweWords["StiFooterBand"] = StiLocalization.Get("Components", "StiFooterBand");
			lweWords["StiColumnHeaderBand"] = StiLocalization.Get("Components", "StiColumnHeaderBand");
			lweWords["StiColumnFooterBand"] = StiLocalization.Get("Components", "StiColumnFooterBand");
			lweWords["StiDataBand"] = StiLocalization.Get("Components", "StiDataBand");
			lweWords["StiTable"] = StiLocalization.Get("Components", "StiTable");
			lweWords["StiHierarchicalBand"] = StiLocalization.Get("Components", "StiHierarchicalBand");
			lweWords["StiChildBand"] = StiLocalization.Get("Components", "StiChildBand");
			lweWords["StiEmptyBand"] = StiLocalization.Get("Components", "StiEmptyBand");
			lweWords["StiOverlayBand"] = StiLocalization.Get("Components", "StiOverlayBand");
			lweWords["StiCrossTab"] = StiLocalization.Get("Components", "StiCrossTab");
			lweWords["StiCrossGroupHeaderBand"] = StiLocalization.Get("Components", "StiCrossGroupHeaderBand");
			lweWords["StiCrossGroupFooterBand"] = StiLocalization.Get("Components", "StiCrossGroupFooterBand");
			lweWords["StiCrossHeaderBand"] = StiLocalization.Get("Components", "StiCrossHeaderBand");
			lweWords["StiCrossFooterBand"] = StiLocalization.Get("Components", "StiCrossFooterBand");
			lweWords["StiCrossDataBand"] = StiLocalization.Get("Components", "StiCrossDataBand");
			// The generic 'Component' key reads the 'StiComponent' entry and gets no help key in
			// the loop below.
			lweWords["Component"] = StiLocalization.Get("Components", "StiComponent");
			// The four short codes shown are the keys, each filled from a report unit-type enum
			// entry. A lookup must use these codes, not the enum names.
			lweWords["cm"] = StiLocalization.Get("PropertyEnum", "StiReportUnitTypeCentimeters");
			lweWords["hi"] = StiLocalization.Get("PropertyEnum", "StiReportUnitTypeHundredthsOfInch");
			lweWords["in"] = StiLocalization.Get("PropertyEnum", "StiReportUnitTypeInches");
			lweWords["mm"] = StiLocalization.Get("PropertyEnum", "StiReportUnitTypeMillimeters"); 
			lweWords["Bands"] = StiLocalization.Get("Report", "Bands");
			lweWords["CrossBands"] = StiLocalization.Get("Report", "CrossBands");
			lweWords["Components"] = StiLocalization.Get("Report", "Components");

            #endregion


            // Thirty-four component entry names, the same set as the component keys above but in a
            // different order. Each name is both the HelpComponents entry to read and the stem of
            // its key.
            string[] words = new string[] {"StiText", "StiTextInCells", "StiRichText", "StiImage", "StiBarCode", "StiShape", "StiPanel", "StiClone",
                                               "StiCheckBox", "StiSubReport", "StiZipCode", "StiChart", "StiPageHeaderBand", "StiPageFooterBand",
                                               "StiReportTitleBand", "StiGroupHeaderBand", "StiGroupFooterBand", "StiHeaderBand", "StiFooterBand",
                                               "StiColumnHeaderBand", "StiColumnFooterBand", "StiDataBand", "StiTable",
                                               "StiHierarchicalBand", "StiChildBand", "StiEmptyBand", "StiReportSummaryBand", "StiOverlayBand",
                                               "StiCrossTab", "StiCrossGroupHeaderBand", "StiCrossGroupFooterBand", "StiCrossHeaderBand", "StiCrossFooterBand",
                                               "StiCrossDataBand"};


			// Adds one key per element, each ending in 'Help'. None matches a key set earlier, so
			// the loop only adds entries.
			foreach (string word in words)
			{
				// For word = 'StiChart', the key is 'StiChartHelp' and the text comes from
				// HelpComponents/StiChart, while 'StiChart' itself holds Components/StiChart.
				lweWords[word + "Help"] = StiLocalization.Get("HelpComponents", word);
			}


			// The caller receives the only reference to the new table. Changes it makes there do
			// not reach any other call, because each call builds its own table.
			return lweWords;
		}
		#endregion
	}
}
