/*
 * Names six comparison operators.
 */
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    public enum Op
    {
        /// <summary>
        /// Starting at 1 leaves the default value 0 unnamed.
        /// </summary>
        Equal = 1,
        NotEqual,
        Less,
        LessOrEqual,
        Greater,
        GreaterOrEqual
    }
}
