/*
 * A WPF window whose buttons open a new, empty Stimulsoft report in the WPF designer, render and
 * preview an empty report, or show a test message box. Each click builds its own report, so no
 * state is shared between clicks.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Report;

namespace SamplePOCO
{
	/// <summary>
	/// Interaction logic for MainWindow.xaml
	/// </summary>
	public partial class MainWindow : System.Windows.Window
	{
		public MainWindow()
		{
			InitializeComponent();
		}

        #region Designer

		private void btnDesign_Click(object sender, RoutedEventArgs e)
		{
            var report = new StiReport();
            report.DesignWithWpf();
		}

        #endregion Designer
		
        #region Run

		private void btnRun_Click(object sender, EventArgs e)
		{
            var report = new StiReport();            			
			// The report is rendered first so the viewer has pages to display.
			report.RenderWithWpf();
            report.ShowWithWpf();
        }

        #endregion Run
				
		private void btnMessage_Click(object sender, RoutedEventArgs e)
		{
			MessageBox.Show("Test");
		}
	}
}
