/*
 * Edits whether collapsing is enabled for a cross-tab header interaction. The constructor copies
 * CollapsingEnabled into a check box, and Save writes the check state back.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using ObtaFen;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.CrossTab;

namespace ObtaFen.Editors.Interaction
{
    /// <summary>
    /// Interaction logic for StiInteractionCrossCollapsingControl.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiInteractionCrossCollapsingControl : UserControl
    {
        #region Fields
        private StiDesignerControl designerControl;
        private StiCrossHeaderInteraction crossHeaderInteraction;
        #endregion

        #region Methods
		public StiInteractionCrossCollapsingControl(StiDesignerControl designerControl, StiCrossHeaderInteraction crossHeaderInteraction)
		{
			this.InitializeComponent();

			// In design mode the constructor stops before reading the interaction, so the check
			// box keeps its markup state.
			if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.designerControl = designerControl;
            this.crossHeaderInteraction = crossHeaderInteraction;

			this.checkBoxCollapsingEnabled.IsChecked = crossHeaderInteraction.CollapsingEnabled;

			Localize();
		}

        public void Localize()
        {
            this.checkBoxCollapsingEnabled.Content = StiLocalization.Get("PropertyMain", "CollapsingEnabled");
        }

		public void Save()
		{
			// An unset (null) check state is saved as false.
			this.crossHeaderInteraction.CollapsingEnabled = this.checkBoxCollapsingEnabled.IsChecked.GetValueOrDefault();
		}
		#endregion
	}
}
