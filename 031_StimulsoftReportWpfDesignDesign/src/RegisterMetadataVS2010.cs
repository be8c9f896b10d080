/*
 * Design-time metadata provider class that exposes the designer control's assembly.
 */
namespace Stimulsoft.Report.WpfDesign.Design
{
    using System.Reflection;
    using Microsoft.Windows.Design.Metadata;

    public class RegisterMetadataVS2010 : IProvideAttributeTable
    {
		/// <summary>
		/// Found through the control's type, so it always matches that type's assembly.
		/// </summary>
		internal Assembly Assembly => typeof(StiWpfDesignerControl).Assembly;
    }
}
