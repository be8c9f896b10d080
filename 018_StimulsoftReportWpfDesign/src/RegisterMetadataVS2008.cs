/*
 * Declares a designer metadata class that implements IRegisterMetadata and gives access to the
 * assembly containing the WPF viewer control.
 */
using System.Reflection;
using Microsoft.Windows.Design.Features;
using Microsoft.Windows.Design.Metadata;
using Microsoft.Windows.Design.PropertyEditing;
using Microsoft.Windows.Design.Model;
using Microsoft.Windows.Design.Policy;
using Microsoft.Windows.Design.Services;
using Microsoft.Windows.Design.Interaction;

namespace Stimulsoft.Report.Wpf.Design
{
    public partial class RegisterMetadataVS2008 : IRegisterMetadata
    {
        /// <summary>
        /// Evaluated on each read through typeof, so nothing is cached or stored in a field.
        /// </summary>
        internal Assembly Assembly => typeof(Stimulsoft.Report.Viewer.StiWpfViewerControl).Assembly;

        public RegisterMetadataVS2008()
        {
        }
    }
}
