/*
 * Exception with no message, inner exception or extra data, derived straight from Exception.
 */
using System;

namespace Stimulsoft.Base.Serializing
{
	public class StiFileContentMismatchException : Exception
	{
		public StiFileContentMismatchException()
		{
		}
	}
}
