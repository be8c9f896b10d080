/*
 * Builds three toolbar controls for the web report viewer: a save button, a drop-down of export
 * formats and a parameters button. The drop-down lists only the formats the viewer enables and
 * preselects the viewer's default save type by its localized text. In Ajax mode the save button
 * posts back the command "Save" joined to the drop-down's current text, looking the list up in the
 * browser by the viewer's client ID plus "_SaveTypeList", so that ID must match how the list
 * renders. The parameters button starts pressed and opens the client-side parameters panel only
 * when the report has user request variables and the request panel is visible; otherwise it is
 * disabled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Stimulsoft.Base;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Web;
using Stimulsoft.Report.Export;

namespace Stimulsoft.Report.Web
{
	/// <summary>
    /// Save
	/// </summary>
	[ToolboxItem(false)]
    internal sealed class StiSaveToolButton : StiToolButton
	{
		#region constructors
        /// <summary>
        /// The caption comes from the viewer's localization and the base gets "Save" as the command
        /// name; a null viewer throws here, because the viewer is dereferenced before any check.
        /// </summary>
        public StiSaveToolButton(DorlaRelViewer viewer)
            : base(viewer, viewer.GetLocalization("A_WebViewer", "SaveReport"), "Save")
		{
			this.ID = "Save";

            // Without Ajax no ClickEvent is set here, so the click behaviour is whatever the base
            // control gives by default.
            if (viewer.IsAjax)
		    {
                // GetPostBackEventReference returns a script call whose event argument is the
                // literal 'Save'. The Replace swaps that literal for a JavaScript expression that
                // appends the list's value at click time. For example, a selected value "Pdf File"
                // makes the argument "SavePdfFile". JavaScript replace with a string pattern
                // removes only the first match, so the two calls strip at most two spaces and a
                // value with three spaces keeps its third.
                string click = viewer.Page.ClientScript.GetPostBackEventReference(viewer, "Save");
                click = click.Replace("'Save'",
                    "'Save' + document.getElementById('" + viewer.ClientID + "_SaveTypeList').value.replace(' ', '').replace(' ', '')");
			    // The trailing semicolon lets further script be appended to the click handler.
			    this.ClickEvent = click + ";";
		    }
		}
		#endregion
	}
	
	[ToolboxItem(false)]
    internal sealed class StiSaveTypeList : StiDropDownList
    {
        /// <summary>
        /// Fills the list with one localized entry per enabled export format, then selects the
        /// entry that matches the viewer's defaultSaveType.
        /// </summary>
        public StiSaveTypeList(DorlaRelViewer viewer)
            : base(viewer)
        {
            #region construtor tools

            // The ID is fixed, unlike the parameters button's ID, which is prefixed with the
            // viewer's ClientID.
            this.ID = "SaveTypeList";

            this.viewer = viewer;
            this.Width = Unit.Pixel(160);

            // With a null viewer the list stays empty and no default is selected.
            if (viewer != null)
            {
                // Items.Add with a string sets only the text, so each item's value equals its
                // localized text; SelectedValue below and the save button's script both depend on
                // this. The order of these lines fixes the item order and therefore which entry
                // index 0 is.
                if (viewer.ShowExportToDocument) this.Items.Add(viewer.GetLocalization("FormViewer", "DocumentFile"));
                // PDF is offered only when the engine runs in full trust, even if ShowExportToPdf
                // is set.
                if (viewer.ShowExportToPdf && StiOptions.Engine.FullTrust) this.Items.Add(viewer.GetLocalization("Export", "ExportTypePdfFile"));
                if (viewer.ShowExportToXps) this.Items.Add(viewer.GetLocalization("Export", "ExportTypeXpsFile"));
                if (viewer.ShowExportToPowerPoint) this.Items.Add(viewer.GetLocalization("Export", "ExportTypePpt2007File"));
                if (viewer.ShowExportToHtml) this.Items.Add(viewer.GetLocalization("Export", "ExportTypeHtmlFile"));
                if (viewer.ShowExportToMht) this.Items.Add(viewer.GetLocalization("Export", "ExportTypeMhtFile"));
                if (viewer.ShowExportToText) this.Items.Add(viewer.GetLocalization("Export", "ExportTypeTxtFile"));
                if (viewer.ShowExportToRtf) this.Items.Add(viewer.GetLocalization("Export", "ExportTypeRtfFile"));
                if (viewer.ShowExportToWord2007) this.Items.Add(viewer.GetLocalization("Export", "ExportTypeWord2007File"));
                if (viewer.ShowExportToOdt) this.Items.Add(viewer.GetLocalization("Export", "ExportTypeWriterFile"));
                if (viewer.ShowExportToExcel) this.Items.Add(viewer.GetLocalization("Export", "ExportTypeExcelFile"));
                if (viewer.ShowExportToExcelXml) this.Items.Add(viewer.GetLocalization("Export", "ExportTypeExcelXmlFile"));
                if (viewer.ShowExportToExcel2007) this.Items.Add(viewer.GetLocalization("Export", "ExportTypeExcel2007File"));
                if (viewer.ShowExportToOds) this.Items.Add(viewer.GetLocalization("Export", "ExportTypeCalcFile"));
                if (viewer.ShowExportToCsv) this.Items.Add(viewer.GetLocalization("Export", "ExportTypeCsvFile"));
                if (viewer.ShowExportToDbf) this.Items.Add(viewer.GetLocalization("Export", "ExportTypeDbfFile"));
                if (viewer.ShowExportToXml) this.Items.Add(viewer.GetLocalization("Export", "ExportTypeXmlFile"));
                if (viewer.ShowExportToDif) this.Items.Add(viewer.GetLocalization("Export", "ExportTypeDifFile"));
                if (viewer.ShowExportToSylk) this.Items.Add(viewer.GetLocalization("Export", "ExportTypeSylkFile"));
                if (viewer.ShowExportToBmp) this.Items.Add(viewer.GetLocalization("Export", "ExportTypeBmpFile"));
                if (viewer.ShowExportToGif) this.Items.Add(viewer.GetLocalization("Export", "ExportTypeGifFile"));
                if (viewer.ShowExportToJpeg) this.Items.Add(viewer.GetLocalization("Export", "ExportTypeJpegFile"));
                if (viewer.ShowExportToPcx) this.Items.Add(viewer.GetLocalization("Export", "ExportTypePcxFile"));
                if (viewer.ShowExportToPng) this.Items.Add(viewer.GetLocalization("Export", "ExportTypePngFile"));
                if (viewer.ShowExportToTiff) this.Items.Add(viewer.GetLocalization("Export", "ExportTypeTiffFile"));
                if (viewer.ShowExportToMetafile) this.Items.Add(viewer.GetLocalization("Export", "ExportTypeMetafile"));
                if (viewer.ShowExportToSvg) this.Items.Add(viewer.GetLocalization("Export", "ExportTypeSvgFile"));
                if (viewer.ShowExportToSvgz) this.Items.Add(viewer.GetLocalization("Export", "ExportTypeSvgzFile"));

                // Each case looks up the same localization key used when the items were added, so
                // the selected value matches an item's text exactly. With ASP.NET's ListControl,
                // setting SelectedValue to text that is not in a non-empty list throws, so the
                // default format's Show flag must be on.
                switch (viewer.defaultSaveType)
                {
                    case StiExportFormat.None:
                        {
                            // None selects the first listed format, which is the document format
                            // when ShowExportToDocument is set. On an empty list, index 0 is only
                            // held until items exist.
                            this.SelectedIndex = 0;
                        }
                        break;

                    case StiExportFormat.Document:
                        {
                            this.SelectedValue = viewer.GetLocalization("FormViewer", "DocumentFile");
                        }
                        break;

                    // Selecting the PDF entry needs full trust as well, because the item is added
                    // only then.
                    case StiExportFormat.Pdf:
                        {
                            this.SelectedValue = viewer.GetLocalization("Export", "ExportTypePdfFile");
                        }
                        break;

                    case StiExportFormat.Xps:
                        {
                            this.SelectedValue = viewer.GetLocalization("Export", "ExportTypeXpsFile");
                        }
                        break;

                    case StiExportFormat.Ppt2007:
                        {
                            this.SelectedValue = viewer.GetLocalization("Export", "ExportTypePpt2007File");
                        }
                        break;

                    case StiExportFormat.Html:
                        {
                            this.SelectedValue = viewer.GetLocalization("Export", "ExportTypeHtmlFile");
                        }
                        break;

                    case StiExportFormat.Mht:
                        {
                            this.SelectedValue = viewer.GetLocalization("Export", "ExportTypeMhtFile");
                        }
                        break;

                    case StiExportFormat.Text:
                        {
                            this.SelectedValue = viewer.GetLocalization("Export", "ExportTypeTxtFile");
                        }
                        break;

                    case StiExportFormat.Rtf:
                        {
                            this.SelectedValue = viewer.GetLocalization("Export", "ExportTypeRtfFile");
                        }
                        break;

                    case StiExportFormat.Word2007:
                        {
                            this.SelectedValue = viewer.GetLocalization("Export", "ExportTypeWord2007File");
                        }
                        break;

                    case StiExportFormat.Odt:
                        {
                            this.SelectedValue = viewer.GetLocalization("Export", "ExportTypeWriterFile");
                        }
                        break;

                    case StiExportFormat.Excel:
                        {
                            this.SelectedValue = viewer.GetLocalization("Export", "ExportTypeExcelFile");
                        }
                        break;

                    case StiExportFormat.ExcelXml:
                        {
                            this.SelectedValue = viewer.GetLocalization("Export", "ExportTypeExcelXmlFile");
                        }
                        break;

                    case StiExportFormat.Excel2007:
                        {
                            this.SelectedValue = viewer.GetLocalization("Export", "ExportTypeExcel2007File");
                        }
                        break;

                    case StiExportFormat.Ods:
                        {
                            this.SelectedValue = viewer.GetLocalization("Export", "ExportTypeCalcFile");
                        }
                        break;

                    case StiExportFormat.Csv:
                        {
                            this.SelectedValue = viewer.GetLocalization("Export", "ExportTypeCsvFile");
                        }
                        break;

                    case StiExportFormat.Dbf:
                        {
                            this.SelectedValue = viewer.GetLocalization("Export", "ExportTypeDbfFile");
                        }
                        break;

                    case StiExportFormat.Xml:
                        {
                            this.SelectedValue = viewer.GetLocalization("Export", "ExportTypeXmlFile");
                        }
                        break;

                    case StiExportFormat.Dif:
                        {
                            this.SelectedValue = viewer.GetLocalization("Export", "ExportTypeDifFile");
                        }
                        break;

                    case StiExportFormat.Sylk:
                        {
                            this.SelectedValue = viewer.GetLocalization("Export", "ExportTypeSylkFile");
                        }
                        break;

                    case StiExportFormat.ImageBmp:
                        {
                            this.SelectedValue = viewer.GetLocalization("Export", "ExportTypeBmpFile");
                        }
                        break;

                    case StiExportFormat.ImageGif:
                        {
                            this.SelectedValue = viewer.GetLocalization("Export", "ExportTypeGifFile");
                        }
                        break;

                    case StiExportFormat.ImageJpeg:
                        {
                            this.SelectedValue = viewer.GetLocalization("Export", "ExportTypeJpegFile");
                        }
                        break;

                    case StiExportFormat.ImagePcx:
                        {
                            this.SelectedValue = viewer.GetLocalization("Export", "ExportTypePcxFile");
                        }
                        break;

                    case StiExportFormat.ImagePng:
                        {
                            this.SelectedValue = viewer.GetLocalization("Export", "ExportTypePngFile");
                        }
                        break;

                    case StiExportFormat.ImageTiff:
                        {
                            this.SelectedValue = viewer.GetLocalization("Export", "ExportTypeTiffFile");
                        }
                        break;

                    // The Emf format maps to the generic metafile entry, which comes from the
                    // ShowExportToMetafile flag.
                    case StiExportFormat.ImageEmf:
                        {
                            this.SelectedValue = viewer.GetLocalization("Export", "ExportTypeMetafile");
                        }
                        break;

                    case StiExportFormat.ImageSvg:
                        {
                            this.SelectedValue = viewer.GetLocalization("Export", "ExportTypeSvgFile");
                        }
                        break;

                    case StiExportFormat.ImageSvgz:
                        {
                            this.SelectedValue = viewer.GetLocalization("Export", "ExportTypeSvgzFile");
                        }
                        break;

                    default:
                        // Any export format without a case above, such as a newer enum member,
                        // stops the list's construction with this exception.
                        throw new ArgumentException(string.Format("Value {0} not support by DorlaRelViewer", viewer.defaultSaveType));
                }
            }
            #endregion            
        }
    }

	/// <summary>
	/// Parameters (from dictionary)
	/// </summary>
	[ToolboxItem(false)]
    internal sealed class StiParametersToolButton : StiToolButton
	{
		#region constructors
        /// <summary>
        /// The caption is localized, and the base receives "Parameters" as the command name.
        /// </summary>
        public StiParametersToolButton(DorlaRelViewer viewer) :
            base(
			viewer,
            viewer.GetLocalization("PropertyMain", "Parameters"),
            "Parameters")
		{
		    // The ID is built from the viewer's ClientID, so each viewer on a page gets a distinct
		    // button ID.
		    this.ID = viewer.ClientID + "ParametersButton";

            // The null check on Report runs first, so a viewer without a report gives a disabled
            // button instead of a null dereference on Dictionary.
            if (viewer.Report != null && viewer.Report.Dictionary.IsRequestFromUserVariablesPresent && viewer.RequestPanelVisible)
            {
                // The button renders pressed from the start, which matches the parameters panel
                // being shown when the request panel is visible.
                CssClass = "pressed";
                IsPressed = true;

                // The client script receives the viewer's ClientID and the button element itself,
                // so it can find that viewer's panel and change this button's state.
                this.ClickEvent = "ShowPanelParameters('" + viewer.ClientID + "', this)";
            }
            else this.Enabled = false;
		}
		#endregion
	}
}
