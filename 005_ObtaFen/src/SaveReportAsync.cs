/*
 * Asynchronous callback that takes a StiReport and yields a bool through a Task.
 */
using System.Threading.Tasks;
using Stimulsoft.Report;

namespace ObtaFen {
    internal delegate Task<bool> SaveReportAsync(StiReport report);
}
