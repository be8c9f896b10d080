using System.Collections;
using System.Windows.Forms;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.QuickButtons;

namespace Stimulsoft.Report.Design
{
	/// <summary>
	/// A report designer window (WinForms or WPF): the report's Designer while the report is open
	/// in it.
	/// </summary>
	public interface IStiDesigner : IStiDesignerBase
	{
		#region Properties
		/// <summary>
		/// Gets or sets the report that is designed.
		/// </summary>
		new StiReport Report { get; set; }

		/// <summary>
		/// Gets the settings of the designer for the report.
		/// </summary>
		StiDesignerInfo Info { get; }

		/// <summary>
		/// Gets or sets whether the designer is shown as a modal dialog.
		/// </summary>
		bool IsModalMode { get; set; }

		/// <summary>
		/// Gets or sets whether the designer shows the aliases of the data instead of their names.
		/// </summary>
		bool UseAliases { get; set; }

		/// <summary>
		/// Gets the aliases the texts of the report show.
		/// </summary>
		Hashtable TextAliasesHash { get; }

		StiComponentsCollection ComponentsOnReport { get; }

		StiComponentsCollection ComponentsOnPage { get; }

		StiComponentsCollection SelectedTextComponentsOnPage { get; }

		StiComponentsCollection SelectedComponentsOnPage { get; }

		/// <summary>
		/// Gets or sets whether the report was never saved from the designer.
		/// </summary>
		bool ReportNeverSaved { get; set; }

		/// <summary>
		/// Gets or sets the key of the report in the cloud.
		/// </summary>
		string ReportItemKey { get; set; }

		/// <summary>
		/// Gets or sets the file the report is saved to.
		/// </summary>
		string ReportFileName { get; set; }

		bool ShowInTaskbar { get; set; }

		Form MdiParent { get; set; }

		bool TopLevel { get; set; }
		#endregion

		#region Methods
		/// <summary>
		/// Gets the quick buttons the designer shows on the component.
		/// </summary>
		StiQuickButton[] GetQuickButtons(StiComponent component);

		/// <summary>
		/// Saves an undo point of the whole report.
		/// </summary>
		/// <summary>
		/// Gets the selected components of the current page.
		/// </summary>
		StiComponentsCollection GetSelected();

		/// <summary>
		/// Repaints the component.
		/// </summary>
		void Invalidate(StiComponent component);

		void ShowDesigner();

		void ShowDesigner(object win32Window);

		DialogResult ShowDialogDesigner();

		DialogResult ShowDialogDesigner(object win32Window);
		#endregion
	}
}
