/*
 * Declares two designer metadata classes for the WPF designer interfaces, and each exposes an
 * internal property giving the assembly that defines StiWpfDesignerControl.
 */
using Microsoft.Windows.Design.Metadata;
using System.Reflection;

namespace Stimulsoft.Report.WpfDesign.Design
{
    /// <summary>
    /// Registering Attributes for VS2008
    /// </summary>
    public class RegisterMetadataVS2008 : IRegisterMetadata
    {
        #region Properties
        internal Assembly Assembly
        {
            // Resolved through the type itself, so the result follows the control's assembly
            // without naming it.
            get { return typeof(StiWpfDesignerControl).Assembly; }
        }
        #endregion
    }

    /// <summary>
    /// Registering attributes for VS2010
    /// </summary>
    public class RegisterMetadataVS2010 : IProvideAttributeTable
    {
        #region Properties
        internal Assembly Assembly
        {
            get { return typeof(StiWpfDesignerControl).Assembly; }
        }
        #endregion
    }
}
