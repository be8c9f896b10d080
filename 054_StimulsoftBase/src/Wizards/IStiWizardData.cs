/*
 * Creates a new connection from a designer, report and owner window; AllowAsync tells whether the
 * async form is offered.
 */
using System.Threading.Tasks;

namespace Stimulsoft.Base.Wizards
{
    public interface IStiWizardData
    {
        bool AllowAsync { get; }

        dynamic CreateNewConnection(dynamic designer, dynamic report, dynamic ownerWindow);

        Task<dynamic> CreateNewConnectionAsync(dynamic designer, dynamic report, dynamic ownerWindow);
    }
}
