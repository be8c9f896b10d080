/*
 * Implements the WPF designer's attribute-table interface and exposes the assembly that contains
 * StiWpfViewerControl.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Microsoft.Windows.Design.Features;
using Microsoft.Windows.Design.Metadata;
using Microsoft.Windows.Design.PropertyEditing;
using Microsoft.Windows.Design.Model;
using Stimulsoft.Report;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.Design;
using System.Reflection;
using Stimulsoft.Report.Viewer;

namespace Stimulsoft.Report.Wpf.Design
{
	public class RegisterMetadataVS2010 : IProvideAttributeTable
	{
		/// <summary>
		/// Read from the viewer control's type on each access, so it names whichever assembly
		/// loaded StiWpfViewerControl at run time.
		/// </summary>
		internal Assembly Assembly
		{
			get { return typeof(StiWpfViewerControl).Assembly; }
		}
		
		public RegisterMetadataVS2010()
		{
		}
	}
}
