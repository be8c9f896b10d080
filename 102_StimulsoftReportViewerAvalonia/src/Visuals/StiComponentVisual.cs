/*
 * Base canvas for report component visuals. The constructor registers the visual in its page
 * visual's Visuals map under its component. Subclasses then call InitSize to place and size the
 * canvas from the component's client rectangle, after ConvertToHInches. After that they draw the
 * brush, border and interaction markers. InitSize rounds position and size together so edges land
 * on whole units, and stores the drawable area inside the margins in rectComp. The drawing helpers
 * use the Width, Height and clientRect that InitSize sets, so they must be called after it.
 */
using Avalonia.Controls;
using Avalonia.Media;
using Stimulsoft.Report.Components;
using Stimulsoft.Base.Drawing;
using System;
using Avalonia;
using Stimulsoft.Report.Painters;
using Stimulsoft.Base;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;
using Avalonia.Layout;

namespace Stimulsoft.Report.Viewer.Avalonia.Visuals
{
    internal class StiComponentVisual : Canvas
    {
        #region Fields
        /// <summary>
        /// Drawable area inside the margins, relative to the visual's own origin. Subclasses skip
        /// drawing when its width or height is below 1.
        /// </summary>
        protected Rect rectComp;
        protected Rect clientRect;
        #endregion

        #region Methods
        protected void InitSize(StiComponent comp, StiMargins margins)
        {
            this.clientRect = comp.Page.Unit.ConvertToHInches(comp.ClientRectangle).ToRect();

            double restX = 0;
            double restY = 0;
            bool isRoundX = false;
            bool isRoundY = false;

            // Worked example: X 10.6 has fraction 0.6, which exceeds 0.501953, so it becomes 11
            // with a carried rest of 0.098047. A width of 20.3 then gives restWH 0.398047, which
            // is under the threshold of 1, so the width stays 20.
            int xInt = this.RoundXY(this.clientRect.X, ref restX, ref isRoundX);
            int yInt = this.RoundXY(this.clientRect.Y, ref restY, ref isRoundY);
            int widthInt = this.RoundWH(this.clientRect.Width, restX, isRoundX);
            int heightInt = this.RoundWH(this.clientRect.Height, restY, isRoundY);

            this.clientRect = new Rect(xInt, yInt, widthInt, heightInt);

            this.rectComp = new Rect(
                margins.Left, 
                margins.Top,
                widthInt - margins.Left - margins.Right,
                heightInt - margins.Top - margins.Bottom);

            // When the area is too small, the method returns before any transform or size is set,
            // and clientRect keeps its page position.
            if (rectComp.Width < 1 || rectComp.Height < 1)
                return;

            this.RenderTransform = new TranslateTransform(
                Math.Round(this.clientRect.X),
                Math.Round(this.clientRect.Y));

            this.Width = this.clientRect.Width;
            this.Height = this.clientRect.Height;

            // Moved to the origin because children are placed in the canvas's local coordinates
            // once the translate transform has positioned it.
            this.clientRect = this.clientRect.SetXY(0, 0);
        }

        /// <summary>
        /// Truncates the value and rounds up only when the fraction exceeds coeff. It reports
        /// through rest and isRound how much of the fraction is left for RoundWH.
        /// </summary>
        private int RoundXY(double value, ref double rest, ref bool isRound)
        {
            const double coeff = 0.501953;

            int valueInt = (int)value;
            rest = value - valueInt;

            int retValue = 0;

            if (rest > coeff)
            {
                retValue = valueInt + 1;
                rest -= coeff;
                isRound = true;
            }
            else
            {
                retValue = valueInt;
                isRound = false;
            }

            return retValue;
        }

        /// <summary>
        /// Adds the carried rest to the size's own fraction. The round-up threshold is 1 when the
        /// position was rounded up, and coeff otherwise.
        /// </summary>
        private int RoundWH(double value, double rest, bool isRound)
        {
            double coeff = isRound ? 1 : 0.501953 - 0;
            int valueInt = (int)value;

            double restWH = value - valueInt + rest;

            return restWH < coeff 
                ? valueInt 
                : valueInt + 1;
        }

        #region PaintVisual
        protected void DrawBrush(IStiBrush brush)
        {
            if (brush == null || brush.Brush == null)
                return;

            this.Background = StiBrushHelper.ToBrush(brush.Brush);
        }

        protected void DrawBorder(IStiBorder border)
        {
            if (border == null || border.Border == null)
                return;

            if (border.Border.IsDefault || border.Border.Color.A == 0)
                return;

            StiBorder stiBorder = border.Border;
            if (stiBorder.Style == StiPenStyle.None)
                return;

            // The border box is one unit larger than the visual. For example, 100 by 50 gives 101
            // by 51. In the solid case the negative margin shifts it half a unit outward, centring
            // the lines on the edges.
            double actualWidth = this.Width + 1.0;
            double actualHeight = this.Height + 1.0;

            double left = stiBorder.IsLeftBorderSidePresent ? 1 : 0;
            double top = stiBorder.IsTopBorderSidePresent ? 1 : 0;
            double right = stiBorder.IsRightBorderSidePresent ? 1 : 0;
            double bottom = stiBorder.IsBottomBorderSidePresent ? 1 : 0;

            // A border with no sides present adds nothing.
            if (left == 0 && top == 0 && right == 0 && bottom == 0)
                return;

            // Dash and dot styles get a Border with the same thickness but no half-unit offset.
            // Any other style adds nothing.
            switch (stiBorder.Style)
            {
                case StiPenStyle.Solid:
                    this.Children.Add(new Border
                    {
                        Margin = new Thickness(-0.5, -0.5, -0.5, -0.5),
                        Width = actualWidth,
                        Height = actualHeight,
                        BorderBrush = stiBorder.Color.ToBrush(),
                        BorderThickness = new Thickness(left, top, right, bottom)
                    });
                    break;
                case StiPenStyle.Dash:
                case StiPenStyle.Dot:
                case StiPenStyle.DashDot:
                case StiPenStyle.DashDotDot:
                    this.Children.Add(new Border
                    {
                        Width = actualWidth,
                        Height = actualHeight,
                        BorderBrush = stiBorder.Color.ToBrush(),
                        BorderThickness = new Thickness(left, top, right, bottom)
                    });
                    break;
            }
        }

        protected void PaintInteraction(StiComponent component)
        {
            // Returns early only when Info exists and ShowInteractive is false. A null report or
            // null Info still lets the sort marker be painted.
            if (component.Report != null && component.Report.Info != null && !component.Report.Info.ShowInteractive)
                return;

            var interaction = component as IStiInteraction;
            if (interaction == null || interaction.Interaction == null)
                return;
            if (interaction.Interaction.SortingDirection == StiInteractionSortDirection.None)
                return;

            double padding = 2;

            var scaleImage = interaction.Interaction.SortingDirection == StiInteractionSortDirection.Ascending
                ? Images.StiReportViewerImages.ComponentsPainters.SortAsc(StiImageSize.Normal)
                : Images.StiReportViewerImages.ComponentsPainters.SortDesc(StiImageSize.Normal);

            var image = scaleImage.ToImage();
            // The sort icon is right-aligned with a 2-unit gap and centred vertically. For
            // example, a clientRect 100 wide with a 16-wide image puts it at x 82.
            image.RenderTransform = new TranslateTransform(
                this.clientRect.Right - scaleImage.Width - padding,
                this.clientRect.Y + (this.clientRect.Height - scaleImage.Height) / 2);

            this.Children.Add(image);
        }
        #endregion
        #endregion

        #region Constructors
        public StiComponentVisual(StiPageVisual pageVisual, StiComponent comp)
        {
            // Registration happens before InitSize, so components too small to draw are still in
            // the page's map.
            pageVisual.Visuals.Add(comp, this);
        }
        #endregion
    }
}
