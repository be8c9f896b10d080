/*
 * A WPF user control edits an interaction's tag expression in a code editor set to expression
 * mode. The constructor prepares the editor for the designer's report, builds its dictionary tree,
 * loads the current tag text and focuses the editor. Save copies the edited text back to the
 * interaction's Tag.
 */
using System.Windows.Controls;
using System.ComponentModel;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.WpfDesign.Editors.Interaction
{
    [DesignTimeVisible(false)]
    public partial class StiInteractionTagControl : UserControl
    {
        #region Fields
        private StiInteraction interaction;
        #endregion

        #region Methods
        public StiInteractionTagControl(StiWpfDesignerControl designerControl, StiInteraction interaction)
        {
            InitializeComponent();

            // In design mode the constructor returns before it touches the interaction or the
            // report.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.interaction = interaction;
            this.textBoxExpression.Init(designerControl.Report, StiCodeEditorMode.EditorExpression);
            this.textBoxExpression.dictionaryControl.Build(designerControl.Report, false);
            this.textBoxExpression.Report = designerControl.Report;
            this.textBoxExpression.Text = this.interaction.Tag.Value;
            this.textBoxExpression.editor.Focus();
        }

        public void Save()
        {
            this.interaction.Tag.Value = this.textBoxExpression.Text;
        }
        #endregion
    }
}
