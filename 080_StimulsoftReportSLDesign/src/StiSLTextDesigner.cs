/*
 * Opens the text editor that fits the report mode when a text component is designed. In the page
 * designer this is an expression editor over the component's text; otherwise it is the system-text
 * editor.
 */
namespace Stimulsoft.Report.SLDesign
{
	using System.Windows.Browser;
	using Stimulsoft.Base.Drawing;

	using Stimulsoft.Base;
	using Stimulsoft.Base.Helpers;
	using Stimulsoft.Base.Localization;
	using Stimulsoft.Report;
	using Stimulsoft.Report.Engine;
	using Stimulsoft.Report.Events;
	using Stimulsoft.Report.Check;
	using Stimulsoft.Report.Components;
	using Stimulsoft.Report.Components.TextFormats;
	using Stimulsoft.Report.Components.Design;
	using Stimulsoft.Report.Design;
	using Stimulsoft.Report.Dictionary;
	using Stimulsoft.Report.Units;

    public class StiSLTextDesigner : StiComponentDesigner
    {
        #region Methods        
		public override void Design(StiComponent component)
        {
			if (component.Report.IsPageDesigner)
			{
                				
				// A null Text.Value is replaced by an empty string, so the editor always receives
				// a string.
				string res = ((StiText)component).Text.Value;
				if(res == null)res = string.Empty;

				StiSLTextEditor.EditText(component.Report, ref res, component, StiCodeEditorMode.EditorExpression);
			}
			else
			{
                // Here the component is cast with as, so a non-text component reaches the editor
                // as null.
                StiSLTextEditor.EditSystemText(component.Report, component as StiText);
			}
        }
        #endregion

        #region ctor
		public StiSLTextDesigner(IStiDesignerBase designer) : base(designer)
        {
        }
        #endregion
    }
}
