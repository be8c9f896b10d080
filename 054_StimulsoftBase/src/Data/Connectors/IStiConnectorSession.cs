/*
 * A disposable set of row commands that is finished by Commit or Rollback.
 */
using System;

namespace Stimulsoft.Base.Data.Connectors;

public interface IStiConnectorSession : IStiRowCommands, IDisposable
{
    void Commit();
    void Rollback();
}
