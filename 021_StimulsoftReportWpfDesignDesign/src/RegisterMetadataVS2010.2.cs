/*
 * Gives this IProvideAttributeTable class an internal Assembly property that resolves to the
 * assembly containing StiWpfViewerControl.
 */
using System.Reflection;
using System.Windows.Controls;
using Microsoft.Windows.Design.Metadata;

namespace Stimulsoft.Report.WpfDesign.Design
{
    public class RegisterMetadataVS2010 : IProvideAttributeTable
    {
        
		#region IProvideAttributeTable
        internal Assembly Assembly
        {
            get
            {
                // Getting the assembly from a referenced type gives the same Assembly object on
                // every call, without loading anything by name.
                return typeof(Stimulsoft.Report.Viewer.StiWpfViewerControl).Assembly;
            }
        }
        #endregion
    }
}
