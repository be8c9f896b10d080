/*
 * Holds one progress entry: a series name, its value, optional target.
 */
namespace Stimulsoft.Dashboard.Visuals.Progress
{
    public class StiProgressIteration
    {
        public string Series { get; set; }

        public decimal Value { get; set; }

        public decimal? Target { get; set; }
    }
}
