/*
 * Builds the reply to a find request. MakeFine marks success and carries the page index, which may
 * itself be null. Both MakeWrong overloads mark failure and attach a notice; the exception
 * overload turns the exception into a notice through StiNotice.Create.
 */
using Stimulsoft.Base;
using Newtonsoft.Json;
using Stimulsoft.Server.Objects;
using System;

namespace Stimulsoft.Server.Reports.Objects
{
    internal class StiFindResult : StiResult
    {
        #region Properties
        public long? ResultPageIndex { get; set; }
        #endregion

        #region Methods
        public static StiFindResult MakeFine(long? pageIndex)
        {
            return new StiFindResult()
            {
                ResultSuccess = true,
                ResultPageIndex = pageIndex
            };
        }

        internal static StiFindResult MakeWrong(StiNotice notice)
        {
            return new StiFindResult()
            {
                ResultSuccess = false,
                ResultNotice = notice
            };
        }

        internal static StiFindResult MakeWrong(Exception exception)
        {
            return new StiFindResult()
            {
                ResultSuccess = false,
                ResultNotice = StiNotice.Create(exception)
            };
        }
        #endregion
    }
}
