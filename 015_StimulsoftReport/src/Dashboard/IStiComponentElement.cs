/*
 * Declares the styling that dashboard painters read from an element: the element's margins,
 * background brush and border, plus the text, font, brushes, options and alignments of its title.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Dashboard
{
    public interface IStiComponentElement
    {
        StiMargins ElementMargins { get; set; }

        StiBrush ElementBrush { get; set; }

        StiBorder ElementBorder { get; set; }

        #region Title
        /// <summary>
        /// When this is null or empty the painters draw no title text, but they still fill the
        /// title band.
        /// </summary>
        string TitleText { get; set; }
        
        StiBrush TitleTextBrush { get; set; }
        StiTextOptions TitleTextOptions { get; set; }
        StiTextHorAlignment TitleHorAlignment { get; set; }
        StiVertAlignment TitleVertAlignment { get; set; }
        StiBrush TitleBrush { get; set; }
        System.Drawing.Font TitleFont { get; set; }

        #endregion
    }
}
