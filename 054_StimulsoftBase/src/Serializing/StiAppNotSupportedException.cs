/*
 * Exception with no message or extra data; it is the base of StiAppAssemblyIsNotFoundException.
 */
using System;

namespace Stimulsoft.Base.Serializing
{
	public class StiAppNotSupportedException : Exception
	{
		public StiAppNotSupportedException()
		{
		}
	}
}
