/*
 * Extension methods that record a command's outcome in its ResultSuccess flag and ResultNotice,
 * optionally writing a line to the commands log. Make sets both fields directly, MakeFine clears
 * the notice and marks success, and MakeWrong marks failure with a notice built from text, a
 * notice, an element name or an exception. The parameterless MakeWrong starts a fluent guard: a
 * WrongResult check tests a condition, and when it holds sets ResultSuccess to false. The check
 * then hands back a NoticeResult whose method attaches the matching notice and returns whether the
 * check held. A guard thus reads as one expression, such as
 * command.MakeWrong().IsNull(item).IsNotFound("Item"), and the caller returns when it is true.
 */
using System;
using System.Collections.Generic;

namespace Stimulsoft.Server
{
    internal static class StiCommandExt
    {
        /// <summary>
        /// Sets the outcome without logging, and the notice is cleared whatever resultSuccess is,
        /// so a failure recorded through this overload carries no notice.
        /// </summary>
        internal static void Make(this Stimulsoft.Server.Objects.StiCommand command, bool resultSuccess)
        {
            command.ResultSuccess = resultSuccess;
            command.ResultNotice = null;
        }

        internal static void Make(this Stimulsoft.Server.Objects.StiCommand command, bool resultSuccess, Stimulsoft.Base.StiNotice resultNotice)
        {
            command.ResultSuccess = resultSuccess;
            command.ResultNotice = resultNotice;
        }

        /// <summary>
        /// Wraps the text in a notice through StiNotice.Create; unlike the string overload of
        /// MakeWrong, this writes nothing to the log.
        /// </summary>
        internal static void Make(this Stimulsoft.Server.Objects.StiCommand command, bool resultSuccess, string resultNotice)
        {
            command.ResultSuccess = resultSuccess;
            command.ResultNotice = Stimulsoft.Base.StiNotice.Create(resultNotice);
        }

        /// <summary>
        /// Starts a fluent guard; the returned WrongResult holds the command and changes it only
        /// when one of its checks holds.
        /// </summary>
        internal static WrongResult MakeWrong(this Stimulsoft.Server.Objects.StiCommand command)
        {
            return new WrongResult(command);
        }

        /// <summary>
        /// Builds a notice from the text and defers to the notice overload, so logging and the
        /// failure fields are set in one place.
        /// </summary>
        internal static void MakeWrong(this Stimulsoft.Server.Objects.StiCommand command, string message, bool isLogging = true)
        {
            command.MakeWrong(Stimulsoft.Base.StiNotice.Create(message), isLogging);
        }

        internal static void MakeWrong(this Stimulsoft.Server.Objects.StiCommand command, Stimulsoft.Base.StiNotice message, bool isLogging = true)
        {
            // The log line carries the command's ToString(false) form and the notice, in the shape
            // Commands.<command>...error...[<notice>].
            if (isLogging)
                StiLog.Commands.WriteError("Commands.{0}...error...[{1}]", command.ToString(false), message);

            command.ResultSuccess = false;
            command.ResultNotice = message;
        }

        internal static void MakeWrong(this Stimulsoft.Server.Objects.StiCommand command, string elementName, Stimulsoft.Base.StiNotice message, bool isLogging = true)
        {
            // Without an element name there is nothing to put into the notice's arguments, so this
            // falls back to the plain notice overload.
            if (elementName == null)
            {
                command.MakeWrong(message, isLogging);
                return;
            }

            if (isLogging)
                StiLog.Commands.WriteError("Commands.{0}.[{1}]...error...{2}", command.ToString(false), elementName, message);

            // Replaces any arguments already on the notice with a single one, the element name;
            // the notice object passed in is itself changed, so any other holder of the same
            // instance sees this argument afterwards.
            message.Arguments = new List<string>() { elementName };
            command.ResultSuccess = false;
            command.ResultNotice = message;
        }

        internal static void MakeWrong(this Stimulsoft.Server.Objects.StiCommand command, Exception exception, bool isLogging = true)
        {
            // Logs the exception object itself instead of a formatted command line.
            if (isLogging)
                StiLog.Commands.WriteError(exception);

            command.ResultSuccess = false;
            // A StiServerException already carries a notice, which is stored as is; any other
            // exception is turned into a notice through StiNotice.Create.
            if (exception is Stimulsoft.Base.StiServerException)
                command.ResultNotice = ((Stimulsoft.Base.StiServerException)exception).Notice;
            else
                command.ResultNotice = Stimulsoft.Base.StiNotice.Create(exception);
        }

        /// <summary>
        /// Success always clears the notice, so callers can test ResultNotice for null after a fine
        /// result.
        /// </summary>
        /// <summary>
        /// Marks the end of a task command's run, whatever its outcome (MakeFine or MakeWrong has set it): in the
        /// commands log and in the task's manifest, which the clients' status requests read; a command that a task
        /// started (TaskOwner) shares its owner's manifest, which the owner finishes.
        /// </summary>
        internal static void MakeFinished(this Stimulsoft.Server.Objects.StiTaskCommand command)
        {
            StiLog.Commands.WriteInformation("Commands.{0}...finished", command.ToString(false));
            if (command.TaskOwner == null)
                StiTaskManifestExt.MakeFinished((Stimulsoft.Server.Objects.IStiTaskCommand)command);
        }

        internal static void MakeFine(this Stimulsoft.Server.Objects.StiCommand command, bool isLogging = true)
        {
            // Logged at information level in the shape Commands.<command>...ok; pass isLogging
            // false to leave no line.
            if (isLogging)
                StiLog.Commands.WriteInformation("Commands.{0}...ok", command.ToString(false));

            command.ResultNotice = null;
            command.ResultSuccess = true;
        }

        /// <summary>
        /// Gives the same result as the plain MakeFine; the element name only changes the log line,
        /// to Commands.&lt;command&gt;.[&lt;element&gt;]...ok, and a null name falls back to the
        /// plain overload.
        /// </summary>
        internal static void MakeFine(this Stimulsoft.Server.Objects.StiCommand command, string elementName, bool isLogging = true)
        {
            if (elementName == null)
            {
                command.MakeFine(isLogging);
                return;
            }

            if (isLogging)
                StiLog.Commands.WriteInformation("Commands.{0}.[{1}]...ok", command.ToString(false), elementName);

            command.ResultNotice = null;
            command.ResultSuccess = true;
        }

        /// <summary>
        /// Second step of the guard chain: result is true when the WrongResult check held and the
        /// command has already been marked failed. Each method sets ResultNotice whatever result
        /// is, so a check that passed still overwrites ResultNotice with the notice it names. The
        /// method then returns result for the caller to branch on. When result is true it also
        /// saves a command-error record, if the configuration allows it.
        /// </summary>
        internal class NoticeResult
        {
            private Stimulsoft.Server.Objects.StiCommand command;
            private bool result;

            internal bool Get(string notice)
            {
                command.ResultNotice = Stimulsoft.Base.StiNotice.Create(notice);
                if (result)
                    WriteError(command);

                return result;
            }

            internal bool Get(Stimulsoft.Base.StiNotice notice)
            {
                command.ResultNotice = notice;
                if (result)
                    WriteError(command);

                return result;
            }

            internal bool Get(Stimulsoft.Base.StiNoticeIdent noticeIdent)
            {
                command.ResultNotice = Stimulsoft.Base.StiNotice.Create(noticeIdent);
                if (result)
                    WriteError(command);

                return result;
            }

            /// <summary>
            /// A null notice is stored as null; otherwise its arguments are replaced by the single
            /// argument, changing the passed-in object.
            /// </summary>
            internal bool Get(string argument, Stimulsoft.Base.StiNotice notice)
            {
                if (notice != null)
                    notice.Arguments = new List<string>() { argument };
                command.ResultNotice = notice;

                if (result)
                    WriteError(command);

                return result;
            }

            internal bool AccessDenied(string message = null)
            {
                command.ResultNotice = Stimulsoft.Base.StiNotice.AccessDenied(message);
                if (result)
                    WriteError(command);

                return result;
            }

            internal bool ItemCantBeMovedToSpecifiedPlace()
            {
                command.ResultNotice = Stimulsoft.Base.StiNotice.Create(Stimulsoft.Base.StiNoticeIdent.ItemCantBeMovedToSpecifiedPlace);
                if (result)
                    WriteError(command);

                return result;
            }

            internal bool IsNotCorrect(string name)
            {
                command.ResultNotice = Stimulsoft.Base.StiNotice.IsNotCorrect(name);
                if (result)
                    WriteError(command);

                return result;
            }

            internal bool IsNotDeleted(string name)
            {
                command.ResultNotice = Stimulsoft.Base.StiNotice.IsNotDeleted(name);
                if (result)
                    WriteError(command);

                return result;
            }

            internal bool IsNotEqual(string name)
            {
                command.ResultNotice = Stimulsoft.Base.StiNotice.IsNotEqual(name);
                if (result)
                    WriteError(command);

                return result;
            }

            internal bool IsNotFound(string name)
            {
                command.ResultNotice = Stimulsoft.Base.StiNotice.IsNotFound(name);
                if (result)
                    WriteError(command);

                return result;
            }

            internal bool IsNotRecognized(string name)
            {
                command.ResultNotice = Stimulsoft.Base.StiNotice.IsNotRecognized(name);
                if (result)
                    WriteError(command);

                return result;
            }

            internal bool IsNotSpecified(string name)
            {
                command.ResultNotice = Stimulsoft.Base.StiNotice.IsNotSpecified(name);
                if (result)
                    WriteError(command);

                return result;
            }

            internal bool ItemDoesNotSupport(string name)
            {
                command.ResultNotice = Stimulsoft.Base.StiNotice.ItemDoesNotSupport(name);
                if (result)
                    WriteError(command);

                return result;
            }

            internal bool KeyAndToKeyIsEqual()
            {
                command.ResultNotice = Stimulsoft.Base.StiNotice.Create(Stimulsoft.Base.StiNoticeIdent.KeyAndToKeyIsEqual);
                if (result)
                    WriteError(command);

                return result;
            }

            internal bool OutOfRange(string name)
            {
                command.ResultNotice = Stimulsoft.Base.StiNotice.OutOfRange(name);
                if (result)
                    WriteError(command);

                return result;
            }

            internal bool SpecifiedItemIsNot(string name)
            {
                command.ResultNotice = Stimulsoft.Base.StiNotice.SpecifiedItemIsNot(name);
                if (result)
                    WriteError(command);

                return result;
            }

            internal bool WithSpecifiedKeyIsNotFound(string name)
            {
                command.ResultNotice = Stimulsoft.Base.StiNotice.WithSpecifiedKeyIsNotFound(name);
                if (result)
                    WriteError(command);

                return result;
            }

            internal bool TinyKeyIsNotCorrect()
            {
                command.ResultNotice = Stimulsoft.Base.StiNotice.TinyKeyIsNotCorrect();
                if (result)
                    WriteError(command);

                return result;
            }

            internal bool NoAccessToShareItem()
            {
                command.ResultNotice = Stimulsoft.Base.StiNotice.NoAccessToShareItem();
                if (result)
                    WriteError(command);

                return result;
            }

            /// <summary>
            /// When result is true, a command-error record is saved as soon as the chain is built,
            /// before any Get call has set the notice.
            /// </summary>
            internal NoticeResult(Stimulsoft.Server.Objects.StiCommand command, bool result)
            {
                this.command = command;
                this.result = result;

                if (result)
                    WriteError(command);
            }

            /// <summary>
            /// Saves the command together with Environment.StackTrace taken here, which holds the
            /// call chain that led to the failed check. Nothing is written unless
            /// StiServerConfig.Log.AllowWriteToCommandErrors is set.
            /// </summary>
            static void WriteError(Stimulsoft.Server.Objects.StiCommand command)
            {
                if (StiServerConfig.Log.AllowWriteToCommandErrors)
                    StiCommandErrors.Table.Save(new Stimulsoft.Server.Objects.StiCommandError(command, Environment.StackTrace));
            }
        }

        /// <summary>
        /// First step of the guard chain. Each check sets ResultSuccess to false only when its
        /// condition holds and leaves it untouched otherwise, so a passing check keeps any earlier
        /// result. Every check returns a NoticeResult, carrying true when the condition held.
        /// </summary>
        internal class WrongResult
        {
            private Stimulsoft.Server.Objects.StiCommand command;

            /// <summary>
            /// Emptiness is decided by StiKeyHelper.IsEmptyKey, not by a null or length test here.
            /// </summary>
            internal NoticeResult IsEmptyKey(string key)
            {
                if (Stimulsoft.Base.StiKeyHelper.IsEmptyKey(key))
                {
                    command.ResultSuccess = false;
                    return new NoticeResult(command, true);
                }
                else
                    return new NoticeResult(command, false);
            }

            internal NoticeResult IsNotCorrectKey(string key)
            {
                if (!Stimulsoft.Base.StiKeyHelper.IsCorrectKey(key))
                {
                    command.ResultSuccess = false;
                    return new NoticeResult(command, true);
                }
                else
                    return new NoticeResult(command, false);
            }

            /// <summary>
            /// Inverted sense: the command fails when expression is not null.
            /// </summary>
            internal NoticeResult IsNotNull(object expression)
            {
                if (expression != null)
                {
                    command.ResultSuccess = false;
                    return new NoticeResult(command, true);
                }
                else
                    return new NoticeResult(command, false);
            }

            internal NoticeResult IsNull(object expression)
            {
                if (expression == null)
                {
                    command.ResultSuccess = false;
                    return new NoticeResult(command, true);
                }
                else
                    return new NoticeResult(command, false);
            }

            internal NoticeResult IsNullOrEmpty(string expression)
            {
                if (string.IsNullOrEmpty(expression))
                {
                    command.ResultSuccess = false;
                    return new NoticeResult(command, true);
                }
                else
                    return new NoticeResult(command, false);
            }

            internal NoticeResult IsNullOrWhiteSpace(string expression)
            {
                if (string.IsNullOrWhiteSpace(expression))
                {
                    command.ResultSuccess = false;
                    return new NoticeResult(command, true);
                }
                else
                    return new NoticeResult(command, false);
            }

            /// <summary>
            /// IsTrue fails the command when the condition is true; IsFalse below does the reverse.
            /// </summary>
            internal NoticeResult IsTrue(bool expression)
            {
                if (expression)
                {
                    command.ResultSuccess = false;
                    return new NoticeResult(command, true);
                }
                else
                    return new NoticeResult(command, false);
            }

            internal NoticeResult IsFalse(bool expression)
            {
                if (!expression)
                {
                    command.ResultSuccess = false;
                    return new NoticeResult(command, true);
                }
                else
                    return new NoticeResult(command, false);
            }

            /// <summary>
            /// Unlike the other checks, this returns a plain bool and passes the command to
            /// StiWorkspaceExt.IsDenied; no NoticeResult is built here.
            /// </summary>
            internal bool IsDenied(Stimulsoft.Server.Objects.StiItem item, bool isCore, string message)
            {
                return StiWorkspaceExt.IsDenied(command, item, isCore, message);
            }

            internal WrongResult(Stimulsoft.Server.Objects.StiCommand command)
            {
                this.command = command;
            }
        }
    }
}
