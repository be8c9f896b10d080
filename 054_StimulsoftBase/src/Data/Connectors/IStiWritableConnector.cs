/*
 * Row commands, plus an AllowWrite flag and a factory that creates sessions.
 */
namespace Stimulsoft.Base.Data.Connectors;

public interface IStiWritableConnector : IStiRowCommands
{
    bool AllowWrite { get; }

    IStiConnectorSession CreateSession();
}
