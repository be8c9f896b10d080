using System.Windows.Forms;

namespace Stimulsoft.Report.Design
{
	/// <summary>
	/// The part of a report designer (WinForms, WPF or a designer control) that the engine and the
	/// component designers talk to.
	/// </summary>
	public interface IStiDesignerBase
	{
		#region Properties
		/// <summary>
		/// Gets the report that is designed.
		/// </summary>
		StiReport Report { get; }

		/// <summary>
		/// Gets the designer control that holds the design surface.
		/// </summary>
		IStiDesignerBase DesignerControl { get; }
		#endregion

		#region Methods
		/// <summary>
		/// Makes the form owned by the designer's window.
		/// </summary>
		void AddOwnedForm(Form form);

		/// <summary>
		/// Saves an undo point with the name, for the current page only or for the whole report.
		/// </summary>
		void UndoRedoSave(string name);

		void UndoRedoSave(string name, bool onlyCurrentPage);

		/// <summary>
		/// Repaints the design surface.
		/// </summary>
		void Refresh();

		/// <summary>
		/// Converts a horizontal coordinate of the page view into the units of the page.
		/// </summary>
		double XToPage(int x);

		/// <summary>
		/// Converts a vertical coordinate of the page view into the units of the page.
		/// </summary>
		double YToPage(int y);
		#endregion
	}
}
