/*
 * Places images, text and watermark text inside a component rectangle when they are rotated or
 * flipped. With no rotation, a method either sets the control's layout alignment and returns null,
 * or, for watermarks, returns a plain centring translation. Otherwise it returns a
 * CompositeTransform for the caller to apply. Rotation and scaling turn content about its top-left
 * corner unless a centre is set, so the content lands partly at negative coordinates. Each
 * translation brings it back into rect and offsets it for the requested alignment. A null result
 * means no transform is needed or the rotation or angle is not handled.
 */
using Stimulsoft.Report.Components;
using System.Windows.Media;
using System.Windows.Controls;
using Stimulsoft.Base.Drawing;
using System.Windows;

namespace Stimulsoft.Report.SL
{
    public sealed class StiRotateComponentHelper
    {
        #region Method
        /// <summary>
        /// Stretched images fill the control, so no transform is needed. Otherwise the image is
        /// shown at its natural pixel size. It is then either placed by layout alignment or pinned
        /// to the top-left and moved by the returned transform.
        /// </summary>
        public static Transform RotateImageComponent(StiImage image, Image imageControl, RectangleD rect)
        {
            if (image.Stretch)
            {
                imageControl.Stretch = System.Windows.Media.Stretch.Fill;
                return null;
            }
            else
            {
                imageControl.Stretch = System.Windows.Media.Stretch.None;

                if (image.ImageRotation == StiImageRotation.None)
                {
                    #region No rotate
                    // Alignment values not listed in these switches leave the control's existing
                    // alignment unchanged.
                    switch (image.HorAlignment)
                    {
                        case StiHorAlignment.Left:
                            imageControl.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                            break;

                        case StiHorAlignment.Center:
                            imageControl.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                            break;

                        case StiHorAlignment.Right:
                            imageControl.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                            break;
                    }
                    switch (image.VertAlignment)
                    {
                        case StiVertAlignment.Top:
                            imageControl.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                            break;

                        case StiVertAlignment.Center:
                            imageControl.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            break;

                        case StiVertAlignment.Bottom:
                            imageControl.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                            break;
                    }
                    return null;
                    #endregion
                }

                else
                {
                    #region Rotate
                    // The control is sized exactly to the image's pixel dimensions, so the
                    // transform offsets below come from known sizes.
                    double width = image.ImageToDraw.PixelWidth;
                    double height = image.ImageToDraw.PixelHeight;

                    imageControl.Width = width;
                    imageControl.Height = height;

                    // Top-left anchoring makes the control's origin coincide with the rect's
                    // origin, which is the point every translation below is measured from.
                    imageControl.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    imageControl.VerticalAlignment = System.Windows.VerticalAlignment.Top;

                    if (image.ImageRotation == StiImageRotation.Rotate90CW)
                    {
                        // A clockwise quarter turn about the top-left corner puts a
                        // width-by-height image at x from -height to 0 and y from 0 to width. Its
                        // footprint is therefore height wide and width tall.
                        var compositeTransform = new CompositeTransform();
                        compositeTransform.Rotation = 90;
                        if (image.Stretch)
                        {
                            compositeTransform.TranslateX = rect.Width;
                        }
                        else
                        {
                            if (image.VertAlignment == StiVertAlignment.Center)
                            {
                                // The rotated height is the image width, so centring uses
                                // rect.Height minus width. Top leaves TranslateY at 0.
                                compositeTransform.TranslateY = (rect.Height - width) / 2;
                            }
                            else if (image.VertAlignment == StiVertAlignment.Bottom)
                            {
                                compositeTransform.TranslateY = rect.Height - width;
                            }

                            // Shifting by height brings the footprint back to x = 0. For example,
                            // with rect 200 by 100 and a 40 by 30 image, Center gives (200 + 30) /
                            // 2 = 115, so the image spans 85 to 115, centred on 100.
                            if (image.HorAlignment == StiHorAlignment.Left)
                            {
                                compositeTransform.TranslateX = height;
                            }
                            else if (image.HorAlignment == StiHorAlignment.Center)
                            {
                                compositeTransform.TranslateX = (rect.Width + height) / 2;
                            }
                            else if (image.HorAlignment == StiHorAlignment.Right)
                            {
                                compositeTransform.TranslateX = rect.Width;
                            }
                        }

                        return compositeTransform;
                    }
                    else if (image.ImageRotation == StiImageRotation.Rotate90CCW)
                    {
                        // A counterclockwise quarter turn puts the image at x from 0 to height and
                        // y from -width to 0. Vertical offsets therefore add width, and Left needs
                        // no horizontal shift.
                        var compositeTransform = new CompositeTransform();
                        compositeTransform.Rotation = -90;

                        if (image.Stretch)
                        {
                            compositeTransform.TranslateY = rect.Height;
                        }
                        else
                        {
                            // Top shifts by width so the top edge reaches 0. Center adds half the
                            // leftover height. Bottom puts the footprint's lower edge at
                            // rect.Height.
                            if (image.VertAlignment == StiVertAlignment.Top)
                            {
                                compositeTransform.TranslateY = width;
                            }
                            else if (image.VertAlignment == StiVertAlignment.Center)
                            {
                                compositeTransform.TranslateY = width + (rect.Height - width) / 2;
                            }
                            else if (image.VertAlignment == StiVertAlignment.Bottom)
                            {
                                compositeTransform.TranslateY = rect.Height;
                            }

                            // Horizontal offsets use height because that is the rotated width.
                            // Left leaves TranslateX at 0.
                            if (image.HorAlignment == StiHorAlignment.Center)
                            {
                                compositeTransform.TranslateX = (rect.Width - height) / 2;
                            }
                            else if (image.HorAlignment == StiHorAlignment.Right)
                            {
                                compositeTransform.TranslateX = rect.Width - height;
                            }
                        }

                        return compositeTransform;
                    }
                    else if (image.ImageRotation == StiImageRotation.Rotate180)
                    {
                        // A half turn puts the image at x from -width to 0 and y from -height to
                        // 0, so both offsets are measured to its far corner. For Top, TranslateY =
                        // height moves it to span 0 to height.
                        var compositeTransform = new CompositeTransform();
                        compositeTransform.Rotation = 180;

                        if (image.Stretch)
                        {
                            compositeTransform.TranslateX = rect.Width;
                            compositeTransform.TranslateY = rect.Height;
                        }
                        else
                        {
                            if (image.VertAlignment == StiVertAlignment.Top)
                            {
                                compositeTransform.TranslateY = height;
                            }
                            else if (image.VertAlignment == StiVertAlignment.Center)
                            {
                                // Center adds half the spare height: with rect height 100 and
                                // image height 30 this gives 30 + 35 = 65, so the image spans 35
                                // to 65.
                                compositeTransform.TranslateY = height + (rect.Height - height) / 2;
                            }
                            else if (image.VertAlignment == StiVertAlignment.Bottom)
                            {
                                compositeTransform.TranslateY = rect.Height;
                            }

                            if (image.HorAlignment == StiHorAlignment.Left)
                            {
                                compositeTransform.TranslateX = width;
                            }
                            else if (image.HorAlignment == StiHorAlignment.Center)
                            {
                                compositeTransform.TranslateX = (rect.Width + width) / 2;
                            }
                            else if (image.HorAlignment == StiHorAlignment.Right)
                            {
                                compositeTransform.TranslateX = rect.Width;
                            }
                        }

                        return compositeTransform;
                    }
                    else if (image.ImageRotation == StiImageRotation.FlipHorizontal)
                    {
                        // Mirroring on x puts the image at x from -width to 0, so horizontal
                        // offsets point to its right edge. Vertical offsets are the ordinary
                        // alignment offsets.
                        var compositeTransform = new CompositeTransform();
                        compositeTransform.ScaleX = -1;
                        if (image.Stretch)
                        {
                            compositeTransform.TranslateX = rect.Width;
                        }
                        else
                        {
                            if (image.VertAlignment == StiVertAlignment.Center)
                            {
                                compositeTransform.TranslateY = (rect.Height - height) / 2;
                            }
                            else if (image.VertAlignment == StiVertAlignment.Bottom)
                            {
                                compositeTransform.TranslateY = rect.Height - height;
                            }

                            // Left needs the full width to bring the mirrored image back to x = 0.
                            // Center and Right place its right edge at the centre-plus-half or at
                            // rect.Width.
                            if (image.HorAlignment == StiHorAlignment.Left)
                            {
                                compositeTransform.TranslateX = width;
                            }
                            else if (image.HorAlignment == StiHorAlignment.Center)
                            {
                                compositeTransform.TranslateX = (rect.Width + width) / 2;
                            }
                            else if (image.HorAlignment == StiHorAlignment.Right)
                            {
                                compositeTransform.TranslateX = rect.Width;
                            }
                        }

                        return compositeTransform;
                    }
                    else if (image.ImageRotation == StiImageRotation.FlipVertical)
                    {
                        // Mirroring on y puts the image at y from -height to 0, so vertical
                        // offsets point to its bottom edge. Horizontal offsets are the ordinary
                        // alignment offsets.
                        var compositeTransform = new CompositeTransform();
                        compositeTransform.ScaleY = -1;

                        if (image.Stretch)
                        {
                            compositeTransform.TranslateY = rect.Height;
                        }
                        else
                        {
                            if (image.VertAlignment == StiVertAlignment.Top)
                            {
                                compositeTransform.TranslateY = height;
                            }
                            else if (image.VertAlignment == StiVertAlignment.Center)
                            {
                                // With rect height 100 and image height 30, TranslateY is 65 and
                                // the image spans 35 to 65.
                                compositeTransform.TranslateY = (rect.Height + height) / 2;
                            }
                            else if (image.VertAlignment == StiVertAlignment.Bottom)
                            {
                                compositeTransform.TranslateY = rect.Height;
                            }

                            if (image.HorAlignment == StiHorAlignment.Center)
                            {
                                compositeTransform.TranslateX = (rect.Width - width) / 2;
                            }
                            else if (image.HorAlignment == StiHorAlignment.Right)
                            {
                                compositeTransform.TranslateX = rect.Width - width;
                            }
                        }

                        return compositeTransform;
                    }
                    else
                    {
                        // Any other rotation value gets no transform, leaving the image unrotated
                        // at the top-left.
                        return null;
                    }

                    #endregion
                }
            }
        }

        /// <summary>
        /// Angle 0 is handled by layout alignment alone and returns null. Angles 45, 90, 180 and
        /// 270 get a transform built from the block's ActualWidth and ActualHeight, so these must
        /// hold its measured size at call time. Any other angle returns null after the block has
        /// been set to stretch.
        /// </summary>
        public static Transform RotateTextComponent(RectangleD rect, ref TextBlock textBlock, StiText text)
        {
            if (text.Angle == 0)
            {
                switch (text.VertAlignment)
                {
                    case StiVertAlignment.Top:
                        textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                        break;

                    case StiVertAlignment.Center:
                        textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        break;

                    case StiVertAlignment.Bottom:
                        textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                        break;
                }

                switch (text.HorAlignment)
                {
                    case StiTextHorAlignment.Left:
                        textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        break;

                    case StiTextHorAlignment.Center:
                        textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        break;

                    case StiTextHorAlignment.Right:
                        textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                        break;

                    // Width alignment stretches the block across the rect and wraps the text
                    // inside it.
                    case StiTextHorAlignment.Width:
                        textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                        textBlock.TextWrapping = TextWrapping.Wrap;
                        break;
                }

                return null;
            }

            // Rotated text fills the rect, and its placement comes only from the returned
            // transform.
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;

            // The rotation pivots on the block's centre via CenterX and CenterY. The translation
            // centres the block horizontally and moves its top to mid-height. Negative angles turn
            // counterclockwise on screen because y grows downward, so only Width alignment turns
            // clockwise.
            if (text.Angle == 45)
            {
                return new CompositeTransform()
                {
                    TranslateY = rect.Height / 2,
                    TranslateX = (rect.Width - textBlock.ActualWidth) / 2,
                    CenterX = textBlock.ActualWidth / 2,
                    CenterY = textBlock.ActualHeight / 2,
                    Rotation = (text.HorAlignment == StiTextHorAlignment.Width ? 45 : -45),
                };
            }
            else if (text.Angle == 90)
            {
                var compositeTransform = new CompositeTransform();

                // With Width alignment the text turns clockwise, so its top faces right. A W by H
                // block lands at x from -H to 0: Top puts it at the right edge, Bottom at the
                // left, and Center midway.
                if (text.HorAlignment == StiTextHorAlignment.Width)
                {
                    compositeTransform.Rotation = 90;

                    if (text.VertAlignment == StiVertAlignment.Top)
                    {
                        compositeTransform.TranslateX = rect.Width;
                    }
                    else if (text.VertAlignment == StiVertAlignment.Center)
                    {
                        compositeTransform.TranslateX = (rect.Width + textBlock.ActualHeight) / 2;
                    }
                    else if (text.VertAlignment == StiVertAlignment.Bottom)
                    {
                        compositeTransform.TranslateX = textBlock.ActualHeight;
                    }
                }
                else
                {
                    // Otherwise the text turns counterclockwise and reads upward, occupying x from
                    // 0 to H and y from -W to 0. Left starts the text at the rect's bottom; Right
                    // ends it at the top.
                    compositeTransform.Rotation = -90;

                    if (text.HorAlignment == StiTextHorAlignment.Left)
                    {
                        compositeTransform.TranslateY = rect.Height;
                    }
                    else if (text.HorAlignment == StiTextHorAlignment.Center)
                    {
                        // For example, with rect height 100 and text width 60, TranslateY = 100 -
                        // 20 = 80, so the text spans 20 to 80.
                        compositeTransform.TranslateY = rect.Height - (rect.Height - textBlock.ActualWidth) / 2;
                    }
                    else if (text.HorAlignment == StiTextHorAlignment.Right)
                    {
                        // This equals the text width, so the text spans 0 to its width at the top
                        // of the rect.
                        compositeTransform.TranslateY = rect.Height - (rect.Height - textBlock.ActualWidth);
                    }

                    // Vertical alignment becomes a horizontal position here. Top leaves TranslateX
                    // at 0, the left edge.
                    if (text.VertAlignment == StiVertAlignment.Center)
                    {
                        compositeTransform.TranslateX = (rect.Width - textBlock.ActualHeight) / 2;
                    }
                    else if (text.VertAlignment == StiVertAlignment.Bottom)
                    {
                        compositeTransform.TranslateX = rect.Width - textBlock.ActualHeight;
                    }
                }

                return compositeTransform;
            }
            else if (text.Angle == 180)
            {
                // Upside-down text occupies x from -W to 0 and y from -H to 0, with its top facing
                // down. Top therefore places it at the rect's bottom edge, and Bottom at the top.
                var compositeTransform = new CompositeTransform();
                compositeTransform.Rotation = 180;

                if (text.VertAlignment == StiVertAlignment.Top)
                {
                    compositeTransform.TranslateY = rect.Height;
                }
                else if (text.VertAlignment == StiVertAlignment.Center)
                {
                    compositeTransform.TranslateY = (rect.Height + textBlock.ActualHeight) / 2;
                }
                else if (text.VertAlignment == StiVertAlignment.Bottom)
                {
                    compositeTransform.TranslateY = textBlock.ActualHeight;
                }

                // Tests the HorAlignment of the text, since the layout alignment of the text
                // block is always Stretch here.
                if ((text.HorAlignment == StiTextHorAlignment.Left) || (text.HorAlignment == StiTextHorAlignment.Width))
                {
                    compositeTransform.TranslateX = rect.Width;
                }
                else if (text.HorAlignment == StiTextHorAlignment.Center)
                {
                    // For example, a 200-wide rect and 60-wide text give 200 - 70 = 130, so the
                    // text spans 70 to 130.
                    compositeTransform.TranslateX = rect.Width - (rect.Width - textBlock.ActualWidth) / 2;
                }
                else if (text.HorAlignment == StiTextHorAlignment.Right)
                {
                    // Right-aligned reversed text ends up at the left side, spanning 0 to W.
                    compositeTransform.TranslateX = textBlock.ActualWidth;
                }

                return compositeTransform;
            }
            else if (text.Angle == 270)
            {
                var compositeTransform = new CompositeTransform();

                if (text.HorAlignment == StiTextHorAlignment.Width)
                {
                    // A 270 rotation lands the block like a counterclockwise quarter turn, at x
                    // from 0 to H and y from -W to 0. TranslateY of rect.Height starts the text at
                    // the bottom, and Top leaves it at the left edge.
                    compositeTransform.Rotation = 270;
                    compositeTransform.TranslateY = rect.Height;

                    if (text.VertAlignment == StiVertAlignment.Center)
                    {
                        compositeTransform.TranslateX = (rect.Width - textBlock.ActualHeight) / 2;
                    }
                    if (text.VertAlignment == StiVertAlignment.Bottom)
                    {
                        compositeTransform.TranslateX = rect.Width - textBlock.ActualHeight;
                    }
                }
                else
                {
                    // A -270 rotation lands the block like a clockwise quarter turn, at x from -H
                    // to 0 and y from 0 to W. Left leaves the text at the top, and Top moves it to
                    // the right edge.
                    compositeTransform.Rotation = -270;

                    if (text.HorAlignment == StiTextHorAlignment.Center)
                    {
                        compositeTransform.TranslateY = (rect.Height - textBlock.ActualWidth) / 2;
                    }
                    else if (text.HorAlignment == StiTextHorAlignment.Right)
                    {
                        compositeTransform.TranslateY = rect.Height - textBlock.ActualWidth;
                    }

                    if (text.VertAlignment == StiVertAlignment.Top)
                    {
                        compositeTransform.TranslateX = rect.Width;
                    }
                    else if (text.VertAlignment == StiVertAlignment.Center)
                    {
                        compositeTransform.TranslateX = (rect.Width + textBlock.ActualHeight) / 2;
                    }
                    else if (text.VertAlignment == StiVertAlignment.Bottom)
                    {
                        compositeTransform.TranslateX = textBlock.ActualHeight;
                    }
                }

                return compositeTransform;
            }
            // Angles other than 0, 45, 90, 180 and 270 get no transform.
            return null;
        }

        /// <summary>
        /// Centres watermark text in the rect for the angles 0, 45, 90, 180 and 270, using the
        /// block's measured size. The float angle is compared exactly, so any other value, such as
        /// 30, returns null.
        /// </summary>
        public static Transform RotateWatermarkText(RectangleD rect, TextBlock textBlock, float angle)
        {
            if (angle == 0)
            {
                // No rotation, only a centring shift: for example, rect 400 by 300 and text 100 by
                // 20 give X 150 and Y 140.
                return new TranslateTransform()
                {
                    X = (rect.Width - textBlock.ActualWidth) / 2,
                    Y = (rect.Height - textBlock.ActualHeight) / 2,
                };
            }

            else if (angle == 45)
            {
                // The same centre-pivot -45 turn as 45-degree text, so the watermark rises from
                // left to right.
                return new CompositeTransform()
                {
                    TranslateY = rect.Height / 2,
                    TranslateX = (rect.Width - textBlock.ActualWidth) / 2,
                    CenterX = textBlock.ActualWidth / 2,
                    CenterY = textBlock.ActualHeight / 2,
                    Rotation = -45,
                };
            }

            else if (angle == 90)
            {
                // A counterclockwise quarter turn. The W by H block, now H wide and W tall, is
                // offset to sit at the centre reading upward.
                return new CompositeTransform()
                {
                    Rotation = -90,
                    TranslateY = rect.Height - (rect.Height - textBlock.ActualWidth) / 2,
                    TranslateX = (rect.Width - textBlock.ActualHeight) / 2,
                };
            }

            else if (angle == 180)
            {
                // A half turn with both offsets measured to the block's far corner, so the
                // upside-down text is centred.
                return new CompositeTransform()
                {
                    Rotation = 180,
                    TranslateY = (rect.Height + textBlock.ActualHeight) / 2,
                    TranslateX = rect.Width - (rect.Width - textBlock.ActualWidth) / 2,
                };
            }

            else if (angle == 270)
            {
                // -270 acts as a clockwise quarter turn. The block lands at x from -H to 0, so
                // TranslateX adds H to the centring offset.
                return new CompositeTransform()
                {
                    Rotation = -270,
                    TranslateY = (rect.Height - textBlock.ActualWidth) / 2,
                    TranslateX = (rect.Width + textBlock.ActualHeight) / 2,
                };
            }

            else
            {
                // Other angles get no transform.
                return null;
            }
        }
        #endregion
    }
}
