/*
 * Factory helpers for StiTaskResult, which pairs a success flag with an optional notice. Every
 * MakeWrong overload sets failure and builds the notice from a ready notice, an ident, a message
 * or an exception. MakeFine and Make(bool) carry no notice, and Make(task) copies the task's own
 * result fields.
 */
using Stimulsoft.Base;
using System;

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Stores the result of the task's execution
    /// </summary>
    public class StiTaskResult : StiResult
    {
        #region Methods static
        public static StiTaskResult MakeWrong(StiNotice notice)
        {
            return new StiTaskResult
            {
                ResultSuccess = false,
                ResultNotice = notice
            };
        }


        public static StiTaskResult MakeWrong(StiNoticeIdent noticeIdent)
        {
            return new StiTaskResult
            {
                ResultSuccess = false,
                ResultNotice = StiNotice.Create(noticeIdent)
            };
        }


        public static StiTaskResult MakeWrong(string message)
        {
            return new StiTaskResult
            {
                ResultSuccess = false,
                ResultNotice = StiNotice.Create(message)
            };
        }


        public static StiTaskResult MakeWrong(Exception exception)
        {
            return new StiTaskResult
            {
                ResultSuccess = false,
                ResultNotice = StiNotice.Create(exception)
            };
        }


        public static StiTaskResult MakeFine()
        {
            return new StiTaskResult { ResultSuccess = true };
        }


        /// <summary>
        /// Does not tie the flag to the notice, so a successful result may still carry one.
        /// </summary>
        public static StiTaskResult Make(bool resultSuccess, StiNotice resultNotice)
        {
            return new StiTaskResult
            {
                ResultSuccess = resultSuccess,
                ResultNotice = resultNotice
            };
        }


        /// <summary>
        /// A null task throws when its fields are read.
        /// </summary>
        public static StiTaskResult Make(StiTask task)
        {
            return new StiTaskResult
            {
                ResultSuccess = task.ResultSuccess,
                ResultNotice = task.ResultNotice
            };
        }

        public static StiTaskResult Make(bool resultSuccess)
        {
            return new StiTaskResult
            {
                ResultSuccess = resultSuccess,
                ResultNotice = null
            };
        }
        #endregion
    }
}
