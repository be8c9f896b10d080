using System;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.SLDesign
{
    /// <summary>
    /// The SL designer's editor of a system text component's expression: the text editor on the component's
    /// text; OK writes the edited text into the component.
    /// </summary>
    public class StiSLSystemTextEditorWindow : StiSLTextEditorWindow
    {
        public StiSLSystemTextEditorWindow(StiReport report, StiText textComp)
            : base(report, textComp.Text.Value, StiCodeEditorMode.EditorExpression)
        {
            Closed += (sender, e) =>
            {
                if (DialogResult) textComp.Text.Value = TextValue;
            };
        }
    }
}
