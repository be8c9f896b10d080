using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Dashboard.Styles
{
    /// <summary>
    /// The colors of a style of the progress elements of a dashboard.
    /// </summary>
    public class StiProgressElementStyle : StiBaseStyle
    {
        #region Properties
        public StiElementStyleIdent Ident { get; }
        #endregion

        #region Methods
        public override void GetStyleFromComponent(StiComponent component, StiStyleElements styleElements)
        {
        }

        /// <summary>
        /// A progress element takes the built-in style of the ident.
        /// </summary>
        public override void SetStyleToComponent(StiComponent component)
        {
            var element = component as IStiProgressElement;
            if (element == null) return;

            element.Style = Ident;
            element.CustomStyleName = string.Empty;
        }
        #endregion

        public StiProgressElementStyle(StiElementStyleIdent ident)
        {
            Ident = ident;
        }
    }
}
