/*
 * Edits a band's collapsing settings with two check boxes, one for the enable flag and one for the
 * group-footer flag, plus an expression editor for the collapsed condition. The constructor copies
 * the current StiBandInteraction values into these controls and localizes their captions. Save
 * copies the values back into that same object, so edits reach the band only when Save is called.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using System.ComponentModel;

namespace Stimulsoft.Report.WpfDesign.Editors.Interaction
{
    [DesignTimeVisible(false)]
    public partial class StiInteractionCollapsingControl : System.Windows.Controls.UserControl
    {
        #region Methods
        public void Localize()
        {
            this.checkBoxCollapsingEnabled.Content = Base.Localization.StiLocalization.Get("PropertyMain", "CollapsingEnabled");
            this.checkBoxCollapseGroupFooter.Content = Base.Localization.StiLocalization.Get("PropertyMain", "CollapseGroupFooter");
        }

        public void Save()
        {
            // GetValueOrDefault turns an indeterminate (null) check box state into false.
            this.bandInteraction.CollapsingEnabled = this.checkBoxCollapsingEnabled.IsChecked.GetValueOrDefault();
            this.bandInteraction.CollapseGroupFooter = this.checkBoxCollapseGroupFooter.IsChecked.GetValueOrDefault();
            this.bandInteraction.Collapsed.Value = this.textBoxExpression.Text;
        }
        #endregion

        #region Objects
        private StiBandInteraction bandInteraction;
        #endregion

        #region Constructor
        public StiInteractionCollapsingControl(StiWpfDesignerControl designerControl, StiBandInteraction bandInteraction)
        {
            InitializeComponent();

            // Design-time instances skip loading and keep bandInteraction null, so Save applies
            // only to runtime instances.
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            this.bandInteraction = bandInteraction;

            this.checkBoxCollapsingEnabled.IsChecked = bandInteraction.CollapsingEnabled;
            this.checkBoxCollapseGroupFooter.IsChecked = bandInteraction.CollapseGroupFooter;

            this.textBoxExpression.Report = designerControl.Report;
            this.textBoxExpression.Text = bandInteraction.Collapsed.Value;

            this.textBoxExpression.Init(designerControl.Report, StiCodeEditorMode.EditorExpression);
            this.textBoxExpression.dictionaryControl.Build(designerControl.Report, false);
            // The collapsed expression is assigned again once the editor has been initialized with
            // the report and its dictionary.
            this.textBoxExpression.Text = bandInteraction.Collapsed.Value;
            this.textBoxExpression.editor.Focus();

            Localize();
        }
        #endregion
    }
}
