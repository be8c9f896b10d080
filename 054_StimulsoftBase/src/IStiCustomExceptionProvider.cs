/*
 * Receives an exception to show through a single Show method.
 */
using System;

namespace Stimulsoft.Base;

public interface IStiCustomExceptionProvider
{
	void Show(Exception exception);
}
