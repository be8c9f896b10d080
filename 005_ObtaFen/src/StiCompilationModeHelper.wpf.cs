/*
 * Decides whether a loaded report may be opened, based on its calculation mode and the global
 * compilation access option. A report not in compilation mode always passes. Otherwise the option
 * either allows it, switches it to interpretation, asks the user through the access dialog, or,
 * for any other value, shows a warning and refuses.
 */
using System.Windows;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Report;

namespace ObtaFen
{
	public static class StiCompilationModeHelper
	{
		#region Methods

		public static bool IsAllowToOpen(Window owner, StiReport newReport)
		{
			if (newReport.CalculationMode != StiCalculationMode.Compilation)
				return true;

			switch (StiOptions.Designer.CompilationAccess)
			{
				case StiCompilationAccess.Allow:
					return true;

				case StiCompilationAccess.ForceInterpretation:
					// Changes the report passed in, so the caller opens it in interpretation mode.
					newReport.CalculationMode = StiCalculationMode.Interpretation;
					return true;

				case StiCompilationAccess.Ask:
					return ShowAsk(owner, newReport);

				default:
					return ShowDeny(owner);
			}
		}

        private static bool ShowAsk(Window owner, StiReport newReport)
		{
			var window = new StiCompilationAccessWindow();
			window.Owner = owner;
			window.ShowDialog();
			if (window.Result == StiCompilationAccessWindow.AccessResult.OK)
				return true;

			if (window.Result == StiCompilationAccessWindow.AccessResult.Yes)
			{
				newReport.CalculationMode = StiCalculationMode.Interpretation;
				return true;
			}

			// Reached when Result is still None, meaning the dialog was cancelled or closed.
			return false;
		}

		private static bool ShowDeny(Window owner)
		{
			StiMessageBox.Show(owner, Loc.Get("HelpDesigner", "CompilationAccess3"), Loc.GetEnum("StiCalculationModeCompilation"), MessageBoxButton.OK, MessageBoxImage.Warning);
			return false;
		}

		#endregion
	}
}
