/*
 * A WPF user control edits whether a band interaction allows selection, using a single check box.
 * The constructor copies the current flag into the check box and sets its localized label. Save
 * writes the box's state back, so the band changes only when Save is called.
 */
using System.Windows.Controls;
using System.ComponentModel;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.WpfDesign.Editors.Interaction
{
    [DesignTimeVisible(false)]
    public partial class StiInteractionSelectionControl : UserControl
    {
        #region Fields
        private StiBandInteraction bandInteraction;
        #endregion

        #region Methods
        public StiInteractionSelectionControl(StiWpfDesignerControl designerControl, StiBandInteraction bandInteraction)
        {
            InitializeComponent();

            // In the designer's design mode the constructor returns early, so no band interaction
            // is stored.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.bandInteraction = bandInteraction;
            this.checkBoxSelectionEnabled.IsChecked = this.bandInteraction.SelectionEnabled;

            this.Localize();
        }

        public void Localize()
        {
            this.checkBoxSelectionEnabled.Content = StiLocalization.Get("PropertyMain", "SelectionEnabled");
        }

        public void Save()
        {
            // An indeterminate (null) check box state is saved as false.
            this.bandInteraction.SelectionEnabled = this.checkBoxSelectionEnabled.IsChecked.GetValueOrDefault();
        }
        #endregion
    }
}
