/*
 * Supplies the BMP settings that the StiImageExportService base reads: file extension, export
 * format, a BMP encoder, menu group, localized menu name, menu position and the GDI+ image format.
 * The file filter is picked from the "ExportFormat" entry of form, not from this class's own
 * format.
 */
using System.Drawing.Imaging;
using Stimulsoft.Report;
using Stimulsoft.Base.ImageConverter.IO;
using Stimulsoft.Base.ImageConverter.Bmp;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Export
{
	public class StiBmpExportService : StiImageExportService
	{
		public override string DefaultExtension
		{
			get
			{
				return "bmp";
			}
		}
		
		public override StiExportFormat ExportFormat
		{
			get
			{
				return StiExportFormat.Bmp;
			}
		}
		
		public override IStiImageEncoder ImageEncoder
		{
			get
			{
				// Each read of this property builds a new encoder.
				return new StiBmpEncoder();
			}
		}
		
		public override string GroupCategory
		{
			get
			{
				return "Image";
			}
		}
		
		public override string ExportNameInMenu
		{
			get
			{
				return StiLocalization.Get("Export", "ExportTypeBmpFile");
			}
		}
		
		public override int Position
		{
			get
			{
				// 50 here, against 52 for the JPEG service.
				return 50;
			}
		}
		
		public override ImageFormat GetImageFormat()
		{
			return ImageFormat.Bmp;
		}
		
		public override string GetFilter()
		{
			// Jpeg, Png and Svg get their own filters; any other value, Bmp included, falls
			// through to the BMP filter.
			StiExportFormat expType = (StiExportFormat)form["ExportFormat"];
			if (expType == StiExportFormat.Jpeg)
				return StiLocalization.Get("FileFilters", "JpegFiles");
			if (expType == StiExportFormat.Png)
				return StiLocalization.Get("FileFilters", "PngFiles");
			if (expType == StiExportFormat.Svg)
				return StiLocalization.Get("FileFilters", "SvgFiles");
			return StiLocalization.Get("FileFilters", "BmpFiles");
		}
	}
}
