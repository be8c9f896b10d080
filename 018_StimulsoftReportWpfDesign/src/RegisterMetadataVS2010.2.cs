/*
 * Declares a designer metadata class that implements IProvideAttributeTable and gives access to
 * the same assembly as RegisterMetadataVS2008.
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
    public partial class RegisterMetadataVS2010 : IProvideAttributeTable
    {
        /// <summary>
        /// Resolved from StiWpfViewerControl's type on each read, so both classes point at the same
        /// assembly.
        /// </summary>
        internal Assembly Assembly => typeof(Stimulsoft.Report.Viewer.StiWpfViewerControl).Assembly;

        public RegisterMetadataVS2010()
        {
        }
    }
}
