using System;

namespace Stimulsoft.Base
{
    /// <summary>
    /// An error met while the data of an element or a data transformation is made (a data source or column that is
    /// not found, a value of the wrong kind); its message tells why.
    /// </summary>
    public class StiDataException : Exception
    {
        public StiDataException(string message) : base(message)
        {
        }
    }
}
