/*
 * Edits an interaction's tooltip expression: the constructor loads the current value into an
 * expression code editor, and Save writes the edited text back.
 */
using Stimulsoft.Report.Components;
using System.ComponentModel;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design.Interaction
{
    [ToolboxItem(false)]
    public partial class StiInteractionToolTipControl : UserControl
	{
        private StiInteraction interaction;

		public StiInteractionToolTipControl(StiComponent comp, StiInteraction interaction)
		{
			InitializeComponent();
			// In design mode the arguments are never read.
			if (DesignMode) return;
			this.interaction = interaction;

            CodeEditor.Init(comp.Report, StiCodeEditorMode.EditorExpression);
            CodeEditor.Text = interaction.ToolTip.Value;

            CodeEditor.Editor.Focus();
		}

        public void Save()
		{
            // Edits reach the interaction only when Save is called.
            this.interaction.ToolTip.Value = this.CodeEditor.Text;
		}
	}
}
