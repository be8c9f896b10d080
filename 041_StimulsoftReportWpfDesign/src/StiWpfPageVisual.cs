/*
 * A WPF element that draws one report page in the designer and animates its margins, border, size
 * and an orientation flip. Margins, border color and border size are render-affecting dependency
 * properties. The margin, size and orientation animations use storyboards whose Completed handlers
 * write the final values back and re-lay out the designer's current page view. DrawBackground
 * looks up the page through Designer.Report and PageIndex, paints it, and then runs a license
 * check that can add a rotated "Trial" overlay. Designer must be assigned before Page,
 * DrawBackground's page drawing or the size and orientation animations can do their work.
 */
using System;
using System.Linq;
using System.Windows;
using Size = System.Windows.Size;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Viewer;
using Stimulsoft.Report.Painters;
using Stimulsoft.Base.Server;
using System.Windows.Media.Animation;
using StiBrushHelper = Stimulsoft.Controls.Wpf.Helpers.StiBrushHelper;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Hidden from design-time toolboxes; the page is painted in DrawBackground, and page state
    /// lives in the Designer reference, PageIndex and the Stored* fields rather than in child
    /// elements.
    /// </summary>
    [System.ComponentModel.DesignTimeVisibleAttribute(false)]
    public class StiWpfPageVisual : StiWpfVisual
    {
        #region Methods
        /// <summary>
        /// Builds a single storyboard that holds only the animations for values that actually
        /// change, so a call with the current color and size starts nothing. No FillBehavior or
        /// Completed handler is set, so with the WPF default each animated value is held at its end
        /// value after the storyboard finishes instead of being written back to the property.
        /// </summary>
        public void AnimateBorderColorAndSizeTo(Color borderColor, double borderSize, TimeSpan duration, TimeSpan delay)
        {
            if ((BorderColor != borderColor) || (BorderSize != borderSize))
            {
                Storyboard storyboard = new Storyboard();

                #region Animate BorderColor
                if (BorderColor != borderColor)
                {
                    var animation = new ColorAnimation 
                    {
                        From = BorderColor,
                        To = borderColor,
                        Duration = duration,
                        BeginTime = delay
                    };
                    // Animations are bound to this element by its Name, and the storyboard is
                    // begun with this element as the containing object, so the element needs a
                    // Name that resolves in that scope.
                    Storyboard.SetTargetName(animation, this.Name);
                    Storyboard.SetTargetProperty(animation, new PropertyPath(StiPageVisual.BorderColorProperty));
                    storyboard.Children.Add(animation);
                }
                #endregion

                #region Animate BorderSize
                if (BorderSize != borderSize)
                {
                    var animation = new DoubleAnimation 
                    {
                        From = BorderSize,
                        To = borderSize,
                        Duration = duration,
                        BeginTime = delay
                    };
                    Storyboard.SetTargetName(animation, this.Name);
                    Storyboard.SetTargetProperty(animation, new PropertyPath(StiPageVisual.BorderSizeProperty));
                    storyboard.Children.Add(animation);
                }
                #endregion

                storyboard.Begin(this);
            }
        }

        /// <summary>
        /// Animates all four margins in parallel from their current values, with the same duration
        /// and delay. Acceleration and deceleration of 0.5 each mean the first half speeds up and
        /// the second half slows down, with no constant-speed stretch.
        /// </summary>
        public void AnimatePageMargins(double marginLeft, double marginRight, double marginTop, double marginBottom, TimeSpan duration, TimeSpan delay)
        {
            var storyboard = new Storyboard();

            #region MarginLeft
            var marginLeftAnimation = new DoubleAnimation 
            {
                From = this.MarginLeft,
                To = marginLeft,
                Duration = duration,
                BeginTime = delay,
                AccelerationRatio = 0.5,
                DecelerationRatio = 0.5,
                FillBehavior = FillBehavior.Stop
            };
            // FillBehavior.Stop drops each animated value when the storyboard ends, which is why
            // the final margins must be assigned in Completed.
            Storyboard.SetTargetName(marginLeftAnimation, this.Name);
            Storyboard.SetTargetProperty(marginLeftAnimation, new PropertyPath(MarginLeftProperty));
            storyboard.Children.Add(marginLeftAnimation);
            #endregion

            #region MarginRight
            var marginRightAnimation = new DoubleAnimation
            {
                From = this.MarginRight,
                To = marginRight,
                Duration = duration,
                BeginTime = delay,
                AccelerationRatio = 0.5,
                DecelerationRatio = 0.5,
                FillBehavior = FillBehavior.Stop
            };
            Storyboard.SetTargetName(marginRightAnimation, this.Name);
            Storyboard.SetTargetProperty(marginRightAnimation, new PropertyPath(MarginRightProperty));
            storyboard.Children.Add(marginRightAnimation);
            #endregion

            #region MarginTop
            var marginTopAnimation = new DoubleAnimation
            {
                From = this.MarginTop,
                To = marginTop,
                Duration = duration,
                BeginTime = delay,
                AccelerationRatio = 0.5,
                DecelerationRatio = 0.5,
                FillBehavior = FillBehavior.Stop
            };
            Storyboard.SetTargetName(marginTopAnimation, this.Name);
            Storyboard.SetTargetProperty(marginTopAnimation, new PropertyPath(MarginTopProperty));
            storyboard.Children.Add(marginTopAnimation);
            #endregion

            #region MarginBottom
            var marginBottomAnimation = new DoubleAnimation
            {
                From = this.MarginBottom,
                To = marginBottom,
                Duration = duration,
                BeginTime = delay,
                AccelerationRatio = 0.5,
                DecelerationRatio = 0.5,
                FillBehavior = FillBehavior.Stop
            };
            Storyboard.SetTargetName(marginBottomAnimation, this.Name);
            Storyboard.SetTargetProperty(marginBottomAnimation, new PropertyPath(MarginBottomProperty));
            storyboard.Children.Add(marginBottomAnimation);
            #endregion

            // Writes the target margins as local values once the animations stop; without this the
            // margins would snap back to their starting values.
            storyboard.Completed += (a, b) => 
            {
                this.MarginLeft = marginLeft;
                this.MarginRight = marginRight;
                this.MarginTop = marginTop;
                this.MarginBottom = marginBottom;
            };
            storyboard.Begin(this);
        }

        /// <summary>
        /// Rotates the page by -90 degrees about its origin while moving it down by
        /// StoredPageWidth. The rotation swings the page's width upward, above the origin, and the
        /// Y shift brings it back into view. For example, with Top 20 and StoredPageWidth 800, Y
        /// runs from 20 to 820.
        /// </summary>
        public void AnimatePageOrientationChange(TimeSpan duration, TimeSpan delay)
        {
            var storyboard = new Storyboard();

            #region RotateTransform
            var rotateTransformAnimation = new DoubleAnimation 
            {
                From = 0,
                To = -90,
                Duration = duration,
                BeginTime = delay,
                FillBehavior = FillBehavior.Stop,
                AccelerationRatio = 0.5,
                DecelerationRatio = 0.5
            };
            Storyboard.SetTargetName(rotateTransformAnimation, RotateTransformName);
            Storyboard.SetTargetProperty(rotateTransformAnimation, new PropertyPath(RotateTransform.AngleProperty));
            storyboard.Children.Add(rotateTransformAnimation);
            #endregion

            #region TranslateTransform
            // Because TranslateTransform comes after RotateTransform in the group built by the
            // constructor, this Y shift is applied in unrotated screen coordinates.
            var translateTransformAnimation = new DoubleAnimation
            {
                From = Top,
                To = Top + StoredPageWidth,
                Duration = duration,
                BeginTime = delay,
                FillBehavior = FillBehavior.Stop,
                AccelerationRatio = 0.5,
                DecelerationRatio = 0.5
            };
            Storyboard.SetTargetName(translateTransformAnimation, TranslateTransformName);
            Storyboard.SetTargetProperty(translateTransformAnimation, new PropertyPath(TranslateTransform.YProperty));
            storyboard.Children.Add(translateTransformAnimation);
            #endregion

            // After the animation, the rotation and position are reset and the page's own width
            // and height are swapped, so the page keeps the rotated shape without any transform
            // applied.
            storyboard.Completed += (a, b) =>
            {
                RotateTransform.Angle = 0;
                Top = 0;
                Left = 0;
                // Swaps through a temporary; assigning PageWidth directly first would lose the old
                // width.
                var tempValue = this.Page.PageWidth;
                this.Page.PageWidth = this.Page.PageHeight;
                this.Page.PageHeight = tempValue;

                var pageView = this.Designer.PageView.GetCurrentPageView();
                // Content size is the stored page size minus the stored margins, for example 800 -
                // 40 - 40 = 720. The Stored* fields must therefore be filled before the call,
                // since they default to 0.
                pageView.pageContentVisual.Width = StoredPageWidth - StoredPageMarginLeft - StoredPageMarginRight;
                pageView.pageContentVisual.Height = StoredPageHeight - StoredPageMarginTop - StoredPageMarginBottom;
                pageView.SetViewLocation();
                pageView.SetPageVisualLocation(false);
            };
            storyboard.Begin(this);
        }

        /// <summary>
        /// Resizes this visual toward the rectangle that StiPageViewHelper computes for the current
        /// page view's page. Completed then assigns that size as local values, because
        /// FillBehavior.Stop would otherwise restore the old Width and Height, and re-positions the
        /// view and the page visual.
        /// </summary>
        public void AnimatePageSize(TimeSpan duration, TimeSpan delay)
        {
            // The target is taken once, when the method is called; the Completed handler reuses
            // the same captured rectangle.
            var pageViewControl = this.Designer.PageView.GetCurrentPageView();
            var pageRect = StiPageViewHelper.GetPageViewLocation(pageViewControl.Page);

            var storyboard = new Storyboard();

            #region Animate Width
            var widthAnimation = new DoubleAnimation
            {
                From = this.Width,
                To = pageRect.Width,
                Duration = duration,
                BeginTime = delay,
                FillBehavior = FillBehavior.Stop,
                AccelerationRatio = 0.5,
                DecelerationRatio = 0.5
            };
            Storyboard.SetTargetName(widthAnimation, this.Name);
            Storyboard.SetTargetProperty(widthAnimation, new PropertyPath(StiWpfPageVisual.WidthProperty));
            storyboard.Children.Add(widthAnimation);
            #endregion

            #region Animate Height
            var heightAnimation = new DoubleAnimation
            {
                From = this.Height,
                To = pageRect.Height,
                Duration = duration,
                BeginTime = delay,
                FillBehavior = FillBehavior.Stop,
                AccelerationRatio = 0.5,
                DecelerationRatio = 0.5
            };
            Storyboard.SetTargetName(heightAnimation, this.Name);
            Storyboard.SetTargetProperty(heightAnimation, new PropertyPath(StiWpfPageVisual.HeightProperty));
            storyboard.Children.Add(heightAnimation);
            #endregion

            storyboard.Completed += (a, b) =>
            {
                this.Width = pageRect.Width;
                this.Height = pageRect.Height;
                pageViewControl.SetViewLocation();
                pageViewControl.SetPageVisualLocation();
            };
            storyboard.Begin(this);
        }

        /// <summary>
        /// Animates toward the swapped dimensions: width goes to the rectangle's height and height
        /// to its width. Completed then assigns the rectangle's width and height unswapped. For a
        /// 600x800 rectangle, the visual animates toward 800x600 and is set to 600x800 at the end.
        /// </summary>
        public void AnimatePageSizeInversed(TimeSpan duration, TimeSpan delay)
        {
            #region Animate Width and Height
            var pageViewControl = this.Designer.PageView.GetCurrentPageView();
            var pageRect = StiPageViewHelper.GetPageViewLocation(pageViewControl.Page);

            var storyboard = new Storyboard();

            #region Animate Width
            var widthAnimation = new DoubleAnimation
            {
                From = this.Width,
                To = pageRect.Height,
                Duration = duration,
                BeginTime = delay,
                FillBehavior = FillBehavior.Stop,
                AccelerationRatio = 0.5,
                DecelerationRatio = 0.5
            };
            Storyboard.SetTargetName(widthAnimation, this.Name);
            Storyboard.SetTargetProperty(widthAnimation, new PropertyPath(StiWpfPageVisual.WidthProperty));
            storyboard.Children.Add(widthAnimation);
            #endregion

            #region Animate Height
            var heightAnimation = new DoubleAnimation
            {
                From = this.Height,
                To = pageRect.Width,
                Duration = duration,
                BeginTime = delay,
                FillBehavior = FillBehavior.Stop,
                AccelerationRatio = 0.5,
                DecelerationRatio = 0.5
            };
            Storyboard.SetTargetName(heightAnimation, this.Name);
            Storyboard.SetTargetProperty(heightAnimation, new PropertyPath(StiWpfPageVisual.HeightProperty));
            storyboard.Children.Add(heightAnimation);
            #endregion

            storyboard.Completed += (a, b) =>
            {
                this.Width = pageRect.Width;
                this.Height = pageRect.Height;
                pageViewControl.SetViewLocation();
                pageViewControl.SetPageVisualLocation();
            };
            storyboard.Begin(this);
            #endregion
        }

        /// <summary>
        /// Clears the designer reference. DrawBackground's null check then skips page drawing.
        /// </summary>
        public void Dispose()
        {
            this.Designer = null;
        }
        #endregion

        #region Designer
        /// <summary>
        /// Source of Report and PageView for Page, DrawBackground and the size and orientation
        /// animations.
        /// </summary>
        public StiWpfDesignerControl Designer;
        #endregion

        #region ScaleTransform
        /// <summary>
        /// First member of the render transform group built in the constructor, so any scale
        /// applies before rotation and translation.
        /// </summary>
        ScaleTransform scaleTransform = new ScaleTransform();
        #endregion

        #region StoredPageProperties
        /// <summary>
        /// Page geometry recorded outside this class; AnimatePageOrientationChange reads the width,
        /// height and margins to compute the translation and the content size.
        /// </summary>
        public double StoredPageWidth = 0;
        public double StoredPageHeight = 0;

        public double StoredPageMarginLeft = 0;
        public double StoredPageMarginRight = 0;
        public double StoredPageMarginTop = 0;
        public double StoredPageMarginBottom = 0;

        public StiPageOrientation StoredPageOrientation;
        #endregion
        
        #region Properties
        /// <summary>
        /// Returns null when PageIndex is -1, when the designer has no report, or when the index is
        /// past the end. For example, with 3 pages, index 3 gives null. Only -1 is treated as "no
        /// page"; the other checks guard the upper end.
        /// </summary>
        public StiPage Page
        {
            get
            {
                if (this.PageIndex == -1)
                {
                    return null;
                }
                else
                {
                    if (this.Designer.Report == null) return null;
                    if (this.Designer.Report.Pages.Count <= this.PageIndex) return null;
                    return this.Designer.Report.Pages[this.PageIndex];
                }
            }
        }

        /// <summary>
        /// Index into Designer.Report.Pages; defaults to the first page, and -1 means no page.
        /// </summary>
        public int PageIndex = 0;
        #endregion

        #region Properties

        #region MarginLeft
        /// <summary>
        /// Registered in the static constructor with a default of 0 and AffectsRender, so any
        /// change, including each animation frame, triggers a redraw.
        /// </summary>
        public static readonly DependencyProperty MarginLeftProperty;

        public double MarginLeft
        {
            get
            {
                return (double)GetValue(MarginLeftProperty);
            }
            set
            {
                SetValue(MarginLeftProperty, value);
            }
        }
        #endregion

        #region MarginRight
        public static readonly DependencyProperty MarginRightProperty;

        public double MarginRight
        {
            get
            {
                return (double)GetValue(MarginRightProperty);
            }
            set
            {
                SetValue(MarginRightProperty, value);
            }
        }
        #endregion

        #region MarginTop
        public static readonly DependencyProperty MarginTopProperty;

        public double MarginTop
        {
            get
            {
                return (double)GetValue(MarginTopProperty);
            }
            set
            {
                SetValue(MarginTopProperty, value);
            }
        }
        #endregion

        #region MarginBottom
        public static readonly DependencyProperty MarginBottomProperty;

        public double MarginBottom
        {
            get
            {
                return (double)GetValue(MarginBottomProperty);
            }
            set
            {
                SetValue(MarginBottomProperty, value);
            }
        }
        #endregion

        #region BorderColor
        /// <summary>
        /// Defaults to Gray and affects rendering; the AnimateBorderColorAndSizeTo animation starts
        /// from its current value.
        /// </summary>
        public static readonly DependencyProperty BorderColorProperty;

        public Color BorderColor
        {
            get
            {
                return (Color)GetValue(BorderColorProperty);
            }
            set
            {
                SetValue(BorderColorProperty, value);
            }
        }
        #endregion

        #region BorderSize
        /// <summary>
        /// Defaults to 1.0. It is the pen width of the page border and widens the shadow rectangle
        /// by half its value on each side.
        /// </summary>
        public static readonly DependencyProperty BorderSizeProperty;

        public double BorderSize
        {
            get
            {
                return (double)GetValue(BorderSizeProperty);
            }
            set
            {
                SetValue(BorderSizeProperty, value);
            }
        }
        #endregion

        #endregion

        #region Methods
        /// <summary>
        /// Grows the page rectangle by half the border width, because a pen is centered on the
        /// edge, then by 3 more per side, and shifts it by 0.5. Example: a 100x50 rectangle at
        /// (0,0) with BorderSize 1 becomes 107x57 at (-3,-3).
        /// </summary>
        protected void DrawShadowBackground(DrawingContext dc, Rect rect, CornerRadius radius)
        {
            var pageOutRect = rect;
            pageOutRect.Inflate(this.BorderSize / 2, this.BorderSize / 2);
            pageOutRect.Inflate(3, 3);
            pageOutRect.X += 0.5;
            pageOutRect.Y += 0.5;

            Stimulsoft.Controls.Wpf.Helpers.StiDropShadowHelper.DrawShadow(dc, radius, pageOutRect, Colors.DimGray);
        }

		/// <summary>
		/// Static, so a single count is shared by every page visual; it decides which draw runs the
		/// full signature check.
		/// </summary>
		static int indexValidator = 0;

        /// <summary>
        /// Forces a repaint when account info changes, so the license overlay is re-evaluated.
        /// </summary>
        private void CurrentAccount_UserInfoChanged(object sender, EventArgs e)
        {
            InvalidateVisual();
        }

        /// <summary>
        /// Paints a form mock-up or the page fill, border and watermark, then the license overlay.
        /// The page part is skipped, but the overlay check still runs, when there is no designer,
        /// no report or no valid index.
        /// </summary>
        protected override void DrawBackground(DrawingContext dc, Rect rect)
        {
            // Checks the index in both directions here instead of using Page, so a missing
            // designer or a bad index simply skips page drawing.
            if (this.Designer != null && this.Designer.Report != null && this.PageIndex >= 0 && this.PageIndex < this.Designer.Report.Pages.Count)
            {
                var page = this.Designer.Report.Pages[this.PageIndex];

                // Border brush comes from the theme and is used only for ordinary pages; forms get
                // a black pen.
                SolidColorBrush gooseBorderColor = Stimulsoft.Controls.Wpf.ControlsV3.StiThemeSkinV3.Office23EditorStrokeNO;

                // Dialog forms are drawn as a window: shadow, white body with a black border, a
                // gradient caption bar and the form's title.
                if (page is StiForm)
                {
                    DrawShadowBackground(dc, rect, new CornerRadius(1));

                    StiForm form = page as StiForm;

                    #region Draw Form
                    Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing.DrawRectangle(dc,
                        Brushes.White, Report.Wpf.Pens.Black, rect);

                    // The caption strip is inset 2 on each side and fixed at 16 high, so it sits
                    // inside the black border.
                    Rect captionRect = rect;
                    captionRect.Inflate(-2, -2);
                    captionRect.Height = 16;
                    // Angle 0 gives a left-to-right gradient between the two caption colors.
                    var captionBrush = new LinearGradientBrush(
                            Stimulsoft.Controls.Wpf.Helpers.StiColorHelper.ColorToWpfColor(StiColors.ActiveCaptionStart),
                            Stimulsoft.Controls.Wpf.Helpers.StiColorHelper.ColorToWpfColor(StiColors.ActiveCaptionEnd),
                            0);
                    Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing.DrawRectangle(dc, captionBrush, null, captionRect);

                    FormattedText formattedText = new FormattedText(
                        form.Text,
                        System.Globalization.CultureInfo.InvariantCulture,
                        System.Windows.FlowDirection.LeftToRight,
                        new Typeface(new FontFamily("Arial"), FontStyles.Normal, FontWeights.Bold, FontStretches.Normal),
                        10,
                        SystemColors.ActiveCaptionTextBrush, StiScaleUI.Factor);
                    // The title may use the full rectangle width and is cut with an ellipsis when
                    // it is longer; it is drawn 4 in from the top-left corner.
                    formattedText.MaxTextWidth = rect.Width;
                    formattedText.MaxTextHeight = rect.Height;
                    formattedText.Trimming = TextTrimming.CharacterEllipsis;
                    var pt = new Point(rect.X + 4, rect.Y + 4);
                    dc.DrawText(formattedText, pt);

                    #endregion

                }
                else
                {
                    //Transparent pages are filled with white
                    Brush fillBrush = (page.Brush is StiSolidBrush && ((StiSolidBrush)page.Brush).Color.A == 0) ?
                        Brushes.White :
                        StiBrushHelper.ToWpfBrush(page.Brush, false);

                    #region Draw page
                    // Corner radii of 0 give square corners, and the pen width follows BorderSize.
                    Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing.DrawRoundedRectangle(dc,
                        fillBrush, new Pen(gooseBorderColor, this.BorderSize), rect, 0, 0);
                    #endregion
                    
                    // The watermark is painted after the fill and border, so it lies on top of
                    // them.
                    var pageVisual = new StiPageWpfPainter();
                    pageVisual.PaintWatermark(page, dc, true);
                }
            }

            #region Trial or not valid version
            // A license that fails the quick check, or a license assembly whose identity lacks the
            // expected public key token, marks the page as not valid.
            var license = StiLicenseKeyValidator.GetLicenseKey();

            var notValid = !StiLicenseKeyValidator.IsValidInReportsDesignerOrOnPlatform(StiProductIdent.ReportWPF, license);

            if (!typeof(Stimulsoft.Base.StiLicense).AssemblyQualifiedName.Contains("PublicKeyToken=73df5cf8c5255bdd"))
                notValid = true;

            // Only an apparently valid license goes on to the costly signature check, and only on
            // some draws.
            if (!notValid)
            {
                try
                {
                    // The counter goes from 0 up to 10 on ten draws, and the eleventh draw
                    // verifies and resets it, so the RSA check runs on every eleventh draw.
                    // Between checks, the result of the quick checks stands.
                    if (indexValidator == 10)
                    {
                        byte[] data = license.GetCheckBytes();
                        byte[] sig = license.GetSignatureBytes();

                        System.Security.Cryptography.RSAParameters parameters;
                        string hashAlgorithmName;
                        // The public key and hash are chosen by signature length in bytes: 512
                        // uses SHA256 and 128 uses SHA1. Any other length throws, the outer catch
                        // marks the license not valid, and the counter stays at 10, so each later
                        // draw retries the check.
                        switch (sig.Length)
                        {
                            case 512:
                                parameters = new System.Security.Cryptography.RSAParameters
                                {
                                    Modulus = Convert.FromBase64String("y42jdVPc7Yu5E04O+OT6mxLrv1RpLsm3icCeK99Amx5D8bEzziHZd8FJgShNptedlMfPIWKpb+PIa8QFBpibZaU+F+sOv/jRXUqv6AlZ53sH9fecMmLO0fxnVjruY7OAwhq9ari/CNUWZjGBYsndkm9t3tvj3pffNB1m1khGln3EpstGTad68bMgRoatmP8LMSZuRtWNaLWpBruInc3Yh4m4cZjBXBIuK9Pk+e1N714dvLaiWUv6eeXcwcH+0Jf5oS8CqXwKjA9cKYfw2LkTtGcS67oEAwA+bI3fExvMcfpcDZ/lZ0balbIQhQhoh9gK5ivVvAKeHnByjU2ef9zkSZFBY8YFY6PnTu1u2L1Ec2lRdGrd86QxU/Wqz/V4FTM/dDajZeP1i1tCbyRUBT9JU/WENiEZ8jtAOC3YVuW6u6WGg03dJIk+KZQoWA44GlQwut+IASG9yMLLniEHhK9cKZI46CWEGa0MFYXQNK0rpYBE67WLqzJ6sojOkQhuDNSnLpa2koUC1OOg3SGMSAncmG5Lqe6zJBPXywD3sidSE9MiMbY9UtrV9V3OpKeeilFHiy2zgg1DzKMoTb3cQZrF1Ot9zAUYtZLqa2atQqw/yB4AObl7va9IqbEjaHcWK7WELTTd7dq3eD64+R/4TWtcDt8Jpc0oMuoiFLOsLS6/qOk="),
                                    Exponent = new byte[] { 1, 0, 1 },
                                };
                                hashAlgorithmName = "SHA256";
                                break;
                            case 128:
                                parameters = new System.Security.Cryptography.RSAParameters
                                {
                                    Modulus = Convert.FromBase64String("iyWINuM1TmfC9bdSA3uVpBG6cAoOakVOt+juHTCw/gxz/wQ9YZ+Dd9vzlMTFde6HAWD9DC1IvshHeyJSp8p4H3qXUKSC8n4oIn4KbrcxyLTy17l8Qpi0E3M+CI9zQEPXA6Y1Tg+8GVtJNVziSmitzZddpMFVr+6q8CRi5sQTiTs="),
                                    Exponent = new byte[] { 1, 0, 1 },
                                };
                                hashAlgorithmName = "SHA1";
                                break;
                            default:
                                throw new ArgumentException();
                        }

                        try
                        {
                            // Verifies with the platform RSA using PKCS#1 v1.5 padding. If
                            // creating, importing or verifying throws, the same key, data and hash
                            // are checked with the library's own RSA class instead.
                            using (var rsa = System.Security.Cryptography.RSA.Create())
                            {
                                rsa.ImportParameters(parameters);
                                notValid = !rsa.VerifyData(data, sig, hashAlgorithmName == "SHA256" ? System.Security.Cryptography.HashAlgorithmName.SHA256 : System.Security.Cryptography.HashAlgorithmName.SHA1, System.Security.Cryptography.RSASignaturePadding.Pkcs1);
                            }
                        }
                        catch
                        {
                            using (var sha = Stimulsoft.Base.Crypto.RSA.GetHashAlgorithm(hashAlgorithmName))
                            using (var rsa = new Stimulsoft.Base.Crypto.RSA())
                            {
                                rsa.SetPublic(parameters.Modulus, parameters.Exponent);
                                notValid = !rsa.VerifyData(data, sig, sha);
                            }
                        }
                        // Reset only after a check finishes without throwing; an exception skips
                        // it, leaving the counter at 10.
                        indexValidator = 0;
                    }
                    else indexValidator++;
                }
                catch (Exception)
                {
                    // Any failure while reading the license bytes or verifying counts as not
                    // valid.
                    notValid = true;
                }
            }

            // The overlay is not drawn on dialog forms.
            if (notValid && !(this.Page is StiForm))
            {
                // Alpha 30 of 255 keeps the grey text faint enough to leave the page readable
                // beneath it.
                Color color = Color.FromArgb(30, 100, 100, 100);
                SolidColorBrush brush = new SolidColorBrush(color);

                var text = new FormattedText(
                    "Trial",
                    System.Globalization.CultureInfo.InvariantCulture,
                    System.Windows.FlowDirection.LeftToRight,
                    new System.Windows.Media.Typeface("Arial"),
                    180,
                    brush, StiScaleUI.Factor);
                text.SetFontWeight(FontWeights.SemiBold);
                text.MaxTextWidth = rect.Width;
                text.MaxTextHeight = rect.Height;
                text.TextAlignment = TextAlignment.Center;
                // Centers the text vertically: with a rectangle height of 1000 and a text height
                // of 200, it starts 400 below the top. TextAlignment.Center with MaxTextWidth set
                // to the rectangle width centers it horizontally.
                var pt = new Point(rect.Left, rect.Top + ((rect.Height - text.Height) / 2));

                // Rotates by -45 degrees about (Width/2, Height/2) of the rectangle so the text
                // runs diagonally upward; Pop removes the rotation so later drawing is unaffected.
                dc.PushTransform(new RotateTransform(-45, rect.Width / 2, rect.Height / 2));
                dc.DrawText(text, pt);
                dc.Pop();
            }
            #endregion
        }
        #endregion

        #region ctor
        /// <summary>
        /// Subscribes to account changes only when an account exists. It then builds the render
        /// transform in the order scale, rotate, translate, and the orientation animation depends
        /// on translation coming after rotation.
        /// </summary>
        public StiWpfPageVisual()
        {
            if (StiAccountSettings.CurrentAccount != null)
            {
                StiAccountSettings.CurrentAccount.UserInfoChanged += new EventHandler(CurrentAccount_UserInfoChanged);
            }

            TransformGroup transformGroupt = new TransformGroup();
            transformGroupt.Children.Add(scaleTransform);
            transformGroupt.Children.Add(RotateTransform);
            transformGroupt.Children.Add(TranslateTransform);
            this.RenderTransform = transformGroupt;
        }

        /// <summary>
        /// Registers the six dependency properties. Each one affects rendering so a change redraws,
        /// is inheritable and uses PropertyChanged as its update trigger. Defaults are Gray for the
        /// border color, 1.0 for the border size and 0 for each margin.
        /// </summary>
        static StiWpfPageVisual()
        {
            FrameworkPropertyMetadata borderColorPropertyMetadata = new FrameworkPropertyMetadata();
            borderColorPropertyMetadata.AffectsRender = true;
            borderColorPropertyMetadata.DefaultValue = Colors.Gray;
            borderColorPropertyMetadata.Inherits = true;
            borderColorPropertyMetadata.DefaultUpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            BorderColorProperty = DependencyProperty.Register("BorderColor", typeof(Color), typeof(StiWpfPageVisual), borderColorPropertyMetadata);

            FrameworkPropertyMetadata borderSizePropertyMetadata = new FrameworkPropertyMetadata();
            borderSizePropertyMetadata.AffectsRender = true;
            borderSizePropertyMetadata.DefaultValue = 1.0;
            borderSizePropertyMetadata.Inherits = true;
            borderSizePropertyMetadata.DefaultUpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            BorderSizeProperty = DependencyProperty.Register("BorderSize", typeof(double), typeof(StiWpfPageVisual), borderSizePropertyMetadata);

            FrameworkPropertyMetadata marginLeftPropertyMetadata = new FrameworkPropertyMetadata();
            marginLeftPropertyMetadata.AffectsRender = true;
            marginLeftPropertyMetadata.DefaultValue = 0d;
            marginLeftPropertyMetadata.Inherits = true;
            marginLeftPropertyMetadata.DefaultUpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            MarginLeftProperty = DependencyProperty.Register("MarginLeft", typeof(double), typeof(StiWpfPageVisual), marginLeftPropertyMetadata);

            FrameworkPropertyMetadata marginRightPropertyMetadata = new FrameworkPropertyMetadata();
            marginRightPropertyMetadata.AffectsRender = true;
            marginRightPropertyMetadata.DefaultValue = 0d;
            marginRightPropertyMetadata.Inherits = true;
            marginRightPropertyMetadata.DefaultUpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            MarginRightProperty = DependencyProperty.Register("MarginRight", typeof(double), typeof(StiWpfPageVisual), marginRightPropertyMetadata);

            FrameworkPropertyMetadata marginTopPropertyMetadata = new FrameworkPropertyMetadata();
            marginTopPropertyMetadata.AffectsRender = true;
            marginTopPropertyMetadata.DefaultValue = 0d;
            marginTopPropertyMetadata.Inherits = true;
            marginTopPropertyMetadata.DefaultUpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            MarginTopProperty = DependencyProperty.Register("MarginTop", typeof(double), typeof(StiWpfPageVisual), marginTopPropertyMetadata);

            FrameworkPropertyMetadata marginBottomPropertyMetadata = new FrameworkPropertyMetadata();
            marginBottomPropertyMetadata.AffectsRender = true;
            marginBottomPropertyMetadata.DefaultValue = 0d;
            marginBottomPropertyMetadata.Inherits = true;
            marginBottomPropertyMetadata.DefaultUpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            MarginBottomProperty = DependencyProperty.Register("MarginBottom", typeof(double), typeof(StiWpfPageVisual), marginBottomPropertyMetadata);
        }
        #endregion
    }
}
