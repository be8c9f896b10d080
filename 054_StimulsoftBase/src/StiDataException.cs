using System;

namespace Stimulsoft.Base
{
    /// <summary>
    /// An error of the data: the data of a query cannot be made as asked. Its message tells why.
    /// </summary>
    public class StiDataException : Exception
    {
        public StiDataException(string message) : base(message)
        {
        }
    }
}
