/*
 * A chat session that carries a data exception's type, message and details, all settable.
 */
namespace Stimulsoft.Base.DraleBex;

public interface IStiDataExceptionSession : IStiAIChatSession
{
    string ExceptionType { get; set; }

    string ExceptionMessage { get; set; }

    PriviVelExceptionDetails Details { get; set; }
}
