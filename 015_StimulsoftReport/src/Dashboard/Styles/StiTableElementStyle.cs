using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Dashboard.Styles
{
    /// <summary>
    /// The colors of a style of the table elements of a dashboard.
    /// </summary>
    public class StiTableElementStyle : StiBaseStyle
    {
        #region Properties
        public StiElementStyleIdent Ident { get; }
        #endregion

        #region Methods
        public override void GetStyleFromComponent(StiComponent component, StiStyleElements styleElements)
        {
        }

        /// <summary>
        /// A table element takes the built-in style of the ident.
        /// </summary>
        public override void SetStyleToComponent(StiComponent component)
        {
            var element = component as IStiTableElement;
            if (element == null) return;

            element.Style = Ident;
            element.CustomStyleName = string.Empty;
        }
        #endregion

        public StiTableElementStyle(StiElementStyleIdent ident)
        {
            Ident = ident;
        }
    }
}
