/*
 * Severity levels a check can report, which the engine's comparer uses to order results.
 */
namespace Stimulsoft.Server.Check
{
	public enum StiCheckServerStatus
    {
        Information,
        Warning,
        Error
    }
}
