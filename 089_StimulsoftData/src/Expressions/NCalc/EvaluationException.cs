using System;

namespace Stimulsoft.Data.Expressions.NCalc
{
    /// <summary>
    /// An error met while an expression of the data is parsed or evaluated. Its message tells why.
    /// </summary>
    public class EvaluationException : Exception
    {
        public EvaluationException(string message) : base(message)
        {
        }
    }
}
