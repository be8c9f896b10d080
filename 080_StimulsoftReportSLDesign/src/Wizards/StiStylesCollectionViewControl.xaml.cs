/*
 * Previews a report styles collection on a fixed set of sample labels and borders defined in XAML.
 * A caller assigns StylesCollection and then calls Build. For each style, the placement flags of
 * its first condition choose which sample elements take the style's text colour, background colour
 * and border. DrawBorderElement turns the style's border sides into one-pixel thicknesses. With no
 * collection, Build resets every label to light grey on white and hides every border.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.SLDesign.Wizards
{
    [DesignTimeVisible(false)]
    public partial class StiStylesCollectionViewControl : UserControl
    {
        #region Fields
        private StiStylesCollection stylesCollection;
        #endregion

        #region Properties
        /// <summary>
        /// Setting this has no side effect; a null value makes the next Build show the empty
        /// preview.
        /// </summary>
        public StiStylesCollection StylesCollection
        {
            get
            {
                return stylesCollection;
            }
            set
            {
                stylesCollection = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Assignments only overwrite, so when two styles target the same placement the later one
        /// in the collection wins. Samples that no style targets keep whatever colours they already
        /// had, including colours left by an earlier Build.
        /// </summary>
        public void Build()
        {
            if (StylesCollection != null)
            {
                foreach (StiStyle style in StylesCollection)
                {
                    // A style with zero conditions never enters this loop and changes no sample.
                    for (int index = 1; index <= style.Conditions.Count; index++)
                    {
                        foreach (StiStyleCondition condition in style.Conditions)
                        {
                            // The if/else chain tests the flags in a fixed order and stops at the
                            // first match. For example, a placement of PageHeader | Header colours
                            // only the page header label, never the header band sample.
                            if ((condition.Placement & StiStyleComponentPlacement.PageHeader) > 0)
                            {
                                // The page header, page footer, report title and summary samples
                                // take only the text colour; their backgrounds and borders are
                                // left unchanged.
                                labelPageHeader.Foreground = new SolidColorBrush(StiBrush.ToColor(style.TextBrush));
                            }
                            else if ((condition.Placement & StiStyleComponentPlacement.PageFooter) > 0)
                            {
                                labelPageFooter.Foreground = new SolidColorBrush(StiBrush.ToColor(style.TextBrush));
                            }
                            else if ((condition.Placement & StiStyleComponentPlacement.ReportTitle) > 0)
                            {
                                Brush textBrush = new SolidColorBrush(StiBrush.ToColor(style.TextBrush));
                                labelReportTitle1.Foreground = labelReportTitle2.Foreground = textBrush;
                            }
                            else if ((condition.Placement & StiStyleComponentPlacement.ReportSummary) > 0)
                            {
                                labelReportSummary.Foreground = new SolidColorBrush(StiBrush.ToColor(style.TextBrush));
                            }
                            else if ((condition.Placement & StiStyleComponentPlacement.Header) > 0)
                            {
                                // Band samples from here on also take the style's background brush
                                // and its border. Each brush passes through StiBrush.ToColor,
                                // which yields one solid Color.
                                labelHeader.Foreground = new SolidColorBrush(StiBrush.ToColor(style.TextBrush));
                                labelHeader.Background = new SolidColorBrush(StiBrush.ToColor(style.Brush));
                                DrawBorderElement(borderHeader, style);
                            }
                            else if ((condition.Placement & StiStyleComponentPlacement.Footer) > 0)
                            {
                                labelFooter.Foreground = new SolidColorBrush(StiBrush.ToColor(style.TextBrush));
                                labelFooter.Background = new SolidColorBrush(StiBrush.ToColor(style.Brush));
                                DrawBorderElement(borderFooter, style);
                            }
                            else if ((condition.Placement & StiStyleComponentPlacement.DataOddStyle) > 0)
                            {
                                Brush textBrush = new SolidColorBrush(StiBrush.ToColor(style.TextBrush));
                                // Odd rows have four samples and even rows three, so each branch
                                // lists its own labels and borders. A sample added in XAML needs a
                                // matching line here.
                                labelOdd1.Foreground = labelOdd2.Foreground = labelOdd3.Foreground = labelOdd4.Foreground = textBrush;

                                Brush backBrush = new SolidColorBrush(StiBrush.ToColor(style.Brush));
                                labelOdd1.Background = labelOdd2.Background = labelOdd3.Background = labelOdd4.Background = backBrush;

                                DrawBorderElement(borderOdd1, style);
                                DrawBorderElement(borderOdd2, style);
                                DrawBorderElement(borderOdd3, style);
                                DrawBorderElement(borderOdd4, style);
                            }
                            else if ((condition.Placement & StiStyleComponentPlacement.DataEvenStyle) > 0)
                            {
                                Brush textBrush = new SolidColorBrush(StiBrush.ToColor(style.TextBrush));
                                labelEven1.Foreground = labelEven2.Foreground = labelEven3.Foreground = textBrush;

                                Brush backBrush = new SolidColorBrush(StiBrush.ToColor(style.Brush));
                                labelEven1.Background = labelEven2.Background = labelEven3.Background = backBrush;

                                DrawBorderElement(borderEven1, style);
                                DrawBorderElement(borderEven2, style);
                                DrawBorderElement(borderEven3, style);
                            }
                            else if ((condition.Placement & StiStyleComponentPlacement.GroupHeader) > 0)
                            {
                                Brush textBrush = new SolidColorBrush(StiBrush.ToColor(style.TextBrush));
                                labelGroupHeaderA.Foreground = labelGroupHeaderB.Foreground = labelGroupHeaderC.Foreground = textBrush;

                                Brush backBrush = new SolidColorBrush(StiBrush.ToColor(style.Brush));
                                labelGroupHeaderA.Background = labelGroupHeaderB.Background = labelGroupHeaderC.Background = backBrush;

                                DrawBorderElement(borderGroupHeaderA, style);
                                DrawBorderElement(borderGroupHeaderB, style);
                                DrawBorderElement(borderGroupHeaderC, style);
                            }
                            else if ((condition.Placement & StiStyleComponentPlacement.GroupFooter) > 0)
                            {
                                Brush textBrush = new SolidColorBrush(StiBrush.ToColor(style.TextBrush));
                                labelGroupFooterA.Foreground = labelGroupFooterB.Foreground = labelGroupFooterC.Foreground = textBrush;

                                Brush backBrush = new SolidColorBrush(StiBrush.ToColor(style.Brush));
                                labelGroupFooterA.Background = labelGroupFooterB.Background = labelGroupFooterC.Background = backBrush;

                                DrawBorderElement(borderGroupFooterA, style);
                                DrawBorderElement(borderGroupFooterB, style);
                                DrawBorderElement(borderGroupFooterC, style);
                            }
                            // Because of this break, a style whose first condition is PageFooter
                            // and whose second is Header colours only the page footer sample.
                            break;
                        }
                    }
                }
            }
            else
            {
                // Only direct children of the grid are reset; a Label or Border nested inside
                // another panel keeps its current look.
                foreach (UIElement element in grid.Children)
                {
                    if (element is Label)
                    {
                        Label label = element as Label;
                        label.Foreground = new SolidColorBrush(Colors.LightGray);
                        label.Background = new SolidColorBrush(Colors.White);
                    }
                    else if (element is Border)
                    {
                        Border border = element as Border;
                        // Borders get zero thickness but keep their current BorderBrush.
                        border.BorderThickness = new Thickness(0);
                    }
                }
            }
        }

        /// <summary>
        /// Every present side gets thickness 1, whatever the style's border size. For example, with
        /// only Top and Bottom present the result is Thickness(0,1,0,1). When all sides are
        /// present, or AllowUseBorderSidesFromLocation is set, every side gets 1.
        /// </summary>
        private void DrawBorderElement(Border border, StiStyle style)
        {
            bool allSides = false;
            if (style.Border.IsAllBorderSidesPresent || style.AllowUseBorderSidesFromLocation)
                allSides = true;

            Thickness thickness = new Thickness();
            if (style.Border.IsRightBorderSidePresent || allSides)
                thickness.Right = 1;
            if (style.Border.IsBottomBorderSidePresent || allSides)
                thickness.Bottom = 1;
            if (style.Border.IsLeftBorderSidePresent || allSides)
                thickness.Left = 1;
            if (style.Border.IsTopBorderSidePresent || allSides)
                thickness.Top = 1;

            // The border colour comes straight from style.Border.Color rather than through
            // StiBrush.ToColor, and it is set even when every side has zero thickness.
            border.BorderBrush = new SolidColorBrush(style.Border.Color);
            border.BorderThickness = thickness;
        }
        #endregion

        #region Constructors
        /// <summary>
        /// InitializeComponent loads the XAML that creates the named labels, borders and grid Build
        /// writes to; until it runs, those fields are null.
        /// </summary>
        public StiStylesCollectionViewControl()
        {
            InitializeComponent();
        }
        #endregion
    }
}
