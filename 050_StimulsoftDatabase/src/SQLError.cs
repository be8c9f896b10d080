using System;

namespace Stimulsoft.Database
{
    /// <summary>
    /// An SQL text that the dialect's grammar does not read: the token where reading stopped and its place.
    /// </summary>
    public class SQLError : Exception
    {
        public string ErrorTokenValue { get; }

        public Pos ErrorPos { get; }

        public SQLError(string message, string errorTokenValue, Pos errorPos)
            : base(message)
        {
            ErrorTokenValue = errorTokenValue;
            ErrorPos = errorPos;
        }
    }
}
