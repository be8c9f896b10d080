/*
 * Records a task's outcome on the task itself, in ResultSuccess and ResultNotice, and can also
 * write it to the tasks log. Make, MakeWrong and MakeFine set the outcome directly, while
 * MakeFinished passes the finished task on to the manifest extensions. MakeWrong() with no
 * arguments starts a two-step check. A WrongResult test marks the task failed when its condition
 * holds and returns a NoticeResult. The NoticeResult's methods attach a notice and return whether
 * the test fired, so one if-condition can both test and report.
 */
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;
using System;
using System.Collections.Generic;

namespace Stimulsoft.Server
{
    internal static class StiTaskExt
    {
        /// <summary>
        /// Sets both result fields from the arguments. Only a failure is logged, so a successful
        /// call writes nothing even with isLogging true.
        /// </summary>
        internal static void Make(this StiTask task, bool success, StiNotice message, bool isLogging = true)
        {
            if (isLogging && !success) StiLog.Tasks.WriteError("Tasks.{0}...error...[{1}]", task, message);

            task.ResultSuccess = success;
            task.ResultNotice = message;
        }

        /// <summary>
        /// Returns a checker bound to this task; nothing on the task changes until one of the
        /// checker's tests is called.
        /// </summary>
        internal static WrongResult MakeWrong(this StiTask task)
        {
            return new WrongResult(task);
        }

        /// <summary>
        /// Wraps the text in a notice and delegates, so the text and notice overloads log and store
        /// the result the same way.
        /// </summary>
        internal static void MakeWrong(this StiTask task, string message, bool isLogging = true)
        {
            MakeWrong(task, StiNotice.Create(message), isLogging);
        }

        internal static void MakeWrong(this StiTask task, StiNotice message, bool isLogging = true)
        {
            if (isLogging) StiLog.Tasks.WriteError("Tasks.{0}...error...[{1}]", task, message);

            task.ResultSuccess = false;
            task.ResultNotice = message;
        }

        /// <summary>
        /// A null element name falls back to the overload without one. Otherwise the element name
        /// goes into the log line and replaces any arguments the notice already held, and that same
        /// notice object is stored on the task.
        /// </summary>
        internal static void MakeWrong(this StiTask task, string elementName, StiNotice message, bool isLogging = true)
        {
            if (elementName == null)
            {
                MakeWrong(task, message, isLogging);
                return;
            }

            if (isLogging)
                StiLog.Tasks.WriteError("Tasks.{0}.[{1}]...error...{2}", task, elementName, message);

            message.Arguments = new List<string> { elementName };
            task.ResultSuccess = false;
            task.ResultNotice = message;
        }

        /// <summary>
        /// Logs the exception itself rather than a notice, and stores a notice built from the
        /// exception.
        /// </summary>
        internal static void MakeWrong(this StiTask task, Exception exception, bool isLogging = true)
        {
            if (isLogging) StiLog.Tasks.WriteError(exception);

            task.ResultSuccess = false;
            task.ResultNotice = StiNotice.Create(exception);
        }

        /// <summary>
        /// Clears any earlier notice so a task that failed and was retried does not keep a stale
        /// error next to ResultSuccess = true.
        /// </summary>
        /// <summary>
        /// Marks the end of a task's run, whatever its outcome (MakeFine or MakeWrong has set it): in the tasks log and
        /// in the task's manifest, which the clients' status requests read.
        /// </summary>
        internal static void MakeFinished(this StiTask task)
        {
            StiLog.Tasks.WriteInformation("Tasks.{0}...finished", task);
            StiTaskManifestExt.MakeFinished(task);
        }

        /// <summary>
        /// The success counterpart of MakeWrong: the notice is set to null, success to true, and an
        /// ok line is logged on request.
        /// </summary>
        internal static void MakeFine(this StiTask task, bool isLogging = true)
        {
            if (isLogging) StiLog.Tasks.WriteInformation("Tasks.{0}...ok", task);
            task.ResultNotice = null;
            task.ResultSuccess = true;
        }

        /// <summary>
        /// A null element name falls back to the plain overload. Otherwise only the log line
        /// differs, carrying the element name, and no arguments are stored anywhere.
        /// </summary>
        internal static void MakeFine(this StiTask task, string elementName, bool isLogging = true)
        {
            if (elementName == null)
            {
                MakeFine(task, isLogging);
                return;
            }

            if (isLogging) StiLog.Tasks.WriteInformation("Tasks.{0}.[{1}]...ok", task, elementName);
            task.ResultNotice = null;
            task.ResultSuccess = true;
        }

        /// <summary>
        /// Second step of the check; it holds the task and the outcome the WrongResult test
        /// reached. Every method writes its notice to the task and returns that fixed outcome, and
        /// none of them touches ResultSuccess. Example:
        /// task.MakeWrong().IsNull(item).IsNotFound("item") with item null sets ResultSuccess to
        /// false, stores the not-found notice and returns true.
        /// </summary>
        internal class NoticeResult
        {
            private StiTask task;
            private bool result;

            internal bool Get(StiNotice notice)
            {
                task.ResultNotice = notice;
                return result;
            }

            /// <summary>
            /// Replaces the notice's arguments with the single given argument before storing it.
            /// </summary>
            internal bool Get(string argument, StiNotice notice)
            {
                notice.Arguments = new List<string> { argument };
                task.ResultNotice = notice;
                return result;
            }

            /// <summary>
            /// Builds its notice from a fixed ident rather than from a name, as KeyAndToKeyIsEqual
            /// also does.
            /// </summary>
            internal bool ItemCantBeMovedToSpecifiedPlace()
            {
                task.ResultNotice = StiNotice.Create(StiNoticeIdent.NET0051);
                return result;

            }
            internal bool IsNotCorrect(string name)
            {
                task.ResultNotice = StiNotice.IsNotCorrect( name);
                return result;
            }

            internal bool IsNotDeleted(string name)
            {
                task.ResultNotice = StiNotice.IsNotDeleted( name);
                return result;
            }

            internal bool IsNotEqual(string name)
            {
                task.ResultNotice = StiNotice.IsNotEqual( name);
                return result;
            }

            internal bool IsNotFound(string name)
            {
                task.ResultNotice = StiNotice.IsNotFound( name);
                return result;
            }

            internal bool IsNotRecognized(string name)
            {
                task.ResultNotice = StiNotice.IsNotRecognized( name);
                return result;
            }

            internal bool IsNotSpecified(string name)
            {
                task.ResultNotice = StiNotice.IsNotSpecified( name);
                return result;
            }

            internal bool ItemDoesNotSupport(string name)
            {
                task.ResultNotice = StiNotice.ItemDoesNotSupport( name);
                return result;
            }

            internal bool KeyAndToKeyIsEqual()
            {
                task.ResultNotice = StiNotice.Create(StiNoticeIdent.NET0053);
                return result;

            }

            internal bool OutOfRange(string name)
            {
                task.ResultNotice = StiNotice.OutOfRange( name);
                return result;
            }

            internal bool SpecifiedItemIsNot(string name)
            {
                task.ResultNotice = StiNotice.SpecifiedItemIsNot( name);
                return result;
            }

            internal bool WithSpecifiedKeyIsNotFound(string name)
            {
                task.ResultNotice = StiNotice.WithSpecifiedKeyIsNotFound( name);
                return result;
            }


            /// <summary>
            /// result is true when the test fired, meaning the task was already marked failed.
            /// </summary>
            internal NoticeResult(StiTask task, bool result)
            {
                this.task = task;
                this.result = result;
            }
        }

        /// <summary>
        /// First step of the check. A test fires when its condition holds: it sets ResultSuccess to
        /// false and returns a NoticeResult carrying true. Otherwise it leaves the task as it is
        /// and carries false. The names state the failing condition: IsNull fires on null,
        /// IsNotNull on non-null, IsTrue on true, IsFalse on false.
        /// </summary>
        internal class WrongResult
        {
            private StiTask task;

            /// <summary>
            /// Fires when StiKeyHelper reports the key as empty.
            /// </summary>
            internal NoticeResult IsEmptyKey(string key)
            {
                if (StiKeyHelper.IsEmptyKey(key))
                {
                    task.ResultSuccess = false;
                    return new NoticeResult(task, true);
                }
                else return new NoticeResult(task, false);
            }

            internal NoticeResult IsNotNull(object expression)
            {
                if (expression != null)
                {
                    task.ResultSuccess = false;
                    return new NoticeResult(task, true);
                }
                else return new NoticeResult(task, false);
            }

            internal NoticeResult IsNull(object expression)
            {
                if (expression == null)
                {
                    task.ResultSuccess = false;
                    return new NoticeResult(task, true);
                }
                else return new NoticeResult(task, false);
            }

            internal NoticeResult IsNullOrEmpty(string expression)
            {
                if (string.IsNullOrEmpty(expression))
                {
                    task.ResultSuccess = false;
                    return new NoticeResult(task, true);
                }
                else return new NoticeResult(task, false);
            }

            /// <summary>
            /// Fires on null, on empty text and on whitespace-only text such as "  ", which
            /// IsNullOrEmpty would let through.
            /// </summary>
            internal NoticeResult IsNullOrWhiteSpace(string expression)
            {
                if (string.IsNullOrWhiteSpace(expression))
                {
                    task.ResultSuccess = false;
                    return new NoticeResult(task, true);
                }
                else return new NoticeResult(task, false);
            }

            internal NoticeResult IsTrue(bool expression)
            {
                if (expression)
                {
                    task.ResultSuccess = false;
                    return new NoticeResult(task, true);
                }
                else return new NoticeResult(task, false);
            }

            internal NoticeResult IsFalse(bool expression)
            {
                if (!expression)
                {
                    task.ResultSuccess = false;
                    return new NoticeResult(task, true);
                }
                else return new NoticeResult(task, false);
            }


            internal WrongResult(StiTask task)
            {
                this.task = task;
            }
        }

    }
}
