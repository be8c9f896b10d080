/*
 * Builds the PDF layout for a signature element as a centred one-cell grid whose first column has
 * a minimum width. In "Type" mode the typed name is drawn in a signature font. In "Draw" mode an
 * inserted image, a drawn image, or both are stacked in the cell, optionally with inserted text.
 * Every visible signature also gets a horizontal line anchored to the bottom. An invisible element
 * returns the grid with no items.
 */
using System;
using System.Drawing;
using Stimulsoft.Form.Items.Elements;
using Stimulsoft.Form.Layout;
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Pdf.Export.Text;
using Stimulsoft.Form.Pdf.Export.Image;
using Stimulsoft.Form.Pdf.Export.TextBox;
using Stimulsoft.Form.Properties;
using Stimulsoft.Form.Pdf.Export.Utils;
using Stimulsoft.Base.Context;
using Stimulsoft.Report.SignatureFonts;

namespace Stimulsoft.Form.Pdf.Export.FormToPdfConverter
{
    public class StiPdfSignatureConverter
    {
        internal static StiGridLayout ExportSignature(StiPdfPage pdfPage, StiSignatureElement signature)
        {
			var grid = new StiGridLayout(1, 1);
            // Initial minimum width is the panel width scaled by ScaleCoefficient; the visible
            // branch calls SetColumnMinWidth again with the unscaled geometry width before
            // returning.
            grid.SetColumnMinWidth(0, signature.SignaturePanelWidth * Export.Services.Pdf.ExportToPdf.StiExportToPDF.ScaleCoefficient);
            grid.HorizontalAlignment = StiLayoutHorizontalAlignment.Center;

            if (signature.Visible)
            {
                // Modes are compared as exact strings; any other value adds no content besides the
                // bottom line.
                if(signature.CurrentSignatureMode == "Type")
                {
                    var signaturePdfText = new StiPdfText(pdfPage);
                    string fontFamily = signature.SpecialFont;
                    // The font family comes from StiSignatureFontsHelper by the SpecialFont name,
                    // at a fixed size of 15.
                    signaturePdfText.Font = new Font(StiSignatureFontsHelper.GetFont(fontFamily), 15);
                    // Full name and initials joined by one space, e.g. "X Y" and "XY" give "X Y
                    // XY"; if both are empty the text is a single space.
                    signaturePdfText.TextLetters = signature.FullName + " " + signature.Initials;
                    signaturePdfText.HorizontalAlignment = StiLayoutHorizontalAlignment.Center;
                    signaturePdfText.VerticalAlignment = StiLayoutVerticalAlignment.Bottom;

                    // Three named fonts get a font-specific bottom margin; any other font keeps no
                    // margin.
                    if (fontFamily == "Teddy Bear")
                    {
                        signaturePdfText.Margin = new StiPadding(0, 0, 0, 3);
                    }
                    else if (fontFamily == "MADE Likes Script")
                    {
                        signaturePdfText.Margin = new StiPadding(0, 0, 0, 5);
                    }
                    else if (fontFamily == "Denistina")
                    {
                        signaturePdfText.Margin = new StiPadding(0, 0, 0, 6);
                    }

                    grid.Add(signaturePdfText, 0, 0);
                }
                else if(signature.CurrentSignatureMode == "Draw")
                {
                    // Three cases by which images exist: inserted only, both inserted and drawn,
                    // or drawn only. When neither exists, no image is added.
                    if (signature.InsertedImage.LoadedImage != null && signature.DrawedImage == null)
                    {
                        var pdfImage = new StiPdfImage(pdfPage);
                        pdfImage.PreserveAspectRatio = signature.InsertedImage.AspectRatio;
                        pdfImage.HorizontalAlignment = StiPdfUtils.HorizontalAlignment(signature.InsertedImage.HorizontalAlignment);
                        pdfImage.VerticalAlignment = StiPdfUtils.VerticalAlignment(signature.InsertedImage.VerticalAlignment);
                        // Real-size mode is used only when the image neither keeps its aspect
                        // ratio nor stretches; then the image dimensions are the natural width and
                        // height instead of the element geometry.
                        if (!pdfImage.PreserveAspectRatio && !signature.InsertedImage.Stretch)
                        {
                            pdfImage.IsRealSizeImageNeed = true;
                        }
                        pdfImage.Width = (float)signature.Geometry.Width;
                        pdfImage.Height = (float)signature.Geometry.Height;
                        if (pdfImage.IsRealSizeImageNeed)
                        {
                            pdfImage.ImageWidth = signature.InsertedImage.NaturalWidth;
                            pdfImage.ImageHeight = signature.InsertedImage.NaturalHeight;
                        }
                        else
                        {
                            pdfImage.ImageWidth = (float)signature.Geometry.Width;
                            pdfImage.ImageHeight = (float)signature.Geometry.Height;
                        }
                        pdfImage.IsVisible = signature.Visible;
                        pdfImage.IsReadOnly = true;
                        pdfImage.IsObligatory = false;
                        pdfImage.ImageByte = signature.InsertedImage.LoadedImage;
                        pdfImage.Quality = 1f;

                        pdfImage.Name = signature.GetFullName();

                        grid.Add(pdfImage, 0, 0);

                        // Only in the inserted-only case does the grid take the image's horizontal
                        // alignment, replacing Center.
                        grid.HorizontalAlignment = pdfImage.HorizontalAlignment;
                    }
                    else if (signature.InsertedImage.LoadedImage != null && signature.DrawedImage != null)
                    {
                        // Both images go into the same cell: the inserted image is added first,
                        // then the drawn image.
                        var pdfImage = new StiPdfImage(pdfPage);
                        pdfImage.Width = (float)signature.Geometry.Width;
                        pdfImage.Height = (float)signature.Geometry.Height;
                        pdfImage.PreserveAspectRatio = signature.InsertedImage.AspectRatio;
                        pdfImage.HorizontalAlignment = StiPdfUtils.HorizontalAlignment(signature.InsertedImage.HorizontalAlignment);
                        pdfImage.VerticalAlignment = StiPdfUtils.VerticalAlignment(signature.InsertedImage.VerticalAlignment);
                        if (!pdfImage.PreserveAspectRatio && !signature.InsertedImage.Stretch)
                        {
                            pdfImage.IsRealSizeImageNeed = true;
                        }
                        if (pdfImage.IsRealSizeImageNeed)
                        {
                            pdfImage.ImageWidth = signature.InsertedImage.NaturalWidth;
                            pdfImage.ImageHeight = signature.InsertedImage.NaturalHeight;
                        }
                        else
                        {
                            pdfImage.ImageWidth = (float)signature.Geometry.Width;
                            pdfImage.ImageHeight = (float)signature.Geometry.Height;
                        }
                        pdfImage.IsVisible = signature.Visible;
                        pdfImage.IsReadOnly = true;
                        pdfImage.IsObligatory = false;
                        pdfImage.ImageByte = signature.InsertedImage.LoadedImage;
                        pdfImage.Quality = 1f;

                        pdfImage.Name = signature.GetFullName();

                        grid.Add(pdfImage, 0, 0);

                        var drawedImage = new StiPdfImage(pdfPage);
                        drawedImage.Width = (float)signature.Geometry.Width;
                        drawedImage.Height = (float)signature.Geometry.Height;
                        // The drawn image reuses the inserted image's aspect ratio and alignment
                        // settings, and no ImageWidth or ImageHeight is set for it.
                        drawedImage.PreserveAspectRatio = signature.InsertedImage.AspectRatio;
						drawedImage.HorizontalAlignment = StiPdfUtils.HorizontalAlignment(signature.InsertedImage.HorizontalAlignment);
                        drawedImage.VerticalAlignment = StiPdfUtils.VerticalAlignment(signature.InsertedImage.VerticalAlignment);
                        drawedImage.IsVisible = signature.Visible;
						drawedImage.IsReadOnly = true;
						drawedImage.IsObligatory = false;
						drawedImage.ImageByte = signature.DrawedImage;
						drawedImage.Quality = 1f;

                        drawedImage.Name = signature.GetFullName();

                        grid.Add(drawedImage, 0, 0);
                    }
                    else if(signature.DrawedImage != null && signature.InsertedImage.LoadedImage == null)
                    {
                        // Drawn-only case: the alignment and aspect ratio still come from
                        // InsertedImage, so InsertedImage must be non-null here even though its
                        // LoadedImage is null.
                        var drawedImage = new StiPdfImage(pdfPage);

                        drawedImage.Width = (float)signature.Geometry.Width;
                        drawedImage.Height = (float)signature.Geometry.Height;
                        drawedImage.PreserveAspectRatio = signature.InsertedImage.AspectRatio;
                        drawedImage.HorizontalAlignment = StiPdfUtils.HorizontalAlignment(signature.InsertedImage.HorizontalAlignment);
                        drawedImage.VerticalAlignment = StiPdfUtils.VerticalAlignment(signature.InsertedImage.VerticalAlignment);
                        
						drawedImage.IsVisible = signature.Visible;
                        drawedImage.IsReadOnly = true;
                        drawedImage.IsObligatory = false;
                        drawedImage.ImageByte = signature.DrawedImage;
                        drawedImage.Quality = 1f;

                        drawedImage.Name = signature.GetFullName();

                        grid.Add(drawedImage, 0, 0);
                    }

                    // Inserted text, when present, becomes a read-only text box with transparent
                    // background and border. It is stretched vertically with a top margin of 20
                    // and placed in the same cell over any images.
                    if (!string.IsNullOrEmpty(signature.InsertedText.Value))
                    {
                        var textBoxPdf = new StiPdfTextBox(pdfPage);

                        textBoxPdf.Background = Color.Transparent;
                        textBoxPdf.BorderColor = Color.Transparent;
                        textBoxPdf.BorderWeight = StiLineWeight.Thin;
                        textBoxPdf.IsReadOnly = true;
                        textBoxPdf.Font = signature.InsertedText.Font;
                        textBoxPdf.Text = signature.InsertedText.Value;
                        textBoxPdf.Foreground = signature.InsertedText.Color;
                        textBoxPdf.HorizontalAlignment = StiPdfUtils.HorizontalAlignment(signature.InsertedText.HorizontalAlignment);
                        textBoxPdf.VerticalAlignment = StiLayoutVerticalAlignment.Stretch;
                        textBoxPdf.Margin = new StiPadding(0, 20, 0, 0);

                        grid.Add(textBoxPdf, 0, 0);
                    }
                }

                // IsVertical is left false, so Arrange draws a horizontal line along the top of
                // its bottom-aligned rectangle, using a fixed colour and a width of 0.7.
                var line = new StiPdfPathLine(pdfPage);
                line.Pen = new Export.Pen.StiPdfPen(Color.FromArgb(255, 192, 191, 192), 0.7m);
                line.VerticalAlignment = StiLayoutVerticalAlignment.Bottom;
                // The element padding, scaled by ScaleCoefficient, is applied as the line margin,
                // so the padding insets the line from the cell edges.
                line.Margin = new StiPadding(
                    signature.Padding.Left * Export.Services.Pdf.ExportToPdf.StiExportToPDF.ScaleCoefficient,
                    signature.Padding.Top * Export.Services.Pdf.ExportToPdf.StiExportToPDF.ScaleCoefficient,
                    signature.Padding.Right * Export.Services.Pdf.ExportToPdf.StiExportToPDF.ScaleCoefficient,
                    signature.Padding.Bottom * Export.Services.Pdf.ExportToPdf.StiExportToPDF.ScaleCoefficient);

                // Resets the minimum width to the unscaled geometry width before the line is
                // added.
                grid.SetColumnMinWidth(0, signature.Geometry.Width);
                grid.Add(line, 0, 0);
            }
			return grid;
		}
    }
}
