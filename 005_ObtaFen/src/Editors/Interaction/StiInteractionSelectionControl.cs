/*
 * Edits whether selection is enabled for a band interaction. The constructor copies
 * SelectionEnabled into a check box, and Save writes the check state back.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using ObtaFen;
using Stimulsoft.Report.Components;

namespace ObtaFen.Editors.Interaction
{
    /// <summary>
    /// Interaction logic for StiInteractionSelectionControl.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiInteractionSelectionControl : UserControl
    {
        #region Fields
        private StiDesignerControl designerControl;
        private StiBandInteraction bandInteraction;
        #endregion

        #region Methods
		public StiInteractionSelectionControl(StiDesignerControl designerControl, StiBandInteraction bandInteraction)
		{
			this.InitializeComponent();

			// In design mode the constructor stops here, before the interaction is read.
			if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.designerControl = designerControl;
            this.bandInteraction = bandInteraction;

			this.checkBoxSelectionEnabled.IsChecked = this.bandInteraction.SelectionEnabled;

			Localize();
		}

		 public void Localize()
		{
            this.checkBoxSelectionEnabled.Content = StiLocalization.Get("PropertyMain", "SelectionEnabled");
		}

		public void Save()
		{
			// An unset (null) check state is saved as false.
			this.bandInteraction.SelectionEnabled = this.checkBoxSelectionEnabled.IsChecked.GetValueOrDefault();
		}
		#endregion
	}
}
