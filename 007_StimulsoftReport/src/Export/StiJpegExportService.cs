/*
 * Supplies the JPEG settings that the StiImageExportService base reads: "jpeg" extension, export
 * format, a JPEG encoder, menu group, position and localized name, the GDI+ format and a fixed
 * file filter.
 */
using System.Drawing.Imaging;
using Stimulsoft.Report;
using Stimulsoft.Base.ImageConverter.IO;
using Stimulsoft.Base.ImageConverter.Jpeg;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Export
{
	public class StiJpegExportService : StiImageExportService
	{
		public override string DefaultExtension
		{
			get
			{
				return "jpeg";
			}
		}
		
		public override StiExportFormat ExportFormat
		{
			get
			{
				return StiExportFormat.Jpeg;
			}
		}
		
		public override IStiImageEncoder ImageEncoder
		{
			get
			{
				// Each read of this property builds a new encoder.
				return new StiJpegEncoder();
			}
		}
		
		public override string GroupCategory
		{
			get
			{
				return "Image";
			}
		}
		
		public override int Position
		{
			get
			{
				return 52;
			}
		}
		
		public override string ExportNameInMenu
		{
			get
			{
				return StiLocalization.Get("Export", "ExportTypeJpegFile");
			}
		}
		
		public override ImageFormat GetImageFormat()
		{
			return ImageFormat.Jpeg;
		}
		
		public override string GetFilter()
		{
			// Unlike the BMP service, this ignores form and always returns the JPEG filter.
			return StiLocalization.Get("FileFilters", "JpegFiles");
		}
	}
}
