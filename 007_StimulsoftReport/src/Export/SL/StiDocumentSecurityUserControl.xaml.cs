/*
 * Hosts the document security options defined in XAML; its code only builds those elements, with
 * no localization, tooltips or handlers of its own.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.SL;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Stimulsoft.Report;

namespace Stimulsoft.Report.Export.SL
{
	/// <summary>
	/// Interaction logic for StiDocumentSecurityUserControl.xaml
	/// </summary>
	[DesignTimeVisible(false)]
	public partial class StiDocumentSecurityUserControl : UserControl
	{
		public StiDocumentSecurityUserControl()
		{
			InitializeComponent();           
		}
    }
}
