using System.Windows.Controls;
using System.Windows.Media;
using Stimulsoft.Report.SLDesign;

namespace Stimulsoft.Report.SL.PropertyGrid
{
    /// <summary>
    /// The Silverlight designer's property grid as its rows see it: the designer it edits for, the names it shows,
    /// its images, and the calls by which a row reports a changed value.
    /// </summary>
    public interface IStiPropertyGrid
    {
        /// <summary>
        /// Gets the designer whose selection the grid edits.
        /// </summary>
        StiSLDesignerControl DesignerControl { get; }

        /// <summary>
        /// True when the rows show the localized names of the properties, false for the plain names.
        /// </summary>
        bool IsLocalizePropertyGrid { get; }

        /// <summary>
        /// Tells the grid's owner that a row wrote a new value into the selected objects.
        /// </summary>
        void OnChangeValue();

        /// <summary>
        /// Redraws the designer after a row's change: the page, only its components, the grid itself, the selection.
        /// </summary>
        void UpdateReport(bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid, bool updateSelection);

        /// <summary>
        /// The grid's tag (a grid shown outside the designer holds its report there).
        /// </summary>
        object Tag { get; }

        ImageSource GetImage(StiPropertyGridImage image);

        Image GetImageControl(StiPropertyGridImage image);
    }
}
