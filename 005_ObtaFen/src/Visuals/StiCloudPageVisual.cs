/*
 * Renders a report page's paper in the designer. It fills the page brush, strokes it with a shared
 * border brush, paints the watermark with true as the last argument, and adds a rotated "Trial"
 * text when the license check fails. The page is taken from Designer.Report.Pages by PageIndex, as
 * in the Page property. The render transform is a group made of its own scale transform followed
 * by RT and TT. AnimatePageSize resizes the visual from the page view's layout and then asks the
 * view to reposition. The visual repaints when the current account's user info changes.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Base.Server;
using ObtaFen.Controls;
using ObtaFen.Helpers;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Wpf;
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using Stimulsoft.Controls.Wpf.Helpers;

namespace ObtaFen.Visuals
{
    sealed internal class StiCloudPageVisual : StiVisual
    {
        #region Fields
        /// <summary>
        /// Of these stored values, this class sets only StoredBrush, during DrawBackground.
        /// </summary>
        public double StoredPageWidth;

        public double StoredPageHeight;

        public StiBrush StoredBrush;

        public double MarginLeft;

        public double MarginRight;

        public double MarginTop;

        public double MarginBottom;

        /// <summary>
        /// Index into Designer.Report.Pages; -1 means no page.
        /// </summary>
        public int PageIndex;

        public StiDesignerControl Designer;
        #endregion

        #region Properties
        /// <summary>
        /// Returns null for index -1, when there is no report, or when the index is at or beyond
        /// the page count.
        /// </summary>
        public StiPage Page
        {
            get
            {
                if (PageIndex == -1) return null;
                if (this.Designer.Report == null) return null;
                if (this.Designer.Report.Pages.Count <= PageIndex) return null;

                return this.Designer.Report.Pages[PageIndex];
            }
        }
        #endregion

        #region DependencyProperty
        public static readonly DependencyProperty BorderColorProperty = DependencyProperty.Register(
            "BorderColor",
            typeof(Color), 
            typeof(StiCloudPageVisual),
            new FrameworkPropertyMetadata(Color.FromRgb(198, 198, 198), FrameworkPropertyMetadataOptions.Inherits | FrameworkPropertyMetadataOptions.AffectsRender)
            {
                DefaultUpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            });

        /// <summary>
        /// Gets or sets the BorderColor property.  This dependency property 
        /// indicates the border color of page in 2D visualization.
        /// </summary>
        public Color BorderColor
        {
            get { return (Color)GetValue(BorderColorProperty); }
            set { SetValue(BorderColorProperty, value); }
        }

        /// <summary>
        /// Stroke thickness of the page rectangle drawn in DrawBackground.
        /// </summary>
        public static readonly DependencyProperty BorderSizeProperty = DependencyProperty.Register(
            "BorderSize",
            typeof(double),
            typeof(StiCloudPageVisual),
            new FrameworkPropertyMetadata(1.0, FrameworkPropertyMetadataOptions.Inherits | FrameworkPropertyMetadataOptions.AffectsRender)
            {
                DefaultUpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            });

        /// <summary>
        /// Gets or sets the BorderSize property.  This dependency property 
        /// indicates the border size of page in 2D visualization.
        /// </summary>
        public double BorderSize
        {
            get { return (double)GetValue(BorderSizeProperty); }
            set { SetValue(BorderSizeProperty, value); }
        }

        #endregion

        /// <summary>
        /// First child of the render transform group, so scaling is applied before RT and TT.
        /// </summary>
        ScaleTransform scaleTransform = new ScaleTransform();

        #region Methods
        protected override void DrawBackground(DrawingContext dc, Rect rect)
        {
            if (this.Designer != null &&
                this.Designer.Report != null &&
                this.PageIndex >= 0 &&
                this.PageIndex < this.Designer.Report.Pages.Count)
            {
                StiPage page = this.Designer.Report.Pages[this.PageIndex];

                StoredBrush = page.Brush;

                // A solid brush with zero alpha is shown as white; any other brush is converted by
                // the library helper.
                var pageBrush = page.Brush is StiSolidBrush && ((StiSolidBrush)page.Brush).Color.A == 0 ?
                    Brushes.White : 
                    Stimulsoft.Report.Wpf.StiBrushHelper.BrushToWpfBrush(page.Brush);

                StiWpfDrawing.DrawRectangle(dc, pageBrush, new Pen(StiDesignerControl.GlobalStokeBrush, BorderSize), rect);

                var painter = new StiPageWpfPainter();
                // The watermark goes over the page fill and is drawn only when the page range
                // check passes.
                painter.PaintWatermark(page, dc, true);
            }

            // Draw Watermark
            var key = StiLicenseKeyValidator.GetLicenseKey();
            // flag set to true means the Trial text is drawn. It starts true when the key is not
            // valid for the WPF designer or platform.
            bool flag = !StiLicenseKeyValidator.IsValidInReportsDesignerOrOnPlatform(StiProductIdent.Wpf, key);

            // flag is also forced to true when the license type's assembly-qualified name lacks
            // the expected public key token.
            if (!typeof(StiLicense).AssemblyQualifiedName.Contains("PublicKeyToken=ebe6666cba19647a")) flag = true;

            if (!flag)
            {
                try
                {
                    // The signature check runs only when the counter has reached 10, which is
                    // every eleventh render that gets this far; otherwise the counter just
                    // increments.
                    if (indexValidator == 10)
                    {
                        using (var rsa = new RSACryptoServiceProvider(512))
                        using (var sha256 = new SHA1CryptoServiceProvider())
                        {
                            rsa.FromXmlString("<RSAKeyValue><Modulus>iyWINuM1TmfC9bdSA3uVpBG6cAoOakVOt+juHTCw/gxz/wQ9YZ+Dd9vzlMTFde6HAWD9DC1IvshHeyJSp8p4H3qXUKSC8n4oIn4KbrcxyLTy17l8Qpi0E3M+CI9zQEPXA6Y1Tg+8GVtJNVziSmitzZddpMFVr+6q8CRi5sQTiTs=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>");
                            // flag becomes true when the key's check bytes do not verify against
                            // its signature with the embedded public key.
                            flag = !rsa.VerifyData(key.GetCheckBytes(), sha256, key.GetSignatureBytes());
                        }
                        indexValidator = 0;
                    }
                    else
                    {
                        indexValidator++;
                    }
                }
                catch (Exception)
                {
                    // Any exception during verification is treated as a failed check.
                    flag = true;
                }
            }

            if (flag)
            {
                var brush = new SolidColorBrush(Color.FromArgb(30, 100, 100, 100));
                // Size-180 text in the invariant culture, wrapped to the rect width, centred
                // horizontally and placed to be centred vertically.
                var formatted = new FormattedText("Trial", CultureInfo.InvariantCulture, FlowDirection.LeftToRight,
                    new Typeface("Arial"), 180, brush, StiScale.Factor);
                formatted.SetFontWeight(FontWeights.SemiBold);
                formatted.MaxTextWidth = rect.Width;
                formatted.MaxTextHeight = rect.Height;
                formatted.TextAlignment = TextAlignment.Center;
                Point textLocation = new Point(rect.Left, rect.Top + (rect.Height - formatted.Height) / 2);

                // Rotates -45 degrees about the rect's centre for a diagonal label; Pop removes
                // the rotation so later drawing is unaffected.
                dc.PushTransform(new RotateTransform(-45, rect.Width / 2, rect.Height / 2));
                dc.DrawText(formatted, textLocation);
                dc.Pop();
            }
        }

        /// <summary>
        /// Applies the size at once, with no animation, from GetPageViewLocation of the view's
        /// page. The view and page visual are repositioned after Width and Height are set.
        /// </summary>
        public void AnimatePageSize()
        {
            var pageViewControl = this.Designer.PageViewControl;
            var pageRect = StiCloudPageViewHelper.GetPageViewLocation(pageViewControl.Page, false);

            Width = pageRect.Width;
            Height = pageRect.Height;

            pageViewControl.SetViewLocation();
            pageViewControl.SetPageVisualLocation();
        }

        #endregion

        #region Methods.override
        /// <summary>
        /// Clears only the Designer reference.
        /// </summary>
        public void Dispose()
        {
            this.Designer = null;
        }

        #endregion


        private void CurrentAccount_UserInfoChanged(object sender, EventArgs e)
        {
            this.InvalidateVisual();
        }

        #region static

        /// <summary>
        /// Static, so one counter is shared by every page visual and counts renders across
        /// different pages.
        /// </summary>
        static int indexValidator;

        #endregion


        public StiCloudPageVisual()
        {
            // Subscribes only if an account exists when the visual is constructed.
            if (StiAccountSettings.CurrentAccount != null)
                StiAccountSettings.CurrentAccount.UserInfoChanged += CurrentAccount_UserInfoChanged;

            var group = new TransformGroup();
            group.Children.Add(this.scaleTransform);
            group.Children.Add(this.RT);
            group.Children.Add(this.TT);
            this.RenderTransform = group;
        }
    }
}
