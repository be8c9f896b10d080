/*
 * Applies a batch of client-side property edits to one report component. SetAllProperties walks a
 * list of name/value tables and maps each client property name onto a property of the component.
 * Most values go to SetPropertyValue together with the owning report. The rest go to a named
 * setter, such as the subreport page, clone container and shape type setters below, because those
 * properties need a lookup or a new object rather than a plain value. Text-like values are passed
 * through StiEncodingHelper.DecodeString first, and the strings "[None]" and "[Not Assigned]" act
 * as markers that clear a style or a reference.
 */
using System;
using System.Collections;
using System.Drawing;


namespace Stimulsoft.Report.MvcMobile
{
	internal partial class StiReportEdit
	{
	    #region Methods

		/// <summary>
		/// Applies every entry of props to the component, in list order. Each entry is a Hashtable
		/// with a "name" key and a "value" key. The chain of name tests ends at the first match, so
		/// each entry changes at most one target. Names are compared with string equality, which is
		/// case-sensitive, and a name that matches no branch is skipped without error. Several
		/// client names lead to the same property, so a later entry can overwrite an earlier one:
		/// "autoWidth" and "tableAutoWidth" both set AutoWidth.
		/// </summary>
		public static void SetAllProperties(Stimulsoft.Report.Components.StiComponent component, ArrayList props)
		{
            // The owning report is read once and passed to every SetPropertyValue call in the
            // loop, so all edits in one batch resolve against the same report.
            var report = component.Report;

            // The foreach casts each element to Hashtable, so an element of any other type throws
            // InvalidCastException and stops the batch partway through. Entries before it stay
            // applied.
            foreach (Hashtable prop in props)
            {
                // A missing "name" key gives null here. Null equals none of the names below, so
                // that entry is ignored.
                string propName = (string)prop["name"];
                // The value is kept as object. Most branches pass it on unchanged, and only the
                // branches that need a string read it with "as string".
                object propValue = prop["value"];

                // One client name maps to two different property names depending on the runtime
                // type of the component.
                if (propName == "ratio")
                {
                    // A StiZipCode component gets the value on its "Ratio" property. Any other
                    // component, for example an image, gets it on "AspectRatio".
                    SetPropertyValue(report, component is Components.StiZipCode ? "Ratio" : "AspectRatio", component, propValue);
                }
                else if (propName == "rotation")
                {
                    // The client name and the property name differ here. "rotation" is written to
                    // ImageRotation, not to a property called Rotation.
                    SetPropertyValue(report, "ImageRotation", component, propValue);
                }
                else if (propName == "imageMultipleFactor")
                {
                    // "imageMultipleFactor" is written to MultipleFactor on the component itself.
                    // Compare "waterMarkMultipleFactor" further down, which is written to
                    // Watermark.ImageMultipleFactor.
                    SetPropertyValue(report, "MultipleFactor", component, propValue);
                }
				else if (propName == "subReportPage")
				{
                    // The page reference is resolved by name in SetSubReportPageProperty, which
                    // also handles the "[Not Assigned]" marker.
                    SetSubReportPageProperty(component, propValue);
				}
				else if (propName == "subReportUrl")
				{
                    // An empty string clears the subreport URL by passing null. Any other string
                    // is decoded before it is stored. Example: "" gives null, and an encoded URL
                    // gives its decoded form.
                    SetPropertyValue(report, "SubReportUrl", component, propValue as string != "" ? StiEncodingHelper.DecodeString(propValue as string) : null);
				}
                else if (propName == "contourColor")
                {
                    SetPropertyValue(report, "ContourColor", component, propValue);
                }
                else if (propName == "size")
                {
                    SetPropertyValue(report, "Size", component, propValue);
                }
				else if (propName == "checkValues")
				{
                    // "checkValues" is written to the generic Values property name.
                    SetPropertyValue(report, "Values", component, propValue);
				}
                else if (propName == "editable")
                {
                    // "editable" and "editableText" further down both write Editable. If a batch
                    // holds both, the one that comes later in the list wins.
                    SetPropertyValue(report, "Editable", component, propValue);
                }
				else if (propName == "checkStyleForFalse")
				{
                    SetPropertyValue(report, "CheckStyleForFalse", component, propValue);
				}
				else if (propName == "checkStyleForTrue")
				{
                    SetPropertyValue(report, "CheckStyleForTrue", component, propValue);
				}
                else if (propName == "checked")
                {
                    // The checked state is decoded and written to the Value member of Checked,
                    // given as the dotted path "Checked.Value", not assigned to Checked itself.
                    SetPropertyValue(report, "Checked.Value", component, StiEncodingHelper.DecodeString(propValue as string));
                }
				else if (propName == "container")
				{
                    // The clone's container is resolved by component name in SetContainerProperty.
                    SetContainerProperty(component, propValue);
				}
                else if (propName == "columnWidth")
                {
                    SetPropertyValue(report, "ColumnWidth", component, propValue);
                }
				else if (propName == "columnGaps")
				{
                    SetPropertyValue(report, "ColumnGaps", component, propValue);
				}
				else if (propName == "columns")
				{
                    SetPropertyValue(report, "Columns", component, propValue);
				}
                else if (propName == "columnDirection")
                {
                    SetPropertyValue(report, "ColumnDirection", component, propValue);
                }
                else if (propName == "minRowsInColumn")
                {
                    SetPropertyValue(report, "MinRowsInColumn", component, propValue);
                }
				else if (propName == "shapeBorderColor")
				{
                    // The shape border entries use a "shape" prefix on the client side but are
                    // written to the plain BorderColor and Style names.
                    SetPropertyValue(report, "BorderColor", component, propValue);
				}
				else if (propName == "shapeBorderStyle")
				{
                    SetPropertyValue(report, "Style", component, propValue);
				}
				else if (propName == "shapeType")
				{
                    // A shape type arrives as a class name and is turned into a new shape type
                    // object by SetShapeTypeProperty.
                    SetShapeTypeProperty(component, propValue);
				}
                else if (propName == "backColor")
                {
                    SetPropertyValue(report, "BackColor", component, propValue);
                }
                else if (propName == "foreColor")
                {
                    SetPropertyValue(report, "ForeColor", component, propValue);
                }
				else if (propName == "autoScale")
				{
                    SetPropertyValue(report, "AutoScale", component, propValue);
				}
				else if (propName == "rightToLeft")
				{
                    SetPropertyValue(report, "RightToLeft", component, propValue);
				}
				else if (propName == "showLabelText")
				{
                    SetPropertyValue(report, "ShowLabelText", component, propValue);
				}
				else if (propName == "barCodeAngle")
				{
                    // "barCodeAngle" and "textAngle" further down both write the Angle property.
                    SetPropertyValue(report, "Angle", component, propValue);
				}
				else if (propName == "codeType")
				{
                    // The barcode type is set through SetBarCodeTypeProperty rather than the
                    // generic path.
                    SetBarCodeTypeProperty(component, propValue);
				}
				else if (propName == "code")
				{
                    // The barcode content is decoded and written to Code.Value, the Value member
                    // of Code.
                    SetPropertyValue(report, "Code.Value", component, StiEncodingHelper.DecodeString(propValue as string));
				}
				else if (propName == "stretch")
				{
                    SetPropertyValue(report, "Stretch", component, propValue);
				}
				else if (propName == "componentStyle")
				{
				    // This value is assigned directly on the component, not through
				    // SetPropertyValue. The marker "[None]" becomes string.Empty and any other
				    // string is kept. Example: "[None]" gives "", and "Style1" stays "Style1".
				    component.ComponentStyle = propValue as string != "[None]" ? propValue as string : string.Empty;
				}
				else if (propName == "unitWidth")
				{
                    // "unitWidth" and "unitHeight" are written to PageWidth and PageHeight, so
                    // they apply to page components.
                    SetPropertyValue(report, "PageWidth", component, propValue);
				}
				else if (propName == "unitHeight")
				{
                    SetPropertyValue(report, "PageHeight", component, propValue);
				}
				else if (propName == "orientation")
				{
                    SetPropertyValue(report, "Orientation", component, propValue);
				}
				else if (propName == "unitMargins")
				{
                    // Page margins go through SetMarginsProperty. "textMargins" further down
                    // instead uses the generic path on Margins.
                    SetMarginsProperty(component, propValue);
				}
                else if (propName == "vertAlignment")
                {
                    SetPropertyValue(report, "VertAlignment", component, propValue);
                }
				else if (propName == "horAlignment")
				{
                    SetPropertyValue(report, "HorAlignment", component, propValue);
				}
				else if (propName == "textAngle")
				{
                    SetPropertyValue(report, "Angle", component, propValue);
				}
				else if (propName == "textMargins")
				{
                    // Text margins use the generic path on the Margins property name.
                    SetPropertyValue(report, "Margins", component, propValue);
				}
				else if (propName == "maxNumberOfLines")
				{
                    SetPropertyValue(report, "MaxNumberOfLines", component, propValue);
				}
				else if (propName == "cellWidth")
				{
                    SetPropertyValue(report, "CellWidth", component, propValue);
				}
				else if (propName == "cellHeight")
				{
                    SetPropertyValue(report, "CellHeight", component, propValue);
				}
				else if (propName == "horizontalSpacing")
				{
                    // The spacing names are shortened on the way: "horizontalSpacing" becomes
                    // HorSpacing and "verticalSpacing" becomes VertSpacing.
                    SetPropertyValue(report, "HorSpacing", component, propValue);
				}
				else if (propName == "verticalSpacing")
				{
                    SetPropertyValue(report, "VertSpacing", component, propValue);
				}
                else if (propName == "wordWrap")
                {
                    SetPropertyValue(report, "WordWrap", component, propValue);
                }
                else if (propName == "font")
                {
                    SetPropertyValue(report, "Font", component, propValue);
                }
                else if (propName == "textBrush")
                {
                    SetPropertyValue(report, "TextBrush", component, propValue);
                }
				else if (propName == "text")
				{
                    // The text content is handled by SetTextProperty rather than decoded here.
                    SetTextProperty(component, propValue);
				}
				else if (propName == "textFormat")
				{
                    // The text format is handled by SetTextFormatProperty.
                    SetTextFormatProperty(component, propValue);
				}
                else if (propName == "editableText")
                {
                    SetPropertyValue(report, "Editable", component, propValue);
                }
                else if (propName == "hideZeros")
                {
                    SetPropertyValue(report, "HideZeros", component, propValue);
                }
                else if (propName == "continuousText")
                {
                    SetPropertyValue(report, "ContinuousText", component, propValue);
                }
                else if (propName == "onlyText")
                {
                    SetPropertyValue(report, "OnlyText", component, propValue);
                }
				else if (propName == "allowHtmlTags")
				{
                    SetPropertyValue(report, "AllowHtmlTags", component, propValue);
				}
				else if (propName == "border")
				{
                    // Border and brush values are passed through as received. Any conversion is
                    // left to SetPropertyValue.
                    SetPropertyValue(report, "Border", component, propValue);
				}
                else if (propName == "brush")
                {
                    SetPropertyValue(report, "Brush", component, propValue);
                }
                else if (propName == "canGrow")
                {
                    SetPropertyValue(report, "CanGrow", component, propValue);
                }
                else if (propName == "canShrink")
                {
                    SetPropertyValue(report, "CanShrink", component, propValue);
                }
				else if (propName == "canBreak")
				{
                    SetPropertyValue(report, "CanBreak", component, propValue);
				}
				else if (propName == "autoWidth")
				{
                    SetPropertyValue(report, "AutoWidth", component, propValue);
				}
				else if (propName == "growToHeight")
				{
                    SetPropertyValue(report, "GrowToHeight", component, propValue);
				}
				else if (propName == "enabled")
				{
                    SetPropertyValue(report, "Enabled", component, propValue);
				}
				else if (propName == "printable")
				{
                    SetPropertyValue(report, "Printable", component, propValue);
				}
				else if (propName == "printOn")
				{
                    SetPropertyValue(report, "PrintOn", component, propValue);
				}
				else if (propName == "paperSize")
				{
                    SetPropertyValue(report, "PaperSize", component, propValue);
				}
				else if (propName == "waterMarkRatio")
				{
                    // From here, the "waterMark" client names go to members of the component's
                    // Watermark, given as dotted paths such as "Watermark.AspectRatio".
                    SetPropertyValue(report, "Watermark.AspectRatio", component, propValue);
				}
				else if (propName == "waterMarkRightToLeft")
				{
                    SetPropertyValue(report, "Watermark.RightToLeft", component, propValue);
				}
                else if (propName == "waterMarkEnabled")
				{
                    SetPropertyValue(report, "Watermark.Enabled", component, propValue);
				}
				else if (propName == "waterMarkEnabledExpression")
				{
                    // The watermark enabled-expression is decoded before it is stored. The flag
                    // "waterMarkEnabled" above is passed as received.
                    SetPropertyValue(report, "Watermark.EnabledExpression", component, StiEncodingHelper.DecodeString(propValue as string));
				}
				else if (propName == "waterMarkAngle")
				{
                    SetPropertyValue(report, "Watermark.Angle", component, propValue);
				}
				else if (propName == "waterMarkText")
				{
                    // The watermark text is decoded before it is stored.
                    SetPropertyValue(report, "Watermark.Text", component, StiEncodingHelper.DecodeString(propValue as string));
				}
                else if (propName == "waterMarkFont")
                {
                    SetPropertyValue(report, "Watermark.Font", component, propValue);
                }
                else if (propName == "waterMarkTextBrush")
                {
                    SetPropertyValue(report, "Watermark.TextBrush", component, propValue);
                }
                else if (propName == "waterMarkTextBehind")
                {
                    // "waterMarkTextBehind" is written to Watermark.ShowBehind.
                    // "waterMarkImageBehind" below goes to Watermark.ShowImageBehind.
                    SetPropertyValue(report, "Watermark.ShowBehind", component, propValue);
                }
				else if (propName == "waterMarkImageBehind")
				{
                    SetPropertyValue(report, "Watermark.ShowImageBehind", component, propValue);
				}
				else if (propName == "waterMarkImageAlign")
				{
                    SetPropertyValue(report, "Watermark.ImageAlignment", component, propValue);
				}
				else if (propName == "waterMarkMultipleFactor")
				{
                    // The watermark image settings use an "Image" prefix on the target side:
                    // MultipleFactor becomes ImageMultipleFactor, and the same holds for Stretch,
                    // Tiling and Transparency.
                    SetPropertyValue(report, "Watermark.ImageMultipleFactor", component, propValue);
				}
				else if (propName == "waterMarkStretch")
				{
                    SetPropertyValue(report, "Watermark.ImageStretch", component, propValue);
				}
				else if (propName == "waterMarkTiling")
				{
                    SetPropertyValue(report, "Watermark.ImageTiling", component, propValue);
				}
				else if (propName == "waterMarkTransparency")
				{
                    SetPropertyValue(report, "Watermark.ImageTransparency", component, propValue);
				}
				else if (propName == "newPageBefore")
				{
                    SetPropertyValue(report, "NewPageBefore", component, propValue);
				}
				else if (propName == "newPageAfter")
				{
                    SetPropertyValue(report, "NewPageAfter", component, propValue);
				}
				else if (propName == "newColumnBefore")
				{
                    SetPropertyValue(report, "NewColumnBefore", component, propValue);
				}
				else if (propName == "newColumnAfter")
				{
                    SetPropertyValue(report, "NewColumnAfter", component, propValue);
				}
				else if (propName == "skipFirst")
				{
                    SetPropertyValue(report, "SkipFirst", component, propValue);
				}
				else if (propName == "condition")
				{
                    // A single condition goes through SetConditionProperty. "conditions" further
                    // down goes through SetConditionsProperty.
                    SetConditionProperty(component, propValue);
				}
				else if (propName == "sortDirection")
				{
                    SetPropertyValue(report, "SortDirection", component, propValue);
				}
				else if (propName == "summarySortDirection")
				{
                    SetPropertyValue(report, "SummarySortDirection", component, propValue);
				}
				else if (propName == "summaryExpression")
				{
                    // The summary expression is decoded and written to SummaryExpression.Value.
                    SetPropertyValue(report, "SummaryExpression.Value", component, StiEncodingHelper.DecodeString(propValue as string));
				}
				else if (propName == "summaryType")
				{
                    SetPropertyValue(report, "SummaryType", component, propValue);
				}
				else if (propName == "sortData")
				{
                    // The sort, data source, relation, master component and business object
                    // settings each have their own setter, starting with SetSortDataProperty.
                    SetSortDataProperty(component, propValue);
				}
                else if (propName == "dataSource")
                {
				    SetDataSourceProperty(component, propValue);
                }
				else if (propName == "dataRelation")
				{
                    SetDataRelationProperty(component, propValue);
				}
                else if (propName == "masterComponent")
                {
                    SetMasterComponentProperty(component, propValue);
                }
                else if (propName == "businessObject")
                {
                    SetBusinessObjectProperty(component, propValue);
                }
                else if (propName == "countData")
                {
                    // The row count is passed as received to CountData.
                    SetPropertyValue(report, "CountData", component, propValue);
                }
				else if (propName == "filterEngine")
				{
                    SetPropertyValue(report, "FilterEngine", component, propValue);
				}
				else if (propName == "filterData")
				{
                    // The filter list, the filter switch and the filter mode each go to their own
                    // setter. Only the filter engine choice above uses the generic path.
                    SetFilterDataProperty(component, propValue);
				}
				else if (propName == "filterOn")
				{
                    SetFilterOnProperty(component, propValue);
				}
				else if (propName == "filterMode")
				{
                    SetFilterModeProperty(component, propValue);
				}
				else if (propName == "imageDataColumn")
				{
                    // "imageDataColumn" and "richTextDataColumn" further down both write
                    // DataColumn after decoding.
                    SetPropertyValue(report, "DataColumn", component, StiEncodingHelper.DecodeString(propValue as string));
				}
				else if (propName == "imageSrc")
				{
                    // The image source is passed as received, without decoding. "imageUrl",
                    // "imageFile" and "imageData" below are decoded first.
                    SetPropertyValue(report, "Image", component, propValue);
				}
				else if (propName == "imageUrl")
				{
                    // The URL is decoded and written to ImageURL.Value.
                    SetPropertyValue(report, "ImageURL.Value", component, StiEncodingHelper.DecodeString(propValue as string));
				}
				else if (propName == "imageFile")
				{
                    SetPropertyValue(report, "File", component, StiEncodingHelper.DecodeString(propValue as string));
				}
				else if (propName == "imageData")
				{
                    // The image data expression is decoded and written to ImageData.Value.
                    SetPropertyValue(report, "ImageData.Value", component, StiEncodingHelper.DecodeString(propValue as string));
				}
				else if (propName == "watermarkImageSrc")
				{
				    // This name is spelled "watermark" with a lowercase m, unlike the "waterMark"
				    // names above. Because name matching is case-sensitive, a client must send
				    // this exact spelling.
				    SetPropertyValue(report, "Watermark.Image", component, propValue);
				}
				else if (propName == "watermarkImageHyperlink")
				{
                    // The watermark image hyperlink is passed as received, without decoding.
                    SetPropertyValue(report, "Watermark.ImageHyperlink", component, propValue);
				}
				else if (propName == "stopBeforePrint")
				{
                    SetPropertyValue(report, "StopBeforePrint", component, propValue);
				}
                else if (propName == "titleBeforeHeader")
                {
                    SetPropertyValue(report, "TitleBeforeHeader", component, propValue);
                }
                else if (propName == "crossTabEmptyValue")
                {
                    // The cross-tab empty value is decoded. The other cross-tab settings below are
                    // passed as received.
                    SetPropertyValue(report, "EmptyValue", component, StiEncodingHelper.DecodeString(propValue as string));
                }
				else if (propName == "crossTabHorAlign")
				{
                    // "crossTabHorAlign" shares the HorAlignment target with "horAlignment" above.
                    SetPropertyValue(report, "HorAlignment", component, propValue);
				}
				else if (propName == "printIfEmpty")
				{
                    SetPropertyValue(report, "PrintIfEmpty", component, propValue);
				}
				else if (propName == "printOnAllPages")
				{
                    SetPropertyValue(report, "PrintOnAllPages", component, propValue);
				}
				else if (propName == "crossTabWrap")
				{
                    SetPropertyValue(report, "Wrap", component, propValue);
				}
				else if (propName == "crossTabWrapGap")
				{
                    SetPropertyValue(report, "WrapGap", component, propValue);
				}
                else if (propName == "crossTabPrintTitle")
                {
                    // "crossTabPrintTitle" is written to PrintTitleOnAllPages.
                    SetPropertyValue(report, "PrintTitleOnAllPages", component, propValue);
                }
				else if (propName == "keyDataColumn")
				{
                    // The key columns are passed as received. "parentValue" below is decoded
                    // first.
                    SetPropertyValue(report, "KeyDataColumn", component, propValue);
				}
                else if (propName == "masterKeyDataColumn")
                {
                    SetPropertyValue(report, "MasterKeyDataColumn", component, propValue);
                }
				else if (propName == "parentValue")
				{
                    SetPropertyValue(report, "ParentValue", component, StiEncodingHelper.DecodeString(propValue as string));
				}
				else if (propName == "indent")
				{
                    SetPropertyValue(report, "Indent", component, propValue);
				}
				else if (propName == "headers")
				{
                    // The header and footer values are decoded before they are stored.
                    SetPropertyValue(report, "Headers", component, StiEncodingHelper.DecodeString(propValue as string));
				}
				else if (propName == "footers")
				{
                    SetPropertyValue(report, "Footers", component, StiEncodingHelper.DecodeString(propValue as string));
				}
                else if (propName == "aliasName")
                {
				    // The alias is decoded and assigned directly on the component, not through
				    // SetPropertyValue.
				    component.Alias = StiEncodingHelper.DecodeString(propValue as string);
                }
                else if (propName == "oddStyle")
                {
                    // Odd and even row styles use the same "[None]" marker as componentStyle:
                    // "[None]" is stored as string.Empty and any other name is kept.
                    SetPropertyValue(report, "OddStyle", component, propValue as string != "[None]" ? propValue as string : string.Empty);
                }
                else if (propName == "evenStyle")
                {
                    SetPropertyValue(report, "EvenStyle", component, propValue as string != "[None]" ? propValue as string : string.Empty);
                }
				else if (propName == "largeHeight")
				{
					SetPropertyValue(report, "LargeHeight", component, propValue);
				}
				else if (propName == "largeHeightFactor")
				{
                    SetPropertyValue(report, "LargeHeightFactor", component, propValue);
				}
				else if (propName == "calcInvisible")
				{
                    SetPropertyValue(report, "CalcInvisible", component, propValue);
				}
				else if (propName == "richText")
				{
                    // The rich text content goes through SetRichTextProperty.
                    SetRichTextProperty(component, propValue);
				}
				else if (propName == "richTextUrl")
				{
                    // The rich text URL is decoded and written to DataUrl.Value.
                    SetPropertyValue(report, "DataUrl.Value", component, StiEncodingHelper.DecodeString(propValue as string));
				}
				else if (propName == "richTextDataColumn")
				{
                    SetPropertyValue(report, "DataColumn", component, StiEncodingHelper.DecodeString(propValue as string));
				}
				else if (propName == "restrictions")
				{
                    // Restrictions and the conditions list each have their own setter.
                    SetRestrictionsProperty(component, propValue);
				}
				else if (propName == "conditions")
				{
                    SetConditionsProperty(component, propValue);
				}
				else if (propName == "trimming")
				{
                    // Trimming and text direction are members of TextOptions and are written
                    // through dotted paths.
                    SetPropertyValue(report, "TextOptions.Trimming", component, propValue);
				}
				else if (propName == "textOptionsRightToLeft")
				{
                    SetPropertyValue(report, "TextOptions.RightToLeft", component, propValue);
				}
				else if (propName == "processAt")
				{
                    SetPropertyValue(report, "ProcessAt", component, propValue);
				}
				else if (propName == "processingDuplicates")
				{
                    SetPropertyValue(report, "ProcessingDuplicates", component, propValue);
				}
				else if (propName == "shrinkFontToFit")
				{
                    SetPropertyValue(report, "ShrinkFontToFit", component, propValue);
				}
				else if (propName == "shrinkFontToFitMinimumSize")
				{
                    SetPropertyValue(report, "ShrinkFontToFitMinimumSize", component, propValue);
				}
                else if (propName == "textType")
                {
                    // "textType" is written to the generic Type property name.
                    SetPropertyValue(report, "Type", component, propValue);
                }
				else if (propName == "resetPageNumber")
				{
                    SetPropertyValue(report, "ResetPageNumber", component, propValue);
				}
                else if (propName == "printOnPreviousPage")
                {
                    SetPropertyValue(report, "PrintOnPreviousPage", component, propValue);
                }
                else if (propName == "printHeadersFootersFromPreviousPage")
                {
                    SetPropertyValue(report, "PrintHeadersFootersFromPreviousPage", component, propValue);
                }
				else if (propName == "printAtBottom")
				{
                    SetPropertyValue(report, "PrintAtBottom", component, propValue);
				}
				else if (propName == "printIfDetailEmpty")
				{
                    SetPropertyValue(report, "PrintIfDetailEmpty", component, propValue);
				}
				else if (propName == "keepGroupTogether")
				{
                    SetPropertyValue(report, "KeepGroupTogether", component, propValue);
				}
				else if (propName == "keepGroupHeaderTogether")
				{
                    SetPropertyValue(report, "KeepGroupHeaderTogether", component, propValue);
				}
				else if (propName == "keepGroupFooterTogether")
				{
                    SetPropertyValue(report, "KeepGroupFooterTogether", component, propValue);
				}
				else if (propName == "keepHeaderTogether")
				{
                    SetPropertyValue(report, "KeepHeaderTogether", component, propValue);
				}
				else if (propName == "keepFooterTogether")
				{
                    SetPropertyValue(report, "KeepFooterTogether", component, propValue);
				}
				else if (propName == "keepDetailsTogether")
				{
                    SetPropertyValue(report, "KeepDetailsTogether", component, propValue);
				}
				else if (propName == "interaction")
				{
                    // Interaction settings go through SetInteractionProperty.
                    SetInteractionProperty(component, propValue);
				}
				else if (propName == "chartStyle")
				{
                    // Chart, gauge, map and cross-tab styles each have their own style setter.
                    SetChartStyleProperty(component, propValue);
				}
				else if (propName == "gaugeStyle")
				{
                    SetGaugeStyleProperty(component, propValue);
				}
				else if (propName == "mapStyle")
				{
                    SetMapStyleProperty(component, propValue);
				}
                else if (propName == "crossTabStyle")
                {
                    SetCrossTabStyleProperty(component, propValue);
                }
				else if (propName == "shiftMode")
				{
                    // The shift mode goes through SetShiftModeProperty.
                    SetShiftModeProperty(component, propValue);
				}
				else if (propName == "cellDockStyle")
				{
                    // The table settings start here. "tableAutoWidth" and "tableRightToLeft" below
                    // reuse the AutoWidth and RightToLeft targets that the non-table names also
                    // write.
                    SetPropertyValue(report, "CellDockStyle", component, propValue);
				}
				else if (propName == "fixedWidth")
				{
                    SetPropertyValue(report, "FixedWidth", component, propValue);
				}
				else if (propName == "tableAutoWidth")
				{
                    // This writes the same AutoWidth target as "autoWidth" above.
                    SetPropertyValue(report, "AutoWidth", component, propValue);
				}
				else if (propName == "autoWidthType")
				{
                    SetPropertyValue(report, "AutoWidthType", component, propValue);
				}
				else if (propName == "headerRowsCount")
				{
                    SetPropertyValue(report, "HeaderRowsCount", component, propValue);
				}
				else if (propName == "footerRowsCount")
				{
                    SetPropertyValue(report, "FooterRowsCount", component, propValue);
				}
				else if (propName == "tableRightToLeft")
				{
                    // This writes the same RightToLeft target as "rightToLeft" above.
                    SetPropertyValue(report, "RightToLeft", component, propValue);
				}
				else if (propName == "dockableTable")
				{
                    SetPropertyValue(report, "DockableTable", component, propValue);
				}
                else if (propName == "headerPrintOn")
                {
                    // The "header…" names map to table header properties of the same name, each
                    // passed as received.
                    SetPropertyValue(report, "HeaderPrintOn", component, propValue);
                }
                else if (propName == "headerCanGrow")
                {
                    SetPropertyValue(report, "HeaderCanGrow", component, propValue);
                }
                else if (propName == "headerCanShrink")
                {
                    SetPropertyValue(report, "HeaderCanShrink", component, propValue);
                }
				else if (propName == "headerCanBreak")
				{
                    SetPropertyValue(report, "HeaderCanBreak", component, propValue);
				}
				else if (propName == "headerPrintAtBottom")
				{
                    SetPropertyValue(report, "HeaderPrintAtBottom", component, propValue);
				}
				else if (propName == "headerPrintIfEmpty")
				{
                    SetPropertyValue(report, "HeaderPrintIfEmpty", component, propValue);
				}
				else if (propName == "headerPrintOnAllPages")
				{
                    SetPropertyValue(report, "HeaderPrintOnAllPages", component, propValue);
				}
				else if (propName == "headerPrintOnEvenOddPages")
				{
                    SetPropertyValue(report, "HeaderPrintOnEvenOddPages", component, propValue);
				}
				else if (propName == "footerPrintOn")
				{
                    // The "footer…" names mirror the header group above, one-to-one.
                    SetPropertyValue(report, "FooterPrintOn", component, propValue);
				}
                else if (propName == "footerCanGrow")
                {
                    SetPropertyValue(report, "FooterCanGrow", component, propValue);
                }
                else if (propName == "footerCanShrink")
                {
                    SetPropertyValue(report, "FooterCanShrink", component, propValue);
                }
				else if (propName == "footerCanBreak")
				{
                    SetPropertyValue(report, "FooterCanBreak", component, propValue);
				}
				else if (propName == "footerPrintAtBottom")
				{
                    SetPropertyValue(report, "FooterPrintAtBottom", component, propValue);
				}
				else if (propName == "footerPrintIfEmpty")
				{
                    SetPropertyValue(report, "FooterPrintIfEmpty", component, propValue);
				}
				else if (propName == "footerPrintOnAllPages")
				{
                    SetPropertyValue(report, "FooterPrintOnAllPages", component, propValue);
				}
				else if (propName == "footerPrintOnEvenOddPages")
				{
                    SetPropertyValue(report, "FooterPrintOnEvenOddPages", component, propValue);
				}
				else if (propName == "locked")
				{
                    // Locked, Linked, DockStyle and MirrorMargins are plain flags or enum values,
                    // passed as received.
                    SetPropertyValue(report, "Locked", component, propValue);
				}
				else if (propName == "linked")
				{
                    SetPropertyValue(report, "Linked", component, propValue);
				}
				else if (propName == "dockStyle")
				{
                    SetPropertyValue(report, "DockStyle", component, propValue);
				}
				else if (propName == "mirrorMargins")
				{
                    SetPropertyValue(report, "MirrorMargins", component, propValue);
				}
				else if (propName == "subReportParameters")
				{
                    // Subreport parameters go through SetSubReportParametersProperty.
                    SetSubReportParametersProperty(component, propValue);
				}
				else if (propName == "segmentPerWidth")
				{
                    // The segment counts are passed as received to SegmentPerWidth and
                    // SegmentPerHeight.
                    SetPropertyValue(report, "SegmentPerWidth", component, propValue);
				}
                else if (propName == "segmentPerHeight")
				{
                    SetPropertyValue(report, "SegmentPerHeight", component, propValue);
				}
            }
        }

		/// <summary>
		/// Sets or clears the page that a subreport points to. The component must be a
		/// StiSubReport, because the direct cast throws InvalidCastException for any other type.
		/// The string "[Not Assigned]" clears the reference, and any other string is used as a page
		/// name.
		/// </summary>
		public static void SetSubReportPageProperty(object component, object propertyValue)
		{
			Stimulsoft.Report.Components.StiSubReport subrep = (Stimulsoft.Report.Components.StiSubReport)component;
            var report = subrep.Report;

			// Only the exact marker string clears the link. Every other value, including an empty
			// string, is treated as a page name.
			if (propertyValue as string != "[Not Assigned]")
			{
                // The page is looked up by name in the owning report's Pages collection. Example:
                // "Page2" selects the page of that name from report.Pages.
                subrep.SubReportPage = report.Pages[propertyValue as string];
			}
			else
			{
                // Null detaches the subreport from any page.
                subrep.SubReportPage = null;
			}
		}

		/// <summary>
		/// Sets or clears the container that a clone component shows, using the same "[Not
		/// Assigned]" marker as the subreport page setter.
		/// </summary>
		public static void SetContainerProperty(object component, object propertyValue)
		{
            // The direct cast requires a StiClone and throws InvalidCastException for any other
            // component type.
            Stimulsoft.Report.Components.StiClone clone = (Stimulsoft.Report.Components.StiClone)component;

			if (propertyValue as string != "[Not Assigned]")
			{
				// The report is needed only to look up the name, so it is read inside this branch.
				var report = clone.Report;
                // The component found by name is cast to StiContainer. A found component that is
                // not a container throws InvalidCastException. A null result casts to null and
                // leaves the clone with no container.
                clone.Container = (Stimulsoft.Report.Components.StiContainer)report.GetComponentByName(propertyValue as string);
			}
			else
			{
                // Null unlinks the clone from any container.
                clone.Container = null;
			}
		}

		/// <summary>
		/// Replaces the shape's ShapeType with a new object chosen by class name. The value must be
		/// the exact, case-sensitive class name, such as "StiOvalShapeType". All 32 names are
		/// distinct, so at most one test matches. A value that matches none, including null or a
		/// non-string value, leaves ShapeType unchanged.
		/// </summary>
		public static void SetShapeTypeProperty(object component, object propValue_)
		{
			// The direct cast requires a StiShape and throws InvalidCastException for any other
			// component type.
			Stimulsoft.Report.Components.StiShape stiShape = (Stimulsoft.Report.Components.StiShape)component;
			// A non-string value becomes null here, and null fails every comparison below.
			string propValue = propValue_ as string;
			
			// Each test is a separate if rather than else-if, but the names are distinct, so the
			// result matches an else-if chain. Every match creates a fresh instance, so two shapes
			// never share a ShapeType object through this method.
			if (propValue_ as string == "StiArrowShapeType") stiShape.ShapeType = new Stimulsoft.Report.Components.ShapeTypes.StiArrowShapeType();
			if (propValue == "StiDiagonalDownLineShapeType") stiShape.ShapeType = new Stimulsoft.Report.Components.ShapeTypes.StiDiagonalDownLineShapeType();
			if (propValue == "StiDiagonalUpLineShapeType") stiShape.ShapeType = new Stimulsoft.Report.Components.ShapeTypes.StiDiagonalUpLineShapeType();
			if (propValue == "StiHorizontalLineShapeType") stiShape.ShapeType = new Stimulsoft.Report.Components.ShapeTypes.StiHorizontalLineShapeType();
			if (propValue == "StiLeftAndRightLineShapeType") stiShape.ShapeType = new Stimulsoft.Report.Components.ShapeTypes.StiLeftAndRightLineShapeType();
			if (propValue == "StiOvalShapeType") stiShape.ShapeType = new Stimulsoft.Report.Components.ShapeTypes.StiOvalShapeType();
			if (propValue == "StiRectangleShapeType") stiShape.ShapeType = new Stimulsoft.Report.Components.ShapeTypes.StiRectangleShapeType();
			if (propValue == "StiRoundedRectangleShapeType") stiShape.ShapeType = new Stimulsoft.Report.Components.ShapeTypes.StiRoundedRectangleShapeType();
			if (propValue == "StiTopAndBottomLineShapeType") stiShape.ShapeType = new Stimulsoft.Report.Components.ShapeTypes.StiTopAndBottomLineShapeType();
			if (propValue == "StiTriangleShapeType") stiShape.ShapeType = new Stimulsoft.Report.Components.ShapeTypes.StiTriangleShapeType();
			if (propValue == "StiVerticalLineShapeType") stiShape.ShapeType = new Stimulsoft.Report.Components.ShapeTypes.StiVerticalLineShapeType();
			if (propValue == "StiComplexArrowShapeType") stiShape.ShapeType = new Stimulsoft.Report.Components.ShapeTypes.StiComplexArrowShapeType();
			if (propValue == "StiBentArrowShapeType") stiShape.ShapeType = new Stimulsoft.Report.Components.ShapeTypes.StiBentArrowShapeType();
			if (propValue == "StiChevronShapeType") stiShape.ShapeType = new Stimulsoft.Report.Components.ShapeTypes.StiChevronShapeType();
			if (propValue == "StiDivisionShapeType") stiShape.ShapeType = new Stimulsoft.Report.Components.ShapeTypes.StiDivisionShapeType();
			if (propValue == "StiEqualShapeType") stiShape.ShapeType = new Stimulsoft.Report.Components.ShapeTypes.StiEqualShapeType();
			if (propValue == "StiFlowchartCardShapeType") stiShape.ShapeType = new Stimulsoft.Report.Components.ShapeTypes.StiFlowchartCardShapeType();
			if (propValue == "StiFlowchartCollateShapeType") stiShape.ShapeType = new Stimulsoft.Report.Components.ShapeTypes.StiFlowchartCollateShapeType();
			if (propValue == "StiFlowchartDecisionShapeType") stiShape.ShapeType = new Stimulsoft.Report.Components.ShapeTypes.StiFlowchartDecisionShapeType();
			if (propValue == "StiFlowchartManualInputShapeType") stiShape.ShapeType = new Stimulsoft.Report.Components.ShapeTypes.StiFlowchartManualInputShapeType();
			if (propValue == "StiFlowchartOffPageConnectorShapeType") stiShape.ShapeType = new Stimulsoft.Report.Components.ShapeTypes.StiFlowchartOffPageConnectorShapeType();
			if (propValue == "StiFlowchartPreparationShapeType") stiShape.ShapeType = new Stimulsoft.Report.Components.ShapeTypes.StiFlowchartPreparationShapeType();
			if (propValue == "StiFlowchartSortShapeType") stiShape.ShapeType = new Stimulsoft.Report.Components.ShapeTypes.StiFlowchartSortShapeType();
			if (propValue == "StiFrameShapeType") stiShape.ShapeType = new Stimulsoft.Report.Components.ShapeTypes.StiFrameShapeType();
			if (propValue == "StiMinusShapeType") stiShape.ShapeType = new Stimulsoft.Report.Components.ShapeTypes.StiMinusShapeType();
			if (propValue == "StiMultiplyShapeType") stiShape.ShapeType = new Stimulsoft.Report.Components.ShapeTypes.StiMultiplyShapeType();
			if (propValue == "StiParallelogramShapeType") stiShape.ShapeType = new Stimulsoft.Report.Components.ShapeTypes.StiParallelogramShapeType();
			if (propValue == "StiPlusShapeType") stiShape.ShapeType = new Stimulsoft.Report.Components.ShapeTypes.StiPlusShapeType();
			if (propValue == "StiRegularPentagonShapeType") stiShape.ShapeType = new Stimulsoft.Report.Components.ShapeTypes.StiRegularPentagonShapeType();
			if (propValue == "StiTrapezoidShapeType") stiShape.ShapeType = new Stimulsoft.Report.Components.ShapeTypes.StiTrapezoidShapeType();
			if (propValue == "StiSnipSameSideCornerRectangleShapeType") stiShape.ShapeType = new Stimulsoft.Report.Components.ShapeTypes.StiSnipSameSideCornerRectangleShapeType();
			// An unknown name, such as a misspelt class name, reaches the end of the method with
			// no assignment and no error.
			if (propValue == "StiSnipDiagonalSideCornerRectangleShapeType") stiShape.ShapeType = new Stimulsoft.Report.Components.ShapeTypes.StiSnipDiagonalSideCornerRectangleShapeType();
		}

		#endregion
	}
}
