/*
 * Exception with no message or data of its own, identified only by its type.
 */
using System;
namespace Stimulsoft.Base.Exceptions
{
    public class StiMaxDataRowsException : Exception
    {
        #region Methods
        public StiMaxDataRowsException() : base()
        {
        }
        #endregion
    }
}
