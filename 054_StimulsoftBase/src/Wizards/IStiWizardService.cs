using System.Drawing;

namespace Stimulsoft.Base.Wizards
{
    public interface IStiWizardService
    {
        StiDesignerWizardReportType ReportType { get; }

        /// <summary>
        /// Gets the name of the service.
        /// </summary>
        string ServiceName { get; }

        /// <summary>
        /// Executes the wizard's method.
        /// </summary>
        object Run(dynamic designer, dynamic owner, dynamic baseReport);

        /// <summary>
        /// The WPF image is typed object and the WinForms image is an Image, so callers cast the
        /// first.
        /// </summary>
        object GetWpfImage();

        Image GetWinFormsImage();
    }
}
