/*
 * Builds an image element for a watermark by finding its object by ID, reading the image stream
 * length and, when an SMask is given, the mask's length. The document's byte streams are then
 * matched to those lengths; image bytes are decoded to a bitmap and collected, and mask bytes are
 * decompressed where possible. Everything goes to PicturePreparation at the watermark's truncated
 * size.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Drawing;
using System.IO;
using Stimulsoft.Form.Pdf.Import.Document;
using Stimulsoft.Form.Pdf.Import.Elements;
using Stimulsoft.Form.Pdf.Import.Utils;

namespace Stimulsoft.Form.Pdf.Import.Watermark
{
	internal class StiPdfImportWatermarkParser
	{
		internal static StiPdfImportImageElement WatermarkParser(StiPdfImportDocument document, List<StiPdfImportObject> objects, 
			StiPdfImportWatermarkElement watermark)
		{
			// These blank bitmaps go on unchanged when no stream matches; imageObjMask is never
			// replaced here.
			Bitmap imageObj = new Bitmap((int)watermark.Geometry.Width, (int)watermark.Geometry.Height);
			Bitmap imageObjMask = new Bitmap((int)watermark.Geometry.Width, (int)watermark.Geometry.Height);

			List<byte> image = new List<byte>();
			List<byte> imageMask = new List<byte>();
			List<byte> imageMaskCompressed = new List<byte>();

			StiPdfImportImageElement imageElement = new StiPdfImportImageElement();
	
			var objResurce = StiPdfImportUtils.GetObjById(objects, watermark.WatermarkID);

			if (objResurce != null)
			{
				// Only the first space-separated token of Length is parsed, so "1234 0" gives
				// 1234.
				int length = int.Parse((objResurce.Properties["Length"] as string).Split(' ')[0], CultureInfo.InvariantCulture);
				int lengthMask = 0;

				if (!string.IsNullOrEmpty(objResurce.Properties["SMask"] as string))
				{
					string[] split = (objResurce.Properties["SMask"] as string).Split(' ');
					// The first SMask token is the mask object's ID; without an SMask, lengthMask
					// stays 0 and mask matching is skipped.
					int idMask = int.Parse(split[0]);
					StiPdfImportObject objResurceMask = StiPdfImportUtils.GetObjById(objects, idMask);
					try
					{
						// Length is parsed whole first and, on failure, retried with its first
						// token only.
						lengthMask = int.Parse(objResurceMask.Properties["Length"] as string, CultureInfo.InvariantCulture);
					}
					catch
					{
						lengthMask = int.Parse((objResurceMask.Properties["Length"] as string).Split(' ')[0], CultureInfo.InvariantCulture);
					}
				}

				foreach (byte[] streamObject in document.streamsInBytes)
				{
					// Streams are matched by byte count alone, so each stream of that size is
					// appended, and the last one decoded sets imageObj.
					if (streamObject.Length == length)
					{
						using (Stream stream = new MemoryStream(streamObject))
						{
							System.Drawing.Image img = System.Drawing.Image.FromStream(stream);
							imageObj = new Bitmap(img);
						}

						foreach (byte elem in streamObject)
						{
							image.Add(elem);
						}
					}

					if (lengthMask > 0 && streamObject.Length == lengthMask)
					{
						foreach (byte elem in streamObject)
						{
							imageMaskCompressed.Add(elem);
						}

						try
						{
							byte[] imageMaskDecompressed = StiPdfImportUtils.ImageSMaskDecompress(imageMaskCompressed.ToArray());
							foreach (byte elem in imageMaskDecompressed)
							{
								imageMask.Add(elem);
							}
						}
						catch
						{
							// When decompression throws, the collected compressed bytes are used
							// as the mask as they are.
							foreach (byte elem in imageMaskCompressed)
							{
								imageMask.Add(elem);
							}
						}
					}
				}
			}
			
			StiPdfImportUtils.PicturePreparation(document, imageElement, image, imageMask, imageObj, imageObjMask, 
				(int)watermark.Geometry.Width, (int)watermark.Geometry.Height);
			
			return imageElement;
		}
	}
}
