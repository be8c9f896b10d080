/*
 * Builds the viewer's picture of an electronic signature field as Avalonia child controls laid
 * over the component's area. The constructor sizes the visual and stops if either side is below 1.
 * Otherwise it adds the background, the signature content and the border in that order, so later
 * children draw above earlier ones. DrawSignature gives the upper two-thirds of the height to the
 * signature and the lower third to the description, with a separator between them. It fills the
 * upper part by mode: a typed name and initials, or an image, text and a drawn picture. An icon
 * square is added last when the field is unsigned and its icon is visible.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Avalonia;
using Avalonia.Collections;
using Avalonia.Controls;
using Avalonia.Controls.Shapes;
using Avalonia.Controls.Templates;
using Avalonia.Media;
using Avalonia.Media.Imaging;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;
using Stimulsoft.Report.Viewer.Avalonia.Theme;
using Stimulsoft.Report.Viewer.Avalonia.Viewer;

namespace Stimulsoft.Report.Viewer.Avalonia.Visuals
{
    internal sealed class StiElectronicSignatureVisual : StiComponentVisual
    {
        /// <summary>
        /// Component whose settings are read while drawing; it is set in the constructor before
        /// DrawSignature runs.
        /// </summary>
        private StiElectronicSignature comp;


        #region Methods
        /// <summary>
        /// Only adds child controls. It is called once from the constructor, after the background
        /// and before the border, and relies on rectComp already being sized.
        /// </summary>
        private void DrawSignature()
        {
            // Horizontal start of the typed name. The base 12 is a margin, and the check below
            // pushes it past the 40-wide icon square at x 12 whenever the icon will be drawn,
            // giving 60.
            var iconOffset = 12d;
            // With a component height of 90, labelHeight is 30 and mainHeight is 60: the separator
            // sits at y 60, the signature fills the area above it and the description the 30
            // below.
            var labelHeight = this.rectComp.Height / 3;
            var mainHeight = labelHeight * 2;

            // One grey is used for both the description and the separator, lighter on a dark
            // theme.
            var descriptionBrush = StiAvaloniaTheme.Appearance == StiAvaloniaAppThemeAppearance.Dark
                ? new SolidColorBrush(Color.FromRgb(167, 167, 167))
                : new SolidColorBrush(Color.FromRgb(118, 118, 118));

            // Uses the same condition as the icon block at the end, so space is reserved exactly
            // when the icon is drawn.
            if (this.comp.Icon.Visible && !this.comp.AlreadySigned)
                iconOffset += 48d;

            if (this.comp.Description.Visible && !string.IsNullOrEmpty(this.comp.Description.Text))
            {
                var descriptionText = new TextBlock
                {
                    Text = this.comp.Description.Text,
                    FontFamily = new FontFamily("Microsoft Sans Serif"),
                    FontSize = 14,
                    Foreground = descriptionBrush,
                    TextTrimming = TextTrimming.CharacterEllipsis,
                    Margin = new Thickness(12, 0, 0, 0)
                };

                // Measuring before layout fills DesiredSize, which the vertical centring uses. The
                // 999 by 100 bound leaves the width practically unconstrained.
                descriptionText.Measure(new Size(999, 100));
                descriptionText.InvalidateArrange();

                // Centres the text vertically in the bottom third. With Height 90, labelHeight 30
                // and a measured height of 16, y is 90 - 30 + (30 - 16) / 2 = 67.
                descriptionText.RenderTransform = new TranslateTransform(0, this.Height - labelHeight + (labelHeight - descriptionText.DesiredSize.Height) / 2);
                this.Children.Add(descriptionText);
            }

            // Separator across the full width at the boundary between the signature area and the
            // description area.
            var line = new Line
            {
                StartPoint = new Point(0, mainHeight),
                EndPoint = new Point(this.Width, mainHeight),
                Stroke = descriptionBrush,
                StrokeThickness = StiAvaloniaScale.ScaleThickness
            };
            this.Children.Add(line);

            // Only the Type and Draw modes add content. Any other mode leaves just the separator,
            // the description and the icon.
            switch (this.comp.Mode)
            {
                case StiSignatureMode.Type:
                {
                    if (!string.IsNullOrEmpty(this.comp.Type.FullName))
                    {
                        var fullName = new TextBlock
                        {
                            Text = this.comp.Type.FullName,
                            FontSize = 24,
                            Foreground = Brushes.Black
                        };
                        
                        fullName.Measure(new Size(999, 999));
                        fullName.InvalidateArrange();

                        // The name's box starts at iconOffset, and its bottom edge lands 7 units
                        // below the separator at mainHeight.
                        fullName.RenderTransform = new TranslateTransform(iconOffset, mainHeight - fullName.DesiredSize.Height + 7);

                        this.Children.Add(fullName);

                        // Moves the start past the name plus a 12-unit gap, so the initials follow
                        // on the same line. Without a name, the initials start where the name
                        // would have.
                        iconOffset += fullName.DesiredSize.Width + 12;
                    }
                    
                    if (!string.IsNullOrEmpty(this.comp.Type.Initials))
                    {
                        var initials = new TextBlock
                        {
                            Text = this.comp.Type.Initials,
                            FontSize = 24,
                            Foreground = Brushes.Black
                        };
                        
                        initials.Measure(new Size(999, 999));
                        initials.InvalidateArrange();

                        initials.RenderTransform = new TranslateTransform(iconOffset, mainHeight - initials.DesiredSize.Height + 7);

                        this.Children.Add(initials);
                    }
                    break;
                }

                case StiSignatureMode.Draw:
                {
                    // Both the image holder and its byte array must exist; otherwise this step
                    // adds nothing.
                    if (this.comp.Image != null && this.comp.Image.Image != null)
                    {
                        Bitmap imageBrush = null;
                        // Bytes that cannot be decoded throw inside the constructor. The catch
                        // leaves the bitmap null, so the image is skipped instead of failing the
                        // whole visual.
                        try
                        {
                            imageBrush = new Bitmap(new MemoryStream(this.comp.Image.Image));
                        }
                        catch { }

                        if (imageBrush != null)
                        {
                            var img = new Image
                            {
                                Source = imageBrush
                            };
                            
                            // Stretch without aspect ratio fills the whole control, distorting the
                            // picture as needed. Every other combination places a fixed-size box
                            // by alignment.
                            if (this.comp.Image.Stretch && !this.comp.Image.AspectRatio)
                            {
                                img.Width = this.Width;
                                img.Height = this.Height;
                                img.Stretch = global::Avalonia.Media.Stretch.Fill;
                            }
                            else
                            {
                                var horOffset = 0.0;
                                var vertOffset = 0.0;

                                // Without stretching, the box keeps the bitmap's pixel size.
                                // Offsets go negative when the bitmap is larger than the control,
                                // and the clipping set in the constructor cuts off the excess.
                                var imageSize = new Size(imageBrush.PixelSize.Width, imageBrush.PixelSize.Height);
                                // Stretch with aspect ratio uses a square of the shorter side. On
                                // a 200 by 80 control the square is 80 by 80, and Center alignment
                                // then gives horOffset (200 - 80) / 2 = 60.
                                if (this.comp.Image.Stretch && this.comp.Image.AspectRatio)
                                {
                                    var imageMinSize = Math.Min(this.Width, this.Height);
                                    imageSize = new Size(imageMinSize, imageMinSize);
                                }
                                
                                switch (this.comp.Image.HorAlignment)
                                {
                                    case Stimulsoft.Base.Drawing.StiHorAlignment.Left:
                                        horOffset = 0;
                                        break;

                                    case Stimulsoft.Base.Drawing.StiHorAlignment.Center:
                                        horOffset = (this.Width - imageSize.Width) / 2;
                                        break;

                                    case Stimulsoft.Base.Drawing.StiHorAlignment.Right:
                                        horOffset = this.Width - imageSize.Width;
                                        break;
                                }

                                switch (this.comp.Image.VertAlignment)
                                {
                                    case Stimulsoft.Base.Drawing.StiVertAlignment.Top:
                                        vertOffset = 0;
                                        break;

                                    case Stimulsoft.Base.Drawing.StiVertAlignment.Center:
                                        vertOffset = (this.Height - imageSize.Height) / 2;
                                        break;

                                    case Stimulsoft.Base.Drawing.StiVertAlignment.Bottom:
                                        vertOffset = this.Height - imageSize.Height;
                                        break;
                                }

                                img.Width = imageSize.Width;
                                img.Height = imageSize.Height;
                                img.Stretch = global::Avalonia.Media.Stretch.None;
                                img.RenderTransform = new TranslateTransform(horOffset, vertOffset);
                            }

                            this.Children.Add(img);
                        }
                    }

                    // Text is drawn whether or not an image was added, and it is added after the
                    // image, so it lies above it.
                    if (!string.IsNullOrEmpty(this.comp.Text.Text))
                    {
                        var text = new TextBlock
                        {
                            Text = this.comp.Text.Text,
                            FontFamily = new FontFamily(this.comp.Text.Font.Name),
                            FontSize = (this.comp.Text.Font.Size * 4d / 3d),
                            Foreground = StiColorHelper.ToBrush(this.comp.Text.Color),
                            MaxWidth = this.Width
                        };

                        // Bold maps to SemiBold. Each style flag is tested on its own, so bold
                        // italic sets both.
                        if ((this.comp.Text.Font.Style & System.Drawing.FontStyle.Bold) == System.Drawing.FontStyle.Bold)
                            text.FontWeight = FontWeight.SemiBold;
                        
                        if ((this.comp.Text.Font.Style & System.Drawing.FontStyle.Italic) == System.Drawing.FontStyle.Italic)
                            text.FontStyle = FontStyle.Italic;

                        // The DesiredSize from this measure drives the alignment offsets below.
                        // MaxWidth above caps the measured width at the control's width.
                        text.Measure(new Size(999, 999));
                        text.InvalidateArrange();

                        var horOffset = 0d;
                        var vertOffset = 0d;

                        switch (this.comp.Text.HorAlignment)
                        {
                            // Width alignment is placed like Left, starting at 0.
                            case Stimulsoft.Base.Drawing.StiTextHorAlignment.Left:
                            case Stimulsoft.Base.Drawing.StiTextHorAlignment.Width:
                                horOffset = 0;
                                break;

                            case Stimulsoft.Base.Drawing.StiTextHorAlignment.Center:
                                // On a 200-wide control with text measured at 120, Center gives 40
                                // and Right gives 80.
                                horOffset = (this.Width - text.DesiredSize.Width) / 2;
                                break;

                            case Stimulsoft.Base.Drawing.StiTextHorAlignment.Right:
                                horOffset = this.Width - text.DesiredSize.Width;
                                break;
                        }

                        switch (this.comp.Text.VertAlignment)
                        {
                            case Stimulsoft.Base.Drawing.StiVertAlignment.Top:
                                vertOffset = 0;
                                break;

                            case Stimulsoft.Base.Drawing.StiVertAlignment.Center:
                                vertOffset = (this.Height - text.DesiredSize.Height) / 2;
                                break;

                            case Stimulsoft.Base.Drawing.StiVertAlignment.Bottom:
                                vertOffset = this.Height - text.DesiredSize.Height;
                                break;
                        }

                        text.RenderTransform = new TranslateTransform(horOffset, vertOffset);
                        this.Children.Add(text);
                    }

                    // The drawn picture is added after the text, so it appears above both the text
                    // and the image.
                    if (this.comp.Draw.Image != null)
                    {
                        Bitmap imageBrush = null;

                        try
                        {
                            // As with the image above, undecodable bytes leave the bitmap null and
                            // this picture is skipped.
                            imageBrush = new Bitmap(new MemoryStream(this.comp.Draw.Image));
                        }
                        catch { }

                        if (imageBrush != null)
                        {
                            var img = new Image
                            {
                                Source = imageBrush
                            };
                            
                            if (this.comp.Draw.Stretch && !this.comp.Draw.AspectRatio)
                            {
                                img.Width = this.Width;
                                img.Height = this.Height;
                                img.Stretch = global::Avalonia.Media.Stretch.Fill;
                            }
                            else
                            {
                                var horOffset = 0.0;
                                var vertOffset = 0.0;

                                var imageSize = new Size(imageBrush.PixelSize.Width, imageBrush.PixelSize.Height);
                                if (this.comp.Draw.Stretch && this.comp.Draw.AspectRatio)
                                {
                                    var imageMinSize = Math.Min(this.Width, this.Height);
                                    imageSize = new Size(imageMinSize, imageMinSize);

                                    // The smaller scale factor fits the whole bitmap inside the
                                    // control. A 400 by 100 bitmap on a 200 by 80 control gives
                                    // ratios 0.5 and 0.8. The factor 0.5 yields a 200 by 50 box,
                                    // truncated to whole units, which Center places 15 from the
                                    // top.
                                    var ratioX = this.Width / imageBrush.PixelSize.Width;
                                    var ratioY = this.Height / imageBrush.PixelSize.Height;
                                    var ratio = Math.Min(ratioX, ratioY);
                                    imageSize = new Size((int)(imageBrush.PixelSize.Width * ratio), (int)(imageBrush.PixelSize.Height * ratio));
                                }

                                switch (this.comp.Draw.HorAlignment)
                                {
                                    case Stimulsoft.Base.Drawing.StiHorAlignment.Left:
                                        horOffset = 0;
                                        break;

                                    case Stimulsoft.Base.Drawing.StiHorAlignment.Center:
                                        horOffset = (this.Width - imageSize.Width) / 2;
                                        break;

                                    case Stimulsoft.Base.Drawing.StiHorAlignment.Right:
                                        horOffset = this.Width - imageSize.Width;
                                        break;
                                }

                                switch (this.comp.Draw.VertAlignment)
                                {
                                    case Stimulsoft.Base.Drawing.StiVertAlignment.Top:
                                        vertOffset = 0;
                                        break;

                                    case Stimulsoft.Base.Drawing.StiVertAlignment.Center:
                                        vertOffset = (this.Height - imageSize.Height) / 2;
                                        break;

                                    case Stimulsoft.Base.Drawing.StiVertAlignment.Bottom:
                                        vertOffset = this.Height - imageSize.Height;
                                        break;
                                }

                                // The control takes the same size that the offsets use.
                                img.Width = imageSize.Width;
                                img.Height = imageSize.Height;
                                img.RenderTransform = new TranslateTransform(horOffset, vertOffset);
                            }

                            this.Children.Add(img);
                        }
                    }

                    break;
                }
            }

            // Uses the same condition as the offset reservation at the top, so the typed name
            // starts clear of the icon square.
            if (this.comp.Icon.Visible && !this.comp.AlreadySigned)
            {
                // AppendFormat uses the current culture. Forcing en-us gives a dot decimal
                // separator, so 13.5 is not written as 13,5, which the path parser would read as
                // two numbers. The previous culture is restored once the string is built.
                var ci = CultureInfo.CurrentCulture;
                CultureInfo.CurrentCulture = new CultureInfo("en-us");

                // A 40-unit square at x 12 whose bottom edge rests on the separator at mainHeight.
                var rect = new Rect(12, mainHeight - 40, 40, 40);

                this.Children.Add(new Rectangle
                {
                    Width = 40,
                    Height = 40,
                    Fill = StiColorHelper.ToBrush(this.comp.Icon.Background),
                    RenderTransform = new TranslateTransform(rect.X, rect.Y)
                });
                
                // Each point is an offset from the square's corner. The path is a closed
                // nine-point outline followed by a 24 by 4 bar, 8 in from the left and 12 above
                // the square's bottom.
                var pathGeom = new StringBuilder();
                pathGeom.AppendFormat("M{0},{1} ", rect.X + 18, rect.Y + 8);
                pathGeom.AppendFormat("L{0},{1} ", rect.X + 18, rect.Y + 19);
                pathGeom.AppendFormat("L{0},{1} ", rect.X + 13.5, rect.Y + 15);
                pathGeom.AppendFormat("L{0},{1} ", rect.X + 11.5, rect.Y + 17.5);
                pathGeom.AppendFormat("L{0},{1} ", rect.X + 19.5, rect.Y + 26);
                pathGeom.AppendFormat("L{0},{1} ", rect.X + 28, rect.Y + 17.5);
                pathGeom.AppendFormat("L{0},{1} ", rect.X + 25.5, rect.Y + 15);
                pathGeom.AppendFormat("L{0},{1} ", rect.X + 21.5, rect.Y + 19);
                pathGeom.AppendFormat("L{0},{1}z", rect.X + 21.5, rect.Y + 8);
                pathGeom.AppendFormat("M{0},{1} h24 v4 h-24 z", rect.X + 8, rect.Bottom - 12);

                CultureInfo.CurrentCulture = ci;

                // Added after the rectangle, so the shape draws over the background square in the
                // foreground colour.
                this.Children.Add(new global::Avalonia.Controls.Shapes.Path
                    {
                        Data = Geometry.Parse(pathGeom.ToString()),
                        Fill = StiColorHelper.ToBrush(this.comp.Icon.Foreground)
                    }
                );
            }
        }
        #endregion


        public StiElectronicSignatureVisual(StiPageVisual pageVisual, StiElectronicSignature comp)
            :  base(pageVisual, comp)
        {
            this.comp = comp;

            InitSize(comp, StiMargins.Empty);

            // Hit testing is turned off before the size check, so it applies even to visuals that
            // get no children.
            this.IsHitTestVisible = false;
            // A component narrower or shorter than 1 unit gets no children at all, not even a
            // border.
            if (this.rectComp.Width < 1 || this.rectComp.Height < 1)
                return;

            // Clipping keeps oversized images and text inside the component's area.
            this.ClipToBounds = true;
            DrawBrush(comp);
            DrawSignature();
            DrawBorder(comp);
        }
    }
}
