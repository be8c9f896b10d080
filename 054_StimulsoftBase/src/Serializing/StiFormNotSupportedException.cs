/*
 * Exception with no message or extra data; it is the base of StiFormAssemblyIsNotFoundException.
 */
using System;

namespace Stimulsoft.Base.Serializing
{
	public class StiFormNotSupportedException : Exception
	{
		public StiFormNotSupportedException()
		{
		}
	}
}
