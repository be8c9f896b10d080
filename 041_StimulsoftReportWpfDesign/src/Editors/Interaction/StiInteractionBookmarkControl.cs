/*
 * Edits the bookmark expression of a report interaction in the WPF designer. The constructor loads
 * the current bookmark text into an expression editor bound to the designer's report, and Save
 * writes the edited text back.
 */
using System.ComponentModel;
using System.Windows.Controls;
using Stimulsoft.Report.Components;


namespace Stimulsoft.Report.WpfDesign.Editors.Interaction
{
    [DesignTimeVisible(false)]
    public partial class StiInteractionBookmarkControl : UserControl
    {
        #region Methods
        public void Save()
        {
            this.interaction.Bookmark.Value = this.textBoxExpression.Text;
        }
        #endregion

        #region Fields
        private StiInteraction interaction = null;
        #endregion

        #region Constructor
        public StiInteractionBookmarkControl(StiWpfDesignerControl designerControl, StiInteraction interaction)
        {
            this.InitializeComponent();

            // In design mode the constructor stops here and leaves interaction null, so Save can
            // only be used on instances built at runtime.
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            this.interaction = interaction;

            this.textBoxExpression.Init(designerControl.Report, StiCodeEditorMode.EditorExpression);
            this.textBoxExpression.dictionaryControl.Build(designerControl.Report, false);
            this.textBoxExpression.Report = designerControl.Report;
            this.textBoxExpression.Text = this.interaction.Bookmark.Value;
            this.textBoxExpression.editor.Focus();
        }
        #endregion
    }
}
