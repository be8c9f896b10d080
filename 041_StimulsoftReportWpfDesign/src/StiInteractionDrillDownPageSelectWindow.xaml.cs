/*
 * Lets the user choose which report page an interaction drills down to. The constructor stores the
 * interaction, then Build fills the list with an unassigned entry followed by every page except
 * the one holding the interaction's parent component, and preselects the current drill-down page.
 * Confirming with OK or a double-click writes the chosen page, or null, back to the interaction
 * and closes with a true dialog result.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Help;

namespace Stimulsoft.Report.WpfDesign
{
	/// <summary>
	/// Interaction logic for StiInteractionDrillDownPageSelectWindow.xaml
	/// </summary>
	public partial class StiInteractionDrillDownPageSelectWindow : StiWindow
	{
		#region Fields
		private StiInteraction component;
        /// <summary>
        /// Pages in list order, offset by one: list entry i is datas[i - 1], because entry 0 is the
        /// unassigned entry.
        /// </summary>
        private List<StiPage> datas;

        #endregion

        #region Methods
        /// <summary>
        /// Localizes the component.
        /// </summary>
        public void Localize()
		{
			Title = StiLocalization.Get("FormTitles", "InteractionDrillDownPageSelectForm");

			this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
			this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
		}

		private void Build()
		{
			lbPanels.Items.Clear();
			lbPanels.Items.Add("[" + StiLocalization.Get("Report", "NotAssigned") + "]");
			// The selection stays on the unassigned entry when no listed page matches the current
			// drill-down page.
			lbPanels.SelectedIndex = 0;

			datas = new List<StiPage>();

			var report = component.ParentComponent.Report;
			foreach (StiPage page in report.Pages)
			{
				// The page that owns the interaction is skipped, so it can never be picked as its
				// own drill-down target.
				if (page == component.ParentComponent.Page)
					continue;

				datas.Add(page);
				lbPanels.Items.Add(page.Name);

				if (page == component.DrillDownPage)
					lbPanels.SelectedIndex = lbPanels.Items.Count - 1;
			}
		}


		private void buttonOkClick(object sender, RoutedEventArgs e)
		{
			// Example: with pages A (own), B and C, the list is unassigned, B, C; selecting index
			// 2 picks datas[1], which is C.
			if (lbPanels.SelectedIndex > 0)
				component.DrillDownPage = datas[lbPanels.SelectedIndex - 1];
			else
				component.DrillDownPage = null;

			DialogResult = true;
        }
        #endregion

        #region Handlers
        private void lbPanelsMouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			buttonOkClick(sender, new RoutedEventArgs());
        }
        #endregion

        public StiInteractionDrillDownPageSelectWindow(StiInteraction component)
        {
            InitializeComponent();
            // In the XAML designer the constructor returns here, so Build and Localize never run.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.HelpUrl = StiHelpProvider.Report.DrillDown;
            Name = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper.GetName(this);

            this.component = component;
            Build();
            Localize();

            this.lbPanels.Focus();
        }
    }
}
