/*
 * Extends StiResult with the page index of a hit. The factory methods set either success with the
 * index, or failure with a notice taken from a given notice or built from an exception.
 */
using Stimulsoft.Base;

namespace Stimulsoft.Server.Objects
{
    internal class StiFindResult : StiResult
    {
        /// <summary>
        /// Gets the page index.
        /// </summary>
        public long? ResultPageIndex { get; set; }

        /// <summary>
        /// The index may be null, so a successful result does not guarantee a page index.
        /// </summary>
        public static StiFindResult MakeFine(long? pageIndex)
        {
            return new StiFindResult
            {
                ResultSuccess = true,
                ResultPageIndex = pageIndex
            };
        }

        internal static StiFindResult MakeWrong(StiNotice notice)
        {
            return new StiFindResult
            {
                ResultSuccess = false,
                ResultNotice = notice
            };
        }

        internal static StiFindResult MakeWrong(System.Exception exception)
        {
            return new StiFindResult
            {
                ResultSuccess = false,
                ResultNotice = StiNotice.Create(exception)
            };
        }
    }
}
