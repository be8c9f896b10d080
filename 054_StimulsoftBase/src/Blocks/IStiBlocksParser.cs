/*
 * Runs block logic against a report: Evaluate handles an event with its sender and arguments, and
 * the two user-function methods return a value computed from named arguments.
 */
using System;
using System.Collections.Generic;

namespace Stimulsoft.Base.Blocks;

public interface IStiBlocksParser
{
    void Evaluate(IStiReport report, object sender, object stiEvent, EventArgs args);

    object EvaluateUserFunction(IStiReport report, object functionObj, IDictionary<string, object> arguments);

    object EvaluateUserFunctionInCompilationMode(IStiReport report, string script, IDictionary<string, object> arguments);
}
