/*
 * Applies a batch of property edits, each a name/value pair, to one report component.
 * SetAllProperties reads the component's report once, then walks the list in order and switches on
 * each name. Most names are translated to a property name, sometimes a dotted path such as
 * "Watermark.Angle", and forwarded with the value to SetPropertyValue. Some string values are
 * first passed through StiEncodingHelper.DecodeString, and the sentinel "[None]" becomes an empty
 * style name. A few names are assigned on the component directly and the rest go to dedicated
 * setters; the two kept here look up a subreport page or a clone's container by name in the same
 * report, with "[Not Assigned]" clearing the link.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Units;
using Stimulsoft.Report.Styles;

namespace Stimulsoft.Report.MobileDesign
{
	#region StiReportEdit
	internal partial class StiReportEdit
	{
		#region Methods
		/// <summary>
		/// Each element of props must be a Hashtable holding a "name" string and a "value". The
		/// foreach cast throws InvalidCastException for any other element type, and the (string)
		/// cast of the name throws if that entry is present but not a string. An empty list changes
		/// nothing. Entries run in list order, so when two entries reach the same target the later
		/// call runs last; for example "textAngle" and "barCodeAngle" both end on "Angle".
		/// </summary>
		public static void SetAllProperties(StiComponent component, ArrayList props)
		{
            // The report is read once here and handed to every SetPropertyValue call in the loop;
            // the dedicated setters below read it again from the component themselves.
            var report = component.Report;

            foreach (Hashtable prop in props)
			{
				// A Hashtable with no "name" key yields null here, and a null switch value matches
				// no case, so that entry is skipped.
				string name = (string)prop["name"];
				// The value stays untyped; each case decides whether to forward it as is, cast it
				// with as string, or decode it. A missing "value" key gives null.
				object value = prop["value"];
				// The switch maps client names to component property names, and several client
				// names share one target. "editable" and "editableText" both write "Editable",
				// "autoWidth" and "tableAutoWidth" both write "AutoWidth", and "horAlignment" and
				// "crossTabHorAlign" both write "HorAlignment". So the property name sent to
				// SetPropertyValue alone does not show which client key produced it.
				switch (name)
				{
					case "ratio":
                        // The target name depends on the runtime type: a StiZipCode receives
                        // "Ratio", and every other component receives "AspectRatio".
                        SetPropertyValue(report, component is StiZipCode ? "Ratio" : "AspectRatio", component, value);
						break;

					case "rotation":
                        // The client's "rotation" key is stored under "ImageRotation", with the
                        // value forwarded unconverted.
                        SetPropertyValue(report, "ImageRotation", component, value);
						break;

					case "imageMultipleFactor":
                        // "imageMultipleFactor" drops its prefix and writes "MultipleFactor"; the
                        // watermark image factor further down uses its own dotted path instead.
                        SetPropertyValue(report, "MultipleFactor", component, value);
						break;

					case "subReportPage":
						// SetSubReportPageProperty below casts the component to StiSubReport, so
						// this key throws for any other kind of component.
						SetSubReportPageProperty(component, value);
						break;

					case "subReportUrl":
                        // Only the exact empty string is turned into null. A null or non-string
                        // value becomes null through as string, which is not equal to "", so
                        // DecodeString is then called with null.
                        SetPropertyValue(report, "SubReportUrl", component, value as string != "" ? StiEncodingHelper.DecodeString(value as string) : null);
						break;

					case "contourColor":
                        SetPropertyValue(report, "ContourColor", component, value);
						break;

					case "size":
                        SetPropertyValue(report, "Size", component, value);
						break;

					case "checkValues":
                        SetPropertyValue(report, "Values", component, value);
						break;

					case "editable":
					    SetPropertyValue(report, "Editable", component, value);
					    break;

					case "checkStyleForFalse":
                        SetPropertyValue(report, "CheckStyleForFalse", component, value);
						break;

					case "checkStyleForTrue":
                        SetPropertyValue(report, "CheckStyleForTrue", component, value);
						break;

					case "checked":
                        // The decoded text goes to the dotted path "Checked.Value". The same
                        // decode-then-".Value" pattern is used for "code", "summaryExpression",
                        // "imageUrl", "imageData" and "richTextUrl".
                        SetPropertyValue(report, "Checked.Value", component, StiEncodingHelper.DecodeString(value as string));
						break;

					case "container":
						// SetContainerProperty below looks up the value as a component name in the
						// same report, and "[Not Assigned]" clears the link.
						SetContainerProperty(component, value);
						break;

					case "columnWidth":
                        SetPropertyValue(report, "ColumnWidth", component, value);
						break;

					case "columnGaps":
                        SetPropertyValue(report, "ColumnGaps", component, value);
						break;

					case "columns":
                        SetPropertyValue(report, "Columns", component, value);
						break;

					case "columnDirection":
                        SetPropertyValue(report, "ColumnDirection", component, value);
						break;

					case "minRowsInColumn":
                        SetPropertyValue(report, "MinRowsInColumn", component, value);
						break;

					case "shapeBorderColor":
                        // The shape keys carry a "shape" prefix on the client but write the plain
                        // names "BorderColor" and "Style"; "Style" is also the target of the plain
                        // "style" key further down.
                        SetPropertyValue(report, "BorderColor", component, value);
						break;

					case "shapeBorderStyle":
                        SetPropertyValue(report, "Style", component, value);
						break;

					case "shapeType":
						// The shape type goes to a dedicated setter rather than a plain write, as
						// do "codeType", "unitMargins", "text" and "textFormat" below.
						SetShapeTypeProperty(component, value);
						break;

					case "backColor":
                        SetPropertyValue(report, "BackColor", component, value);
						break;

					case "foreColor":
                        SetPropertyValue(report, "ForeColor", component, value);
						break;

					case "autoScale":
                        SetPropertyValue(report, "AutoScale", component, value);
						break;

					case "rightToLeft":
                        SetPropertyValue(report, "RightToLeft", component, value);
						break;

					case "showLabelText":
                        SetPropertyValue(report, "ShowLabelText", component, value);
						break;

					case "showQuietZones":
                        SetPropertyValue(report, "ShowQuietZones", component, value);
						break;

					case "barCodeAngle":
                        // "barCodeAngle" writes the same "Angle" as "textAngle"; only the key name
                        // tells the two apart.
                        SetPropertyValue(report, "Angle", component, value);
						break;

					case "codeType":
						// The barcode type and the "code" entry that follows are separate writes;
						// if both arrive in one batch they are applied in the order they appear in
						// props.
						SetBarCodeTypeProperty(component, value);
						break;

					case "code":
                        SetPropertyValue(report, "Code.Value", component, StiEncodingHelper.DecodeString(value as string));
						break;

					case "stretch":
                        SetPropertyValue(report, "Stretch", component, value);
						break;

					case "componentStyle":
						// Assigned directly, not through SetPropertyValue. "[None]" becomes
						// string.Empty, any other string is kept, and a value that is not a string
						// becomes null through as string.
						component.ComponentStyle = value as string != "[None]" ? value as string : string.Empty;
						break;

					case "unitWidth":
                        // The page size keys map to "PageWidth" and "PageHeight"; margins go
                        // through SetMarginsProperty instead of a plain write.
                        SetPropertyValue(report, "PageWidth", component, value);
						break;

					case "unitHeight":
                        SetPropertyValue(report, "PageHeight", component, value);
						break;

					case "orientation":
                        SetPropertyValue(report, "Orientation", component, value);
						break;

					case "unitMargins":
						SetMarginsProperty(component, value);
						break;

					case "vertAlignment":
                        SetPropertyValue(report, "VertAlignment", component, value);
						break;

					case "horAlignment":
                        SetPropertyValue(report, "HorAlignment", component, value);
						break;

					case "textAngle":
                        SetPropertyValue(report, "Angle", component, value);
						break;

					case "textMargins":
                        // "textMargins" writes "Margins" directly, unlike "unitMargins" above,
                        // which goes through its own setter.
                        SetPropertyValue(report, "Margins", component, value);
						break;

					case "maxNumberOfLines":
                        SetPropertyValue(report, "MaxNumberOfLines", component, value);
						break;

					case "cellWidth":
                        SetPropertyValue(report, "CellWidth", component, value);
						break;

					case "cellHeight":
                        SetPropertyValue(report, "CellHeight", component, value);
						break;

					case "horizontalSpacing":
                        SetPropertyValue(report, "HorSpacing", component, value);
						break;

					case "verticalSpacing":
                        SetPropertyValue(report, "VertSpacing", component, value);
						break;

					case "wordWrap":
						SetPropertyValue(report, "WordWrap", component, value);
						break;

					case "font":
                        // Font and text brush values are forwarded as received, without decoding.
                        SetPropertyValue(report, "Font", component, value);
						break;

					case "textBrush":
                        SetPropertyValue(report, "TextBrush", component, value);
						break;

					case "text":
						// Text and its format go to dedicated setters. "editableText" below,
						// unlike these, is a plain write to "Editable", the same target as
						// "editable".
						SetTextProperty(component, value);
						break;

					case "textFormat":
						SetTextFormatProperty(component, value);
						break;

					case "editableText":
                        SetPropertyValue(report, "Editable", component, value);
						break;

					case "hideZeros":
                        SetPropertyValue(report, "HideZeros", component, value);
						break;

					case "continuousText":
                        SetPropertyValue(report, "ContinuousText", component, value);
						break;

					case "onlyText":
                        SetPropertyValue(report, "OnlyText", component, value);
						break;

					case "allowHtmlTags":
						SetPropertyValue(report, "AllowHtmlTags", component, value);
						break;

					case "border":
                        // Border and brush values are forwarded as received; the watermark's font
                        // and text brush use their own dotted paths further down.
                        SetPropertyValue(report, "Border", component, value);
						break;

					case "brush":
                        SetPropertyValue(report, "Brush", component, value);
						break;

					case "canGrow":
                        SetPropertyValue(report, "CanGrow", component, value);
						break;

					case "canShrink":
                        SetPropertyValue(report, "CanShrink", component, value);
						break;

					case "canBreak":
                        SetPropertyValue(report, "CanBreak", component, value);
						break;

					case "autoWidth":
                        SetPropertyValue(report, "AutoWidth", component, value);
						break;

					case "growToHeight":
                        SetPropertyValue(report, "GrowToHeight", component, value);
						break;

					case "enabled":
                        SetPropertyValue(report, "Enabled", component, value);
						break;

					case "printable":
                        SetPropertyValue(report, "Printable", component, value);
						break;

					case "printOn":
                        SetPropertyValue(report, "PrintOn", component, value);
						break;

					case "paperSize":
                        SetPropertyValue(report, "PaperSize", component, value);
						break;

					case "waterMarkRatio":
                        // Page watermark keys use the "waterMark" prefix on the client and write
                        // into "Watermark." paths. Of these, only the enabled expression and the
                        // text are decoded first; the rest are forwarded as received.
                        SetPropertyValue(report, "Watermark.AspectRatio", component, value);
						break;

					case "waterMarkRightToLeft":
                        SetPropertyValue(report, "Watermark.RightToLeft", component, value);
						break;

					case "waterMarkEnabled":
                        SetPropertyValue(report, "Watermark.Enabled", component, value);
						break;

					case "waterMarkEnabledExpression":
                        SetPropertyValue(report, "Watermark.EnabledExpression", component, StiEncodingHelper.DecodeString(value as string));
						break;

					case "waterMarkAngle":
                        SetPropertyValue(report, "Watermark.Angle", component, value);
						break;

					case "waterMarkText":
                        SetPropertyValue(report, "Watermark.Text", component, StiEncodingHelper.DecodeString(value as string));
						break;

					case "waterMarkFont":
                        SetPropertyValue(report, "Watermark.Font", component, value);
						break;

					case "waterMarkTextBrush":
                        SetPropertyValue(report, "Watermark.TextBrush", component, value);
						break;

					case "waterMarkTextBehind":
                        SetPropertyValue(report, "Watermark.ShowBehind", component, value);
						break;

					case "waterMarkImageBehind":
                        SetPropertyValue(report, "Watermark.ShowImageBehind", component, value);
						break;

					case "waterMarkImageAlign":
                        SetPropertyValue(report, "Watermark.ImageAlignment", component, value);
						break;

					case "waterMarkMultipleFactor":
                        SetPropertyValue(report, "Watermark.ImageMultipleFactor", component, value);
						break;

					case "waterMarkStretch":
                        SetPropertyValue(report, "Watermark.ImageStretch", component, value);
						break;

					case "waterMarkTiling":
                        SetPropertyValue(report, "Watermark.ImageTiling", component, value);
						break;

					case "waterMarkTransparency":
                        SetPropertyValue(report, "Watermark.ImageTransparency", component, value);
						break;

					case "newPageBefore":
                        // Page and column break flags are plain writes, one key per property.
                        SetPropertyValue(report, "NewPageBefore", component, value);
						break;

					case "newPageAfter":
                        SetPropertyValue(report, "NewPageAfter", component, value);
						break;

					case "newColumnBefore":
                        SetPropertyValue(report, "NewColumnBefore", component, value);
						break;

					case "newColumnAfter":
                        SetPropertyValue(report, "NewColumnAfter", component, value);
						break;

					case "skipFirst":
                        SetPropertyValue(report, "SkipFirst", component, value);
						break;

					case "condition":
						// The group condition goes to a dedicated setter. Sort direction, summary
						// sort direction and summary type below are plain writes.
						SetConditionProperty(component, value);
						break;

					case "sortDirection":
                        SetPropertyValue(report, "SortDirection", component, value);
						break;

					case "summarySortDirection":
                        SetPropertyValue(report, "SummarySortDirection", component, value);
						break;

					case "summaryExpression":
                        // The summary expression is decoded and written to
                        // "SummaryExpression.Value", the same pattern as "code" and "checked".
                        SetPropertyValue(report, "SummaryExpression.Value", component, StiEncodingHelper.DecodeString(value as string));
						break;

					case "summaryType":
                        SetPropertyValue(report, "SummaryType", component, value);
						break;

					case "sortData":
						// Sorting, data source, relation, master component, business object and
						// the filter keys "filterData", "filterOn" and "filterMode" each go to a
						// dedicated setter. "countData" and "filterEngine" are plain writes.
						SetSortDataProperty(component, value);
						break;

					case "dataSource":
						SetDataSourceProperty(component, value);
						break;

					case "dataRelation":
						SetDataRelationProperty(component, value);
						break;

					case "masterComponent":
						SetMasterComponentProperty(component, value);
						break;

					case "businessObject":
						SetBusinessObjectProperty(component, value);
						break;

					case "countData":
                        SetPropertyValue(report, "CountData", component, value);
						break;

					case "filterEngine":
                        SetPropertyValue(report, "FilterEngine", component, value);
						break;

					case "filterData":
						SetFilterDataProperty(component, value);
						break;

					case "filterOn":
						SetFilterOnProperty(component, value);
						break;

					case "filterMode":
						SetFilterModeProperty(component, value);
						break;

					case "imageDataColumn":
                        // "imageDataColumn" and "richTextDataColumn" both write the decoded string
                        // to "DataColumn".
                        SetPropertyValue(report, "DataColumn", component, StiEncodingHelper.DecodeString(value as string));
						break;

					case "imageSrc":
						// The image source is cast with as string before the call, so a non-string
						// value reaches SetImageProperty as null.
						SetImageProperty(component, value as string);
						break;

					case "imageUrl":
                        SetPropertyValue(report, "ImageURL.Value", component, StiEncodingHelper.DecodeString(value as string));
						break;

					case "imageFile":
                        // The image file name is decoded before it is written to "File".
                        SetPropertyValue(report, "File", component, StiEncodingHelper.DecodeString(value as string));
						break;

					case "imageData":
                        SetPropertyValue(report, "ImageData.Value", component, StiEncodingHelper.DecodeString(value as string));
						break;

					case "watermarkImageSrc":
						// The component is cast with as StiPage, so for any component that is not
						// a page SetWatermarkImageProperty receives null instead of a cast
						// exception being thrown here.
						SetWatermarkImageProperty(component as StiPage, value as string);
						break;

					case "watermarkImageHyperlink":
                        // This key is spelled "watermark" with a lower-case m, unlike the
                        // "waterMark" keys above, and its value is forwarded without decoding.
                        SetPropertyValue(report, "Watermark.ImageHyperlink", component, value);
						break;

					case "stopBeforePrint":
                        SetPropertyValue(report, "StopBeforePrint", component, value);
						break;

					case "titleBeforeHeader":
                        SetPropertyValue(report, "TitleBeforeHeader", component, value);
						break;

					case "crossTabEmptyValue":
                        // The cross-tab empty value is decoded. "crossTabHorAlign" below writes
                        // the same "HorAlignment" target as "horAlignment".
                        SetPropertyValue(report, "EmptyValue", component, StiEncodingHelper.DecodeString(value as string));
						break;

					case "crossTabHorAlign":
                        SetPropertyValue(report, "HorAlignment", component, value);
						break;

					case "printIfEmpty":
                        SetPropertyValue(report, "PrintIfEmpty", component, value);
						break;

					case "printOnAllPages":
                        SetPropertyValue(report, "PrintOnAllPages", component, value);
						break;

					case "crossTabWrap":
                        SetPropertyValue(report, "Wrap", component, value);
						break;

					case "crossTabWrapGap":
                        SetPropertyValue(report, "WrapGap", component, value);
						break;

					case "crossTabPrintTitle":
                        // "crossTabPrintTitle" writes "PrintTitleOnAllPages"; the client name and
                        // the property name differ here.
                        SetPropertyValue(report, "PrintTitleOnAllPages", component, value);
						break;

					case "keyDataColumn":
                        SetPropertyValue(report, "KeyDataColumn", component, value);
						break;

					case "masterKeyDataColumn":
                        SetPropertyValue(report, "MasterKeyDataColumn", component, value);
						break;

					case "parentValue":
                        // The parent value is decoded before the write, as are the "headers" and
                        // "footers" keys below.
                        SetPropertyValue(report, "ParentValue", component, StiEncodingHelper.DecodeString(value as string));
						break;

					case "indent":
                        SetPropertyValue(report, "Indent", component, value);
						break;

					case "headers":
                        SetPropertyValue(report, "Headers", component, StiEncodingHelper.DecodeString(value as string));
						break;

					case "footers":
                        SetPropertyValue(report, "Footers", component, StiEncodingHelper.DecodeString(value as string));
						break;

					case "aliasName":
						// The alias is decoded and then assigned directly on the component,
						// bypassing SetPropertyValue.
						component.Alias = StiEncodingHelper.DecodeString(value as string);
						break;

					case "oddStyle":
                        // Odd and even styles use the same "[None]" sentinel as "componentStyle",
                        // but go through SetPropertyValue instead of direct assignment.
                        SetPropertyValue(report, "OddStyle", component, value as string != "[None]" ? value as string : string.Empty);
						break;

					case "evenStyle":
                        SetPropertyValue(report, "EvenStyle", component, value as string != "[None]" ? value as string : string.Empty);
						break;

					case "largeHeight":
                        SetPropertyValue(report, "LargeHeight", component, value);
						break;

					case "largeHeightFactor":
                        SetPropertyValue(report, "LargeHeightFactor", component, value);
						break;

					case "calcInvisible":
                        SetPropertyValue(report, "CalcInvisible", component, value);
						break;

					case "richText":
						// The rich text content goes to its own setter, while its URL and data
						// column below are decoded plain writes.
						SetRichTextProperty(component, value);
						break;

					case "richTextUrl":
                        SetPropertyValue(report, "DataUrl.Value", component, StiEncodingHelper.DecodeString(value as string));
						break;

					case "richTextDataColumn":
                        SetPropertyValue(report, "DataColumn", component, StiEncodingHelper.DecodeString(value as string));
						break;

					case "restrictions":
						// Restrictions and conditions each go to a dedicated setter.
						SetRestrictionsProperty(component, value);
						break;

					case "conditions":
						SetConditionsProperty(component, value);
						break;

					case "trimming":
                        // Both text option keys write into "TextOptions." dotted paths;
                        // "textOptionsRightToLeft" is separate from the plain "rightToLeft" key.
                        SetPropertyValue(report, "TextOptions.Trimming", component, value);
						break;

					case "textOptionsRightToLeft":
                        SetPropertyValue(report, "TextOptions.RightToLeft", component, value);
						break;

					case "processAt":
                        SetPropertyValue(report, "ProcessAt", component, value);
						break;

					case "processingDuplicates":
                        SetPropertyValue(report, "ProcessingDuplicates", component, value);
						break;

					case "shrinkFontToFit":
                        SetPropertyValue(report, "ShrinkFontToFit", component, value);
						break;

					case "shrinkFontToFitMinimumSize":
                        SetPropertyValue(report, "ShrinkFontToFitMinimumSize", component, value);
						break;

					case "textType":
                        // "textType" writes the short name "Type".
                        SetPropertyValue(report, "Type", component, value);
						break;

					case "resetPageNumber":
                        SetPropertyValue(report, "ResetPageNumber", component, value);
						break;

					case "printOnPreviousPage":
                        SetPropertyValue(report, "PrintOnPreviousPage", component, value);
						break;

					case "printHeadersFootersFromPreviousPage":
                        SetPropertyValue(report, "PrintHeadersFootersFromPreviousPage", component, value);
						break;

					case "printAtBottom":
                        SetPropertyValue(report, "PrintAtBottom", component, value);
						break;

					case "printIfDetailEmpty":
                        SetPropertyValue(report, "PrintIfDetailEmpty", component, value);
						break;

					case "keepGroupTogether":
                        SetPropertyValue(report, "KeepGroupTogether", component, value);
						break;

					case "keepGroupHeaderTogether":
                        SetPropertyValue(report, "KeepGroupHeaderTogether", component, value);
						break;

					case "keepGroupFooterTogether":
                        SetPropertyValue(report, "KeepGroupFooterTogether", component, value);
						break;

					case "keepHeaderTogether":
                        SetPropertyValue(report, "KeepHeaderTogether", component, value);
						break;

					case "keepFooterTogether":
                        SetPropertyValue(report, "KeepFooterTogether", component, value);
						break;

					case "keepDetailsTogether":
                        SetPropertyValue(report, "KeepDetailsTogether", component, value);
						break;

					case "interaction":
						// Interaction and the chart, gauge, map and cross-tab style keys each go
						// to their own setter, as does "shiftMode" below.
						SetInteractionProperty(component, value);
						break;

					case "chartStyle":
						SetChartStyleProperty(component, value);
						break;

					case "gaugeStyle":
						SetGaugeStyleProperty(component, value);
						break;

					case "mapStyle":
						SetMapStyleProperty(component, value);
						break;

					case "crossTabStyle":
						SetCrossTabStyleProperty(component, value);
						break;

					case "shiftMode":
						SetShiftModeProperty(component, value);
						break;

					case "cellDockStyle":
                        SetPropertyValue(report, "CellDockStyle", component, value);
						break;

					case "fixedWidth":
                        SetPropertyValue(report, "FixedWidth", component, value);
						break;

					case "tableAutoWidth":
                        // Table keys with a "table" prefix lose it: "tableAutoWidth" writes
                        // "AutoWidth" and "tableRightToLeft" writes "RightToLeft", the same
                        // targets as the keys without the prefix.
                        SetPropertyValue(report, "AutoWidth", component, value);
						break;

					case "autoWidthType":
                        SetPropertyValue(report, "AutoWidthType", component, value);
						break;

					case "headerRowsCount":
                        SetPropertyValue(report, "HeaderRowsCount", component, value);
						break;

					case "footerRowsCount":
                        SetPropertyValue(report, "FooterRowsCount", component, value);
						break;

					case "tableRightToLeft":
                        SetPropertyValue(report, "RightToLeft", component, value);
						break;

					case "dockableTable":
                        SetPropertyValue(report, "DockableTable", component, value);
						break;

					case "headerPrintOn":
                        // The header and footer keys keep their prefix and only change case, for
                        // example "headerCanGrow" to "HeaderCanGrow".
                        SetPropertyValue(report, "HeaderPrintOn", component, value);
						break;

					case "headerCanGrow":
                        SetPropertyValue(report, "HeaderCanGrow", component, value);
						break;

					case "headerCanShrink":
                        SetPropertyValue(report, "HeaderCanShrink", component, value);
						break;

					case "headerCanBreak":
                        SetPropertyValue(report, "HeaderCanBreak", component, value);
						break;

					case "headerPrintAtBottom":
                        SetPropertyValue(report, "HeaderPrintAtBottom", component, value);
						break;

					case "headerPrintIfEmpty":
                        SetPropertyValue(report, "HeaderPrintIfEmpty", component, value);
						break;

					case "headerPrintOnAllPages":
                        SetPropertyValue(report, "HeaderPrintOnAllPages", component, value);
						break;

					case "headerPrintOnEvenOddPages":
                        SetPropertyValue(report, "HeaderPrintOnEvenOddPages", component, value);
						break;

					case "footerPrintOn":
                        SetPropertyValue(report, "FooterPrintOn", component, value);
						break;

					case "footerCanGrow":
                        SetPropertyValue(report, "FooterCanGrow", component, value);
						break;

					case "footerCanShrink":
                        SetPropertyValue(report, "FooterCanShrink", component, value);
						break;

					case "footerCanBreak":
                        SetPropertyValue(report, "FooterCanBreak", component, value);
						break;

					case "footerPrintAtBottom":
                        SetPropertyValue(report, "FooterPrintAtBottom", component, value);
						break;

					case "footerPrintIfEmpty":
                        SetPropertyValue(report, "FooterPrintIfEmpty", component, value);
						break;

					case "footerPrintOnAllPages":
                        SetPropertyValue(report, "FooterPrintOnAllPages", component, value);
						break;

					case "footerPrintOnEvenOddPages":
                        SetPropertyValue(report, "FooterPrintOnEvenOddPages", component, value);
						break;

					case "locked":
                        SetPropertyValue(report, "Locked", component, value);
						break;

					case "linked":
                        SetPropertyValue(report, "Linked", component, value);
						break;

					case "dockStyle":
                        SetPropertyValue(report, "DockStyle", component, value);
						break;

					case "mirrorMargins":
                        SetPropertyValue(report, "MirrorMargins", component, value);
						break;

					case "subReportParameters":
						// Subreport parameters and the anchor key below go to dedicated setters;
						// the other layout limits are plain writes.
						SetSubReportParametersProperty(component, value);
						break;

					case "segmentPerWidth":
                        SetPropertyValue(report, "SegmentPerWidth", component, value);
						break;

					case "segmentPerHeight":
                        SetPropertyValue(report, "SegmentPerHeight", component, value);
						break;

					case "anchor":
						SetAnchorProperty(component, value);
						break;

					case "minSize":
                        // The size limits are six separate keys, one per property, with no check
                        // here that a minimum stays below its maximum.
                        SetPropertyValue(report, "MinSize", component, value);
						break;

					case "maxSize":
                        SetPropertyValue(report, "MaxSize", component, value);
						break;

					case "minHeight":
                        SetPropertyValue(report, "MinHeight", component, value);
						break;

					case "maxHeight":
                        SetPropertyValue(report, "MaxHeight", component, value);
						break;

					case "minWidth":
                        SetPropertyValue(report, "MinWidth", component, value);
						break;

					case "maxWidth":
                        SetPropertyValue(report, "MaxWidth", component, value);
						break;

					case "color":
                        SetPropertyValue(report, "Color", component, value);
						break;

					case "style":
                        // The plain "style" key shares the "Style" target with "shapeBorderStyle"
                        // above.
                        SetPropertyValue(report, "Style", component, value);
						break;

					case "round":
                        SetPropertyValue(report, "Round", component, value);
						break;

					case "leftSide":
                        SetPropertyValue(report, "LeftSide", component, value);
						break;

					case "rightSide":
                        SetPropertyValue(report, "RightSide", component, value);
						break;

					case "topSide":
                        SetPropertyValue(report, "TopSide", component, value);
						break;

					case "bottomSide":
                        SetPropertyValue(report, "BottomSide", component, value);
						break;

					case "startCapColor":
                        // Each start-cap key writes one dotted sub-path under "StartCap".
                        SetPropertyValue(report, "StartCap.Color", component, value);
						break;

					case "startCapFill":
                        SetPropertyValue(report, "StartCap.Fill", component, value);
						break;

					case "startCapWidth":
                        SetPropertyValue(report, "StartCap.Width", component, value);
						break;

					case "startCapHeight":
                        SetPropertyValue(report, "StartCap.Height", component, value);
						break;

					case "startCapStyle":
                        SetPropertyValue(report, "StartCap.Style", component, value);
						break;

					case "useParentStyles":
                        SetPropertyValue(report, "UseParentStyles", component, value);
						break;

					case "unlimitedHeight":
                        SetPropertyValue(report, "UnlimitedHeight", component, value);
						break;

					case "unlimitedBreakable":
                        SetPropertyValue(report, "UnlimitedBreakable", component, value);
						break;

					case "numberOfCopies":
                        SetPropertyValue(report, "NumberOfCopies", component, value);
						break;

					case "breakIfLessThan":
                        // This is the last case; a name not listed in any case drops out of the
                        // switch, and the loop goes on to the next entry.
                        SetPropertyValue(report, "BreakIfLessThan", component, value);
						break;
				}
			}
		}

		/// <summary>
		/// Links a subreport to one of the report's pages by name. The component must be a
		/// StiSubReport, or the cast throws InvalidCastException. "[Not Assigned]" clears the link
		/// to null; any other value, including null, is used as the key of the report's Pages
		/// indexer.
		/// </summary>
		public static void SetSubReportPageProperty(object component, object propertyValue)
		{
			StiSubReport subReport = (StiSubReport)component;
			// The page is looked up in the subreport's own report, so the name must belong to a
			// page of that report.
			StiReport report = subReport.Report;

			// For example, "[Not Assigned]" sets SubReportPage to null, while "Page2" sets it to
			// whatever report.Pages["Page2"] returns.
			if (propertyValue as string != "[Not Assigned]")
				subReport.SubReportPage = report.Pages[propertyValue as string];
			else
				subReport.SubReportPage = null;
		}

		/// <summary>
		/// Points a StiClone at a container found by name in its report, with "[Not Assigned]"
		/// clearing it. The component must be a StiClone, or the cast throws InvalidCastException.
		/// </summary>
		public static void SetContainerProperty(object component, object propertyValue)
		{
			StiClone clone = (StiClone)component;

			if (propertyValue as string != "[Not Assigned]")
			{
				// The report is only read when a name is given, so clearing with "[Not Assigned]"
				// does not touch it.
				StiReport report = clone.Report;
				// The explicit cast to StiContainer throws InvalidCastException when the named
				// component exists but is not a container. If the lookup returns null, the cast
				// gives null and the clone is left without a container.
				clone.Container = (StiContainer)report.GetComponentByName(propertyValue as string);
			}
			else
                clone.Container = null;
        }
        #endregion
    }
	#endregion
}
