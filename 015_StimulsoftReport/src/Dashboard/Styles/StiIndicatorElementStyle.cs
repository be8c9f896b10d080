using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Dashboard.Styles
{
    /// <summary>
    /// The colors of a style of the indicator elements of a dashboard.
    /// </summary>
    public class StiIndicatorElementStyle : StiBaseStyle
    {
        #region Properties
        public StiElementStyleIdent Ident { get; }
        #endregion

        #region Methods
        public override void GetStyleFromComponent(StiComponent component, StiStyleElements styleElements)
        {
        }

        /// <summary>
        /// A indicator element takes the built-in style of the ident.
        /// </summary>
        public override void SetStyleToComponent(StiComponent component)
        {
            var element = component as IStiIndicatorElement;
            if (element == null) return;

            element.Style = Ident;
            element.CustomStyleName = string.Empty;
        }
        #endregion

        public StiIndicatorElementStyle(StiElementStyleIdent ident)
        {
            Ident = ident;
        }
    }
}
