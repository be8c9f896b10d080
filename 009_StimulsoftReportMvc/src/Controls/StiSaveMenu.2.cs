/*
 * Builds the image and data export submenus for the MVC report viewer. Each Items getter reads the
 * show flags on the viewer options and returns a new ArrayList with one StiMenuItem per enabled
 * format, in a fixed order. Each item gets its action id, this menu's MenuName, an icon file and a
 * caption from the localized "Export" group. The list is rebuilt on every read, so later changes
 * to the flags appear the next time Items is read.
 */
using System.Web;
using System.Web.Mvc;
using System.Collections;
using System.Drawing.Imaging;
using Stimulsoft.Report;
using Stimulsoft.Report.Export;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Mvc.Controls
{
	internal class StiSaveImageMenu : StiMenu
	{

		#region StiMenu override
		/// <summary>
		/// Every item built in Items receives this name as its third argument.
		/// </summary>
		public override string MenuName
		{
			get
			{
				return "SaveImagesMenu";
			}
		}

		/// <summary>
		/// Raster formats come first, then metafile, SVG and SVGZ. If every flag is false, the
		/// result is an empty list.
		/// </summary>
		public override System.Collections.ArrayList Items
		{
			get
			{
				ArrayList list = new ArrayList();

				if (this.options.ShowExportToImageBmp)
				{
					list.Add(new StiMenuItem(options, "SaveImageBmp", MenuName, "MenuSaveBmp.gif",
						StiLocalization.Get("Export", "ExportTypeBmpFile"), false));
				}

				if (this.options.ShowExportToImageGif)
				{
					list.Add(new StiMenuItem(options, "SaveImageGif", MenuName, "MenuSaveGif.gif",
						StiLocalization.Get("Export", "ExportTypeGifFile"), false));
				}

				if (this.options.ShowExportToImageJpeg)
				{
					list.Add(new StiMenuItem(options, "SaveImageJpeg", MenuName, "MenuSaveJpeg.gif",
						StiLocalization.Get("Export", "ExportTypeJpegFile"), false));
				}

				if (this.options.ShowExportToImagePcx)
				{
					list.Add(new StiMenuItem(options, "SaveImagePcx", MenuName, "MenuSavePcx.gif",
						StiLocalization.Get("Export", "ExportTypePcxFile"), false));
				}

				if (this.options.ShowExportToImagePng)
				{
					list.Add(new StiMenuItem(options, "SaveImagePng", MenuName, "MenuSavePng.gif",
						StiLocalization.Get("Export", "ExportTypePngFile"), false));
				}

				if (this.options.ShowExportToImageTiff)
				{
					list.Add(new StiMenuItem(options, "SaveImageTiff", MenuName, "MenuSaveTiff.gif",
						StiLocalization.Get("Export", "ExportTypeTiffFile"), false));
				}

				// A separator is added only when at least one raster item and at least one vector
				// item will both appear, so the list never starts or ends with one. For example,
				// PNG and SVG give PNG, separator, SVG; SVG alone gives just SVG.
				if (this.options.ShowExportToImageBmp || this.options.ShowExportToImageGif || this.options.ShowExportToImageJpeg ||
					this.options.ShowExportToImagePcx || this.options.ShowExportToImagePng || this.options.ShowExportToImageTiff)
				{
					if (this.options.ShowExportToImageSvg || this.options.ShowExportToImageSvgz || this.options.ShowExportToImageMetafile)
                    {
						list.Add(new StiMenuSeparator());
                    }
				}

				if (this.options.ShowExportToImageMetafile)
				{
					list.Add(new StiMenuItem(options, "SaveImageEmf", MenuName, "MenuSaveMetafile.gif",
						StiLocalization.Get("Export", "ExportTypeMetafile"), false));
				}

				if (this.options.ShowExportToImageSvg)
				{
					list.Add(new StiMenuItem(options, "SaveImageSvg", MenuName, "MenuSaveSvg.gif",
						StiLocalization.Get("Export", "ExportTypeSvgFile"), false));
				}

				if (this.options.ShowExportToImageSvgz)
				{
					list.Add(new StiMenuItem(options, "SaveImageSvgz", MenuName, "MenuSaveSvgz.gif",
						StiLocalization.Get("Export", "ExportTypeSvgzFile"), false));
				}

				return list;
			}
		}
		#endregion

		#region Methods
		public StiSaveImageMenu(StiMvcViewerOptions options)
			: base(options)
		{
			// Sets the options field that every flag check in Items reads.
			this.options = options;
		}
		#endregion
    }

    internal class StiSaveDataMenu : StiMenu
    {

		#region StiMenu override
		public override string MenuName
		{
			get
			{
				return "SaveDataMenu";
			}
		}

		/// <summary>
		/// Order is CSV, DBF, XML, DIF, SYLK, with no separators; an empty list results when all
		/// five flags are false.
		/// </summary>
		public override System.Collections.ArrayList Items
		{
			get
			{
				ArrayList list = new ArrayList();

				if (this.options.ShowExportToCsv)
				{
					list.Add(new StiMenuItem(options, "SaveCsv", MenuName, "MenuSaveCsv.gif",
						StiLocalization.Get("Export", "ExportTypeCsvFile"), false));
				}

				if (this.options.ShowExportToDbf)
				{
					list.Add(new StiMenuItem(options, "SaveDbf", MenuName, "MenuSaveDbf.gif",
						StiLocalization.Get("Export", "ExportTypeDbfFile"), false));
				}

				if (this.options.ShowExportToXml)
				{
					list.Add(new StiMenuItem(options, "SaveXml", MenuName, "MenuSaveXml.gif",
						StiLocalization.Get("Export", "ExportTypeXmlFile"), false));
				}

				if (this.options.ShowExportToDif)
				{
					list.Add(new StiMenuItem(options, "SaveDif", MenuName, "MenuSaveDif.gif",
						StiLocalization.Get("Export", "ExportTypeDifFile"), false));
				}

				if (this.options.ShowExportToSylk)
				{
					list.Add(new StiMenuItem(options, "SaveSylk", MenuName, "MenuSaveSylk.gif",
						StiLocalization.Get("Export", "ExportTypeSylkFile"), false));
				}

				return list;
			}
		}
		#endregion

		#region Methods
        /// <summary>
        /// The body is empty, so unlike StiSaveImageMenu it does not assign the options field
        /// itself; Items reads whatever value the base constructor leaves there.
        /// </summary>
        public StiSaveDataMenu(StiMvcViewerOptions options)
            : base(options)
        {
        }
        #endregion
    }
}
