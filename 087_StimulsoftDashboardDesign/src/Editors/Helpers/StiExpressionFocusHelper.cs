using System;
using System.Windows.Forms;
using Stimulsoft.Controls;

namespace Stimulsoft.Dashboard.Design.Editors.Helpers
{
	/// <summary>
	/// Provides helper methods for managing focus and cursor position in expression edit boxes.
	/// </summary>
	public static class StiExpressionFocusHelper
	{
		/// <summary>
		/// Sets focus to the specified expression edit box after a delay, and positions the cursor either 
		/// immediately inside the parentheses if a function expression is detected, or at the end of the text.
		/// </summary>
		/// <param name="editBox">The expression edit box to which focus should be set.</param>
		public static void SetFocusToExpression(StiMultiEditBox editBox)
		{
			// Windows Forms timer, so Tick runs on the UI thread; the 200 ms wait lets the edit
			// box finish its current update before focus and selection are set.
			Timer timer = new Timer { Interval = 200 };

			timer.Tick += (a, b) => 
			{
				// Stopping and disposing first makes the handler run only once and releases the
				// timer, since nothing else holds a reference to it.
				timer.Stop();
				timer.Dispose();

				editBox.Focus();

				// Only the first "()" is used; for "Sum()" the index is 3, so the caret goes to 4,
				// between the parentheses.
				int index = editBox.Text.IndexOf("()");
				if (index != -1)
					editBox.Select(index + 1, 0);
				else
					editBox.Select(editBox.Text.Length, 0);
			};
			timer.Start();
		}
    }
}
