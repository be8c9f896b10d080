/*
 * Runs each enabled check from the shared container and passes every reported problem to a
 * callback supplied by the caller, tracking coarse progress from 0 to 1.
 */
using System.Collections.Generic;

namespace Stimulsoft.Server.Check
{
	public delegate void BuildCheckDelegate(StiCheck check);

	public class StiCheckEngine
	{
		#region Properties

		public double ProgressValue { get; private set; }
		public double ProgressMaximum { get; private set; }

		#endregion

		#region Methods

		public void Check(BuildCheckDelegate buildCheck)
		{
			ProgressMaximum = 1;
			ProgressValue = 0;

			foreach (StiCheck check in StiCheckContainer.Checks)
			{
				if (!check.Enabled) continue;

				// Each check receives itself as the element. A null result reports nothing, and a
				// single check reports one problem.
				var result = check.ProcessCheck(check);
				if (result is StiCheck result1)
					buildCheck(result1);

				if (result is List<StiCheck> results)
				{
					results.ForEach(c => buildCheck(c));

					// A list result is reported in full and stops the pass, so checks later in the
					// container are not run.
					break;
				}
			}

			ProgressValue = 1;
		}

		#endregion

		#region CheckComparer

		/// <summary>
		/// Orders checks by severity: Error first, then Warning, then Information, with nulls last.
		/// For example, Warning compared with Error returns 1.
		/// </summary>
		private class CheckComparer : IComparer<StiCheck>
		{
			public int Compare(StiCheck check1, StiCheck check2)
			{
				if (check1 == null && check2 == null) return 0;
				if (check1 == null) return 1;
				if (check2 == null) return -1;

				if (check1.ServerStatus == StiCheckServerStatus.Error)
					return check2.ServerStatus == StiCheckServerStatus.Error ? 0 : -1;

				if (check1.ServerStatus == StiCheckServerStatus.Warning)
				{
					if (check2.ServerStatus == StiCheckServerStatus.Error) return 1;
					if (check2.ServerStatus == StiCheckServerStatus.Information) return -1;
					return 0;
				}

				if (check2.ServerStatus == StiCheckServerStatus.Error || check2.ServerStatus == StiCheckServerStatus.Warning)
					return 1;

				return 0;
			}
		}

		#endregion
	}
}
