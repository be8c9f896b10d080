/*
 * Shows an about window whose version and runtime labels are filled once on construction; a left
 * click anywhere or the Escape key closes it.
 */
#region Using directives

using System;
using System.Windows;
using System.Windows.Controls;
using System.Reflection;
using System.Diagnostics;
using System.Windows.Input;
using System.Runtime.InteropServices;

#endregion

namespace ObtaFen.Native
{
	public partial class StiAboutWindow : Window
	{
	    #region Constructors
		public StiAboutWindow()
		{
			InitializeComponent();

			var assembly = Assembly.GetAssembly(this.GetType());
			var version = assembly.GetName().Version;
			lbVersion.Text = string.Format("Version: {0}.{1}.{2} from {3:D}", version.Major, version.Minor, version.Build, "1 December 2014");
			lbNet.Text = ".NET Framework " + RuntimeEnvironment.GetSystemVersion();
		}
	    #endregion

	    #region Handlers
		private void WindowMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			this.Close();
		}

		private void WindowKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Escape)
			{
				// Marking the key handled stops the Escape press from routing further once the
				// window closes.
				e.Handled = true;
				this.Close();
			}
		}

		private void HyperlinkClick(object sender, RoutedEventArgs e)
		{
			// Hands the address to the shell, which opens it with the default handler for that
			// link.
			System.Diagnostics.Process.Start("http://www.reportvendor.example");
		}
	    #endregion
	}
}
