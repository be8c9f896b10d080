/*
 * Edits whether a cross-tab header can collapse. The constructor shows the header interaction's
 * CollapsingEnabled flag in one localized check box, and Save writes the check box state back to
 * that same object.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using System.ComponentModel;
using Stimulsoft.Report.CrossTab;

namespace Stimulsoft.Report.WpfDesign.Editors.Interaction
{
    [DesignTimeVisible(false)]
    public partial class StiInteractionCrossCollapsingControl : System.Windows.Controls.UserControl
    {
        #region Methods
        public void Localize()
        {
            this.checkBoxCollapsingEnabled.Content = Base.Localization.StiLocalization.Get("PropertyMain", "CollapsingEnabled");
        }

        public void Save()
        {
            // An indeterminate check box is saved as false through GetValueOrDefault.
            this.crossHeaderInteraction.CollapsingEnabled = this.checkBoxCollapsingEnabled.IsChecked.GetValueOrDefault();
        }
        #endregion

        #region Objects
        private StiCrossHeaderInteraction crossHeaderInteraction;
        #endregion

        #region Constructor
        public StiInteractionCrossCollapsingControl(StiWpfDesignerControl designerControl, StiCrossHeaderInteraction crossHeaderInteraction)
        {
            InitializeComponent();

            // Returning here in design mode leaves crossHeaderInteraction null and the check box
            // unset, so Save needs an instance built at runtime.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.crossHeaderInteraction = crossHeaderInteraction;
            this.checkBoxCollapsingEnabled.IsChecked = crossHeaderInteraction.CollapsingEnabled;
            Localize();
        }
        #endregion
    }
}
