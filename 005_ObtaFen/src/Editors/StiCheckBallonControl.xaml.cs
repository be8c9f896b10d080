/*
 * A WPF user control defined entirely by its XAML; the code-behind only loads that markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace ObtaFen.Editors
{
	/// <summary>
	/// Interaction logic for StiCheckBallonControl.xaml
	/// </summary>
	public partial class StiCheckBallonControl : UserControl
    {
		public StiCheckBallonControl()
		{
			this.InitializeComponent();
		}
	}
}
