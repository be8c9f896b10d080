/*
 * Runs a server command and always hands back a command object carrying the outcome instead of
 * letting errors escape. The typed overload loads the server configuration, passes the command to
 * StiCommandWorker, and turns a null result, an error result or a thrown exception into failure
 * fields on the caller's command.
 */
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;
using static Stimulsoft.Server.Objects.StiSystemCommands;

namespace Stimulsoft.Server
{
	public class StiCommandToServer
	{
        public static StiCommand RunCommand(StiCommand command)
        {
            try
            {
                StiServerConfigFromWebLoader.Load();

                // The unqualified Exception resolves through the static import to a command type
                // that can be returned as StiCommand, so a null command yields a failure result
                // rather than a throw.
                if (command == null) return new Exception(StiNotice.IsNotSpecified("Command"));
                var result = StiCommandWorker.Run(command);

                if (result == null)
                {
                    command.ResultNotice = StiNotice.IsNotSpecified("Command");
                    command.ResultSuccess = false;
                    return command;
                }

                // The failure notice is copied onto the caller's own command, so the caller gets
                // back the object it passed in.
                if (result is Exception)
                {
                    command.ResultNotice = result.ResultNotice;
                    command.ResultSuccess = false;
                    return command;
                }

                return result;
            }
            catch (System.TimeoutException)
            {
                // Each catch marks the caller's command as failed when there is one, and otherwise
                // returns a new Exception command.
                if (command != null)
                {
                    command.ResultSuccess = false;
                    command.ResultNotice = StiNotice.Create(StiNoticeIdent.Exception_TimeOut_of_query);
                    return command;
                }

                return new Exception(StiNotice.Create(StiNoticeIdent.Exception_TimeOut_of_query));
            }
            catch (StiServerException ex)
            {
                // If the exception carries no notice, its message is used instead.
                var notice = ex.Notice ?? StiNotice.Create(ex.Message);
                if (command != null)
                {
                    command.ResultSuccess = false;
                    command.ResultNotice = notice;
                    return command;
                }

                return new Exception(notice);
            }
            catch (System.Exception ex)
            {
                if (command != null)
                {
                    command.ResultSuccess = false;
                    command.ResultNotice = StiNotice.Create(ex.Message);
                    return command;
                }

                return new Exception(StiNotice.Create(ex.Message));
            }
        }

        public static string RunCommand(string commandStr)
        {
            // The string overload skips the configuration load and the error handling of the typed
            // overload.
            return StiCommandWorker.Run(commandStr);
        }
    }
}
