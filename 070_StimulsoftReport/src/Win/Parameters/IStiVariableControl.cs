using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Win.Parameters
{
    /// <summary>
    /// An input of the parameters panel: the variable it edits and the value entered.
    /// </summary>
    public interface IStiVariableControl
    {
        object Value { get; }

        StiVariable Variable { get; }
    }
}
