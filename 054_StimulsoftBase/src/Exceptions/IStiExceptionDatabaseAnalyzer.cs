/*
 * Try-pattern contract reporting whether an exception was analyzed into a PriviVelErrorInfo
 * result.
 */
using System;

namespace Stimulsoft.Base.Exceptions
{
	internal interface IStiExceptionDatabaseAnalyzer
	{
        bool TryAnalyze(Exception ex, out PriviVelErrorInfo? info);
    }
}
